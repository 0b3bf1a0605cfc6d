/*
 * Shows recent trace messages in a small list that the user turns on and off by clicking the
 * control, with green meaning on and red meaning off. A click adds or removes the control's own
 * trace listener from Trace.Listeners. WriteLine drops messages older than five seconds and keeps
 * at most ten lines.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using GALVENO.Utils;
using System.Diagnostics;
using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.PW
{
	public partial class LoggerDisplay : UserControl
	{
		/// <summary>
		/// number of seconds to lag behind the GUI run time in the display of messages
		/// </summary>
		const int _maxLagTime = 5;
		/// <summary>
		/// Once a new line pushes the count past this, the oldest line is removed, so at most ten
		/// lines are ever shown.
		/// </summary>
		const int _maxLineCount = 10;

		UITraceListener _UITraceListener;
		Brush _backGroundColor;
		
		public bool DisplayEnabled { get; set; }

		public LoggerDisplay()
		{
			InitializeComponent();
			DisplayEnabled = false;
			SetBackGroundColor();
			_UITraceListener = new UITraceListener(this);
			this.PreviewMouseDown += LoggerDisplay_PreviewMouseDown;
			// DisplayEnabled starts false, so the listener is registered on load only if the flag
			// was set before loading; otherwise the first click registers it.
			this.Loaded += (sender, e) => { if (DisplayEnabled) Trace.Listeners.Add(_UITraceListener); };
			this.Unloaded += (sender, e) => Trace.Listeners.Remove(_UITraceListener);
		}

		void SetBackGroundColor()
		{
			if (DisplayEnabled)
			{
				_backGroundColor = Brushes.Green;
			}
			else
			{
				_backGroundColor = Brushes.Red;
			}

			this.Background = _backGroundColor;
		}

		void LoggerDisplay_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			DisplayEnabled = !DisplayEnabled;

			if (DisplayEnabled)
			{
				Trace.Listeners.Add(_UITraceListener);
			}
			else
			{
				Trace.Listeners.Remove(_UITraceListener);
			}
			SetBackGroundColor();
		}

		public void WriteLine(string message, DateTime time)
		{
			DateTime _currentTime = DateTime.Now;
			// A message is shown only if its time plus five seconds is later than now: one stamped
			// at t=100 s shows until t=105 s, and later calls drop it. Nothing is written while
			// the display is off.
			time = time.AddSeconds(_maxLagTime);

			if (time > _currentTime && DisplayEnabled)
			{		
				WritePanel.ListItems.Add(new ListItem(new Paragraph(new Run(message))));

				if (WritePanel.ListItems.Count > _maxLineCount)
				{
					WritePanel.ListItems.Remove(WritePanel.ListItems.FirstListItem);
				}

			}
		}
	}
}
