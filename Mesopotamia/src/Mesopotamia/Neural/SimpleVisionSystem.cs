/*
 * Turns bitmap pixels into numeric signals for callbacks registered at fixed coordinates.
 * Listeners sit in a map keyed by x, then y; each ProcessNewBitmap call reads every registered
 * pixel once and passes either its greyscale value or its raw ARGB integer to that coordinate's
 * delegate, as FormatType says. The bitmap must cover every registered coordinate, as GetPixel
 * throws for points outside it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GALVENO.Organism;

namespace GALVENO.Mesopotamia.Neural
{
	public class SimpleVisionSystem
	{
		public const decimal GreyscaleFromRed = 0.3M;
		public const decimal GreyscaleFromBlue = 0.11M;

		public const decimal GreyscaleFromGreen = 0.59M;

		public delegate void CoordinateListenerDelegate(long value);

		private readonly Dictionary<int, Dictionary<int, CoordinateListenerDelegate>> _coordinateListeners =
			new Dictionary<int, Dictionary<int, CoordinateListenerDelegate>>();

		public SimpleVisionSystem(SVSFormatType formatType)
		{
			FormatType = formatType;
		}

		public SVSFormatType FormatType { get; private set; }

		public void ProcessNewBitmap(Bitmap bitmap)
		{
			if (bitmap == null)
			{
				throw new ArgumentException("bitmap");
			}

			foreach (KeyValuePair<int, Dictionary<int, CoordinateListenerDelegate>> xListeners in _coordinateListeners)
			{
				Dictionary<int, CoordinateListenerDelegate> yListeners = xListeners.Value;

				foreach (int yCoordinate in yListeners.Keys)
				{
					CoordinateListenerDelegate callback = yListeners[yCoordinate];

					if (callback != null)
					{
						int currentARGBValue = bitmap.GetPixel(xListeners.Key, yCoordinate).ToArgb();

						long valueToSend = FormatType == SVSFormatType.GreyScale
											? ARGBtoGreyScale(currentARGBValue)
											: currentARGBValue;

						callback(valueToSend);
					}
				}
			}
		}

		public void RegisterCoordinateListener(int xCoordinate, int yCoordinate, CoordinateListenerDelegate callback)
		{
			if (callback == null)
			{
				throw new ArgumentException("callback");
			}

			Dictionary<int, CoordinateListenerDelegate> yListeners;

			if (!_coordinateListeners.TryGetValue(xCoordinate, out yListeners))
			{
				yListeners = new Dictionary<int, CoordinateListenerDelegate>();
				_coordinateListeners[xCoordinate] = yListeners;
			}

			if (!yListeners.ContainsKey(yCoordinate))
			{
				yListeners.Add(yCoordinate, callback);
			}
			else
			{
				// A second registration at the same point combines delegates, so each registered
				// callback runs on every bitmap.
				yListeners[yCoordinate] += callback; // Multicast if same callback
			}
		}

		/// <summary>
		/// Uses weights 0.3, 0.59 and 0.11 and drops alpha; the sum is truncated, so pure red (255)
		/// becomes 76 from 76.5.
		/// </summary>
		public static long ARGBtoGreyScale(int argbColour)
		{
			Color colour = Color.FromArgb(argbColour);

			return (int)(colour.R * 0.3 + colour.G * 0.59 + colour.B * 0.11);
		}
	}
}
