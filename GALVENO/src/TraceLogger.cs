/*
 * Writes timestamped, thread-tagged messages to a log file through the shared Trace listeners,
 * guarded by a lock on the log file name constant. The first message, and the first after Close,
 * runs Init, which archives the previous run's file, starts a background purge of stray log files
 * and attaches a file listener. Each later message checks the file size and, past the limit,
 * closes and reinitialises so the full file becomes the single archive. UploadLogs writes host
 * details, detaches the listener under the same lock and sends the file's tail to the diagnostics
 * client.
 */
using System;
using System.IO;
using System.Resources;
using System.Diagnostics;
using System.Threading;
using System.Diagnostics.CodeAnalysis;

namespace GALVENO
{
    public class TraceLogger
    {
        private const string _logFile = "MesopotamiaTrace.log";
        private const string _logFileArchived = "MesopotamiaTraceArchived.log";
        /// <summary>
        /// 102400 * 5 is 512,000 bytes; UploadLogs sends at most this many bytes from the end of
        /// the file.
        /// </summary>
        private const int _maxUploadLogSize = 102400 * 5; // Keep last 500kb of log data while uploading
        private const int _maxFileSize = 20000000;        // Rotate log when larger than 20mb
        private static string _logPath = null;
        /// <summary>
        /// Cached file handles for the current and archived log; FileInfo caches its state, so
        /// Refresh runs before every Exists or Length check.
        /// </summary>
        private static FileInfo _fi = null;
        private static FileInfo _fiArchive = null;

        /// <summary>
        /// Calls are removed at compile time from callers built without the DEBUG symbol, so
        /// release builds skip the message entirely, including evaluation of its argument.
        /// </summary>
        [Conditional("DEBUG")]
        public static void  LogDebug(string logMessage)
        {
            LogMessage(logMessage);
        }

        /// <summary>
        /// The file listener; null means logging is not set up, and the next LogMessage runs Init
        /// before writing.
        /// </summary>
        static TextWriterTraceListener _twtl = null;
        /// <summary>
        /// False until Init has archived the previous file; Close resets it so the next Init
        /// archives again.
        /// </summary>
        static bool _clearedLog = false;

        private static void  LogMessage(string logMessage)
        {
            // TryEnter does not wait, so a message arriving while another thread holds the lock,
            // such as during rotation or upload, is not written.
            if (Monitor.TryEnter(_logFile))
            {
                try
                {
                    if (_twtl == null) { Init();  }
                    if (_twtl != null)
                    {
                        _fi.Refresh();
                        // Example: a 20,000,001-byte file exceeds the limit, so Close resets
                        // _clearedLog and Init moves it to the archive name, replacing any older
                        // archive, and starts a fresh file.
                        if (_fi.Exists && (_fi.Length > _maxFileSize))  // reached max file size
                        {
                            Close();
                            Init();
                        }

                        try
                        {
                            // Each line carries the time of day and managed thread id before the
                            // message.
                            Trace.WriteLine(string.Format("{0}:{1}:{2} ", DateTime.Now.TimeOfDay, Thread.CurrentThread.ManagedThreadId, logMessage));
                        }
                        catch (ObjectDisposedException e)
                        {
                            // A disposed listener cannot be written again, so all listeners are
                            // removed, the next message runs Init and the error goes to the console.
                            Trace.Listeners.Clear();
                            _twtl = null;
                            Console.WriteLine("Error logging exception : " + e.Message);
                            Console.WriteLine("Error trying to log : " + logMessage);
                        }
                        catch (IOException e)
                        {
                            // IO failures go to the console, as the listener that failed cannot
                            // record them.
                            Console.WriteLine("Error logging exception: " + e.Message);
                            Console.WriteLine("Error trying to log : " + logMessage);
                        }

                    }
                }
                finally
                    { Monitor.Exit(_logFile); }
            }
        }



        public static void  LogWarn(string logMessage)
        {
            LogMessage("Warning : " + logMessage);
        }


        public static void  LogException(string logMessage, Exception exception)
        {
            // Message and stack trace come first, then the caller's text, on separate lines.
            LogMessage("Exception : " + exception.Message + "\r\n" + exception.StackTrace + "\r\n" + logMessage);
        }

        public static void PurgeGUIDLongFilenameLogFiles()
        {
            Console.WriteLine("Not Logged - Start - Purging temp log files, this could take a while");
            DirectoryInfo di = new DirectoryInfo(ResourceFolders.UsersResourceFolder());
            FileInfo[] Logs = di.GetFiles("*.log");
            foreach (FileInfo c in Logs)
            {
                // Any .log name longer than the 28-character archive name is deleted, so the
                // 20-character current log and the archive survive; each failed delete is reported
                // and the loop continues.
                if (c.Name.Length > _logFileArchived.Length)
                {
                    Console.WriteLine("Not Logged - Deleting :" + c.Name);
                    try
                    {
                        File.Delete(c.FullName);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Exception :" + e.Message);
                    }
                }
            }

            Console.WriteLine("Not Logged - Finish");
        }


