/*
 * Builds the filter page that limits which survey points are listed: point-name and code fields, a
 * help line, and an optional search circle made of a reference point and a radius, switched on by
 * a checkbox. OnInitialzeView loads the stored filter through SortItemData and the DataCenter.
 * WriteParameter copies the controls back, optionally validates the circle, writes each field's
 * input history and then persists the filter. The static DoWork re-reads the stored filter and
 * asks the DataCenter to apply it to map visibility, and the order page reuses it. Popup-menu
 * handlers fill the reference point from the instrument station or the controller's location.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.App.CoordSelectModule;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 測量点並び替えViewクラス
    /// </summary>
    public class CoordSelectSortTypeView : BaseReferencePositionView
    {
        /// <summary>
        /// Private, so instances must be built with a DataCenter.
        /// </summary>
        private CoordSelectSortTypeView()
        {
        }

        public CoordSelectSortTypeView(DataCenter dataCenter)
        {
            // dataCenter is passed as an argument because the DataCenter property is only assigned
            // after Initialize returns.
            Initialize(dataCenter);
            DataCenter = dataCenter;
        }

        private void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;

            ViewPointName = new ViewString();
            ViewPointName.AcceptEmpty = true;
            ViewPointName.TextMain = Mobile.App.Properties.Resources.CommonDetail_PointName;// "測量点名";
            // Each field gets its own history key under CoordSort. WriteParameter later saves the
            // entered values there through WriteStack.
            ViewPointName.StackPath = StackTool.GetStackPath(dataCenter, @"CoordSort\SearchPointName");
            ViewList.Add(ViewPointName);

            ViewCode = new ViewString();
            ViewCode.AcceptEmpty = true;
            ViewCode.TextMain = Mobile.App.Properties.Resources.CommonDetail_Attribute;// "コード";
            ViewCode.StackPath = StackTool.GetStackPath(dataCenter, @"CoordSort\SearchCode");
            ViewList.Add(ViewCode);

            ViewDetail viewDetail;
            // Unlabelled small row that sits between the code field and the help message.
            viewDetail = new ViewDetail();
            viewDetail.TextMain = string.Empty;
            viewDetail.ViewControlSize = ViewControlSize.Small;
            ViewList.Add(viewDetail);

            ViewHelpMessage = new ViewTitle();
            ViewHelpMessage.TextMain = Resources.DataOperationSortType_HelpMessage; // "並び替え条件が該当するポイントのみ一覧に表示されます";
            ViewHelpMessage.ViewControlSize = ViewControlSize.Small;
            ViewHelpMessage.BackColor = System.Drawing.Color.LightGray;
            ViewList.Add(ViewHelpMessage);

            viewDetail = new ViewDetail();
            viewDetail.TextMain = string.Empty;
            viewDetail.ViewControlSize = ViewControlSize.Small;

            ViewUseSeachRange = new ViewBool();
            ViewUseSeachRange.TextMain = Mobile.App.Properties.Resources.DataOperationSortType_SearchRange;// "検索円で絞込む";
            // The handler enables or disables the reference point and radius controls to match
            // this checkbox.
            ViewUseSeachRange.SelectedChanged += ViewUseSearchRange_SelectedChange;
            ViewList.Add(ViewUseSeachRange);

            // <単体モジュール>ポイント座標 範囲
            ViewRefPoint = new ViewSurveyCoordinate(dataCenter);
            ViewRefPoint.TextMain = Mobile.App.Properties.Resources.CommonCoordType_CP;// "基準点";
            ViewRefPoint.StackPath = StackTool.GetStackPath(dataCenter, @"CoordSort\SearchRefPoint");
            ViewRefPoint.SearchPointType = CoordSelectModule.Type.NoSearch;
            ViewList.Add(ViewRefPoint);

            ViewSearchRange = new ViewDistance();
            ViewSearchRange.TextMain = Mobile.App.Properties.Resources.DataOperationSortType_SearchRange;
            // The radius control gets a lower bound of 1.
            ViewSearchRange.Min = 1D;
            ViewSearchRange.StackPath = StackTool.GetStackPath(dataCenter, @"CoordSort\SearchRange");
            ViewList.Add(ViewSearchRange);
        }

        /// <summary>
        /// 「検索円で絞込む」選択時、基準点座標・検索半径の表示可能／不可を制御
        /// （ViewUseSeachRange.SelectedChanged対応するEventHandler関数）
        /// </summary>
        private void ViewUseSearchRange_SelectedChange(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a ViewBool is ignored.
                ViewBool thisView = sender as ViewBool;
                if (thisView != null)
                {
                    bool flag = thisView.Item;
                    ViewRefPoint.Enabled = flag;   // ← ここで制御
                    ViewSearchRange.Enabled = flag;   // ← ここで制御

                    // Only when the box is turned on does it reload the stored reference point and
                    // radius, so values left in the controls are replaced by the stored ones.
                    // Turning it off only disables the controls.
                    if (flag)
                    {
                        SortItemData sortItem;
                        sortItem = new SortItemData();
                        sortItem.ReadSortType(DataCenter);
                        ViewRefPoint.Item = sortItem.SearchRefCoord;
                        ViewSearchRange.Item = sortItem.SearchRange;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 並び替え条件
        /// </summary>
        private SortItemData SortItem
        {
            // Created in OnInitialzeView. WriteParameter and both SetViewRefPoint methods
            // dereference it, so they need that call first.
            get;
            set;
        }

        private DataCenter DataCenter
        {
            get;
            set;
        }

        /// <summary>
        /// 測量点名
        /// </summary>
        public ViewString ViewPointName
        {
            get;
            private set;
        }

        /// <summary>
        /// 属性コード
        /// </summary>
        public ViewString ViewCode
        {
            get;
            private set;
        }

        /// <summary>
        /// ヘルプメッセージ表示
        /// </summary>
        public ViewTitle ViewHelpMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// 設定：検索範囲
        /// </summary>
        public ViewBool ViewUseSeachRange
        {
            get;
            private set;
        }

        /// <summary>
        /// 基準点
        /// </summary>
        public ViewSurveyCoordinate ViewRefPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// 検索半径
        /// </summary>
        public ViewDistance ViewSearchRange
        {
            get;
            private set;
        }

        /// <summary>
        /// 座標種類
        /// </summary>
        public CoordSelectModule.Type SearchPointType
        {
            get;
            set;
        }

        /// <summary>
        /// タブ名
        /// </summary>
        public static string TabName
        {
            get
            {
                return Mobile.App.Properties.Resources.DataOperationSortTab_Type; // "種類";
            }
        }

        /// <summary>
        ///『座標』Tab ツールボタン一覧を返す
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> popupItem;
                bool usable_RefPoint = false;
                // The base helper builds the menu entries for the reference point control. One
                // extra entry is then appended depending on whether the connected instrument is
                // GNSS.
                popupItem = GetPopupMenu(ViewRefPoint, ref usable_RefPoint);
                if (!ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    SelectItemData.AddMenuItem(Mobile.App.Properties.Resources.StationDetail_CoordInstrument, PopupMenuItem.InstrumentCoord, ref popupItem); // "器械点座標"
                }
                else
                {
                    SelectItemData.AddMenuItem(Mobile.App.Properties.Resources.DataOperationSortType_CurrentPosition, PopupMenuItem.CurrentPosition, ref popupItem); // "現在位置"
                }
                return popupItem;
            }
            set
            {
                // The getter ignores the stored value and rebuilds the list on each read.
                base.PopupMenu = value;
            }
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            SortItem = new SortItemData();
            SortItem.ReadSortType(DataCenter);
            ViewPointName.Item = SortItem.PointName;
            ViewCode.Item = SortItem.Code;
            // The reference point and radius are loaded only when the circle filter was stored as
            // on. The checkbox is set last, after those fields.
            if (SortItem.UseSearchRange)
            {
                ViewRefPoint.Item = SortItem.SearchRefCoord;
                ViewSearchRange.Item = SortItem.SearchRange;
            }
            ViewUseSeachRange.Item = SortItem.UseSearchRange;
        }

        /// <summary>
        /// 当該データ表示反転
        /// </summary>
        public bool DoWork()
        {
            return DoWork(DataCenter);
        }

        /// <summary>
        /// 操作画面にて入力されたパラメータをデータ（ストレージ）に書き込みを行う。
        /// </summary>
        /// <param name="flag"></param>
        public bool WriteParameter(bool flag)
        {
            // All fields are copied into SortItem before validation, so a false return leaves
            // SortItem changed but nothing is written to stack or storage.
            SortItem.SearchRange = ViewSearchRange.Item;

            SortItem.PointName = ViewPointName.Item;
            SortItem.Code = ViewCode.Item;

            SortItem.UseSearchRange = ViewUseSeachRange.Item;
            // The chained assignment stores the coordinate in SortItem and keeps a local for the
            // checks below.
            SurveyCoordinate item = SortItem.SearchRefCoord = ViewRefPoint.Item;
            // The checks run only when the caller asks for validation and the circle is on. In
            // order they need a non-empty reference point, a 2D coordinate on it and a radius
            // value, and each failure warns and returns false.
            if (flag && SortItem.UseSearchRange)
            {
                if (item == null || item.IsEmpty())
                {
                    MesBox.ShowWarning(Mobile.App.Properties.Resources.CommonMessage_SelectData);
                    return false;
                }
                if (!item.IsExist2D())
                {
                    MesBox.ShowWarning(Mobile.App.Properties.Resources.CommonMessage_NotCoordData); // "座標データではありません"
                    return false;
                }
                if (!SortItem.SearchRange.HasValue)
                {
                    MesBox.ShowWarning(Mobile.App.Properties.Resources.CommonMessage_SelectData);
                    return false;
                }
            }
            // Input history is saved before the filter itself is persisted.
            ViewPointName.WriteStack();
            ViewCode.WriteStack();
            ViewRefPoint.WriteStack();
            ViewSearchRange.WriteStack();

            SortItem.WriteSortType(DataCenter);
            return true;
        }

        /// <summary>
        /// データ取得
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// 当該データ表示反転（内部処理）
        /// </summary>
        internal static bool DoWork(DataCenter dataCenter)
        {
            // A fresh SortItemData is read from storage on each call, so only persisted settings
            // are applied. The result is whatever SetVisibleMapEntitiy returns.
            SortItemData sortItem;
            sortItem = new SortItemData();
            sortItem.ReadSortType(dataCenter);
            return dataCenter.SetVisibleMapEntitiy(sortItem);
        }

        /// <summary>
        ///「基準点」へ『器械点座標』を設定する。
        /// </summary>
        public void SetViewRefPoint_InstrumentCoord()
        {
            // Station setup has to be done first. Otherwise the user gets a warning and the
            // reference point is left as it was.
            if (DataCenter.CurrentStation.SetupDone)
            {
                SortItem.UseInstrumentCoord = true;
                SurveyCoordinate item;
                // The instrument coordinate is copied into a new SurveyCoordinate, which is then
                // given the instrument-coordinate name for display.
                item = new SurveyCoordinate(DataCenter.CurrentStation.InstrumentCoordinate);
                item.PointName = Mobile.App.Properties.Resources.StationDetail_CoordInstrument; // "器械点座標"
                ViewRefPoint.SetData(item);
            }
            else
            {
                MesBox.ShowWarning(Mobile.App.Properties.Resources.StationMessage_NotStationSetup);
            }
        }

        /// <summary>
        /// 「基準点」へ『現在位置』を設定する。
        /// </summary>
        public void SetViewRefPoint_CurrentPosition()
        {
            Coordinate coord;
            coord = new Coordinate();
            // GetControllerLocation fills coord by reference. When it returns false the user is
            // warned and nothing changes.
            if (Communications.TSControl.GetControllerLocation(ref coord))
            {
                TransCoordData transCoord;
                transCoord = DataCenter.TransCoordData;
                if (null != transCoord)
                {
                    // The Helmert conversion is applied only when a transform exists, is enabled
                    // and has finished setup. N and E come from locations[0] and locations[1], and
                    // Z is kept from the raw reading.
                    if (transCoord.Enable && transCoord.IsSettingDone)
                    {
                        double[] locations;
                        locations = TransCoord.GetInstance().CalcCoordHelmert(coord.N, coord.E, coord.Z);
                        coord = new Coordinate(locations[0], locations[1], coord.Z);
                    }
                }
                // The flag marks that the reference point came from the current position.
                SortItem.UseCurrentPosition = true;
                SurveyCoordinate item;
                item = new SurveyCoordinate(coord);
                item.PointName = Mobile.App.Properties.Resources.DataOperationSortType_CurrentPosition; // "現在位置"
                ViewRefPoint.SetData(item);

                // The possibly transformed position is also stored as the DataCenter's GNSS
                // current position.
                DataCenter.GNSSCurrentPosition.Coordinate = coord;
            }
            else
            {
                MesBox.ShowWarning(Mobile.App.Properties.Resources.CommonMessage_CalculationFailed); // "計算ができませんでした"
            }
        }

        /// <summary>
        /// ポップアップ項目名
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// 器械点座標
            /// </summary>
            InstrumentCoord,
            /// <summary>
            /// 現在位置
            /// </summary>
            CurrentPosition,
        }

    }
}
