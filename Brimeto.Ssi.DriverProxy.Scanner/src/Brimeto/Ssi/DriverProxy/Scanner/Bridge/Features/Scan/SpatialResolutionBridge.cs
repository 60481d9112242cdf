/*
 * Exposes a native spatial resolution as ResolutionSpatial. The interval and its bounds are read
 * from the native object, and the interval is also copied into the base class on construction and
 * on each set.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
    using Brimeto.Ssi.DriverCommon;
    using Brimeto.Ssi.DriverCommon.Interfaces.Scanner;
    using Brimeto.Ssi.DriverProxy.Common.Bridge;
    using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;
    
    
    internal class SpatialResolutionBridge : ResolutionSpatial, IProxyObjectHolder<IScanResolutionProxy> {
        private readonly IScanResolutionProxy proxyObject;
        
        protected internal SpatialResolutionBridge(IScanResolutionProxy proxyObject) {
            this.proxyObject = proxyObject;
            // Copies the native interval into base state, so the base copy starts equal to the
            // native value.
            UpdateFromProxy();
        }
        
        public override double IntervalInMeter {
            get {
                return this.SpatialProxy.getIntervalInMeter();
            }
            set {
                // The base is set first and then the native object, keeping both copies equal; the
                // getter reads only the native one.
                base.IntervalInMeter = value;
                this.SpatialProxy.setIntervalInMeter(value);
            }
        }
        
        public override double ResolutionMax {
            get {
                return this.SpatialProxy.getResolutionMax();
            }
        }
        
        public override double ResolutionMin {
            get {
                return this.SpatialProxy.getResolutionMin();
            }
        }
        
        public IScanResolutionProxy ProxyObject {
            get {
                return this.proxyObject;
            }
        }
        
        public void UpdateFromProxy() {
            base.IntervalInMeter = this.SpatialProxy.getIntervalInMeter();
        }
        
        private IResolutionSpatialProxy SpatialProxy {
            get {
                // Obtains the spatial view from the held proxy on every access; nothing is cached.
                return IScanResolutionProxy.getResolutionSpatial(ProxyObject);
            }
        }
    }
}
