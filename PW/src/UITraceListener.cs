/*
 * Sends Trace output to a LoggerDisplay by posting each message onto that control's dispatcher, so
 * writes from any thread reach the UI; Write goes through WriteLine, and nothing is queued while
 * the display is disabled.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading;
using GALVENO.Utils;

namespace GALVENO.PW
{
	public class UITraceListener : TraceListener
	{
		LoggerDisplay _loggerDisplay;
		public UITraceListener(LoggerDisplay loggerDisplay)
		{
			_loggerDisplay = loggerDisplay;		
		}
		public override void Write(string message)
		{
			WriteLine(message);			
		}

		public override void WriteLine(string message)
		{
			if (_loggerDisplay.DisplayEnabled == false)
			{
				return;
			}

			// The time is taken here, not when the dispatcher runs the delegate, so a queued line
			// keeps the time it was logged.
			DateTime _time = DateTime.Now;

			// ContextIdle puts the write behind higher-priority dispatcher work such as input and
			// rendering.
			_loggerDisplay.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new ThreadStart(
			 delegate
			 {
				 _loggerDisplay.WriteLine(message, _time);
			 }
			 ));
		}
	}
}
