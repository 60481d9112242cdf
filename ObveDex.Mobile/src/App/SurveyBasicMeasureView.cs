/*
 * Total station screen of the basic survey. It receives distance measurements, saves each finished
 * measurement as a point according to the record type in TargetSetData, and decides which page
 * follows. A save is deferred as on the GNSS screen: BasicMsrAddToDB copies the data into
 * TSRawDataTemp and posts postMessage_BasicMsrAddToDBMain, which skips saving and goes to the
 * check step while the station is not set up. RecordModule chooses the next page from the job
 * state and the kind of data, and GetDefualtMeasurePointName proposes the next point name. The
 * static SendSerialPort formats a coordinate for the USB serial port and is also used by the GNSS
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using ObveDex.Mobile.DBManager;
using Android.App;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ベーシック測量(TS)
    /// </summary>
    public class SurveyBasicMeasureView : BaseMeasureTSView
    {
        /// <summary>
        /// ベーシック測量データ保存画面
        /// </summary>
        private SurveyBasicRecordFlow RecordFlow { get; set; }

        /// <summary>
        /// ベーシック測量設定
        /// </summary>
        private BasicMeasurePrmIO BasicMeasurePrm { get; set; }

        /// <summary>
        /// 測定中断フラグ
        /// </summary>
        public bool IsMeasureSuspend { get; set; }

        /// <summary>
        /// Written by BasicMsrAddToDB and read by the posted callback, which takes no parameters; a
        /// second Record before the callback runs replaces its contents.
        /// </summary>
        TSRawData TSRawDataTemp = new TSRawData();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="tsControl"></param>
        public SurveyBasicMeasureView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet)
            : base(dataCenter, tsControl, targetSet)
        {
            // RecordFlow decides whether the station counts as not set up and which page follows a
            // record.
            RecordFlow = new SurveyBasicRecordFlow(dataCenter);
            // 画面情報
            ViewTitle = Properties.Resources.MainMenu_Survey_Basic;
            // 測量設定読込
            BasicMeasurePrm = new BasicMeasurePrmIO();
        }

        /// <summary>
        /// 次画面
        /// </summary>
        public override Dimention Dimention
        {
            get
            {
                // Always three-dimensional for this screen.
                return Dimention.Dimention_3D;
            }
        }

        /// <summary>
        /// 上部ビュー
        /// </summary>
        public override MeasureTopViewType MeasureTopViewType
        {
            get
            {
                return MeasureTopViewType.PointNameInput;
            }
        }

        /// <summary>
        /// 初期状態のOKボタン
        /// </summary>
        public override bool InitialButtonOKEnabled
        {
            get
            {
                // Unlike on the GNSS screen, OK is enabled from the start.
                return true;
            }
        }

        /// <summary>
        /// オプションメニュー項目一覧
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> menuItem = base.OptionMenuDatas;
                // A null base list is replaced; the items are then appended in the order HA0 set,
                // offset, and serial, the last only when the Output package check passes.
                if (menuItem == null)
                {
                    menuItem = new List<SelectItemData>();
                }
                // HA0セット
                SelectItemData.AddMenuItem<OptionMenuItem>(Resources.HASetupTitle_HA0,
                    OptionMenuItem.HA0Set, ref menuItem);
                // オフセット測定
                SelectItemData.AddMenuItem<OptionMenuItem>(Resources.BasicMeasureOffsetSubMenuTitle,
                            OptionMenuItem.Offset, ref menuItem);
                // 外付けコントローラ
                if (AppPackageTool.CheckPackage(AppPackage.Output))
                {
                    // シリアル出力
                    SelectItemData.AddMenuItem<OptionMenuItem>(Resources.CommunicationsDevice_Serial,
                        OptionMenuItem.Serial, ref menuItem);
                }
                return menuItem;
            }
        }

        /// <summary>
        /// 表示データ取得
        /// </summary>
        public override void OnInitialzeView()
        {
            try
            {
                base.OnInitialzeView();

                // Read here because SendSerialPort depends on its output type setting.
                this.BasicMeasurePrm.Read();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// データ受信
        /// </summary>
        public override void OnEdmDataReceived(object sender, MsrDistEventArgs e)
        {
            try
            {
                // The override only guards the base handling, so an error is shown instead of
                // thrown.
                base.OnEdmDataReceived(sender, e);
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// 測定完了
        /// </summary>
        protected override void OnMeasureCompleted(TSRawData tsRawData)
        {
            try
            {
                base.OnMeasureCompleted(tsRawData);

                // A set suspend flag skips the save for exactly one completion and is then
                // cleared, so the next measurement is saved again.
                if (!this.IsMeasureSuspend)
                {
                    // Saves the view's TSRawData property, not the tsRawData argument, under the
                    // name on screen.
                    BasicMsrAddToDB(this.DataCenter, this.TSRawData, TargetSetData.RecordType, this.PointName.Item);
                }
                else
                {
                    this.IsMeasureSuspend = false;
                }
            }
            catch(Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// Function測定完了
        /// </summary>
        public void OnMeasureCompletedFunc(TSRawData tsRawData)
        {
            // Public entry to the protected completion handler.
            OnMeasureCompleted(tsRawData);
        }

        /// <summary>
        /// マニュアル測定完了
        /// </summary>
        /// <param name="tsRawData">測定データ</param>
        public override void OnManualMeasureCompleted(TSRawData tsRawData)
        {
            try
            {
                base.OnManualMeasureCompleted(tsRawData);

                // 斜距離があれば演算に使ってもいいだろう
                if (tsRawData.SlopeDistance != Distance.DataEmpty)
                {
                    // A manual entry is saved only when it has a slope distance, so an entry with
                    // angles only is not recorded.
                    BasicMsrAddToDB(this.DataCenter, tsRawData, TargetSetData.RecordType, this.PointName.Item);
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// DB登録
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="tsRawData">計測データ</param>
        /// <param name="recordType">測定諸条件（内部用）</param>
        /// <param name="pointName">測定点名</param>
        private void BasicMsrAddToDB(DataCenter dataCenter, TSRawData tsRawData, TargetSetData.TargetRecordType recordType, string pointName)
        {
            switch (recordType)
            {
                case TargetSetData.TargetRecordType.Record:
                    {
                        // 次の測定のため、Recordしたら、計算して、表示しておく。
                        TSRawDataTemp.Copy(tsRawData);
                        // The posted callback runs later on this thread's Looper; a Handler
                        // created without arguments needs a Looper on the calling thread.
                        new Handler().Post(postMessage_BasicMsrAddToDBMain);
                        break;
                    }
                case TargetSetData.TargetRecordType.Check:
                    {
                        // Check mode saves nothing here and calls OnMeasureAndCheck.
                        OnMeasureAndCheck();
                        break;
                    }
                case TargetSetData.TargetRecordType.Manual:
                // Manual and any other type leave the measurement unsaved.
                default:
                    break;
            }
        }

        /// <summary>
        /// DB登録後に発動されるメッセージ
        /// </summary>
        private async void postMessage_BasicMsrAddToDBMain()
        {
            try
            {
                // The NextPage value is only an intermediate step: isNotSetupStation ends up true
                // exactly when IsNotSetupStation returned true.
                SurveyBasicRecordFlow.NextPage isUseInputData = (this.RecordFlow.IsNotSetupStation() == true) ? SurveyBasicRecordFlow.NextPage.Header_Nont : 
                                                                                                SurveyBasicRecordFlow.NextPage.CoordinateInput ;   //表示品質前
                bool isNotSetupStation = (isUseInputData == SurveyBasicRecordFlow.NextPage.Header_Nont) ? true : false;

                if (isNotSetupStation == true)
                {
                    // While the station is not set up, nothing is saved and the measurement goes
                    // to the check step.
                    OnMeasureAndCheck();
                    return;
                }
                // Saves the copy in TSRawDataTemp; after a successful save the record step runs
                // and, if the type is still Record after the await, the next measurement is
                // prepared.
                if (await BasicMsrAddToDBMain(this.DataCenter, this.TSRawDataTemp, this.PointName.Item))
                {
                    OnMeasureAndRecord(false);
                    if (this.TargetSetData.RecordType == TargetSetData.TargetRecordType.Record)
                    {
                        PreMeasureSetup();
                    }
                }
                else
                {
                    OnMeasureAndCheck();
                }
            }
            catch (Exception exception)
            {
                // As an async void callback this has no caller to observe an exception, so
                // failures of the awaited save are caught and shown here.
                MesBox.ShowUnexpected(exception);
            }
        }
        /// <summary>
        /// DB登録
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="tsRawData">計測データ</param>
        /// <param name="pointName">測定点名</param>
        /// <returns>成功:True</returns>
        private static async Task<bool> BasicMsrAddToDBMain(DataCenter dataCenter, TSRawData tsRawData, string pointName)
        {
            if ((null != dataCenter) && (null != tsRawData))
            {
                SurveyBasicSaveCoordDataView s = new SurveyBasicSaveCoordDataView(dataCenter);

                // Writes the name onto the passed object, here TSRawDataTemp, before Initialize,
                // so the saved record carries it.
                tsRawData.PointName = pointName;
                s.Initialize(tsRawData);
                return await s.BasicMsrAddToDB();
            }
            else
            {
                // Null arguments count as a failed save.
                return false;
            }
        }

        /// <summary>
        /// 詳細記録モジュール
        /// </summary>
        /// <returns>ページ種別</returns>
        public async Task<SurveyBasicRecordFlow.NextPage> RecordModule()
        {
            // The job check has three outcomes: null leads to job selection, true to the data
            // check below, and false to None.
            bool? ret = await this.RecordFlow.CheckSelected_JobInfo();
            if (ret == null)
            {
                return SurveyBasicRecordFlow.NextPage.JobSelect;
            }
            else if (ret == true)
            {
                // ベーシック測量データ保存対象確認
                SurveyBasicRecordFlow.RecordDataType typeValue = this.RecordFlow.IsSaveCoordinate(this.TSRawData);
                // Coordinate data goes to coordinate input and raw data to TeigiKent, but either
                // goes to Header_Nont while the station is not set up.
                switch (typeValue)
                {
                    case SurveyBasicRecordFlow.RecordDataType.Coordinate:
                        return (this.RecordFlow.IsNotSetupStation() == true) ? SurveyBasicRecordFlow.NextPage.Header_Nont : SurveyBasicRecordFlow.NextPage.CoordinateInput;    //表示品質前
                    case SurveyBasicRecordFlow.RecordDataType.None:
                        return SurveyBasicRecordFlow.NextPage.None;
                    case SurveyBasicRecordFlow.RecordDataType.Raw:
                        return (this.RecordFlow.IsNotSetupStation() == true) ? SurveyBasicRecordFlow.NextPage.Header_Nont : SurveyBasicRecordFlow.NextPage.TeigiKent;      //表示品質前
                    default:
                        break;
                }
            }
            // Reached when the job check returns false or the data type matches no case.
            return SurveyBasicRecordFlow.NextPage.None;
        }

        /// <summary>
        /// 記録データ取得
        /// </summary>
        /// <param name="tsRawData">計測データ</param>
        /// <param name="station">局設置画面</param>
        private static RecordDataType GetRecordDataType(TSRawData tsRawData, Station station)
        {
            // Returns Raw unless a slope distance exists and the station's setup way is not Local;
            // None is never returned, and station is dereferenced only when the distance exists.
            if (tsRawData.SlopeDistance != Distance.DataEmpty)
            {
                if (station.SetupWay != SetupWay.Local)
                {
                    return RecordDataType.Coordinate;       //表示品質前
                }
                else
                {
                    return RecordDataType.Raw;          //表示品質前
                }
            }
            return RecordDataType.Raw;
        }

        /// <summary>
        /// 初期表示の測定点名をセットする
        /// </summary>
        /// <returns>成功:True</returns>
        public bool SetDefualtMeasurePointName()
        {
            //スタック情報を取得しておきます
            PointName.StackPath = StackTool.GetStackPath(DataCenter, @"BasicMeasure\PointName");
            // Stays empty, leaving PointName unchanged, when GetDefualtMeasurePointName returns
            // false; the title below is rebuilt either way and true is always returned.
            string name = string.Empty;
            if (GetDefualtMeasurePointName(this.DataCenter, this.Station, ref name))// 局セットが、設置点(後視)ならば、後視番号入力の際、１つめはそれ。以降を入力する。そうでないなら、最初の1つめを、入力する。
            {
                // 常置点名を設定する
                PointName.SetData(name, name);
            }
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);
            return true;
        }

        /// <summary>
        /// Positions in the station list (newest first) whose last point name GetLastPointName
        /// reads: the current station, whose point 0 is its instrument point, and the one before.
        /// </summary>
        private static class PointType
        {
            public const int PointId = 0;
            public const int BC = 1;
        }

        /// <summary>
        /// 初期表示の測定点名を取得する
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="station">局設置画面</param>
        /// <param name="name">取得名</param>
        /// <returns>成功:True</returns>
        public static bool GetDefualtMeasurePointName(DataCenter dataCenter, Station station, ref string name)
        {
            // Both dataCenter and station are required; otherwise false is returned and name is
            // left untouched.
            if (dataCenter != null && station != null)
            {
                // 計測点の名称の最後に登録した名称を取得する。
                string lastPointName = BasicMeasureControl.GetLastMeasurePointName(dataCenter, false);
                // When the station is neither set up nor purely un-set-up, and only the instrument
                // point has been measured so far, the name is taken from the last point of that
                // station (PointId), else of the station before it (BC), not from the global last name.
                if (station.SetupDone == false && station.IsPureNotSetupDone == false)
                {
                    //未設置だったら、機械点と既知点を測った時のみ、測定点の最後に登録した名称を取得する。計測点のDBを参照
                    BasicMsrInputRawPointNameTool autoIncrement = new BasicMsrInputRawPointNameTool(dataCenter);
                    // The fallback applies only when the current station has exactly one point
                    // recorded.
                    if (autoIncrement.GetCurrentStationPointCount() == 1)
                    {
                        // 機械点は測定されている(0番目は機械点しか、登録されてない)
                        string point = autoIncrement.GetLastPointName(PointType.PointId);
                        // An empty name at the current station falls back to the station before
                        // it; if that is empty too, the name becomes "1" below.
                        if (point != string.Empty)
                        {
                            lastPointName = point;
                        }
                        else
                        {
                            lastPointName = autoIncrement.GetLastPointName(PointType.BC);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(lastPointName))
                {
                    // 自動インクリメント設定読込と既存点名取得
                    NamePrmIO namePrmIO = new NamePrmIO();
                    namePrmIO.Read();
                    // The last name is advanced by the Increment setting, which is read from
                    // NamePrmIO on every call.
                    name = PointNameUtility.IncrementPointName(lastPointName, namePrmIO.Increment);
                }
                else
                {
                    // Example: a job with no measured point yet proposes "1".
                    name = "1";
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// シリアル出力
        /// </summary>
        /// <param name="usbSerial">USBシリアル</param>
        /// <param name="tsRawData">計測データ</param>
        /// <returns>true:あり</returns>
        public bool SendSerialPort(BaseUsbSerial usbSerial, TSRawData tsRawData)
        {
            // Delegates to the static routine with this screen's settings and coordinate
            // resources.
            return SendSerialPort(DataCenter, tsRawData, BasicMeasurePrm, CoordRes, usbSerial);
        }

        /// <summary>
        /// シリアル出力
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="rawData">計測データ</param>
        /// <param name="usbSerial">USBシリアル</param>
        /// <returns>true:あり</returns>
        internal static bool SendSerialPort(DataCenter dataCenter, BaseRawData rawData, BasicMeasurePrmIO basicMeasurePrm, CoordinateResources coordPrm, BaseUsbSerial usbSerial)
        {
            // Returns false only for a missing port or missing data; every other path, including
            // output OFF, an unknown type or an empty string, returns true.
            if (usbSerial != null && rawData != null)
            {
                // 出力フォーマットで分岐
                if (basicMeasurePrm.OutputType == SerialOutputType.OFF)// 出力設定OFFだったら何も送信しない
                {
                    // OFF is checked before the coordinate is computed, so nothing is calculated
                    // when output is off.
                    return true;
                }
                // OutputType comes from the last Read of basicMeasurePrm, which both screens do in
                // OnInitialzeView.
                Coordinate coordnaite = dataCenter.GetTargetCoordinate(rawData, false);
                string str = string.Empty;
                switch (basicMeasurePrm.OutputType)
                {
                    case SerialOutputType.XYZ:
                        {
                            // The order of the coordinates in the line follows coordPrm.
                            str = SurveyBasicSerialOutput.MakeXYZ(coordnaite, coordPrm);
                        }
                        break;

                    case SerialOutputType.NMEA:
                        {
                            // NMEA output needs the data center for the job's zone and geoid file.
                            str = SurveyBasicSerialOutput.MakeGPGGA(dataCenter, coordnaite, rawData);
                        }
                        break;

                    case SerialOutputType.SITECOMPACTER:
                        {
                            str = SurveyBasicSerialOutput.MakeSiteCompacter(coordnaite);
                        }
                        break;

                    default:
                        return true;
                }
                // Formatters return an empty string when they cannot build a line, for example
                // without a 2D position, and then nothing is sent.
                if (!string.IsNullOrEmpty(str))
                {
                    // ASCII encoding turns any character outside ASCII into a question mark.
                    byte[] data = System.Text.Encoding.ASCII.GetBytes(str);
                    usbSerial.PushMessage(data);
                }
                    return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 表示データ種別
        /// </summary>
        private enum RecordDataType
        {
            /// <summary>
            /// データ無し
            /// </summary>
            None = 0,
            /// <summary>
            /// 座標
            /// </summary>
            Coordinate,
            /// <summary>
            /// 計測データ
            /// </summary>
            Raw,
        }
    }
}