        static void Init()
        {
            // Under the WCF service launch no listener is created, so _twtl stays null.
            if (Globals.LaunchedFrom == Globals.LaunchType.WCFService) { return; }
            if (!_clearedLog)
            {
                try
                {
                    // The purge runs on its own thread so startup is not blocked by deleting many
                    // files.
                    Thread clearFilesThread = new Thread(() =>
                    {
                        Console.WriteLine("Running Purge logs on background thread");
                        PurgeGUIDLongFilenameLogFiles();
                    });
                    clearFilesThread.Start();

                    // The path is joined by plain concatenation, so the folder string must end
                    // with a separator.
                    if (String.IsNullOrEmpty(_logPath))
                    {
                        _logPath = ResourceFolders.UsersResourceFolder();

                        _fi = new FileInfo(_logPath + _logFile);
                        _fiArchive = new FileInfo(_logPath + _logFileArchived);
                    }

                    _fi.Refresh();
                    if (_fi.Exists)
                    {
                        _fiArchive.Refresh();
                        // File.Move throws when the destination exists, so the old archive is
                        // deleted first.
                        if (_fiArchive.Exists)
                        { File.Delete(_logPath + _logFileArchived); }

                        { File.Move(_logPath + _logFile, _logPath + _logFileArchived); }
                    }
                    // Any failure above is traced and swallowed, leaving _clearedLog false so the
                    // next Init retries the archive step.
                    _clearedLog = true;
                }
                catch (Exception exc) { Trace.WriteLine(exc.Message); }
            }

            // Created after the archive move, so it opens the freshly vacated path.
            _twtl = new TextWriterTraceListener(_logPath + _logFile);       // Create log file
            _twtl.WriteLine("Log init");

            Trace.Listeners.Add(_twtl);

            bool bFoundConsole = false;
            bool bFoundDefault = false;

            // Check for console and default outputs
            foreach (TraceListener t in Trace.Listeners)
            {
                if (t.GetType().Equals(typeof(ConsoleTraceListener)))
                { bFoundConsole = true; }

                if (t.GetType().Equals(typeof(DefaultTraceListener)))
                { bFoundDefault = true; }
            }

            if (!bFoundConsole)
            { // Add as clients might not have a console attached
                Trace.Listeners.Add(new ConsoleTraceListener());
            }

            if (bFoundDefault)
            { // Remove default debug output
                Trace.Listeners.Remove("Default");
            }

            Trace.AutoFlush = true;  // log is flushed immediately after each write
        }

        public static void Close()
        {
            if (_twtl == null) return;
            _twtl.WriteLine("Closing Logs");
            _twtl.Flush();
            Trace.Listeners.Remove(_twtl);
            _twtl.Close();
            _twtl = null;
            // Resetting this makes the next Init archive the file just closed.
            _clearedLog = false;

            // Restart logs (when first log message arrives) with a new file.
        }

        /// <summary>
        /// Runs only when an instance is collected, and closes every trace listener, not just the
        /// file one.
        /// </summary>
        ~TraceLogger()
        {
            Trace.Close();
        }

        public static void UploadLogs(string fileName)
        {
            GALVENO.Interfaces.WebService.InboundClient inboundWCFClient = new GALVENO.Interfaces.WebService.InboundClient();

            try
            {
                SimEnv slEnv = SimEnv.Instance;

                // These lines go through LogMessage so they land in the uploaded portion of the
                // file.
                LogMessage(string.Format("System uptime : {0} on host {1} at {2}", 
                    DateTime.Now.Subtract(slEnv.StartTime).ToString(), 
                    Environment.MachineName.ToString(), 
                    DateTime.Now));

                if (slEnv.HostEnv != null)
                    LogMessage(string.Format("Hosting Environment {0} version {1}", slEnv.HostEnv.GetType(), slEnv.HostEnv.VersionInformation));
                LogMessage(string.Format("Start mode {0}", Globals.LaunchedFrom));
                LogMessage("Preparing upload of logs for diagnostics");

                //  Upload the file to the server
                if (Monitor.TryEnter(_logFile, GALVENO.Globals.CriticalAcquireLockTimeout))
                {
                    try
                    {
                        // The listener is closed so the file can be opened for reading; the next
                        // LogMessage sees _twtl null and runs Init.
                        if (_twtl != null)
                        {
                            _twtl.Flush();
                            Trace.Listeners.Remove(_twtl);
                            _twtl.Close();
                            _twtl = null;
                        }

                        FileInfo fi = new FileInfo(_logPath + _logFile);
                        if (fi.Exists)
                        {
                            BinaryReader logDataReader = new BinaryReader(File.Open(_logPath + _logFile, FileMode.Open));

                            int maxLength = _maxUploadLogSize;

                            // read up to 500kb of the log data (tail of file)
                            if (logDataReader.BaseStream.Length > _maxUploadLogSize)
                            {
                                // Example: a 700,000-byte file seeks to offset 188,000 and reads
                                // the last 512,000 bytes; a 300,000-byte file is read whole.
                                logDataReader.BaseStream.Seek(-_maxUploadLogSize, SeekOrigin.End);
                            }
                            else
                            {
                                maxLength = (int)logDataReader.BaseStream.Length;
                            }
                            Byte[] logData = new Byte[maxLength];
                            logDataReader.Read(logData, 0, maxLength);
                            logDataReader.Close();

                            try {
                                // A missing endpoint is logged here; other failures reach the
                                // outer catch.
                                inboundWCFClient.UploadLogs(logData, fileName);
                            } catch (System.ServiceModel.EndpointNotFoundException e)
                            {
                                LogException(@"Error uploading log file - service not found", e);
                            }
                        }
                    }
                    finally
                        { Monitor.Exit(_logFile); }
                }
                else
                    throw new Exception("Unable to acquire lock on _logFile");
            }
            catch (System.Exception e)
            {
                LogException(@"Error uploading the logs", e);
            }
            finally
            {
                // The client is closed whether the upload succeeded, failed or the lock was not
                // acquired.
                inboundWCFClient.Close();
            }
        }
    }
}
