using System;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The channel view's table of the shared variables on the browsed machines, shown in place
    /// of the hardware table; the selected variables go to the property grid.
    /// </summary>
    public class SharedVarChannelView : UserControl
    {
        private mxwTask m_Task;

        public SharedVarChannelView(mxwTask task, DotNetObserver observer)
        {
            m_Task = task;
            Observer = observer;
            ContextMenuStrip = new ContextMenuStrip();
        }

        public DotNetObserver Observer { get; set; }
        public mxwPropertyGrid PropertyGrid { get; set; }

        public void ValidateState()
        {
            throw new NotImplementedException();
        }

        public void ExportToExcel()
        {
            throw new NotImplementedException();
        }

        public void ImportFromExcel()
        {
            throw new NotImplementedException();
        }

        public void AddMachine(string machineName)
        {
            throw new NotImplementedException();
        }

        public void RemoveMachine(string machineName)
        {
            throw new NotImplementedException();
        }

        public void RefreshView()
        {
            throw new NotImplementedException();
        }
    }
}
