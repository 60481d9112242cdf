/*
 * Drives the resection station setup settings screen. It has a 2D/3D toggle, an instrument-point
 * recording select, a default backsight-point select, and XY and Z residual tolerance fields
 * limited to 0–50. OnInitialzeView loads everything from StationSetupPrmIO and remembers the
 * loaded dimension in Dimention. DoWork saves the fields, writing the dimension only when it
 * differs from that value. Changing the toggle runs OnEnableCalcHeightInstrument, which stores the
 * new dimension at once.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 任意点標定画面情報クラス
    /// </summary>
    public class AppSettUserInstallView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSettUserInstallView()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = ObveDex.Mobile.App.Properties.Resources.AppSettStation_Title;
            LayoutType = LayoutType.Setting;

            View3D = new ViewBool();
            View3D.TextMain = ObveDex.Mobile.App.Properties.Resources.Common_Dimention;
            View3D.IsGoneIcon = true;
            // Only the 2D/3D toggle is wired to the handler; changes to the other fields are saved
            // only by DoWork.
            View3D.SelectedChanged += this.OnEnableCalcHeightInstrument;
            ViewList.Add(View3D);

            // 器械点記録
            ViewRecord = new ViewObject();
            ViewRecord.ViewControlType = ViewControlType.Select;
            ViewRecord.TextMain = ObveDex.Mobile.App.Properties.Resources.StationDetail_CoordInstrument;
            ViewRecord.IsGoneIcon = true;
            // The data values are RecordType members; DoWork casts the selection back to
            // RecordType.
            ViewRecord.StackList.Add(new SelectItemData(RecordType.None, ObveDex.Mobile.App.Properties.Resources.CommonDetail_NoRecord));
            ViewRecord.StackList.Add(new SelectItemData(RecordType.Recored, ObveDex.Mobile.App.Properties.Resources.CommonDetail_Record));
            ViewList.Add(ViewRecord);

            // 後視点&視準点
            ViewBack = new ViewObject();
            ViewBack.ViewControlType = ViewControlType.Select;
            ViewBack.TextMain = ObveDex.Mobile.App.Properties.Resources.StationDetail_BSPoint;
            ViewBack.IsGoneIcon = true;
            // The data values are ResectionBSDefaultPointType members, with the first point listed
            // before the last point.
            ViewBack.StackList.Add(new SelectItemData(StationSetupPrmIO.ResectionBSDefaultPointType.FirstPoint, ObveDex.Mobile.App.Properties.Resources.StationDetail_BSPointFirstPt));
            ViewBack.StackList.Add(new SelectItemData(StationSetupPrmIO.ResectionBSDefaultPointType.LastPoint, ObveDex.Mobile.App.Properties.Resources.StationDetail_BSPointLastPt));
            ViewList.Add(ViewBack);

            // ■残差範囲
            ViewToralence = new ViewTitle();
            ViewToralence.TextMain = ObveDex.Mobile.App.Properties.Resources.AppSettStation_ResectionToralence;
            ViewToralence.IsGoneIcon = true;
            ViewList.Add(ViewToralence);

            // 水平位置
            ViewDirectionXY = new ViewDistance();
            ViewDirectionXY.TextMain = ObveDex.Mobile.App.Properties.Resources.StationDetail_DiffXY;
            ViewDirectionXY.IsGoneIcon = true;
            ViewDirectionXY.IsDspMilli = true;
            ViewDirectionXY.Min = 0.0;
            ViewDirectionXY.Max = 50.0;
            ViewDirectionXY.Round = 1.0;
            ViewList.Add(ViewDirectionXY);

            // 高さ
            ViewDirectionZ = new ViewDistance();
            ViewDirectionZ.TextMain = ObveDex.Mobile.App.Properties.Resources.StationDetail_DiffZ;
            ViewDirectionZ.IsGoneIcon = true;
            ViewDirectionZ.IsDspMilli = true;
            ViewDirectionZ.Min = 0.0;
            ViewDirectionZ.Max = 50.0;
            ViewDirectionZ.Round = 1.0;
            ViewList.Add(ViewDirectionZ);
        }

        /// <summary>
        /// Despite its name, this handler does not enable or disable anything here; it only stores
        /// the dimension.
        /// </summary>
        private void OnEnableCalcHeightInstrument(object sender, EventArgs e)
        {
            // IO
            Dimention dimention = new Dimention();
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();
            // Reading first means the other stored fields are written back unchanged along with
            // the new dimension.
            stationSetupPrmIO.Read();
            // Dimention
            bool is3D = Convert.ToBoolean(View3D.SelectItemData.Data);
            dimention = is3D ? Dimention.Dimention_3D : Dimention.Dimention_2D;

            stationSetupPrmIO.Dimention = dimention;
            stationSetupPrmIO.Write();
        }

        #region ビュー要素
        /// <summary>
        /// 2D/3D観測
        /// </summary>
        public ViewBool View3D { get; private set; }

        /// <summary>
        /// ■残差範囲
        /// </summary>
        public ViewTitle ViewToralence { get; private set; }
        /// <summary>
        /// 平面誤差
        /// </summary>
        public ViewDistance ViewDirectionXY { get; private set; }
        /// <summary>
        /// 高さ誤差
        /// </summary>
        public ViewDistance ViewDirectionZ { get; private set; }
        /// <summary>
        /// 器械点記録
        /// </summary>
        public ViewObject ViewRecord { get; private set; }
        /// <summary>
        /// 後視点
        /// </summary>
        public ViewObject ViewBack { get; private set; }
        #endregion

        /// <summary>
        /// A static label for the tab that hosts this view, taken from resources.
        /// </summary>
        public static string TabName { get { return ObveDex.Mobile.App.Properties.Resources.StationSubMenu_Resection; } }

        /// <summary>
        /// Holds the dimension loaded in OnInitialzeView, which DoWork compares with the toggle.
        /// </summary>
        public Dimention Dimention { get; set; }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // IO
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();
            stationSetupPrmIO.Read();

            // ファイルのデータを画面項目へ
            ViewRecord.SelectItemData.Data = stationSetupPrmIO.SaveInstCoord;
            ViewBack.SelectItemData.Data = stationSetupPrmIO.ResectionBSDefaultPoint;


            ViewDirectionXY.Item = stationSetupPrmIO.DiffXY;
            ViewDirectionZ.Item = stationSetupPrmIO.DiffZ;

            // The toggle is on only when the stored dimension is 3D.
            this.View3D.Item = stationSetupPrmIO.Dimention == Dimention.Dimention_3D;
            this.Dimention = stationSetupPrmIO.Dimention;
        }

        /// <summary>
        /// パラメータ再読込
        /// </summary>
        public void ReloadParam()
        {
            // IO
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();
            // Refreshes only the 2D/3D toggle; the remembered Dimention and the other fields stay
            // as they are.
            stationSetupPrmIO.Read();
            this.View3D.Item = stationSetupPrmIO.Dimention == Dimention.Dimention_3D;
        }

        /// <summary>
        /// ファイルへの保存処理
        /// </summary>
        /// <returns></returns>
        public void DoWork()
        {
            StationSetupPrmIO stationSetupPrmIO = new StationSetupPrmIO();

            // Reading first keeps stored fields this screen does not edit when Write runs.
            stationSetupPrmIO.Read();

            // 画面項目のデータをファイルへ
            Dimention dimention = new Dimention();
            dimention = View3D.Item ? Dimention.Dimention_3D : Dimention.Dimention_2D;

            // Example: if 3D was loaded and the toggle now shows 2D, then 2D is assigned.
            // Otherwise the value just read is kept, which the handler may already have updated.
            if (this.Dimention != dimention)
            {
                stationSetupPrmIO.Dimention = dimention;
            }

            stationSetupPrmIO.DiffXY = this.ViewDirectionXY.Item;
            stationSetupPrmIO.DiffZ = this.ViewDirectionZ.Item;
            // Both casts need the selections to hold the enum types added in Initialize.
            stationSetupPrmIO.SaveInstCoord = (RecordType)ViewRecord.SelectItemData.Data;
            stationSetupPrmIO.ResectionBSDefaultPoint = (StationSetupPrmIO.ResectionBSDefaultPointType)ViewBack.SelectItemData.Data;

            // ファイルに保存
            stationSetupPrmIO.Write();

        }
    }
}
