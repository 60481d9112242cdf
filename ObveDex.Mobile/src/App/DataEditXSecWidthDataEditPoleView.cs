/*
 * Adds or edits one pole offset of a cross-section width survey: a signed horizontal width and a
 * relative height attached to a measured point. The caller sets EditID, PrevPointID,
 * XMeasurePntsID and PointName. OnInitialzeView then decides between new and edit from EditID and
 * fills the inputs from the stored record or from the last values kept by XSectionPolePrmIO.
 * DoWork turns the inputs back into an XMeasureTapeOffset, stores them again as last values, and
 * either inserts a record linked to PrevPointID or updates the existing record.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthDataEditPoleView : BaseView
    {
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// Set in OnInitialzeView from EditID; DoWork chooses between add and edit by it.
        /// </summary>
        private bool IsNew { get; set; }

        private XMeasurePnts XMeasurePnts { get; set; }

        /// <summary>
        /// Record loaded for editing; it stays null for a new pole.
        /// </summary>
        private XMeasureTapeOffset XMeasureTapeOffset { get; set; }

        public DataEditXSecWidthDataEditPoleView(DataCenter dataCenter, XMeasurePnts xMeasurePnts)
        {
            this.DataCenter = dataCenter;
            this.XMeasurePnts = xMeasurePnts;

            Initialize();
        }

        private void Initialize()
        {
            this.ViewList = new List<BaseViewObject>();

            this.ViewTitle = Properties.Resources.SurveyXSectionWidth_PoleManage;

            this.LayoutType = LayoutType.Normal;

            // AxisName
            this.ViewListTop = new List<BaseViewObject>();

            this.ViewXSectionName = new ViewDetail();
            this.ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;

            this.ViewListTop.Add(this.ViewXSectionName);

            this.ViewPointName = new ViewDetail();
            this.ViewPointName.TextMain = Properties.Resources.CommonDetail_PointName;

            this.ViewListTop.Add(this.ViewPointName);

            // Side and width are entered separately; in the stored offset the sign of OffsetW
            // carries the side.
            this.ViewRightLeft = new ViewRightLeft();
            this.ViewRightLeft.TextMain = Properties.Resources.CommonRoad_HD_XSectionItemDirection;

            this.ViewList.Add(this.ViewRightLeft);

            this.ViewWidth = new ViewDistance();
            this.ViewWidth.TextMain = Properties.Resources.CommonRoad_HD_XSectionItem;
            // Width is entered as a magnitude from 0 to 99.99, while height may be negative down
            // to -99.99.
            this.ViewWidth.Min = 0;
            this.ViewWidth.Max = 99.99;
            this.ViewWidth.StackPath = Common.StackTool.GetStackPath(null, "XSecWidth\\PoleWidth");

            this.ViewList.Add(this.ViewWidth);

            this.ViewHeight = new ViewDistance();
            this.ViewHeight.TextMain = Properties.Resources.CommonRoad_RelativeHeight;
            this.ViewHeight.Min = -99.99;
            this.ViewHeight.Max = 99.99;
            this.ViewHeight.StackPath = Common.StackTool.GetStackPath(null, "XSecWidth\\PoleHeight");

            this.ViewList.Add(this.ViewHeight);
        }


        //-------------------------------
        // Views
        //-------------------------------
        public ViewDetail ViewXSectionName { get; private set; }

        public ViewDetail ViewPointName { get; private set; }

        public ViewRightLeft ViewRightLeft { get; private set; }

        public ViewDistance ViewWidth { get; private set; }

        public ViewDistance ViewHeight { get; private set; }


        //-------------------------------
        // プロパティ
        //-------------------------------
        public int EditID
        {
            get;
            set;
        }

        /// <summary>
        /// Measured point a new pole is attached to; AddPoleData writes nothing when this is zero
        /// or less.
        /// </summary>
        public int PrevPointID
        {
            get;
            set;
        }

        /// <summary>
        /// Used only to look up the cross-section name in the database when XMeasurePnts has none.
        /// </summary>
        public int XMeasurePntsID
        {
            get;
            set;
        }

        /// <summary>
        /// Shown unchanged as the point name.
        /// </summary>
        public string PointName
        {
            get;
            set;
        }


        //-------------------------------
        // DoWork
        //-------------------------------
        public bool DoWork()
        {
            XMeasureTapeOffset xMeasureTapeOffset = this.XMeasureTapeOffset;

            this.GetViewData(this.XMeasurePnts, ref xMeasureTapeOffset);

            if (this.IsNew == true)
            {
                return AddPoleData(this.DataCenter, this.PrevPointID, xMeasureTapeOffset);
            }
            else
            {
                return EditPoleData(this.DataCenter, xMeasureTapeOffset);
            }
        }

        /// <summary>
        /// Width is multiplied by +1 for Right or -1 for Left, and height is taken as entered.
        /// Example: Left, width 2.00 and height 0.30 give OffsetW -2.00 and OffsetH 0.30. The same
        /// values are written to XSectionPolePrmIO for the next new pole. When editing, the loaded
        /// record object is changed in place; a new object goes back only through the ref argument.
        /// </summary>
        private void GetViewData(XMeasurePnts xMeasurePnts, ref XMeasureTapeOffset xMeasureTapeOffset)
        {
            XSectionPolePrmIO xSectionPolePrmIO = new XSectionPolePrmIO();

            xSectionPolePrmIO.Read();

            // 横断名称
            if (xMeasurePnts != null)
            {
                this.ViewXSectionName.TextData = xMeasurePnts != null ? xMeasurePnts.Name : string.Empty;

                // ポール関連
                if (xMeasureTapeOffset == null)
                {
                    xMeasureTapeOffset = new XMeasureTapeOffset();
                }

                if (xMeasureTapeOffset != null)
                {
                    var tmp = (this.ViewRightLeft.Item == RightLeft.Right ? +1.0 : -1.0);

                    // 登録有
                    xSectionPolePrmIO.OffsetW = (Distance)(xMeasureTapeOffset.OffsetW = (double)(this.ViewWidth.Item * (Distance)tmp));
                    xSectionPolePrmIO.OffsetH = (Distance)(xMeasureTapeOffset.OffsetH = (double)this.ViewHeight.Item);

                    xSectionPolePrmIO.Write();
                }
            }
        }

        private static bool AddPoleData(DataCenter dataCenter, int prefPointID, XMeasureTapeOffset xMeasureTapeOffset)
        {
            // Copies both offsets into a new PoleMapData's tape offset, links it to prefPointID,
            // inserts it and shows the record message. Returns false without writing when
            // dataCenter or the offset is null or prefPointID is zero or less.
            if (dataCenter != null && prefPointID > 0 && xMeasureTapeOffset != null && xMeasureTapeOffset != null)
            {
                // グローバル変数更新
                PoleMapData po = new PoleMapData();

                po.XMeasureTapeOffset.OffsetH = xMeasureTapeOffset.OffsetH;     //OffsetH 
                po.XMeasureTapeOffset.OffsetW = xMeasureTapeOffset.OffsetW;     //OffsetW
                po.XMeasureTapeOffset.XMeasurePntID = prefPointID;              //XS点ID
                

                // データベース更新
                XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);

                xMeasureControl.AddToDB(po.XMeasureTapeOffset);

                MesBox.ShowRecordMessage();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Re-reads the record by XSTapeOffsetID and copies only OffsetW and OffsetH onto it, so
        /// its other fields keep their database values; returns false when no record is found.
        /// </summary>
        private static bool EditPoleData(DataCenter dataCenter, XMeasureTapeOffset xMeasureTapeOffset)
        {
            if (dataCenter != null && xMeasureTapeOffset != null)
            {
                XMeasureTapeOffset ro = XMeasureControl.SearchDBXMeasureTapeOffset(dataCenter, xMeasureTapeOffset.XSTapeOffsetID);     //一意なキー

                if (ro != null)
                {
                    ro.OffsetH = xMeasureTapeOffset.OffsetH;    //OffsetH
                    ro.OffsetW = xMeasureTapeOffset.OffsetW;    //OffsetW

                    XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);

                    xMeasureControl.UpdateToDB(ro);

                    MesBox.ShowRecordMessage();

                    return true;
                }
            }

            return false;
        }

        //-------------------------------
        // InitializeView
        //-------------------------------
        public override void OnInitialzeView()
        {
            // XS名称 データベースから前回値、もしくはヘッダーまたは未入力を設定

            XSectionPolePrmIO xSectionPolePrmIO = new XSectionPolePrmIO();

            // Last used offsets, or the defaults, which prefill a new pole or an edit whose record
            // was not found.
            xSectionPolePrmIO.Read();

            if (this.XMeasurePnts != null)
            {
                // EditID of zero or less means a new pole.
                this.IsNew = this.EditID <= 0;

                string xsectionName = this.XMeasurePnts.Name;

                // Falls back to the database name when the given cross-section has none and an ID
                // is known.
                if (string.IsNullOrEmpty(xsectionName) == true && this.XMeasurePntsID > 0)
                {
                    DbXMeasurePnts dbXMeasurePnts = DbXMeasurePnts.SearchDB(this.DataCenter.DBConnection, this.XMeasurePntsID);

                    xsectionName = dbXMeasurePnts != null ? dbXMeasurePnts.Name : string.Empty;
                }

                this.ViewXSectionName.TextData = xsectionName;

                // ポイント名称は前回値
                this.ViewPointName.TextData = this.PointName;

                if (this.IsNew == false)
                {
                    // May return null; the inputs then take the last used values below.
                    this.XMeasureTapeOffset = XMeasureControl.SearchDBXMeasureTapeOffset(this.DataCenter, this.EditID);
                }

                XMeasureTapeOffset cur = this.XMeasureTapeOffset;

                // ポール
                if (this.IsNew == false && cur != null)
                {
                    // Example: a stored OffsetW of -1.50 shows Left and width 1.50; an OffsetW of
                    // exactly zero counts as Right.
                    this.ViewRightLeft.Item = ((cur.OffsetW >= 0) ? RightLeft.Right : RightLeft.Left);
                    this.ViewWidth.Item = Math.Abs(cur.OffsetW);
                    this.ViewHeight.Item = cur.OffsetH;
                }
                else
                {
                    // With the default OffsetW of 1.0 and OffsetH of 0.0, a first pole starts as
                    // Right, width 1.00, height 0.00.
                    this.ViewRightLeft.Item = (((double)xSectionPolePrmIO.OffsetW >= 0) ? RightLeft.Right : RightLeft.Left);
                    this.ViewWidth.Item = Math.Abs((double)xSectionPolePrmIO.OffsetW);
                    this.ViewHeight.Item = xSectionPolePrmIO.OffsetH;
                }
            }
        }
    }
}
