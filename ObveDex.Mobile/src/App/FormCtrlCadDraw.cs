/*
 * Draws measurement icons and connecting lines for the points of one cross-section onto a CAD
 * control, keeping its shapes on two named layers. Initialize must run first, because every
 * drawing path uses the CadDraw and XSection it stores. DrawIconComposedPoint picks a drawing mode
 * from the control item type of the given target: thickness draws one icon and a computed short
 * line per group, two-point redraws only its own layer, and other types redraw both layers. Every
 * point is placed through GetMapCoord, which turns height and CL length into a drawing coordinate
 * and mirrors the CL length for river-type structures.
 */
using static ObveDex.Mobile.App.FormCtrlSetup;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;
using Util = ObveDex.Mobile.Common.Util;

namespace ObveDex.Mobile.App
{
    /// <summary>強熱管理帳図面描画クラス</summary>
    public class FormCtrlCadDraw
    {
        /// <summary>器具（機械局）</summary>
        public CadIconEntity IconEntity_Prism { get; set; }
        /// <summary>選択器具（計測者）</summary>
        public CadIconEntity IconEntity_Select { get; set; }
        /// <summary>厚さ用ライン</summary>
        public CadLineEntity LineEntity_Select { get; set; }
        /// <summary>厚さ用ライン</summary>
        public List<CadLineEntity> LinesEntity_Select { get; set; }
        /// <summary>厚さの長さ</summary>
        public Distance ThicknessLength { get; set; }

        /// <summary>
        /// Builds the drawing helper and resets both layers only when a control is given; with a
        /// null control the earlier CadDraw, XSection and entities stay as they were.
        /// </summary>
        public void Initialize(CadControl cadControl, XSection xSection)
        {
            if (cadControl != null)
            {
                CadDraw = new CadDraw(cadControl);
                XSection = xSection;
                Clear();
            }
        }

        #region Private Funcitons

        /// <summary>CadDrawクラスインスタンスの取得・設定</summary>
        private CadDraw CadDraw { get; set; }
        private XSection XSection { get; set; }

        /// <summary>クリア</summary>
        private void Clear()
        {
            // Each layer is deleted and then created again so that it starts empty.
            if (CadDraw != null)
            {
                CadDraw.DeleteLayer(LayerName2Point);
                CadDraw.CreateLayer(LayerName2Point, true);
                CadDraw.DeleteLayer(LayerName);
                CadDraw.CreateLayer(LayerName, true);
            }
            // Only the three single-entity properties are reset; LinesEntity_Select and
            // ThicknessLength keep their values.
            IconEntity_Prism = null;
            IconEntity_Select = null;
            LineEntity_Select = null;
        }

        /// <summary>アイコンのみを描画する</summary>
        /// <param name="iconType">アイコンの種類</param>
        /// <param name="composedPoint">描画幾何データ</param>
        /// <returns></returns>
        public bool DrawIcon(int iconType, ComposedPoint composedPoint)
        {
            // The current selection icon is passed by ref, so the first call creates an icon and
            // later calls move that same icon. The property is replaced only when drawing
            // succeeds, so a failure keeps the previous icon.
            CadIconEntity ciEntitySelect = IconEntity_Select;
            if (DrawIconMain(CadDraw, XSection, iconType, composedPoint, ref ciEntitySelect))
            {
                IconEntity_Select = ciEntitySelect;
                return true;
            }
            return false;
        }

        /// <summary>アイコンのみを描画/編集する</summary>
        private static bool DrawIconMain(CadDraw cadDraw, XSection xSection, int iconType, ComposedPoint composedPoint, ref CadIconEntity cadIconEntity)
        {
            // Returns false without touching the entity when no drawer or point is available.
            if (cadDraw != null && composedPoint != null)
            {
                if (cadIconEntity != null)
                    cadIconEntity = EditIcon(cadDraw, xSection, cadIconEntity, composedPoint);
                else
                    cadIconEntity = DrawIcon(cadDraw, xSection, iconType, composedPoint);

                // Creating or editing can yield null, and in that case the caller sees false.
                return cadIconEntity != null;
            }
            return false;
        }

        /// <summary>複数位置を描画する</summary>
        public bool DrawIconComposedPoint(List<List<TargetData>> itemsPntsList, TargetData targetData)
        {
            //厚さ/控え点は選択された点のみ描画する、2Pointは未削除の点は2点直線描画する
            if (targetData.FormCtrlTarget.ControlItem == FormCtrlItemType.Thickness)
            {
                // Thickness mode clears both layers and draws only the section's current point in
                // each group.
                Clear();
                return DrawComposedPointThickness(CadDraw, XSection, itemsPntsList, targetData);
            }
            else if (targetData.FormCtrlTarget.ControlItem == FormCtrlItemType.TwoPoint)
            {
                // Only the two-point layer is recreated and set as the active layer, so shapes on
                // the other layer survive and new shapes land on this one.
                CadDraw.DeleteLayer(LayerName2Point);
                CadDraw.CreateLayer(LayerName2Point, true);
                CadDraw.SetLayerName(LayerName2Point);
                return DrawComposedPointMain(CadDraw, XSection, itemsPntsList, targetData);
            }
            else
            {
                // Every other item type starts from two empty layers.
                Clear();
                return DrawComposedPointMain(CadDraw, XSection, itemsPntsList, targetData);
            }
        }

