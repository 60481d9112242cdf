/*
 * Draws a development view of a road, with cumulative distance along the alignment on the
 * horizontal axis and the signed centre-line offset, scaled by a drawing rate, on the vertical
 * axis. SetupData clears and rebuilds two layers. With cross-section data it builds
 * DevelopmentData entries, computes the rate, draws the dashed centre line with station points and
 * joins matching composed points of neighbouring sections. Without sections it draws the centre
 * line from the coordinate lists alone. DrawXSection later marks one section on the second layer
 * as a thick vertical bar, using the rate stored by the last SetupData that had sections, and
 * DrawDevelopment copies another control's drawing and layers into this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 展開図描画クラス
    /// </summary>
    public class DevelopmentCadControl : RoadCadControl
    {
        /// <summary>
        /// Rate shared by every instance. It is written by SetupData only when sections exist and
        /// read by the static CalcXSectionMapPosition, so DrawXSection scales offsets by whichever
        /// rate was set last, or by 1.0 before any was set.
        /// </summary>
        private static double m_Rate = 1.0f;

        //初期表示レイヤ名
        const string Const_DevelopmentName = "DevelopmentName";
        /// <summary>
        /// Layer names given to CreateCadLayer; the delete methods remove layers by the name stored
        /// on the layer object.
        /// </summary>
        const string Const_XSectionName = "DevelopmentXSectionName";

        /// <summary>
        /// 展開図情報
        /// </summary>
        internal class DevelopmentData
        {
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="xsecform">断面図情報</param>
            /// <param name="composedList">合成点情報リスト</param>
            public DevelopmentData(XSectionData xsecform, List<DbComposedPnt> composedList)
            {
                XSecData = xsecform;
                ComposedPntList = composedList;
            }

            /// <summary>
            /// 断面図情報
            /// </summary>
            public XSectionData XSecData { get; set; }

            /// <summary>
            /// 合成点情報リスト
            /// </summary>
            public List<DbComposedPnt> ComposedPntList { get; set; }

            /// <summary>
            /// 累積距離
            /// </summary>
            public Distance CumulativeDist
            {
                get
                {
                    // A missing section or section body yields Distance.DataEmpty instead of
                    // throwing.
                    if (this.XSecData == null || this.XSecData.XSection == null)
                        return Distance.DataEmpty;
                    return this.XSecData.XSection.CumulativDist;
                }
            }

        }

        public DevelopmentCadControl()
        {
            // The azimuth menu flag inherited from the base control is switched off for this view.
            this.MenuItemAzimuth = false;
        }

        /// <summary>
        /// Both layers are null until created; the create and delete methods below keep each
        /// reference in step with the layer added to the base control.
        /// </summary>
        internal CadLayer LayerDevelopment { get; set; }
        internal CadLayer LayerXSection { get; set; }

        /// <summary>
        /// 展開図レイヤーの削除
        /// </summary>
        internal void DeleteLayer_Development()
        {
            if (this.LayerDevelopment != null)
            {
                // Clearing the reference after removal lets CreateLayer_Development build a new
                // layer; while the field is still set, the create call does nothing.
                this.DeleteLayer(this.LayerDevelopment.Name);
                this.LayerDevelopment = null;
            }
        }

        /// <summary>
        /// 展開図レイヤーの作成
        /// </summary>
        internal void CreateLayer_Development()
        {
            // Creates a layer only when none is held, so repeated calls add a single layer; call
            // the delete method first to get an empty one.
            if (this.LayerDevelopment == null)
            {
                this.LayerDevelopment = CreateCadLayer(Const_DevelopmentName, false);
                this.AddLayer(this.LayerDevelopment);
            }
        }

        internal bool VisibleDevelopment
        {
            set
            {
                // Setting visibility before the layer exists does nothing; EditLayer passes the
                // changed flag to the base control.
                if (this.LayerDevelopment != null)
                {
                    this.LayerDevelopment.Visible = value;
                    this.EditLayer(this.LayerDevelopment);
                }
            }
        }

        /// <summary>
        /// 断面レイヤーの削除
        /// </summary>
        public void DeleteLayer_XSection()
        {
            if (this.LayerXSection != null)
            {
                this.DeleteLayer(this.LayerXSection.Name);
                this.LayerXSection = null;
            }
        }

        /// <summary>
        /// 断面レイヤーの作成
        /// </summary>
        internal void CreateLayer_XSection()
        {
            if (this.LayerXSection == null)
            {
                this.LayerXSection = CreateCadLayer(Const_XSectionName, false);
                this.AddLayer(this.LayerXSection);
            }
        }

        internal bool VisibleXSection
        {
            set
            {
                if (this.LayerXSection != null)
                {
                    this.LayerXSection.Visible = value;
                    this.EditLayer(this.LayerXSection);
                }
            }
        }

        /// <summary>
        /// 展開図を指定条件で再描画する
        /// </summary>
        /// <param name="dc"></param>
        public void SetupData(DataCenter dc)
        {
            // DataCenter must be set first because list building, centre-line drawing and
            // labelling all read it.
            this.DataCenter = dc;

            // レイヤー削除
            this.DeleteLayer_Development();
            // レイヤー作成
            this.CreateLayer_Development();

            // Both layers are removed and recreated so that entities from an earlier call do not
            // remain.
            this.DeleteLayer_XSection();
            this.CreateLayer_XSection();

            // 展開図データ作成
            double rate = 1.0f;
            // With no cross-section data the view falls back to the coordinate lists, which draw
            // only the centre line and its points.
            var xsecData = XSectionControlEx.GetGlobalXSectionDataList(dc);
            if (xsecData != null && xsecData.Count > 0)
            {
                List<DevelopmentData> devDataList = SetupDevelopmentDataList(xsecData, out rate);
                // The static rate is refreshed only on this branch; the fallback branch leaves the
                // previous value in place for DrawXSection.
                m_Rate = rate;
                // 展開図データでレイアウト描画
                this.DrawComposedLine(devDataList, rate);
            }
            else
            {
                // なければ座標リストから中心線を描く
                SetupCoordinateDataList();
            }

            // Visibility, extent margin and point size are applied after all entities have been
            // added.
            this.VisibleDevelopment = true;
            this.SetExtentMargin(10);

            this.AdjustPointSize();
        }


        /// <summary>
        /// 展開図情報リストを作成
        /// </summary>
        /// <param name="rate">描画率</param>
        /// <returns>展開図情報リスト</returns>
        private List<DevelopmentData> SetupDevelopmentDataList(List<XSectionData> xsecEdit, out double rate)
        {
            // 各断面図情報の合成点情報を取得し、展開図情報リストを作る
            rate = 1.0f;
            List<DevelopmentData> devDataList = new List<DevelopmentData>();
            // The start values are the opposite extremes, so the first section sets each bound.
            // maxCLOffset stays at MinValue when no section has composed points, which leaves rate
            // at 1.
            double maxCumulativeDist = double.MinValue;
            double minCumulativeDist = double.MaxValue;
            double maxCLOffset = double.MinValue;

            foreach (XSectionData xsecData in xsecEdit)
            {
                // 最大最小を求める
                maxCumulativeDist = Math.Max(maxCumulativeDist, (double)xsecData.XSection.CumulativDist);
                minCumulativeDist = Math.Min(minCumulativeDist, (double)xsecData.XSection.CumulativDist);

                // 合成点情報を取得
                List<DbComposedPnt> composedList = new List<DbComposedPnt>();
                // Composed points are kept in section order; DrawComposedSameCodeLine walks this
                // order and matches points by CP code.
                foreach (ComposedPoint item in xsecData.XSection.ComposedPoints)
                {
                    composedList.Add(item.ComposedPnt);
                }

                // rate用に最大CLOffset算出
                foreach (DbComposedPnt cp in composedList)
                {
                    // The absolute value is used so that points on either side of the centre line
                    // set the same bound.
                    maxCLOffset = Math.Max(maxCLOffset, Math.Abs((double)cp.CLOffset));
                }

                // 断面図情報と合成点情報リストを展開図情報リストに追加
                var devData = new DevelopmentData(xsecData, composedList);
                devDataList.Add(devData);
            }

            // When a horizontal alignment is present, its start distance and length replace the
            // range taken from the sections. The rate then maps the largest offset to half that
            // range. For example, a range of 100 to 300 with a largest offset of 20 gives (200 ×
            // 0.5) / 20 = 5, so that point is drawn 100 units from the centre line. A zero offset
            // or an empty range keeps rate at 1.
            if (DataCenter.Horizontal.HorizontalID != 0)
            {
                //中心線があれば累加距離の範囲をそれで上書きする
                maxCumulativeDist = (double)(DataCenter.Horizontal.CumulativeDist + DataCenter.Horizontal.Length);
                minCumulativeDist = (double)DataCenter.Horizontal.CumulativeDist;
            }
            //描画率を求める（上下パディング分残す）
            if (maxCLOffset > 0 && maxCumulativeDist > minCumulativeDist)
                rate = ((maxCumulativeDist - minCumulativeDist) * 0.5) / maxCLOffset;//見た目の上下パディングを左右のそれに対して半分に

            // 中央線を描く
            this.DrawCenterLine(maxCumulativeDist, minCumulativeDist);

            // The centre line and station points are already on the layer at this point, before
            // the caller adds the composed lines.
            return devDataList;
        }

        /// <summary>
        /// 中央線を描く
        /// </summary>
        /// <param name="maxCumulative">最大累積距離</param>
        /// <param name="minCumulative">最小累積距離</param>
        private void DrawCenterLine(double maxCumulative, double minCumulative)
        {
            // 最大累積距離と最小累積距離の差分で余白幅を求める
            double diff = (maxCumulative - minCumulative) * 0.05;

            // 中心線を描く
            var stpt = new Coordinate(minCumulative - diff, 0);
            // The line extends 5% of the range past each end. With 100 and 300 the margin is 10,
            // so the line spans 90 to 310, and the same 10 is the height of the CL text placed at
            // its right end.
            var edpt = new Coordinate(maxCumulative + diff, 0);
            var cadLine = new CadLineEntity(stpt, edpt);
            cadLine.LineStyle = CadEntity.LineStyle.DASHED;
            // LayerDevelopment must already exist; SetupData creates it before this method is
            // reached.
            cadLine.Layer = this.LayerDevelopment.Name;

            this.AddEntity(cadLine);

            // CLを描く
            var cadText = new CadTextEntity(edpt, "CL", (Distance)diff);
            cadText.Layer = this.LayerDevelopment.Name;
            cadText.Anchor = CadTextEntity.AnchorPosition.HCenter_VBottom;
            this.AddEntity(cadText);

            // 内挿点を描く
            foreach (DbIntermediatePnt ipnt in this.DataCenter.CoordinateControlList.ListMid)
            {
                // Intermediate points outside the inclusive range are skipped; those inside are
                // drawn on the centre line at their distance.
                if ((double)ipnt.CumulativeDist < minCumulative || maxCumulative < (double)ipnt.CumulativeDist) continue;

                this.DrawPoint(new Coordinate((double)ipnt.CumulativeDist, 0), ipnt.PointCtrl.PointName, -1, this.LayerDevelopment, ipnt.PointCtrl.FCode);
            }

            // Element points are filtered the same way and drawn with an empty code string.
            foreach (CoordinateControlList.ElementPnt eleScp in this.DataCenter.CoordinateControlList.ListEMDist)
            {
                if ((double)eleScp.CumulativDist < minCumulative || maxCumulative < (double)eleScp.CumulativDist) continue;

                this.DrawPoint(new Coordinate((double)eleScp.CumulativDist, 0), eleScp.Name, -1, this.LayerDevelopment, string.Empty);
            }
        }

        /// <summary>
        /// 展開図情報リストで展開図を描く
        /// </summary>
        /// <param name="dataList">展開図情報リスト</param>
        /// <param name="rate">描画率</param>
        private void DrawComposedLine(List<DevelopmentData> dataList, double rate)
        {
            DevelopmentData start = null;
            DevelopmentData end = null;
            // Each neighbouring pair is drawn in list order, and each call labels only its start
            // section. So n sections give n − 1 spans and n − 1 labels, and a single section draws
            // nothing. The list is not sorted here, so the drawing follows the order of the source
            // list.
            if (dataList.Count > 0)
            {
                start = dataList[0];
                for (int i = 1; i < dataList.Count; i++)
                {
                    end = dataList[i];
                    this.DrawComposedSameCodeLine(start, end, rate, BaseColor.Blue);
                    start = end;
                }
            }
        }

        /// <summary>
        /// 展開図情報から１Ｏｂｊｅｃｔを作って描く
        /// ＣＰコードが一致した場合のみ
        /// </summary>
        /// <param name="start">展開図情報始点</param>
        /// <param name="end">展開図情報終点</param>
        /// <param name="rate">描画率</param>
        /// <param name="color">描画色</param>
        private void DrawComposedSameCodeLine(DevelopmentData start, DevelopmentData end, double rate, BaseColor color)
        {
            Coordinate coord;
            string xsectionName;

            // Null ends, or the same object at both ends, draw nothing, not even the label.
            if (start == null || end == null) return;
            if (start == end) return;

            // 合成点情報をループして描く
            for (int i = 0; i < start.ComposedPntList.Count; i++)
            {
                DbComposedPnt pt = start.ComposedPntList[i];

                // 終点側で同じCPコードの合成点を探す
                DbComposedPnt endcp = end.ComposedPntList.Find(cp => cp.CPCode == pt.CPCode);
                // Only the first end point with the same CP code is used; a code missing from the
                // end section draws no segment for this point.
                if (endcp != null)
                {
                    // Points lying on the centre line at both ends are skipped.
                    if (pt.CLOffset == (Distance)0.0 && endcp.CLOffset == (Distance)0.0) continue;

                    // For this job type a segment is dropped when the end point's build form has
                    // the Hidden attribute; the start point's build form is not checked.
                    if (DataCenter.JobInfo.JobType == JobType.Muramasa)
                    {
                        DbBuildForm endbf = end.XSecData.BuildForm.Find(bform => bform.BuildFormID == endcp.BuildFormID);

                        if (endbf != null && (endbf.Attributes & DbBuildForm.BuildFormAttribute.Hidden) != 0)
                        {
                            continue;
                        }
                    }

                    // Offsets are multiplied by rate. With rate 5, an offset of −3.5 at distance
                    // 100 gives (100, −17.5), and −4 at 120 gives (120, −20).
                    Coordinate startcoord = new Coordinate((double)start.CumulativeDist, (double)(pt.CLOffset * (Distance)rate));
                    Coordinate endcoord = new Coordinate((double)end.CumulativeDist, (double)(endcp.CLOffset * (Distance)rate));
                    //この2点間の直線を描く
                    this.DrawStraightLine(startcoord, endcoord, (int)color, this.LayerDevelopment);
                }
            }
            // The section label sits on the centre line at the start distance and is named from
            // that distance.
            coord = new Coordinate((double)start.CumulativeDist, 0f);

            xsectionName = XSectionControlEx.GetXsectionName(this.DataCenter, start.CumulativeDist);
            this.DrawPoint(coord, xsectionName, -1, this.LayerDevelopment, string.Empty);
        }

        /// <summary>
        /// データリストを作成
        /// </summary>
        /// <returns>データリスト</returns>
        private List<BaseCoordSelectListView.CoordinateAllList> SetupCoordinateDataList()
        {
            // Builds a list of element and intermediate points ordered by distance and draws the
            // centre line over their span; returns null when there are fewer than two points.
            List<BaseCoordSelectListView.CoordinateAllList> listData = new List<BaseCoordSelectListView.CoordinateAllList>();

            listData.Clear();
            this.AddAllList(listData, this.DataCenter.CoordinateControlList.ListEM);
            this.AddAllList(listData, this.DataCenter.CoordinateControlList.ListMid);

            // Sorting relies on the distances written by AddAllList, because AddToListAll sets
            // each one to DataEmpty.
            this.Sort(listData);

            if (listData.Count >= 2)
            {
                // After the ascending sort, the first entry holds the smallest distance and the
                // last entry the largest. The call passes them so that DrawCenterLine receives the
                // largest as its maximum and the smallest as its minimum.
                double maxCumulative = (double)listData[0].CumulativeDist;
                double minCumulative = (double)listData[listData.Count - 1].CumulativeDist;
                this.DrawCenterLine(minCumulative, maxCumulative);

                return listData;
            }
            return null;
        }

        /// <summary>
        /// Appends each element point, then overwrites the distance of the entry just appended;
        /// this depends on AddToListAll adding at the end of the list.
        /// </summary>
        private void AddAllList(List<BaseCoordSelectListView.CoordinateAllList> data, List<DbElementPnt> coordList)
        {
            for (int i = 0; i < coordList.Count; i++)
            {
                var coord = coordList[i];
                this.AddToListAll(data, coord, 4);

                data[data.Count - 1].CumulativeDist = coordList[i]._CumulativeDist;
            }
        }

        /// <summary>
        /// Same as the element overload but for intermediate points, tagged 16 instead of 4 in
        /// PointTypeT.
        /// </summary>
        private void AddAllList(List<BaseCoordSelectListView.CoordinateAllList> data, List<DbIntermediatePnt> coordList)
        {
            for (int i = 0; i < coordList.Count; i++)
            {
                var coord = coordList[i];
                this.AddToListAll(data, coord, 16);

                data[data.Count - 1].CumulativeDist = coordList[i].CumulativeDist;
            }
        }

        /// <summary>
        /// Creates a list entry with an empty distance, which the caller then fills in.
        /// </summary>
        void AddToListAll(List<BaseCoordSelectListView.CoordinateAllList> data, DbCoordBase coord, int pointTypeT)
        {
            BaseCoordSelectListView.CoordinateAllList all = new BaseCoordSelectListView.CoordinateAllList();

            all.CoordBase = coord;
            all.PointType = coord.PointType;
            all.PointTypeT = pointTypeT;
            all.CumulativeDist = Distance.DataEmpty;
            all.DataSource = coord.DataSource;

            data.Add(all);
        }

        private void Sort(List<BaseCoordSelectListView.CoordinateAllList> data)
        {
            data.Sort(delegate (BaseCoordSelectListView.CoordinateAllList x, BaseCoordSelectListView.CoordinateAllList y) {
                return this.CompareDistance(x.CumulativeDist, y.CumulativeDist);
            });
        }

        /// <summary>
        /// Equal distances compare as 0; any other pair is ordered by numeric value, giving
        /// ascending order.
        /// </summary>
        private int CompareDistance(Distance a, Distance b)
        {
            if (a == b) return 0;
            if ((double)a > (double)b)
                return +1;
            else
                return -1;
        }

        /// <summary>
        /// 座標リストで展開図を描く
        /// </summary>
        /// <param name="listData">座標リスト</param>
        /// <param name="color">描画色</param>
        private void DrawComposedLine(List<BaseCoordSelectListView.CoordinateAllList> listData, BaseColor color)
        {
            // Draws segments along the centre line between consecutive entries and labels the
            // first entry. Nothing is drawn for null, for fewer than two entries, or when the
            // first and last distances are equal.
            if (listData == null) return;

            if (listData.Count >= 2)
            {
                if (listData[0].CumulativeDist == listData[listData.Count - 1].CumulativeDist) return;
            }
            else
            {
                return;
            }

            // 座標情報リストをループして描く
            for (int i = 0; i < listData.Count; i++)
            {
                // Each entry except the last starts a segment to the next one, all at offset 0.
                Coordinate start = new Coordinate((double)listData[i].CumulativeDist, 0f);
                if (0 <= i + 1 && i + 1 < listData.Count)
                {
                    Coordinate end = new Coordinate((double)listData[i + 1].CumulativeDist, 0f);
                    this.DrawStraightLine(start, end, (int)color, this.LayerDevelopment);
                }
            }

            Coordinate coord = new Coordinate((double)listData[0].CumulativeDist, 0f);
            string xsectionName = XSectionControlEx.GetXsectionName(this.DataCenter, listData[0].CumulativeDist);
            this.DrawPoint(coord, xsectionName, -1, this.LayerDevelopment, string.Empty);
        }

        /// <summary>
        /// Copies the drawing held by the DataCenter's own development control into this control
        /// and shows its development layer.
        /// </summary>
        public void DrawDevelopment(DataCenter instance)
        {
            this.SetInstance(instance, instance.DevelopmentCadControl);
            this.VisibleDevelopment = true;
        }

        private void SetInstance(DataCenter instance, DevelopmentCadControl input)
        {
            this.DataCenter = instance;
            // After Duplicate, the layer references are copied with CopyLayer; a null source layer
            // leaves this control's reference unchanged.
            this.Duplicate(input);

            if (input.LayerDevelopment != null) this.LayerDevelopment = CopyLayer(input.LayerDevelopment);
            if (input.LayerXSection != null) this.LayerXSection = CopyLayer(input.LayerXSection);
        }

        /// <summary>
        /// Redraws the section marker layer for one section, with one thick vertical bar per build
        /// form that has at least two composed points.
        /// </summary>
        public void DrawXSection(XSection xSection)
        {
            this.DeleteLayer_XSection();
            this.CreateLayer_XSection();

            // A null section, or one without composed points or build forms, leaves the recreated
            // layer empty.
            if (xSection != null)
            {
                if (xSection.ComposedPoints != null && xSection.BuildForm != null)
                {
                    for (int i = 0; i < xSection.BuildForm.Count; i++)
                    {
                        // A build form ID of 0 makes FindComposedPoints return null, so that form
                        // is skipped.
                        int bfId = xSection.BuildForm[i].BuildFormID;
                        List<ComposedPoint> cps = FindComposedPoints(xSection.ComposedPoints, bfId);
                        if (cps != null)
                        {
                            Coordinate st;
                            Coordinate ed;
                            st = new Coordinate();
                            ed = new Coordinate();
                            if (CalcXSectionMapPosition(xSection.CumulativDist, cps, ref st, ref ed))
                            {
                                // The bar is drawn with width 3; the layer is made visible only
                                // once a bar exists, so an empty layer keeps the state it was
                                // created with.
                                var obj = DrawStraightLine(st, ed, 1, LayerXSection);
                                obj.LineWidth = 3;

                                this.VisibleXSection = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns all points of the build form, possibly as an empty list; returns null only for a
        /// null input or an ID of 0.
        /// </summary>
        static List<ComposedPoint> FindComposedPoints(List<ComposedPoint> composedPoints, int buildFormID)
        {
            if (composedPoints != null && buildFormID != 0)
            {
                return composedPoints.FindAll(cp => cp.BuildFormID == buildFormID);
            }
            return null;
        }

        /// <summary>
        /// Gives a vertical segment at the section's distance, from the first to the last point's
        /// CLLength in list order, both scaled by m_Rate. For example, distance 150, lengths −6 and
        /// 8 and rate 5 give (150, −30) to (150, 40). Returns false with fewer than two points or
        /// an empty distance, leaving st and ed as passed in.
        /// </summary>
        static bool CalcXSectionMapPosition(Distance cumulativDist, List<ComposedPoint> composedPoints, ref Coordinate st, ref Coordinate ed)
        {
            if (composedPoints != null && composedPoints.Count >= 2)
            {
                if (cumulativDist != Distance.DataEmpty)
                {
                    Distance minOffset = composedPoints[0].CLLength;
                    Distance maxOffset = composedPoints[composedPoints.Count - 1].CLLength;
                    st = new Coordinate((double)cumulativDist, (double)(minOffset * (Distance)m_Rate));
                    ed = new Coordinate((double)cumulativDist, (double)(maxOffset * (Distance)m_Rate));
                    return true;
                }
            }
            return false;
        }
    }
}
