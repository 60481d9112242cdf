/*
 * Exposes a native speed resolution as ResolutionSpeed. Frequency and vertical speed, with their
 * minimum and maximum, are forwarded to the native object on every get and set. No value is stored
 * in the bridge, so UpdateFromProxy has nothing to copy and the constructor does not call it.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
    using Brimeto.Ssi.DriverCommon;
    using Brimeto.Ssi.DriverCommon.Interfaces.Scanner;
    using Brimeto.Ssi.DriverProxy.Common.Bridge;
    using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;
    
    
    internal class SpeedResolutionBridge : ResolutionSpeed, IProxyObjectHolder<IScanResolutionProxy> {
        private readonly IScanResolutionProxy proxyObject;
        
        public SpeedResolutionBridge(IScanResolutionProxy proxyObject) {
            this.proxyObject = proxyObject;
        }
        
        public IScanResolutionProxy ProxyObject {
            get {
                return this.proxyObject;
            }
        }
        
        public void UpdateFromProxy() {
        }
        
        public override double Frequency {
            get {
                return this.SpeedProxy.getFrequency();
            }
            set {
                // The value goes to the native object as given.
                this.SpeedProxy.setFrequency(value);
            }
        }
        
        public override double FrequencyMax {
            get {
                return this.SpeedProxy.getFrequencyMax();
            }
        }
        
        public override double FrequencyMin {
            get {
                return this.SpeedProxy.getFrequencyMin();
            }
        }
        
        public override double VerticalSpeed {
            get {
                return this.SpeedProxy.getVerticalSpeed();
            }
            set {
                // Like Frequency, the value is written straight to the native object with no copy
                // kept here.
                this.SpeedProxy.setVerticalSpeed(value);
            }
        }
        
        public override double VerticalSpeedMax {
            get {
                return this.SpeedProxy.getVerticalSpeedMax();
            }
        }
        
        public override double VerticalSpeedMin {
            get {
                return this.SpeedProxy.getVerticalSpeedMin();
            }
        }
        
        private IResolutionSpeedProxy SpeedProxy {
            get {
                // The speed view is fetched from the held proxy on each access, so the bridge
                // never keeps a separate native reference.
                return IScanResolutionProxy.getResolutionSpeed(ProxyObject);
            }
        }
    }
}
