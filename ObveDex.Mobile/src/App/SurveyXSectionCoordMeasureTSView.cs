/*
 * TS measuring screen for cross-section coordinates, with static helpers that the GNSS screen also
 * calls. A recorded point goes through RecordXSection, which computes the coordinate from raw data
 * and adds it to the database and returns its ID. It then goes through RecordXSectionLog, which
 * reads the coordinate back by that ID and writes one log block. GetPointName proposes the next
 * point name. It starts from a configured prefix and an increment, and steps past names already in
 * the list. GetLastMeasurePointName, which GetPointName calls, sorts the given list in place by
 * descending CoordID. Measurements are recorded automatically when the record-type setting says
 * so. Manual entries are recorded only if a slope distance was given.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Common;

    using DBManager;

    using ObveDex.Mobile.Common;

    using Properties;

    using Resources = ObveDex.Mobile.App.Properties.Resources;

    /// <summary>
    /// 断面座標測定画面(TS測量機)
    /// </summary>
    /// <remarks>
    /// 断面座標測定用の測定画面。
    /// 簡易測定後、入力した点名で断面座標を追加して、点名入力欄の点名を自動インクリメントして、画面を再表示します。
    /// </remarks>
    public class SurveyXSectionCoordMeasureTSView : BaseMeasureTSView
    {
        /// <summary>メニュー用の定数</summary>
        /// <remarks>メニュー画面からの戻りを判定するのに使用する。</remarks>
        public enum OptionMenuItem
        {
            /// <summary>観測点指示追加</summary>
            StationSetup,
        }

        /// <summary>
        /// SurveyXSectionCoordMeasureTSViewのコンストラクタです
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="tsControl">トータルステーションコントローラ</param>
        /// <param name="targetSet">測定条件データ</param>
        public SurveyXSectionCoordMeasureTSView(DataCenter dataCenter, ObveDex.Mobile.Communications.TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
            // ビューの名称を取得
            ViewTitle = Resources.CommonTitle_Measure;

            // The title is first built with an empty point name and is rebuilt below once
            // GetPointName has produced the initial name.
            this.TitleMessage.TextMain = MeasureMessage(string.Empty);
            
            //　記録ボタン
            this.ButtonOK.TextMain = Resources.CommonCaption_Record;

            // 点名初期状態設定
            PointName.Item = GetPointName(dataCenter.CoordinateControlList.ListXSec);

            this.TitleMessage.TextMain = MeasureMessage(PointName.Item);
        }

        /// <summary> 次元数の参照 </summary>
        /// <value>3Dを返却します。</value>
        public override Dimention Dimention
        {
            get
            {
                // This screen always works in three dimensions.
                return Dimention.Dimention_3D;
            }
        }

        /// <summary>
        /// 測定設定プロパティ
        /// </summary>
	    SurveyXSectionMeasureSettingPrmIO MeasureSettingPrm { get; set; }

        #region BaseMeasure実装

        /// <summary> テーブルに表示する画面を作成 </summary>
        public override void OnPageCreated()
        {
            try
            {
                base.OnPageCreated();
                
                // (A-001)断面測量座標測定設定情報ファイル読み込み
                this.MeasureSettingPrm = new SurveyXSectionMeasureSettingPrmIO();
                // OnMeasureCompleted and OnManualMeasureCompleted read MeasureSettingPrm, so this
                // must run before any measurement arrives.
                this.MeasureSettingPrm.Read();
                
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary> データの記録 </summary>
        public override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                // A value of zero means no ID has been assigned. RecordXSection fills it by
                // reference, and RecordXSectionLog logs nothing while it stays zero.
                int coordID = 0;  //座標ＩＤ

                // 内業点計算
                RecordXSection(DataCenter, Station, this.TSRawDataMeasured, ref coordID);
                // The log step runs after the database insert, because it looks the coordinate up
                // by the ID that the insert produced.
                RecordXSectionLog(DataCenter, coordID);

                MesBox.ShowRecordMessage();

                // 計測結果0
                this.TSRawData.Empty();
                
                // 点名(入力値)の自動インクリメント
                PointName.Item = GetPointName(this.DataCenter.CoordinateControlList.ListXSec);
                // The next point name is derived from ListXSec after recording, and is shown both
                // in the field and in the title.
                this.TitleMessage.TextMain = MeasureMessage(PointName.Item);

                // 画面の再表示
                ClearMsrData(true);
                // ClearMsrData(true) and then PreMeasureSetup reset the screen so the next point
                // can be measured.
                PreMeasureSetup();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 断面座標の計算処理
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="station">設置点</param>
        /// <param name="rawData">観測データ</param>
        /// <param name="coordID">座標ID</param>
        internal static void RecordXSection(DataCenter dataCenter, Station station, BaseRawData rawData, ref int coordID)
        {
            SurveyCoordinate coord = new SurveyCoordinate();
            // (A-002)断面測量座標測定結果計算処理呼出し
            coord.Coordinate = dataCenter.GetTargetCoordinate(rawData, false);
            // The point name travels from the raw data to the stored coordinate unchanged.
            coord.PointName = rawData.PointName;

            // (A-003)断面測量座標測定結果登録処理呼出し
            XSecCoordMeasureControl.AddToDB_NewCoordData(dataCenter, coord, rawData, string.Empty, ref coordID);
        }

        /// <summary>
        /// 断面座標のログ記録処理
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="coordID">座標ID</param>
        /// <returns>戻り値</returns>
        internal static bool RecordXSectionLog(DataCenter dataCenter, int coordID)
        {
            // The result only reports whether dataCenter was non-null. A coordinate that cannot be
            // found, or a missing log writer, still returns true.
            if (dataCenter != null)
            {
                // DBからデータを取得
                SurveyCoordinate coord = FindSurveyCoordinate(dataCenter, coordID);

                // (A-004)ログ記録(SurveyCoordinate)
                LogWriteSurveyCoordinate(dataCenter, coord);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 座標異常値判定
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="coordID">座標ID</param>
        /// <returns>断面座標情報</returns>
        public static SurveyCoordinate FindSurveyCoordinate(DataCenter dataCenter, int coordID)
        {
            // A coordID of zero is treated as "not recorded" and returns null without searching.
            if (dataCenter != null && coordID != 0)
            {
                // DBから座標を取得
                DbCoordinate dbCoord = dataCenter.CoordinateControlList.ListXSec.Find(input => input.CoordID == coordID);

                // The result is a SurveyCoordinate converted from the matching database entry. It
                // returns null when no entry has that CoordID.
                if (dbCoord != null)
                {
                    // 座標情報のコピー
                    return CoordinateControl.ConvertToSurveyCoordinate(dbCoord);
                }
            }
            return null;
        }

        /// <summary>
        /// 断面座標情報の記録処理
        /// </summary>
        /// <param name="dc">DataCenter</param>
        /// <param name="coord">断面座標情報</param>
        /// <returns>戻り値</returns>
        private static bool LogWriteSurveyCoordinate(DataCenter dc, SurveyCoordinate coord)
        {
            // Nothing is written unless the log writer, the current station and the coordinate all
            // exist. The result then is false.
            if (dc != null
                && dc.LogWriter != null
                && dc.CurrentStation != null
                && coord != null)
            {
                // Each entry is one block: LogStart with the cross-section coordinate tag, one
                // coordinate line, then LogEnd. The order must stay as it is.
                LogRecord record = new LogRecord(dc.LogWriter, dc.CurrentStation);
                record.LogStart(TagNo.SvyXSectionCoordCoord);
                record.LogOutCoord(coord.PointName, coord.Coordinate);
                record.LogEnd();

                return true;
            }
            return false;
        }

        /// <summary>
        /// 断面座標情報の記録処理
        /// </summary>
        /// <param name="addString">点名接頭辞</param>
        /// <param name="listSv">断面座標のデータ</param>
        /// <returns>戻り値</returns>
        private static string GetLastMeasurePointNameIncludeAddString(string addString, List<DbCoordinate> listSv)
        {
            if (listSv != null && !string.IsNullOrEmpty(addString))
            {
                List<DbCoordinate> list = listSv.FindAll(input => input.PointCtrl.PointName.IndexOf(addString) == 0);
                if (Util.Find(list, 0) != null)  // 指定接頭辞の点名が存在する場合
                {
                    // 登録日時の逆順ソート
                    list.Sort((a, b) => b.CoordID - a.CoordID);

                    // 最終計算点名の取得
                    DbCoordinate dbCoordinate = Util.Find(list, 0);
                    if (dbCoordinate != null)
                    {
                        return dbCoordinate.PointCtrl.PointName;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// 点名初期状態設定
        /// </summary>
        /// <remarks>
        /// 雑観測と同様の仕組みとし、XSecCoordMeasureData作成時に行う。
        /// ただし、連続計測ではない値インクリメントしていく機能を有します。
        /// また、既に、インクリメントした後や、存在しない場合は直前に計測した点名にインクリメントした値の
        /// 初期値が設定されます。
        /// </remarks>
        /// <param name="listSv">断面座標リスト</param>
        /// <returns>戻り値</returns>
        internal static string GetPointName(List<DbCoordinate> listSv)
        {
            // 雑観測地点１で入力した初期表示値
            XSecCoordMeasurePrmIO prm = new XSecCoordMeasurePrmIO();
            // The proposal always starts from the configured prefix (AddString) advanced by one
            // increment step.
            prm.Read();

            // 雑観測の入力値を取得
            NamePrmIO namePrm = new NamePrmIO();
            namePrm.Read();
            // This candidate is returned unchanged when the list is null or empty, because then no
            // last name exists to compare with.
            string pointName = PointNameUtility.IncrementPointName(prm.AddString, namePrm.Increment);

            // 最終計算点名の取得
            string lastMeasurePointName = GetLastMeasurePointName(listSv);
            // When a last recorded name exists, the candidate is compared with the name that
            // follows it.
            if (!string.IsNullOrEmpty(lastMeasurePointName))
            {
                // 次の点名を算出する
                lastMeasurePointName = PointNameUtility.IncrementPointName(lastMeasurePointName, namePrm.Increment);

                // 算出した点名が一致する場合は、点名のインクリメントをそのまま使用
                if (pointName == lastMeasurePointName)
                {
                    // If the prefix-based candidate equals the successor of the last recorded
                    // name, the sequence is continuous and the candidate is used as is.
                    return pointName;
                }

                string tmpPointName = pointName;

                // Otherwise the step grows by the configured increment each pass. With Increment 1
                // the tries are the prefix advanced by 2, then 3, and so on, until a name is found
                // that is not in the list.
                int increment = namePrm.Increment;
                while (listSv.Any(x => x.PointCtrl.PointName == tmpPointName))  // 同じ点名がある場合はループ
                {
                    increment += namePrm.Increment;

                    string compPointName = tmpPointName;
                    // Each new try is taken from the prefix with the larger step, not from the
                    // previous try.
                    tmpPointName = PointNameUtility.IncrementPointName(prm.AddString, increment);

                    // 同一の点名になる場合は、最後に登録された適合断面座標の点名の次の値とする。
                    if (compPointName == tmpPointName)
                    {
                        // If a larger step gives the same name as before, further steps cannot
                        // help, so the loop stops. The repeated name is returned even though it is
                        // already in the list.
                        break;
                    }
                }
                return tmpPointName;
            }

            return pointName;
        }

        /// <summary>
        /// 最終計算点名の取得
        /// </summary>
        /// <param name="listSv">判定したい座標のリスト</param>
        /// <returns>最終計算点名</returns>
        private static string GetLastMeasurePointName(List<DbCoordinate> listSv)
        {
            if (listSv != null)
            {
                // 登録日時の逆順にソート
                listSv.Sort((a, b) => b.CoordID - a.CoordID);

                // 最終計算点名の取得
                DbCoordinate dbCoordinate = Util.Find(listSv, 0);
                if (dbCoordinate != null)
                {
                    // The name of the entry with the highest CoordID counts as the last measured
                    // point.
                    return dbCoordinate.PointCtrl.PointName;
                }
            }
            // A null or empty list yields an empty string, which GetPointName treats as "no
            // previous point".
            return string.Empty;
        }

        /// <summary>
        /// 断面計算処理を行う
        /// </summary>
        /// <param name="tsRawData">TS測量取得データ</param>
        protected override void OnMeasureCompleted(TSRawData tsRawData)
        {
            try
            {
                base.OnMeasureCompleted(tsRawData);

                // Automatic recording follows the record-type setting. With any other type, the
                // user records with the OK button.
                if (this.MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
                {
                    OnMeasureAndRecord(true);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 手入力取得時、断面計算処理を行う
        /// </summary>
        /// <param name="tsRawData">TS測量取得データ</param>
        public override void OnManualMeasureCompleted(TSRawData tsRawData)
        {
            try
            {
                base.OnManualMeasureCompleted(tsRawData);

                // 距離を入力した場合のみ通す
                if (tsRawData.SlopeDistance != Distance.DataEmpty)
                {
                    if (this.MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
                    {
                        OnMeasureAndRecord(true);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion BaseMeasure実装

        #region メニュー画面関連

        /// <summary>
        /// オプションメニュー一覧プロパティ
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> menuDatas = base.OptionMenuDatas;
                // The station setup entry is offered only when the connected instrument style is
                // not GNSS, because it is tied to TS station setup.
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    // The item carries OptionMenuItem.StationSetup, which identifies this choice
                    // when the menu returns.
                    SelectItemData.AddMenuItem(Resources.MainMenu_StationSetup, OptionMenuItem.StationSetup, ref menuDatas);
                }

                return menuDatas;
            }
        }

        #endregion
    }
}
