/*
 * Builds the settings screen for placing a control point on a cross section and checks what the
 * operator picks there. The constructor creates the pick views, labels them, wires their selection
 * handlers and adds them to the inherited lists, then fixes which of them are visible.
 * CheckInputData copies the chosen observation point into the shared FormCtrlData, runs the
 * thickness check and, on success, raises the data-set flags. CheckStationSetup decides whether
 * work may go on with the current instrument station. OptionMenuDatas lists the cross-section
 * navigation entries, plus station setup when the instrument is not GNSS.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    #region 路線中心線 設置入力画面

    /// <summary>
    /// Input screen for the survey variant; the view objects and lists it fills are inherited from
    /// BaseFormCtrlInputView, and this class decides only their labels, handlers, order and
    /// visibility.
    /// </summary>
    public class SurveyFormCtrlInputView:BaseFormCtrlInputView
    {

        public SurveyFormCtrlInputView(DataCenter dataCenter, RoadPlanXSectionData data, FormCtrlData formCtrlData) :
base(dataCenter, data, formCtrlData)
        {
            // Initialze creates the lists and view objects that the following lines label,
            // subscribe to and add, so it has to run before any of them.
            this.Initialze();
            //データソース(上部)
            this.ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            //viewDetail->(上部)リストに詰める
            this.ViewListTop.Add(this.ViewXSectionName);
            #region 定義

            //管理対象設定　
            this.ViewCtlTarget.TextMain = "管理対象";
            this.ViewCtlTarget.SelectedChanged += ViewCtlTarget_SelectedChanged;
            // Entries go into ViewList in the order target, items, reference point, observation
            // point; SetVisibleInit decides visibility later, and no view is left out of the list.
            this.ViewList.Add(this.ViewCtlTarget);

            //管理項目設定
            this.ViewCtlItems.TextMain = "管理項目";
            this.ViewCtlItems.SelectedChanged += ViewCtlItems_SelectedChanged;
            this.ViewList.Add(this.ViewCtlItems);

            //基準点設定
            this.View2PtRefPoint.TextMain = "基準点";
            this.View2PtRefPoint.SelectedChanged += View2PtRefPoint_SelectedChanged;
            this.ViewList.Add(this.View2PtRefPoint);

            //観測点設定
            this.ViewSvyPoint.TextMain = "観測点";
            this.ViewSvyPoint.SelectedChanged += ViewSvyPoint_SelectedChanged;
            this.ViewList.Add(this.ViewSvyPoint);



            // Layout and title are set after the lists are filled; the title is chosen from the
            // cross-section type of the FormCtrlData passed in.
            this.LayoutType = Common.LayoutType.Setting;

            //タイトル設定
            this.ViewTitle = FormCtrlSetup.GetViewTitle(formCtrlData.XSectionType);
            #endregion

            //各設定を表示／非表示
            this.SetVisibleInit();
        }


        /// <summary>
        /// 初期化（一回のみ）
        /// </summary>
        private void Initialze()
        {
            this.ViewListTop = new List<BaseViewObject>();
            this.ViewXSectionName = new ViewDetail();
            this.ViewList = new List<BaseViewObject>();
            this.ViewCtlTarget = new BaseFormCtrlInputView.View_CtlTarget();
            this.ViewCtlItems = new BaseFormCtrlInputView.View_CtlItems();
            // ViewSvyPoint and View2PtRefPoint are the same View_CtlItems class as ViewCtlItems;
            // only their labels, handlers and visibility tell them apart.
            this.ViewSvyPoint = new BaseFormCtrlInputView.View_CtlItems();
            this.View2PtRefPoint = new BaseFormCtrlInputView.View_CtlItems();
        }
        #region スタティック関数
        #region 表示定義関数


        /// <summary> 
        /// 各設定を表示／非表示にする 
        /// </summary>
        private void SetVisibleInit()
        {
            // 観測点指定の場合、固定
            this.ViewCtlItems.Visible = true;
            // After this method runs, the observation-point view is shown while the
            // reference-point view and the items view are hidden.
            this.View2PtRefPoint.Visible = false;
            this.ViewSvyPoint.Visible = true;

            // 移動元点指定の場合、固定
            this.ViewCtlItems.Visible = false;
        }
        #endregion
        #endregion
        #region その他関数


        /// <summary>
        /// 入力されたデータの整合性チェックを行います。
        /// 入力されたデータが問題ない場合は、DataCenterのFormCtrlDataに値を設定し、データセット済フラグを立てる。
        /// </summary>
        /// <param name="data">FormCtrlData</param>
        /// <param name="targetData"></param>
        /// <returns>入力されたデータの整合性チェック結果</returns>
        public async Task<FormCtrlSetup.AsyncData> CheckInputData(FormCtrlData data, FormCtrlSetup.TargetData targetData)
        {
            // The result wraps data from the start, so a null data, or a lookup that finds no
            // composed point, returns this object with whatever Result AsyncData holds by default
            // and shows no warning.
            var result = new FormCtrlSetup.AsyncData(data);
            if (data != null)
            {
                // With no target point chosen, the check stops here with Result false, and nothing
                // in data is changed.
                if (targetData == null)
                {
                    //管理対象点が選択されていない場合
                    //警告メッセージを表示
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_SelectSurveyPoint);
                    result.Result = false;
                    return result;
                }
                // 観測座標情報を生成
                var cp = Util.Find(ViewSvyPoint.Item.ComposedPointList, 0);
                // cp is what Util.Find returns for 0 from the observation view's composed-point
                // list; when it is null, nothing is copied and the unchanged result is returned.
                if (cp != null)
                {
                    //入力値(Data)を後の処理のため(FormCtrlDataへ格納)

                    //観測点
                    data.ComposedPoint.SetComposedPoint(cp);

                    // The observation point is stored in data before this await, so it stays there
                    // even when the check fails; the check runs against the target's
                    // composed-point list and replaces result, so its Result decides success.
                    result = await FormCtrlSetup.CheckInputDataThickness(data,targetData.ComposedPointList,false);
                    //データセットに成功
                    if (result.Result == true)
                    {
                        // Both the view's flag and the shared FormCtrlData flag are raised, and
                        // the current selections of the target and items views are kept in
                        // ItemType and TargetData.
                        DataSetFlag = true;
                        this.FormCtrlData.DataSetFlag = true;
                        ItemType = ViewCtlTarget.Item;
                        TargetData = ViewCtlItems.Item;
                    }
                    return result;
                }
            }
            return result;

        }
        /// <summary>
        /// ステーション設定がされているかチェック
        /// 設置済みだが、セットアップ中に何らかの原因で観測点の標高以外が解除されている場合は、
        /// 再設定を行わせるため、標高以外の設定がされてるかチェックをする。
        /// </summary>
        /// <returns>ステーション設定がされているかどうか</returns>
        public async Task<bool> CheckStationSetup()
        {
            // The static overload takes the station explicitly; this one supplies
            // DataCenter.CurrentStation.
            return await CheckStationSetupMain(DataCenter.CurrentStation);
        }

        /// <summary>
        /// ステーション設定がされているかチェック
        /// 設置済みだが、セットアップ中に何らかの原因で観測点の標高以外が解除されている場合は、
        /// 再設定を行わせるため、標高以外の設定がされてるかチェックをする。
        /// </summary>
        /// <param name="station">ステーション</param>
        /// <returns>ステーション設定がされているかどうか</returns>
        internal static async Task<bool> CheckStationSetupMain(Station station)
        {
            //GNSSの場合は設定チェックしない
            if (ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                // A GNSS connection skips every station check and passes.
                return true;
            }

            //ステーションは設置しているか
            if (await StationTools.CheckStationSetup(station, true) == false)
            {
                //　局点設定をしていない場合
                return false;
            }
            // Debug parameters are read on each call; any StationCoordType other than Normal skips
            // the two checks below and passes once the station is set up.
            var debugPrmIO = new DebugPrmIO();
            debugPrmIO.Read();
            if (debugPrmIO.StationCoordType == DebugWay.Normal)
            {
                //通常モード										
                if (!station.IsUseControlAndBMPoint)
                {
                    //基準点として利用できない場合
                    await MesBox.ShowWarningAsync(Properties.Resources.SurveyFormCtrlMessage_IsUseExceptCPorBMPoint);
                    return false;
                }
                // A station flagged OverRange fails after the warning is awaited, so the caller
                // gets false and the station has to be set up again.
                if (station.OverRange)
                {
                    //ステーション設定後に角度オフセットが変更された場合
                    //局点設定ミスを防止
                    await MesBox.ShowWarningAsync(Properties.Resources.SurveyFormCtrlMessage_DelataAngle);
                    return false;
                }
                return true;
            }
            return true;
        }
        #endregion
        #region オプションメニュー

        /// <summary>
        /// Each alias takes the value of the entry it names, so StationSetup equals Station, and
        /// PrevXc and NextXc equal Prev and Next; Settings has no alias and OptionMenuDatas never
        /// adds it.
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary> 局点設定 </summary>
            Station,

            /// <summary> 設定 </summary>
            Settings,

            /// <summary> 前断面 </summary>
            Prev,

            /// <summary> 後断面 </summary>
            Next,
            // Names the Android screens use.
            StationSetup = Station,
            PrevXc = Prev,
            NextXc = Next,
        }


        /// <summary>オプションメニュー</summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // A new list is built on each read, in the order previous, next, then station
                // setup.
                var result = new List<SelectItemData>();
                // •前メニュー
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionPrev, OptionMenuItem.Prev, ref result);
                // •後メニュー
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_XSectionNext, OptionMenuItem.Next, ref result);


                // The station-setup entry is left out for GNSS, matching CheckStationSetupMain,
                // which passes GNSS without any check.
                if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref result);
                }

                return result;
            }
        }
        #endregion

    }
    #endregion
}
