/*
 * Supplies a CoordSelectNoSearchListView on the given data center as the list's view object; every
 * other behavior is inherited from BaseCoordSelectListFragment.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>座標選択を表示・操作するフラグメントのクラスです</summary>
    /// <remarks>コード座標、名前指定で使用</remarks>
    public class CoordSelectNoSearchListFragment : BaseCoordSelectListFragment
    {
        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordSelectNoSearchListView(dataCenter);
        }

        #endregion
    }
}
