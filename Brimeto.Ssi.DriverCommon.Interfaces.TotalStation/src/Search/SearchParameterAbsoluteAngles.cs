/*
 * Carries the absolute-angle search parameters: a horizontal start angle, a horizontal stop angle
 * and one vertical angle. They are set in the constructor and can be read or replaced through
 * virtual properties, while Type always reports SearchParameterType.AbsoluteAngle so a consumer
 * can tell this parameter apart.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Search;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
	public class SearchParameterAbsoluteAngles : ISearchParameterAbsoluteAngles, ISearchParameter
	{
		private double horizontalStartAngle_;
		private double horizontalStopAngle_;
		private double verticalAngle_;
		public SearchParameterAbsoluteAngles(double horizontalStartAngle, double horizontalStopAngle, double verticalAngle)
		{
			this.horizontalStartAngle_ = horizontalStartAngle;
			this.horizontalStopAngle_ = horizontalStopAngle;
			this.verticalAngle_ = verticalAngle;
		}
		public SearchParameterType Type
		{
			get
			{
				return SearchParameterType.AbsoluteAngle;
			}
		}
		public virtual double HorizontalStartAngle
		{
			get
			{
				return this.horizontalStartAngle_;
			}
			set
			{
				// Stored as given, with no comparison against the stop angle or any limit.
				this.horizontalStartAngle_ = value;
			}
		}
		public virtual double HorizontalStopAngle
		{
			get
			{
				return this.horizontalStopAngle_;
			}
			set
			{
				this.horizontalStopAngle_ = value;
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
				this.verticalAngle_ = value;
			}
		}
	}
}
