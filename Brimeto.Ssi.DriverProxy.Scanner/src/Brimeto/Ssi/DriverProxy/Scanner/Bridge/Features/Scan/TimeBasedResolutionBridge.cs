/*
 * Exposes a native time-based resolution as ResolutionTimeBased, converting between TimeSpan and
 * the whole milliseconds the native object stores.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
    using System;
    using Brimeto.Ssi.DriverCommon;
    using Brimeto.Ssi.DriverCommon.Interfaces.Scanner;
    using Brimeto.Ssi.DriverProxy.Common.Bridge;
    using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;
    
    
    internal class TimeBasedResolutionBridge : ResolutionTimeBased, IProxyObjectHolder<IScanResolutionProxy> {
        private readonly IScanResolutionProxy proxyObject;
        
        protected internal TimeBasedResolutionBridge(IScanResolutionProxy proxyObject) {
            // Unlike the spatial bridge, the constructor leaves the base TimeLimit untouched until
            // UpdateFromProxy is called.
            this.proxyObject = proxyObject;
        }
        
        public override System.TimeSpan TimeLimit {
            get {
                return TimeSpan.FromMilliseconds(this.TimeBasedProxy.getTimeLimit());
            }
            set {
                // TotalMilliseconds is cast to int, dropping any fraction: 2.5 seconds becomes
                // 2500, and 1.9 milliseconds becomes 1.
                this.TimeBasedProxy.setTimeLimit(((int)(value.TotalMilliseconds)));
            }
        }
        
        public override System.TimeSpan TimeLimitMax {
            get {
                return TimeSpan.FromMilliseconds(this.TimeBasedProxy.getTimeLimitMax());
            }
        }
        
        public override System.TimeSpan TimeLimitMin {
            get {
                return TimeSpan.FromMilliseconds(this.TimeBasedProxy.getTimeLimitMin());
            }
        }
        
        public IScanResolutionProxy ProxyObject {
            get {
                return this.proxyObject;
            }
        }
        
        public void UpdateFromProxy() {
            // Copies the native limit into the base class; the TimeLimit getter above still reads
            // the native value directly.
            base.TimeLimit = TimeSpan.FromMilliseconds(this.TimeBasedProxy.getTimeLimit());
        }
        
        private IResolutionTimeBasedProxy TimeBasedProxy {
            get {
                // Obtains the time-based view from the held proxy on every access.
                return IScanResolutionProxy.getResolutionTimeBased(ProxyObject);
            }
        }
    }
}
