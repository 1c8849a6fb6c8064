/*
 * Writes trace lines to TraceLog.txt through a single instance made when the type is first used.
 * The constructor opens the file and adds a listener to the process-wide Trace listeners; TraceLog
 * then writes and flushes under a lock, but only when the TraceFlag switch is enabled.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;

namespace Galdevia.ProVision.Common.CommonModel
{
	/// <summary>
	/// Writes trace messages to a log file when the trace switch is enabled.
	/// </summary>
	public class Tracer
	{
		private static Tracer m_instance = new Tracer();
		private const string TRACE_SWTICH_NAME = "TraceFlag";
		private const string TRACE_LOG_FILE_NAME = "TraceLog.txt";

		/// <summary>
		/// BooleanSwitch reads its setting from the application configuration and is off when none
		/// is given.
		/// </summary>
		private BooleanSwitch m_traceSwitch;

		public static Tracer Instance
		{
			get {return m_instance;}
		}

		private readonly object m_traceLock = new object();

		private Tracer()
		{
			m_traceSwitch = new BooleanSwitch(TRACE_SWTICH_NAME, string.Empty);
			// The file lies in the parent folder of the user's Personal folder; the listener joins
			// the global Trace listeners, so other Trace output of the process also reaches this
			// file.
			FileStream fs = new FileStream(Path.Combine(Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), TRACE_LOG_FILE_NAME), FileMode.OpenOrCreate);
			System.Diagnostics.Trace.Listeners.Add(new TextWriterTraceListener(fs));
		}
		
		public void TraceLog(string message, params object[] args)
		{
			lock(m_traceLock)
			{
				try
				{
					// string.Format runs even when the switch is off, and any exception here, such
					// as a format mismatch, is swallowed.
					System.Diagnostics.Trace.WriteLineIf(m_traceSwitch.Enabled, string.Format(message, args));
					System.Diagnostics.Trace.Flush();
				}
				catch {}
			}
		}
	}
	
}
