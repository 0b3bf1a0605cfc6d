/*
 * Keeps one application-wide trace log in the user's resource folder, rotates it into a single
 * archive file when it grows too large, and uploads its tail to the grid service. Every member is
 * static and shares one TextWriterTraceListener and a flag that records whether the old log has
 * been archived. LogDebug creates the listener lazily through Init; Close and UploadLogs tear it
 * down, and the next LogDebug rebuilds it. The constant file name is also the lock object, so
 * writing, rotating and uploading never overlap.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System;
using GALVENO.Interfaces.GridWS;
using System.ServiceModel;

namespace GALVENO
{
    public class TraceLogger
    {
        const string _logFile = "MesopotamiaTrace.log";
        const string _logFileArchived = "MesopotamiaTraceArchived.log";
        /// <summary>
        /// Upload cap in bytes; only the last 512000 bytes of the log are sent.
        /// </summary>
        const int _maxUploadLogSize = 512000;
        /// <summary>
        /// Rotation threshold in bytes, checked against the file length before every write.
        /// </summary>
        const int _maxFileSize = 20000000;
        /// <summary>
        /// Null until Init runs, and again after Close, UploadLogs or a write to a disposed listener.
        /// </summary>
        static TextWriterTraceListener _twtl;
        /// <summary>
        /// Set once Init has moved the previous log to the archive; Close resets it so the next
        /// Init archives again.
        /// </summary>
        static Boolean _clearedLog = false;

        /// <summary>
        /// Calls compiled without DEBUG are removed, and that includes the calls made by LogWarn
        /// and LogException.
        /// </summary>
        [Conditional("DEBUG")]
        public static void LogDebug(string logMessage)
        {
            // TryEnter without a timeout returns at once, so a message logged while another thread
            // holds the lock is skipped. The lock is re-entrant for the same thread.
            if (Monitor.TryEnter(_logFile))
		    {
                try
                {
                    if (_twtl == null)
                        Init();
                    if (_twtl != null)
                    {

                        // If 20MB, then close, archive, and init again
                        FileInfo fi = new FileInfo(ResourceFolders.UsersResourceFolder() + _logFile);
                        // Example: a 20,000,001-byte log makes Close reset _clearedLog, and Init
                        // then moves the log to the archive name and starts an empty file.
                        if (fi.Exists && fi.Length > _maxFileSize)
                        {
                            Close();
                            Init();
                        }

                        try
                        {
                            Trace.WriteLine((string.Format("{0}:{1}:{2} ", DateTime.Now.TimeOfDay, Thread.CurrentThread.ManagedThreadId, logMessage)));
                        }
                        catch (ObjectDisposedException oDone)
                        {
                            // Clearing every listener drops the disposed one, so the failure is
                            // reported on the console and the next LogDebug runs Init again.
                            Trace.Listeners.Clear();
                            _twtl = null;
                            Console.WriteLine("Error logging exception : " + oDone.Message);
                            Console.WriteLine("Error trying to log : " + logMessage);
                        }
                        catch (IOException ioe)
                        {
                            // Goes to the console, as the listener that failed cannot record it.
                            Console.WriteLine("Error logging exception: " + ioe.Message);
                            Console.WriteLine("Error trying to log : " + logMessage);
                        }

                    }

                }
                finally
                {
                    Monitor.Exit(_logFile);
                }
            }
        }

        public static void LogWarn(string logMessage)
        {
            LogDebug(logMessage);
        }

        public static void LogException(string logMessage, Exception exception)
        {
            LogDebug(string.Format("[EXCEPTION]{0} - Message:{1} StackTrace:-{2}", logMessage, exception.Message, exception.StackTrace));
        }


        /// <summary>
        /// Deletes every .log file in the resource folder whose name is longer than the
        /// 28-character archive name. The active log, at 20 characters, and the archive are kept; a
        /// 29-character name is deleted. A file that fails to delete is reported and skipped.
        /// </summary>
        public static void PurgeGUIDLongFilenameLogFiles()
        {
            Console.WriteLine("Not Logged - Start - Purging temp log files, this could take a while");

            foreach (string file in Directory.GetFiles(ResourceFolders.UsersResourceFolder(), "*.log"))
            {
                if (new FileInfo(file).Name.Length > _logFileArchived.Length)
                {
                    Console.WriteLine("Not Logged - Deleting :" + new FileInfo(file).Name);
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Exception :" + ex.Message);
                    }
                }

            }
            Console.WriteLine("Not Logged - Finish");
        }

        private static void Init()
        {
            // NOTE: Very important.  DO NOT DO ANYTHING WITH IIS HOSTED SERVICE APP_DATA FOLDER.  SimEnv evoked within the config file will create messages such as GG-02-Simulation-XX-Pro-(125k).scenario in the App_Data folder
            // if this happens, IIS will begin its restart loop again, really destroying hte production server.
            if (Globals.LaunchedFrom == Globals.LaunchType.WCFService)
                return;

            Thread processLogsThread;

            // Archiving happens once per Close/Init cycle. If it throws, _clearedLog stays false
            // and the next Init tries again.
            if (!_clearedLog)
            {
                try
                {
                    // The purge runs at the same time as the archive move below. It cannot touch
                    // either log name because it matches only on length.
                    processLogsThread = new Thread(new System.Threading.ThreadStart(() => { Console.WriteLine("Running Purge logs on background thread"); PurgeGUIDLongFilenameLogFiles(); }));
                    processLogsThread.Start();
                    
                    FileInfo fiTrace = new FileInfo(ResourceFolders.UsersResourceFolder() + _logFile);
                    if (fiTrace.Exists)
                    {
                        FileInfo fi = new FileInfo(ResourceFolders.UsersResourceFolder() + _logFileArchived);
                        if (fi.Exists)
                            File.Delete(ResourceFolders.UsersResourceFolder() + _logFileArchived);

                        // Any earlier archive is deleted first so that File.Move does not fail on
                        // an existing target.
                        File.Move(ResourceFolders.UsersResourceFolder() + _logFile, ResourceFolders.UsersResourceFolder() + _logFileArchived);
                    }

                    _clearedLog = true;
                    
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }

            _twtl = new TextWriterTraceListener(ResourceFolders.UsersResourceFolder() + _logFile);
           
            _twtl.WriteLine("Log init");

            Trace.Listeners.Add(_twtl);

            bool hasConsoleTraceListener = false;
            bool hasDefaultTraceListener = false;
            // Adds a console listener only if there is none, so repeated Init calls do not echo
            // each line twice.
            foreach (TraceListener tl in Trace.Listeners)
            {
                if (tl.GetType().Equals(typeof(ConsoleTraceListener)))
                    hasConsoleTraceListener = true;
                if (tl.GetType().Equals(typeof(DefaultTraceListener)))
                    hasDefaultTraceListener = true;
            }
            if (!hasConsoleTraceListener)
                Trace.Listeners.Add(new ConsoleTraceListener());

            if (hasDefaultTraceListener)
                Trace.Listeners.Remove("Default");

            // Flushing every write keeps the file length that LogDebug checks up to date.
            Trace.AutoFlush = true;
        }

        public static void Close()
        {
            if (_twtl == null)
                return;
            _twtl.WriteLine("Closing Logs");
            _twtl.Flush();
            Trace.Listeners.Remove(_twtl);
            _twtl.Close();
            _twtl = null;
            _clearedLog = false;
        }

        /// <summary>
        /// Closes all Trace listeners, not only _twtl, when an instance is finalized.
        /// </summary>
        ~TraceLogger()
        {
            Trace.Close();
        }

        public static void UploadLogs(string fileName)
        {
            InboundClient inboundClient = new InboundClient();

            try
            {

                SimEnv simEnv = SimEnv.Instance;
                var hostEnvironment = simEnv.HostEnv;

                // If the lock is not acquired within the timeout, the thrown exception is caught
                // and logged by the outer handler.
                if (Monitor.TryEnter(_logFile, Globals.CriticalAcquireLockTimeout))
                    try
                    {

                        // The listener is closed so the file can be opened for reading.
                        // _clearedLog stays true, so the next LogDebug reopens the same log
                        // without archiving it.
                        if (_twtl != null)
                        {
                            _twtl.Flush();
                            Trace.Listeners.Remove(_twtl);
                            _twtl.Close();
                            _twtl = null;
                        }

                        FileInfo fi = new FileInfo(ResourceFolders.UsersResourceFolder() + _logFile);
                        if (fi.Exists)
                        {

                            BinaryReader br =
                                new BinaryReader(
                                    File.Open(ResourceFolders.UsersResourceFolder() + _logFile, FileMode.Open));

                            int uploadByteSize = _maxUploadLogSize;

                            if (br.BaseStream.Length > _maxUploadLogSize)
                            {
                                // Example: for a 600,000-byte log, the reader seeks to offset
                                // 88,000 and reads 512,000 bytes. A 1,000-byte log is read whole.
                                br.BaseStream.Seek(-_maxUploadLogSize, SeekOrigin.End);
                            }
                            else uploadByteSize = (int)br.BaseStream.Length;

                            Byte[] bytes = new Byte[uploadByteSize];
                            br.Read(bytes, 0, uploadByteSize);
                            br.Close();

                            try
                            {
                                inboundClient.UploadLogs(bytes, fileName);
                            }
                            catch (EndpointNotFoundException en)
                            {
                                // Logging here re-enters the lock on the same thread and rebuilds
                                // the listener through Init.
                                TraceLogger.LogException("Error uploading log file - service not found", en);
                            }
                        }
                    }
                    finally
                    {
                        Monitor.Exit(_logFile);
                    }
                else
                    throw new Exception("Unable to acquire lock on _logFile");
            }
            catch (Exception ex)
            {
                TraceLogger.LogException("Error uploading the logs", ex);
            }
            finally
            {
                // Runs on every path, including after a failed upload.
                inboundClient.Close();
            }
        }
    }
}
