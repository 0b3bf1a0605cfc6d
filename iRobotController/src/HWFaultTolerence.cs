/*
 * Fault threshold over a span of time: a hardware fault that keeps being reported counts only once it
 * has lasted the tolerance time; a pause in the reports longer than the reset time starts the span
 * again.
 */
using System;

namespace iRobotController
{
	public class HWFaultTolerence
	{
		private readonly TimeSpan _tolerenceTime;
		private readonly TimeSpan _resetTime;
		private DateTime _faultStart;
		private DateTime _lastFault = DateTime.MinValue;

		public HWFaultTolerence(TimeSpan tolerenceTime, TimeSpan resetTime)
		{
			_tolerenceTime = tolerenceTime;
			_resetTime = resetTime;
		}

		/// <summary>
		/// Records a fault reported at now; true once the faults have lasted the tolerance time with no
		/// gap longer than the reset time.
		/// </summary>
		public bool HasFaultTolerenceThresholdBeenReached(DateTime now)
		{
			if (now - _lastFault > _resetTime) _faultStart = now;
			_lastFault = now;
			return now - _faultStart >= _tolerenceTime;
		}
	}
}
