// Stand-in for the Brimeto SDK core (the driver-side bases of the service-info, correction-values and
// communication-quality features), which can't be had: written from the callers in Brimeto.Ssi.DriverProxy.TotalStation, with only the
// members they use.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.CommunicationQuality;
using Brimeto.Ssi.Interfaces.Corrections;
using Brimeto.Ssi.Interfaces.ServiceInfo;

namespace Brimeto.Ssi.DriverCommon.Interfaces
{
    public abstract class SsiServiceInfoBase : ISsiServiceInfo
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.ServiceInfo;

        /// <summary>Each piece of service information the instrument has now.</summary>
        protected abstract IEnumerable<IServiceInfo> ServiceInfos { get; }

        public IEnumerable<IServiceInfo> GetServiceInfos() => ServiceInfos;
    }

    public abstract class SsiCommunicationQualityBetaBase : ISsiCommunicationQualityBeta
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.CommunicationQuality;

        public abstract event EventHandler<LinkQualityChangedEventArgs> LinkQualityChanged;

        public abstract void CheckCommunicationQuality(double timeout);
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.Corrections
{
    public abstract class SsiCorrectionValuesBase : ISsiCorrectionValues
    {
        public Brimeto.Ssi.InterfaceType InterfaceType => Brimeto.Ssi.Interfaces.InterfaceType.CorrectionValues;

        public abstract bool IsSupported<TInstrumentError>();

        public abstract TInstrumentError GetError<TInstrumentError>();
    }
}

namespace Brimeto.Ssi.DriverCommon.Interfaces.ServiceInfo
{
    using Brimeto.Ssi.Interfaces.ServiceInfo;

    public class ServiceRequiredInfo : IServiceRequiredInfo
    {
        public ServiceInfoType ServiceInfoType => ServiceInfoType.ServiceRequired;

        public bool Value { get; set; }
    }

    public class NextServiceDateInfo : INextServiceDateInfo
    {
        public ServiceInfoType ServiceInfoType => ServiceInfoType.NextServiceDate;

        public DateTime Value { get; set; }
    }

    public class RuntimeInfo : IRuntimeInfo
    {
        public ServiceInfoType ServiceInfoType => ServiceInfoType.Runtime;

        public TimeSpan Value { get; set; }
    }

    public class RuntimeLeftInfo : IRuntimeLeftInfo
    {
        public ServiceInfoType ServiceInfoType => ServiceInfoType.RuntimeLeft;

        public TimeSpan Value { get; set; }
    }
}
