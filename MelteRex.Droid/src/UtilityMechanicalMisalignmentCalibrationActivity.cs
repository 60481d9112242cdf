/*
 * Opens the mechanical misalignment calibration screen. It supplies that screen's title and, when
 * created, starts UtilityMechanicalMisalignmentCalibrationFragment as its page, showing any
 * exception through MesBox.
 */
using System;
using Android.App;
using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    /// <summary>
    /// ユーティリティ機能のメカニカルミスアラインメント計測条件画面
    /// </summary>
    [Activity()]
    public class UtilityMechanicalMisalignmentCalibrationActivity : BaseActivity
    {
        #region オーバーライド
        public override string ApplicationTitle
        {
            get
            {
                // The caption is read from the resources on every access.
                return AppResources.UtilityMechanicalMisalignmentCalibration_Title;
            }
        }
        #endregion

        #region イベント
        /// <summary>
        /// 一番最初に呼ばれる関数
        /// </summary>
        /// <param name="bundle"></param>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // The base setup runs first, and the same bundle is then passed to StartFragment.
                base.OnCreate(bundle);
                // ページを開く
                StartFragment(bundle, typeof(UtilityMechanicalMisalignmentCalibrationFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion
    }
}
