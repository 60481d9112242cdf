/*
 * Holds a horizontal and a vertical angle for a relative-angle search, each bounded by its own
 * minimum and maximum fixed at construction. Both setters reject values outside their inclusive
 * range with ArgumentOutOfRangeException, checking the maximum before the minimum, and the
 * messages give the values in rad. Type always reports SearchParameterType.RelativeAngle.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using System;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
	public class SearchParameterRelativeAngles : ISearchParameterRelativeAngles, ISearchParameter
	{
		private double horizontalAngle_;
		private double verticalAngle_;
		/// <summary>
		/// Note the argument order: the vertical limits come first, then the horizontal limits, the
		/// reverse of the order the angle properties are declared in.
		/// </summary>
		public SearchParameterRelativeAngles(double verticalAngleMinimum, double verticalAngleMaximum, double horizontalAngleMinimum, double horizontalAngleMaximum)
		{
			this.VerticalAngleMinimum = verticalAngleMinimum;
			this.VerticalAngleMaximum = verticalAngleMaximum;
			this.HorizontalAngleMinimum = horizontalAngleMinimum;
			this.HorizontalAngleMaximum = horizontalAngleMaximum;
			// Both angles start at their minimums through the fields, so the setters' range checks
			// are not applied to these initial values.
			this.verticalAngle_ = this.VerticalAngleMinimum;
			this.horizontalAngle_ = this.HorizontalAngleMinimum;
		}
		public SearchParameterType Type
		{
			get
			{
				return SearchParameterType.RelativeAngle;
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
		public virtual double VerticalAngle
		{
			get
			{
				return this.verticalAngle_;
			}
			set
			{
				// Checked independently of the horizontal angle: with vertical limits 1.0 to 2.0,
				// setting 2.5 throws the bigger-than message and 0.5 the smaller-than one, while
				// 1.0 and 2.0 are accepted.
				if (value > this.VerticalAngleMaximum)
				{
					throw new ArgumentOutOfRangeException("value", string.Format("Value ({0} rad) must not be bigger than vertical angle maximum ({1} rad).", value, this.VerticalAngleMaximum));
				}
				if (value < this.VerticalAngleMinimum)
				{
					throw new ArgumentOutOfRangeException("value", string.Format("Value ({0} rad) must not be smaller than vertical angle minimum ({1} rad).", value, this.VerticalAngleMinimum));
				}
				this.verticalAngle_ = value;
			}
		}
		public double VerticalAngleMinimum
		{
			get;
			private set;
		}
		public double VerticalAngleMaximum
		{
			get;
			private set;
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
