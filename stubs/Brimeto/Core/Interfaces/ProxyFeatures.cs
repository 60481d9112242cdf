// Stand-in for the Brimeto SDK core (the service-info, correction-values and communication-quality features of
// Brimeto.Ssi.Interfaces and their interface types), which can't be had: written from the callers in Brimeto.Ssi.DriverProxy.TotalStation,
// with only the members they use.
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Interfaces
{
    public partial class InterfaceType
    {
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.ServiceInfo.ISsiServiceInfo> ServiceInfo = new InterfaceType<global::Brimeto.Ssi.Interfaces.ServiceInfo.ISsiServiceInfo>("ServiceInfo");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.Corrections.ISsiCorrectionValues> CorrectionValues = new InterfaceType<global::Brimeto.Ssi.Interfaces.Corrections.ISsiCorrectionValues>("CorrectionValues");
        public static readonly InterfaceType<global::Brimeto.Ssi.Interfaces.CommunicationQuality.ISsiCommunicationQualityBeta> CommunicationQuality = new InterfaceType<global::Brimeto.Ssi.Interfaces.CommunicationQuality.ISsiCommunicationQualityBeta>("CommunicationQuality");
    }
}

namespace Brimeto.Ssi.Interfaces.ServiceInfo
{
    public partial class ServiceInfoType
    {
        public static readonly ServiceInfoType<IServiceRequiredInfo> ServiceRequired = new ServiceInfoType<IServiceRequiredInfo>("ServiceRequired");
        public static readonly ServiceInfoType<INextServiceDateInfo> NextServiceDate = new ServiceInfoType<INextServiceDateInfo>("NextServiceDate");
        public static readonly ServiceInfoType<IRuntimeInfo> Runtime = new ServiceInfoType<IRuntimeInfo>("Runtime");
        public static readonly ServiceInfoType<IRuntimeLeftInfo> RuntimeLeft = new ServiceInfoType<IRuntimeLeftInfo>("RuntimeLeft");
    }

    /// <summary>Whether the instrument is due for service.</summary>
    public interface IServiceRequiredInfo : IServiceInfo<bool>
    {
    }

    /// <summary>When the instrument's next service is due, in local time.</summary>
    public interface INextServiceDateInfo : IServiceInfo<DateTime>
    {
    }

    /// <summary>How long the instrument has run.</summary>
    public interface IRuntimeInfo : IServiceInfo<TimeSpan>
    {
    }

    /// <summary>How long the instrument may run until its next service.</summary>
    public interface IRuntimeLeftInfo : IServiceInfo<TimeSpan>
    {
    }

    /// <summary>The service information an instrument gives.</summary>
    public interface ISsiServiceInfo : ISsiInterface
    {
        /// <summary>Each piece of service information the instrument has now.</summary>
        IEnumerable<IServiceInfo> GetServiceInfos();
    }
}

namespace Brimeto.Ssi.Interfaces.Corrections
{
    /// <summary>The instrument errors (collimation, trunnion axis, tilt offset...) that an instrument corrects for.</summary>
    public interface ISsiCorrectionValues : ISsiInterface
    {
        bool IsSupported<TInstrumentError>();

        /// <summary>The instrument's value of the error; the default when it has none.</summary>
        TInstrumentError GetError<TInstrumentError>();
    }
}

namespace Brimeto.Ssi.Interfaces.CommunicationQuality
{
    /// <summary>The quality of the link to the instrument, as a number the instrument reports.</summary>
    public class LinkQualityChangedEventArgs : EventArgs
    {
        public LinkQualityChangedEventArgs(int quality)
        {
            Quality = quality;
        }

        public int Quality { get; }
    }

    /// <summary>Checks the link to the instrument on demand and tells each result.</summary>
    public interface ISsiCommunicationQualityBeta : ISsiInterface
    {
        event EventHandler<LinkQualityChangedEventArgs> LinkQualityChanged;

        /// <summary>Starts a check of the link; the result comes through <see cref="LinkQualityChanged"/>.</summary>
        void CheckCommunicationQuality(double timeout);
    }
}
