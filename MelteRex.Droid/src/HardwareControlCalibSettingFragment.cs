/*
 * Calibration-settings fragment. It builds its view around the shared GNSS control and has that
 * view run DoWork while the fragment is being destroyed, before the base teardown.
 */
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// [ハードウェアコントロール]-[キャリブレーション設定] fragment
    /// </summary>
    public class HardwareControlCalibSettingFragment : BaseFragment
    {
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
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view receives the global GNSS control, not one held by this fragment.
            return new HardwareControlCalibSettingView(GlobalData.GNSSControl);
        }

        /// <summary>
        /// Fragmentが破棄される直前に呼び出されます。
        /// </summary>
        public override void OnDestroy()
        {
            try
            {
                var view = Instance as HardwareControlCalibSettingView;
                if (view != null)
                {
#pragma warning disable 4014 //意図的に非同期メソッドを同期的に呼び出しているので警告無視
                    // DoWork is invoked ahead of base.OnDestroy, and its returned task is not
                    // awaited. Destruction therefore continues without waiting for any
                    // asynchronous remainder.
                    view.DoWork();
#pragma warning restore 4014
                }

                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }
}
