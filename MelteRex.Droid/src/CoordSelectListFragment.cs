/*
 * Concrete coordinate list screen whose only addition is creating a CoordSelectListAllView over
 * the data center; all list behaviour comes from the base fragment.
 */
using MelteRex.Droid;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// 座標系選択（リスト）画面 BaseFragment処理クラス。
    /// </summary>
    public class CoordSelectListFragment : BaseCoordSelectListFragment
    {
        /// <summary>
        /// コントローラクラス
        /// </summary>
        /// <param name="dataCenter">扱うオブジェクト</param>
        /// <returns>ビュークラス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordSelectListAllView(dataCenter);
        }
    }
}
