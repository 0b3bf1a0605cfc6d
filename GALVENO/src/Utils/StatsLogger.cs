/*
 * Holds the calling thread while total processor load stays above a limit. It polls one shared "%
 * Processor Time" counter for all processors once a second and publishes each wait as the host's
 * processing state. TotalStats folds a shared list of sleep records into totals, a maximum and a
 * count.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using GALVENO.Interfaces;

namespace GALVENO.Utils
{
    public static class StatsLogger
    {
        const int SLEEP_TIME = 1000;
        const int HIGH_SLEEP_TIME_RESTART = 300000;

        private static readonly List<StatsSleeper> StatsSleeperList = new List<StatsSleeper>();
        private static readonly SimEnv SimEnv = SimEnv.Instance;
        
        private static readonly PerformanceCounter CpuUsage = new PerformanceCounter
        {
            CategoryName = "Processor",
            CounterName = "% Processor Time",
            InstanceName = "_Total"
        };

        public static void Sleeper(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        public static void SleepCPUBelow(int maxCpuUsage)
        {
            float cpuUsage;
            float sleptSoFar = 0;

            // The load is read before each wait, so the loop ends as soon as it is at or below the
            // limit, or when BreakExit is set.
            while (((cpuUsage = CpuUsage.NextValue()) > maxCpuUsage) && (!SimEnv.BreakExit))
            {
                string data = String.Format("High CPU {0}, Sleeping for {1} milliseconds",cpuUsage,SLEEP_TIME);
                SimEnv.HostEnv.ProcessingState = data;

                Thread.Sleep(SLEEP_TIME);
                sleptSoFar += SLEEP_TIME;
                // Waits are counted in 1000 ms steps, so the restart is first triggered on the
                // 301st wait, once more than 300,000 ms have passed.
                if (sleptSoFar > HIGH_SLEEP_TIME_RESTART)
                {
                    SimEnv.TraceLogger.LogWarn("High CPU Waited for max time, restarting");
                    SimEnv.TriggerScenarioRestart("High CPU Waited for max time, restarting");
                }
            }
        }

        // Call from BREAK or exit
        public static void TotalStats()
        {
            long maxSleep = 0;
            long totalSleep = 0;
            float totalStart = 0;
            float totalEnd = 0;

            foreach (StatsSleeper ss in StatsSleeperList)
            {
                totalSleep += ss.SleepTime;
                totalStart += ss.CPUStart;
                totalEnd += ss.CPUFinish;

                // This is a strict comparison starting from zero. An empty list leaves every total
                // at zero and the count at 0.
                if (ss.SleepTime > maxSleep)
                {
                    maxSleep = ss.SleepTime;
                }

            }

            int totalTimes = StatsSleeperList.Count;
        }

    }
}
