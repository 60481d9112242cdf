/*
 * Three views share one StationResectionPointLogicData, and its ResectionArray of backsight
 * observations is the common state. The measure view copies an accepted total-station reading into
 * the logic data's TSRawData. It then either appends that reading as a new array entry or copies
 * it over an existing one, and the resection is recalculated each time. The list view shows a
 * summary of the resection and lets the user delete entries or toggle their Checked state, each
 * followed by a recalculation and a redraw. It also recalculates when the stored 2D/3D setting has
 * changed. The detail view reruns the calculation and lists one entry's raw observation, adding
 * residuals only when the calculation succeeds.
 */
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>観測結果詳細表示機能</summary>
    /// <remarks>計算に成功した場合のみ【HD残差】【VD残差】【HA残差】を表示する</remarks>
    public class StationResectionPointDetailView : BaseDetailView
    {
        /// <summary>プライベートコンストラクタ</summary>
        StationResectionPointDetailView() { }

        /// <summary>観測結果詳細表示機能</summary>
        /// <param name="resectionPointData">後方交会法データ</param>
        public StationResectionPointDetailView(StationResectionPointLogicData resectionPointData)
            : base(resectionPointData.DataCenter, resectionPointData)
        {
            // Creates an empty view list and picks the settings layout; GetData later fills or
            // replaces that list.
            Intialize();
        }

        void Intialize()
        {
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
        }

        /// <summary>Viewリストの取得</summary>
        /// <param name="data">ロジックデータ</param>
        /// <param name="index">後方交会法データリストのindex</param>
        /// <param name="viewList">表示上のデータの結果</param>
        protected override bool GetData(BaseLogicData data, int index, ref System.Collections.Generic.List<BaseViewObject> viewList)
        {
            // Any other logic data type, or an index that finds no entry, makes GetData return
            // false without touching viewList.
            var resectionData = data as StationResectionPointLogicData;
            if (resectionData != null)
            {
                //アウトレンジ時は、範囲外のデータで計算できないので処理しない。
                if (Util.Find<ResectionArray>(resectionData.ResectionArray, index) != null)
                {
                    // A null list is replaced here, so the caller always receives a usable list
                    // when true is returned.
                    if (viewList == null)
                    {
                        viewList = new System.Collections.Generic.List<BaseViewObject>();
                    }

                    // The whole array is recalculated before display, so residuals reflect the
                    // current Checked states and settings; only the success flag is kept.
                    bool ret = Calc(resectionData);

                    var dataArray = Util.Find<ResectionArray>(resectionData.ResectionArray, index);
                    if (dataArray != null)
                    {
                        AddListResectionDateil(dataArray, ret, ref viewList);
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>後方交会解析計算</summary>
        /// <param name="data">後方交会データ</param>
        static bool Calc(StationResectionPointLogicData data)
        {
            if (data != null)
            {
                var result = new ObveDex.Mobile.Common.Calculation.ResectionResult();
                var coordInst = new SurveyCoordinate();
                bool isMisclosureCheck = false;

                // The result and instrument coordinate are filled into locals that are then
                // dropped, so this method reports only whether CalcModule succeeded, using the HA
                // limits from Prm and the data's dimension.
                return StationResectionTools.CalcModule(false, data.ResectionArray, 0, data.Prm.HAMin, data.Prm.HAMax, data.Dimention, ref result, ref coordInst, ref isMisclosureCheck);
            }
            return false;
        }

        /// <summary>
        /// 画面表示用のリストを追加する
        /// </summary>
        /// <remarks>
        /// 以下情報を追加します
        /// 1．点名 
        /// 2.座標
        /// 3.標高 
        /// 4.垂直角
        /// 5.水平角
        /// 6.斜距離 
        /// 7.ターゲット高
        /// 8.HD残差
        /// 9.VD残差
        /// 10.HA残差
        /// 
        /// (interface)
        /// pt:後方交会計算済みの測定点
        /// ret:計算結果
        /// </remarks>
        static bool AddListResectionDateil(ResectionArray pt, bool ret, ref System.Collections.Generic.List<BaseViewObject> list)
        {
            if (pt != null)
            {
                // The list is cleared first, so repeated calls for the same or another entry
                // replace the rows instead of appending to them.
                list.Clear();

                var crd = new CoordinateResources();
                ListTool.AddList(Properties.Resources.CommonDetail_PointName, pt.Coord.PointName, ref list);

                // A point with a height gets the 3D coordinate rows; one whose Z is DataEmpty gets
                // the 2D rows only.
                if (pt.Coord.Coordinate.Z != Distance.DataEmpty)
                {
                    ListTool.AddListVertical3D(pt.Coord, crd, ref list);
                }
                else
                {
                    ListTool.AddListVertical2D(pt.Coord, crd, ref list);
                }

                ListTool.AddList(Properties.Resources.CommonAngle_VA, AppResources.ToStringVA(pt.TSRawData.VerticalAngle), ref list);
                ListTool.AddList(Properties.Resources.CommonAngle_HA, AppResources.ToString(pt.TSRawData.HorizontalAngle), ref list);
                ListTool.AddList(Properties.Resources.CommonDistance_SD, AppResources.ToString(pt.TSRawData.SlopeDistance), ref list);
                ListTool.AddList(Properties.Resources.CommonHeight_Target, AppResources.ToString(pt.TSRawData.TargetHeight), ref list);

                // Residual rows are added only when the calculation succeeded, in the order HA,
                // HD, VD; on failure the list ends after target height.
                if (ret)
                {
                    ListTool.AddList(Properties.Resources.StationDetail_ErrorHA, AppResources.ToString(pt.ResectionResidual.haGap), ref list);
                    ListTool.AddList(Properties.Resources.StationDetail_ErrorHD, AppResources.ToString(pt.ResectionResidual.hdGap), ref list);
                    ListTool.AddList(Properties.Resources.StationDetail_ErrorVD, AppResources.ToString(pt.ResectionResidual.vdgap), ref list);
                }

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 後方交会法観測View
    /// </summary>
    public class StationResectionPointMeasureView : BaseStationSetupMeasureView
    {
        /// <summary>
        /// 後方交会法観測Viewのコンストラクタ
        /// </summary>
        /// <param name="dataCenter">dataCenterインスタンス</param>
        /// <param name="tsControl">観測機器</param>
        /// <param name="targetSet">ターゲットの種類</param>
        /// <param name="resectionPointData">器械点</param>
        public StationResectionPointMeasureView(DataCenter dataCenter, Communications.TSControl tsControl,
             TargetSetData targetSet, StationResectionPointLogicData resectionPointData)
            : base(dataCenter, tsControl, targetSet)
        {
            ResectionPointData = resectionPointData;

            ViewTitle = Properties.Resources.StationSubMenu_Resection;
            // The prompt names the point being observed, taken from CoordResection, so that
            // coordinate must be set before this view is built.
            TitleMessage.TextMain = BaseMeasure.MeasureMessage(resectionPointData.CoordResection.PointName);
        }

        /// <summary>後方交会法データ</summary>
        StationResectionPointLogicData ResectionPointData { get; set; }

        /// <summary>2D/3D</summary>
        /// <remarks>
        /// ターゲット高用の獲得関数
        /// ResectionPointDataの獲得
        /// </remarks>
        public override Dimention Dimention
        { get { return ResectionPointData.Dimention; } }

        /// <summary>測定データ取得</summary>
        /// <remarks>正位で観測された測定データを後方交会データに複写する</remarks>
        public bool DoWork()
        {
            if (ResectionPointData != null && TSRawDataMeasured != null)
            {
                // A vertical angle above π radians is rejected with a warning, so only readings
                // with VA up to π reach the logic data.
                if ((double)TSRawDataMeasured.VerticalAngle > System.Math.PI)
                {
                    MesBox.ShowWarning(Properties.Resources.StationMessage_MeasureFace1);
                    return false;
                }

                // The reading is copied into the shared TSRawData, which Add and Edit read
                // afterwards, so DoWork must succeed before either of them is called.
                ResectionPointData.TSRawData.Copy(TSRawDataMeasured);
                Sound.Play(Sound.CommonSound.SKY_Stt);

                return true;
            }
            return false;
        }

        /// <summary>後方交会法データに新規データを登録します</summary>
        /// <remarks>後方交会法に使用する後視点データ設定の追加の為の手続き関数</remarks>
        /// <returns>成功:trueを返す</returns>
        public bool Add()
        {
            var data = ResectionPointData.TSRawData;
            if (data != null)
            {
                var list = ResectionPointData.ResectionArray;
                // AddData pairs the stored reading with CoordResection and appends it to the array
                // passed by reference; the recalculation runs with its flag set to true.
                StationResectionTools.AddData(data, ResectionPointData.CoordResection, ref list);
                StationResectionTools.CalcResection(ResectionPointData, true);
                return true;
            }
            return false;
        }

        /// <summary>後方交会法データの登録を修正します</summary>
        /// <param name="index">後方交会法データリストのindex</param>
        /// <returns>成功:trueを返す</returns>
        /// <remarks>後方交会法に使用する後視点データ設定の編集の手続き関数</remarks>
        public bool Edit(int index)
        {
            if (ResectionPointData.TSRawData != null)
            {
                // An index that finds no entry makes Edit return false and leaves the array and
                // the last calculation unchanged.
                var data = Util.Find<ResectionArray>(ResectionPointData.ResectionArray, index);

                if (data != null)
                {
                    // The new reading is copied into the existing entry's TSRawData in place, so
                    // the entry keeps its coordinate and Checked state.
                    data.TSRawData.Copy(ResectionPointData.TSRawData);
                    StationResectionTools.CalcResection(ResectionPointData, true);

                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// 器械点選択View
    /// </summary>
    public class BaseStationResectionPointView : BaseCoordSelectMapView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">器械点セットアップメニュー(後方交会法)ロジックの入出力データ</param>
        internal BaseStationResectionPointView(StationResectionPointLogicData data)
            : base(data.DataCenter)
        {
            // Initialize must run before ReinitializeListView, because it creates ViewListTop,
            // which the redraw clears and fills.
            Initialize();

            ResectionPointData = data;

            ReinitializeListView();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        void Initialize()
        {
            ViewListTop = new System.Collections.Generic.List<BaseViewObject>();
            ViewListTopBackColor = System.Drawing.Color.Empty;
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            
            ViewTitle = Properties.Resources.StationSubMenu_Resection;
            LayoutType = Common.LayoutType.Normal;
        }

        /// <summary>
        /// 器械点セットアップメニュー(後方交会法)ロジックの入出力データ
        /// </summary>
        protected StationResectionPointLogicData ResectionPointData { get; set; }

        /// <summary>
        /// オプションメニュー設定
        /// </summary>
        public override System.Collections.Generic.List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // Only the Settings item is offered; the Detail and Help values of OptionMenuItem
                // are not added here.
                var list = new System.Collections.Generic.List<SelectItemData>();

                SelectItemData.AddMenuItem(
                    ObveDex.Mobile.App.Properties.Resources.CommonCaption_Settings,
                    OptionMenuItem.Settings, ref list);

                return list;
            }
        }

        /// <summary>
        /// オプションメニュー選択
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>設定</summary>
            Settings,
            /// <summary>詳細</summary>
            Detail,
            /// <summary>
            /// Help takes the value 2, and ChangeCoordinateInfo shares the value 0 with Settings,
            /// so a handler cannot tell those two apart.
            /// </summary>
            Help,
            ChangeCoordinateInfo = Settings,
        }

        /// <summary>
        /// ポップアップメニュー設定
        /// </summary>
        public override System.Collections.Generic.List<SelectItemData> PopupMenu
        {
            get
            {
                // Items appear in the order Detail, Delete, ReMeasure, which differs from the
                // numeric order of PopupMenuItem.
                var list = new System.Collections.Generic.List<SelectItemData>();

                SelectItemData.AddMenuItem(
                    ObveDex.Mobile.App.Properties.Resources.CommonMenuItem_Detail,
                    PopupMenuItem.Detail, ref list);

                SelectItemData.AddMenuItem(
                    ObveDex.Mobile.App.Properties.Resources.CommonMenuItem_Delete,
                    PopupMenuItem.Delete, ref list);

                SelectItemData.AddMenuItem(
                    ObveDex.Mobile.App.Properties.Resources.CommonTitle_ReMeasure,
                    PopupMenuItem.ReMeasure, ref list);

                return list;
            }
        }

        /// <summary>
        /// ポップアップメニュー
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>削除</summary>
            Delete,
            /// <summary>再観測</summary>
            ReMeasure,
            /// <summary>詳細</summary>
            Detail,
            /// <summary>
            /// Details equals Detail (2) and Measure equals ReMeasure (1), so each pair selects the
            /// same item.
            /// </summary>
            Details = Detail,
            Measure = ReMeasure,
        }

        /// <summary>
        /// 選択したアイテムの削除を行う
        /// </summary>
        /// <param name="data">アイテム情報</param>
        public async Task<bool> Delete(ViewObject data)
        {
            if (data != null && ResectionPointData != null)
            {
                var dataCenter = ResectionPointData;
                var resectionItem = data.SelectItemData.Data as ResectionArray;
                var ret = (resectionItem != null);

                if (ret)
                {
                    // Deletion goes ahead only after the user confirms a question that names the
                    // entry's point; a non-resection item skips the question and returns false.
                    ret = await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, resectionItem.Coord.PointName));
                }

                if (ret)
                {
                    // After a removal, the resection is recalculated with its flag set to false
                    // and the summary is redrawn; the redraw's result becomes the return value.
                    if (DeleteMain(data,ref dataCenter)) 
                    {
                        StationResectionTools.CalcResection(ResectionPointData, false);

                        return ReinitializeListView();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 選択したアイテムの削除を行う
        /// </summary>
        /// <param name="item">アイテム情報</param>
        /// <param name="data">後方交会法データ</param>
        private static bool DeleteMain(ViewObject item, ref StationResectionPointLogicData data)
        {
            if (data != null && data.ResectionArray != null && item != null)
            {
                //削除対象の継続条件
                var resectionItem = item.SelectItemData.Data as ResectionArray;
                // The entry is matched by Coord.CoordID, not by reference, and FindIndex returns
                // the first match, so with duplicate IDs only the earliest entry is removed.
                if (resectionItem != null)
                {
                    //削除対象検索と削除実行
                    int index = data.ResectionArray.FindIndex(input => input.Coord.CoordID == resectionItem.Coord.CoordID);
                    // FindIndex gives -1 when nothing matches, and this range check turns that
                    // into a false return.
                    if (0 <= index && index < data.ResectionArray.Count)
                    {
                        data.ResectionArray.RemoveAt(index);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 選択したアイテムの番号を逆引き
        /// </summary>
        /// <param name="item">アイテム情報</param>
        public int GetDataIndex(ViewObject item)
        {
            if (item != null && ResectionPointData != null)
            {
                var resectionItem = item.SelectItemData.Data as ResectionArray;
                if (resectionItem != null)
                {
                    // The entry is matched by reference, so an equal-looking copy of an entry
                    // gives -1, as do a null item or non-resection data.
                    return ResectionPointData.ResectionArray.FindIndex(input => (object)input == (object)resectionItem);
                }
            }

            return -1;
        }

        /// <summary>
        /// 選択したアイテムの表示チェックボックスを切り替える
        /// </summary>
        /// <param name="item">アイテム情報</param>
        public bool ChangeCheckedState(ViewObject item)
        {
            if (item != null && ResectionPointData != null)
            {
                var resectionItem = item.SelectItemData.Data as ResectionArray;
                if (resectionItem != null)
                {
                    // The flag is flipped on the selected entry and written to the same entry
                    // found in the array, then recalculated and redrawn, so the summary shows the
                    // new selection.
                    resectionItem.Checked = !resectionItem.Checked;
                    ResectionPointData.ResectionArray.Find(input => (object)input == (object)resectionItem).Checked = resectionItem.Checked;
                    StationResectionTools.CalcResection(ResectionPointData, false);

                    ReinitializeListView();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 画面表示の再描画
        /// </summary>
        public virtual bool ReinitializeListView()
        {
            var data = ResectionPointData;
            // The stored dimension setting is applied first, so the summary built below already
            // reflects any switch between 2D and 3D.
            ChangeDimention(ref data);

            ViewListTop.Clear();
            var list = ViewListTop;
            var crd = new CoordinateResources();
            // Summary rows are rebuilt from scratch into ViewListTop and then shrunk to small
            // controls; this method always returns true.
            StationResectionPointResultsView.AddListdata(ResectionPointData, crd, ref list);

            foreach (var item in list)
            {
                item.ViewControlSize = ViewControlSize.Small;
            }

            return true;
        }

        /// <summary>
        /// 計算方式が変更されていれば再計算する
        /// </summary>
        private static bool ChangeDimention(ref StationResectionPointLogicData data)
        {
            if (data != null)
            {
                // The setup parameters are read from storage on every call, and a recalculation
                // runs only when their dimension differs from the logic data's.
                var prmIO = new StationSetupPrmIO();
                prmIO.Read();

                if (prmIO.Dimention != data.Dimention)
                {
                    data.Dimention = prmIO.Dimention;
                    StationResectionTools.CalcResection(data, false);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 計算出来るなら True
        /// </summary>
        /// <remarks>
        /// 後視点が揃ったか
        /// </remarks>
        public bool IsCalc
        {
            get
            {
                // A null logic data makes this false.
                var result = ResectionPointData;

                //ResectionPointDataのなかで2D/3Dの最小値を元に1つでもNGがあるときは、FALSEを返す。
                return (result != null && StationResectionTools.IsCalcMain(result.ResectionArray));
            }
        }

        /// <summary>調整計算処理『OKボタン押下時』</summary>
        public bool DoWork()
        {
            StationResectionPointLogicData data = ResectionPointData;
            bool limitCheck = true;

            // Unlike delete, toggle or a dimension change, the OK path recalculates with the limit
            // check enabled and returns whether that calculation succeeded.
            return StationResectionTools.CalcResection(data, limitCheck);
        }

        /// <summary>誤閉合差を計算</summary>
        /// <param name="station">後方交会テーブルインスタンス</param>
        /// <param name="pt">測定データ配列</param>
        /// <returns>誤閉合差（m）</returns>
        protected static Distance CalcErrorLength(Station station, ResectionArray pt)
        {
            // dist is the horizontal distance to the target from the station, and the residuals
            // come from the entry's last resection result.
            var dist = station.GetTargetHorizontalDistance(pt.TSRawData);

            var hdGap = pt.ResectionResidual.hdGap;
            var haGap = pt.ResectionResidual.haGap;
            haGap = haGap.Normalization();

            // The observed point lies at dist along the sight line, and the adjusted point lies at
            // dist − hdGap turned by haGap. tdist and l are the across and along parts of the gap
            // between these two points.
            var tdist = (dist - hdGap) * (Distance)System.Math.Sin((double)haGap);
            var l = dist - (dist - hdGap) * (Distance)System.Math.Cos((double)haGap);
            // The distance between the two points: with dist 10 and hdGap 1, haGap 0 gives l = 1
            // and tdist = 0, so er = 1; with both residuals zero, er is 0.
            var er = (Distance)System.Math.Sqrt((double)(l * l + tdist * tdist));

            return er;
        }
    }
}
