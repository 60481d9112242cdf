/*
 * Two CAD controls for a road screen draw a vertical profile and a cross-section, plus two small
 * data holders. VerticalCadControl reads PVI rows for the current vertical from the database and
 * draws them in order as lines and arcs, with one running pen position that every segment starts
 * from and moves. XSectionCadControl copies a cross-section's composed points, draws segments,
 * points, icons and center lines into one layer, and sizes the view from a height and width range.
 * Selecting an entity leads, through a point path or a line path, to a delegate that fills
 * SelectedItemMessage. XSectionLineInfoEx adds display strings to segment info, and
 * RoadComposedPntData pairs a cross-section with a selected point index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 選択されたパラメータを格納するクラス
    /// </summary>
    public class RoadComposedPntData
    {
        /// <summary>
        /// 断面データ
        /// </summary>
        private XSection m_XSection = new XSection();

        /// <summary>
        /// 選択中のデータ番号
        /// </summary>
        public int m_SelectedIndex = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RoadComposedPntData()
        {
            // The index -1 means no point is selected, and the Coordinate getter then returns an
            // empty Coordinate.
            this.m_SelectedIndex = -1;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RoadComposedPntData(XSection xSection, int selectedIndex)
        {
            this.m_XSection = xSection;
            this.m_SelectedIndex = selectedIndex;
        }
        
        /// <summary>
        /// プロパティー:断面データ
        /// </summary>
        public XSection XSection
        {
            // The setter accepts null; the Coordinate getter checks for null before it reads
            // composed points.
            set { m_XSection = value; }
            get { return m_XSection; }
        }
        
        /// <summary>
        /// プロパティー:選択中のデータ番号
        /// </summary>
        public int SelectedIndex
        {
            set { m_SelectedIndex = value; }
            get { return m_SelectedIndex; }
        }

        /// <summary>
        /// プロパティー:ComposedPntの座標　読み込みのみ
        /// </summary>
        public Coordinate Coordinate
        {
            get
            {
                if (m_XSection != null)
                {
                    // The index must lie in [0, Count). For example, with 3 composed points,
                    // indexes 0 to 2 return that point's coordinate, and -1 or 3 fall through to
                    // an empty Coordinate.
                    if (0 <= m_SelectedIndex && m_SelectedIndex < m_XSection.ComposedPoints.Count)
                    {
                        return this.m_XSection.ComposedPoints[m_SelectedIndex].Coordinate;
                    }
                    else
                    {
                        return new Coordinate();
                    }
                }
                else
                {
                    return new Coordinate();
                }
            }
        }

        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="input">入力</param>
        public void Copy(RoadComposedPntData input)
        {
            // The input is read without a null check, so a null input throws
            // NullReferenceException.
            this.m_SelectedIndex = input.SelectedIndex;
            this.m_XSection = input.XSection;
        }
    }

    /// <summary>
    /// 追加・編集画面の縦断図
    /// </summary>
    public class VerticalCadControl : BaseCadControl
    {
        /// <summary>
        /// 構造体:曲線計算用
        /// </summary>
        private struct CurveCalcPrm
        {
            /// <summary>
            /// theta is the direction from the previous PVI to this one. alpha comes from the
            /// change in grade, phai = alpha + theta is the outgoing direction, and tl is the
            /// tangent length from the PVI to each end of the curve.
            /// </summary>
            public double theta;
            public double alpha;
            public double phai;
            public double tl;
        }

        /// <summary>
        /// The pen position. The first PVI sets it, and each DrawLine or DrawCurve call starts here
        /// and then moves it to the segment's end, so segments must be drawn in list order.
        /// </summary>
        private Coordinate m_CoordSt;
        private CadDraw m_CadDraw;

        /// <summary>
        /// Constructor
        /// </summary>
        public VerticalCadControl()
        {
            MenuItemAzimuth     = false;
            // CadDraw is given this control and draws the Vertical layer into it.
            m_CadDraw = new CadDraw(this);
        }

        public VerticalCadControl(DataCenter dc)
        {
            // Unlike the parameterless constructor, this one leaves MenuItemAzimuth at its
            // inherited value.
            this.m_CadDraw = new CadDraw(this);
        }

        public void SetupData(DataCenter dataCenter)
        {
            // The list is null when the DataCenter or its connection is missing, when the query
            // returns null, or when it returns no rows. All three cases take the else branch.
            List<DbPVIPnt> pviSelect = GetPVIPntListFromDB(dataCenter);

            if(pviSelect != null)
            {
                SetDisplayRate(100);
                // The Vertical layer is deleted and recreated, so each call draws into an empty
                // layer. The order is: draw the profile, draw the names, Regen, AdjustPointSize,
                // then set the final display rate of 500.
                m_CadDraw.DeleteLayer("Vertical");

                m_CadDraw.CreateLayer("Vertical", true);

                DrawData(dataCenter, pviSelect);
                AddXSectionName(dataCenter, pviSelect);

                Regen();
                AdjustPointSize();
                SetDisplayRate(500);
            }
            else
            {
                // With no rows, the layer is still deleted so that an earlier profile does not
                // stay on screen.
                m_CadDraw.DeleteLayer("Vertical");
            }
        }


        #region 描画の詳細データ作成
        /// <summary>
        /// データベースからPVIPnt検索
        /// </summary>
        /// <returns></returns>
        private List<DbPVIPnt> GetPVIPntListFromDB(DataCenter dc)
        {
            // dc.Vertical is not checked here; only the DataCenter and its connection are.
            if (dc == null || dc.DBConnection == null)
            {
                return null;
            }

            List<DbPVIPnt> pviSelect = DbPVIPnt.GetPVIPntListFromDB(dc.DBConnection, dc.Vertical.VerticalID);
            if (pviSelect == null)
            {
                return null;
            }

            if (0 == pviSelect.Count)
                return null;

            return pviSelect;
        }


        /// <summary>
        /// 描画用データを計算する
        /// </summary>
        private void DrawData(DataCenter dc, List<DbPVIPnt> pvi)
        {
            // Coordinates put elevation (PH) first and station (CumulativeDist) second. The first
            // row only sets the starting pen position, which is why the loop starts at index 1.
            m_CoordSt = new Coordinate((double)pvi[0].PH,
                                  (double)pvi[0].CumulativeDist);

            for (int i = 1; i < pvi.Count; i++)
            {
                // Setting VCL to 0 changes the row in the caller's list. An end point without a
                // nonzero VCR therefore counts as an intermediate point and is drawn as a line.
                if (pvi[i].PVItype == VerticalPviType.EndPoint)
                {
                    pvi[i].VCL = 0;
                }

                // A row with VCL and VCR both missing or zero is drawn as a straight line to the
                // PVI. A nonzero VCR, or a VCL that is present and not NaN, makes it a curve. Any
                // other row is also drawn as a line.
                if (IsIntermediatePoint(pvi[i]))
                {
                    // T1,T2,VP が全て 0の場合
                    // 描画しないその場合ラインで描画する
                    DrawLine(pvi[i]);
                }
                else if ((pvi[i].VCR.HasValue &&
                          (0 !=
                           RoundCalc.Compare(pvi[i].VCR, 0)))
                         ||
                          (pvi[i].VCL.HasValue &&
                           !double.IsNaN((double)pvi[i].VCL)))
                {
                    // 曲線描画する場合

                    CurveCalcPrm prm = new CurveCalcPrm();
                    DbPVIPnt dispPVIPnt = new DbPVIPnt();

                    // dispPVIPnt comes back as pvi[i] itself, not a copy. CalcCurvePrm may write
                    // VCL and VCR into that row before DrawCurve reads it.
                    prm = this.CalcCurvePrm(pvi, i, out dispPVIPnt);

                    DrawCurve(dispPVIPnt, prm);
                }
                else
                {
                    // 曲線かつ T1,T2,VP が全て 0以外の場合
                    // ラインで描画する
                    DrawLine(pvi[i]);
                }
            }
        }

        /// <summary>
        /// 中間点ならtrueを返す。
        /// PVIの種類が曲線点で、T1,T2,VPが全て0のときはtrue
        /// </summary>
        /// <returns>中間点ならtrue</returns>
        private static bool IsIntermediatePoint(DbPVIPnt pvic)
        {
            // Returns true only when both VCL and VCR are absent or compare equal to 0 through
            // RoundCalc.Compare.
            if ((!pvic.VCL.HasValue) ||
                (0 == RoundCalc.Compare(pvic.VCL, 0)))
            {
                if ((!pvic.VCR.HasValue) ||
                    (0 == RoundCalc.Compare(pvic.VCR, 0)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Grades are rise over run. Example: previous PVI at PH 10, station 0; this one at PH 12,
        /// station 100; next at PH 11, station 200. Then tanP = 0.02, tanA = -0.01, alpha =
        /// atan(-0.03) ≈ -0.030, theta = atan2(2, 100) ≈ 0.020, and phai ≈ -0.010.
        /// </summary>
        private CurveCalcPrm CalcCurvePrm(List<DbPVIPnt> pvi, int i, out DbPVIPnt pvic)
        {
            pvic = pvi[i];       // ここから出力

            Distance tanP = 0;           // 起終点以外では　ここから更に計算
            Distance tanA = 0;
            DbPVIPnt pviPrev_show = pvic;    // 表示用PVI 外側2点のどちらかと同じもの
            // At i = 0 the previous point stays this PVI, so tanP is 0 and theta is atan2(0, 0) =
            // 0. DrawData never passes 0, because its loop starts at 1.
            if (0 < i)
            {
                pviPrev_show = pvi[i - 1];
                tanP = (pvic.PH - pviPrev_show.PH) / (pvic.CumulativeDist - pviPrev_show.CumulativeDist);
            }
            DbPVIPnt pviNext_show = pvic;
            // For the last row the next point stays this PVI, so tanA is 0 and alpha measures only
            // the incoming grade.
            if (i < pvi.Count - 1)
            {
                pviNext_show = pvi[i + 1];
                tanA = (pviNext_show.PH - pvic.PH) / (pviNext_show.CumulativeDist - pvic.CumulativeDist);
            }

            CurveCalcPrm prm = new CurveCalcPrm();

            prm.theta = Math.Atan2((double)(pvic.PH - pviPrev_show.PH), 
                                   (double)(pvic.CumulativeDist - pviPrev_show.CumulativeDist));

            prm.alpha = Math.Atan((double)(tanA - tanP));
            prm.phai = prm.alpha + prm.theta;
            prm.tl = 0;

            // VCR takes precedence over VCL when both are present. Example: VCR 1000 and alpha
            // -0.030 give tl = |1000 * tan(-0.015)| ≈ 15.0.
            if (pvic.VCR.HasValue)
            {// 曲線半径で計算する場合
                // r   は 絶対値でなければならない。
                prm.tl = Math.Abs((double)(pvic.VCR * (Distance)Math.Tan(0.5 * prm.alpha)));
            }
            else if (pvic.VCL.HasValue)
            {// 曲線長さで計算する場合
                // A NaN VCL is treated as 0, which then gives a radius of 0 and a tangent length
                // of 0.
                if (double.IsNaN((double)pvic.VCL))
                {
                    pvic.VCL = 0;
                }

                // -pvic.VCL / (tanA - tanP); は 負値になり　絶対値使わないと マズイ
                pvic.VCR = (Distance)Math.Abs((double)(pvic.VCL / (tanA - tanP)));
                // The radius is derived as |VCL / (tanA - tanP)| and written back into the row.
                // Example: VCL 30 with a grade change of -0.03 gives VCR 1000. If the radius comes
                // out infinite, as when both grades are equal, DCException is thrown.
                if (double.IsInfinity((double)pvic.VCR))
                {
                    throw new DCException(DCException.IDType.ErrorUndefined);
                }

                // r は 絶対値でなければならない。
                prm.tl = Math.Abs((double)(pvic.VCR * (Distance)Math.Tan(0.5 * prm.alpha)));
            }

            return prm;
        }

        /// <summary>曲線の描画</summary>
        private void DrawCurve(DbPVIPnt pvic, CurveCalcPrm prm)
        {
            #region 曲線始点の計算と描画

            // The first call uses no sweep and draws the straight run to the curve's start
            // point; the second uses the sweep and draws the arc.
            double angleDeg = -1.0 * prm.alpha;  // ラジアン 時計回りが正なので - をつける
            // The curve start is the PVI minus tl along the incoming direction theta. Example: PVI
            // (12, 100), tl 15 and theta 0.020 give a start of about (11.70, 85.00).
            double eastDiff = (double)(pvic.CumulativeDist - (Distance)(prm.tl * Math.Cos(prm.theta)));
            double nordDiff = (double)(pvic.PH - (Distance)(prm.tl * Math.Sin(prm.theta)));
            DrawCurve(nordDiff, eastDiff, 0.0);

            #endregion 曲線始点の計算と描画

            #region 曲線終点の計算と描画

            // The curve end is the PVI plus tl along the outgoing direction phai. Example: with
            // phai -0.010 the end is about (11.85, 115.00). The arc from the start point ends
            // here.
            eastDiff = (double)(pvic.CumulativeDist + (Distance)(prm.tl * Math.Cos(prm.phai)));
            nordDiff = (double)(pvic.PH + (Distance)(prm.tl * Math.Sin(prm.phai)));

            DrawCurve(nordDiff, eastDiff, angleDeg);

            #endregion 曲線終点の計算と描画
        }


        /// <summary>
        /// The bulge is tan(ca / 4) and is read back from the entity before being passed to
        /// m_CadDraw. With ca 0 it is 0, a straight run. Example: ca 0.030 gives a bulge of about
        /// 0.0075. The pen then moves to the end point.
        /// </summary>
        private void DrawCurve(double n, double e, double ca)
        {
            Coordinate coordEd = new Coordinate(n, e);
            CadLineEntity entity = new CadLineEntity(m_CoordSt, coordEd);
            entity.Bulge = Math.Tan(ca * 0.25);

            m_CadDraw.DrawCurve(m_CoordSt, coordEd, (Distance)entity.Bulge);

            m_CoordSt = coordEd;
        }

        /// <summary>
        /// A straight segment from the pen to the row's (PH, CumulativeDist) point. The pen then
        /// moves there for the next row.
        /// </summary>
        private void DrawLine(DbPVIPnt pvic)
        {
            Coordinate coordEd = new Coordinate((double)pvic.PH, (double)pvic.CumulativeDist);
            m_CadDraw.DrawLine(m_CoordSt, coordEd);

            m_CoordSt = coordEd;
        }
        #endregion 描画の詳細データ作成

        /// <summary>
        /// Every row, including the first, gets a point named from the cross-section found at its
        /// station. ForceDrawPoint is set only after all points are drawn.
        /// </summary>
        private void AddXSectionName(DataCenter dataCenter, List<DbPVIPnt> pvi)
        {
            for (int i = 0; i < pvi.Count; i++)
            {
                Coordinate coord = new Coordinate((double)pvi[i].PH,
                                                  (double)pvi[i].CumulativeDist);
                string strName = XSectionControlEx.GetXsectionName(dataCenter, pvi[i].CumulativeDist);
                SurveyCoordinate data = new SurveyCoordinate(coord);
                data.PointName = strName;
                m_CadDraw.DrawPoint(data);
            }

            ForceDrawPoint = true;
        }
    }

    /// <summary>
    /// 追加・編集画面のXSection用CadControlExクラス
    /// </summary>
    public class XSectionCadControl : BaseCadControl
    {
        /// <summary>
        /// Defaultの値を設定するクラス
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// 線分情報表示
            /// </summary>
            public static readonly bool InfoVisible = false;

            /// <summary>
            /// 管理点の色を変える
            /// </summary>
            public static readonly bool ChangeControlSectColor = true;
        }

        /// <summary>
        /// m_XSection keeps the last valid section passed to SetupData. m_cpList is filled from
        /// that section's points in the same order, and line selection later indexes it with a line
        /// entity's DataHandle.
        /// </summary>
        private XSection m_XSection;
        private List<ComposedPoint> m_cpList = new List<ComposedPoint>();

        /// <summary>
        /// XSectionレイヤ
        /// </summary>
        private const string Const_SectionLayerName = "section";

        /// <summary>
        /// XSectionレイヤ
        /// </summary>
        private CadLayer m_LayerSection;

        /// <summary>
        /// Constructor
        /// </summary>
        public XSectionCadControl()
        {
            // The two flags take the DefaultValue settings: no segment info, and control sections
            // change color.
            this.InfoVisible = XSectionCadControl.DefaultValue.InfoVisible;
            this.ChangeControlSectColor = XSectionCadControl.DefaultValue.ChangeControlSectColor;
            this.MenuItemAzimuth = false;   // XSectionでは使用しない
            this.MenuItemNameType = false;   // 点名を表示しない
        }

        /// <summary>
        /// 線分情報表示を行うプロパティー
        /// </summary>
        public bool InfoVisible { get; set; }

        /// <summary>
        /// 管理点を黒くするか青くするかを切り替える
        /// </summary>
        public bool ChangeControlSectColor { get; set; }

        /// <summary>
        /// XSectionレイヤ名
        /// </summary>
        public string LayerName_XSection
        {
            get { return Const_SectionLayerName; }
        }

        /// <summary>
        /// 中心線に対し左方向が－
        /// </summary>
        public Distance CLLengthDirection
        {
            // Returns -1 for river sections, so their points, segments and icons are drawn
            // mirrored left to right. Example: CLLength 3.5 is drawn at -3.5. With no section
            // loaded, it is 1.
            get { return IsStructureTypeRiver(m_XSection) ? -1.0 : 1.0; }
        }

        /// <summary>
        /// 構造物が河川占用であればtrueを返す
        /// そうでなければ、falseを返す
        /// </summary>
        /// <param name="xSection">XSection</param>
        /// <returns>構造物が河川占用であればtrue</returns>
        public static bool IsStructureTypeRiver(XSection xSection)
        {
            if (xSection == null)
            {
                return false;
            }

            // Only StructureType.River and StructureType.PaviorRiver count as river types.
            if ((xSection.StructureType != StructureType.River) &&
                (xSection.StructureType != StructureType.PaviorRiver))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 選択アイテムの情報を返すプロパティ
        /// </summary>
        public string SelectedItemMessage { get; set; }

        /// <summary>
        /// 主な論理データの中からデータを選択するために使用
        /// </summary>
        /// <param name="xSection">XSection</param>
        public void SetupData(XSection xSection)
        {
            // The short form draws no icons and uses the non-black color for control sections.
            SetupData(xSection, false, false);
        }


        /// <summary>
        /// 主な論理データの中からデータを選択するために使用
        /// </summary>
        /// <param name="xSection">XSection</param>
        /// <param name="iconDisp">アイコン表示</param>
        /// <param name="black">事前測量入力画面向け</param>
        public void SetupData(XSection xSection, bool iconDisp, bool black)
        {
            // The layer is reset before the input checks. An unusable section therefore leaves an
            // empty layer while m_XSection and m_cpList keep their earlier values.
            DeleteLayer(ref m_LayerSection);
            CreateLayer(ref m_LayerSection);

            if (xSection == null || m_cpList == null)
            {
                return;
            }

            if (xSection.ComposedPoints == null)
            {
                return;
            }

            // データが0点の時
            if (xSection.ComposedPoints.Count == 0)
            {
                return;
            }

            m_XSection = xSection;

            #region XSectionの取得

            // Clearing first means repeated calls do not pile up points; the list ends up with
            // exactly the section's points.
            m_cpList.Clear();

            for (int i = 0; i < xSection.ComposedPoints.Count; i++)
            {
                m_cpList.Add(xSection.ComposedPoints[i]);
            }

            #endregion XSectionの取得

            #region 左右幅、高さのMaxMinを求める
            // prm starts with infinite bounds. DrawXSection fills it, and DrawCenterLine then
            // needs it, so that order must stay.
            MaxMin prm = new MaxMin();
            #endregion

            #region XSectionを描画する

            DrawXSection(black, ref prm, this.m_LayerSection);

            #endregion XSectionを描画する

            #region 測点毎の点を描画する

            // Points are drawn after the segments, so they sit on top of them in the same layer.
            DrawComposedPoint(iconDisp, m_LayerSection);

            #endregion 測点毎の点を描画する

            #region 中心線を描画する

            // The fixed 50 x 50 size gives CalcMaxMin an aspect ratio of 1, whatever the real
            // control size is.
            DrawCenterLine(new Size(50, 50), ref prm, m_LayerSection);
            #endregion

            #region SetScaleの全画面表示

            // Point size is adjusted before ZoomExtent fits the view to the drawn layer.
            this.AdjustPointSize();
            this.ZoomExtent();

            #endregion SetScaleの全画面表示
        }

        #region レイヤ処理
        /// <summary>
        /// レイヤーを作る
        /// </summary>
        private void CreateLayer(ref CadLayer layer)
        {
            // A new layer is made only when the reference is null. DeleteLayer clears the
            // reference for this reason.
            if (layer == null)
            {
                layer = CreateCadLayer(LayerName_XSection, true);
                AddLayer(layer);
            }
        }

        /// <summary>
        /// レイヤーを削除する
        /// </summary>
        private void DeleteLayer(ref CadLayer layer)
        {
            if (layer != null)
            {
                // The layer is removed by name and the reference is cleared, so the next
                // CreateLayer builds a fresh one.
                DeleteLayer(layer.Name);
                layer = null;
            }
        }

        #endregion レイヤ処理

        #region 道路断面処理

        #region 道路断面処理-線分を引く
        /// <summary>
        /// XSectionを描画する
        /// </summary>
        private void DrawXSection(bool black, ref MaxMin prm, CadLayer layer) 
        {
            List<ComposedPoint> cpList = this.m_cpList;
            XSection xs = this.m_XSection;
            if (cpList != null && xs != null)
            {
                if (cpList.Count > 0)
                {
                    // With n points there are n - 1 segments. A single point only sets the range
                    // through Init and draws no segment.
                    prm.Init((double)cpList[0].Height, (double)cpList[0].CLLength);
                }

                for (int i = 0; i < (cpList.Count - 1); i++)
                {
                    #region 高さ＆中心線からの距離を計算する

                    ComposedPoint cp = cpList[i];
                    Distance h0 = cp.Height;     // 高さ＆中心線からの距離を計算する
                    // An empty height is drawn at 0. The range below, however, uses the raw Height
                    // and CLLength, without the direction factor.
                    if (h0 == Distance.DataEmpty)
                        h0 = (Distance)0;
                    Coordinate coordSt
                        = new Coordinate(h0, cp.CLLength * this.CLLengthDirection);

                    ComposedPoint cpNext = cpList[i + 1];
                    Distance h1 = cpNext.Height;
                    if (h1 == Distance.DataEmpty)
                        h1 = (Distance)0;
                    Coordinate coordEd
                        = new Coordinate(h1, cpNext.CLLength * this.CLLengthDirection);

                    int sectcolor;
                    // A control section is drawn in color 0 when black is set and in 1 otherwise.
                    // Segments of any other section always use 0.
                    if (true == xs.ControlSect)
                    {
                        if (black)
                        {
                            sectcolor = 0;   // 黒
                        }
                        else
                        {
                            sectcolor = 1;   // 青
                        }
                    }
                    else
                    {
                        sectcolor = 0;   // 黒
                    }


                    #endregion

                    // The loop keeps going even when a segment is skipped, so the range still
                    // takes in every point.
                    if (IsDrawXSection(i))
                    {
                        DrawStraightLine(coordSt, coordEd, i, sectcolor, layer);
                    }

                    #region Maxの求め方を変更　 2008/08/13
                    // Each pass adds point i, and the last pass also adds the final point. Example
                    // with 3 points: pass 0 adds p0, pass 1 adds p1 and p2.
                    prm.Set((double)cp.Height, (double)cp.CLLength);

                    if (i == (cpList.Count - 2))
                    {
                        prm.Set((double)cpNext.Height, (double)cpNext.CLLength);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 線分を描画するのに適している場合はtrueを返す
        /// そうでなければ、falseを返す
        /// </summary>
        /// <param name="i">点の番号</param>
        /// <returns>線分を描画するのに適している場合はtrue</returns>
        private bool IsDrawXSection(int i)
        {
            List<ComposedPoint> cpList = this.m_cpList;
            // Both neighbors must be found, or no segment is drawn.
            ComposedPoint a = Util.Find<ComposedPoint>(cpList, i);
            ComposedPoint b = Util.Find<ComposedPoint>(cpList, i + 1);

            if (a != null && b != null)
            {
                // 右端では描画しない
                if (a.CLLength > b.CLLength)
                {
                    if (a.ComposedPnt.BuildFormID != b.ComposedPnt.BuildFormID)
                        return false;

                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 道路断面処理-点を描画する
        /// <summary>
        /// 測点の表示位置は線路の右方向がプラスなので逆に
        /// </summary>
        private bool DrawComposedPoint(bool iconDisp, CadLayer layer)
        {
            // Reads the section's own point list rather than m_cpList. After SetupData both hold
            // the same points, and the label is each point's Code.
            XSection xs = this.m_XSection;
            if (xs != null && xs.ComposedPoints != null)
            {
                int i = 0;
                foreach (ComposedPoint cp in xs.ComposedPoints)
                {
                    #region 高さ＆中心線からの距離を計算する
                    Distance h0 = cp.Height;     // 高さ＆中心線からの距離を計算する
                    if (h0 == Distance.DataEmpty)
                        h0 = (Distance)0;
                    Coordinate coord
                        = new Coordinate(h0, cp.CLLength * this.CLLengthDirection);
                    #endregion

                    // 表示する文字は測点名...
                    DrawPoint(coord, cp.Code, i, layer, string.Empty);
                    // Icons are added only when SetupData is called with iconDisp set.
                    if (iconDisp)
                    {
                        DrawIcon(cp, layer);
                    }
                    i++;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        private void DrawIcon(ComposedPoint pt, CadLayer layer)
        {
            if (null != pt)
            {
                Android.Graphics.Drawables.Drawable image = null;

                // A measured-form control point gets the green image even if it is also a control
                // point. A point that is neither gets no icon.
                if (pt.MeasuredFormCtrl)
                {
                    image = AppResources.GetImage(Resource.Drawable.PointGreen);
                }
                else if (pt.Control)
                {
                    image = AppResources.GetImage(Resource.Drawable.PointRed);
                }

                if (null != image)
                {
                    // The icon position applies CLLengthDirection, like the point and
                    // segment positions.
                    Coordinate coord = new Coordinate(pt.Height, pt.CLLength * this.CLLengthDirection);
                    // Unlike the point and segment drawing, an empty height is not replaced with 0
                    // here.
                    DrawIcon(coord, image, layer);
                }
            }
        }

        /// <summary>
        /// Nothing is drawn unless the section has points and CalcMaxMin succeeds. The adjusted
        /// height range sets the length of both vertical lines.
        /// </summary>
        private void DrawCenterLine(Size clientSize, ref MaxMin prm,
                                          CadLayer layer)
        {
            // 時間がかかるため拡大率は固定する
            {
                XSection xs = this.m_XSection;
                if (xs != null && xs.ComposedPoints != null &&
                    xs.ComposedPoints.Count > 0 &&
                    prm != null && CalcMaxMin(clientSize, ref prm) == true)
                {
                    // 路肩線の描画
                    DrawStraightLine(new Coordinate(prm.MaxHeight, 0.0),
                                     new Coordinate(prm.MinHeight, 0.0), layer);

                    // 中心線の描画
                    ComposedPoint cpCter = xs.ComposedPoints.
                        Find(delegate (ComposedPoint cp)
                             {
                                 // A center point at CLLength 0 would fall on the line just drawn
                                 // at width 0, so only an offset center line is drawn, with dots,
                                 // and only the first match is used.
                                 return ((cp.LocationType == LocationType.Center) &&
                                         (cp.CLLength != 0.0));
                             }
                         );

                    // 断面データ有り
                    if (cpCter != null)
                    {
                        DrawStraightLine(new Coordinate(prm.MaxHeight, cpCter.CLLength * CLLengthDirection),
                                         new Coordinate(prm.MinHeight, cpCter.CLLength * CLLengthDirection), layer).LineStyle = CadEntity.LineStyle.DOT;
                    }
                }
            }
        }

        /// <summary>
        /// PrmのMaxHeight、MinHeight、MaxWidth、MinWidthについてクライアント領域をはみ出ないように直す
        /// </summary>
        internal static bool CalcMaxMin(System.Drawing.Size clientSize, ref MaxMin prm)
        {
            // Only infinite or NaN heights are reset to 0; widths are never changed here.
            prm.InitAsInfinit();
            
            // A zero client width returns false, and the caller then draws no center lines.
            if (clientSize.Width != 0)
            {
                double clientWHRate = (double)clientSize.Height / (double)clientSize.Width;  // クライアント領域の縦横比
                double diffWidth = prm.DiffWidth;
                double diffHeight = prm.DiffHeight;
                double diffHWRate = 0.0;        // 高さと幅を換算したもの
                if (diffWidth != 0)
                {
                    diffHWRate = diffHeight / diffWidth;        // 高さと幅を換算したもの
                }

                // If the client area is relatively taller than the data, the height range is
                // widened around its middle to match. Example: client ratio 1, widths -5 to 5,
                // heights 100 to 102 give a ratio of 0.2, so heights become 96 to 106. If the
                // width range is 0, the height range collapses to its average.
                if (clientWHRate > diffHWRate)
                {
                    double heightAvg = (prm.MaxHeight + prm.MinHeight) / 2;
                    prm.MaxHeight = heightAvg + diffWidth * clientWHRate / 2;
                    prm.MinHeight = heightAvg - diffWidth * clientWHRate / 2;
                }
                // diffHeight was taken before the widening. A flat section therefore gains ±12.5
                // on a client height of 50, on top of any widening.
                if (diffHeight == 0)
                {
                    prm.MaxHeight += clientSize.Height / 4.0;
                    prm.MinHeight -= clientSize.Height / 4.0;
                }

                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #endregion

        #region この画面でこれまで処理していた内容
        /// <summary>
        /// セットアップしたデータを削除する
        /// </summary>
        public void DeleteSetupData()
        {
            // Clearing the layer reference means the next SetupData creates the layer again.
            DeleteLayer(ref m_LayerSection);
        }

        public static XSectionLineInfo CalcXSectionLineInfo(ComposedPoint composedPointBase, ComposedPoint composedPoint)
        {
            return XSectionLineInfo.CalcXSectionLineInfo(composedPointBase, composedPoint);
        }

        /// <summary>
        /// ライブラリ用の座標値クラスに変換
        /// </summary>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public Coordinate ConvertCoordinate(ComposedPoint pnt)
        {
            // Uses the same axis order and direction as drawing, but an empty height is not
            // replaced with 0. A null point gives an empty Coordinate.
            if (pnt == null)
                return new Coordinate();

            return new Coordinate(pnt.Height, pnt.CLLength * this.CLLengthDirection);
        }
        #endregion

        #region 選択したオブジェクトの情報を取得する
        #region 入口メソッド
        /// <summary>
        /// The instance methods are passed as delegates so that the static helpers can set
        /// SelectedItemMessage through them. On failure the message is cleared.
        /// </summary>
        public bool SetSelectedItemInfo(CadControl.SelectEntityEventArgs e)
        {
            bool ret = SetSelectedItemInfoMain(this.m_XSection, e, this.m_cpList,
                                     this.SelectedPointEntityFunction,
                                     this.SelectedLineEntityFunction);

            if (!ret)
            {
                this.SelectedItemMessage = string.Empty;
            }

            return ret;
        }

        private static bool SetSelectedItemInfoMain(XSection xSection, CadControl.SelectEntityEventArgs e, List<ComposedPoint> cpList,
                                               SelectedPointEntityDelegate funcA, SelectedLineEntityDelegate funcB)
        {
            if (xSection != null && e != null)
            {
                // The placeholder has an empty name. If no point entity is selected, or the
                // selected point has an empty name, the line path is taken; otherwise the first
                // point entity is used.
                CadPointEntity pt = new CadPointEntity(new Coordinate(), string.Empty, string.Empty);

                foreach (CadEntity enti in e.EntityList)
                {
                    if (enti.Type == CadEntity.EntityType.Point)
                    {
                        pt = (CadPointEntity)enti;
                        break;
                    }
                }

                if (pt.Name != string.Empty)
                {
                    return SetSelectedItemInfoPoint(xSection, pt, funcA);
                }
                else
                {
                    return SetSelectedItemInfoItem(e, cpList, funcB);
                }
            }

            return false;
        }
        #endregion

        #region 測点の場合
        /// <summary>
        /// Has the same shape as SelectedPointEntityFunction, which SetSelectedItemInfo passes in
        /// as funcA.
        /// </summary>
        private delegate bool SelectedPointEntityDelegate(XSection xSection, ComposedPoint cp);

        private static bool SetSelectedItemInfoPoint(XSection xSection, CadPointEntity pt, SelectedPointEntityDelegate funcA)
        {
            if (pt != null && xSection != null && xSection.ComposedPoints != null)
            {
                // The composed point is matched by Code against the entity's name, and the first
                // match is used.
                ComposedPoint cp = xSection.ComposedPoints.Find(delegate(ComposedPoint input) { return (input.Code == pt.Name); });
                if (cp != null && funcA != null)
                {
                    return funcA(xSection, cp);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false when no message text could be built.
        /// </summary>
        internal bool SelectedPointEntityFunction(XSection xSection, ComposedPoint cp)
        {
            this.SelectedItemMessage = SelectedPointEntityMain(xSection, cp);
            return (!string.IsNullOrEmpty(this.SelectedItemMessage));
        }

        private static string SelectedPointEntityMain(XSection xSection, ComposedPoint cp)
        {
            if (xSection != null && cp != null)
            {
                string strTemp = GetString(Resources.CommonDetail_PointName, cp.Code);

                // 河川占用では中心線からの方向を逆にする
                double clOffsetDirection;
                // Same direction rule as CLLengthDirection, but it uses the section passed in
                // rather than m_XSection.
                if (IsStructureTypeRiver(xSection))
                {
                    clOffsetDirection = -1.0;
                }
                else
                {
                    clOffsetDirection = 1.0;
                }

                strTemp += GetString(Resources.CommonRoad_CLWidth,
                                     AppResources.ToString((Distance)clOffsetDirection * cp.CLLength));

                // 管理値以外でも、全測点の中心を 0 として数値を表示します。
                Distance offset = (xSection.CenterCoordinate.Z == Distance.DataEmpty) ? (Distance)0.0 : xSection.CenterCoordinate.Z;
                strTemp += GetString(Resources.CommonRoad_CLVD,
                                     AppResources.ToString(cp.Height - offset));

                // 座標情報
                CoordinateResources coordRes = new CoordinateResources();
                strTemp += GetString(Resources.CommonDetail_Elevation, AppResources.ToString(coordRes.GetCoordinateThird(cp.Coordinate)));
                strTemp += GetString(coordRes.GetLabelFirstAxis(), AppResources.ToString(coordRes.GetCoordinateFirst(cp.Coordinate), false));
                // The last line is built without a trailing line break.
                strTemp += GetString(coordRes.GetLabelSecondAxis(), AppResources.ToString(coordRes.GetCoordinateSecond(cp.Coordinate), false), false);

                return strTemp;
            }

            return string.Empty;
        }

        /// <summary>
        /// Formats one message line that ends with a line break.
        /// </summary>
        internal static string GetString(string strTitle, string strData)
        {
            return GetString(strTitle, strData, true);
        }

        internal static string GetString(string strTitle, string strData, bool addCRLF)
        {
            if (!string.IsNullOrEmpty(strTitle) && strData != null)
            {
                // Builds "title, two tabs, data", with CRLF when addCRLF is set. An empty title or
                // null data drops the line, but empty data is still shown.
                string format = string.Format("{0}\t\t{1}", strTitle, strData);
                if (addCRLF) format += "\r\n";
                return format;
            }

            return string.Empty;
        }
        #endregion

        #region 線分の場合
        private static bool SetSelectedItemInfoItem(CadControl.SelectEntityEventArgs e, List<ComposedPoint> cpList, SelectedLineEntityDelegate funcB)
        {
            if (e != null && cpList != null)
            {
                // If no line entity is selected, the placeholder's DataHandle is used for the
                // lookup.
                CadLineEntity pl = new CadLineEntity(new Coordinate(), new Coordinate());

                foreach (CadEntity enti in e.EntityList)
                {
                    if (enti.Type == CadEntity.EntityType.Line)
                    {
                        pl = (CadLineEntity)enti;
                        break;
                    }
                }

                // The line's DataHandle is used as an index into cpList to find the segment's
                // starting point.
                ComposedPoint cp = Util.Find<ComposedPoint>(cpList, pl.DataHandle);

                if (cp != null)
                {
                    foreach (ComposedPoint cpTmp in cpList)
                    {
                        // Scans for the first point whose Code starts with "F" and compares its
                        // CLLength with the segment start. The method returns true once such a
                        // point is found, whatever the line helper returns.
                        if (cpTmp.Code.StartsWith("F")
                            &&
                            0 <= pl.DataHandle && pl.DataHandle < cpList.Count)
                        {
                            SetSelectedItemInfoItemMain(pl, cpList, funcB, cpTmp.CLLength, cp.CLLength);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private static bool SetSelectedItemInfoItemMain(CadLineEntity pl, List<ComposedPoint> cpList, SelectedLineEntityDelegate funcB, double clOffset0, double clOffset1)
        {
            if (pl != null && cpList != null)
            {
                XSectionLineInfo data;
                // The point farther in the F point's direction becomes the base. Example: an F
                // point at 6 and a segment start at 2 give (cp[h+1], cp[h]); an F point at -6
                // gives (cp[h], cp[h+1]).
                if (clOffset0 > clOffset1)
                {
                    data = CalcXSectionLineInfo(cpList[pl.DataHandle + 1], cpList[pl.DataHandle]);
                }
                else
                {
                    data = CalcXSectionLineInfo(cpList[pl.DataHandle], cpList[pl.DataHandle + 1]);
                }

                if (data != null)
                {
                    // Wraps the computed info so that every value also has a display string before
                    // it is handed to funcB.
                    XSectionLineInfoEx ex = new XSectionLineInfoEx(data);
                    if (funcB != null)
                    {
                        return funcB(ex);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Has the same shape as SelectedLineEntityFunction, which SetSelectedItemInfo passes in as
        /// funcB.
        /// </summary>
        private delegate bool SelectedLineEntityDelegate(XSectionLineInfoEx input);

        /// <summary>
        /// Same contract as the point delegate: the message is stored, and the result says whether
        /// any text was built.
        /// </summary>
        public bool SelectedLineEntityFunction(XSectionLineInfoEx data)
        {
            this.SelectedItemMessage = SelectedLineEntityMain(data);
            return (!string.IsNullOrEmpty(this.SelectedItemMessage));
        }

        internal static string SelectedLineEntityMain(XSectionLineInfoEx data)
        {
            if (data != null)
            {
                // Five lines: length, relative height, slope, slope ratio and width. Only the last
                // one has no line break.
                string temp = GetString(Resources.RoadManagerXSection_Length, data.LengthStr);
                temp += GetString(Resources.CommonRoad_RelativeHeight, data.HeightStr);
                temp += GetString(Resources.CommonRoad_Slope, data.SlopeStr);
                temp += GetString(Resources.CommonRoad_SlopeRatio, data.SlopeRatioStr);
                temp += GetString(Resources.CommonRoad_HD_XSectionItem, data.LineWidthStr, false);
                return temp;
            }

            return string.Empty;
        }
        #endregion
        #endregion

        #region 内部クラス
        /// <summary>
        /// 左右、高さに関するパラメータを格納するクラス
        /// </summary>
        internal class MaxMin
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public MaxMin()
            {
                // Infinite starting bounds let the first Set replace each of them. Until then both
                // Diff values are negative infinity.
                this.MaxHeight = double.NegativeInfinity;
                this.MinHeight = double.PositiveInfinity;
                this.MaxWidth = double.NegativeInfinity;
                this.MinWidth = double.PositiveInfinity;
            }

            /// <summary>
            /// プロパティ:MaxHeight
            /// </summary>
            public double MaxHeight { get; set; }

            /// <summary>
            /// プロパティ:MinHeight
            /// </summary>
            public double MinHeight { get; set; }

            /// <summary>
            /// プロパティ:MaxWidth
            /// </summary>
            public double MaxWidth { get; set; }

            /// <summary>
            /// プロパティ:MinWidth
            /// </summary>
            public double MinWidth { get; set; }

            /// <summary>
            /// プロパティ:代入できない「DiffHeight:MinHeightをMaxHeightから差し引いたもの」
            /// </summary>
            public double DiffHeight
            {
                get { return this.MaxHeight - this.MinHeight; }
            }

            /// <summary>
            /// プロパティ:代入できない「DiffWidth:MinWidthをMaxWidthから差し引いたもの」
            /// </summary>
            public double DiffWidth
            {
                get { return this.MaxWidth - this.MinWidth; }
            }

            /// <summary>
            /// 初期化
            /// </summary>
            /// <param name="height">High</param>
            /// <param name="width">Width</param>
            public void Init(double height, double width)
            {
                // Collapses both ranges to one point, giving both Diff values 0 until Set widens
                // them.
                this.MinHeight = this.MaxHeight = height;
                this.MinWidth = this.MaxWidth = width;
            }

            /// <summary>
            /// 測定
            /// </summary>
            /// <param name="height">High</param>
            /// <param name="width">Width</param>
            public void Set(double height, double width)
            {
                // Widens each range to include the given point; it never narrows them.
                this.MaxHeight = Math.Max(this.MaxHeight, height);
                this.MinHeight = Math.Min(this.MinHeight, height);
                this.MaxWidth = Math.Max(this.MaxWidth, width);
                this.MinWidth = Math.Min(this.MinWidth, width);
            }

            /// <summary>
            /// 無限大の場合は初期化する
            /// </summary>
            public void InitAsInfinit()
            {
                // Only heights are reset. Widths that are still infinite keep their values.
                if (double.IsInfinity(this.MaxHeight) || double.IsNaN(this.MaxHeight))
                {
                    this.MaxHeight = 0.0;
                }
                if (double.IsInfinity(this.MinHeight) || double.IsNaN(this.MinHeight))
                {
                    this.MinHeight = 0.0;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 選択アイテムを交差点の幅員用にクラスの拡張をしているもの
    /// 拡張したクラスはSetupDataが呼ばれないので設定項目はなし
    /// </summary>
    public class XSectionLineInfoEx : XSectionLineInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="input">入力</param>
        public XSectionLineInfoEx(XSectionLineInfo input)
        {
            // Strings are emptied first, so a null input leaves every display string empty and the
            // numeric values untouched.
            this.Initialize();
            if (input != null)
            {
                this.Length = input.Length;
                this.LengthStr = AppResources.ToString(input.Length);
                this.Height = input.Height;
                this.HeightStr = AppResources.ToString(input.Height);
                this.LineWidth = input.LineWidth;
                this.LineWidthStr = AppResources.ToString(input.LineWidth);
                this.Slope = input.Slope;
                this.SlopeStr = AppResources.ToString_rVp(input.Slope);
                this.SlopeRatio = input.SlopeRatio;
                // The slope is formatted by ToString_rVp and the slope ratio by ToString_rGd,
                // after casting the ratio to Distance.
                this.SlopeRatioStr = AppResources.ToString_rGd((Distance)input.SlopeRatio);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            this.LengthStr = string.Empty;
            this.HeightStr = string.Empty;
            this.LineWidthStr = string.Empty;
            this.SlopeStr = string.Empty;
            this.SlopeRatioStr = string.Empty;
        }

        /// <summary>
        /// 長さ文字
        /// </summary>
        public string LengthStr { get; private set; }

        /// <summary>
        /// 高さ文字
        /// </summary>
        public string HeightStr { get; private set; }

        /// <summary>
        /// 中心からの幅文字
        /// </summary>
        public string LineWidthStr { get; private set; }

        /// <summary>
        /// こう配文字
        /// </summary>
        public string SlopeStr { get; private set; }

        /// <summary>
        /// 勾配比文字
        /// </summary>
        public string SlopeRatioStr { get; private set; }
    }
}
