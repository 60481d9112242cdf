/*
 * Holds a horizontal angle for a search parameter, bounded by a minimum and maximum fixed at
 * construction; the setter rejects values outside that inclusive range with
 * ArgumentOutOfRangeException, and Type always reports SearchParameterType.HorizontalAngle.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using System;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
	public class SearchParameterHorizontalAngle : ISearchParameterHorizontalAngle, ISearchParameter
	{
		private double horizontalAngle_;
		public SearchParameterHorizontalAngle(double horizontalAngleMinimum, double horizontalAngleMaximum)
		{
			this.HorizontalAngleMinimum = horizontalAngleMinimum;
			this.HorizontalAngleMaximum = horizontalAngleMaximum;
			// Written to the field rather than the property, so the start value is the minimum
			// without passing through the range checks.
			this.horizontalAngle_ = this.HorizontalAngleMinimum;
		}
		public SearchParameterType Type
		{
			get
			{
				return SearchParameterType.HorizontalAngle;
			}
		}
		public virtual double HorizontalAngle
		{
			get
			{
				return this.horizontalAngle_;
			}
			set
			{
				// Both bounds are inclusive: with minimum 0 and maximum 3.0, setting 3.0 is stored
				// while 3.1 throws here.
				if (value > this.HorizontalAngleMaximum)
				{
					throw new ArgumentOutOfRangeException("value", string.Format("Value ({0} rad) must not be bigger than horizontal angle maximum ({1} rad).", value, this.HorizontalAngleMaximum));
				}
				if (value < this.HorizontalAngleMinimum)
				{
					throw new ArgumentOutOfRangeException("value", string.Format("Value ({0} rad) must not be smaller than horizontal angle minimum ({1} rad).", value, this.HorizontalAngleMinimum));
				}
				this.horizontalAngle_ = value;
			}
		}
		public double HorizontalAngleMinimum
		{
			get;
			private set;
		}
		public double HorizontalAngleMaximum
		{
			get;
			private set;
		}
	}
}
