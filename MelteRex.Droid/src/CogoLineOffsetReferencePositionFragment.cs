/*
 * Shows the reference-position view for a line offset. When the OK button's work succeeds, it
 * moves on to the offset parameter screen. The view is built from the offset logic that GlobalData
 * holds, cast with "as" to StakeoutLineOffsetLogic. If some other kind of logic is stored there,
 * the view is given null.
 */
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using Android.OS;
using Android.App;

namespace MelteRex.Droid
{
    public class CogoLineOffsetReferencePositionFragment : BaseReferencePositionFragment
    {
        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseReferencePositionView OnCreateInstance( DataCenter dataCenter )
        {
            // The logic comes from GlobalData, not from dataCenter, so the sub menu must store a
            // line-offset logic before this fragment is opened.
            return new CogoLineOffsetReferencePositionView(GlobalData.StakeoutOffsetLogic as StakeoutLineOffsetLogic);
        }
        #endregion

        #region Android.App.Fragment Life Cycle
        //// Fragment起動時の接続イベント
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // ボタンを表示する
                VisibleButtonOK = true;
            }
            catch (System.Exception ex)
            {
                // Exceptions are shown in a message box instead of leaving the lifecycle callback.
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region BaseCoordInputFragment仮想メソッド
        /// <summary>
        /// 「OK」ボタン押下時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                // The base OK handling runs before the view does its work.
                base.OnButtonOKClick(sender, e);

                var view = Instance as CogoLineOffsetReferencePositionView;
                if (view != null)
                {
                    // The fragment only moves on when DoWork returns true. When it returns false,
                    // the user stays on this screen.
                    if (view.DoWork())
                    {
                        StartFragmentEx(typeof(CogoOffsetPrmFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
