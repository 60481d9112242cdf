/*
 * Reports a laser low-power runtime as a TimeSpan fixed at construction, exposed as Value with a
 * private setter and tagged with ServiceInfoTypeTotalStation.LaserLowPowerRuntime as its
 * ServiceInfoType.
 */
using System;
using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.Interfaces.TotalStation.ServiceInfo;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.ServiceInfo
{
	public class LaserLowPowerRuntimeInfo : ILaserLowPowerRuntimeInfo, IServiceInfo<TimeSpan>, IServiceInfo
	{
		public LaserLowPowerRuntimeInfo(TimeSpan value)
		{
			this.Value = value;
		}
		public ServiceInfoType ServiceInfoType
		{
			get
			{
				return ServiceInfoTypeTotalStation.LaserLowPowerRuntime;
			}
		}
		public TimeSpan Value
		{
			get;
			private set;
		}
	}
}
