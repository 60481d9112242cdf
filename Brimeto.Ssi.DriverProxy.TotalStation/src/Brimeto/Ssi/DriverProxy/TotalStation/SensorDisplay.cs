/*
 * Adapts the driver's beta display interface to the public display API. Each call checks that the
 * sensor is connected, then forwards to the display proxy fetched from the instrument interface.
 * Two nested tables translate public element and button types to the proxy's enums and back.
 * Elements come from CreateDisplayElement wrapped as TextElement or BitmapElement, and
 * UpdateDisplay accepts only such wrappers, unwrapping their proxies into one vector sent to the
 * device. Button listeners are bridged in both directions by adapters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Display;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Display;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// This class is an implementation of <see cref="ISsiDisplayBeta"/> interface.
    /// DisplayBeta interface provides functionality to draw line-by-line
    /// bitmaps, static text and illumination control.
    /// </summary>
	internal class SensorDisplay : SsiDisplayBase
	{
		/// <summary>
		/// Maps public element types to the proxy's element types. Only Text and Bitmap are
		/// entered, so these are the only types the lookups below can translate.
		/// </summary>
		private class DisplayElementTypeMap : MappingTable<DisplayElementTypeMap, Brimeto.Ssi.Interfaces.Display.DisplayElementType, DisplayElementTypeProxy>
		{
			protected override void Fill()
			{
				base.Add(Brimeto.Ssi.Interfaces.Display.DisplayElementType.Text, DisplayElementTypeProxy.DET_Text);
				base.Add(Brimeto.Ssi.Interfaces.Display.DisplayElementType.Bitmap, DisplayElementTypeProxy.DET_Bitmap);
			}
		}

		/// <summary>
		/// Maps the five listed public button types to the proxy's button types.
		/// </summary>
		private class ButtonTypeMap : MappingTable<ButtonTypeMap, ButtonType, ButtonTypeProxy>
		{
		    protected override void Fill()
		    {
		        Add(ButtonType.Up, ButtonTypeProxy.BT_Up);
		        Add(ButtonType.Down, ButtonTypeProxy.BT_Down);
		        Add(ButtonType.Enter, ButtonTypeProxy.BT_Enter);
		        Add(ButtonType.Side, ButtonTypeProxy.BT_Side);
		        Add(ButtonType.Twist, ButtonTypeProxy.BT_Twist);
		    }
		}

        private readonly TotalStationSensor sensor;
        private readonly ISsiDisplayBetaProxy displayProxy;
        /// <summary>
        /// Holds the vector last sent by UpdateDisplay, so it stays referenced by this object after
        /// the call returns.
        /// </summary>
        private DisplayElementVector elementVector;
        /// <summary>
        /// Wrapper around the last caller-supplied listener, kept referenced by this object while
        /// the proxy holds it.
        /// </summary>
        private ButtonListenerProxyAdapter buttonListenerProxy;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="proxySensor">Sensor object.</param>
		/// <param name="interfaceProxy">SSi Instrument proxy instance.</param>
		public SensorDisplay(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
			: base(new ButtonListenerAdapter(ISsiDisplayBetaProxy.getSsiDisplayBeta(interfaceProxy).getDefaultButtonListener()))
		{
			// The base initializer runs first, so the driver's default button listener is fetched
			// and wrapped even when the connection check below then throws.
			this.sensor = proxySensor;
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			this.displayProxy = ISsiDisplayBetaProxy.getSsiDisplayBeta(interfaceProxy);
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.ListSupportedElementTypes"/>
        /// </summary>
		public override IEnumerable<Brimeto.Ssi.Interfaces.Display.DisplayElementType> ListSupportedElementTypes()
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			DisplayElementTypeVector displayElementTypeVector = this.displayProxy.listSupportedElementTypes();
			// Select is deferred: types are translated only when the result is enumerated, after
			// the connection check has already passed.
			return displayElementTypeVector.Select(displayElementType =>
                MappingTable<DisplayElementTypeMap, Brimeto.Ssi.Interfaces.Display.DisplayElementType, DisplayElementTypeProxy>.Map.MapValueToKey(displayElementType));
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.ListSupportedButtonTypes"/>
        /// </summary>
		public override IEnumerable<ButtonType> ListSupportedButtonTypes()
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			ButtonTypeVector buttonTypeVector = this.displayProxy.listSupportedButtonTypes();
			return buttonTypeVector.Select(buttonType =>
                MappingTable<ButtonTypeMap, ButtonType, ButtonTypeProxy>.Map.MapValueToKey(buttonType));
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.SetButtonListener"/>
        /// </summary>
		public override void SetButtonListener(IButtonListener listener)
		{
			// A ButtonListenerAdapter, such as the default one built in the constructor, already
			// wraps a proxy listener. That proxy is reinstalled directly rather than wrapped a
			// second time. No connection check is made here.
			if (listener is ButtonListenerAdapter)
			{
				this.displayProxy.setButtonListener((listener as ButtonListenerAdapter).ProxyObject);
				return;
			}
			// Other listeners are wrapped so the driver can call them, and the field keeps the
			// wrapper referenced.
			this.buttonListenerProxy = new ButtonListenerProxyAdapter(listener);
			this.displayProxy.setButtonListener(this.buttonListenerProxy);
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.CreateDisplayElement"/>
        /// </summary>
		public override IDisplayElement CreateDisplayElement(Brimeto.Ssi.Interfaces.Display.DisplayElementType type)
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
            IDisplayElementProxy displayElementProxy = this.displayProxy.createDisplayElement(
               MappingTable<DisplayElementTypeMap, Brimeto.Ssi.Interfaces.Display.DisplayElementType, DisplayElementTypeProxy>.Map.MapKeyToValue(type));
			// A null proxy for the requested type is reported as an unsupported element type.
			if (displayElementProxy == null)
			{
				throw new ArgumentException("Unsupported display element type", "type");
			}
			IDisplayElement result = null;
			// The wrapper class matches the requested type, and both wrappers keep the proxy
			// element so UpdateDisplay can take it back out.
			if (Brimeto.Ssi.Interfaces.Display.DisplayElementType.Text == type)
			{
				result = new TextElement(displayElementProxy);
			}
			else if (Brimeto.Ssi.Interfaces.Display.DisplayElementType.Bitmap == type)
			{
				result = new BitmapElement(displayElementProxy);
			}
			return result;
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.UpdateDisplay"/>
        /// </summary>
		public override void UpdateDisplay(IEnumerable<IDisplayElement> displayElements)
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}

            // A new vector is built on each call, so an update sends exactly the given elements.
            this.elementVector = new DisplayElementVector();

			using (IEnumerator<IDisplayElement> enumerator = displayElements.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					// Only elements made by this driver expose their proxy. Any other element
					// makes the whole call throw before anything is sent to the device.
					IProxyObjectHolder<IDisplayElementProxy> proxyObjectHolder = enumerator.Current as IProxyObjectHolder<IDisplayElementProxy>;
					if (proxyObjectHolder == null)
					{
						throw new ArgumentException("Unknown display element", "displayElements");
					}
					this.elementVector.Add(proxyObjectHolder.ProxyObject);
				}
            }

			// An empty sequence sends an empty vector.
			this.displayProxy.updateDisplay(this.elementVector);
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.ClearDisplay"/>
        /// </summary>
		public override void ClearDisplay()
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			// Like the illumination calls below, this only checks the connection and forwards to
			// the proxy.
			this.displayProxy.clearDisplay();
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.GetIllumination"/>
        /// </summary>
		public override bool GetIllumination()
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			return this.displayProxy.getIllumination();
		}

        /// <summary>
        /// <see cref="ISsiDisplayBeta.SetIllumination"/>
        /// </summary>
		public override void SetIllumination(bool on)
		{
			if (this.sensor.ConnectionState != ConnectionState.Connected)
			{
				throw new NotConnectedException();
			}
			this.displayProxy.setIllumination(on);
		}
	}
}
