/*
 * Wraps the SearchView given at construction, readable and replaceable without checks through the
 * virtual View property, while Type always reports SearchParameterType.View.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Search;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
	public class SearchParameterView : ISearchParameterView, ISearchParameter
	{
		private SearchView view_;
		public SearchParameterView(SearchView defaultView)
		{
			this.view_ = defaultView;
		}
		public SearchParameterType Type
		{
			get
			{
				return SearchParameterType.View;
			}
		}
		public virtual SearchView View
		{
			get
			{
				return this.view_;
			}
			set
			{
				this.view_ = value;
			}
		}
	}
}
