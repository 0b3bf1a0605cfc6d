/*
 * Times pauses: each sleep reads total processor usage before and after, captures the caller's
 * stack, and appends a record to a shared static list. Sleeper pauses for a fixed time.
 * SleepCPUBelow waits in one-second steps until usage drops to the limit, posting a status through
 * the display callback when one is set. TotalStats totals the records.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace GALVENO.Interfaces {
    public static class StatsLogger {
        /// <summary>
        /// Every call to Sleeper or SleepCPUBelow appends here, and nothing in this class clears
        /// it.
        /// </summary>
        public static List<StatsSleeper> statsSleeperList = new List<StatsSleeper>();
        private static SimEnv _simEnv = SimEnv.Instance;
        private static int _sleepTime = 1000;
        /// <summary>
        /// Five minutes in milliseconds; SleepCPUBelow stops waiting once its counted wait exceeds
        /// this.
        /// </summary>
        private static int _highSleepTimeRestart = 300000;
        /// <summary>
        /// Machine-wide total across all processors, not just this process.
        /// </summary>
        private static PerformanceCounter _cpuUsage = new PerformanceCounter {
            CategoryName = "Processor",
            CounterName = "% Processor Time",
            InstanceName = "_Total"
        };

        public static void Sleeper(int milliseconds) {
            var statsSleeper = new StatsSleeper();
            statsSleeper.CPUStart = _cpuUsage.NextValue();
            statsSleeper.SleepTime = milliseconds;
            var stackTrace = new StackTrace();
            statsSleeper.StackFrame = stackTrace.GetFrames();
            Thread.Sleep(milliseconds);
            statsSleeper.CPUFinish = _cpuUsage.NextValue();
            statsSleeperList.Add(statsSleeper);
        }

        public static void SleepCPUBelow(int maxCpuUsage) {
            var statsSleeper = new StatsSleeper();
            statsSleeper.CPUStart = _cpuUsage.NextValue();
            var sw = new Stopwatch();
            sw.Start();
            float cpuUsage;
            float timeWaited = 0;
            string MessageAction;
            // Usage is re-read on each test, and setting BreakExit ends the loop. Example: limit
            // 80 and readings 95, 90, 70 give two sleeps and timeWaited 2000.
            while ((cpuUsage = _cpuUsage.NextValue()) > maxCpuUsage && !_simEnv.HostEnv.BreakExit) {
                MessageAction = String.Format("High CPU {0}, Sleeping for {1} milliseconds", cpuUsage, _sleepTime);
                if (_simEnv.UpdateDisplayHandler != null) {
                    _simEnv.HostEnv.ProcessingState = MessageAction;
                    _simEnv.UpdateDisplayHandler(_simEnv.HostEnv);
                }

                Thread.Sleep(_sleepTime);
                timeWaited += _sleepTime;
                // Strictly greater, so it trips on the 301st sleep: after 300 sleeps timeWaited is
                // exactly 300000.
                if (timeWaited > _highSleepTimeRestart) {
                    TraceLogger.LogWarn("High CPU Waited for max time, restarting");
                    _simEnv.HostEnv.BreakExit = true;
                    Globals.RestartSimulation = true;
                }
            }

            sw.Stop();
            // Stopwatch time, unlike Sleeper, which records the requested duration.
            statsSleeper.SleepTime = sw.ElapsedMilliseconds;
            var stackTrace = new StackTrace();
            statsSleeper.StackFrame = stackTrace.GetFrames();
            statsSleeper.CPUFinish = _cpuUsage.NextValue();
            statsSleeperList.Add(statsSleeper);
        }

        /// <summary>
        /// Sums durations and CPU readings and tracks the longest sleep; an empty list leaves
        /// everything at zero.
        /// </summary>
        public static void TotalStats() {
            long longest = 0;
            long total = 0;
            float cpuStart = 0;
            float cpuFinish = 0;
            foreach (StatsSleeper statsSleeper in statsSleeperList) {
                total += statsSleeper.SleepTime;
                cpuStart += statsSleeper.CPUStart;
                cpuFinish += statsSleeper.CPUFinish;
                if (statsSleeper.SleepTime > longest) {
                    longest = statsSleeper.SleepTime;
                }
            }

            var count = statsSleeperList.Count;
        }
    }

    public class StatsSleeper {
        public float CPUStart;
        public float CPUFinish;
        public long SleepTime;
        public StackFrame[] StackFrame;
    }
}
