/*
 * Calculates a route's length or enclosed area from route points and their field-measured points,
 * shows the results as rows, draws the route on a CAD layer and writes the results to the survey
 * log. RegioData holds the input lists and the chosen method.
 * DataEditFormCtrlRegioMapCalcView.Calc builds a new CalcRegioLength or CalcRegioArea, fills
 * ViewList from it and keeps the object, so that LogWrite and the CAD drawing later reuse that
 * stored result. CalcRegioArea gets diagonals from CalcAutoSansya, rebuilds triangles from the
 * boundary and diagonal edges, and sums their 3D and plan areas. CalcRegioLength sums segment
 * distances group by group, for both the route coordinates and the matching measured points.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線の距離・面積計算
    /// </summary>
    public class RegioData
    {
        /// <summary>
        /// 表示データのリスト
        /// </summary>
        public List<int> ListIndexReg { get; set; }
        /// <summary>
        /// 路線の基準点データのリスト
        /// </summary>
        public List<DataEditFormCtrlRegioMapView.ComposedPointRegio> RegioPointList { get; set; }
        /// <summary>
        /// 路線に基づく現地盤のリスト
        /// </summary>
        public List<FormControlMeasurePoint> MeasurePointList { get; set; }
        /// <summary>
        /// 距離　または　距離面積
        /// </summary>
        public DataEditFormCtrlRegioMapView.MethodType MethodType { get; set; }

        public RegioData()
        {
            // All three lists start empty rather than null, so callers can add to them at once and
            // the calculators' null checks are not hit for a fresh instance.
            ListIndexReg = new List<int>();
            RegioPointList = new List<DataEditFormCtrlRegioMapView.ComposedPointRegio>();
            MeasurePointList = new List<FormControlMeasurePoint>();
        }
    }

    /// <summary>
    /// 路線地図距離面積画面
    /// </summary>
    public class DataEditFormCtrlRegioMapCalcView : BaseDetailMapView
    {
        /// <summary>
        /// Line colour that callBack forces onto every route line. The value -1 means no colour is
        /// forced, and the colour then comes from the route's measured state. DrawRegioLine sets it
        /// before each draw.
        /// </summary>
        private int m_DrawRegioLineColor = -1;

        #region フィールド

        /// <summary>
        /// 路線地図画面で使用するクラスを設定
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="regioData"></param>
        public DataEditFormCtrlRegioMapCalcView(DataCenter dataCenter, RegioData regioData)
        {
            // LogWrite reads this DataCenter later for the log writer and the current station.
            DataCenter = dataCenter;
            RegioData = regioData;

            //初期化処理
            Initialize();

            //画面タイトル
            this.ViewTitle = Properties.Resources.DataEditSubMenu_FormControl;
        }

        /// <summary>
        /// The view reads MethodType from this object on every Calc, draw and log call. Changing it
        /// between calls switches which stored result is shown, drawn or logged.
        /// </summary>
        private RegioData RegioData
        {
            get;
            set;
        }

        private CadDraw CadDraw
        {
            get;
            set;
        }

        /// <summary>
        /// Result of the last length calculation. It stays null until Calc runs for a length
        /// method; until then LogWrite_Length writes nothing and returns false.
        /// </summary>
        private CalcRegioLength CalcRegioLength
        {
            get;
            set;
        }

        /// <summary>
        /// Result of the last area calculation. Its TaiList supplies the diagonal lines drawn by
        /// DrawRegioArea, and it stays null until Calc runs for an area method.
        /// </summary>
        private CalcRegioArea CalcRegioArea
        {
            get;
            set;
        }

        /// <summary>
        /// One layer name shared by every instance. The layer is created in OnCadControlDrawBase,
        /// deleted and recreated in DrawRegioLine, and removed in OnDeleteLayer.
        /// </summary>
        private static string LayerName = "RegioLength";

        /// <summary>
        /// 初期化処理
        /// Viewの表示項目リストを生成
        /// </summary>
        private void Initialize()
        {
            // ViewList holds the rows shown on screen; Calc clears and refills this same list
            // object rather than replacing it.
            ViewList = new List<BaseViewObject>();
        }

        #endregion

        #region 主処理

        /// <summary>
        /// Runs the calculation for the current method, stores the new calculator in its field and
        /// refreshes the result rows. It returns false with the rows untouched when the input is
        /// rejected or the calculator fails. A method type outside the four handled values also
        /// returns false.
        /// </summary>
        public bool Calc()
        {
            // Both lists are indexed in step: area triangles built from measured points are drawn
            // using the same positions in RegioPointList. For area methods, a count mismatch is
            // rejected here before any result is replaced.
            if (IsSurround(RegioData.MethodType) && RegioData.MeasurePointList.Count != RegioData.RegioPointList.Count)
            {
                MesBox.ShowError(Properties.Resources.CommonMessage_CalculationFailed);
                return false;
            }

            // ViewResult takes the list by ref but never reassigns it, so clearing and adding act
            // directly on ViewList.
            var list = this.ViewList;
            switch (RegioData.MethodType)
            {
                case DataEditFormCtrlRegioMapView.MethodType.Area:
                case DataEditFormCtrlRegioMapView.MethodType.AreaAll:
                    
                    // The new object replaces the previous result before calculating, so after a
                    // failed Calc the field holds the failed attempt, not the last good result.
                    CalcRegioArea = new CalcRegioArea();

                    if (CalcRegioArea.Calc(RegioData.MeasurePointList) == true)
                    {
                        // ViewResult picks the calculator from MethodType, so the length result
                        // passed here is ignored for area methods.
                        ViewResult(RegioData, CalcRegioArea, this.CalcRegioLength, ref list);
                        return true;
                    }
                    break;

                case DataEditFormCtrlRegioMapView.MethodType.Length:                
                case DataEditFormCtrlRegioMapView.MethodType.LengthAll:
                    
                    CalcRegioLength = new CalcRegioLength();

                    // Route points give the plan length, and the measured list is searched by
                    // point ID for the measured length.
                    if (CalcRegioLength.Calc(RegioData.MeasurePointList, RegioData.RegioPointList) == true)
                    {
                        ViewResult(RegioData, this.CalcRegioArea, CalcRegioLength, ref list);
                        return true;
                    }
                    break;
            }

            return false;            
        }

        /// <summary>
        /// Clears the list, then adds one row per value: 3D and plan area for area methods, or plan
        /// length, measured length and difference for length methods. It returns false when either
        /// argument is null, the needed calculator is null or the method is not handled. In the
        /// last two cases the list is left empty.
        /// </summary>
        private static bool ViewResult(RegioData regioData, CalcRegioArea calcRegioArea, CalcRegioLength calcRegioLength, ref List<BaseViewObject> list)
        {
            if (regioData != null && list != null)
            {
                list.Clear();

                switch (regioData.MethodType)
                {
                    case DataEditFormCtrlRegioMapView.MethodType.Area:
                    case DataEditFormCtrlRegioMapView.MethodType.AreaAll:
                        
                        if (calcRegioArea != null)
                        {
                            // Areas go through the area formatter; the lengths below use the
                            // general ToString.
                            ListTool.AddList(Properties.Resources.DataEditFormCtrlView_Areas3D, AppResources.ToStringArea(calcRegioArea.Areas3D), ref list);
                            ListTool.AddList(Properties.Resources.DataEditFormCtrlView_Areas2D, AppResources.ToStringArea(calcRegioArea.Areas2D), ref list);
                            return true;
                        }
                        break;

                    case DataEditFormCtrlRegioMapView.MethodType.Length:
                    case DataEditFormCtrlRegioMapView.MethodType.LengthAll:
                        
                        if (calcRegioLength != null)
                        {
                            ListTool.AddList(Properties.Resources.DataEditFormCtrlList_Plan, AppResources.ToString(calcRegioLength.PlanLength), ref list);
                            ListTool.AddList(Properties.Resources.DataEditFormCtrlList_Measure, AppResources.ToString(calcRegioLength.MeasureLength), ref list);
                            ListTool.AddList(Properties.Resources.DataEditFormCtrlView_DiffLength, AppResources.ToString(calcRegioLength.DiffLength), ref list);
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        #endregion

        #region ログ記録処理

        /// <summary>
        /// Logs the stored result of the last Calc for the current method and shows the recorded
        /// message only when a record was written. It returns false when the matching calculator is
        /// still null or the method is not handled.
        /// </summary>
        public bool LogWrite()
        {
            bool ret = false;

            switch (RegioData.MethodType)
            {
                case DataEditFormCtrlRegioMapView.MethodType.Area:
                case DataEditFormCtrlRegioMapView.MethodType.AreaAll:
                
                    // The values logged are those from the most recent Calc; nothing is
                    // recalculated here.
                    ret = LogWrite_Area(DataCenter, this.CalcRegioArea);
                    break;

                case DataEditFormCtrlRegioMapView.MethodType.Length:
                case DataEditFormCtrlRegioMapView.MethodType.LengthAll:

                    ret = LogWrite_Length(DataCenter, this.CalcRegioLength);
                    break;
            }

            if (ret == true)
            {
                MesBox.ShowRecordLogMessage();
            }
            return ret;
        }
        
        /// <summary>
        /// Writes one record, bracketed by LogStart and LogEnd, under the area tag: Areas3D under
        /// the slope-area attribute and Areas2D under the plane-area attribute, both as formatted
        /// strings. It writes nothing and returns false when either argument is null.
        /// </summary>
        private static bool LogWrite_Area(DataCenter dataCenter, CalcRegioArea calcRegioArea)
        {
            if (dataCenter != null && calcRegioArea != null)
            {
                LogRecord logRecord = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                logRecord.LogStart(TagNo.SvdFormCtrlAreaEdit);
                logRecord.LogOutValue(AtrNo.SvFrm_SlopeAera, AppResources.ToStringArea(calcRegioArea.Areas3D));
                logRecord.LogOutValue(AtrNo.SvFrm_PlaneArea, AppResources.ToStringArea(calcRegioArea.Areas2D));
                logRecord.LogEnd();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Same record shape as LogWrite_Area, but under the length tag, and the three Distance
        /// values are passed without formatting.
        /// </summary>
        private static bool LogWrite_Length(DataCenter dataCenter, CalcRegioLength calcRegioLength)
        {
            if (dataCenter != null && calcRegioLength != null)
            {
                LogRecord logRecord = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                logRecord.LogStart(TagNo.SvdFormCtrlLengthEdit);
                //図上距離
                logRecord.LogOutValue(AtrNo.SvFrm_PlnLength, calcRegioLength.PlanLength);
                //計測距離
                logRecord.LogOutValue(AtrNo.SvFrm_MsrLength, calcRegioLength.MeasureLength);
                //較差
                logRecord.LogOutValue(AtrNo.SvFrm_DiffLength, calcRegioLength.DiffLength);

                logRecord.LogEnd();
                return true;
            }
            return false;
        }

        #endregion

        #region ポップアップメニュー

        /// <summary>
        /// ポップアップメニュー「地図」
        /// </summary>
        public override List<SelectItemData> PopupMenuMap => this.GetPopupMenuMap_RotateScalePointName();

        #endregion

        #region データ加工

        /// <summary>
        /// 各表示項目のデータ出力
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="viewList"></param>
        /// <returns></returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // No rows come from this path; the result rows are produced by Calc through
            // ViewResult.
            return false;
        }

        #endregion

        #region Cad処理

        /// <summary>
        /// Cad画面初期化処理
        /// </summary>
        /// <param name="cadcontrol"></param>
        /// <remarks>Viewフォーム用Cadファイルに、フォーム用のレイヤを作成し、図形を書く処理を記入する。</remarks>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            // Sets up the drawing objects and draws according to the method. Any exception is
            // shown to the user instead of leaving this override.
            try
            {
                RoadCadControl roadCadControl = cadcontrol as RoadCadControl;

                var viewList = this.ViewList;

                if (roadCadControl != null)
                {
                    // The CadDraw built here is also what OnDeleteLayer needs later to remove the
                    // layer.
                    this.RoadCadControl = roadCadControl;
                    this.CadDraw = new CadDraw(roadCadControl);

                    // DrawRegioLine deletes and recreates this same layer before it draws lines.
                    this.CadDraw.CreateLayer(LayerName);

                    switch (RegioData.MethodType)
                    {
                        case DataEditFormCtrlRegioMapView.MethodType.Area:
                        case DataEditFormCtrlRegioMapView.MethodType.AreaAll:
                            // Uses the area result of the last Calc. If Calc has not run, only the
                            // route and its points are drawn, without diagonals.
                            DrawRegioArea(this.CadDraw, RegioData.RegioPointList, this.CalcRegioArea);
                            break;

                        case DataEditFormCtrlRegioMapView.MethodType.Length:
                        case DataEditFormCtrlRegioMapView.MethodType.LengthAll:
                            DrawRegioLength(this.CadDraw, RegioData.RegioPointList);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Draws the route with normal width and the surround flag set, then one line per diagonal
        /// from the area result. The diagonal indices come from the measured list but are drawn at
        /// route point coordinates, which relies on the equal counts checked in Calc. It returns
        /// false when the area result is null, even though the route has already been drawn.
        /// </summary>
        private bool DrawRegioArea(CadDraw cadDraw, List<DataEditFormCtrlRegioMapView.ComposedPointRegio> regioPointList, CalcRegioArea calcRegioArea)
        {
            if (cadDraw != null && regioPointList != null)
            {
                DrawRegioData(cadDraw, regioPointList, LayerName, false, 1);

                if (calcRegioArea != null)
                {
                    for (int i = 0; i < calcRegioArea.TaiList.Count; ++i)
                    {
                        Coordinate sCoord = regioPointList[calcRegioArea.TaiList[i].ten1_idx].Coordinate;
                        Coordinate eCoord = regioPointList[calcRegioArea.TaiList[i].ten2_idx].Coordinate;

                        // Colour 1 matches the colour DrawRegioData passes for the route lines.
                        cadDraw.DrawLine(sCoord, eCoord).ColorNumber = 1;
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Draws the route with wide lines and without the surround flag. It returns true whenever
        /// cadDraw is present.
        /// </summary>
        private bool DrawRegioLength(CadDraw cadDraw, List<DataEditFormCtrlRegioMapView.ComposedPointRegio> regioPointList)
        {
            if (cadDraw != null)
            {
                DrawRegioData(cadDraw, regioPointList, LayerName, true, 1);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the route lines first and then, for each point, its code and a status icon. The
        /// mode flag only selects the line width applied in callBack, while color is forced onto
        /// every line.
        /// </summary>
        private bool DrawRegioData(CadDraw cadDraw, List<DataEditFormCtrlRegioMapView.ComposedPointRegio> regioPointList, string layerName, bool mode, int color)
        {
            if (cadDraw != null && regioPointList != null)
            {
                DrawRegioLine(cadDraw, regioPointList, layerName, mode, color);

                //成果点の描画
                for (int i = 0; i < regioPointList.Count; i++)
                {
                    ComposedPoint cPoint = regioPointList[i];

                    cadDraw.DrawPoint(cPoint.Code, cPoint.Coordinate);

                    //表示するアイコン番号を設定
                    int iconNum = cPoint.MeasuredFormCtrl == true ? Resource.Drawable.PointGreen: Resource.Drawable.PointRed;                    
                    // Green marks a point with a field measurement and red one without, so the map
                    // shows which points are still unmeasured.
                    cadDraw.DrawIcon(iconNum, cPoint.Coordinate);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the styling state that callBack reads, then passes callBack to DrawMapMain. The
        /// three fields are set before that call because callBack depends on them.
        /// </summary>
        private void DrawRegioLine(CadDraw cadDraw, List<DataEditFormCtrlRegioMapView.ComposedPointRegio> regioPointList, string layerName, bool mode, int color)
        {                
            //レイヤーの削除
            cadDraw.DeleteLayer(layerName);

            //レイヤーの生成
            cadDraw.CreateLayer(layerName, true);

            // Measured state of the whole route. It decides the line colour only when no colour is
            // forced.
            this.CadLine_Measured = DataEditFormCtrlRegioMapView.IsMeasured(regioPointList);
            this.CadLine_Width = mode;
            m_DrawRegioLineColor = color;

            // IsSurround tells DrawMapMain whether the method is an area method; Calc uses the
            // same test for its count check.
            DataEditFormCtrlRegioMapView.DrawMapMain(regioPointList, cadDraw, IsSurround(RegioData.MethodType), new EventHandler(callBack));
        }

        private bool CadLine_Measured
        {
            get;
            set;
        }

        private bool CadLine_Width
        {
            get;
            set;
        }

        /// <summary>
        /// Styles one drawn line: width 3 for length drawing, and the forced colour when one is
        /// stored. Otherwise colour 3 is used for a measured route and 1 for an unmeasured one.
        /// That last branch is reached only when m_DrawRegioLineColor is negative.
        /// </summary>
        private void callBack(object sender, EventArgs e)
        {
            // The direct cast throws InvalidCastException if the sender is not a CadLineEntity.
            CadLineEntity cadLine = (CadLineEntity)sender;

            //線幅
            if (CadLine_Width == true)
            {
                // Only length drawing widens lines; area drawing leaves the width as created.
                cadLine.LineWidth = 3;
            }

            if (m_DrawRegioLineColor >= 0)
            {
                cadLine.ColorNumber = m_DrawRegioLineColor;
            }
            else
            {
                cadLine.ColorNumber = this.CadLine_Measured == true ? 3 : 1;
            }
        }
        
        /// <summary>
        /// Cad画面更新処理
        /// </summary>
        /// <param name="entList"></param>
        /// <param name="me"></param>
        /// <param name="func"></param>
        /// <remarks>Cad画面の更新（図形の追加・削除・移動）を行った時にCadの状態を更新する処理を記入する。</remarks>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
        }

        /// <summary>
        /// True for Area and AreaAll, and false for every other value, including both length
        /// methods.
        /// </summary>
        private static bool IsSurround(DataEditFormCtrlRegioMapView.MethodType type)
        {
            switch (type)
            {
                case DataEditFormCtrlRegioMapView.MethodType.Area:
                case DataEditFormCtrlRegioMapView.MethodType.AreaAll:
                    
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// 画面が切り替わる際に削除する処理
        /// </summary>
        /// <param name="cadControl"></param>
        /// <remarks>OnCadControlDrawBaseで作成したCadと、それに付随するリソース（レイヤ・図形編集・図形選択について変更があった場合は、OnCadControlDrawBaseを呼び出した処理を元に戻す処理記入する）</remarks>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            try
            {
                // CadDraw is set only once OnCadControlDrawBase has run with a RoadCadControl, so
                // this check skips deletion when nothing was drawn.
                if (this.CadDraw != null)
                {
                    this.CadDraw.DeleteLayer(LayerName);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }

    /// <summary>
    /// Treats the measured points, in list order, as a closed polygon, splits it into triangles and
    /// sums their 3D and plan areas. Diagonals come from CalcAutoSansya; triangles are then found
    /// by matching edges.
    /// </summary>
    internal class CalcRegioArea
    {
        /// <summary>
        /// One diagonal, stored as two zero-based indices into the measured point list.
        /// </summary>
        public struct taikaku
        {
            public int ten1_idx;
            public int ten2_idx;
        };

        public CalcRegioArea()
        {
            TaiList = new List<taikaku>();
        }

        /// <summary>
        /// Diagonals from the last Calc that got past the null check. The list is cleared at the
        /// start of such a Calc, and the view reads it to draw the diagonals.
        /// </summary>
        public List<taikaku> TaiList
        {
            get;
            set;
        }

        /// <summary>
        /// Sum of the 3D triangle areas. It is reset and summed only when the diagonal calculation
        /// succeeds; otherwise it keeps its previous value.
        /// </summary>
        public Distance Areas3D
        {
            get;
            private set;
        }

        public Distance Areas2D
        {
            get;
            private set;
        }

        /// <summary>
        /// 面積計算
        /// </summary>
        public bool Calc(List<FormControlMeasurePoint> measurePointList)
        {
            // A null list returns false with no warning and leaves TaiList untouched.
            if(measurePointList != null)
            {
                this.TaiList.Clear();

                CalcAutoSansya autoSansya = new CalcAutoSansya();
                autoSansya.AutoSansyaInit();

                // Points are registered in list order with one-based numbers, so list index i
                // becomes point i + 1, with N, E and Z from the survey coordinate.
                for (int i = 0; i < measurePointList.Count; ++i)
                {
                    autoSansya.HenkaTenSet(i + 1, measurePointList[i].SurveyCoordinate.Coordinate.N, measurePointList[i].SurveyCoordinate.Coordinate.E, measurePointList[i].SurveyCoordinate.Coordinate.Z);
                }

                // A result of 0 means the diagonals were computed; any other code shows a warning
                // and returns false.
                int iret = (int)autoSansya.AutoSansy();
                if (iret == 0)
                {
                    // Totals restart at zero, so each successful Calc reports only its own
                    // triangles.
                    Areas3D = (Distance)0.0;
                    Areas2D = (Distance)0.0;

                    for(int i=0; i <autoSansya.GetAutoTaikakuCnt();++i)
                    {
                        long idx1 = 0;
                        long idx2 = 0;

                        // The overload taking an index fills the endpoints of diagonal i, as
                        // one-based point numbers.
                        autoSansya.GetAutoTaikakuCnt(i, ref idx1, ref idx2);

                        // Converts back to zero-based list indices; for example, numbers 1 and 3
                        // become indices 0 and 2.
                        idx1 -= 1;
                        idx2 -= 1;

                        taikaku t ;
                        t.ten1_idx = (int)idx1;
                        t.ten2_idx = (int)idx2;

                        TaiList.Add(t);
                    }

                    var resultData = Make3Ten(measurePointList, TaiList);

                    if (resultData != null)
                    {
                        foreach (var data in resultData)
                        {
                            Coordinate[] triangle = new Coordinate[3];

                            triangle[0] = measurePointList[(int)data.ano].SurveyCoordinate.Coordinate;
                            triangle[1] = measurePointList[(int)data.bno].SurveyCoordinate.Coordinate;
                            triangle[2] = measurePointList[(int)data.cno].SurveyCoordinate.Coordinate;

                            // Each triangle adds its 3D area and its plan area from the same three
                            // coordinates, so both totals cover the same triangles.
                            Distance areas3D = (Distance)BasicCalc3D.GetTriangleArea3D(triangle);
                            this.Areas3D = this.Areas3D + areas3D;
                            this.Areas2D = this.Areas2D + (Distance)BasicCalc2D.GetPolygonArea(triangle);
                        }
                    }

                    return true;
                }

                MesBox.ShowWarning(Properties.Resources.DataEditFormCtrlMessage_NonTaikakuCalc);
            }
            return false;
        }

        /// <summary>
        /// Runs in three steps: build the edge list, find triangles from edges that share
        /// endpoints, then keep the first Count - 2 triangles.
        /// </summary>
        private static List<TrianglePoint> Make3Ten(List<FormControlMeasurePoint> measurePointList, List<taikaku> _Tkaku)
        {
            List<CompJoho> listshudou = GetAreaData(measurePointList, _Tkaku);

            if (listshudou != null)
            {
                List<TrianglePoint> listTriangle = FindAreaPoint(listshudou);

                if (listTriangle != null)
                {
                    return GetAreaData(measurePointList, listTriangle);
                }
            }
            return null;
        }

        /// <summary>
        /// An edge as a pair of list indices. Its direction does not matter, because FindAreaPoint
        /// checks both orders.
        /// </summary>
        private struct CompJoho
        {  // 比較情報
            public long ano;	// 始点
            public long bno;	// 終点
        }

        /// <summary>
        /// A triangle as three list indices, where ano is the vertex shared by the two edges that
        /// formed it.
        /// </summary>
        private struct TrianglePoint
        {   // 三角点情報
            public long ano; // 頂点A
            public long bno; // 頂点B
            public long cno; // 頂点C
        }

        /// <summary>
        /// 面積出力のための準備
        /// </summary>
        /// <param name="measurePointList">現地盤データのリスト</param>
        /// <param name="_Tkaku">三辺計算の結果</param>
        /// <returns></returns>
        private static List<CompJoho> GetAreaData(List<FormControlMeasurePoint> measurePointList, List<taikaku> _Tkaku)
        {
            // Builds the closed boundary first, then adds each diagonal twice. For 4 points the
            // boundary is (3,0), (0,1), (1,2), (2,3), and a diagonal (0,2) then adds two (0,2)
            // entries. A diagonal with a negative index is left out.
            long Before_no = 0;
            List<CompJoho> ch = new List<CompJoho>();

            for (int i = 0; i < measurePointList.Count; i++)
            {
                // The first point links back to the last point, which closes the polygon.
                if (i == 0)
                {
                    CompJoho cj;
                    cj.ano = measurePointList.Count - 1;
                    cj.bno = i;
                    ch.Add(cj);
                    Before_no = i;
                }
                else
                {
                    CompJoho cj;
                    cj.ano = Before_no;
                    cj.bno = i;
                    ch.Add(cj);
                    Before_no = i;
                }
            }

            for (int i = 0; i < _Tkaku.Count; ++i)
            {
                if (_Tkaku[i].ten1_idx >= 0 && _Tkaku[i].ten2_idx >= 0)
                {
                    CompJoho cj;
                    cj.ano = _Tkaku[i].ten1_idx;
                    cj.bno = _Tkaku[i].ten2_idx;
                    ch.Add(cj);

                    CompJoho cj1;
                    cj1.ano = _Tkaku[i].ten1_idx;
                    cj1.bno = _Tkaku[i].ten2_idx;
                    ch.Add(cj1);
                }
            }
            return ch;
        }

        /// <summary>
        /// 　三角点探索
        /// </summary>
        /// <param name="_Cmp"></param>
        /// <returns></returns>
        private static List<TrianglePoint> FindAreaPoint(List<CompJoho> _Cmp)
        {
            long[] edge2 = new long[2];   
            List<TrianglePoint> _TPoint = new List<TrianglePoint>();

            int n = _Cmp.Count;
            // For each edge i, looks for a later edge j sharing an endpoint, then a still later
            // edge k joining the two far ends. The first match gives the triangle (shared vertex,
            // far end of i, far end of j), so each edge i yields at most one triangle. With the
            // 4-point edges above, (3,0) with (2,3) and (0,2) gives (3,0,2), and (0,1) with (1,2)
            // and (0,2) gives (1,0,2).
            for (int i = 0; i < n - 1; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    // Edge i's end is tried only when its start is not shared with j, so for a
                    // given j only one shared vertex is ever tested.
                    if (_Cmp[i].ano == _Cmp[j].ano || _Cmp[i].ano == _Cmp[j].bno)
                    {
                        if (_Cmp[i].ano == _Cmp[j].ano)
                        {
                            edge2[0] = _Cmp[i].bno;
                            edge2[1] = _Cmp[j].bno;
                        }
                        else if (_Cmp[i].ano == _Cmp[j].bno)
                        {
                            edge2[0] = _Cmp[i].bno;
                            edge2[1] = _Cmp[j].ano;
                        }

                        for (int k = j + 1; k < n; k++)
                        {
                            if (edge2[0] == _Cmp[k].ano && edge2[1] == _Cmp[k].bno)
                            {
                                TrianglePoint tp;
                                tp = SetSankaku(_Cmp[i].ano, edge2[0], edge2[1]);
                                _TPoint.Add(tp);
                                // Setting j to n also ends the middle loop, so the search moves
                                // straight on to the next edge i.
                                j = n;
                                break;
                            }
                            if (edge2[0] == _Cmp[k].bno && edge2[1] == _Cmp[k].ano)
                            {
                                TrianglePoint tp;
                                tp = SetSankaku(_Cmp[i].ano, edge2[0], edge2[1]);
                                _TPoint.Add(tp);
                                j = n;
                                break;
                            }
                        }
                    }
                    else if (_Cmp[i].bno == _Cmp[j].ano || _Cmp[i].bno == _Cmp[j].bno)
                    {
                        if (_Cmp[i].bno == _Cmp[j].ano)
                        {
                            edge2[0] = _Cmp[i].ano;
                            edge2[1] = _Cmp[j].bno;
                        }
                        else if (_Cmp[i].bno == _Cmp[j].bno)
                        {
                            edge2[0] = _Cmp[i].ano;
                            edge2[1] = _Cmp[j].ano;
                        }

                        for (int k = j + 1; k < n; k++)
                        {
                            if (edge2[0] == _Cmp[k].ano && edge2[1] == _Cmp[k].bno)
                            {
                                TrianglePoint tp;
                                tp = SetSankaku(_Cmp[i].bno, edge2[0], edge2[1]);
                                _TPoint.Add(tp);
                                j = n;
                                break;
                            }
                            if (edge2[0] == _Cmp[k].bno && edge2[1] == _Cmp[k].ano)
                            {
                                TrianglePoint tp;
                                tp = SetSankaku(_Cmp[i].bno, edge2[0], edge2[1]);
                                _TPoint.Add(tp);
                                j = n;
                                break;
                            }
                        }
                    }
                }
            }
            return _TPoint;
        }
        
        /// <summary>
        /// 三角形ポイント作成
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        private static TrianglePoint SetSankaku(long a, long b, long c)
        {
            TrianglePoint t = new TrianglePoint();
            t.ano = a;
            t.bno = b;
            t.cno = c;
            return t;
        }
        
        /// <summary>
        /// 面積に必要な三角形ポイントのみ取得
        /// </summary>
        /// <param name="measurePointList"></param>
        /// <param name="listSankaku"></param>
        /// <returns></returns>
        private static List<TrianglePoint> GetAreaData(List<FormControlMeasurePoint> measurePointList, List<TrianglePoint> listSankaku)
        {
            // Keeps the first Count - 2 triangles in the order found, which is the number of
            // triangles a polygon with Count vertices splits into. With 4 points, both triangles
            // from the example above are kept.
            List<TrianglePoint> _TPointOut = new List<TrianglePoint>();

            for (int i = 0; i < measurePointList.Count - 2; i++)
            {
                _TPointOut.Add(listSankaku[i]);
            }
            return _TPointOut;
        }
    }

    /// <summary>
    /// Compares the route length from planned coordinates with the length between the matching
    /// measured points. The values stay DataEmpty until Calc succeeds.
    /// </summary>
    internal class CalcRegioLength
    {
        /// <summary>
        /// 図上距離
        /// </summary>
        public Distance PlanLength
        {
            get;
            private set;
        }

        /// <summary>
        /// 計測距離
        /// </summary>
        public Distance MeasureLength
        {
            get;
            private set;
        }

        /// <summary>
        /// 較差
        /// </summary>
        public Distance DiffLength
        {
            get;
            private set;
        }

        public CalcRegioLength()
        {
            // DataEmpty marks that there is no result yet, and a failed Calc leaves these values
            // in place.
            this.PlanLength = Distance.DataEmpty;
            this.MeasureLength = Distance.DataEmpty;
            this.DiffLength = Distance.DataEmpty;
        }

        /// <summary>
        /// 距離計算
        /// </summary>
        /// <param name="measurePointList"></param>
        /// <param name="regioPointList"></param>
        /// <returns></returns>
        public bool Calc(List<FormControlMeasurePoint> measurePointList, List<DataEditFormCtrlRegioMapView.ComposedPointRegio> regioPointList)
        {
            Distance pLength, mLength;
            if (CalcLengthMain(measurePointList, regioPointList, out pLength, out mLength))
            {
                this.PlanLength = pLength;                
                this.MeasureLength = mLength;                
                // The difference passes the measured length first and the plan length second to
                // RoundCalc.Subtract.
                this.DiffLength = RoundCalc.Subtract(mLength, pLength);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 距離計算のメイン処理
        /// </summary>
        /// <param name="measurePointList"></param>
        /// <param name="regioPointList"></param>
        /// <param name="planLength"></param>
        /// <param name="measureLength"></param>
        /// <returns></returns>
        private static bool CalcLengthMain(List<FormControlMeasurePoint> measurePointList, List<DataEditFormCtrlRegioMapView.ComposedPointRegio> regioPointList, out Distance planLength, out Distance measureLength)
        {
            // Both totals start at zero, so null input returns false with zero outputs instead of
            // unassigned ones.
            planLength = (Distance)0.0;
            measureLength = (Distance)0.0;

            if (measurePointList != null && regioPointList != null)
            {
                // Segments are summed within each group only; no segment joins the last point of
                // one group to the first point of the next.
                int count = DataEditFormCtrlRegioMapView.GetRagioGroupCount(regioPointList);

                for (int i = 0; i < count; ++i)
                {
                    List<DataEditFormCtrlRegioMapView.ComposedPointRegio> regioGroup = DataEditFormCtrlRegioMapView.GetRegioGroupList(regioPointList, i);

                    // Takes consecutive pairs: a group of 3 points gives segments 0-1 and 1-2, and
                    // a one-point group gives none.
                    for (int j = 0, jcount = regioGroup.Count - 1; j < jcount; ++j)
                    {
                        int s = j;
                        int e = j + 1;

                        Coordinate sCoord = regioGroup[s].Coordinate;
                        Coordinate eCoord = regioGroup[e].Coordinate;

                        // Plan length counts every segment, but measured length counts a segment
                        // only when both ends have a measured point. An unmeasured end therefore
                        // lowers the measured total but not the plan total.
                        planLength = planLength + sCoord.CalcSlopeDistance(eCoord);

                        // Matching is by point ID, not by list position, so here the measured list
                        // need not follow route order or have the same count.
                        FormControlMeasurePoint sPoint = FindSurveyData(measurePointList, regioGroup[s].ComposedPntID);
                        FormControlMeasurePoint ePoint = FindSurveyData(measurePointList, regioGroup[e].ComposedPntID);


                        if (sPoint != null && ePoint != null)
                        {
                            sCoord = sPoint.SurveyCoordinate.Coordinate;
                            eCoord = ePoint.SurveyCoordinate.Coordinate;

                            measureLength = measureLength + sCoord.CalcSlopeDistance(eCoord);
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first measured point whose TargetPointID equals the given ID. It returns
        /// null when the list is null, the ID has no value or nothing matches.
        /// </summary>
        private static FormControlMeasurePoint FindSurveyData(List<FormControlMeasurePoint> measurePointList, int? composedPntID)
        {
            if (measurePointList != null && composedPntID.HasValue)
            {
                return measurePointList.Find(input => input.TargetPointID == composedPntID);
            }
            return null;
        }
    }
}
