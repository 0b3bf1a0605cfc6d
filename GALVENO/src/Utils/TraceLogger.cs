/*
 * Writes timestamped trace lines to a log file in the user's resource folder through a file
 * listener added to the global Trace listeners, alongside one console listener. The listener opens
 * on the first message. That first open, and the first after Close, moves the previous log to a
 * single archive file and starts a background purge of stray log files. LogMessage rolls the file
 * over past MaxFileSize and drops the message when another thread holds the lock. UploadLogs
 * closes the listener under that lock and sends the file's tail to the log web service, and the
 * next message reopens it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using GALVENO.WebService;

namespace GALVENO.Utils
{
    [Serializable]
    public class TraceLogger
    {
        /// <summary>
        /// This name is also the purge pattern: a .log file is deleted when its name is longer than
        /// this and contains it. So xyzMesopotamiaTrace.log is deleted, while this file and
        /// MesopotamiaTraceArchived.log, which does not contain it, stay.
        /// </summary>
        const string LogFileBase = "MesopotamiaTrace.log";

        private const int MaxUploadLogSize = 512000;
        private const int MaxFileSize = 20000000;  // 20Mb maximum before file rollover
        TextWriterTraceListener _twtl;

        /// <summary>
        /// Set once the archive step has succeeded. Close clears it so the next Init archives
        /// again, while FlushAndClose leaves it set.
        /// </summary>
        private bool _clearedLog;
        private string _logFile = LogFileBase;
        private string _logFileArchived = @"MesopotamiaTraceArchived.log";

        private string _logPath;
        private FileInfo _fi;
        private FileInfo _fiArchive;

        readonly object _syncObject = new object();

        private void SetFileInfo()
        {
            _logPath = ResourceFolders.UsersResourceFolder();
            _logFile = Path.Combine(_logPath, LogFileBase);
            _logFileArchived = Path.Combine(_logPath, "MesopotamiaTraceArchived.log");
            _fi = new FileInfo(_logFile);
            _fiArchive = new FileInfo(_logFileArchived);
        }

        [Conditional("DEBUG")]
        public void LogDebug(string logMessage)
        {
            LogMessage(logMessage);
        }

        void LogMessage(string logMessage)
        {
            // In the event we are major stressing a PC, we don't want all the fault handling to get blocked up

            // We discard any trace logging that tries to take the lock, when there appears to be contention

            if (!Monitor.TryEnter(_syncObject)) return;
            try {
                // In a WCF service launch Init returns early and _twtl and _fi stay null. Every
                // message then calls Init again and goes only to listeners already attached.
                if (_twtl == null) Init();
                if (_fi != null)
                {
                    _fi.Refresh();
                    if (_fi.Exists) // Filesize check
                    {
                        // Close clears _clearedLog, so this Init moves the oversized file to the
                        // archive, replacing any earlier archive, and starts a new log.
                        if (_fi.Length > MaxFileSize)
                        {
                            Close(); // Won't check if _twtl is null
                            Init();
                        }
                    }
                }
                try
                {
                    // Each line holds time of day, managed thread id and message, separated by
                    // colons, and goes to every attached listener.
                    Trace.WriteLine(
                        String.Format("{0}:{1}:{2} ", DateTime.Now.TimeOfDay, Thread.CurrentThread.ManagedThreadId, logMessage));

                }
                    
                catch (ObjectDisposedException e)
                {
                    // Clears every listener, the console one included. The next message rebuilds
                    // both through Init.
                    Trace.Listeners.Clear();  // Disposed of the _twtl
                    _twtl = null;
                    Console.WriteLine("Error logging exception : " + e.Message);
                    Console.WriteLine("Error trying to log : " + logMessage);
                }
                catch (IOException e)
                {
                    Console.WriteLine("Error logging exception: " + e.Message);
                    Console.WriteLine("Error trying to log : " + logMessage);
                }

            }
            finally
            {
                // Only reached after TryEnter succeeded, because the early return sits before the
                // try.
                Monitor.Exit(_syncObject);
            }
        }
		
		public void LogWarn(string logMessage)
		{
			LogMessage("Warning : " + logMessage);
		}
        
        public void LogException(string logMessage, Exception exception)
		{
			LogMessage(String.Format("Exception : {0}\r\n{1}\r\n{2}", exception.Message, exception.StackTrace, logMessage));
		}
		
        /// <summary>
        /// Reports only to the console, which does not take the lock. A file that fails to delete
        /// is reported and the loop goes on.
        /// </summary>
        public void PurgeGUIDLongFilenameLogFiles()
        {
            Console.WriteLine("Not Logged - Start - Purging temp log files, this could take a while");
            DirectoryInfo logFolder = new DirectoryInfo(ResourceFolders.UsersResourceFolder());
            FileInfo[] fiArr = logFolder.GetFiles("*.log");

            foreach (FileInfo fi in fiArr)
            {
                if ((fi.Name.Length > LogFileBase.Length) && (fi.Name.Contains(LogFileBase)))
                {
                    Console.WriteLine("Not Logged - Deleting :" + fi.Name); 
                    try
                    {
                        File.Delete(fi.FullName);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Exception :" + e.Message);
                    }
                }
            }
            Console.WriteLine("Not Logged - Finish");
        }
        
        private void Init()
        {
            if (Globals.LaunchedFrom == LaunchType.WCFService)
                return;

            SetFileInfo();

            if (!_clearedLog)
            {
                try
                {
                    // The purge thread is not awaited, so it runs alongside the archive move
                    // below.
                    Thread logtemps = new Thread(()=>
                                           {
                                               Console.WriteLine("Running Purge logs on background thread");
                                               PurgeGUIDLongFilenameLogFiles();
                                           });
                    logtemps.Start();
                    _fi.Refresh();
                    if (_fi.Exists)
                    {
                        // The old archive is deleted first because File.Move will not overwrite an
                        // existing file.
                        _fiArchive.Refresh();
                        if (_fiArchive.Exists)
                        {
                            File.Delete(_logFileArchived);
                        }
                        File.Move(_logFile, _logFileArchived);
                    }
                    // Only set if no step threw. After a failure the message goes to the listeners
                    // attached at that moment, and the archive step runs again on the next Init.
                    _clearedLog = true;
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message);
                }
            }
            
            _twtl = new TextWriterTraceListener(_logFile);
            _twtl.WriteLine("Log init");
            Trace.Listeners.Add(_twtl);
            
            bool consoleTraceListenerAttached = false;
            // The console listener is added only if no listener of exactly that type is present,
            // so repeated Init calls do not duplicate console output.
            foreach (var listener in Trace.Listeners)
            {
                if (listener.GetType().Equals(typeof (ConsoleTraceListener)))
                {
                    consoleTraceListenerAttached = true;
                }
            }
            if (!consoleTraceListenerAttached)
            {
                Trace.Listeners.Add(new ConsoleTraceListener());
            }

            // Every write is flushed at once, so the file holds each line before the size check or
            // an upload reads it.
            Trace.AutoFlush = true;
        }

        public void Close()
        {
            if (_twtl == null)
            {
                return;
            }
            try
            {
                _twtl.WriteLine("Closing Logs");
                Trace.Listeners.Remove(_twtl);
                _twtl.Flush();
                _twtl.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            _twtl = null;
            _clearedLog = false;
        }

        public void UploadLogs(string fileName)
        {
            LogClient webServiceClient = new LogClient();
            try
            {
                // Runs before the listener is closed, so the diagnostic lines land in the file
                // that is uploaded.
                DumpStats();
                
                //Ensure we don't overlap an open/writing/closing !!
                if (Monitor.TryEnter(_syncObject, Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        // Unlike Close, this writes no closing line and leaves _clearedLog set.
                        // The next message therefore reopens the log without archiving it.
                        FlushAndClose();

                        FileInfo fi = new FileInfo(_logFile);
                        if (fi.Exists)
                        {
                            byte[] buffer = LoadFile();

                            try
                            {
                                webServiceClient.UploadLogs(buffer, fileName);
                            }
                            catch (EndpointNotFoundException e)
                            {
                                LogException("Error uploading log file - service not found", e);
                            }
                            catch (Exception e)
                            {
                                LogException("Error uploading log file", e);
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(_syncObject);
                    }
                }
                else
                {
                    // Caught by the outer handler and logged as an upload error rather than thrown
                    // to the caller.
                    throw new Exception("Unable to acquire lock on _logFile");
                }
            }
            catch (Exception e)
            {
                LogException("Error uploading the logs", e);
            }
            finally
            {
                webServiceClient.Close();
            }
        }

        byte[] LoadFile()
        {
            //Read the file in binary mode.
            BinaryReader reader = new BinaryReader(File.Open(_logFile, FileMode.Open));

            // Only the tail is kept. A 2,000,000-byte file is read from byte 1,488,000 to its end,
            // exactly 512,000 bytes, while a smaller file is read whole.
            int bufferSize = MaxUploadLogSize;

            //Check to see if the file is greater than the maximum upload we can handle, if so crop it off at the end (likely the most interesting bit)
            if (reader.BaseStream.Length > MaxUploadLogSize)
            {
                reader.BaseStream.Seek(MaxUploadLogSize * -1, SeekOrigin.End);
            }
            else
            {
                bufferSize = (int) reader.BaseStream.Length;
            }

            byte[] buffer = new byte[bufferSize];

            reader.Read(buffer, 0, bufferSize);
            reader.Close();

            return buffer;
        }

        void FlushAndClose()
        {
            //Change behavior as thread already opened _logFile but we cannot write to the Trace  Listeners as we need to close the file!
            if (_twtl == null) return;
            _twtl.Flush();
            Trace.Listeners.Remove(_twtl);
            _twtl.Close();
            _twtl = null;
        }

        void DumpStats()
        {
            SimEnv env = SimEnv.Instance;
            // Uptime is measured from SimEnv's start time. Host type and version are logged only
            // when a hosting environment exists.
            LogMessage(String.Format("System uptime : {0} on host {1} at {2}", DateTime.Now.Subtract(env.StartTime),
                                     Environment.MachineName, DateTime.Now));
            if (env.HostEnv != null)
                LogMessage(String.Format("Hosting Environment {0} version {1}", env.HostEnv.GetType(),
                                         env.HostEnv.VersionInformation));
            LogMessage(String.Format("Start mode {0}", Globals.LaunchedFrom));
            LogMessage("Preparing upload of logs for diagnostics");
        }
    }
}
