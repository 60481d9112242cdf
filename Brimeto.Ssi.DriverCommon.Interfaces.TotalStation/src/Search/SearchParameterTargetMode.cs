/*
 * Wraps the TargetMode given at construction, which the virtual TargetMode property returns and
 * lets callers replace without checks; Type always reports SearchParameterType.TargetMode for
 * consumers dispatching on the parameter kind.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Search;
namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search
{
	public class SearchParameterTargetMode : ISearchParameterTargetMode, ISearchParameter
	{
		private TargetMode targetMode_;
		public SearchParameterTargetMode(TargetMode defaultTargetMode)
		{
			this.targetMode_ = defaultTargetMode;
		}
		public SearchParameterType Type
		{
			get
			{
				return SearchParameterType.TargetMode;
			}
		}
		public virtual TargetMode TargetMode
		{
			get
			{
				return this.targetMode_;
			}
			set
			{
				this.targetMode_ = value;
			}
		}
	}
}
