/*
 * Wraps a single SearchMode chosen at construction that callers may later replace through the
 * virtual Mode property; Type always reports SearchParameterType.Mode, and no value is validated.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Search;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
	public class SearchParameterMode : ISearchParameterMode, ISearchParameter
	{
		private SearchMode mode_;
		public SearchParameterMode(SearchMode defaultSearchMode)
		{
			this.mode_ = defaultSearchMode;
		}
		public SearchParameterType Type
		{
			get
			{
				return SearchParameterType.Mode;
			}
		}
		public virtual SearchMode Mode
		{
			get
			{
				return this.mode_;
			}
			set
			{
				this.mode_ = value;
			}
		}
	}
}
