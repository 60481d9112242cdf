/*
 * Computes the plan area, surface (3D) area and plan perimeter of a closed polygon of survey
 * points. With fewer than three points nothing is computed. If any point lacks a Z value, the
 * polygon area and perimeter come straight from BasicCalc2D and Areas3D stays empty. Otherwise the
 * polygon is split into triangles: three points form one triangle, and for more points
 * CalcAutoSansya supplies diagonals, from which the private helpers build an edge list, find
 * closed triangles and keep the first count − 2. Areas3D and Areas2D are then sums over those
 * triangles.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;
    using ObveDex.Mobile.App.Properties;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.Common.Calculation;

    /// <summary>座標面積計算データクラス</summary>
    public class CogoCalcAreaData
    {
        /// <summary>Initializes a new instance of the <see cref="CogoCalcAreaData" /> class.</summary>
        public CogoCalcAreaData()
        {
            // --- 計算結果のクリア

            this.Clear();
        }

        /// <summary>台角リスト</summary>
        public List<taikaku> TaiList { get; private set; }

        /// <summary>面積(横断図_三次元)</summary>
        public Distance Areas3D { get; private set; }

        /// <summary>面積(横断図)</summary>
        public Distance Areas2D { get; private set; }

        /// <summary>長さ(横断図)</summary>
        public Distance Length { get; private set; }

        /// <summary>計算処理</summary>
        /// <param name="measurePointList">測定点一覧</param>
        /// <returns>処理結果</returns>
        public bool Calc(List<SurveyCoordinate> measurePointList)
        {
            // --- 計算結果のクリア

            this.Clear();

            // --- 連続測量点リストが無い場合は処理しない

            if (measurePointList != null && measurePointList.Count >= 3)
            {
                // --- 存在する連続測量点数分ループ

                int polygonPointCount = measurePointList.Count;
                // The vertex order follows the list order, and the polygon is closed from the last
                // point back to the first.
                Coordinate[] polygonCoodinates = new Coordinate[polygonPointCount];

                for (int n = 0; n < polygonPointCount; n++)
                {
                    polygonCoodinates[n] = measurePointList[n].Coordinate;
                }

                // A single point without Z sends the whole polygon down the plan-only path;
                // TaiList then stays empty and Areas3D stays DataEmpty.
                if (measurePointList.Exists(data => !data.Coordinate.Z.HasValue))
                {
                    // --- XY座標（Z座標が無い場合）を使って計算する
                    this.Areas2D = BasicCalc2D.GetPolygonArea(polygonCoodinates);

                    this.Length = BasicCalc2D.GetPolygonLengh2D(polygonCoodinates);

                    return true;
                }

                // TaiList receives the diagonals for this run only; Clear has already replaced it
                // with a new list.
                this.TaiList.Clear();
                List<TrianglePoint> ansPoints = null;
                // A triangle has no diagonals, so it is used directly as one triangle over indices
                // 0, 1 and 2.
                if (polygonPointCount == 3)
                {
                    TrianglePoint data = default(TrianglePoint);
                    data.ano = 0;
                    data.bno = 1;
                    data.cno = 2;
                    ansPoints = new List<TrianglePoint>();
                    ansPoints.Add(data);
                }
                else
                {
                    // Pattern3 : 3頂点以上の場合 詳細設計書<6.2.5>
                    CalcAutoSansya mCalcSansya = new CalcAutoSansya();

                    // The solver is initialized before the points are set.
                    mCalcSansya.AutoSansyaInit();

                    for (int index = 0; index < polygonPointCount; ++index)
                    {
                        // CalcAutoSansya numbers the points from 1, so index + 1 is passed,
                        // together with the N, E and Z of each point.
                        mCalcSansya.HenkaTenSet(index + 1, measurePointList[index].Coordinate.N, measurePointList[index].Coordinate.E, measurePointList[index].Coordinate.Z);
                    }

                    // Any status other than CompleteSucces ends the calculation with a warning and
                    // false, and the results stay cleared.
                    if (mCalcSansya.AutoSansy() == CalcAutoSansya.SansyaStatus.CompleteSucces)
                    {
                        for (int index = 0; index < mCalcSansya.GetAutoTaikakuCnt(); ++index)
                        {
                            long ten1 = 0;
                            long ten2 = 0;

                            // The overload that takes an index writes the two 1-based point
                            // numbers of that diagonal into ten1 and ten2.
                            mCalcSansya.GetAutoTaikakuCnt(index, ref ten1, ref ten2);

                            // --- 配列は0オリジン
                            ten1 -= 1;
                            // Example: the diagonal between points 1 and 3 becomes indices 0 and
                            // 2, matching measurePointList.
                            ten2 -= 1;

                            taikaku data;
                            data.ten1_idx = (int)ten1;
                            data.ten2_idx = (int)ten2;
                            this.TaiList.Add(data);
                        }

                        // Make3Ten turns the perimeter and the diagonals into triangles over point
                        // indices.
                        ansPoints = Make3Ten(measurePointList, this.TaiList);
                    }
                    else
                    {
                        MesBox.ShowWarning(Resources.DataEditFormCtrlMessage_NonTaikakuCalc);
                        return false;
                    }
                }

                if (ansPoints != null)
                {
                    // The results start at 0 instead of DataEmpty, so the sums below add from
                    // zero.
                    this.Areas3D = 0;
                    this.Areas2D = 0;
                    foreach (var ansP in ansPoints)
                    {
                        Coordinate[] triangle = new Coordinate[3];
                        triangle[0] = measurePointList[(int)ansP.ano].Coordinate;
                        triangle[1] = measurePointList[(int)ansP.bno].Coordinate;
                        triangle[2] = measurePointList[(int)ansP.cno].Coordinate;

                        // The 3D area uses each triangle's heights and is at least as large as its
                        // plan area.
                        Distance tArea3D = BasicCalc3D.GetTriangleArea3D(triangle);
                        this.Areas3D += tArea3D;
                        // The plan area is summed per triangle as well, so Areas2D covers the same
                        // triangles as Areas3D.
                        this.Areas2D += BasicCalc2D.GetPolygonArea(triangle);
                    }
                }

                // The perimeter is measured in plan, including the closing edge, whichever area
                // path was taken.
                this.Length = BasicCalc2D.GetPolygonLengh2D(polygonCoodinates);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the edge list, finds triangles in it, and keeps the first measurePointList.Count
        /// − 2 of them, which is the number of triangles in a triangulated simple polygon.
        /// </summary>
        private static List<TrianglePoint> Make3Ten(List<SurveyCoordinate> measurePointList, List<taikaku> _Tkaku)
        {
            List<CompJoho> cmp = GetAreaData(measurePointList, _Tkaku);

            if (cmp != null)
            {
                List<TrianglePoint> outSankaku = FindAreaPoint(cmp);
                if (outSankaku != null)
                {
                    return GetAreaData(measurePointList, outSankaku);
                }
            }

            return null;
        }

        /// <summary>
        /// An edge between two 0-based point indices.
        /// </summary>
        private struct CompJoho
        {
            public long ano;
            public long bno;
        }

        /// <summary>
        /// A triangle given by three 0-based point indices.
        /// </summary>
        private struct TrianglePoint
        {
            public long ano;
            public long bno;
            public long cno;
        }

        /// <summary>
        /// Builds the edge list: first the perimeter edges in point order, then the diagonals.
        /// Example for four points: (3,0), (0,1), (1,2), (2,3), followed by the diagonals.
        /// </summary>
        private static List<CompJoho> GetAreaData(List<SurveyCoordinate> measurePointList, List<taikaku> _Tkaku)
        {
            long up_no = 0;
            List<CompJoho> cmp = new List<CompJoho>();

            // 周囲線分
            for (int count = 0; count < measurePointList.Count; ++count)
            {
                // 測点数分ループ
                if (count == 0)
                {
                    // 0は一周しての最後と繋がる
                    CompJoho st_comp;
                    // The first edge is the closing edge from the last point back to point 0.
                    st_comp.ano = measurePointList.Count - 1;
                    st_comp.bno = count;
                    cmp.Add(st_comp);
                    up_no = count;
                }
                else
                {
                    CompJoho st_comp;
                    // up_no carries the previous point, so each later edge joins consecutive
                    // points.
                    st_comp.ano = up_no;
                    st_comp.bno = count;
                    cmp.Add(st_comp);
                    up_no = count;
                }
            }

            // 対角線
            for (int count = 0; count < _Tkaku.Count; ++count)
            {
                // Diagonals with a negative index are skipped.
                if (_Tkaku[count].ten1_idx >= 0 && _Tkaku[count].ten2_idx >= 0)
                {
                    // 対角線データ
                    CompJoho st_comp;
                    st_comp.ano = _Tkaku[count].ten1_idx;
                    st_comp.bno = _Tkaku[count].ten2_idx;
                    cmp.Add(st_comp);

                    // 対角線データ
                    CompJoho st_comp2;
                    st_comp2.ano = _Tkaku[count].ten1_idx;
                    st_comp2.bno = _Tkaku[count].ten2_idx;
                    cmp.Add(st_comp2);
                }
            }

            return cmp;
        }

        /// <summary>
        /// Finds triangles as three edges that meet end to end. For each edge 'on' and a later edge
        /// 'no' sharing a vertex, a third edge 'n' after 'no' that joins the two free ends closes a
        /// triangle. A triangle already found is skipped, and setting no = o stops the search for
        /// 'on' after its first new triangle.
        /// </summary>
        private static List<TrianglePoint> FindAreaPoint(List<CompJoho> _Cmp)
        {
            // abc holds the two free ends of the edge pair under test; the third edge must join
            // them.
            long[] abc = new long[2];
            List<TrianglePoint> listSankaku = new List<TrianglePoint>();

            int o = _Cmp.Count;
            for (int on = 0; on < o - 1; ++on)
            {
                for (int no = on + 1; no < o; ++no)
                {
                    // _Comp[on].ano ： _Comp[no].ano　or _Comp[on].ano : _Comp[no].bno
                    if (_Cmp[on].ano == _Cmp[no].ano || _Cmp[on].ano == _Cmp[no].bno)
                    {
                        if (_Cmp[on].ano == _Cmp[no].ano)
                        {
                            abc[0] = _Cmp[on].bno;
                            abc[1] = _Cmp[no].bno;
                        }
                        else
                        {
                            abc[0] = _Cmp[on].bno;
                            abc[1] = _Cmp[no].ano;
                        }

                        for (int n = no + 1; n < o; ++n)
                        {
                            // The third edge is accepted in either direction, as (abc0, abc1) or
                            // as (abc1, abc0).
                            if (abc[0] == _Cmp[n].ano && abc[1] == _Cmp[n].bno)
                            {
                                // A triangle already found from another edge pair only moves on to
                                // the next candidate third edge.
                                if (ContainsSankaku(listSankaku, _Cmp[on].ano, abc[0], abc[1])) { continue; }
                                TrianglePoint add = SetSankaku(_Cmp[on].ano, abc[0], abc[1]);
                                listSankaku.Add(add);
                                // Setting no to o ends the middle loop, so each edge 'on' starts
                                // at most one new triangle.
                                no = o;
                                break;
                            }
                            else if (abc[0] == _Cmp[n].bno && abc[1] == _Cmp[n].ano)
                            {
                                if (ContainsSankaku(listSankaku, _Cmp[on].ano, abc[0], abc[1])) { continue; }
                                TrianglePoint add = SetSankaku(_Cmp[on].ano, abc[0], abc[1]);
                                listSankaku.Add(add);
                                no = o;
                                break;
                            }
                        }
                    }
                         ////上記と逆の場合
                    else if (_Cmp[on].bno == _Cmp[no].ano || _Cmp[on].bno == _Cmp[no].bno)
                    {
                        if (_Cmp[on].bno == _Cmp[no].ano)
                        {
                            abc[0] = _Cmp[on].ano;
                            abc[1] = _Cmp[no].bno;
                        }
                        else
                        {
                            abc[0] = _Cmp[on].ano;
                            abc[1] = _Cmp[no].ano;
                        }

                        for (int n = no + 1; n < o; ++n)
                        {
                            if (abc[0] == _Cmp[n].ano && abc[1] == _Cmp[n].bno)
                            {
                                if (ContainsSankaku(listSankaku, _Cmp[on].bno, abc[0], abc[1])) { continue; }
                                TrianglePoint add = SetSankaku(_Cmp[on].bno, abc[0], abc[1]);
                                listSankaku.Add(add);
                                no = o;
                                break;
                            }
                            else if (abc[0] == _Cmp[n].bno && abc[1] == _Cmp[n].ano)
                            {
                                if (ContainsSankaku(listSankaku, _Cmp[on].bno, abc[0], abc[1])) { continue; }
                                TrianglePoint add = SetSankaku(_Cmp[on].bno, abc[0], abc[1]);
                                listSankaku.Add(add);
                                no = o;
                                break;
                            }
                        }
                    }
                }
            }

            return listSankaku;
        }

        /// <summary>
        /// Matches a triangle with the same three vertices in any order.
        /// </summary>
        private static bool ContainsSankaku(List<TrianglePoint> list, long a, long b, long c)
        {
            return list.Exists(t => (t.ano == a || t.bno == a || t.cno == a) && (t.ano == b || t.bno == b || t.cno == b) && (t.ano == c || t.bno == c || t.cno == c));
        }

        private static TrianglePoint SetSankaku(long a, long b, long c)
        {
            TrianglePoint data = new TrianglePoint();
            data.ano = a;
            data.bno = b;
            data.cno = c;

            return data;
        }

        /// <summary>
        /// Keeps the first Count − 2 triangles in the order they were found. Example: five points
        /// keep three triangles.
        /// </summary>
        private static List<TrianglePoint> GetAreaData(List<SurveyCoordinate> measurePointList, List<TrianglePoint> listSankaku)
        {
            List<TrianglePoint> drawData = new List<TrianglePoint>();

            // 周囲線分
            int count = measurePointList.Count - 2;
            for (int no = 0; no < count; ++no)
            {
                drawData.Add(listSankaku[no]);
            }

            return drawData;
        }

        /// <summary>計算結果のクリア</summary>
        public void Clear()
        {
            // --- 交点リストのクリア

            this.TaiList = new List<taikaku>();

            // --- 面積の計算結果のクリア

            this.Areas3D = Distance.DataEmpty;
            // DataEmpty marks a result as not computed; after a plan-only Calc, Areas3D keeps this
            // value.
            this.Areas2D = Distance.DataEmpty;
            this.Length = Distance.DataEmpty;
        }

        /// <summary>
        /// A diagonal given by two point indices, stored 0-based after Calc converts them.
        /// </summary>
        public struct taikaku
        {
            public int ten1_idx;
            public int ten2_idx;
        }
    }
}
