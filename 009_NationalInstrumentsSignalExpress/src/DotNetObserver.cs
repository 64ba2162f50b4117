#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

#region Namespace

namespace NationalInstruments.SignalExpress.Shared
{
	#region DotNetObserver Class

	/// <summary> This class provides the dotNET level observing interface used to
	/// provide a communication agent between a DotNET object which provides
	/// information about its properties and what properties were modified.</summary>
	public class DotNetObserver
	{
		#region Constructors

		/// <summary> DotNetObserver constructor.</summary>
		public DotNetObserver()
		{
			m_PropertyGridSendingChanges = false;
			m_NestedChangeCount = 0;
			m_BatchedSetValueArgs = new List<PropertySpecEventArgs>();
		}

		#endregion
        private bool m_PropertyGridSendingChanges;
        /// <summary>This member keeps track of the count of nested BeginChanges calls.</summary>
        private long m_NestedChangeCount;

        private List<PropertySpecEventArgs> m_BatchedSetValueArgs;

		#region Event Member
		/// <summary> BeginChanges Event. </summary>
		public event EventHandler BeginChanges;

		/// <summary> EndChanges Event. </summary>
		public event EventHandler EndChanges;

		/// <summary> ValueChanged Event. </summary>
		public event EventHandler ValueChanged;

		/// <summary> SetValue Event. </summary>
		public event PropertySpecEventHandler SetValue;

		/// <summary> SetValues Event. </summary>
		public event BatchPropertySpecEventHandler SetValues;

		/// <summary> ShowContextHelp Event. </summary>
		public event ShowContextHelpEventHandler ShowContextHelp;

		/// <summary> Event-handler for Object Creation.</summary>
		public event EventHandler  ObjectCreated;
		#endregion

		#region Send Events

		/// <summary> This method sends the SetValue Event.</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">Property spec args.</param>
		public void SendSetValueEvent(object sender, PropertySpecEventArgs e)
		{
			try
			{
				// The edit is recorded before the handler runs, so a throwing SetValue listener
				// still leaves it in the batch.
				m_BatchedSetValueArgs.Add(e);
				if (SetValue != null)
					SetValue(sender, e);
			}
			catch(Exception)
			{
			}
		}
		
		/// <summary> This method sends the BeginChanges Event.</summary>
		/// <param name="sender">The sender.</param>
		public void SendBeginChangesEvent(object sender)
		{
			if (m_NestedChangeCount == 0)
			{
				// Clearing only at the outermost begin lets nested sessions add to one batch.
				m_BatchedSetValueArgs.Clear();
				if (BeginChanges != null)
					BeginChanges(this,EventArgs.Empty);
			}
			m_NestedChangeCount++;

		}

		/// <summary> This method sends the EndChanges Event.</summary>
		/// <param name="sender">The sender.</param>
		public bool SendEndChangesEvent(object sender)
		{
            // An end without a matching begin drops the count below zero; begin and end events
            // then stay silent until the count returns to zero.
            m_NestedChangeCount--;
			if (m_NestedChangeCount == 0)
			{
				if (EndChanges != null)
					EndChanges(this,EventArgs.Empty); 
			}
			// Don't start batched changes until all nested changes are ended.
			if (m_NestedChangeCount == 0 && SetValues != null && m_BatchedSetValueArgs.Count > 0)
			{
                // SetValues listeners run on a thread pool thread and receive this session's list;
                // later edits go to a new one.
                System.Threading.ThreadPool.QueueUserWorkItem(s_SendBatchChanges, new object[] { this, m_BatchedSetValueArgs });
                m_BatchedSetValueArgs = new List<PropertySpecEventArgs>();
                return true;
			}
            // False for inner ends, and when nothing was collected or nobody listens for
            // SetValues.
            return false;
		}

		/// <summary> This method sends the ShowContextHelp Events.</summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">the property spec event arguments</param>
		public void SendShowContextHelp(object sender, PropertySpecEventArgs e)
		{
			try
			{
				if (ShowContextHelp != null)
					ShowContextHelp(sender,e);
			}
			catch(Exception)
			{
			}
		}

        private static void s_SendBatchChanges(object stateInfo)
        {
            DotNetObserver dotNetObserver = ((object[])stateInfo)[0] as DotNetObserver;
            if (dotNetObserver != null)
            {
                dotNetObserver.DoSendBatchChangesEvent(((object[])stateInfo)[1] as List<PropertySpecEventArgs>);
            }
        }
        private void DoSendBatchChangesEvent(List<PropertySpecEventArgs> batch)
        {
            // A listener exception is swallowed here; left unhandled on a pool thread it would end
            // the process.
            try
            {
                if (SetValues != null)
                {
                    SetValues(null, batch);
                }
            }
            catch(Exception)
            {
            }
        }

		/// <summary> This method sends the start changes event for designer property grid.</summary>
		public void SendBeginChangesEventForPropertyGrid()
		{
			if(m_PropertyGridSendingChanges == false)
			{
				// The flag makes repeated grid begins count as one session, so a single grid end
				// closes it.
				m_PropertyGridSendingChanges = true ;
				SendBeginChangesEvent(null);
			}
		}
		/// <summary> This method sends the end changes event for designer property grid.</summary>
		public void SendEndChangesEventForPropertyGrid()
		{
			if(m_PropertyGridSendingChanges == true)
			{
				m_PropertyGridSendingChanges = false ;
				SendEndChangesEvent(null);
			}
			// ValueChanged is raised on every call, even when no grid session was open.
			Helpers.SendEvent(ValueChanged, this, EventArgs.Empty);
		}

		/// <summary> This method sends an event indicating the .NET object was created.
		/// This is so that dialogs can be synchronized any time necessary.</summary>
		/// <param name="o">the .Net object that was created.</param>
		public void SendObjectCreated(object o)
		{
			Helpers.SendEvent(ObjectCreated, o);
		}
		/// <summary> This method sends the ValueChanged event for the property dialog.</summary>
		public void SendChangesEventForPropertyDialog()
		{
			Helpers.SendEvent(ValueChanged, this, EventArgs.Empty);
		}
		#endregion
	}
	#endregion
}
#endregion
