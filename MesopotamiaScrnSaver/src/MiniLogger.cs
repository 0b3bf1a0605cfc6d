/*
 * Debug-only trace logging to ScreenSaver.log under the user's documents folder. The first
 * LogDebug call sets up a file listener on the global Trace, and each later call writes one
 * timestamped line with the managed thread id.
 */
#region

using System.Diagnostics;
using System;
using System.Threading;

#endregion

#region  namespace

namespace GALVENO.MesopotamiaScrnSaver
{
    #region  Class MiniLogger

    public static class MiniLogger
    {
        private static TextWriterTraceListener _twtl;
        private static readonly object _syncObject = new object();

        #region  Static Methods

        ///<summary>
        ///  [Conditional("DEBUG")] means this will disappear when built in RELEASE mode.
        ///  Writes a formatted string into the log file.
        ///</summary>
        [Conditional("DEBUG")]
        public static void LogDebug(string message)
        {
            lock (_syncObject)
                if (_twtl == null)
                    Init();

            // Line format: local time, thread id and message, joined by colons.
            Trace.WriteLine(string.Format("{0}:{1}:{2} ", DateTime.Now, Thread.CurrentThread.ManagedThreadId, message));
        }

        ///<summary>
        ///  Will only be called once to create the log file in the User\MyDocuments\Mesopotamia Experiment folder
        ///</summary>
        private static void Init()
        {
            var docPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var logPath = docPath + @"\Mesopotamia Experiment\ScreenSaver.log";

            _twtl = new TextWriterTraceListener(logPath);
            Trace.Listeners.Add(_twtl);
            // AutoFlush writes each line to disk at once, so the log keeps its lines even after an
            // abrupt exit.
            Trace.AutoFlush = true;
        }

        #endregion
    }

    #endregion
}

#endregion
