/*
 * Wraps a proxy search parameter so that the public search-view parameter and the proxy stay in
 * step. The constructor seeds the base view from the proxy, the View setter writes to both, and
 * UpdateFromProxy pulls the proxy's value back into the base alone.
 */
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.Search;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class SearchParameterViewAdapter : SearchParameterView, IProxyObjectHolder<ISearchParameterProxy>
	{
		public SearchParameterViewAdapter(ISearchParameterProxy proxyObject)
			: base(SearchViewMapping.Map.MapValueToKey(ISearchParameterProxy.getSearchParameterView(proxyObject).getSearchView()))
		{
			ProxyObject = proxyObject;
		}
		
		public override SearchView View
		{
			get { return base.View; }
			set
			{
				base.View = value;
				// The base is updated first, and then the mapped value, SmallView or WideView, is
				// written into the proxy the adapter holds.
				ISearchParameterProxy.getSearchParameterView(ProxyObject).setSearchView(SearchViewMapping.Map.MapKeyToValue(value));
			}
		}
		public ISearchParameterProxy ProxyObject { get; private set; }
		public void UpdateFromProxy() {
			// Writes base.View rather than View so that refreshing from the proxy does not send
			// the same value back to it.
			base.View = SearchViewMapping.Map.MapValueToKey(ISearchParameterProxy.getSearchParameterView(ProxyObject).getSearchView());
		}

		/// <summary>
		/// A two-entry table shared by the constructor, the setter and UpdateFromProxy for
		/// converting in both directions.
		/// </summary>
		private class SearchViewMapping : MappingTable<SearchViewMapping, SearchView, SearchViewProxy>
		{
			protected override void Fill()
			{
				Add(SearchView.SmallView, SearchViewProxy.SV_SmallView);
				Add(SearchView.WideView, SearchViewProxy.SV_WideView);
			}
		}
	}
}
