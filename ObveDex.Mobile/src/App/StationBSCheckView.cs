/*
 * Checks a station setup against its backsight. While the view is open, each angle update from the
 * instrument is shown beside the stored backsight angle, together with their wrapped difference.
 * OnInitViewItems drops the distance page, and OnPageCreated titles the three rows that
 * OnAngleChanged fills in, in the same order. DoWork is the finishing step: it asks for
 * confirmation, pushes the backsight angle to the instrument through SetStationData, writes a log
 * record, and then stops the continuous angle stream.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App {
    /// <summary>
    /// 器械作成での、既知点チェック
    /// </summary>
    public class StationBSCheckView : BaseStationSetupMeasureView {
        /// <summary>Ｂｓ Ｃｈｅｃｋ</summary>
        /// <param name="dataCenter">The data center.</param>
        /// <param name="tsControl">The ts control.</param>
        public StationBSCheckView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet)
                : base(dataCenter, tsControl, targetSet) {
            ViewTitle = Resources.StationSbuMenu_BSCheck;
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(Resources.CommonCaption_BS);
            // The OK button becomes a reset and the measure button is hidden, so no separate
            // measurement is taken in this view; the displayed values come from OnAngleChanged.
            ButtonOK.TextMain = Resources.CommonCaption_Reset;
            ButtonMSR.Visible = false;
        }

        /// <summary>
        ///  次元
        /// </summary>
        /// <returns>
        ///  このビューは2次元のみ。
        /// </returns>
        public override Dimention Dimention {
            // Fixed to 2D whatever the station holds, since only horizontal angles are compared
            // here.
            get { return ObveDex.Mobile.App.Dimention.Dimention_2D; }
        }

        /// <summary>Angle diff.</summary>
        private Angle m_DiffAngle = Angle.DataEmpty;

        /// <summary>Dos the work.</summary>
        /// <returns></returns>
        public async Task<bool> DoWork() {
            // Declining the question returns false, with nothing sent to the instrument and
            // nothing logged.
            if (await MesBox.ShowQuestionAsync(Resources.StationMessage_BSCheck)) {
                //始めの角度測定が終わってから、少し待機
                System.Threading.Thread.Sleep(500);
                Station station = DataCenter.CurrentStation;
                // SetStationData fails only when something inside it throws; the log record below
                // is then skipped.
                if (!SetStationData(TSControl, TSRawData, ref station)) {
                    return false;
                }
                // Logged after the angle is sent, using the raw data as last updated by
                // OnAngleChanged.
                BScheck_Log(m_DiffAngle, TSRawData);
                //角度連続受信を終了する。
                //OnFormClosing時に、終了直前でRemoveEvent_TSRawData()が失敗してイベントが残るエラー。
                if (TSControl != null) {
                    TSControl.AngleUpdateEnabled = false;
                }
                return true;
            }
            return false;
        }

        /// <summary>Sets the station data.</summary>
        /// <param name="tsControl">The ts control.</param>
        /// <param name="tsRawData">The ts raw data.</param>
        /// <param name="station">The station.</param>
        /// <returns></returns>
        /// <remarks>
        /// HA補正をつけるのであれば、目標達成角度を求めなければならない。
        /// BSHA - diffAngle => 目標角度
        /// (TSRawData.HorizontalAngle + m_DiffAngle) - TSRawData.HorizontalAngle]    => OffsetHA補正
        /// </remarks>
        static bool SetStationData(TSControl tsControl, TSRawData tsRawData, ref Station station) {
            // The debug settings are read again on every call, so a change to them takes effect on
            // the next check.
            DebugPrmIO debug = new DebugPrmIO();
            debug.Read();
            // The angle is sent to the instrument only when the debug settings select the Brimeto
            // link; otherwise this returns true without changing anything.
            if (debug.CommWay == DebugWay.Normal) {             //一応チェック
                try {
                    // A copy of the station is taken before the instrument call and copied back
                    // afterwards. The station therefore ends with the values it had on entry, plus
                    // the setup-done flag.
                    Station backupStation = new Station();
                    backupStation.Copy(station);
                    if (tsControl != null) {
                        //タリー機に、測定した既知点の角度を送る。これにより、タリー機は角度を補正する。
                        //注意！BSCheck時は初期生成されない場合があるので、NULLチェックが必要。
                        tsControl.SetHAngle(station.BackSightAngle);                               //結構待機ゲタが必要。
                        // The offset the instrument reports after taking the angle is saved to the
                        // job return parameters.
                        JobReturnPrmIO.WriteHAOffset(tsControl.GetHAngleOffset());
                    }
                    // Lets pending UI messages run before the station is restored; this runs even
                    // when no instrument control exists.
                    _Application.DoEvents();
                    station.Copy(backupStation);
                    station.SetSetupDone(true);
                } catch {
                    // Any exception from the copy, the instrument or the offset write becomes a
                    // plain false, with no message shown.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// BScheck_ログ
        /// </summary>
        /// <param name="diffAngle">補正値の角度。（BSCHECK時には補正は行わない）</param>
        /// <param name="tsRawData">測定した生データ</param>
        /// <returns></returns>
        private void BScheck_Log(Angle diffAngle, TSRawData tsRawData) {
            LogRecord r = new LogRecord(DataCenter.LogWriter, DataCenter.CurrentStation);
            r.LogStart(TagNo.StnSetBS);                                                                     //レコードタグ
            // The angle before correction is rebuilt by adding the correction back to the raw
            // horizontal angle and then normalizing.
            Angle befAngle = tsRawData.HorizontalAngle + diffAngle;
            befAngle = befAngle.Normalization();
            // Both values pass the backsight angle as the second argument to ConvertHA, as the
            // display in CreateViewString does.
            r.LogOutValue(AtrNo.StnBS_NewBSH, AppResources.ConvertHA(Station.BackSightAngle, Station.BackSightAngle));        //補正後の水平角
            r.LogOutValue(AtrNo.StnBS_OldBSH, AppResources.ConvertHA(befAngle, Station.BackSightAngle));                    //補正前の水平角
            r.OutObsData(tsRawData);                                                                        //後視測定データ
            r.LogEnd();
        }

        /// <summary>Ons the angle changed.</summary>
        /// <returns></returns>
        public override void OnAngleChanged() {
            // Runs on each angle update; an exception is shown to the user instead of propagating
            // out of the override.
            try {
                if (DataCenter != null && TSControl != null) {
                    TSControl.TMeasureAngleData angleData = TSControl.MeasureAngleData;
                    // The latest HA and VA are stored into TSRawData, which DoWork later logs.
                    TSRawData.SetAngle(angleData.HA, angleData.VA);
                    //
                    Station station = DataCenter.CurrentStation;
                    Angle diffAngle = Angle.DataEmpty;
                    if (CreateViewString(TSRawData, station, ref diffAngle, out string text1, out string text2, out string text3)) {
                        // Rows 0 to 2 match the titles set in OnPageCreated: current HA, backsight
                        // angle and error.
                        MeasurePageList[0].DataList[0].TextData = text1;
                        MeasurePageList[0].DataList[1].TextData = text2;
                        MeasurePageList[0].DataList[2].TextData = text3;
                    }
                }
            } catch (Exception ex) {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>Creates the view string.</summary>
        /// <param name="diffAngle">The diff angle.</param>
        /// <param name="text1">The text1.</param>
        /// <param name="text2">The text2.</param>
        /// <param name="text3">The text3.</param>
        /// <returns></returns>
        private static bool CreateViewString(TSRawData tsRawData, Station station, ref Angle diffAngle, out string text1, out string text2, out string text3) {
            // With either input null, the three texts come back empty with false, and
            // OnAngleChanged leaves the rows as they were.
            if (tsRawData != null && station != null) {
                text1 = AppResources.ToStringHA(tsRawData.HorizontalAngle, station.BackSightAngle);//（現在の測定角度）
                text2 = AppResources.ToStringHA(station.BackSightAngle, station.BackSightAngle);   //（器械点作成角度）
                // The branches below fold the raw difference into -π..π, so the error shows the
                // short way round. Example: HA 350° (6.109 rad) and backsight 10° (0.175 rad) give
                // 5.934 rad; that is above π, so 2π is subtracted, giving -0.349 rad, a -20°
                // error.
                diffAngle = tsRawData.HorizontalAngle - station.BackSightAngle;                     //角度の差分
                if ((double)diffAngle > Math.PI) {
                    diffAngle -= (Angle)(Math.PI * 2);
                } else if ((double)diffAngle < -Math.PI) {
                    diffAngle += (Angle)(Math.PI * 2);
                }
                text3 = AppResources.ToString(diffAngle);                                                        // 誤差
                return true;
            } else {
                text1 = text2 = text3 = string.Empty;
                return false;
            }
        }

        /// <summary>Ons the page created.</summary>
        /// <returns></returns>
        public override void OnPageCreated() {
            // The base creates the pages first; the titles here assume page 0 has at least three
            // rows.
            base.OnPageCreated();
            MeasurePageList[0].DataList[0].TextTitle = Resources.CommonAngle_HA;
            MeasurePageList[0].DataList[1].TextTitle = Resources.CommonCaption_BS;
            MeasurePageList[0].DataList[2].TextTitle = Resources.CommonAngle_ErrorHA;
        }

        /// <summary>
        /// Initializes the view items.
        /// </summary>
        internal override void OnInitViewItems() {
            base.OnInitViewItems();
            //距離のページは測定データを使用しない仕様のため削除する。
            ListDspData.RemoveAll((page) => { return page.MeasurePageIndex == MeasureDataTool.MeasurePageIndexType.PageDistance; });
        }
    }
}
