/*
 * Drives the slope-measurement settings screen. It has a point-name text field and three selects:
 * where the name is added, whether coordinates are recorded, and single or continuous measurement.
 * Unlike the other settings views, the constructor loads the values from SlopeMeasurePrmIO and
 * OnInitialzeView does nothing. DoWork reads the stored parameters, replaces these four values and
 * writes them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 画面情報クラス
    /// </summary>
    public class AppSettSlopeView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSettSlopeView()
        {
            Initialize();
        }

        /// <summary>
        /// イニシャライズ
        /// </summary>
        private void Initialize()
        {
            // The stored values are read only once, at construction, so an existing instance does
            // not reload them when shown again.
            var sPrmIO = new SlopeMeasurePrmIO();
            sPrmIO.Read();

            ViewList = new List<BaseViewObject>();

            this.ViewTitle = "法面観測設定";
            LayoutType = LayoutType.Setting;

            // 点名
            ViewName = new ViewString();
            ViewName.TextMain = "追加点名";
            ViewName.IsGoneIcon = true;
            ViewName.Item = sPrmIO.AddString;
            this.ViewList.Add(ViewName);

            // 追加方法
            ViewMethod = new ViewObject();
            ViewMethod.ViewControlType = ViewControlType.Select;
            ViewMethod.TextMain = "追加方法";
            ViewMethod.IsGoneIcon = true;
            ViewMethod.StackList.Add(new SelectItemData(SlopeMeasurePrmIO.Position.None, "付けない"));
            ViewMethod.StackList.Add(new SelectItemData(SlopeMeasurePrmIO.Position.Head, "接頭"));
            // Data is set directly, so the stored AddPosition has to equal one of the two Position
            // values listed for it to match a choice.
            ViewMethod.SelectItemData.Data = sPrmIO.AddPosition;
            this.ViewList.Add(ViewMethod);

            // 座標記録
            ViewRecord = new ViewObject();
            ViewRecord.ViewControlType = ViewControlType.Select;
            ViewRecord.TextMain = "座標記録";
            ViewRecord.IsGoneIcon = true;
            // This select stores bool data; DoWork turns it back into a bool for SaveCoordinate.
            ViewRecord.StackList.Add(new SelectItemData(false, "しない"));
            ViewRecord.StackList.Add(new SelectItemData(true, "する"));
            ViewRecord.SelectItemData.Data = sPrmIO.SaveCoordinate;
            this.ViewList.Add(ViewRecord);

            // 観測方法
            ViewSurvey = new ViewObject();
            ViewSurvey.ViewControlType = ViewControlType.Select;
            ViewSurvey.TextMain = "観測方法";
            ViewSurvey.IsGoneIcon = true;
            ViewSurvey.StackList.Add(new SelectItemData(MeasureWay.Single, "1回観測"));
            ViewSurvey.StackList.Add(new SelectItemData(MeasureWay.Continue, "連続観測"));
            ViewSurvey.SelectItemData.Data = sPrmIO.MsrWay;
            this.ViewList.Add(ViewSurvey);
        }

        #region ビュー要素

        /// <summary>
        /// 点名
        /// </summary>
        public ViewString ViewName { get; private set; }
        /// <summary>
        /// 追加方法
        /// </summary>
        public ViewObject ViewMethod { get; private set; }
        /// <summary>
        /// 座標記録
        /// </summary>
        public ViewObject ViewRecord { get; private set; }
        /// <summary>
        /// 観測方法
        /// </summary>
        public ViewObject ViewSurvey { get; private set; }

        #endregion

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {

        }

        /// <summary>
        /// ファイルへの保存処理
        /// </summary>
        /// <returns></returns>
        public void DoWork()
        {
            var sPrmIO = new SlopeMeasurePrmIO();
            // Reading first keeps any stored fields this screen does not edit when Write runs.
            sPrmIO.Read();

            sPrmIO.AddString = ViewName.Item;
            // Both casts, here and for MsrWay, expect the selected data to be the enum type added
            // to the select in Initialize.
            sPrmIO.AddPosition = (SlopeMeasurePrmIO.Position)ViewMethod.SelectItemData.Data;
            bool b = Convert.ToBoolean(ViewRecord.SelectItemData.Data);
            sPrmIO.SaveCoordinate = b;
            sPrmIO.MsrWay = (MeasureWay)ViewSurvey.SelectItemData.Data;
            sPrmIO.Write();

        }
    }

}
