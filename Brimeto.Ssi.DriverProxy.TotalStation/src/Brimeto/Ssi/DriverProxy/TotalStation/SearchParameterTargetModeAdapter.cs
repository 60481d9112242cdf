/*
 * Wraps a proxy search parameter so that the public target-mode parameter and the proxy stay in
 * step. The constructor seeds the base value from the proxy, the setter writes to both, and
 * UpdateFromProxy copies the proxy's value back into the base only.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Search;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class SearchParameterTargetModeAdapter : SearchParameterTargetMode, IProxyObjectHolder<ISearchParameterProxy>
	{
		public SearchParameterTargetModeAdapter(ISearchParameterProxy proxyObject)
			: base(TargetModeMapping.Map.MapValueToKey(ISearchParameterProxy.getSearchParameterTargetMode(proxyObject).getTargetMode()))
		{
			ProxyObject = proxyObject;
		}

		public override TargetMode TargetMode
		{
			get { return base.TargetMode; }
			set
			{
				base.TargetMode = value;
				// The base value is set before the proxy, and the mapping turns Prism, Cateye or
				// Foil into the matching proxy value.
				ISearchParameterProxy.getSearchParameterTargetMode(ProxyObject).setTargetMode(TargetModeMapping.Map.MapKeyToValue(value));
			}
		}
		public ISearchParameterProxy ProxyObject { get; private set; }
		public void UpdateFromProxy() {
			// Assigns base.TargetMode directly so that the overridden setter, which would write
			// back to the proxy, is skipped.
			base.TargetMode = TargetModeMapping.Map.MapValueToKey(ISearchParameterProxy.getSearchParameterTargetMode(ProxyObject).getTargetMode());
		}

		/// <summary>
		/// A three-entry table used in both directions by the constructor, the setter and
		/// UpdateFromProxy.
		/// </summary>
		private class TargetModeMapping : MappingTable<TargetModeMapping, TargetMode, TargetModeProxy>
		{
		    protected override void Fill()
		    {
		        Add(TargetMode.Prism, TargetModeProxy.TM_Prism);
		        Add(TargetMode.Cateye, TargetModeProxy.TM_Cateye);
		        Add(TargetMode.Foil, TargetModeProxy.TM_Foil);
		    }
		}
	}
}
