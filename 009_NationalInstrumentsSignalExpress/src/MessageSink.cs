using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary> Handler of a single property edit.</summary>
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary> Handler of the edits collected between an outermost begin and end of changes.</summary>
	public delegate void BatchPropertySpecEventHandler(object sender, List<PropertySpecEventArgs> e);

	/// <summary> Handler of a request for the help of a property.</summary>
	public delegate void ShowContextHelpEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary> Carries the exception of a debug failure; null when the failure had none.</summary>
	public class ExceptionEventArgs : EventArgs
	{
		private Exception m_Exception;

		public ExceptionEventArgs(Exception exception)
		{
			m_Exception = exception;
		}

		public Exception Exception
		{
			get { return m_Exception; }
		}
	}

	/// <summary> Collects debug failures and asserts. The last sink created is the one that
	/// MessageSink.Sink hands out, so a program that creates its own sink and listens to
	/// mxwDebugFail receives every failure sent to MessageSink.Sink.</summary>
	public class MessageSink
	{
		public delegate void DebugFailHandler(object sender, ExceptionEventArgs args);

		private static MessageSink s_Sink;

		public event DebugFailHandler mxwDebugFail;

		public MessageSink()
		{
			s_Sink = this;
		}

		public static MessageSink Sink
		{
			get
			{
				if (s_Sink == null)
					new MessageSink();
				return s_Sink;
			}
		}

		public void DebugFail(object sender, string message)
		{
			DebugFail(sender, new Exception(message));
		}

		public void DebugFail(object sender, Exception exception)
		{
			DebugFailHandler handler = mxwDebugFail;
			if (handler != null)
				handler(sender, new ExceptionEventArgs(exception));
		}

		public void DebugAssert(bool condition, object sender, string message)
		{
			if (!condition)
				DebugFail(sender, message);
		}
	}
}
