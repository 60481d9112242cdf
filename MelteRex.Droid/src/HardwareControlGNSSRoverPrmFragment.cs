/*
 * Rover parameter screen. Through its parcelable extra it receives the full type name of the
 * screen to open after saving. On OK, the view's DoWork must succeed first. If a GNSS survey is
 * flagged as running, it is ended and positioning is stopped. This fragment then finishes and,
 * when a type name was passed, starts that type with the same parcelable data. The options menu's
 * Serial item saves through DoWork and then opens the serial-port settings fragment.
 */
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// [ハードウェアコントロール]-[GNSS]-[ローバ設定] fragment
    /// </summary>
    public class HardwareControlGNSSRoverPrmFragment : BaseFragment
    {
        #region fields

        /// <summary>
        /// 次画面のFragment名
        /// </summary>
        private string FullName;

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
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new HardwareGNSSRoverPrmView();
        }

        /// <summary>
        /// Parcelableインターフェースを実装したデータを取得します。
        /// 次画面のFragment名をフィールドにセットします。
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();

                // A missing extra yields an empty name, which OnButtonOKClick treats as "just
                // finish". The same parcelable object is later forwarded to the next screen.
                FullName = ParcelableData != null ? ParcelableData.String : string.Empty;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタン表示設定
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタンのクリック処理
        /// IsStartSurveyでtrueの場合は、ローバ設定情報の取得後は、残り作業をキャンセルします。
        /// </summary>
        /// <param name="sender">イベントを発生させたButtonのインスタンス</param>
        /// <param name="e">イベントが発生した時に渡される値</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                var view = Instance as HardwareGNSSRoverPrmView;
                if (view != null && view.DoWork())
                {
                    // The order is: end the survey, begin stopping positioning, then clear the
                    // flag. The flag therefore reads false only after both calls were issued. If
                    // either call throws, the flag stays true and the catch shows the error.
                    if (GlobalData.IsGNSSStartSurvey)
                    {
                        GlobalData.GNSSControl.EndSurvey();
                        GlobalData.GNSSControl.BeginStopPositioning();
                        GlobalData.IsGNSSStartSurvey = false;
                    }

                    if (!string.IsNullOrEmpty(FullName))
                    {
                        // FullName must be a name Type.GetType can resolve from this assembly. A
                        // type in another assembly needs an assembly-qualified name.
                        var nextPageType = Type.GetType(FullName);

                        // シリアルの設定はこの画面を画面遷移してませんので、ここから終了する

                        FinishFragmentEx();
                        // ParcelableData is passed on unchanged, so the next screen receives the
                        // same object this one got, including its String value.
                        StartFragmentEx(nextPageType, ParcelableData);
                    }
                    else
                    {
                        FinishFragmentEx();
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OptionsItemが選択されたタイミングで呼ばれます。
        /// </summary>
        /// <param name="sender">選択したメニューのインスタンス</param>
        /// <param name="e">呼び出し時に渡される値</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as HardwareGNSSRoverPrmView;

                base.OnOptionsItemSelected(sender, e);

                // The initial value is replaced through the out parameter. The switch runs only
                // when GetMenuItem returns true.
                var menuItemID = HardwareGNSSRoverPrmView.OptionMenuItem.Serial;
                if (sender.GetMenuItem(out menuItemID))
                {
                    switch (menuItemID)
                    {
                        case HardwareGNSSRoverPrmView.OptionMenuItem.Serial:
                            // データベース書き込み失敗のようなハード的な問題以外ここで書き込みが失敗することはないので、
                            // 返値は参照しない。
                            view.DoWork();
                            // Unlike the OK path, this fragment is not finished before the
                            // serial-settings fragment starts.
                            StartFragmentEx(typeof(HardwareControlGNSSSerialPrmFragment));
                            break;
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
