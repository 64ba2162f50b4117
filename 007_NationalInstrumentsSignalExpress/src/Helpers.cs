/*
 * Reads and sets the objects selected in the property grid of the task with a given numeric id,
 * together with the owner of that selection. Both methods look up the task, then its grid, and
 * report a debug failure and stop if either lookup returns null.
 */
using System;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.Plugins;

namespace NationalInstruments.SignalExpress.API
{
    public class Helpers
    {
        public static void SetSelectedObjects(long task, Object[] objects, Object owner)
        {
            mxwTask t = TaskManager.Manager.GetTask(task);
            if (t != null)
            {
                mxwPropertyGrid pg = mxwPropertyGrid.GetPropertyGrid(t);
                if (pg != null)
                {
                    // The cast on null picks the DotNetObserver overload of SetSelectedObjects.
                    pg.SetSelectedObjects((DotNetObserver)null, objects, false, owner);
                } else
                     MessageSink.Sink.DebugFail(null, "Could not get grid for SetSelectedObjects");
            }
            else
                MessageSink.Sink.DebugFail(null, "Could not get task for SetSelectedObjects");
        }

        public static void GetSelectedObjects(long task, out Object[] objects, out Object owner)
        {
            // The outputs start as null, so a caller gets null for both when a lookup fails.
            objects = null;
            owner = null;
            mxwTask t = TaskManager.Manager.GetTask(task);
            if (t != null)
            {
                mxwPropertyGrid pg = mxwPropertyGrid.GetPropertyGrid(t);
                if (pg != null)
                {
                    objects = pg.SelectedObjects;
                    owner = pg.CurrentOwner;
                } else
                     MessageSink.Sink.DebugFail(null, "Could not get grid for GetSelectedObjects");
            } else
                    MessageSink.Sink.DebugFail(null, "Could not get task for GetSelectedObjects");
        }

        /// <summary>
        /// The entry point runs in a single-threaded apartment and does nothing.
        /// </summary>
        [STAThread]
        static void Main()
        {
        }
    }
}
