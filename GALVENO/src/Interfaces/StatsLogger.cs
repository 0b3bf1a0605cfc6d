using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GALVENO.Utils;

namespace GALVENO.Interfaces
{
    public static class StatsLogger
    {

        public static List<StatsSleeper> statsSleeperList = new List<StatsSleeper>();

        private static SimEnv _simEnv = SimEnv.Instance;

        //1 second Sleep
        private static Int32 _sleepTime = 1000;

        //Maximum time (5mins) to wait if system CPU is high !! - equal to Scanning time
        private static Int32 _highSleepTimeRestart = 300000;

        private static PerformanceCounter _cpuUsage = new PerformanceCounter{
            CategoryName = "Processor",
            CounterName = "% Processor Time",
            InstanceName = "_Total"
        };

        /// <summary>
        /// Simple wait on the current thead (assuming its calling from a Back Ground Thread
        /// </summary>
        /// <param name="milliseconds"></param>
        public static void Sleeper(Int32 milliseconds)
        {
           System.Threading.Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// SleepCPUBelow puts a Sleep on the current thread until CPU falls below the value
        /// In my Tests this desynchronised the Lab Equipment from Central Control, 
        /// so decided to do a separate sleep on the Lab Equipment Check
        /// </summary>
        /// <param name="maxCpuUsage"></param>
        public static void SleepCPUBelow(Int32 maxCpuUsage)
        {
            float cpuCounterValue;
            float totalSleepTime = 0;

            while ((cpuCounterValue = _cpuUsage.NextValue()) > maxCpuUsage && !_simEnv.BreakExit)
            {
                String newProcessingState = String.Format("High CPU {0}, Sleeping for {1} milliseconds", cpuCounterValue, _sleepTime);
                _simEnv.HostEnv.ProcessingState = newProcessingState;

                System.Threading.Thread.Sleep(_sleepTime);
                totalSleepTime += _sleepTime;
                if (totalSleepTime > _highSleepTimeRestart)
                { 
                    TraceLogger.LogWarn("High CPU Waited for max time, restarting");
                    _simEnv.TriggerScenarioRestart();
                }
            }
        }


        public static void TotalStats()
        {
            long iMaxSleep = 0;
            long iTotalSleep = 0;
            float iTotalCPUStart = 0;
            float iTotalCPUFinish = 0;

            foreach (StatsSleeper statsSleeper in statsSleeperList)
            {
                iTotalSleep += statsSleeper.SleepTime;
                iTotalCPUStart += statsSleeper.CPUStart;
                iTotalCPUFinish += statsSleeper.CPUFinish;
                if (statsSleeper.SleepTime > iMaxSleep)
                {
                    iMaxSleep = statsSleeper.SleepTime;
                }
            }

            double count = statsSleeperList.Count;

        }



    }





}
