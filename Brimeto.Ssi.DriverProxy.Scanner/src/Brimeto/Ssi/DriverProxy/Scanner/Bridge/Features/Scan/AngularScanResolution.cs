/*
 * Presents a scanner resolution proxy as an angular resolution. The interval, maximum and minimum
 * are read afresh from the proxy on every get, each turned from a SphericalAnglesProxy into a
 * SphericalAngles. Setting the interval writes both the base class's copy and the proxy. The
 * constructor's UpdateFromProxy call brings the base copy in line with the proxy from the start.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
	internal class AngularScanResolution : Brimeto.Ssi.DriverCommon.Interfaces.Scanner.ResolutionAngular, Brimeto.Ssi.DriverProxy.Common.Bridge.IProxyObjectHolder<Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanResolutionProxy> {
		private readonly Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanResolutionProxy proxyObject;

		public AngularScanResolution(Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanResolutionProxy proxyObject)
		{
			this.proxyObject = proxyObject;
			// Must run after proxyObject is assigned, since ResolutionAngularProxy reads it.
			UpdateFromProxy();
		}

		public global::Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanResolutionProxy ProxyObject {
			get { return proxyObject; }
		}

		public override Brimeto.Ssi.SphericalAngles IntervalInRadian {
			get {
				Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy temp = this.ResolutionAngularProxy.getIntervalInRadian();
				return new Brimeto.Ssi.SphericalAngles(temp.getHorizontalAngle(), temp.getVerticalAngle());
			}

			set {
				// Keeps the base copy in step with what is sent to the proxy, though the getter
				// above reads only the proxy.
				base.IntervalInRadian = value;
				this.ResolutionAngularProxy.setIntervalInRadian(new Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy(value.HorizontalAngle, value.VerticalAngle));
			}
		}

		public override Brimeto.Ssi.SphericalAngles ResolutionMax {
			get {
				Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = this.ResolutionAngularProxy.getResolutionMax();
				return new Brimeto.Ssi.SphericalAngles(ret.getHorizontalAngle(), ret.getVerticalAngle());
			}
		}

		public override Brimeto.Ssi.SphericalAngles ResolutionMin {
			get {
				Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy ret = this.ResolutionAngularProxy.getResolutionMin();
				return new Brimeto.Ssi.SphericalAngles(ret.getHorizontalAngle(), ret.getVerticalAngle());
			}
		}

		private global::Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IResolutionAngularProxy ResolutionAngularProxy {
			get {
				// Looked up anew through the static accessor on every use, so this object holds no
				// angular proxy of its own.
				return Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanResolutionProxy.getResolutionAngular(this.ProxyObject);
			}
		}

		public void UpdateFromProxy()
		{
			Brimeto.Ssi.DriverProxy.Common.Wrapper.SphericalAnglesProxy temp = this.ResolutionAngularProxy.getIntervalInRadian();
			base.IntervalInRadian = new Brimeto.Ssi.SphericalAngles(temp.getHorizontalAngle(), temp.getVerticalAngle());
		}
	}
}
