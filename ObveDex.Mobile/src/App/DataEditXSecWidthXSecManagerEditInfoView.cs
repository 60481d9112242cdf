/*
 * Edits the instrument model, serial number and observer for a cross-section width record.
 * OnInitialzeView copies these from the record's XMeasurePnts into three string views. DoWork
 * writes the edited values back to XMeasurePnts. When the record is a survey start, DoWork also
 * saves them to the instrument parameter file, and it stores each value as the field's default.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// DataEditXSecWidthXSecManagerEditInfoView クラスの説明です。
    /// </summary>
    public class DataEditXSecWidthXSecManagerEditInfoView : BaseView
    {
        #region Constructor
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="xSecManageData"></param>
        public DataEditXSecWidthXSecManagerEditInfoView(XSecWidthManageData xSecManageData)
        {
            // XSecManageData is assigned before Initialize and must not be null, because
            // OnInitialzeView and DoWork dereference it without a check.
            this.XSecManageData = xSecManageData;
            this.Initialize();
        }
        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void Initialize()
        {
            // The order in which views are added to ViewList sets their order on the settings
            // layout: model, serial number, observer.
            this.ViewList = new System.Collections.Generic.List<BaseViewObject>();
            this.ViewTitle = Resources.RoadPlanXSection_Title;
            this.LayoutType = LayoutType.Setting;

            // モデル
            this.ViewModel = new ViewString();
            this.ViewModel.TextMain = Resources.SettingsInstrument_ModelName;
            // The stack path names where WriteStack keeps the last value used for this field.
            // These fields share the common model, serial and worker keys.
            this.ViewModel.StackPath = StackTool.GetStackPath(null, "Common\\Model");
            this.ViewList.Add(this.ViewModel);

            // 機器番号
            this.ViewSerial = new ViewString();
            this.ViewSerial.TextMain = Resources.SettingsInstrument_SerialNo;
            this.ViewSerial.StackPath = StackTool.GetStackPath(null, "Common\\SerialNo");
            this.ViewList.Add(this.ViewSerial);

            // 観測員
            this.ViewObserver = new ViewString();
            this.ViewObserver.TextMain = Resources.SettingsObserver_Name;
            this.ViewObserver.StackPath = StackTool.GetStackPath(null, "Common\\Worker");
            this.ViewList.Add(this.ViewObserver);
        }
        #endregion
        #region Attribute
        /// <summary>
        /// 路線横断情報を取得、設定します。
        /// </summary>
        private XSecWidthManageData XSecManageData
        {
            get;
            set;
        }

        /// <summary>
        /// 機種名を取得、設定します。
        /// </summary>
        public ViewString ViewModel
        {
            get;
            private set;
        }

        /// <summary>
        /// 機器番号を取得、設定します。
        /// </summary>
        public ViewString ViewSerial
        {
            get;
            private set;
        }

        /// <summary>
        /// 観測者を取得、設定します。
        /// </summary>
        public ViewString ViewObserver
        {
            get;
            private set;
        }

        /// <summary>
        /// タブ名を取得します。
        /// </summary>
        public static string TabName
        {
            get
            {
                // The tab title comes from the "other" tab resource for width data editing.
                return Resources.DataEditXSecWidthTab_Other;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// OK押下時の処理
        /// </summary>
        public void DoWork()
        {
            // 横断測設点画面値
            XMeasurePnts xMeasurePnts = this.XSecManageData.XMeasurePnts;
            // These values are written only to the in-memory record. Saving that record to storage
            // happens outside this method.
            xMeasurePnts.MachineName = this.ViewModel.Item;
            xMeasurePnts.SerialNO = this.ViewSerial.Item;
            xMeasurePnts.Observer = this.ViewObserver.Item;

            // 測量開始の場合
            if (this.XSecManageData.XSectionManageType == XSectionManageType.ESurveyBegin)
            {
                // Read before changing three fields, so the other instrument parameters in the
                // file are written back as they were. This happens only when a survey starts.
                InstrumentPrmIO io = new InstrumentPrmIO();
                io.Read();
                io.ModelName = this.ViewModel.Item;
                io.SerialNo = this.ViewSerial.Item;
                io.Observer = this.ViewObserver.Item;
                io.Write();
            }

            // 初期値保持
            this.ViewModel.WriteStack();
            this.ViewSerial.WriteStack();
            this.ViewObserver.WriteStack();
        }

        #region BaseViewの仮想関数
        /// <summary>
        /// 画面初期表示呼出し
        /// </summary>
        public override void OnInitialzeView()
        {

            // 横断測設点画面値
            XMeasurePnts xMeasurePnts = this.XSecManageData.XMeasurePnts;

            // モデル
            this.ViewModel.Item = xMeasurePnts.MachineName;

            // 機器番号
            this.ViewSerial.Item = xMeasurePnts.SerialNO;

            // 観測者
            this.ViewObserver.Item = xMeasurePnts.Observer;
        }
        #endregion

        #endregion
    }
}
