/*
 * Stakeout coordinate detail screen that reuses CoordEditDetailFragment. Its view is a
 * StakeoutCoordPointDetailView built on GlobalData.DataEditCoordDetailLogic rather than on the
 * passed data center.
 */
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>座標詳細一覧を表示・操作するフラグメントのクラスです</summary>
    public class StakeoutCoordPointDetailFragment : CoordEditDetailFragment
    {
        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutCoordPointDetailView(GlobalData.DataEditCoordDetailLogic);
        }

        #endregion
    }
}
