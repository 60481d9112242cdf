/*
 * Adapts the driver's frame-rate-maximum capture parameter to the public capture-parameter
 * interfaces, converting between the public FrameRate enum and the driver's FrameRateProxy enum in
 * both directions. Every member passes the held ICaptureParameterProxy to
 * getCaptureParameterFrameRateMaximum on each call, so no driver value is cached here and each
 * read reflects the driver's current state. The private mapping table is the only place the two
 * enums are paired. Values are converted to driver form before a driver call and back to public
 * form on return.
 */
namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    internal class FrameRateMaximumParameter : Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameterFrameRateMaximum, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IVideoCaptureParameter, Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameter, Brimeto.Ssi.DriverProxy.Common.Bridge.IProxyObjectHolder<Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy>
    {
        /// <summary>
        /// Generic driver parameter handle given to the constructor; ProxyObject has a private
        /// setter, so only this class can replace it.
        /// </summary>
        private Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy proxyObject;
        public FrameRateMaximumParameter(Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy proxy)
        {
            ProxyObject = proxy;
        }

        public Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType Type
        {
            get
            {
                return Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType.FrameRateMaximum;
            }
        }

        /// <summary>
        /// Pairs each public frame rate with its driver counterpart; the filled table is reached
        /// through the static Map, which the members below use for lookups in both directions.
        /// </summary>
        private class FrameRateMappingTable : Brimeto.ContractsProxy.Bridge.MappingTable<FrameRateMappingTable, Brimeto.Ssi.Interfaces.Vision.Video.FrameRate, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy>
        {
            /// <summary>
            /// Only these seven pairs, Fps01 to Fps25, are registered for conversion in either
            /// direction.
            /// </summary>
            protected override void Fill()
            {
                base.Add(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate.Fps01, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy.FR_Fps01);
                base.Add(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate.Fps03, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy.FR_Fps03);
                base.Add(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate.Fps05, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy.FR_Fps05);
                base.Add(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate.Fps10, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy.FR_Fps10);
                base.Add(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate.Fps15, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy.FR_Fps15);
                base.Add(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate.Fps20, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy.FR_Fps20);
                base.Add(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate.Fps25, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy.FR_Fps25);
            }
        }

        /// <summary>
        /// Iterator: the driver's list is requested only when enumeration begins, and again for
        /// each new enumeration; each driver entry is mapped back, e.g. FR_Fps15 is yielded as
        /// Fps15.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Vision.Video.FrameRate> ListSupportedFrameRates()
        {
            foreach (Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy frameRateProxy in Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterFrameRateMaximum(ProxyObject).listSupportedFrameRates())
            {
                yield return Brimeto.ContractsProxy.Bridge.MappingTable<FrameRateMappingTable, Brimeto.Ssi.Interfaces.Vision.Video.FrameRate, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy>.Map.MapValueToKey(frameRateProxy);
            }
        }

        /// <summary>
        /// Converts the public rate to driver form first, e.g. Fps20 becomes FR_Fps20, and returns
        /// the driver's answer unchanged.
        /// </summary>
        public bool IsSupported(Brimeto.Ssi.Interfaces.Vision.Video.FrameRate frameRate)
        {
            return Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterFrameRateMaximum(ProxyObject).isSupported(Brimeto.ContractsProxy.Bridge.MappingTable<FrameRateMappingTable, Brimeto.Ssi.Interfaces.Vision.Video.FrameRate, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy>.Map.MapKeyToValue(frameRate));
        }

        /// <summary>
        /// No backing field: the getter maps the driver's current maximum back to the public enum,
        /// e.g. FR_Fps05 becomes Fps05, and the setter maps the other way before calling
        /// setFrameRateMaximum.
        /// </summary>
        public Brimeto.Ssi.Interfaces.Vision.Video.FrameRate FrameRateMaximum
        {
            get
            {
                return Brimeto.ContractsProxy.Bridge.MappingTable<FrameRateMappingTable, Brimeto.Ssi.Interfaces.Vision.Video.FrameRate, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy>.Map.MapValueToKey(Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterFrameRateMaximum(ProxyObject).getFrameRateMaximum());
            }
            set
            {
                Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy.getCaptureParameterFrameRateMaximum(ProxyObject).setFrameRateMaximum(Brimeto.ContractsProxy.Bridge.MappingTable<FrameRateMappingTable, Brimeto.Ssi.Interfaces.Vision.Video.FrameRate, Brimeto.Ssi.DriverProxy.Vision.Wrapper.FrameRateProxy>.Map.MapKeyToValue(value));
            }
        }

        public Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy ProxyObject
        {
            get
            {
                return proxyObject;
            }
            private set
            {
                proxyObject = value;
            }
        }

        /// <summary>
        /// Does nothing; this class keeps no copy of driver values, so there is nothing to refresh
        /// from the proxy.
        /// </summary>
        public void UpdateFromProxy()
        {
        }
    }
}
