/*
 * Keeps the cross-section CAD overlays for a batter rail measurement: icons for the measured
 * prism, a guide target and the line base point, a thick highlight over the selected line, and
 * assistance lines that show how the chosen result value was measured. Each overlay is held in a
 * field and passed by ref to static helpers, which add a new entity to XSectionCadControl on first
 * use and afterwards move and edit the same one. Coordinates from the selection data pass through
 * ConvRiverCoord, which negates E for river structure types. XSectionCadControl must be set before
 * drawing, since the helpers draw nothing while it is null.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    internal class BatterRailCadDraw
    {
        #region Private Fields

        /// <summary>
        /// Passed to SetViewPortMain as the rectangle that must contain the reflect point before
        /// m_PrismOverExtents is cleared; while it is null, a raised flag is never cleared.
        /// </summary>
        private Coordinate[] m_StartViewPort;
        /// <summary>
        /// Raised when SetViewPort finds the prism outside the visible area; while raised, each
        /// later call with the prism visible regenerates the extents.
        /// </summary>
        private bool m_PrismOverExtents;

        /// <summary>
        /// Created on first draw and then moved in place; null means the icon is not on the control
        /// or was dropped by Clear.
        /// </summary>
        private CadIconEntity m_CadPrismIcon;
        private CadIconEntity m_CadTargetIcon;
        private CadIconEntity m_CadLineBaseIcon;

        /// <summary>
        /// Highlight drawn over the selected line, reused across selections by copying new
        /// endpoints onto it.
        /// </summary>
        private CadLineEntity m_CadSelectLine;
        /// <summary>
        /// Every assistance line added since the last delete; created lazily by
        /// CadDrawAssistanceLine and emptied, not nulled, by DeleteAssistanceLineMain.
        /// </summary>
        private List<CadLineEntity> m_CadAssistanceLines;

        #endregion Private Fields

        #region Public Constructors

        public BatterRailCadDraw(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
        }

        #endregion Public Constructors

        #region Private Properties

        /// <summary>
        /// Apart from the helpers' null checks, it is used only for the structure-type test behind
        /// the river coordinate flip.
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// Target of all drawing; it is assigned after construction, and every helper returns
        /// without drawing while it is null.
        /// </summary>
        public XSectionCadControl XSectionCadControl { get; set; }
        #endregion Private Properties

        #region Public Methods

        /// <summary>
        /// Drops the references only: no entity is deleted from the control here, so the next draw
        /// call adds new entities instead of editing the old ones.
        /// </summary>
        public void Clear()
        {
            m_CadPrismIcon = null;
            m_CadTargetIcon = null;
            m_CadLineBaseIcon = null;
            m_PrismOverExtents = false;
            m_CadAssistanceLines = null;
            m_CadSelectLine = null;
        }

        /// <summary>
        /// Does nothing unless both arguments are non-null; m_PrismOverExtents carries its state
        /// from one call to the next.
        /// </summary>
        public void SetViewPort(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null)
            {
                SetViewPortMain(
                    DataCenter,
                    XSectionCadControl,
                    selectData.SelectedLine,
                    selectData.ReflectPt_Local,
                    selectData.SelectedLineTip1_Local,
                    selectData.SelectedLineTip2_Local,
                    m_StartViewPort,
                    batterRailData.Measured,
                    ref m_PrismOverExtents);
            }
        }

        /// <summary>
        /// True for River and PaviorRiver; dataCenter and its JobInfo must be non-null.
        /// </summary>
        internal static bool IsStructureTypeRiver(DataCenter dataCenter)
        {
            if (dataCenter.JobInfo.StructureType == StructureType.River ||
                dataCenter.JobInfo.StructureType == StructureType.PaviorRiver)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The prism icon is placed only after a measurement; before that, any earlier icon stays
        /// where it was.
        /// </summary>
        public void DrawMeasurePointIcon(
            BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null && batterRailData.Measured)
            {
                Coordinate coord = ConvRiverCoord(DataCenter, selectData.ReflectPt_Local);
                DrawIcon(XSectionCadControl, coord, Resource.Drawable.Prism, ref m_CadPrismIcon);
            }
        }

        /// <summary>
        /// location is used as given, without the river conversion that the other icons get.
        /// </summary>
        public void DrawGuideTargetIcon(Coordinate location)
        {
            DrawIcon(XSectionCadControl, location, Resource.Drawable.FCtrlRed, ref m_CadTargetIcon);
        }

        public void DrawLineBaseIcon(BatterRailSelectData selectData)
        {
            if (selectData != null)
            {
                Coordinate coord = ConvRiverCoord(DataCenter, selectData.LineBaseCoord_Local);
                DrawIcon(XSectionCadControl, coord, Resource.Drawable.Targetpo, ref m_CadLineBaseIcon);
            }
        }

        /// <summary>
        /// Removes the icon and nulls the field so the next draw creates it again; with no control
        /// the icon stays.
        /// </summary>
        public void DeleteGuideTargetIcon()
        {
            DeleteIcon(XSectionCadControl, ref m_CadTargetIcon);
        }

        public void DeleteLineBaseIcon()
        {
            DeleteIcon(XSectionCadControl, ref m_CadLineBaseIcon);
        }

        /// <summary>
        /// Only the highlight is removed; the selected entity underneath is left untouched.
        /// </summary>
        public void ReleaseSelection()
        {
            if (XSectionCadControl != null)
            {
                if (m_CadSelectLine != null)
                {
                    XSectionCadControl.DeleteEntity(m_CadSelectLine);
                    m_CadSelectLine = null;
                }
            }
        }

        public void ActivateSelection(CadLineEntity selectedLine)
        {
            if (XSectionCadControl != null)
            {
                if (selectedLine != null)
                {
                    var cadDraw = new CadDraw(XSectionCadControl);

                    if (m_CadSelectLine != null)
                    {
                        m_CadSelectLine.LocationStart = selectedLine.LocationStart;
                        m_CadSelectLine.LocationEnd = selectedLine.LocationEnd;
                        cadDraw.EditEntity(m_CadSelectLine);
                    }
                    else
                    {
                        var cadSelectLine = cadDraw.DrawLine(selectedLine.LocationStart, selectedLine.LocationEnd);
                        cadSelectLine.LineWidth = 20;
                        cadSelectLine.ColorNumber = 1;
                        m_CadSelectLine = cadSelectLine;
                    }
                }
            }
        }

        /// <summary>
        /// Earlier lines are always removed first, so the old guides vanish even when nothing new
        /// is drawn: not measured, no selected line, or a ResultItem outside the six cases. Both
        /// arguments are read before any null test, so they must be non-null.
        /// </summary>
        public void DrawAssistanceLine(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            DeleteAssistanceLine();
            if (batterRailData.Measured == true && selectData.SelectedLine != null)
            {
                switch (batterRailData.ResultItem)
                {
                    case BatterRailSelectDetailView.ResultItem.HorizontalDiffernece:
                        DrawAssistanceLine_HorizontalDiffernece(batterRailData, selectData);
                        break;

                    case BatterRailSelectDetailView.ResultItem.HeightDifference:
                        DrawAssistanceLine_HeightDifference(batterRailData, selectData);
                        break;

                    case BatterRailSelectDetailView.ResultItem.PerpendicularDiffernece:
                        DrawAssistanceLine_PerpendicularDiffernece(batterRailData, selectData);
                        break;

                    case BatterRailSelectDetailView.ResultItem.MeasurePointSlopeLength:
                        DrawAssistanceLine_MeasurePointSlopeLength(batterRailData, selectData);
                        break;

                    case BatterRailSelectDetailView.ResultItem.HeightStartPoint:
                        DrawAssistanceLine_HeightStartPoint(batterRailData, selectData);
                        break;

                    case BatterRailSelectDetailView.ResultItem.HorizontalStartPoint:
                        DrawAssistanceLine_HorizontalStartPoint(batterRailData, selectData);
                        break;
                }
            }
        }

        /// <summary>
        /// Draws a main line from the reflect point to IntPtH, and a dotted extension when IntPtH
        /// lies outside the selected line's N range.
        /// </summary>
        private void DrawAssistanceLine_HorizontalDiffernece(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null && batterRailData.HorizontalDifference != Distance.DataEmpty)
            {
                CadDrawAssistanceLine(DataCenter, XSectionCadControl, selectData.ReflectPt_Local, selectData.IntPtH_Local, AssistanceLine.Main, ref m_CadAssistanceLines);

                Coordinate calcCoord = new Coordinate();

                if (DrawAssistanceLine_HorizontalDifferneceCalc(selectData.IntPtH_Local, selectData.SelectedLineTip1_Local, selectData.SelectedLineTip2_Local, ref calcCoord))
                {
                    CadDrawAssistanceLine(DataCenter, XSectionCadControl, selectData.IntPtH_Local, calcCoord, AssistanceLine.Sub, ref m_CadAssistanceLines);
                }
            }
        }

        /// <summary>
        /// Picks the tip that intPtH_Local lies beyond in N. Example: with tips at N 10 and 20, a
        /// point at N 25 returns the tip at 20 and one at N 5 returns the tip at 10; a point at N
        /// 15 returns false and leaves coord as passed.
        /// </summary>
        private static bool DrawAssistanceLine_HorizontalDifferneceCalc(Coordinate intPtH_Local, Coordinate selectedLineTip1_Local, Coordinate selectedLineTip2_Local, ref Coordinate coord)
        {
            if (intPtH_Local.N > Math.Max(selectedLineTip1_Local.N, selectedLineTip2_Local.N))
            {
                coord = selectedLineTip1_Local.N > selectedLineTip2_Local.N ? selectedLineTip1_Local : selectedLineTip2_Local;
                return true;
            }
            else if (intPtH_Local.N < Math.Min(selectedLineTip1_Local.N, selectedLineTip2_Local.N))
            {
                coord = selectedLineTip1_Local.N < selectedLineTip2_Local.N ? selectedLineTip1_Local : selectedLineTip2_Local;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as the horizontal case, using IntPtV and testing the E range.
        /// </summary>
        private void DrawAssistanceLine_HeightDifference(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null && batterRailData.HeightDifference != Distance.DataEmpty)
            {
                CadDrawAssistanceLine(DataCenter, XSectionCadControl, selectData.ReflectPt_Local, selectData.IntPtV_Local, AssistanceLine.Main, ref m_CadAssistanceLines);

                Coordinate calcCoord = new Coordinate();

                if (DrawAssistanceLine_HeightDifferenceCalc(selectData.IntPtV_Local, selectData.SelectedLineTip1_Local, selectData.SelectedLineTip2_Local, ref calcCoord))
                {
                    CadDrawAssistanceLine(DataCenter, XSectionCadControl, selectData.IntPtV_Local, calcCoord, AssistanceLine.Sub, ref m_CadAssistanceLines);
                }
            }
        }

        /// <summary>
        /// E-axis form of the horizontal check: with tips at E 2 and 8, a point at E -1 selects the
        /// tip at E 2, and any point from 2 to 8 gives false.
        /// </summary>
        private static bool DrawAssistanceLine_HeightDifferenceCalc(Coordinate intPtV_Local, Coordinate selectedLineTip1_Local, Coordinate selectedLineTip2_Local, ref Coordinate coord)
        {
            if (intPtV_Local.E > Math.Max(selectedLineTip1_Local.E, selectedLineTip2_Local.E))
            {
                coord = selectedLineTip1_Local.E > selectedLineTip2_Local.E ? selectedLineTip1_Local : selectedLineTip2_Local;
                return true;
            }
            else if (intPtV_Local.E < Math.Min(selectedLineTip1_Local.E, selectedLineTip2_Local.E))
            {
                coord = selectedLineTip1_Local.E < selectedLineTip2_Local.E ? selectedLineTip1_Local : selectedLineTip2_Local;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses IntPtT and, like the height case, tests the E range.
        /// </summary>
        private void DrawAssistanceLine_PerpendicularDiffernece(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null && batterRailData.PerpendicularDiffernece != Distance.DataEmpty)
            {
                CadDrawAssistanceLine(DataCenter, XSectionCadControl, selectData.ReflectPt_Local, selectData.IntPtT_Local, AssistanceLine.Main, ref m_CadAssistanceLines);

                Coordinate calcCoord = new Coordinate();

                if (DrawAssistanceLine_PerpendicularDifferneceCalc(selectData.IntPtT_Local, selectData.SelectedLineTip1_Local, selectData.SelectedLineTip2_Local, ref calcCoord))
                {
                    CadDrawAssistanceLine(DataCenter, XSectionCadControl, selectData.IntPtT_Local, calcCoord, AssistanceLine.Sub, ref m_CadAssistanceLines);
                }
            }
        }

        /// <summary>
        /// Same E comparison as DrawAssistanceLine_HeightDifferenceCalc, applied to intPtT_Local.
        /// </summary>
        private static bool DrawAssistanceLine_PerpendicularDifferneceCalc(Coordinate intPtT_Local, Coordinate selectedLineTip1_Local, Coordinate selectedLineTip2_Local, ref Coordinate coord)
        {
            if (intPtT_Local.E > Math.Max(selectedLineTip1_Local.E, selectedLineTip2_Local.E))
            {
                coord = selectedLineTip1_Local.E > selectedLineTip2_Local.E ? selectedLineTip1_Local : selectedLineTip2_Local;
                return true;
            }
            else if (intPtT_Local.E < Math.Min(selectedLineTip1_Local.E, selectedLineTip2_Local.E))
            {
                coord = selectedLineTip1_Local.E < selectedLineTip2_Local.E ? selectedLineTip1_Local : selectedLineTip2_Local;
                return true;
            }
            return false;
        }

        private void DrawAssistanceLine_MeasurePointSlopeLength(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null && batterRailData.MeasurePointSlopeLength != Distance.DataEmpty)
            {
                DrawAssistanceLine_MeasurePointSlopeLengthMain(
                    DataCenter, XSectionCadControl, selectData.LineBaseCoord_Local, selectData.ReflectPt_Local, selectData.IntPtH_Local, ref m_CadAssistanceLines);
            }
        }

        /// <summary>
        /// Main line from coordSt (the line base) to coordPt, and a dotted line from coordEn (the
        /// reflect point) to coordPt, so both legs meet at the intersection point.
        /// </summary>
        private static bool DrawAssistanceLine_MeasurePointSlopeLengthMain(DataCenter dataCenter, XSectionCadControl xSectionCadControl, Coordinate coordSt, Coordinate coordEn, Coordinate coordPt, ref List<CadLineEntity> cadAssistanceLines)
        {
            if (dataCenter != null && xSectionCadControl != null)
            {
                CadDrawAssistanceLine(dataCenter, xSectionCadControl, coordSt, coordPt, AssistanceLine.Main, ref cadAssistanceLines);
                CadDrawAssistanceLine(dataCenter, xSectionCadControl, coordEn, coordPt, AssistanceLine.Sub, ref cadAssistanceLines);
                return true;
            }
            return false;
        }

        private void DrawAssistanceLine_HeightStartPoint(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null && batterRailData.HeightStartPoint != Distance.DataEmpty)
            {
                DrawAssistanceLine_HeightStartPointMain(
                    DataCenter, XSectionCadControl, selectData.ReflectPt_Local, selectData.LineBaseCoord_Local, ref m_CadAssistanceLines);
            }
        }

        /// <summary>
        /// coordSt is the reflect point and coordEn the line base; the corner combines coordSt.N
        /// with coordEn.E. Example: base N 0 E 0 and reflect N 3 E 4 give a corner at N 3 E 0, a
        /// main line along N from the base, and a dotted line along E to the reflect point.
        /// </summary>
        private static bool DrawAssistanceLine_HeightStartPointMain(DataCenter dataCenter, XSectionCadControl xSectionCadControl, Coordinate coordSt, Coordinate coordEn, ref List<CadLineEntity> cadAssistanceLines)
        {
            if (dataCenter != null && xSectionCadControl != null)
            {
                Coordinate calcStartPointH = new Coordinate(coordSt.N, coordEn.E);
                CadDrawAssistanceLine(dataCenter, xSectionCadControl, coordEn, calcStartPointH, AssistanceLine.Main, ref cadAssistanceLines);
                CadDrawAssistanceLine(dataCenter, xSectionCadControl, calcStartPointH, coordSt, AssistanceLine.Sub, ref cadAssistanceLines);
                return true;
            }
            return false;
        }

        private void DrawAssistanceLine_HorizontalStartPoint(BatterRailData batterRailData, BatterRailSelectData selectData)
        {
            if (batterRailData != null && selectData != null && batterRailData.HorizontalStartPoint != Distance.DataEmpty)
            {
                DrawAssistanceLine_HorizontalStartPointMain(
                    DataCenter, XSectionCadControl, selectData.LineBaseCoord_Local, selectData.ReflectPt_Local, ref m_CadAssistanceLines);
            }
        }

        /// <summary>
        /// Mirrors the height case with the roles swapped: coordSt is the line base, so the corner
        /// takes the base N and the reflect E. With base N 0 E 0 and reflect N 3 E 4 the corner is
        /// N 0 E 4, the main line runs along E and the dotted one along N.
        /// </summary>
        private static bool DrawAssistanceLine_HorizontalStartPointMain(DataCenter dataCenter, XSectionCadControl xSectionCadControl, Coordinate coordSt, Coordinate coordEn, ref List<CadLineEntity> cadAssistanceLines)
        {
            if (dataCenter != null && xSectionCadControl != null)
            {
                Coordinate calcStartPointH = new Coordinate(coordSt.N, coordEn.E);
                CadDrawAssistanceLine(dataCenter, xSectionCadControl, coordSt, calcStartPointH, AssistanceLine.Main, ref cadAssistanceLines);
                CadDrawAssistanceLine(dataCenter, xSectionCadControl, calcStartPointH, coordEn, AssistanceLine.Sub, ref cadAssistanceLines);
                return true;
            }
            return false;
        }

        public void DeleteAssistanceLine()
        {
            DeleteAssistanceLineMain(XSectionCadControl, ref m_CadAssistanceLines);
        }

        /// <summary>
        /// Deletes each listed entity from the control, then empties the list but keeps the
        /// instance. With a null list or control it returns false and removes nothing.
        /// </summary>
        private static bool DeleteAssistanceLineMain(XSectionCadControl xSectionCadControl, ref List<CadLineEntity> cadAssistanceLines)
        {
            if (cadAssistanceLines != null && xSectionCadControl != null)
            {
                foreach (CadLineEntity lineEntity in cadAssistanceLines)
                {
                    xSectionCadControl.DeleteEntity(lineEntity);
                }
                cadAssistanceLines.Clear();
                return true;
            }
            return false;
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Chooses the style in CadDrawAssistanceLine: Main is solid colour 5, width 3; Sub is
        /// dotted colour 0.
        /// </summary>
        private enum AssistanceLine
        {
            Main,
            Sub,
        }

        #region アイコン表示系

        /// <summary>
        /// On the first call it builds the icon from the image resource and adds it; after that it
        /// only moves the icon and asks the control to edit it. Returns false and leaves icon
        /// unchanged when the control is null.
        /// </summary>
        private static bool DrawIcon(
            XSectionCadControl xSectionCadControl, Coordinate coord, int iconID, ref CadIconEntity icon)
        {
            if (xSectionCadControl != null)
            {
                if (icon == null)
                {
                    icon = new CadIconEntity(AppResources.GetImage(iconID));
                    icon.Location = coord;
                    xSectionCadControl.AddEntity(icon);
                }
                else
                {
                    icon.Location = coord;
                    xSectionCadControl.EditEntity(icon);
                }

                return true;
            }

            return false;
        }

        private static bool DeleteIcon(XSectionCadControl xSectionCadControl, ref CadIconEntity icon)
        {
            if (icon != null && xSectionCadControl != null)
            {
                xSectionCadControl.DeleteEntity(icon);
                icon = null;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts both ends for river structures, adds the line to the control and records it so
        /// DeleteAssistanceLineMain can remove it later; the list is created with the first line.
        /// Returns false and draws nothing if dataCenter or the control is null.
        /// </summary>
        private static bool CadDrawAssistanceLine(DataCenter dataCenter, XSectionCadControl xSectionCadControl, Coordinate p1, Coordinate p2, AssistanceLine altype, ref List<CadLineEntity> cadAssistanceLines)
        {
            if (dataCenter != null && xSectionCadControl != null)
            {
                p1 = ConvRiverCoord(dataCenter, p1);
                p2 = ConvRiverCoord(dataCenter, p2);

                var lineEnt = new CadLineEntity(p1, p2);
                if (altype.Equals(AssistanceLine.Main))
                {
                    lineEnt.ColorNumber = 5;
                    lineEnt.LineWidth = 3;
                }
                else
                {
                    lineEnt.ColorNumber = 0;
                    lineEnt.LineStyle = CadEntity.LineStyle.DOT;
                }
                xSectionCadControl.AddEntity(lineEnt);
                if (cadAssistanceLines == null)
                {
                    cadAssistanceLines = new List<CadLineEntity>();
                }
                cadAssistanceLines.Add(lineEnt);

                return true;
            }
            return false;
        }

        #endregion アイコン表示系

        /// <summary>
        /// Frames the view and tracks whether the prism has left it. With a selected line it zooms
        /// to fit the line's two converted tips, then calls ZoomOut(70) if that fit succeeded;
        /// without one it zooms to full extents only when the prism is off screen. A prism off
        /// screen raises prismOverExtents. A visible prism with the flag raised regenerates the
        /// extents and clears the flag once startViewPort contains the reflect point.
        /// </summary>
        private static bool SetViewPortMain(DataCenter dataCenter, XSectionCadControl xSectionCadControl, CadLineEntity selectedLine, Coordinate reflectPt_Local, Coordinate selectedLineTip1_Local, Coordinate selectedLineTip2_Local, Coordinate[] startViewPort, bool measured, ref bool prismOverExtents)
        {
            if (dataCenter != null && xSectionCadControl != null)
            {
                // The prism position is tested before any zoom, so later branches reflect the view
                // as it was on entry. It is tested after ConvRiverCoord, as drawn.
                bool isPointInViewport = xSectionCadControl.IsPointInViewport(ConvRiverCoord(dataCenter, reflectPt_Local));

                if (selectedLine != null)
                {
                    Coordinate[] coordAry = new Coordinate[2];
                    coordAry[0] = ConvRiverCoord(dataCenter, selectedLineTip1_Local);
                    coordAry[1] = ConvRiverCoord(dataCenter, selectedLineTip2_Local);
                    double currentscale = xSectionCadControl.GetCurrentScale();
                    if (xSectionCadControl.ZoomWindow(coordAry))
                    {
                        xSectionCadControl.ZoomOut(70);
                    }
                }
                else if (!isPointInViewport)
                {
                    xSectionCadControl.ZoomExtent();
                }

                if (isPointInViewport)
                {
                    if (prismOverExtents)
                    {
                        xSectionCadControl.RegenExtents(); //回復
                        if (startViewPort != null && CadControl.IsPointInRect(reflectPt_Local, startViewPort))
                        {
                            prismOverExtents = false;
                        }
                    }
                }
                else
                {
                    prismOverExtents = true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Negates E only for river structure types and returns other coordinates unchanged; for
        /// example, E 4.5 becomes -4.5 for River or PaviorRiver.
        /// </summary>
        private static Coordinate ConvRiverCoord(DataCenter dataCenter, Coordinate location)
        {
            if (IsStructureTypeRiver(dataCenter))
            {
                location.E = -location.E; //河川の場合、座標系をCADの座標系にあわせます。(・・・ということにします）
            }
            return location;
        }
        #endregion Private Methods
    }
}
