using Brimeto.Ssi.Interfaces.Utilities.Time;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
	/// <summary> 
	///     Estimation of scan time. 
	/// </summary>
	public class ScanEstimate : Brimeto.Ssi.Interfaces.Scanner.IScanEstimate
	{
		/// <summary>
		/// Backing field for TimeEstimate; it is assigned only through the private setter, so after
		/// construction it is fixed unless a constructor changes it.
		/// </summary>
		private ITimeEstimate _mTimeEstimate;

		public ScanEstimate()
		{
			TimeEstimate = new TimeEstimate();
			
			PointsNumberScanned = 0;
			PointsNumberRemaining = 0;
			PointsNumberPredicted = 0;
		}

		public ScanEstimate(TimeEstimate timeEstimate, int scanned, int remaining, int predicted)
		{
			// The caller's instance is stored as given, and a null argument is not replaced.
			TimeEstimate = timeEstimate;
			
			PointsNumberScanned = scanned;
			PointsNumberRemaining = remaining;
			PointsNumberPredicted = predicted;
		}

		/// <summary>
		/// Only the prediction is known before the scan starts, so the scanned and remaining counts
		/// stay zero.
		/// </summary>
		public ScanEstimate(System.TimeSpan predictedTime, int predictedPoints)
		{
			TimeEstimate = new TimeEstimate(predictedTime);
			
			PointsNumberScanned = 0;
			PointsNumberRemaining = 0;
			PointsNumberPredicted = predictedPoints;
		}
		
		/// <summary> 
		///     Gets the estimated time to complete scan and points scan/remaining/predicted. 
		/// </summary>
		public ITimeEstimate TimeEstimate
		{
			get
			{
				return _mTimeEstimate;
			}
			
			private set
			{
				_mTimeEstimate = value;
			}
		}

		/// <summary> 
		///     Gets or sets the points number still to be scanned (to reach the goal). 
		/// </summary>
		public int PointsNumberRemaining
		{
			// All three counts are set only by the constructors, so the class exposes them
			// read-only.
			get;
			private set;
		}
		
		/// <summary> 
		///     Gets or sets the points number already scanned. 
		/// </summary>
		public int PointsNumberScanned
		{
			get;
			private set;
		}

		/// <summary> 
		///     Gets or sets the points number predicted by scanning time. 
		/// </summary>
		public int PointsNumberPredicted
		{
			get;
			private set;
		}
	}
}
