/*
 * Builds the form for one IP of the road plan center line, given by a 2D coordinate plus A1, R, A2
 * and a hairpin type. The hairpin type has three choices: none, clockwise and counterclockwise.
 * OnInitialzeView resets the fields; when ID is positive and Index is -1 it loads that IP record
 * into them and keeps the record in CoordEditPI. OnDoWork sends Index -1 to add or edit and any
 * other Index to insert at that position. Both paths check, apply, recalculate the center line and
 * write to the database, stopping at the first failure; histories are written only after success.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路平面中心線入力データクラス(IP座標)
    /// </summary>
    public class RoadCenterLineInputIPCoordView : BaseRoadCenterLineInputView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        public RoadCenterLineInputIPCoordView(DataCenter dataCenter)
            : base(dataCenter)
        {
            Initialize(dataCenter);
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        private void Initialize(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = ViewHorizontalMethod.ToString(dataCenter);

            ViewCoordIP = new ViewSurveyCoordinate(dataCenter);
            ViewCoordIP.TextMain = Properties.Resources.RoadManagerRoad_IPName;
            ViewCoordIP.Dimention = Dimention.Dimention_2D;
            ViewCoordIP.StackPath = StackTool.GetStackPath(dataCenter, @"RoadCenterLine\CoordIP");
            ViewList.Add(ViewCoordIP);

            ViewA1 = new ViewDistance();
            ViewA1.TextMain = Properties.Resources.RoadManagerRoad_A1;
            ViewA1.Min = 0;
            ViewA1.IsAddUnit = false;
            // A1 and A2 use the same history paths as the angle form, but the radius here uses
            // "Radius1", which differs from that form's "Radius".
            ViewA1.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\A1");
            ViewList.Add(ViewA1);

            ViewRadius = new ViewDistance();
            ViewRadius.TextMain = Properties.Resources.CommonRoad_Radius;
            ViewRadius.Min = 0;
            ViewRadius.Max = 999999.99;
            ViewRadius.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\Radius1");
            ViewList.Add(ViewRadius);

            ViewA2 = new ViewDistance();
            ViewA2.TextMain = Properties.Resources.RoadManagerRoad_A2;
            ViewA2.Min = 0;
            ViewA2.IsAddUnit = false;
            ViewA2.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\A2");
            ViewList.Add(ViewA2);


            // Hairpin is a three-way choice here, so a clockwise hairpin can be entered, unlike
            // the angle form's on/off flag.
            ViewHairpinType = new ViewHairpin_Type();
            ViewHairpinType.TextMain = Properties.Resources.RoadManagerRoad_Hairpin;
            ViewList.Add(ViewHairpinType);
        }

        #region Property
        /// <summary>
        ///  更新データ用IP情報
        /// </summary>
        private DBManager.DbPI CoordEditPI
        {
            get;
            set;
        }
        /// <summary>
        /// IP座標
        /// </summary>
        public ViewSurveyCoordinate ViewCoordIP
        {
            get;
            private set;
        }
        /// <summary>
        /// A1
        /// </summary>
        public ViewDistance ViewA1
        {
            get;
            private set;
        }
        /// <summary>
        /// R
        /// </summary>
        public ViewDistance ViewRadius
        {
            get;
            private set;
        }
        /// <summary>
        /// A2
        /// </summary>
        public ViewDistance ViewA2
        {
            get;
            private set;
        }
        /// <summary>
        /// ヘアピンタイプ
        /// </summary>
        public ViewHairpin_Type ViewHairpinType
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// データ初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            int id = ID;
            int index = Index;

            // Every field is reset on each call, so a reused form never keeps values from a
            // previously loaded IP.
            ViewCoordIP.Item = new SurveyCoordinate();
            ViewA1.Item = 0;
            ViewRadius.Item = 0;
            ViewA2.Item = 0;
            ViewHairpinType.Item = CenterLineTool.HairpinType.None;

            CoordEditPI = null;

            // 編集データの場合
            if (id > 0 && index == -1)
            {
                var data = DbPI.SearchDB(DataCenter.DBConnection, id);
                if (data != null)
                {
                    CoordEditPI = data;
                    ViewCoordIP.Item = CoordinateControl.ConvertToSurveyCoordinate(data);
                    ViewA1.Item = data.A1.Value.ToDistance();
                    ViewRadius.Item = data.R;
                    ViewA2.Item = data.A2.Value.ToDistance();
                    if (data.IPType == DBManager.IPType.Hairpin)
                    {
                        // A CW direction maps to HairpinRight and any other direction to
                        // HairpinLeft. An IP that is not of Hairpin type stays None.
                        ViewHairpinType.Item = data.Direction == DirectionType.CW ?
                            CenterLineTool.HairpinType.HairpinRight : CenterLineTool.HairpinType.HairpinLeft;
                    }
                }
            }
        }

        /// <summary>
        /// 実処理
        /// </summary>
        /// <returns>実行結果</returns>
        public override async Task<bool> OnDoWork()
        {
            bool retVaule = false;
            switch (Index)
            {
                case -1:
                    // CoordEditPI is null when adding a new IP, and holds the loaded record when
                    // editing one.
                    retVaule = await DoWorkAddEditMain(DataCenter, CoordEditPI, ViewCoordIP.Item, ViewA1.Item, ViewRadius.Item, ViewA2.Item, ViewHairpinType.Item);
                    break;
                default:
                    retVaule = await DoWorkInsertMain(DataCenter, Index, ViewCoordIP.Item, ViewA1.Item, ViewRadius.Item, ViewA2.Item, ViewHairpinType.Item);
                    break;
            }

            if (retVaule == true)
            {
                // The hairpin choice is not written to history; only the coordinate and the three
                // distances are.
                ViewCoordIP.WriteStack();
                ViewA1.WriteStack();
                ViewA2.WriteStack();
                ViewRadius.WriteStack();
            }
            return retVaule;
        }

        /// <summary>
        /// ・IP追加処理 or ・IP更新処理
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="editElemPnt">更新データとなるDbElementPnt</param>
        /// <param name="coordIP">IP座標</param>
        /// <param name="a1">A1</param>
        /// <param name="radius">R</param>
        /// <param name="a2">A2</param>
        /// <param name="hairpinType">ヘアピンタイプ</param>
        /// <returns>TRUE:正常終了/FALSE:異常終了</returns>
        private async static Task<bool> DoWorkAddEditMain(DataCenter dataCenter, DbPI editElemPnt,
            SurveyCoordinate coordIP, Distance a1, Distance radius, Distance a2, CenterLineTool.HairpinType hairpinType)
        {
            var tool = new CenterLineTool(dataCenter);

            // The check must pass before AddIPCoordData runs. Recalculation and the database write
            // follow only if each step returns true.
            if (tool != null && tool.CheckIPAddData(editElemPnt, coordIP, a1, radius, a2, hairpinType) == true)
            {
                // IP要素追加
                if (tool.AddIPCoordData(editElemPnt, coordIP, a1, radius, a2, hairpinType) == true)
                {
                    if (await IPCalc.CalcCenterLine(tool))
                    {
                        return IPCalc.CreateDataAddToDB(tool);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// IP挿入処理
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="index">挿入開始Index</param>
        /// <param name="coordIP">IP座標</param>
        /// <param name="a1">A1</param>
        /// <param name="radius">R</param>
        /// <param name="a2">A2</param>
        /// <param name="hairpinType">ヘアピンタイプ</param>
        /// <returns>TRUE:正常終了/FALSE:異常終了</returns>
        private async static Task<bool> DoWorkInsertMain(DataCenter dataCenter, int index,
            SurveyCoordinate coordIP, Distance a1, Distance radius, Distance a2, CenterLineTool.HairpinType hairpinType)
        {
            var tool = new CenterLineTool(dataCenter);

            // The update target is null because an insertion creates a new IP. Its coordinate
            // comes straight from the form rather than from the previous IP.
            if (tool != null && tool.CheckIPAddData(null, coordIP, a1, radius, a2, hairpinType) == true)
            {
                // The insertion position goes to the tool as the last argument.
                if (tool.InsertIPCoord(coordIP, a1, radius, a2, hairpinType, index) == true)
                {
                    if (await IPCalc.CalcCenterLine(tool))
                    {
                        return IPCalc.CreateDataAddToDB(tool);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Viewからデータ取得
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// ヘアピンタイプControl
        /// </summary>
        public class ViewHairpin_Type : ViewObject
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public ViewHairpin_Type()
            {
                // The choices are listed as None, HairpinRight, HairpinLeft, each paired with its
                // display text.
                StackList.Add(GetSelectItemData(CenterLineTool.HairpinType.None));
                StackList.Add(GetSelectItemData(CenterLineTool.HairpinType.HairpinRight));
                StackList.Add(GetSelectItemData(CenterLineTool.HairpinType.HairpinLeft));
                ViewControlType = ViewControlType.Select;
            }

            private static SelectItemData GetSelectItemData(CenterLineTool.HairpinType type)
            {
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// 値(ViewControlType==Select時使用用)
            /// </summary>
            public new CenterLineTool.HairpinType Item
            {
                get
                {
                    // Item hides the base Item and casts the selected entry's data back to
                    // HairpinType.
                    return (CenterLineTool.HairpinType)(SelectItemData.Data);
                }
                set
                {
                    // Setting Item stores the value together with its display text.
                    SetData(value, ToString(value));
                }
            }

            /// <summary>
            /// 文字列構築
            /// </summary>
            /// <returns>文字列</returns>
            public override string ToString()
            {
                // Returns the display text of the current selection.
                return SelectItemData.Text;
            }

            /// <summary>
            /// 文字列構築
            /// </summary>
            private static string ToString(CenterLineTool.HairpinType type)
            {
                switch (type)
                {
                    case CenterLineTool.HairpinType.None:
                        return Properties.Resources.DataOperationCoordinate_ClassNone;
                    case CenterLineTool.HairpinType.HairpinRight:
                        // The hairpin label is combined with the clockwise or counterclockwise
                        // text; None and any unknown value both show the "none" text.
                        return ViewLineElementType.GetString(Properties.Resources.RoadManagerRoad_Hairpin,
                            Properties.Resources.RoadManagerRoad_Clockwise);
                    case CenterLineTool.HairpinType.HairpinLeft:
                        return ViewLineElementType.GetString(Properties.Resources.RoadManagerRoad_Hairpin,
                            Properties.Resources.RoadManagerRoad_Counterclockwise);
                    default:
                        return Properties.Resources.DataOperationCoordinate_ClassNone;
                }
            }
        }
    }
}
