using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Display;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// This class is an implementation of <see cref="IDisplayElementText"/> interface.
    /// Use this element to display a text string on the display.
    /// </summary>
	internal class TextElement : DisplayElementAdapter, IDisplayElementText
	{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="proxyObject">Proxy object to setup as the delegate.</param>
		public TextElement(IDisplayElementProxy proxyObject)
			: base(proxyObject, DisplayElementType.Text)
		{ }

        /// <summary>
        /// <see cref="IDisplayElementText.Start"/>
        /// </summary>
        public Point Start
        {
            get
            {
                // Start is read-only here, and each read asks the proxy element for its position
                // again.
                PointProxy start = IDisplayElementProxy.getDisplayElementText(this.ProxyObject).getStartPoint();
                return new Point(start.X, start.Y);
            }
        }

        /// <summary>
        /// <see cref="IDisplayElementText.Text"/>
        /// </summary>
        public string Text
        {
            get
            {
                // Text is not cached; every read and write goes to the proxy element, so the value
                // always reflects the element.
                return IDisplayElementProxy.getDisplayElementText(this.ProxyObject).getText();
            }
            set
            {
                IDisplayElementProxy.getDisplayElementText(this.ProxyObject).setText(value);
            }
        }
	}
}
