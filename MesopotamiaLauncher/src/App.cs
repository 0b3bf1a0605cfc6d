/*
 * Launches a configured program and keeps it running. OnStartup picks a mode from the first
 * argument. Each mode loads a MesoptamiaFiles record from a config file, and StartMesopotamia runs
 * the program in a loop that restarts it after every non-zero exit. While the child runs, a timer
 * polls it through CheckHB and kills it when it stays unresponsive; the kill makes WaitForExit
 * return, which feeds the restart loop. _syncObject guards the timer state shared between the
 * launch thread and the timer callbacks, and the launcher ends through Environment.Exit once the
 * loop finishes or fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;

namespace MesopotamiaLauncher
{
	public class App : Application
	{
		/// <summary>
		/// Guards _hbCheck, which the launch thread and timer callbacks both replace, and the
		/// _checkingHB flag.
		/// </summary>
		private readonly object _syncObject = new object();
		/// <summary>
		/// Fixed for the launcher's lifetime, so every restart passes the same /runtime value in
		/// ticks.
		/// </summary>
		private readonly DateTime _startTime = DateTime.Now;
		/// <summary>
		/// Port passed to the child. Each exit with code -2 raises it by 2, giving 50000, 50002,
		/// 50004, and later restarts keep the raised value.
		/// </summary>
		private int _port = 50000;
		/// <summary>
		/// Set while a CheckHB call is in progress; a callback that finds it set returns at once.
		/// </summary>
		private bool _checkingHB;
		private Process _mesopotamia;
		private Timer _hbCheck;

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);

			MiniLogger.LogDebug("OnStartup");

			string[] args = e.Args;
			if (args.Length > 0)
			{
				string parameter = args[0].ToLower(CultureInfo.InvariantCulture);
				string configPath = null;
				// With exactly two arguments the second is a config path. With one argument, or
				// more than two, configPath stays null and the mode uses its default location.
				if (args.Length == 2)
				{
					configPath = args[1];
				}

				MiniLogger.LogDebug("Switch : " + parameter);

				// The first argument is lowercased before matching, so "/S" and "/s" are the same
				// mode; /c, /p and unknown switches just shut down.
				switch (parameter)
				{
					case "/c": // Configuration mode
						Shutdown();
						break;
					case "/p": // Preview mode
						Shutdown();
						break;
					case "/s": // Full-screen mode
						ShowScreensaver(configPath);
						break;
					case "/pw": // Change password
						ShowPW(configPath);
						break;
					case "/cmdline": // Command line mode
						ShowCmdLine(configPath);
						break;
					default:
						Shutdown();
						break;
				}

				return;
			}

			// No arguments at all behaves like /s with no config path.
			ShowScreensaver(null);
		}

		private void ShowPW(string configPath)
		{
			MesoptamiaFiles mesFiles = new MesoptamiaFiles();

			if (string.IsNullOrEmpty(configPath))
			{
				configPath = Path.Combine(Environment.CurrentDirectory, "Mes.config");
			}

			mesFiles = LoadConfig(configPath, mesFiles);

			// Replaces whatever executable the config named. The path and working directory still
			// come from the file, or from the default record if loading failed.
			mesFiles.MesopotamiaExecutable = "PW.exe";

			// Start Mesopotamia
			StartMesopotamia(mesFiles, null);
		}

		private void ShowCmdLine(string configPath)
		{
			MesoptamiaFiles mesFiles = new MesoptamiaFiles();

			if (string.IsNullOrEmpty(configPath))
			{
				configPath = Path.Combine(Environment.CurrentDirectory, "Mes.config");
			}

			mesFiles = LoadConfig(configPath, mesFiles);

			mesFiles.MesopotamiaExecutable = "MesopotamiaCmdLine.exe";

			// Start Mesopotamia
			StartMesopotamia(mesFiles, null);
		}

		private void ShowScreensaver(string configPath)
		{
			MesoptamiaFiles mesFiles = new MesoptamiaFiles();

			if (string.IsNullOrEmpty(configPath))
			{
				configPath = Path.Combine(Environment.CurrentDirectory, "Mes.config");
			}

			// Unlike /pw and /cmdline, a missing file here falls back to Mes.config in the system
			// folder; a file that exists but fails to load does not.
			if (!File.Exists(configPath))
			{
				configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "Mes.config");
			}

			mesFiles = LoadConfig(configPath, mesFiles);

			// Start Mesopotamia
			StartMesopotamia(mesFiles, " /s ");
		}

		/// <summary>
		/// Returns the deserialized record. When opening or reading fails, it returns the mesFiles
		/// passed in, and the failure is only logged, so callers go on with the default object.
		/// </summary>
		private static MesoptamiaFiles LoadConfig(string configFile, MesoptamiaFiles mesFiles)
		{
			try
			{
				MiniLogger.LogDebug(configFile);

				using (Stream stream = new FileStream(configFile,
														FileMode.Open,
														FileAccess.Read))
				{
					DataContractSerializer ds = new DataContractSerializer(mesFiles.GetType());
					mesFiles = (MesoptamiaFiles)ds.ReadObject(stream);
				}
			}
			catch (Exception ex)
			{
				MiniLogger.LogDebug(ex.Message);
			}
			return mesFiles;
		}

		private void StartMesopotamia(MesoptamiaFiles mesoptamiaFiles, string arguments)
		{
			try
			{
				try
				{
					MiniLogger.LogDebug(mesoptamiaFiles.ToString());

					//**************************************************
					//** Start
					//**************************************************
					_mesopotamia = new Process
					{
						StartInfo =
					   {
						   WorkingDirectory = mesoptamiaFiles.MesopotamiaPath,
						   FileName = Path.Combine(mesoptamiaFiles.MesopotamiaPath, mesoptamiaFiles.MesopotamiaExecutable)
					   }
					};

					MiniLogger.LogDebug("Working Directory : " + mesoptamiaFiles.MesopotamiaPath);
					MiniLogger.LogDebug("Exectutable : " + mesoptamiaFiles.MesopotamiaExecutable);

					_mesopotamia.StartInfo.UseShellExecute = false;
					bool appExit;

					// Starts at -1 so the first pass logs 0; the count is only written to the log.
					int restartCount = -1;
					do
					{
						restartCount++;

						// If exit code is -2 restart with a different port
						_mesopotamia.StartInfo.Arguments = "/runtime:" + _startTime.Ticks + " /port:" + _port + arguments;

						// For example, a screensaver run on the first pass gets "/runtime:<ticks>
						// /port:50000 /s ". The other modes pass null, which string concatenation
						// drops.
						MiniLogger.LogDebug("Starting with arguments " + _mesopotamia.StartInfo.Arguments);
						_mesopotamia.Start();

						TimerStart();
						_mesopotamia.WaitForExit();
						TimerStop();
						MiniLogger.LogDebug("Stopped");

						MiniLogger.LogDebug("Exit Code : " + _mesopotamia.ExitCode);
						MiniLogger.LogDebug("Restart Count : " + restartCount);

						// Only exit code 0 ends the loop. Any other code, including one left by a
						// kill from CheckHB, triggers cleanup and a restart with the same
						// arguments apart from the port.
						appExit = _mesopotamia.ExitCode == 0;

						if (!appExit)
						{
							//**************************************************
							//** Look for any raised error messages*
							//**************************************************
							KillWarningMessages();
						}

						if (_mesopotamia.ExitCode == -2)
						{
							_port = _port + 2;
						}
					} while (!appExit);
				}
				catch (Exception ex)
				{
					MiniLogger.LogDebug("Error starting Mesopotamia : " + ex.Message);
				}
			}
			finally
			{
				// Runs after a clean exit and after any caught exception alike, so the launcher
				// process ends with code 0 in both cases.
				Environment.Exit(0);
			}
		}

		private void TimerStart()
		{
			// The first check comes 10 seconds after start, then one every 5 seconds, with the
			// child process as the callback state.
			lock (_syncObject)
			{
				// Start checking since the process hb will wait until after it has started to start writing a HB
				_hbCheck = new Timer(CheckHB, _mesopotamia, new TimeSpan(0, 0, 10), new TimeSpan(0, 0, 5));
			}
		}

		private void TimerStop()
		{
			lock (_syncObject)
			{
				if (_hbCheck != null)
				{
					_hbCheck.Dispose();
					_hbCheck = null;
				}
			}
		}

		private void TimerRestart()
		{
			TimerStop();
			TimerStart();
		}

		/// <summary>
		/// Holds _syncObject for the whole check, including the 60-second wait, so a TimerStop on
		/// the launch thread blocks until the check finishes.
		/// </summary>
		private void CheckHB(object mesopotamia)
		{
			Process process;

			lock (_syncObject)
			{
				// A null _hbCheck means the timer was stopped after this callback was queued, so
				// the check is dropped.
				if (_checkingHB || _hbCheck == null)
				{
					return;
				}

				try
				{
					_checkingHB = true;

					process = (Process)mesopotamia;

					// If the application change to Welcome, then start a new heartbeat process.
					process.Refresh();
					// A title containing "Welcome" replaces the timer, which pushes the next check
					// back to 10 seconds. TimerRestart takes _syncObject again, which Monitor
					// allows on the same thread.
					if (process.MainWindowTitle.Contains("Welcome"))
					{
						TimerRestart();
						return;
					}
					if (IsProcessNotResponding(process))
					{
						MiniLogger.LogDebug("App possibly not responding, starting check of status");
						TimerStop();

						//**************************************************
						// * Wait for a short while and see if its possibly a pause
						//**************************************************
						Thread.Sleep(new TimeSpan(0, 0, 60));
						process.Refresh();

						// After 60 seconds with the timer off, the process is spared if it now
						// looks responsive or has exited with code 0. Otherwise it is killed,
						// which ends the WaitForExit in StartMesopotamia.
						if (!IsProcessNotResponding(process) || (process.HasExited && process.ExitCode == 0))
						{
							TimerRestart();
							return;
						}

						MiniLogger.LogDebug("process.Responding : " + process.Responding);
						MiniLogger.LogDebug("process.MainWindowTitle.Length : " + process.MainWindowTitle.Length);

						//**************************************************
						//* Kill the hung process
						//**************************************************
						MiniLogger.LogDebug(string.Format("Killing process {0} after short sleep", process.Id));
						process.Kill();

						process.Refresh();

						if (process.HasExited)
						{
							MiniLogger.LogDebug(string.Format("Exit for process {0} with exit Code : {1}  ", process.Id, process.ExitCode));
						}
						else
						{
							MiniLogger.LogDebug(string.Format("Warning process {0}  hasnt exited yet", process.Id));
						}

						//**************************************************
						//* Kill any error messages that happen to be lieing around.
						//**************************************************
						KillWarningMessages();
					}
				}
				catch (Exception ex)
				{
					MiniLogger.LogDebug(ex.Message);
				}
				finally
				{
					_checkingHB = false;
				}
			}
		}

		private static void KillWarningMessages()
		{
			// Picks processes whose main window title is "Mesopotamia" or empty, then kills those
			// whose lowercased name contains any of three fragments. A failed kill is logged and
			// the others still run.
			IEnumerable<Process> processes = Process.GetProcesses().Where
				(
					p => p.MainWindowTitle == "Mesopotamia" || String.IsNullOrEmpty(p.MainWindowTitle));

			foreach (Process window in processes.Where(window =>
				window.ProcessName.ToLower().Contains("werfault") ||
				window.ProcessName.ToLower().Contains("dw20") ||
				window.ProcessName.ToLower().Contains("dwwin")))
			{
				try
				{
					MiniLogger.LogDebug("Killing Fault Window : " + window.ProcessName);
					window.Kill();
				}
				catch (Exception e)
				{
					MiniLogger.LogDebug("Error KillWarningMessages : " + e.Message);
				}
			}
		}

		/// <summary>
		/// True when the process is still running but not responding, or when its main window title
		/// is empty, which also covers a process with no main window.
		/// </summary>
		private static bool IsProcessNotResponding(Process process)
		{
			process.Refresh();
			return (!process.Responding && !process.HasExited) ||
				process.MainWindowTitle.Length == 0;
		}

		/// <summary>
		///     Application Entry Point.
		/// </summary>
		[DebuggerNonUserCode]
		[STAThread]
		public static void Main()
		{
			App app = new App();
			app.Run();
		}
	}
}