        /// <summary>橋の2点PointList描画</summary>
        private static bool DrawComposedPointMain(CadDraw cadDraw, XSection xSection, List<List<TargetData>> itemsPntsList, TargetData targetData)
        {
            // Each inner list is drawn as a polyline of icons: an icon for every item, plus a line
            // from the previous drawn item to the current one.
            if (cadDraw != null && itemsPntsList != null)
            {
                foreach (List<TargetData> itemsPnt in itemsPntsList)
                {
                    // i counts only items that have a first composed point, so items without one
                    // are skipped and do not break the chain. For items A, (none), C, a line is
                    // still drawn from A to C.
                    int i = 0;
                    TargetData taegetDataBefore = null;
                    foreach (TargetData itemPnt in itemsPnt)
                    {
                        ComposedPoint cp = Util.Find(itemPnt.ComposedPointList, 0);
                        if (cp != null)
                        {
                            // アイコンを描画
                            DrawIcon(cadDraw, xSection, itemPnt.ImageID, cp);

                            if (i == 0)
                            {
                                taegetDataBefore = itemPnt;
                            }

                            // 直線を描画
                            if (itemsPnt.Count > 1 && i != 0)
                            {
                                // A segment is red when its end item has the same target ID as the
                                // given target. With a null target, no segment is marked.
                                bool selected = (targetData != null) && (targetData.FormCtrlTarget.FormCtrlTargetID == itemPnt.FormCtrlTarget.FormCtrlTargetID);
                                DrawLine(cadDraw, xSection, taegetDataBefore, itemPnt, selected);
                                taegetDataBefore = itemPnt;
                            }
                            i++;
                        }
                    }
                }
                // Returns true whenever the drawer and list exist, even if nothing was drawn.
                return true;
            }
            return false;
        }

