using System;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Plugins.StandaloneTests;
using System.Diagnostics;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins.StandaloneTests
{
	static class Program
	{
        static MessageSink m_Sink;
        static TestMain m_Main;

		/// <summary>
		/// Windows Forms and its common dialogs need a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main()
		{
            // Pick a big (so we won't see it) number of threads for both worker-threads and thread-pool to run the
            // tests in.
            // FYI: It doesn't change max-worker-thread count until it gets its first job which can be
            // a little weird but that's why we do this first (so that we won't have undeterministic behavior
            // later.
            DotNetCSHelpers.Initialize(9);

            Helpers.MAXPath = @"C:\program files\national instruments\max";
            // A static field keeps the sink alive for the whole run.
            m_Sink = new MessageSink();
            // Debug failures reported through MessageSink arrive at this handler.
            m_Sink.mxwDebugFail += new MessageSink.DebugFailHandler(m_Sink_mxwDebugFail);
			Application.EnableVisualStyles();
			Application.Run(m_Main = new TestMain());
		}

		static void m_Sink_mxwDebugFail(object sender, Shared.ExceptionEventArgs args)
		{
			// This fixed text is used when a failure carries no exception.
			string message = "Debug failure.";
			if (args.Exception != null)
				message = args.Exception.Message;
			m_Main.AddOutput(message);
		}
	}
}
