/*
 * Plain data holder pairing CPU start and finish readings, a sleep duration and captured stack
 * frames.
 */
using System.Diagnostics;

namespace GALVENO.Interfaces
{
    public class StatsSleeper
    {
        public float CPUStart;
        public float CPUFinish;
        public long SleepTime;
        public StackFrame[] StackFrame;
    }
}
