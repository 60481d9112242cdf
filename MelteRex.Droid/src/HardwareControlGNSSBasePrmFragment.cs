/*
 * Base-station parameter screen. It shows an OK button captioned with the settings text and saves
 * the view's configuration whenever the fragment pauses. On OK it runs the view's DoWork. Only
 * when DoWork returns true is the view's base position (its item and input type) stored as the RTK
 * base coordinate and the RTK base GNSS fragment started. A false result leaves the user on this
 * screen.
 */
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// [ハードウェアコントロール]-[GNSS]-[基線局設定] fragment
    /// </summary>
    public class HardwareControlGNSSBasePrmFragment : BaseReferencePositionFragment
    {
        #region fields


        #endregion
        #region  コンストラクタ

        #endregion

        #region  イベント処理

        #endregion

        #region  プロセス定義
        /// <summary>
        /// ViewBaseの派生クラスのインスタンスを生成して返します。
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <returns>クラスのインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new HardwareGNSSBasePrmView();
        }

        /// <summary>
        /// OKボタン表示設定
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // These are set after base.OnStart, so this fragment's values remain in place even
                // if the base also sets them.
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Settings;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// fragmentの一時停止処理
        /// </summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();

                var view = Instance as HardwareGNSSBasePrmView;
                if (view != null)
                {
                    // WriteConfig runs on every pause, so edits are written even if the user
                    // leaves without pressing OK.
                    view.WriteConfig();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタンのイベント処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                var view = Instance as HardwareGNSSBasePrmView;
                // The short-circuit prevents DoWork from running when the instance is not a
                // HardwareGNSSBasePrmView.
                if (view != null && view.DoWork())
                {
                    // 基準点座標情報をセットする
                    SetRTKBaseCoordinateToGlobalData(view.ViewBasePosition.Item, view.ViewBasePosition.InputType);

                    // The coordinate is stored before navigating, so it is already in global data
                    // when the next fragment starts.
                    StartFragment(typeof(RTKBaseGNSSFragment));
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
