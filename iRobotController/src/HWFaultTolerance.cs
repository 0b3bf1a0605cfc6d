/*
 * Fault threshold over a span of time: a hardware fault that keeps being reported counts only once it
 * has lasted the tolerance time; a pause in the reports longer than the reset time starts the span
 * again.
 */
using System;

namespace iRobotController
{
	public class HWFaultTolerance
	{
		private readonly TimeSpan _toleranceTime;
		private readonly TimeSpan _resetTime;
		private DateTime _faultStart;
		private DateTime _lastFault = DateTime.MinValue;

		public HWFaultTolerance(TimeSpan toleranceTime, TimeSpan resetTime)
		{
			_toleranceTime = toleranceTime;
			_resetTime = resetTime;
		}

		/// <summary>
		/// Records a fault reported at now; true once the faults have lasted the tolerance time with no
		/// gap longer than the reset time.
		/// </summary>
		public bool HasFaultToleranceThresholdBeenReached(DateTime now)
		{
			if (now - _lastFault > _resetTime) _faultStart = now;
			_lastFault = now;
			return now - _faultStart >= _toleranceTime;
		}
	}
}
