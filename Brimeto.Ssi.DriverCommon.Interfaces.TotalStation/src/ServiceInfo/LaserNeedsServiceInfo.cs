/*
 * Reports as a bool, fixed at construction, whether the laser needs service; ServiceInfoType
 * always returns ServiceInfoTypeTotalStation.LaserNeedsService so consumers can identify the
 * value.
 */
using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.Interfaces.TotalStation.ServiceInfo;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.ServiceInfo
{
	public class LaserNeedsServiceInfo : ILaserNeedsServiceInfo, IServiceInfo<bool>, IServiceInfo
	{
		public LaserNeedsServiceInfo(bool value)
		{
			this.Value = value;
		}
		public ServiceInfoType ServiceInfoType
		{
			get
			{
				return ServiceInfoTypeTotalStation.LaserNeedsService;
			}
		}
		public bool Value
		{
			get;
			private set;
		}
	}
}
