/*
 * Builds the form for one IP of the road plan center line, entered as an input element type, IA,
 * IP length, A1, R, A2 and a hairpin flag. Picking the element type shows or hides the IA, length,
 * A1, R, A2 and hairpin fields. OnInitialzeView resets every field to a default; when ID is
 * positive and Index is -1 it loads that IP record into the fields and keeps the record in
 * CoordEditPI. OnDoWork then adds or edits (Index -1) or inserts at Index. Each path checks the
 * data, applies it, recalculates the center line and writes to the database. Numeric field
 * histories are written only on success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路平面中心線入力データクラス(IP角度)
    /// </summary>
    public class RoadCenterLineInputIPAngleView : BaseRoadCenterLineInputView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private RoadCenterLineInputIPAngleView()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataCenter">DataCenterオブジェクト</param>
        public RoadCenterLineInputIPAngleView(DataCenter dataCenter)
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
            // Fields are added in this order: name, type, IA, length, A1, R, A2, hairpin.
            ViewList = new List<BaseViewObject>();
            ViewTitle = ViewHorizontalMethod.ToString(dataCenter);

            ViewIPName = new ViewString();
            ViewIPName.TextMain = Properties.Resources.RoadManagerRoad_IPName;
            ViewList.Add(ViewIPName);

            ViewLineElementTypeType = new ViewLineElementType(true);
            ViewLineElementTypeType.TextMain = Properties.Resources.CommonDetail_InputMethod;
            ViewLineElementTypeType.TextDataWeight = 1.5f;
            ViewList.Add(ViewLineElementTypeType);

            ViewIA = new ViewAngle();
            ViewIA.TextMain = Properties.Resources.RoadManagerRoad_IA;
            ViewIA.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\IA");
            ViewList.Add(ViewIA);

            ViewDistance = new ViewDistance();
            ViewDistance.TextMain = Properties.Resources.RoadManagerRoad_IPLength;
            // The IP length is limited to 0 through 9999.99.
            ViewDistance.Min = 0;
            ViewDistance.Max = 9999.99;
            ViewDistance.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\IPLength");
            ViewList.Add(ViewDistance);

            ViewA1 = new ViewDistance();
            ViewA1.TextMain = Properties.Resources.RoadManagerRoad_A1;
            // A1 and A2 get a minimum of 0 but no maximum here. Unit display is turned off for
            // them, while length and radius keep theirs.
            ViewA1.Min = 0;
            ViewA1.IsAddUnit = false;
            ViewA1.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\A1");
            ViewList.Add(ViewA1);

            ViewRadius = new ViewDistance();
            ViewRadius.TextMain = Properties.Resources.CommonRoad_Radius;
            ViewRadius.Min = 0;
            ViewRadius.Max = 999999.99;
            ViewRadius.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\Radius");
            ViewList.Add(ViewRadius);

            ViewA2 = new ViewDistance();
            ViewA2.TextMain = Properties.Resources.RoadManagerRoad_A2;
            ViewA2.Min = 0;
            ViewA2.IsAddUnit = false;
            ViewA2.StackPath = StackTool.GetStackPath(null, @"RoadCenterLine\A2");
            ViewList.Add(ViewA2);

            ViewIsHairpin = new ViewBool();
            ViewIsHairpin.TextMain = Properties.Resources.RoadManagerRoad_Hairpin;
            ViewList.Add(ViewIsHairpin);


            // The handler is attached before the first Item is set. That way the initial selection
            // can drive visibility through typeSlectedChanged if setting Item raises
            // SelectedChanged.
            ViewLineElementTypeType.SelectedChanged += typeSlectedChanged;

            ViewLineElementTypeType.Item = CenterLineTool.InputElementType.Line;
        }

        /// <summary>
        /// Visibility by type: Line shows IA, length and hairpin; either curve adds R; either
        /// clothoid adds A1, R and A2; End hides all six. The name and type fields are never
        /// touched, and any other type value leaves visibility as it was.
        /// </summary>
        private void typeSlectedChanged(object sender, EventArgs e)
        {
            switch (ViewLineElementTypeType.Item)
            {
                case CenterLineTool.InputElementType.Line:
                    ViewIA.Visible = true;
                    ViewDistance.Visible = true;
                    ViewIsHairpin.Visible = true;
                    ViewA1.Visible = false;
                    ViewRadius.Visible = false;
                    ViewA2.Visible = false;
                    break;

                case CenterLineTool.InputElementType.CurveRight:
                case CenterLineTool.InputElementType.CurveLeft:
                    ViewIA.Visible = true;
                    ViewDistance.Visible = true;
                    ViewIsHairpin.Visible = true;
                    ViewRadius.Visible = true;
                    ViewA1.Visible = false;
                    ViewA2.Visible = false;
                    break;

                case CenterLineTool.InputElementType.ClothoidRight:
                case CenterLineTool.InputElementType.ClothoidLeft:
                    ViewIA.Visible = true;
                    ViewDistance.Visible = true;
                    ViewIsHairpin.Visible = true;
                    ViewA1.Visible = true;
                    ViewRadius.Visible = true;
                    ViewA2.Visible = true;
                    break;

                case CenterLineTool.InputElementType.End:
                    ViewIA.Visible = false;
                    ViewDistance.Visible = false;
                    ViewIsHairpin.Visible = false;
                    ViewA1.Visible = false;
                    ViewRadius.Visible = false;
                    ViewA2.Visible = false;
                    break;
            }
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
        /// IP名
        /// </summary>
        public ViewString ViewIPName
        {
            get;
            private set;
        }
        /// <summary>
        /// IA
        /// </summary>
        public ViewAngle ViewIA
        {
            get;
            private set;
        }
        /// <summary>
        /// IP間距離
        /// </summary>
        public ViewDistance ViewDistance
        {
            get;
            private set;
        }
        /// <summary>
        /// 入力要素タイプ
        /// </summary>
        public ViewLineElementType ViewLineElementTypeType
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
        public ViewBool ViewIsHairpin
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
            // ID and Index are read once into locals; together they decide between a new entry and
            // an edit below.
            int id = ID;
            int index = Index;

            // A default name is computed even when editing; an edit then overwrites it with the
            // stored name.
            ViewIPName.Item = GetDefaultPointName(DataCenter);

            // Every field is reset on each call, so a reused form never shows values from a
            // previously loaded IP.
            ViewLineElementTypeType.Item = CenterLineTool.InputElementType.Line;
            ViewIA.Item = 0.ToAngle();
            ViewDistance.Item = 0;
            ViewA1.Item = 0;
            ViewRadius.Item = 0;
            ViewA2.Item = 0;
            ViewIsHairpin.Item = false;

            CoordEditPI = null;

            // 編集データの場合
            if (id > 0 && index == -1)
            {
                var data = DbPI.SearchDB(DataCenter.DBConnection, id);
                if (data != null)
                {
                    CoordEditPI = data;

                    ViewIPName.Item = data.PointCtrl.PointName;

                    // If the edited IP is not the last one, End is removed from the type choices,
                    // so only the last IP can be set to End.
                    if (!IsEndIPData(DataCenter, id))
                    {
                        ViewLineElementTypeType.RemoveEndPointFromStackList();
                    }

                    // The type is derived from the stored A1, R, A2 and IA. GetDispIA derives it
                    // again to choose how the IA sign is shown.
                    ViewLineElementTypeType.Item = GetInputElementType(DataCenter, data);
                    ViewIA.Item = GetDispIA(DataCenter, data);
                    ViewDistance.Item = data.Distance;
                    ViewA1.Item = data.A1.Value.ToDistance();
                    ViewRadius.Item = data.R;
                    ViewA2.Item = data.A2.Value.ToDistance();
                    // Only the Hairpin IP type sets the flag; the stored direction is not read
                    // here.
                    if (data.IPType == IPType.Hairpin)
                    {
                        ViewIsHairpin.Item = true;
                    }
                }
            }
        }

        /// <summary>
        /// IP名の次のディフォルト値を取得します。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>IP名の次のディフォルト値を文字列で返す。</returns>
        private static string GetDefaultPointName(DataCenter dataCenter)
        {
            // デフォルトIP名を求める
            if (dataCenter != null)
            {
                // The fallback name is the IP prefix followed by "1"; for example, a prefix P
                // gives P1.
                string defaultName = dataCenter.PointPrefixInfo.PrefixIP + "1";
                var ipList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                if (ipList != null)
                {
                    // IP最終ID取得
                    var endGmElement = Util.Find(ipList, ipList.Count - 1);
                    if (endGmElement != null)
                    {
                        // IP情報取得
                        var endIPData = DbElementPnt.SearchDB(dataCenter.DBConnection, endGmElement.EndPntID);
                        if (endIPData != null)
                        {
                            // IP名1つ後を作成
                            return PointNameUtility.IncrementPointName(endIPData.PointCtrl.PointName, 1);
                        }
                    }
                }
                else
                {
                    // No element list, no last element and no end point record all lead to the
                    // prefix plus "1". Only a missing data center returns an empty string.
                    return defaultName;
                }
                return defaultName;
            }
            return string.Empty;
        }

        /// <summary>
        /// 入力要素タイプを取得します。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="ip">IP要素</param>
        /// <returns>入力要素タイプを返す。</returns>
        private static CenterLineTool.InputElementType GetInputElementType(DataCenter dataCenter, DbPI ip)
        {
            if (ip != null)
            {
                // The rounded IA's sign picks the direction: zero or positive means right,
                // negative means left.
                bool isPsitive = RoundCalc.Round(ip.IA).ToNotNull() >= 0;
                var a1 = RoundCalc.Round(ip.A1.Value.ToAngle());
                var a2 = RoundCalc.Round(ip.A2.Value.ToAngle());
                var r = RoundCalc.Round(ip.R);

                // Rules, checked in order: R set with A1 and A2 both zero gives a curve; R set
                // with any A gives a clothoid; R zero with both A set gives a clothoid; all zero
                // gives End if this is the last IP, otherwise Line. R zero with just one A set
                // matches none; for example R=0, A1=50, A2=0 falls through to Line.
                if (r != 0 && a1 == 0 && a2 == 0)
                {
                    return isPsitive ? CenterLineTool.InputElementType.CurveRight : CenterLineTool.InputElementType.CurveLeft;
                }
                else if (r != 0 && (a1 != 0 || a2 != 0))
                {
                    return isPsitive ? CenterLineTool.InputElementType.ClothoidRight : CenterLineTool.InputElementType.ClothoidLeft;
                }
                else if (r == 0 && a1 != 0 && a2 != 0)
                {
                    return isPsitive ? CenterLineTool.InputElementType.ClothoidRight : CenterLineTool.InputElementType.ClothoidLeft;
                }
                else if (r == 0 && a1 == 0 && a2 == 0)
                {
                    return IsEndIPData(dataCenter, ip.PI_ID) ? CenterLineTool.InputElementType.End : CenterLineTool.InputElementType.Line;
                }
            }
            // A null IP and the unmatched case both come here.
            return CenterLineTool.InputElementType.Line;
        }

        /// <summary>
        /// IP角度取得
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="ip">IP要素</param>
        /// <returns>表示用IA</returns>
        private static Angle GetDispIA(DataCenter dataCenter, DbPI ip)
        {
            // The form shows IA without a sign, because the left or right choice is carried by the
            // element type. Left types show the absolute value; right types show the stored value,
            // which is already zero or positive. A straight shows the stored IA as it is.
            switch (GetInputElementType(dataCenter, ip))
            {
                case CenterLineTool.InputElementType.Line:
                    return ip.IA;
                case CenterLineTool.InputElementType.CurveRight:
                case CenterLineTool.InputElementType.ClothoidRight:
                    return ip.IA;
                case CenterLineTool.InputElementType.CurveLeft:
                case CenterLineTool.InputElementType.ClothoidLeft:
                    return Math.Abs(ip.IA.ToNotNull()).ToAngle();
                // End, or any other type, shows zero; the IA field is hidden for End anyway.
                default:
                    return 0.ToAngle();
            }
        }

        /// <summary>
        /// IP情報がIP最終情報か判定
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="id">IPID</param>
        /// <returns>IP最終情報:true,IP最終情報でない:false</returns>
        private static bool IsEndIPData(DataCenter dataCenter, int id)
        {
            if (dataCenter != null)
            {
                // The position is checked in the PI list of the current horizontal alignment, not
                // in the geometry element list used for the default name.
                var ipList = DbPI.GetPIListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                if (ipList != null)
                {
                    // True only when the ID sits at the last index. With an empty list both sides
                    // are -1, so the result is true.
                    return ipList.FindIndex(input => input.PI_ID == id) == (ipList.Count - 1);
                }
            }
            return false;
        }

        /// <summary>
        /// 実処理
        /// </summary>
        /// <returns>実行結果</returns>
        public override async Task<bool> OnDoWork()
        {
            // Index -1 adds a new IP, or edits when CoordEditPI holds a record. Any other Index
            // inserts a new IP at that position.
            bool retVaule = false;
            switch (Index)
            {
                case -1:
                    retVaule = await DoWorkAddEditMain(DataCenter, CoordEditPI,
                        ViewIPName.Item, ViewA1.Item, ViewRadius.Item, ViewA2.Item, ViewIsHairpin.Item,
                        ViewLineElementTypeType.Item, ViewIA.Item, ViewDistance.Item);
                    break;
                default:
                    retVaule = await DoWorkInsertMain(DataCenter, Index,
                        ViewIPName.Item, ViewA1.Item, ViewRadius.Item, ViewA2.Item, ViewIsHairpin.Item,
                        ViewLineElementTypeType.Item, ViewIA.Item, ViewDistance.Item);
                    break;
            }

            // Only the numeric fields are written to history. The name, type and hairpin flag are
            // not.
            if (retVaule == true)
            {
                // 角度
                ViewIA.WriteStack();
                // 距離
                ViewDistance.WriteStack();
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
        /// <param name="editElemPnt">更新データとなるDbPI</param>
        /// <param name="ipName">IP名</param>
        /// <param name="a1">A1</param>
        /// <param name="radius">R</param>
        /// <param name="a2">A2</param>
        /// <param name="isHairpin">ヘアピンタイプ</param>
        /// <param name="inputType">入力要素タイプ</param>
        /// <param name="ia">IA</param>
        /// <param name="ipLength">IP間距離</param>
        /// <returns>TRUE:正常終了/FALSE:異常終了</returns>
        private async static Task<bool> DoWorkAddEditMain(DataCenter dataCenter, DbPI editElemPnt, string ipName,
            Distance a1, Distance radius, Distance a2, bool isHairpin,
            CenterLineTool.InputElementType inputType, Angle ia, Distance ipLength)
        {
            var tool = new CenterLineTool(dataCenter);
            if (tool != null)
            {
                // The coordinate carries only the name at a zero position; the type, IA and length
                // reach the tool separately through AddIPAngleData.
                var surveyCoordinate = new SurveyCoordinate()
                {
                    Coordinate = new Coordinate(0, 0, 0),
                    PointName = ipName
                };

                // The flag maps only to None or HairpinLeft, so this form never produces
                // HairpinRight.
                var hairpinType = GetHairpinType(isHairpin);

                // Each step runs only when the one before returned true: check, add or edit,
                // recalculate, then write to the database.
                if (tool.CheckIPAddData(editElemPnt, surveyCoordinate, a1, radius, a2, hairpinType) == true)
                {
                    if (tool.AddIPAngleData(editElemPnt, surveyCoordinate, a1, radius, a2, hairpinType,
                        inputType, ia, ipLength) == true)
                    {
                        if (await IPCalc.CalcCenterLine(tool))
                        {
                            return IPCalc.CreateDataAddToDB(tool);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ヘアピンフラグをヘアピンタイプに変換する処理
        /// </summary>
        /// <param name="isHairpin">ヘアピンフラグ</param>
        /// <returns>ヘアピンタイプ</returns>
        private static CenterLineTool.HairpinType GetHairpinType(bool isHairpin)
        {
            // true maps to HairpinLeft and false to None; no input maps to HairpinRight.
            if (isHairpin == false)
            {
                return CenterLineTool.HairpinType.None;
            }
            else
            {
                return CenterLineTool.HairpinType.HairpinLeft;
            }
        }

        /// <summary>
        /// IP挿入処理
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="index">挿入開始Index</param>
        /// <param name="ipName">IP名</param>
        /// <param name="a1">A1</param>
        /// <param name="radius">R</param>
        /// <param name="a2">A2</param>
        /// <param name="isHairpin">ヘアピンタイプ</param>
        /// <param name="inputType">入力要素タイプ</param>
        /// <param name="ia">IA</param>
        /// <param name="length">IP間距離</param>
        /// <returns>TRUE:正常終了/FALSE:異常終了</returns>
        private async static Task<bool> DoWorkInsertMain(DataCenter dataCenter, int index, string ipName,
            Distance a1, Distance radius, Distance a2, bool isHairpin,
            CenterLineTool.InputElementType inputType, Angle ia, Distance length)
        {
            var tool = new CenterLineTool(dataCenter);
            if (tool != null)
            {
                // The new IP starts from the coordinate of the IP just before the insertion
                // position (index - 1); only its name is then replaced.
                var surveyCoordinate = CoordinateControl.ConvertToSurveyCoordinate(Util.Find(tool.IPList, index - 1)); // 前回のIP情報を基準とする。

                surveyCoordinate.PointName = ipName;

                var hairpinType = GetHairpinType(isHairpin);

                // The update target is null because an insertion always creates a new IP.
                if (tool.CheckIPAddData(null, surveyCoordinate, a1, radius, a2, hairpinType) == true)
                {
                    // The insertion position goes to the tool as the last argument, along with the
                    // type, IA and length.
                    if (tool.InsertIPAngle(surveyCoordinate, a1, radius, a2, hairpinType,
                        inputType, ia, length, index) == true)
                    {
                        if (await IPCalc.CalcCenterLine(tool))
                        {
                            return IPCalc.CreateDataAddToDB(tool);
                        }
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
    }
}
