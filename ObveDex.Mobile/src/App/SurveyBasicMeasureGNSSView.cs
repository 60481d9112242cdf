/*
 * GNSS screen of the basic survey. It takes a finished GNSS measurement and, depending on the
 * record type read from the GNSS measurement settings, saves it as a point, sends it to the check
 * step, or does nothing. Saving runs in two stages: BasicMsrAddToDB copies the measurement into
 * GNSSRawDataTemp and posts postMessage_BasicMsrAddToDBMain to an Android Handler, which later
 * stores the point through SurveyBasicSaveCoordDataView and prepares the next measurement. Point
 * names start from the last measured name, advanced by the naming settings. Serial output is
 * handed to the shared routine in SurveyBasicMeasureView.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using Android.App;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// GNSS出力  測量結果(GNSS測量)
    /// </summary>
    public class SurveyBasicMeasureGNSSView : BaseMeasureGNSSView
    {
        /// <summary>
        /// ベーシック測量設定
        /// </summary>
        private BasicMeasurePrmIO BasicMeasurePrm { get; set; }

        /// <summary>
        /// Shared by BasicMsrAddToDB and the posted callback: the callback takes no parameters and
        /// reads the measurement from here, so a second Record before the callback runs replaces
        /// the data it will save.
        /// </summary>
        GNSSRawData GNSSRawDataTemp = new GNSSRawData();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="gnssControl">GNSS通信インスタンス</param>
        public SurveyBasicMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl)
            : base(dataCenter, gnssControl)
        {
            ViewTitle = Resources.MainMenu_Survey_Basic;//タイトル
            TargetSetData = new TargetSetData();
            BasicMeasurePrm = new BasicMeasurePrmIO();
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
                // The OK button starts disabled here, unlike on the TS screen.
                return false;
            }
        }

        /// <summary>
        /// 測定データ一時保存
        /// </summary>
        public TargetSetData TargetSetData
        { get; private set; }

        /// <summary>
        /// オプションメニュー項目一覧
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // Falls back to an empty list so callers never get null; no GNSS-specific items
                // are added.
                List<SelectItemData> menuItem = base.OptionMenuDatas;
                if (menuItem == null)
                {
                    menuItem = new List<SelectItemData>();
                }

                return menuItem;
            }
        }

        /// <summary>
        /// オプションメニュー項目
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// シリアル出力
            /// </summary>
            Serial,
        }

        /// <summary>
        /// 表示データ取得
        /// </summary>
        public override void OnInitialzeView()
        {
            try
            {
                base.OnInitialzeView();

                // BasicMeasurePrm must be read here because SendSerialPort uses its output type.
                this.BasicMeasurePrm.Read();
                MeasureSettingGNSSPrmIO gNSSMeasurePrmIO = new MeasureSettingGNSSPrmIO();
                gNSSMeasurePrmIO.Read();
                // This record type chooses the branch in BasicMsrAddToDB for each measurement
                // completed later.
                this.TargetSetData.RecordType = gNSSMeasurePrmIO.RecordType;
            }
            catch (Exception e)
            {
                // Errors are shown to the user instead of being thrown to the caller.
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// データ受信
        /// </summary>
        public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnMeasureDataReceived(gnssRawData);
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// 測定完了
        /// </summary>
        /// <param name="gnssRawData">測定データ</param>
        protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnMeasureCompleted(gnssRawData);
              
                // Runs after the base class has handled the measurement; PointName.Item is the
                // name on screen at completion time.
                BasicMsrAddToDB(this.DataCenter, gnssRawData, TargetSetData.RecordType, this.PointName.Item);

            }
            catch(Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// Function測定完了
        /// </summary>
        public void OnMeasureCompletedFunc(GNSSRawData gnssRawData)
        {
            // Public entry to the protected completion handler, for callers outside the class
            // hierarchy.
            OnMeasureCompleted(gnssRawData);
        }

        /// <summary>
        /// マニュアル測定完了
        /// </summary>
        /// <param name="gnssRawData">測定データ</param>
        public override void OnManualMeasureCompleted(GNSSRawData gnssRawData)
        {
            try
            {
                base.OnManualMeasureCompleted(gnssRawData);
                // Manual results go through the same record-type switch as measured ones.
                BasicMsrAddToDB(this.DataCenter, gnssRawData, TargetSetData.RecordType, this.PointName.Item);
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
        /// <param name="gnssRawData">計測データ</param>
        /// <param name="recordType">測定諸条件（内部用）</param>
        /// <param name="pointName">測定点名</param>
        private void BasicMsrAddToDB(DataCenter dataCenter, GNSSRawData gnssRawData, TargetSetData.TargetRecordType recordType, string pointName)
        {
            switch (recordType)
            {
                case TargetSetData.TargetRecordType.Record:
                    {
                        // 次の測定のため、Recordしたら、計算して、表示しておく。
                        GNSSRawDataTemp.Copy(gnssRawData);
                        // A Handler created without arguments binds to the calling thread's
                        // Looper, so that thread needs one; the save then runs as a later message
                        // on it instead of inside this completion call.
                        new Handler().Post(postMessage_BasicMsrAddToDBMain);

                        break;
                    }
                case TargetSetData.TargetRecordType.Check:
                    {
                        // Check mode saves nothing here and calls OnMeasureAndCheck instead.
                        OnMeasureAndCheck();
                        break;
                    }
                // Manual and any other type leave the measurement unsaved.
                case TargetSetData.TargetRecordType.Manual:
                default:
                    break;
            }
        }

        /// <summary>
        /// DB登録後に発動されるメッセージ
        /// </summary>
        private async void postMessage_BasicMsrAddToDBMain()
        {
            // As an async void callback this has no caller to receive an exception, so every
            // failure, including one from the awaited save, is caught here.
            try
            {
                if (await BasicMsrAddToDBMain(this.DataCenter, GNSSRawDataTemp, PointName.Item))
                {
                    OnMeasureAndRecord(false);
                    // The record type is checked again after the await, and PreMeasureSetup runs
                    // only if it is still Record.
                    if (this.TargetSetData.RecordType == TargetSetData.TargetRecordType.Record)
                    {
                        PreMeasureSetup();
                    }
                }
                else
                {
                    // A failed save, including one caused by a null DataCenter, falls back to the
                    // check step.
                    OnMeasureAndCheck();
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// 計測データを座標値に変換してDB登録
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="gnssRawData">計測データ</param>
        /// <param name="pointName">測定点名</param>
        /// <returns>成功:True</returns>
        private static async Task<bool> BasicMsrAddToDBMain(DataCenter dataCenter, BaseRawData gnssRawData, string pointName)
        {
            if ((null != dataCenter) && (null != gnssRawData))
            {
                SurveyBasicSaveCoordDataView s = new SurveyBasicSaveCoordDataView(dataCenter);

                // The point name is written onto the measurement object itself before Initialize,
                // so the saved record carries it; here that object is GNSSRawDataTemp.
                gnssRawData.PointName = pointName;
                s.Initialize(gnssRawData);
                return await s.BasicMsrAddToDB();
            }
            else
            {
                // A null DataCenter or null data is reported as a failed save rather than as an
                // exception.
                return false;
            }
        }

        /// <summary>
        /// 初期表示の測定点名をセットする
        /// </summary>
        /// <returns>成功:True</returns>
        public bool SetDefualtMeasurePointName()
        {
            //スタック情報を取得しておきます
            PointName.StackPath =  StackTool.GetStackPath(DataCenter, @"BasicMeasure\PointName");
            // Stays empty, and PointName keeps its previous value, when GetDefualtMeasurePointName
            // returns false.
            string name = string.Empty;
            if (GetDefualtMeasurePointName(this.DataCenter, ref name))// 局セットが、設置点(後視)ならば、後視番号入力の際、１つめはそれ。以降を入力する。そうでないなら、最初の1つめを、入力する。
            {
                // 常置点名を設定する
                PointName.SetData(name, name);
            }
            // The title is rebuilt from PointName.Item in every case, and the method always
            // returns true.
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);
            return true;
        }

        /// <summary>
        /// 初期表示の測定点名を取得する
        /// </summary>
        /// <param name="dataCenter">データ管理</param>
        /// <param name="name">取得名</param>
        /// <returns>成功:True</returns>
        public static bool GetDefualtMeasurePointName(DataCenter dataCenter, ref string name)
        {
            if (dataCenter != null)
            {
                // 計測点の名称の最後に登録した名称を取得する。
                string lastPointName = BasicMeasureControl.GetLastMeasurePointName(dataCenter, true);
                // Example: with no point measured yet the name is "1"; otherwise the last name is
                // advanced by the Increment setting from NamePrmIO.
                if (!string.IsNullOrEmpty(lastPointName))
                {
                    // 自動インクリメント設定読込と既存点名取得
                    NamePrmIO namePrmIO = new NamePrmIO();
                    namePrmIO.Read();
                    name = PointNameUtility.IncrementPointName(lastPointName, namePrmIO.Increment);
                }
                else
                {
                    name = "1";
                }
                return true;
            }
            else
            {
                // Only a null DataCenter gives false, and name is then left as the caller passed
                // it.
                return false;
            }
        }

        /// <summary>
        /// シリアル出力
        /// </summary>
        /// <param name="usbSerial">USBシリアル</param>
        /// <param name="gnssRawData">計測データ</param>
        /// <returns>true:あり</returns>
        public bool SendSerialPort(BaseUsbSerial usbSerial, GNSSRawData gnssRawData)
        {
            // Reuses the TS routine, which accepts any BaseRawData, with this screen's settings
            // and coordinate resources.
            return SurveyBasicMeasureView.SendSerialPort(DataCenter, gnssRawData, BasicMeasurePrm, CoordRes, usbSerial);
        }

    }
}
