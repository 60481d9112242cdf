/*
 * Center-line coordinate selection list: it only supplies a CoordSelectCenterLineListView on the
 * given data center, and all other behavior is inherited from BaseCoordSelectListFragment.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>中心線の座標選択を表示・操作するFragmentクラスです</summary>
    public class CoordSelectCenterLineListFragment : BaseCoordSelectListFragment
    {
        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordSelectCenterLineListView(dataCenter);
        }

        #endregion
    }
}
