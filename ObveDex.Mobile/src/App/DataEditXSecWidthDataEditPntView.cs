/*
 * Shows one measured point of a cross-section width survey for editing and saves the changes.
 * OnInitialzeView fills the header and calls SetViewData. SetViewData hides every input and then
 * shows only the rows for the point's kind: benchmark, backsight or foresight. DoWork reads the
 * same inputs back and writes them through XMeasureControl and XSecWidthEditParts, choosing the
 * backsight or foresight path from the point's BackSight flag. The caller must set XMeasurePnt
 * before the view is initialized and before DoWork, because both read it.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using static ObveDex.Mobile.App.BaseSurveyXSectionWidthPointTypeView;

namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthDataEditPntView : BaseView
    {
        /// <summary>
        /// DataCenter handed to every XMeasureControl and XSecWidthEditParts this view creates.
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// Edit context: its XMeasurePnts is the cross-section whose center heights are recomputed
        /// after backsight and benchmark saves, and it also formats the point name shown in the
        /// header.
        /// </summary>
        private XSecWidthEditData XSecEditData { get; set; }

        public DataEditXSecWidthDataEditPntView(DataCenter dataCenter, XSecWidthEditData xSecEditData)
        {
            this.DataCenter = dataCenter;
            this.XSecEditData = xSecEditData;

            // Initialize only builds the rows; their values are filled later by OnInitialzeView
            // once XMeasurePnt is known.
            Initialize();
        }

        private void Initialize()
        {
            // ViewList holds the editable rows and ViewListTop the two read-only header rows;
            // SetAllItemInvisible hides every ViewList row so each layout can show only its own.
            this.ViewList = new List<BaseViewObject>();

            this.ViewTitle = Properties.Resources.DataEditBasicMsr_DataEdit;

            this.LayoutType = LayoutType.Normal;

            // AxisName
            this.ViewListTop = new List<BaseViewObject>();

            this.ViewXSectionName = new ViewDetail();
            this.ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;

            this.ViewListTop.Add(this.ViewXSectionName);

            this.ViewPointName = new ViewDetail();
            this.ViewPointName.TextMain = Properties.Resources.CommonDetail_PointName;

            this.ViewListTop.Add(this.ViewPointName);


            // Target height, instrument height and stake height all share the range -9.99 to
            // 99.99.
            this.ViewHeightTarget = new ViewDistance();
            this.ViewHeightTarget.TextMain = Properties.Resources.TargetSet_HT;
            this.ViewHeightTarget.Min = -9.99;
            this.ViewHeightTarget.Max = 99.99;

            this.ViewList.Add(this.ViewHeightTarget);


            this.ViewHeightInstrument = new ViewDistance();
            this.ViewHeightInstrument.TextMain = Properties.Resources.StationDetail_HeightInstrument;
            this.ViewHeightInstrument.Min = -9.99;
            this.ViewHeightInstrument.Max = 99.99;

            this.ViewList.Add(this.ViewHeightInstrument);

            // Stake height gets no label here because SetStakeHeight sets it per point kind;
            // AcceptEmpty lets the row hold the Distance.DataEmpty value the benchmark layout
            // passes.
            this.ViewStakeHeight = new ViewDistance();
            this.ViewStakeHeight.Min = -9.99;
            this.ViewStakeHeight.Max = 99.99;
            this.ViewStakeHeight.AcceptEmpty = true;

            this.ViewList.Add(this.ViewStakeHeight);


            // ViewBSPoint
            this.ViewBSPoint = new View_PointTypeEdit();

            this.ViewBSPoint.TextMain = Properties.Resources.SurveyXSectionWidth_BSType;

            this.ViewList.Add(this.ViewBSPoint);

            // ViewPointType
            this.ViewPointTypeEdit = new View_PointTypeEdit();

            this.ViewPointTypeEdit.TextMain = Properties.Resources.SurveyXSectionWidth_PointType;

            this.ViewList.Add(this.ViewPointTypeEdit);

            // Direction selector; SetDirection shows it only for points with a First side flag,
            // and only then does UpdateFSPoint read it.
            this.ViewDirection = new View_Direction();

            this.ViewDirection.TextMain = Properties.Resources.SurveyXSectionWidth_Direction;

            this.ViewList.Add(this.ViewDirection);
        }

        //-------------------------------
        // Views
        //-------------------------------
        public ViewDetail ViewXSectionName { get; private set; }

        public ViewDetail ViewPointName { get; private set; }

        public ViewDistance ViewStakeHeight { get; private set; }

        public View_PointTypeEdit ViewBSPoint { get; private set; }

        public View_PointTypeEdit ViewPointTypeEdit { get; private set; }

        public View_Direction ViewDirection { get; private set; }

        public ViewDistance ViewHeightTarget { get; private set; }

        public ViewDistance ViewHeightInstrument { get; private set; }

        /// <summary>
        /// Point being edited, set by the caller; OnInitialzeView, SetViewData and DoWork all read
        /// it.
        /// </summary>
        public XMeasurePnt XMeasurePnt { get; set; }



        /// <summary>
        /// Select-type row whose entries carry an XSecEditPointType as data and a localized label
        /// as text.
        /// </summary>
        public class View_PointTypeEdit : ViewObject
        {
            public View_PointTypeEdit()
            {
                this.ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// The getter returns the selected entry's data as an XSecEditPointType, or
            /// (XSecEditPointType)-1 when nothing is selected or the data has another type. -1 is
            /// not a member of the enum, so it never equals a named value. The setter stores the
            /// value together with its label from the static ToString.
            /// </summary>
            public XSecEditPointType Item
            {
                get
                {
                    if (this.SelectItemData?.Data is XSecEditPointType)
                    {
                        return (XSecEditPointType)this.SelectItemData.Data;
                    }
                    else
                    {
                        return (XSecEditPointType)(-1);
                    }
                }

                set
                {
                    this.SetData(value, ToString(value));
                }
            }

            /// <summary>
            /// Entries added through the stack list take the label from the static ToString; null
            /// items are skipped, and any non-null item is cast to XSecEditPointType.
            /// </summary>
            protected override void OnStackListAdd<T>(T item)
            {
                object obj = item;

                if (obj != null)
                {
                    XSecEditPointType type = (XSecEditPointType)obj;

                    SelectItemData data = new SelectItemData(obj, ToString(type));

                    this.StackList.Add(data);
                }
            }

            /// <summary>
            /// Returns the text of the current selection, not a type name.
            /// </summary>
            public override string ToString()
            {
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// Maps each of the seven point types to its resource label; anything else, such as the
            /// -1 from Item, maps to an empty string. AddSelectItem does not use this fixed
            /// TurningPoint label, because it gives turning points their own name.
            /// </summary>
            private static string ToString(XSecEditPointType type)
            {
                switch (type)
                {
                    case XSecEditPointType.Regular:

                        return Properties.Resources.SurveyXSectionWidth_PointTypeRegular;

                    case XSecEditPointType.TurningPoint:

                        return Properties.Resources.SurveyXSectionWidth_PointTypeTurningPoint;

                    case XSecEditPointType.Continue:

                        return Properties.Resources.SurveyXSectionWidth_PointTypeContinious;

                    case XSecEditPointType.Center:

                        return Properties.Resources.SurveyXSectionWidth_PointTypeCenter;

                    case XSecEditPointType.BM:

                        return Properties.Resources.SurveyXSectionWidth_PointTypeBenchMark;

                    case XSecEditPointType.PrevPoint:

                        return Properties.Resources.SurveyXSectionWidth_PointTypePrev;

                    case XSecEditPointType.Width:

                        return Properties.Resources.SurveyXSectionWidth_PointTypeWidth;

                    default:
                        return string.Empty;
                }
            }

            /// <summary>
            /// A turning point is labeled with tpName, or with an empty label when tpName is null,
            /// so each turning point can show its own name; every other type takes the fixed label
            /// from ToString.
            /// </summary>
            public void AddSelectItem(XSecEditPointType pointType, string tpName = null)
            {
                SelectItemData item = null;

                if (pointType == XSecEditPointType.TurningPoint)
                {
                    item = new SelectItemData(pointType, tpName != null ? tpName : string.Empty);
                }
                else
                {
                    item = new SelectItemData(pointType, ToString(pointType));
                }

                this.StackList.Add(item);
            }
        }

        /// <summary>
        /// Types shown by the two selectors, numbered 0 to 6 in declaration order; SetBSPointType
        /// translates the point's SurveyType flags into these values.
        /// </summary>
        public enum XSecEditPointType : int
        {
            Regular,
            Continue,
            TurningPoint,
            Center,
            PrevPoint,
            BM,
            Width,
        }

        /// <summary>
        /// Stake length is copied onto the point before the branch, so both save paths store it. A
        /// backsight goes to UpdateBSPoint. A foresight goes to UpdateFSPoint, and a foresight
        /// whose PointType equals SurveyType.BM also has the center heights recomputed. Nothing is
        /// written when XMeasurePnt is null, and any exception is shown through
        /// MesBox.ShowUnexpected instead of reaching the caller.
        /// </summary>
        public void DoWork()
        {
            try
            {
                if (this.XMeasurePnt != null)
                {
                    this.XMeasurePnt.StakeLen = ViewStakeHeight.Item;

                    if (this.XMeasurePnt.BackSight)
                    {
                        this.UpdateBSPoint();
                    }
                    else
                    {
                        this.UpdateFSPoint();

                        // This is an equality test, so only a PointType exactly equal to
                        // SurveyType.BM triggers the extra center-height recomputation.
                        if (this.XMeasurePnt.PointType == (int)SurveyType.BM)
                        {
                            this.UpdateBMPoint();   // XSecWidth-DataEdit
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        //-------------------------------
        // 後視点の更新
        //-------------------------------
        private void UpdateBSPoint()
        {
            // Passes the cross-section from the edit context and the current values of both height
            // rows; the instrument height is used only for a point at the station, which is also
            // the only case where that row is shown.
            DataEditXSecWidthDataEditPntView.UpdateBSPointMain(this.DataCenter, this.XSecEditData.XMeasurePnts, this.XMeasurePnt, ViewHeightTarget.Item, ViewHeightInstrument.Item);
        }

        /// <summary>
        /// Saves a backsight in this order: target height, the point record, then either the
        /// instrument height for a station point or the stake length spread along the parent and
        /// backsight-child chains, and last a recomputation of center heights over the whole
        /// cross-section. It returns false on every path, and the caller does not read the result.
        /// </summary>
        private static bool UpdateBSPointMain(DataCenter dataCenter, XMeasurePnts xMeasurePnts, XMeasurePnt xMeasurePnt, Distance heightTarget, Distance heightInstrument)
        {
            if (dataCenter != null && xMeasurePnts != null && xMeasurePnt != null)
            {
                // 目標点高の更新
                XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);
                XSecWidthEditParts xsecWidthEditParts = new XSecWidthEditParts(dataCenter);

                xMeasureControl.UpdateToDBTargetHeight(xMeasurePnt, heightTarget);
                xMeasureControl.UpdateToDB(xMeasurePnt);
                if (xMeasurePnt.MsrState == (int)InstrumentPosition.Station)
                {
                    xsecWidthEditParts.UpdateToDB_InstrumentHeight(xMeasurePnt, heightInstrument);
                }
                else
                {
                    // 乱管理高の情報を親方向と子方向に更新する
                    DataEditXSecWidthDataEditPntView.UpdateBSPoint_StakeLengthToParent(dataCenter, xMeasurePnt, (Distance)xMeasurePnt.StakeLen);
                    DataEditXSecWidthDataEditPntView.UpdateBSPoint_StakeLengthToChildlen(dataCenter, xMeasurePnt, (Distance)xMeasurePnt.StakeLen);
                }

                xsecWidthEditParts.UpdateToDB_HeightCenter(xMeasurePnts, true);
            }

            return false;
        }

        /// <summary>
        /// Walks up the ParentID chain recursively, setting and saving the stake length on each
        /// ancestor. It stops at a point with no ParentID or when the parent is not found in the
        /// database, so the recursion depth equals the length of the chain.
        /// </summary>
        private static void UpdateBSPoint_StakeLengthToParent(DataCenter dataCenter, XMeasurePnt xmeasurePnt, Distance stakeLen)
        {
            if (dataCenter != null)
            {
                if (xmeasurePnt.ParentID.HasValue == true)
                {
                    var parentPnt = XMeasureControl.SearchDBXMeasurePnt(dataCenter, xmeasurePnt.ParentID.Value);

                    if (parentPnt != null)
                    {
                        parentPnt.StakeLen = (double)stakeLen;

                        // 親の乱管理高を更新する
                        XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);

                        xMeasureControl.UpdateToDB(parentPnt);

                        DataEditXSecWidthDataEditPntView.UpdateBSPoint_StakeLengthToParent(dataCenter, parentPnt, stakeLen);
                    }
                }
            }
        }

        /// <summary>
        /// Walks down recursively. Each child read from the database that has BackSight set gets
        /// the stake length and is saved, and then its own children are visited. Foresight children
        /// are neither changed nor descended into, so nothing below a foresight child is reached.
        /// </summary>
        private static void UpdateBSPoint_StakeLengthToChildlen(DataCenter dataCenter, XMeasurePnt xmeasurePnt, Distance stakeLen)
        {
            if (dataCenter != null && xmeasurePnt != null)
            {
                XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);

                var children = xMeasureControl.GetChildrenFromDB(xmeasurePnt);

                if (children != null)
                {
                    // 子の後視を取得して、子の乱管理高を更新する
                    foreach (var xmeasurePntChild in children)
                    {
                        if (xmeasurePntChild.BackSight == true)
                        {
                            xmeasurePntChild.StakeLen = (double)stakeLen;

                            xMeasureControl.UpdateToDB(xmeasurePntChild);

                            DataEditXSecWidthDataEditPntView.UpdateBSPoint_StakeLengthToChildlen(dataCenter, xmeasurePntChild, stakeLen);
                        }
                    }
                }
            }
        }

        //-------------------------------
        // 前視点の更新
        //-------------------------------
        private void UpdateFSPoint()
        {
            // xmeasurePnt is the same object as XMeasurePnt, so the changes below are made on the
            // view's point before it is saved.
            XMeasurePnt xmeasurePnt = this.XMeasurePnt;

            // Continue sets NoSortFlag and any other selection clears it, including a fixed
            // TurningPoint or Center entry. Example: a turning point yields Item TurningPoint, so
            // NoSortFlag becomes false.
            xmeasurePnt.NoSortFlag = ViewPointTypeEdit.Item == XSecEditPointType.Continue;

            // Only points with a First side flag take the user's direction. Points with a Normal
            // side flag keep their recorded side.
            if (xmeasurePnt.LeftSide == (int)XSecWidthCalc.RightLeft.First_Right ||  // 現地の右フラグ or
                xmeasurePnt.LeftSide == (int)XSecWidthCalc.RightLeft.First_Left)     // 現地の左フラグ
            {
                // 現地の右フラグ or 現地の左フラグの場合、ユーザーの入力で右に設定するか左に設定するかを判断する
                xmeasurePnt.LeftSide = ViewDirection.Item == Direction.InstrumentRight || ViewDirection.Item == Direction.BackRight
                    ? (int)XSecWidthCalc.RightLeft.First_Right : (int)XSecWidthCalc.RightLeft.First_Left;
            }
            
            // By the mapping above, InstrumentRight or BackRight gives First_Right and every other
            // direction gives First_Left. The view's point is passed as both arguments;
            // UpdateFSPointMain saves it and reads the cross-section ID and parent ID for
            // ReverseDirection from it.
            DataEditXSecWidthDataEditPntView.UpdateFSPointMain(this.DataCenter, this.XMeasurePnt, xmeasurePnt, ViewHeightTarget.Item);
        }

        /// <summary>
        /// Saves the point record, then its target height, and reflags the sibling points through
        /// ReverseDirection when IsFirst holds for the point. Returns true once these writes are
        /// made, and false if any argument is null.
        /// </summary>
        private static bool UpdateFSPointMain(DataCenter dataCenter, XMeasurePnt xMeasurePnts, XMeasurePnt xMeasurePnt, Distance heightTarget)
        {
            if (dataCenter != null && xMeasurePnts != null && xMeasurePnt != null)
            {
                // 点データ更新
                XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);

                xMeasureControl.UpdateToDB(xMeasurePnt);
                xMeasureControl.UpdateToDBTargetHeight(xMeasurePnt, heightTarget);

                if (XSecWidthEditParts.IsFirst(xMeasurePnt))
                {
                    ReverseDirection(dataCenter, xMeasurePnts.XMeasurePntsID, xMeasurePnt);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Fetches the points that share the cross-section ID and parent ID and reflags every
        /// foresight for which IsFirst is false. Backsights and first-side points keep their flags,
        /// and that includes the edited point itself if it is in the list.
        /// </summary>
        private static void ReverseDirection(DataCenter dataCenter, int xMeasurePntsID, XMeasurePnt xMeasurePnt)
        {
            var list = XMeasureControl.SearchDbByParentID(dataCenter, xMeasurePntsID, xMeasurePnt.ParentID);  // 横断名称IDが一緒と 親点IDが一緒のオフセット取得

            foreach (var item in list)
            {
                if (item.BackSight == false && XSecWidthEditParts.IsFirst(item) == false)
                {
                    DataEditXSecWidthDataEditPntView.ReverseRightLeft(dataCenter, item);
                }
            }
        }

        /// <summary>
        /// Turns a sibling's side flag into a First flag and saves it. Normal_Left becomes
        /// First_Right, and every other value becomes First_Left. Example: a sibling stored as
        /// Normal_Left is written back as First_Right.
        /// </summary>
        private static void ReverseRightLeft(DataCenter dataCenter, XMeasurePnt xMeasurePnt)
        {
            if (dataCenter != null && xMeasurePnt != null)
            {
                var leftSide = (XSecWidthCalc.RightLeft)xMeasurePnt.LeftSide;

                leftSide = leftSide == XSecWidthCalc.RightLeft.Normal_Left ? XSecWidthCalc.RightLeft.First_Right : XSecWidthCalc.RightLeft.First_Left;

                xMeasurePnt.LeftSide = (int)leftSide;

                var xMeasureControl = new XMeasureControl(dataCenter);

                xMeasureControl.UpdateToDB(xMeasurePnt);
            }
        }

        //-------------------------------
        // BM点の更新 // XSecWidth-DataEdit
        //-------------------------------
        private void UpdateBMPoint()
        {
            // Only recomputes the cross-section center heights; the BM point itself has already
            // been saved by UpdateFSPoint.
            XSecWidthEditParts parts = new XSecWidthEditParts(this.DataCenter);

            parts.UpdateToDB_HeightCenter(this.XSecEditData.XMeasurePnts, true);
        }

        /// <summary>
        /// The header text and direction list are filled only when XMeasurePnt is set; SetViewData
        /// runs in either case and reads XMeasurePnt.
        /// </summary>
        public override void OnInitialzeView()
        {
            if (this.XMeasurePnt != null)
            {
                this.ViewXSectionName.TextData = this.XSecEditData.XMeasurePnts.Name;
                this.ViewPointName.TextData = this.XSecEditData.ToStringFW(this.XMeasurePnt.XMeasurePntID);

                // The direction list is built from position value 0 for a station point and 1
                // otherwise; SetDirection later selects its first or last entry.
                this.ViewDirection.InitializeStackList((InstrumentPosition)(this.XMeasurePnt.MsrState == (int)InstrumentPosition.Station ? 0 : 1));
            }

            this.SetViewData();
        }

        //-------------------------------
        // Viewの操作
        //-------------------------------
        private void SetViewData()
        {
            // Hiding every row first keeps rows from a previously shown point kind from staying
            // visible when each Setup method shows its own.
            this.SetAllItemInvisible();

            // 目標点高の初期化
            this.ViewHeightTarget.Item = XSecWidthEditParts.GetTargetHeight(this.DataCenter, this.XMeasurePnt);
            this.ViewHeightTarget.Visible = true;

            // BM is tested before BackSight, so a benchmark backsight gets the benchmark layout.
            // DoWork tests BackSight first, so that point is saved through UpdateBSPoint.
            if (this.XMeasurePnt.PointType == (int)SurveyType.BM)
            {
                this.SetupBMPoint();
            }
            else 
            {
                if (this.XMeasurePnt.BackSight)
                {
                    this.SetupBSPoint();
                }
                else
                {
                    this.SetupFSPoint();
                }
            }
        }

        private void SetAllItemInvisible()
        {
            this.ViewStakeHeight.Visible = false;
            this.ViewBSPoint.Visible = false;
            this.ViewPointTypeEdit.Visible = false;
            this.ViewDirection.Visible = false;
            this.ViewHeightTarget.Visible = false;
            this.ViewHeightInstrument.Visible = false;
        }

        /// <summary>
        /// Benchmark layout: stake height is shown empty and disabled next to the read-only type;
        /// DoWork still copies whatever the stake-height row holds onto the point.
        /// </summary>
        private void SetupBMPoint()
        {

            this.SetStakeHeight(Properties.Resources.DataEditXSecWidth_DetailStakeHeight2, Distance.DataEmpty, false);

            this.SetBSPointType();
        }

        /// <summary>
        /// Backsight layout: instrument height only for a station point, an editable stake height
        /// with the backsight label, and the read-only type.
        /// </summary>
        private void SetupBSPoint()
        {
            if (this.XMeasurePnt.MsrState == (int)InstrumentPosition.Station)
            {
                this.ViewHeightInstrument.Item = XSecWidthEditParts.GetInstrumentHeight(this.DataCenter, this.XMeasurePnt);
                this.ViewHeightInstrument.Visible = true;
            }


            this.SetStakeHeight(Properties.Resources.SurveyXSectionWidth_HeightStakeBS, this.XMeasurePnt.StakeLen, true);

            this.SetBSPointType();
        }

        /// <summary>
        /// Foresight layout: editable stake height, the point type selector and, for First side
        /// flags, the direction.
        /// </summary>
        private void SetupFSPoint()
        {
            this.SetStakeHeight(Properties.Resources.DataEditXSecWidth_DetailStakeHeight2, this.XMeasurePnt.StakeLen, true);

            this.SetPointType();

            this.SetDirection();
        }

        /// <summary>
        /// A TPNumber other than -1 marks a fixed center or turning point, shown as one disabled
        /// entry. Other points get Regular and Continue, with Continue preselected when NoSortFlag
        /// is set, so saving without a change keeps the flag.
        /// </summary>
        private void SetPointType()
        {
            this.ViewPointTypeEdit.Visible = true;
            // Cleared before adding so that initializing again does not duplicate entries.
            this.ViewPointTypeEdit.Clear();

            if (this.XMeasurePnt.TPNumber != -1)
            {
                // TPまたは中央点
                if (this.XMeasurePnt.TPNumber == XSecWidthCalc.Center)
                {
                    this.ViewPointTypeEdit.AddSelectItem(XSecEditPointType.Center);
                }
                else
                {
                    this.ViewPointTypeEdit.AddSelectItem(XSecEditPointType.TurningPoint, XSecWidthCalc.GetTPName(this.XMeasurePnt));
                }

                this.ViewPointTypeEdit.SelectFirstStackList();

                this.ViewPointTypeEdit.Enabled = false;
            }
            else
            {
                // 通常点
                this.ViewPointTypeEdit.AddSelectItem(XSecEditPointType.Regular);
                this.ViewPointTypeEdit.AddSelectItem(XSecEditPointType.Continue);

                if (this.XMeasurePnt.NoSortFlag)
                {
                    this.ViewPointTypeEdit.Item = XSecEditPointType.Continue;
                }
                else
                {
                    this.ViewPointTypeEdit.Item = XSecEditPointType.Regular;
                }

                this.ViewPointTypeEdit.Enabled = true;
            }
        }

        /// <summary>
        /// PointType is tested as a bit set in the order BM, Center, TurningPoint, Width, PreP, and
        /// the first bit found decides the single entry. Example: a point with both the Center and
        /// TurningPoint bits shows Center.
        /// </summary>
        private void SetBSPointType()
        {
            this.ViewBSPoint.Clear();

            if ((this.XMeasurePnt.PointType & ((int)SurveyType.BM)) == (int)SurveyType.BM)
            {
                // BM
                this.ViewBSPoint.AddSelectItem(XSecEditPointType.BM);
            }
            else if ((this.XMeasurePnt.PointType & ((int)SurveyType.Center)) == (int)SurveyType.Center)
            {
                // IC
                this.ViewBSPoint.AddSelectItem(XSecEditPointType.Center);
            }
            else if ((this.XMeasurePnt.PointType & ((int)SurveyType.TurningPoint)) == (int)SurveyType.TurningPoint)
            {
                // TP
                this.ViewBSPoint.AddSelectItem(XSecEditPointType.TurningPoint);
            }
            else if ((this.XMeasurePnt.PointType & ((int)SurveyType.Width)) == (int)SurveyType.Width)
            {
                // WP
                this.ViewBSPoint.AddSelectItem(XSecEditPointType.Width);
            }
            else if ((this.XMeasurePnt.PointType & ((int)SurveyType.PreP)) == (int)SurveyType.PreP)
            {
                // BS
                this.ViewBSPoint.AddSelectItem(XSecEditPointType.PrevPoint);
            }

            this.ViewBSPoint.SelectFirstStackList();
            this.ViewBSPoint.Enabled = false;
            this.ViewBSPoint.Visible = true;
        }

        /// <summary>
        /// First_Right selects the first direction entry and First_Left the last; UpdateFSPoint
        /// reads the choice back through ViewDirection.Item.
        /// </summary>
        private void SetDirection()
        {
            // Only points with a First side flag show a direction. For Normal flags the direction
            // stays hidden and UpdateFSPoint does not read it.
            switch ((XSecWidthCalc.RightLeft)this.XMeasurePnt.LeftSide)
            {
                // 現地では、右・左固定
                case XSecWidthCalc.RightLeft.First_Right:  

                    this.ViewDirection.SelectFirstStackList();
                    this.ViewDirection.Visible = true;
                    break;

                case XSecWidthCalc.RightLeft.First_Left: 

                    this.ViewDirection.SelectLastStackList();
                    this.ViewDirection.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Shared by the three layouts: sets label, value and editability, and always makes the
        /// stake-height row visible.
        /// </summary>
        private void SetStakeHeight(string textMain, Distance height, bool enabled)
        {
            this.ViewStakeHeight.TextMain = textMain;
            this.ViewStakeHeight.Item = height;
            this.ViewStakeHeight.Enabled = enabled;
            this.ViewStakeHeight.Visible = true;
        }
    }
}
