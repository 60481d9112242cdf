/*
 * Carries button events between the display interface's ButtonType values and the wrapper's
 * ButtonTypeProxy values in both directions. ButtonTypeMap is the single table of button pairs
 * that both adapters look up through its Map member. ButtonListenerAdapter passes interface-side
 * calls to a proxy listener, and ButtonListenerProxyAdapter passes proxy callbacks back to an
 * interface listener.
 */
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using IButtonListener = Brimeto.Ssi.Interfaces.Display.IButtonListener;
using IButtonListenerProxy = Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IButtonListenerProxy;
using ButtonType = Brimeto.Ssi.Interfaces.Display.ButtonType;
using ButtonTypeProxy = Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ButtonTypeProxy;
using Brimeto.Ssi.DriverCommon;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class ButtonTypeMap : MappingTable<ButtonTypeMap, ButtonType, ButtonTypeProxy>
	{
		/// <summary>
		/// Each Add pairs one interface button with its wrapper counterpart, giving five pairs from
		/// Twist to Side.
		/// </summary>
		protected override void Fill()
		{
			Add(ButtonType.Twist, ButtonTypeProxy.BT_Twist);
			Add(ButtonType.Up, ButtonTypeProxy.BT_Up);
			Add(ButtonType.Down, ButtonTypeProxy.BT_Down);
			Add(ButtonType.Enter, ButtonTypeProxy.BT_Enter);
			Add(ButtonType.Side, ButtonTypeProxy.BT_Side);
		}
	}

	/// <summary>
	/// Each call converts its button with MapKeyToValue before forwarding it, so
	/// OnButtonUp(ButtonType.Enter) reaches the proxy as onButtonUp(BT_Enter).
	/// </summary>
	internal class ButtonListenerAdapter : IButtonListener, IProxyObjectHolder<IButtonListenerProxy>
	{
		private readonly IButtonListenerProxy proxy;

		public ButtonListenerAdapter(IButtonListenerProxy proxyObject)
		{
			this.proxy = proxyObject;
		}

		public void OnButtonDown(ButtonType type)
		{
			ProxyObject.onButtonDown(ButtonTypeMap.Map.MapKeyToValue(type));
		}

		public void OnButtonLongPressed(ButtonType type)
		{
			ProxyObject.onButtonLongPressed(ButtonTypeMap.Map.MapKeyToValue(type));
		}

		public void OnButtonUp(ButtonType type)
		{
			ProxyObject.onButtonUp(ButtonTypeMap.Map.MapKeyToValue(type));
		}

		public IButtonListenerProxy ProxyObject
		{
			get { return proxy; }
		}

		/// <summary>
		/// The adapter holds only the readonly proxy reference, so there is nothing here to
		/// refresh.
		/// </summary>
		public void UpdateFromProxy() { }
	}

	/// <summary>
	/// This is the reverse direction: MapValueToKey turns each proxy button back into a ButtonType,
	/// so BT_Down reaches l as ButtonType.Down.
	/// </summary>
	internal class ButtonListenerProxyAdapter : IButtonListenerProxy
	{
		private readonly IButtonListener l;

		public ButtonListenerProxyAdapter(IButtonListener buttonListener)
		{
			this.l = buttonListener;
		}

		public override void onButtonDown(ButtonTypeProxy type)
		{
			l.OnButtonDown(ButtonTypeMap.Map.MapValueToKey(type));
		}

		public override void onButtonLongPressed(ButtonTypeProxy type)
		{
			l.OnButtonLongPressed(ButtonTypeMap.Map.MapValueToKey(type));
		}

		public override void onButtonUp(ButtonTypeProxy type)
		{
			l.OnButtonUp(ButtonTypeMap.Map.MapValueToKey(type));
		}
	}
}
