/*
 * Single positioning with the built-in antenna. On resume it starts roving positioning on the
 * shared GNSSControl and subscribes to PositionChanged. If starting fails, the application is told
 * of an NMEA disconnect and no handler is attached. Each position update copies the latest raw
 * data into the view, redraws the controls and enables OK, which starts disabled. OnPause stops
 * positioning and detaches the handler. OK stores the view's InputCoord in global data and
 * finishes with the received ParcelableData when the view's DoWork succeeds.
 */
using System;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    /// <summary>内蔵アンテナ単独測位を表示・操作するフラグメントのクラスです</summary>
    public class GNSSInputAlonePositioningFragment : BaseReferencePositionFragment
    {
        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new GNSSInputAlonePositioningView(dataCenter);
        }

        /// <summary>フラグメント表示時の処理を実行します</summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                // OK stays disabled until the first usable position update arrives.
                this.EnabledButtonOK = false;
                this.VisibleButtonOK = true;
                GNSSControl gnssControl = GlobalData.GNSSControl;
                if (gnssControl != null)
                {
                    if (!gnssControl.StartPositioningRoving())
                    {
                        // The failure is reported through the application's connection handler as
                        // an NMEA disconnect, and the method returns before subscribing.
                        BaseApplication application = (this.Activity.Application as BaseApplication);
                        application.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.NmeaDisconnected));
                        return;
                    }

                    // A new delegate for the same instance method compares equal to this one, so
                    // the -= with a fresh delegate in OnPause removes this subscription.
                    gnssControl.PositionChanged += new EventHandler(this.gnssControl_PositionChanged);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>位置が更新されたときに発生するイベントです</summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントデータ</param>
        private void gnssControl_PositionChanged(object sender, EventArgs e)
        {
            GNSSControl gnssControl = GlobalData.GNSSControl;
            // Updates without raw data are ignored and leave the OK button as it was.
            if (gnssControl == null || gnssControl.GNSSRawData == null)
            {
                return;
            }

            GNSSInputAlonePositioningView view = this.Instance as GNSSInputAlonePositioningView;
            if (view == null)
            {
                return;
            }

            GNSSRawData rawData = gnssControl.GNSSRawData;
            view.SetData(rawData);
            // Controls are rebound to the updated Instance so the new data is shown.
            this.ReinitializeControls(this.Instance);
            // After the first valid update, OK stays enabled until the next resume disables it
            // again.
            this.EnabledButtonOK = true;
        }

        /// <summary>フラグメント ポーズ時の処理を実行します</summary>
        public override void OnPause()
        {
            try
            {
                base.OnPause();
                GNSSControl gNSSControl = GlobalData.GNSSControl;
                // Positioning is stopped on every pause even if it never started, whenever a
                // GNSSControl is set.
                if (gNSSControl != null)
                {
                    gNSSControl.StopPositioning();
                    gNSSControl.PositionChanged -= new EventHandler(this.gnssControl_PositionChanged);
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>Parcelableフラグメントから渡されたデータを処理するメソッド</summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                // The received data is kept so that OK can return it unchanged through Finish.
                this.ParcelableData = this.GetParcelableExtra();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>OK ボタンクリック時の処理を実行します</summary>
        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                GNSSInputAlonePositioningView view = this.Instance as GNSSInputAlonePositioningView;
                if (view != null)
                {
                    if (view.DoWork())
                    {
                        // The coordinate goes into global data only when DoWork reports success; a
                        // false result keeps the screen open.
                        this.SetSurveyCoordinateToGlobalData(view.InputCoord);
                        this.Finish(this.ParcelableData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
      
        /// <summary>子画面からの結果を受け取ったときの処理です</summary>
        /// <param name="data">リザルトデータ</param>
        public override void OnActivityResult(ResultData data)
        {
        }

        #endregion
    }
}