        /// <summary>厚さ描画</summary>
        private static bool DrawComposedPointThickness(CadDraw cadDraw, XSection xSection, List<List<TargetData>> itemsPntsList, TargetData targetData)
        {
            // Unlike the chained mode, this mode needs a target and draws at most one icon and one
            // line per group.
            if (cadDraw != null && itemsPntsList != null && targetData != null)
            {
                // The offset length is computed once for the whole section and shared by every
                // group.
                Distance length = CalcThicknessLength(xSection);
                foreach (List<TargetData> itemsPnt in itemsPntsList)
                {
                    TargetData currentTargetData = FindTrgetDataCurrent(xSection, itemsPnt);
                    TargetData endTargetData = FindTargetDataOther(currentTargetData, itemsPnt);

                    // Groups with no item in the section, or with no second item, are skipped
                    // entirely.
                    if (currentTargetData != null && endTargetData != null)
                    {
                        // アイコンを描画
                        ComposedPoint cp = Util.Find(currentTargetData.ComposedPointList, 0);
                        if (cp != null)
                        {
                            DrawIcon(cadDraw, xSection, currentTargetData.ImageID, cp);
                        }

                        // 直線を描画
                        bool selected = (targetData != null) && (targetData.FormCtrlTarget.FormCtrlTargetID == currentTargetData.FormCtrlTarget.FormCtrlTargetID);
                        // Passing a length makes DrawLine replace the end point with a computed
                        // offset point.
                        DrawLine(cadDraw, xSection, currentTargetData, endTargetData, selected, length);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>選択幾何データ取得</summary>
        private static TargetData FindTrgetDataCurrent(XSection xSection, List<TargetData> itemsPnt)
        {
            // Returns the first item whose first composed point's ID appears in the section's
            // point list, and null if none does.
            if (xSection != null && itemsPnt != null)
            {
                foreach (TargetData item in itemsPnt)
                {
                    ComposedPoint findSection = xSection.ComposedPoints.Find(input => input.ComposedPntID == item.ComposedPointList[0].ComposedPntID);
                    if (findSection != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>選択幾何データ以外の幾何上を取得</summary>
        private static TargetData FindTargetDataOther(TargetData targetData, List<TargetData> itemsPnt)
        {
            // Items are compared by reference, so the result is the first entry that is a
            // different object. A group with only the current item yields null.
            if (targetData != null && itemsPnt != null)
            {
                for (int i = 0; i < itemsPnt.Count; i++)
                {
                    TargetData item = Util.Find(itemsPnt, i);
                    if (item != targetData)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>厚さの長さ算出</summary>
        private static Distance CalcThicknessLength(XSection xSection)
        {
            // Scans every point's CL length for the smallest and largest values and returns one
            // tenth of that span. For example, CL lengths from 2.0 to 12.0 give 1.0.
            if (xSection != null && xSection.ComposedPoints != null)
            {
                //測点が逆で表示されることがある（m3以前のｄｂ追加されたデータ）ので、今回無井する
                Distance min = double.MaxValue;
                Distance max = double.MinValue;
                foreach (ComposedPoint item in xSection.ComposedPoints)
                {
                    if (min > item.CLLength)
                    {
                        min = item.CLLength;
                    }

                    if (max < item.CLLength)
                    {
                        max = item.CLLength;
                    }
                }
                return (max - min) * 0.1;
            }
            // Returns 0 when there is no section or point list.
            return 0;
        }

        /// <summary>厚さ用仮線算出</summary>
        private static ComposedPoint CalcThicknessPnt(ComposedPoint sp, ComposedPoint ep, XSection xSection, Distance thicknessLength)
        {
            // The result is a new point with no ID. It takes ep's CL length and a height offset
            // from sp.
            ComposedPoint nextHeight = new ComposedPoint();

            Distance CLLength = ep.CLLength;
            nextHeight.CLLength = CLLength;
            //１付桁より低い場合は高い位置に
            if (sp.Height - ep.Height < 0)
                nextHeight.Height = sp.Height + thicknessLength;
            else
                nextHeight.Height = sp.Height - thicknessLength;

            return nextHeight;
        }

        public ComposedPoint CalcThicknessPnt(ComposedPoint composedPoint, XSection xSection, TargetData ctlItem)
        {
            // Returns the given point unchanged if any input is null, if the point already belongs
            // to the section, or if the item has fewer than two composed points.
            if (composedPoint != null && xSection != null && ctlItem != null)
            {
                if (xSection.ComposedPoints.Find(input => input.ComposedPntID == composedPoint.ComposedPntID) == null)
                {
                    Distance thicknessLength = CalcThicknessLength(xSection);
                    ComposedPoint composedPointFirst = Util.Find(ctlItem.ComposedPointList, 0);
                    ComposedPoint composedPointLast = Util.Find(ctlItem.ComposedPointList, 1);
                    if (composedPointFirst != null && composedPointLast != null)
                    {
                        // sp is the item's point that does not match the given ID and ep is the
                        // one that does. If the given ID equals the first point's ID, sp is the
                        // last point and ep is the first; otherwise sp is the first point and ep
                        // is the last.
                        ComposedPoint sp = composedPoint.ComposedPntID != composedPointFirst.ComposedPntID ? composedPointFirst : composedPointLast;
                        ComposedPoint ep = composedPoint.ComposedPntID == composedPointFirst.ComposedPntID ? composedPointFirst : composedPointLast;

                        return CalcThicknessPnt(sp, ep, xSection, thicknessLength);
                    }
                }
            }
            return composedPoint;
        }

        /// <summary>地図座標取得</summary>
        private static Coordinate GetMapCoord(FormControlMeasurePoint input, XSection xSection)
        {
            // Takes height from the survey coordinate's Z. If the survey coordinate is missing or
            // the CL length is empty, returns an all-empty coordinate.
            if (input.SurveyCoordinate != null && input.CLLength != Distance.DataEmpty)
            {
                Distance e = IsStructureTypeRiver(xSection) ? -input.CLLength : input.CLLength;
                return new Coordinate(input.SurveyCoordinate.Coordinate.Z, e);
            }
            return new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
        }

        /// <summary>地図座標取得</summary>
        public static Coordinate GetMapCoord(ComposedPoint point, XSection xSection)
        {
            // Height goes into the first argument and the signed CL length into the second. A null
            // point or an empty CL length yields an all-empty coordinate.
            if (point != null && point.CLLength != Distance.DataEmpty)
            {
                Distance e = IsStructureTypeRiver(xSection) ? -point.CLLength : point.CLLength;
                return new Coordinate(point.Height, e);
            }
            return new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
        }

        // 構造形式が河川タイプかを判断
        private static bool IsStructureTypeRiver(XSection xSection)
        {
            if (xSection != null)
            {
                // Only the River and PaviorRiver structure types count. A null section counts as
                // not river, so no mirroring is done.
                if (xSection.StructureType == StructureType.River ||
                    xSection.StructureType == StructureType.PaviorRiver)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>面座標から幾何データ情報を取得</summary>
        public static ComposedPoint GetComposedPointFromMapCoord(Coordinate xSectionMapCoord, XSection xSection)
        {
            if (xSection != null && xSection.ComposedPoints != null)
            {
                // Matches a point whose coordinate Z equals the given N and whose CL length equals
                // the given E, using RoundCalc.Compare for tolerant equality. Returns the first
                // match or null.
                ComposedPoint findComposedPoint = xSection.ComposedPoints.Find(input => RoundCalc.Compare(input.Coordinate.Z, xSectionMapCoord.N) == 0 && RoundCalc.Compare(input.CLLength, xSectionMapCoord.E) == 0);
                if (findComposedPoint != null)
                {
                    return findComposedPoint;
                }
            }
            return null;
        }
        #endregion

        #region Constant

        /// <summary>
        /// The two layer names keep the two-point drawing apart from all other drawing, so the
        /// two-point mode can redraw its layer alone.
        /// </summary>
        private static string LayerName { get { return "FormControlLayer"; } }

        private static string LayerName2Point { get { return "FormControlLayer2Point"; } }

        #endregion

        #region Draw

        /// <summary>アイコンのみを描画する</summary>
        private static CadIconEntity DrawIcon(CadDraw cadDraw, XSection xSection, int iconType, ComposedPoint composedPoint)
        {
            // Returns null when there is no drawer or point, or when the drawer creates no entity.
            if (cadDraw != null && composedPoint != null)
            {
                //座標取得(図面上)
                Coordinate coor = GetMapCoord(composedPoint, xSection);
                CadIconEntity ce = cadDraw.DrawIcon(iconType, coor);

                // 器具の予約情報を設定 <- 新規作成にて登録時に使用
                if (ce != null)
                {
                    // Tagging the entity with the point's ID links the icon back to its composed
                    // point.
                    ce.DataHandle = composedPoint.ComposedPntID;
                    return ce;
                }
            }
            return null;
        }

        /// <summary>アイコンを編集描画する</summary>
        private static CadIconEntity EditIcon(CadDraw cadDraw, XSection xSection, CadIconEntity ic, ComposedPoint composedPoint)
        {
            // Moves the existing entity to the point's drawing coordinate and asks the drawer to
            // refresh it, keeping the same entity object.
            if (cadDraw != null && ic != null && composedPoint != null)
            {
                ic.Location = GetMapCoord(composedPoint, xSection);
                cadDraw.EditEntity(ic);
                return ic;
            }
            return null;
        }

        /// <summary>直線を描画する</summary>
        private static CadLineEntity DrawLine(CadDraw cadDraw, XSection xSection, TargetData start, TargetData end, bool selected)
        {
            // Passing an empty distance tells the overload to keep the real end point instead of
            // computing a thickness offset.
            return DrawLine(cadDraw, xSection, start, end, selected, Distance.DataEmpty);
        }
        /// <summary>直線を描画（厚さ用）する</summary>
        private static CadLineEntity DrawLine(CadDraw cadDraw, XSection xSection, TargetData start, TargetData end, bool selected, Distance thicknessLength)
        {
            // Both ends use the first composed point of their target; if either is missing, no
            // line is drawn and null is returned.
            if (cadDraw != null && start != null && end != null)
            {
                ComposedPoint composedPointStart = Util.Find<ComposedPoint>(start.ComposedPointList, 0);
                ComposedPoint composedPointEnd = Util.Find<ComposedPoint>(end.ComposedPointList, 0);
                if (composedPointStart != null && composedPointEnd != null)
                {
                    //座標取得(図面上)
                    Coordinate startCoor = GetMapCoord(composedPointStart, xSection);

                    // 厚さは内部計算して位置を取得
                    if (thicknessLength != Distance.DataEmpty)
                    {
                        // In thickness mode the line ends at a computed point: the end point's CL
                        // length at the start point's height plus or minus the thickness length.
                        composedPointEnd = CalcThicknessPnt(composedPointStart, composedPointEnd, xSection, thicknessLength);
                    }
                    Coordinate endCoor = GetMapCoord(composedPointEnd, xSection);

                    // A line is sky blue only when both ends use the green icon and yellow
                    // otherwise; selection overrides either color with red.
                    CadDraw.CadDrawColor lineColor = start.ImageID == Resource.Drawable.FCtrlGreen && end.ImageID == Resource.Drawable.FCtrlGreen ? CadDraw.CadDrawColor.SkyBlue : CadDraw.CadDrawColor.Yellow;
                    if (selected)
                        lineColor = CadDraw.CadDrawColor.Red;

                    CadLineEntity cle = cadDraw.DrawLine(startCoor, endCoor, lineColor);
                    // The handle is the start target's ID plus 1024, so target 5 gives 1029.
                    cle.DataHandle = start.FormCtrlTarget.FormCtrlTargetID + 1024;

                    cle.LineWidth = 8; //24px cadBack左余白あり 
                    return cle;
                }
            }
            return null;
        }
        #endregion
    }
}
