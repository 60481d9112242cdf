/*
 * Reports a laser high-power runtime as a TimeSpan fixed at construction, exposed as Value with a
 * private setter and tagged with ServiceInfoTypeTotalStation.LaserHighPowerRuntime as its
 * ServiceInfoType.
 */
using System;
using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.Interfaces.TotalStation.ServiceInfo;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.ServiceInfo
{
	public class LaserHighPowerRuntimeInfo : ILaserHighPowerRuntimeInfo, IServiceInfo<TimeSpan>, IServiceInfo
	{
		public LaserHighPowerRuntimeInfo(TimeSpan value)
		{
			this.Value = value;
		}
		public ServiceInfoType ServiceInfoType
		{
			get
			{
				return ServiceInfoTypeTotalStation.LaserHighPowerRuntime;
			}
		}
		public TimeSpan Value
		{
			get;
			private set;
		}
	}
}
