/*
 * Manual exposure time in milliseconds, kept within a minimum and maximum fixed at construction.
 */
using System;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image
{
	public class ExposureManual : IExposureManual
	{
		double _milliSeconds;
		/// <summary>
		/// Neither the default nor the order of min and max is checked here; only later assignments
		/// to Milliseconds are range-checked.
		/// </summary>
		public ExposureManual(double defaultMilliSeconds, double minExposureMilliseconds, double maxExposureMilliseconds)
		{
			MinExposureMilliseconds = minExposureMilliseconds;
			MaxExposureMilliseconds = maxExposureMilliseconds;
			_milliSeconds = defaultMilliSeconds;

		}

		public ExposureType ExposureType
		{
			get { return ExposureType.Manual; }
		}

		public double MinExposureMilliseconds { get; private set; }
		public double MaxExposureMilliseconds { get; private set; }

		public double Milliseconds {
			get { 
				return _milliSeconds; 
			}
			// Both bounds are inclusive: with min 1 and max 100, 0.5 throws, while 1 and 100 are
			// accepted.
			set { 
				if (value < MinExposureMilliseconds)
					throw new ArgumentOutOfRangeException("value", "Milliseconds must not be smaller than min exposure milliseconds."); 
				if (value > MaxExposureMilliseconds)
					throw new ArgumentOutOfRangeException("value", "Milliseconds must not be bigger than max exposure milli seconds."); 
				
				_milliSeconds = value; } 
		}
	}
}
