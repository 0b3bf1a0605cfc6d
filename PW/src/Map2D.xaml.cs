/*
 * Draws the host environment's organisms as rectangles on a canvas, mapping their X and Z
 * coordinates into the control with a margin, and lets the user pick one by clicking.
 * UpdateDisplayRender refills _drawOrganisms from the live and dead organism collections while
 * holding their locks. OnItemSelection searches that same list for the Guid written into the
 * clicked shape's tooltip and passes a match to SimEnv. DisplaySelectedItem records the organism
 * that the next render outlines in red.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using GALVENO.Organism;
using GALVENO.Utils;
using System.Threading;
using System.Windows.Threading;
using GALVENO.Interfaces;
using System.Windows.Media.Effects;

namespace GALVENO.PW
{
	public partial class Map2D : UserControl
	{

		IOrganism _currentlySelectedItem;
		/// <summary>
		/// Filled by each render and read by click selection, so only organisms drawn in the latest
		/// render can be selected.
		/// </summary>
		List<IOrganism> _drawOrganisms = new List<IOrganism>();
		SolidColorBrush _defaultBrush;
		double _edgeSpace = 10;
        SimEnv _simEnv = SimEnv.Instance;

		public Map2D()
		{
			InitializeComponent();
			this.PreviewMouseDown += new MouseButtonEventHandler(OnItemSelection);
		}

		void OnItemSelection(object sender, MouseButtonEventArgs e)
		{
			Point location = e.GetPosition((IInputElement)sender);
			FrameworkElement element = ((UIElement)sender).InputHitTest(location) as FrameworkElement;
			IOrganism item;

            if (element != null && element.ToolTip != null)
			{
				// The tooltip reads "organism:Guid", so the text after the last colon is the Guid,
				// which is then compared case-insensitively.
				string organismGuid = element.ToolTip.ToString().Substring(element.ToolTip.ToString().LastIndexOf(":") + 1);
				item = (from x in _drawOrganisms where x.Guid.ToString().ToLower() == organismGuid.ToLower() select x).FirstOrDefault();

				if(item != null)
				{
                    _simEnv.SetSelectedOrganism(item);
				}
			}
		}

		#region ScreenRender code

		public void UpdateDisplayRender()
		{
            // Nothing is redrawn while paused or while running against hardware, and the previous
            // drawing stays on screen.
            if (_simEnv.PauseState || _simEnv.UsingHW)
			{
				return;
			}
			
			this.DrawCanvas.Children.Clear();
            _drawOrganisms.Clear();

            // Both collections are locked with a timeout, Alive first and then Dead, and the
            // finally blocks release them in reverse order. If either lock is not obtained, a
            // warning is logged and the list stays empty, leaving a blank canvas for this frame.
            if (Monitor.TryEnter(_simEnv.HostEnv.Organisms.Alive, Globals.UINonCriticalAcquireLockTimeout))
            {
                try
                {
                    if (Monitor.TryEnter(_simEnv.HostEnv.Organisms.Dead, Globals.UINonCriticalAcquireLockTimeout))
                    {
                        try
                        {
                            _drawOrganisms.AddRange(this._simEnv.HostEnv.Organisms.Alive);
                            _drawOrganisms.AddRange(this._simEnv.HostEnv.Organisms.Dead);
                        }
                        finally
                        {
                        	Monitor.Exit(_simEnv.HostEnv.Organisms.Dead);
                        }
                    }
                    else
                    {
                        _simEnv.TraceLogger.LogWarn("Unable to acquire lock on hostingEnvironment.Organisms.Dead");
                    }
                }
                finally
                {                    
                    Monitor.Exit(_simEnv.HostEnv.Organisms.Alive);
                }
            }
            else
            {
                _simEnv.TraceLogger.LogWarn("Unable to acquire lock on hostingEnvironment.Organisms.Alive");
            }
			
			foreach (IOrganism organism in _drawOrganisms)
            {
                // Only organisms registered with the physical environment are drawn.
                if (organism.HostingEnvironment.HostingEnvironmentPhysical.Registered(organism))
                {
                    if (organism == _currentlySelectedItem)
                    {
                        _defaultBrush = Brushes.Red;
                    }
                    else
                    {
                        _defaultBrush = Brushes.Black;
                    }

                    float boundryX = this._simEnv.HostEnv.EnvironmentScenario.BoundryXRadiusMax;
                    // A zero boundary is replaced by 3, so the scaling below never divides by
                    // zero.
                    if (boundryX == 0)
                    {
                        boundryX = 3;
                    }

                    //Figure 
                    System.Windows.Shapes.Shape item;
                    item = new Rectangle()
								{
                                    Stroke = _defaultBrush,
                                    StrokeThickness = (organism.Location.XRadius * (this.DrawCanvas.ActualWidth)) / boundryX
								};

                    // Organisms whose location is dirty get a blue glow; the effect is frozen, so
                    // it cannot be changed afterwards.
                    if (organism.LocationDirty)
                    {
                        var dse = new DropShadowEffect();
                        dse.BlurRadius = 5;
                        dse.Color = Colors.Blue;
                        dse.Opacity = 0.8;
                        dse.Freeze();
                        item.Effect = dse;
                    }

                    ToolTipService.SetToolTip(item, string.Format("{0}:{1}", organism.ToString(), organism.Guid));
                    ToolTipService.SetHasDropShadow(item, true);
                    this.DrawCanvas.Children.Add(item);

                    float boundryZ = this._simEnv.HostEnv.EnvironmentScenario.BoundryZRadiusMax;
                    if (boundryZ == 0)
                    {
                        boundryZ = 3;
                    }

                    // The usable size is the control size less a tenth of its width, and the
                    // origin sits at its centre. With width 400 the usable width is 360, so XAxis
                    // 0 gives left 180 and XAxis equal to the boundary gives 360. The top uses the
                    // same width-based margin.
                    Canvas.SetLeft(item, (this.ActualWidth - (this.ActualWidth / _edgeSpace)) / 2 + (organism.Location.XAxis * (this.ActualWidth - (this.ActualWidth / _edgeSpace)) / 2 / boundryX));
                    Canvas.SetTop(item, ((this.ActualHeight - (this.ActualWidth / _edgeSpace)) / 2) + (organism.Location.ZAxis * (this.ActualHeight - (this.ActualWidth / _edgeSpace)) / 2 / boundryZ));
				}
			}
		}

        public void DisplaySelectedItem(IOrganism organism)
		{
			// Compared by reference during the next render; nothing is redrawn here.
			this._currentlySelectedItem = organism;
		}

		#endregion

		public class Map2DException : Exception
		{
			public Map2DException(string message)
				: base(message)
			{
			}
		}
	}	
}
