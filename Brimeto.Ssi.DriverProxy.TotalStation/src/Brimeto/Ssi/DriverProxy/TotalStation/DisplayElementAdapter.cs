/*
 * Wraps a native display element for the display interface. The bounds are read from the proxy
 * once, in the constructor, and copied into a Rectangle, and the type and proxy are stored
 * alongside them. Nothing else in this class rereads the proxy, so Bounds keeps the values from
 * creation time.
 */
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using IDisplayElement = Brimeto.Ssi.Interfaces.Display.IDisplayElement;
using IDisplayElementProxy = Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IDisplayElementProxy;
using Rectangle = Brimeto.Ssi.Interfaces.Display.Rectangle;
using DisplayElementType = Brimeto.Ssi.Interfaces.Display.DisplayElementType;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class DisplayElementAdapter : IDisplayElement, IProxyObjectHolder<IDisplayElementProxy>
	{
		private Rectangle bounds;
		private DisplayElementType type;
		private IDisplayElementProxy proxyObject;

		protected internal DisplayElementAdapter(IDisplayElementProxy proxyObject, DisplayElementType displayType)
		{
			this.ProxyObject = proxyObject;
			this.Type = displayType;

			// Copies X, Y, Width and Height field by field into the interface Rectangle, so later
			// changes on the native side do not reach Bounds.
			RectangleProxy bounds = proxyObject.getBounds();
			this.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
		}


		public Rectangle Bounds
		{
			get { return bounds; }
			private set { bounds = value; }
		}

		public DisplayElementType Type
		{
			get { return type; }
			private set { type = value; }
		}

		public IDisplayElementProxy ProxyObject
		{
			get { return proxyObject; }
			private set { proxyObject = value; }
		}

		public void UpdateFromProxy() { }
	}
}
