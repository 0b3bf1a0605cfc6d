/*
 * Writes each debug message, prefixed with the current time and managed thread id, to the console
 * and to the trace log file, which is attached lazily on first use.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace MesopotamiaLauncher
{
	public static class MiniLogger
	{
		private static TextWriterTraceListener _twtl;

		public static void LogDebug(string message)
		{
			if (_twtl == null)
			{
				Init();
			}
			string msg = String.Format("{0}:{1}:{2} ", DateTime.Now, Thread.CurrentThread.ManagedThreadId, message);
			Console.WriteLine(msg);
			Trace.WriteLine(msg);
		}

		private static void Init()
		{
			// The log file lives under the user's Personal folder.
			string defaultLogFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
				"\\Mesopotamia Experiment\\Launcher.log";
			_twtl = new TextWriterTraceListener(defaultLogFile);
			Trace.Listeners.Add(_twtl);
			// AutoFlush pushes each trace line to the file immediately instead of buffering it.
			Trace.AutoFlush = true;
		}
	}
}
