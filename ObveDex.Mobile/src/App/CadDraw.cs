/*
 * Builds drawings on a CadControl by creating layers and entities (points, lines, polylines,
 * vertices, circles, arcs and icons), adding each to the control and returning it so the caller
 * can later edit or delete it. CadDraw holds shared drawing state: a current layer name set by
 * CreateLayer or SetLayerName, plus default colours and a line style that the shorter overloads
 * fall back on. Entity methods return null without drawing when there is no control or when a
 * needed coordinate has DataEmpty in N or E. CadDrawFindArea turns a set of coordinates into a
 * padded bounding box for ZoomWindow, and CadDrawTool offers static checks on two-corner
 * viewports.
 */
using System;
using Android.Graphics.Drawables;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Java.Lang;
using ObveDex.Mobile.Common;
using System.Drawing;
using ObveDex.Mobile.Cad;
using Exception = System.Exception;
using Math = System.Math;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Each Draw method puts the new entity on m_LayerName only when that name is non-empty;
    /// otherwise the entity keeps its default layer.
    /// </summary>
    public class CadDraw
    {
        /// <summary>
        /// A null cad leaves CadControl null; the Draw and Create methods then return null, but
        /// Delete, Edit, Update, ZoomWindow and GetCurrentViewport need a non-null control.
        /// </summary>
        public CadDraw(CadControl cad)
        {
            if (cad != null)
            {
                this.CadControl = cad;
            }
        }

        /// <summary>
        /// Members are cast to int and stored as the ColorNumber of layers and entities, so the
        /// numeric values are what the control receives.
        /// </summary>
        public enum CadDrawColor
        {
            Red          = 1,
            Yellow       = 2,
            Green        = 3,
            SkyBlue      = 4,
            Blue         = 5,
            Purple       = 6,
            BlackOrWhite = 7
        };

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public CadControl CadControl { get; private set; }

        /// <summary>
        /// Read only by CreateLayer, for the colour of new layers; defaults to Purple.
        /// </summary>
        public CadDrawColor LayerColorNumber
        {
            get { return m_LayerColorNumber; }
            set { m_LayerColorNumber = value; }
        }
        /// <summary>
        /// Applied to every point made by DrawPoint; defaults to BlackOrWhite.
        /// </summary>
        public CadDrawColor PointColorNumber
        {
            get { return m_PointColorNumber; }
            set { m_PointColorNumber = value; }
        }
        /// <summary>
        /// Colour used by the DrawLine, DrawPolyLine, DrawCircle, DrawCurveLine and DrawCurve
        /// overloads that take no colour; defaults to Blue.
        /// </summary>
        public CadDrawColor LineColorNumber
        {
            get { return m_LineColorNumber; }
            set { m_LineColorNumber = value; }
        }
        /// <summary>
        /// Style used by overloads that take no style; layers made by CreateLayer are always SOLID
        /// regardless of this value.
        /// </summary>
        public CadEntity.LineStyle LineStyle
        {
            get { return m_LineStyle; }
            set { m_LineStyle = value; }
        }

        /// <summary>
        /// Creates the layer with ForceDrawPoint off.
        /// </summary>
        public CadLayer CreateLayer(string name)
        {
            return this.CreateLayer(name, false);
        }

        /// <summary>
        /// Besides adding the layer, this makes it the current layer, so every entity drawn
        /// afterwards is placed on it. No check is made here for an existing layer with the same
        /// name.
        /// </summary>
        public CadLayer CreateLayer(string name, bool mode)
        {
            if (CadControl != null)
            {
                CadLayer layer = new CadLayer(name, (int)m_LayerColorNumber, CadEntity.LineStyle.SOLID, true);
                layer.ForceDrawPoint = mode;
                CadControl.AddLayer(layer);
                m_LayerName = name;
                return layer;
            }
            return null;
        }

        /// <summary>
        /// DeleteLayer on the control is called only if a layer with this name exists. m_LayerName
        /// is not cleared, so later entities still name the deleted layer until SetLayerName or
        /// CreateLayer changes it.
        /// </summary>
        public void DeleteLayer(string name)
        {
            if (CadControl != null && !string.IsNullOrEmpty(name))
            {
                CadLayer[] layers = CadControl.GetCadLayers();

                foreach (var one in layers)
                {
                    if (one.Name == name)
                    {
                        CadControl.DeleteLayer(name);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first layer whose name matches has its Visible flag changed; an unknown name
        /// does nothing.
        /// </summary>
        public void VisibleLayer(string name, bool mode)
        {
            if (CadControl != null && !string.IsNullOrEmpty(name))
            {
                CadLayer[] layers = CadControl.GetCadLayers();

                for (int i = 0; i < layers.Length; i++)
                {
                    if (layers[i].Name == name)
                    {
                        layers[i].Visible = mode;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the target layer for later entities without creating or checking it; an empty
        /// string makes new entities keep their default layer.
        /// </summary>
        public void SetLayerName(string layerName)
        {
            m_LayerName = layerName;
        }

        /// <summary>
        /// Core point method that all DrawPoint overloads reach. coordID 0 leaves DataHandle unset,
        /// while any other value, including -1, is stored. A null symbol keeps the entity's default
        /// symbol.
        /// </summary>
        public CadPointEntity DrawPoint(string name, Coordinate coord, int coordID, Drawable symbol, string fCode)
        {
            if ((CadControl != null) && (coord.N != Distance.DataEmpty) && (coord.E != Distance.DataEmpty))
            {
                CadPointEntity ptEn = new CadPointEntity(coord, name, fCode);

                ptEn.ColorNumber = (int)m_PointColorNumber;

                if (coordID != 0)
                {
                    ptEn.DataHandle = coordID;
                }

                if (symbol != null)
                {
                    ptEn.Symbol = symbol;
                }

                if (m_LayerName != string.Empty)
                {
                    ptEn.Layer = m_LayerName;
                }

                CadControl.AddEntity(ptEn);
                return ptEn;
            }

            return null;
        }

        /// <summary>
        /// Passes -1 as the ID, and since only 0 is skipped, the point gets DataHandle -1.
        /// </summary>
        public CadPointEntity DrawPoint(string name, Coordinate coord)
        {
            return DrawPoint(name, coord, -1, null, System.String.Empty);
        }

        /// <summary>
        /// Uses the survey point's own name, ID and code; a null coord gives null.
        /// </summary>
        public CadPointEntity DrawPoint(SurveyCoordinate coord)
        {
            if (coord != null)
            {
                return DrawPoint(coord.PointName, coord.Coordinate, coord.CoordID, null, coord.PointCode);
            }

            return null;
        }

        /// <summary>
        /// Like the single-argument form, but the caller's name replaces the survey point's name.
        /// </summary>
        public CadPointEntity DrawPoint(string name, SurveyCoordinate coord)
        {
            if (coord != null)
            {
                return DrawPoint(name, coord.Coordinate, coord.CoordID, null, coord.PointCode);
            }

            return null;
        }

        /// <summary>
        /// Same as DrawPoint(SurveyCoordinate) with a custom symbol attached.
        /// </summary>
        public CadPointEntity DrawPoint(SurveyCoordinate coord, Drawable symbol)
        {
            if (coord != null)
            {
                return DrawPoint(coord.PointName, coord.Coordinate, coord.CoordID, symbol, coord.PointCode);
            }

            return null;
        }

        /// <summary>
        /// Core straight-line method. Both endpoints must have real N and E values. Width is chosen
        /// from the enum's numeric value: 0 gives 4 and any other value gives 8. The colour comes
        /// from colorNum, not LineColorNumber.
        /// </summary>
        public CadLineEntity DrawLine(Coordinate start, Coordinate end, CadDrawColor colorNum, CadEntity.LineStyle lineStyle, LineWidth lineWidth)
        {
            if ((CadControl != null) && (start.N != Distance.DataEmpty) && (start.E != Distance.DataEmpty)
                && (end.N != Distance.DataEmpty) && (end.E != Distance.DataEmpty))
            {
                CadLineEntity lineEn = new CadLineEntity(start, end);
                lineEn.LineStyle = lineStyle;

                if (m_LayerName != string.Empty)
                {
                    lineEn.Layer = m_LayerName;
                }

                lineEn.ColorNumber = (int)colorNum;
                lineEn.LineWidth = (int)lineWidth == 0 ? 4 : 8;

                CadControl.AddEntity(lineEn);
                return lineEn;
            }

            return null;
        }

        /// <summary>
        /// Always draws at LineWidth.Regular; only the five-argument form can change the width.
        /// </summary>
        public CadLineEntity DrawLine(Coordinate start, Coordinate end, CadDrawColor colorNum, CadEntity.LineStyle lineStyle)
        {
            return DrawLine(start, end, colorNum, lineStyle, LineWidth.Regular);
        }

        /// <summary>
        /// Falls back to the current LineStyle.
        /// </summary>
        public CadLineEntity DrawLine(Coordinate start, Coordinate end, CadDrawColor colorNum)
        {
            return DrawLine(start, end, colorNum, m_LineStyle);
        }

        /// <summary>
        /// Falls back to the current line colour and style.
        /// </summary>
        public CadLineEntity DrawLine(Coordinate start, Coordinate end)
        {
            return DrawLine(start, end, m_LineColorNumber, m_LineStyle);
        }

        /// <summary>
        /// Returns null if either survey point is null; otherwise draws at regular width.
        /// </summary>
        public CadLineEntity DrawLine(SurveyCoordinate start, SurveyCoordinate end, CadDrawColor colorNum, CadEntity.LineStyle lineStyle)
        {
            if ((start != null) && (end != null))
            {
                return DrawLine(start.Coordinate, end.Coordinate, colorNum, lineStyle);
            }

            return null;
        }

        public CadLineEntity DrawLine(SurveyCoordinate start, SurveyCoordinate end, CadDrawColor colorNum)
        {
            return DrawLine(start, end, colorNum, m_LineStyle);
        }

        public CadLineEntity DrawLine(SurveyCoordinate start, SurveyCoordinate end)
        {
            return DrawLine(start, end, m_LineColorNumber, m_LineStyle);
        }

        /// <summary>
        /// A null start gives null; end is checked only for DataEmpty in the inner call.
        /// </summary>
        public CadLineEntity DrawLine(SurveyCoordinate start, Coordinate end)
        {
            if (start != null)
            {
                return DrawLine(start.Coordinate, end);
            }

            return null;
        }

        /// <summary>
        /// Mirror of the previous overload, with the null check on end.
        /// </summary>
        public CadLineEntity DrawLine(Coordinate start, SurveyCoordinate end)
        {
            if (end != null)
            {
                return DrawLine(start, end.Coordinate);
            }

            return null;
        }

        /// <summary>
        /// Adds an empty polyline to the control right away; this class adds no points to it.
        /// DrawVertex makes separate vertex entities and does not link them to a polyline.
        /// </summary>
        public CadPolylineEntity DrawPolyLine(CadDrawColor colorNum, CadEntity.LineStyle lineStyle)
        {
            if (CadControl != null)
            {
                CadPolylineEntity polyLineEn = new CadPolylineEntity();
                polyLineEn.LineStyle = lineStyle;

                if (m_LayerName != string.Empty)
                {
                    polyLineEn.Layer = m_LayerName;
                }

                polyLineEn.ColorNumber = (int)colorNum;
                CadControl.AddEntity(polyLineEn);

                return polyLineEn;
            }

            return null;
        }

        /// <summary>
        /// Uses the current LineStyle.
        /// </summary>
        public CadPolylineEntity DrawPolyLine(CadDrawColor colorNum)
        {
            return DrawPolyLine(colorNum, m_LineStyle);
        }

        /// <summary>
        /// Uses the current line colour and style.
        /// </summary>
        public CadPolylineEntity DrawPolyLine()
        {
            return DrawPolyLine(m_LineColorNumber, m_LineStyle);
        }

        /// <summary>
        /// A vertex gets only a location and a layer; no colour or style is set here.
        /// </summary>
        public CadVertexEntity DrawVertex(Coordinate vertex)
        {
            if ((CadControl != null) && (vertex.N != Distance.DataEmpty) && (vertex.E != Distance.DataEmpty))
            {
                CadVertexEntity vtEn = new CadVertexEntity(vertex);

                if (m_LayerName != string.Empty)
                {
                    vtEn.Layer = m_LayerName;
                }

                CadControl.AddEntity(vtEn);
            
                return vtEn;
            }

            return null;
        }

        /// <summary>
        /// A null entity is ignored. The same pattern is used by DeletePoint, DeleteCircle and
        /// DeleteIcon.
        /// </summary>
        public void DeleteLine(CadLineEntity vt)
        {
            if (vt != null)
            {
                CadControl.DeleteEntity(vt);
            }
        }

        public void DeletePoint(CadPointEntity pt)
        {
            if (pt != null)
            {
                CadControl.DeleteEntity(pt);
            }
        }

        /// <summary>
        /// Only the centre is checked for DataEmpty; radius is passed on as given.
        /// </summary>
        public CadCircleEntity DrawCircle(Coordinate center, Distance radius, CadDrawColor colorNum, CadEntity.LineStyle lineStyle)
        {
            if ((CadControl != null) && (center.N != Distance.DataEmpty) && (center.E != Distance.DataEmpty))
            {
                CadCircleEntity circleEn = new CadCircleEntity(center, radius);
                circleEn.LineStyle = lineStyle;

                if (m_LayerName != string.Empty)
                {
                    circleEn.Layer = m_LayerName;
                }

                circleEn.ColorNumber = (int)colorNum;

                CadControl.AddEntity(circleEn);
                return circleEn;
            }

            return null;
        }

        /// <summary>
        /// Uses the current LineStyle.
        /// </summary>
        public CadCircleEntity DrawCircle(Coordinate center, Distance radius, CadDrawColor colorNum)
        {
            return DrawCircle(center, radius, colorNum, m_LineStyle);
        }

        /// <summary>
        /// Uses the current line colour and style.
        /// </summary>
        public CadCircleEntity DrawCircle(Coordinate center, Distance radius)
        {
            return DrawCircle(center, radius, m_LineColorNumber, m_LineStyle);
        }

        /// <summary>
        /// The SurveyCoordinate circle overloads return null for a null centre and otherwise
        /// forward its Coordinate.
        /// </summary>
        public CadCircleEntity DrawCircle(SurveyCoordinate center, Distance radius, CadDrawColor colorNum, CadEntity.LineStyle lineStyle)
        {
            if (center != null)
            {
                return DrawCircle(center.Coordinate, radius, colorNum, lineStyle);
            }

            return null;
        }

        public CadCircleEntity DrawCircle(SurveyCoordinate center, Distance radius, CadDrawColor colorNum)
        {
            if (center != null)
            {
                return DrawCircle(center.Coordinate, radius, colorNum, m_LineStyle);
            }

            return null;
        }

        public CadCircleEntity DrawCircle(SurveyCoordinate center, Distance radius)
        {
            if (center != null)
            {
                return DrawCircle(center.Coordinate, radius, m_LineColorNumber, m_LineStyle);
            }

            return null;
        }

        public void DeleteCircle(CadCircleEntity vt)
        {
            if (vt != null)
            {
                CadControl.DeleteEntity(vt);
            }
        }

        /// <summary>
        /// Draws an arc as a line with a bulge of tan(θ/4), where θ = length / radius is the
        /// included angle in radians. Example: radius 10 and length 15.708 (a quarter circle) give
        /// θ = 1.5708 and bulge = tan(0.3927) ≈ 0.4142. A zero radius gives bulge 0, a straight
        /// segment. The sign of length / radius carries into the bulge. LineWidth is not set here.
        /// </summary>
        public CadLineEntity DrawCurveLine(Coordinate start, Coordinate end, Distance radius, Distance length, CadDrawColor colorNum, CadEntity.LineStyle lineStyle)
        {
            if ((CadControl != null) && (start.N != Distance.DataEmpty) && (start.E != Distance.DataEmpty) && (end.N != Distance.DataEmpty) && (end.E != Distance.DataEmpty))
            {
                double bulge;

                if (radius != (Distance)0)
                {
                    bulge = Math.Tan((double)(length / radius) * 0.25);
                }
                else
                {
                    bulge = 0;
                }

                CadLineEntity lineEn = new CadLineEntity(start, end);
                lineEn.LineStyle = lineStyle;

                lineEn.Bulge = bulge;
                if (m_LayerName != string.Empty)
                {
                    lineEn.Layer = m_LayerName;
                }
                lineEn.ColorNumber = (int)colorNum;

                CadControl.AddEntity(lineEn);
                return lineEn;
            }

            return null;
        }

        public CadLineEntity DrawCurveLine(Coordinate start, Coordinate end, Distance radius, Distance length, CadDrawColor colorNum)
        {
            return DrawCurveLine(start, end, radius, length, colorNum, m_LineStyle);
        }

        public CadLineEntity DrawCurveLine(Coordinate start, Coordinate end, Distance radius, Distance length)
        {
            return DrawCurveLine(start, end, radius, length, m_LineColorNumber, m_LineStyle);
        }

        /// <summary>
        /// start must not be null, because its Coordinate is read directly; the two overloads below
        /// have the same requirement for their SurveyCoordinate arguments.
        /// </summary>
        public CadLineEntity DrawCurveLine(SurveyCoordinate start, Coordinate end, Distance radius, Distance length)
        {
            return DrawCurveLine(start.Coordinate, end, radius, length, m_LineColorNumber);
        }

        public CadLineEntity DrawCurveLine(Coordinate start, SurveyCoordinate end, Distance radius, Distance length)
        {
            return DrawCurveLine(start, end.Coordinate, radius, length, m_LineColorNumber);
        }

        public CadLineEntity DrawCurveLine(SurveyCoordinate start, SurveyCoordinate end, Distance radius, Distance length)
        {
            return DrawCurveLine(start.Coordinate, end.Coordinate, radius, length, m_LineColorNumber);
        }

        /// <summary>
        /// Like DrawCurveLine, but the caller supplies the bulge directly, cast from Distance to
        /// double; a bulge of 0 draws a straight segment.
        /// </summary>
        public CadLineEntity DrawCurve(Coordinate start, Coordinate end, Distance bulge, CadDrawColor colorNum, CadEntity.LineStyle lineStyle)
        {
            if (CadControl == null)
            {
                return null;
            }

            if (start.N == Distance.DataEmpty || start.E == Distance.DataEmpty)
            {
                return null;
            }

            if (end.N == Distance.DataEmpty || end.E == Distance.DataEmpty)
            {
                return null;
            }

            CadLineEntity lineEn = new CadLineEntity(start, end);
            lineEn.LineStyle = lineStyle;

            lineEn.Bulge = (double)bulge;
            if (m_LayerName != string.Empty)
            {
                lineEn.Layer = m_LayerName;
            }
            lineEn.ColorNumber = (int)colorNum;

            CadControl.AddEntity(lineEn);
            return lineEn;
        }

        /// <summary>
        /// Uses the current line colour and style.
        /// </summary>
        public CadLineEntity DrawCurve(Coordinate start, Coordinate end, Distance bulge)
        {
            return DrawCurve(start, end, bulge, m_LineColorNumber, m_LineStyle);
        }

        /// <summary>
        /// An empty Size means no offset is applied.
        /// </summary>
        public CadIconEntity DrawIcon(int iconType, Coordinate coord)
        {
            return DrawIcon(iconType, coord, new Size());
        }

        /// <summary>
        /// The icon image comes from AppResources.GetImage(iconType). A non-empty offset, meaning
        /// width or height is non-zero, sets Offset and switches SearchBound to OffsetPoint; an
        /// empty offset keeps the entity's defaults.
        /// </summary>
        public CadIconEntity DrawIcon(int iconType, Coordinate coord, Size offset)
        {
            if ((CadControl != null) && (coord.N != Distance.DataEmpty) && (coord.E != Distance.DataEmpty))
            {
                CadIconEntity icoEn = new CadIconEntity(AppResources.GetImage(iconType));

                if (!offset.IsEmpty)
                {
                    icoEn.Offset = offset;
                    icoEn.SearchBound = Cad.CadEntity.SearchBound.OffsetPoint;
                }

                icoEn.Location = coord;

                if (m_LayerName != string.Empty)
                {
                    icoEn.Layer = m_LayerName;
                }

                CadControl.AddEntity(icoEn);
                return icoEn;
            }

            return null;
        }

        /// <summary>
        /// A null coord gives null.
        /// </summary>
        public CadIconEntity DrawIcon(int iconType, SurveyCoordinate coord, Size offset)
        {
            if (coord != null)
            {
                return DrawIcon(iconType, coord.Coordinate, offset);
            }

            return null;
        }

        public CadIconEntity DrawIcon(int iconType, SurveyCoordinate coord)
        {
            if (coord != null)
            {
                return DrawIcon(iconType, coord.Coordinate, new Size());
            }

            return null;
        }

        public void DeleteIcon(CadIconEntity ic)
        {
            if (ic != null)
            {
                CadControl.DeleteEntity(ic);
            }
        }

        /// <summary>
        /// A null entity is ignored; the control must be non-null.
        /// </summary>
        public void EditEntity(CadEntity et)
        {
            if (et != null)
            {
                CadControl.EditEntity(et);
            }
        }

        /// <summary>
        /// Moves an existing icon to coord, puts it on the current layer if one is set, then passes
        /// it to the control's EditEntity. Nothing happens if the icon is null, the control is
        /// missing or coord is empty.
        /// </summary>
        public void EditIcon(CadIconEntity ic, int iconType, Coordinate coord)
        {
            if ((CadControl != null) && (coord.N != Distance.DataEmpty) && (coord.E != Distance.DataEmpty)
                && (ic != null))
            {
                AppResources.GetImage(iconType);

                ic.Location = coord;
                if (m_LayerName != string.Empty)
                {
                    ic.Layer = m_LayerName;
                }

                CadControl.EditEntity(ic);
            }
        }

        public void EditIcon(CadIconEntity ic, int iconType, SurveyCoordinate coord)
        {
            if (coord != null)
            {
                EditIcon(ic, iconType, coord.Coordinate);
            }
        }

        /// <summary>
        /// Asks the control to repaint by invalidating it.
        /// </summary>
        public void Update()
        {
            CadControl.Invalidate();
        }

        public void ZoomExtent()
        {
            if (CadControl != null)
            {
                CadControl.ZoomExtent();
            }
        }

        /// <summary>
        /// The array and each of its elements must be non-null, because every element's Coordinate
        /// is read.
        /// </summary>
        public void ZoomWindow(SurveyCoordinate[] arrCoord)
        {
            List<Coordinate> listCoord = new List<Coordinate>();

            for (int i = 0; i < arrCoord.Length; i++)
            {
                listCoord.Add(arrCoord[i].Coordinate);
            }

            ZoomWindow(listCoord);
        }

        /// <summary>
        /// Each element of listCoord must be non-null.
        /// </summary>
        public void ZoomWindow(List<SurveyCoordinate> listCoord)
        {
            List<Coordinate> tempList = new List<Coordinate>();

            foreach (var one in listCoord)
            {
                tempList.Add(one.Coordinate);
            }

            ZoomWindow(tempList);
        }

        public void ZoomWindow(Coordinate[] arrCoord)
        {
            List<Coordinate> listCoord = new List<Coordinate>();

            for (int i = 0; i < arrCoord.Length; i++)
            {
                listCoord.Add(arrCoord[i]);
            }

            ZoomWindow(listCoord);
        }

        /// <summary>
        /// Fewer than two coordinates means no zoom. The bounding box is padded with FindDrawArea's
        /// default of 100 percent, which doubles both sides around the centre. Example: N from 0 to
        /// 10 and E from 0 to 20 gives the window (-5, -10) to (15, 30). Two identical points give
        /// a zero-size window, which is passed on as is. The second Clear empties only the list;
        /// CoordStart and CoordEnd are kept.
        /// </summary>
        public void ZoomWindow(List<Coordinate> listCoord)
        {
            if (listCoord == null)
            {
                return;
            }

            if (listCoord.Count <= 1)
            {
                return;
            }

            CadDrawFindArea ar = new CadDrawFindArea();

            ar.Clear();

            for (int i = 0; i < listCoord.Count; i++)
            {
                ar.AddList(listCoord[i]);
            }

            ar.FindDrawArea();
            ar.Clear();

            CadControl.ZoomWindow(ar.CoordStart, ar.CoordEnd);
        }

        /// <summary>
        /// Returns the control's own viewport array. CadDrawTool reads element 0 as the low corner
        /// and element 1 as the high corner.
        /// </summary>
        public Coordinate[] GetCurrentViewport()
        {
            return CadControl.GetCurrentViewport();
        }

        private string m_LayerName = string.Empty;
        private CadDrawColor m_LayerColorNumber = CadDrawColor.Purple;
        private CadDrawColor m_PointColorNumber = CadDrawColor.BlackOrWhite;
        private CadDrawColor m_LineColorNumber = CadDrawColor.Blue;
        private CadEntity.LineStyle m_LineStyle = CadEntity.LineStyle.SOLID;
	}

    public class CadDrawTool
    {
        /// <summary>
        /// Defaults cadVisibleDepend to true.
        /// </summary>
        public static void ZoomWindowByViewPort(CadControl cadControl, Coordinate[] viewPort)
        {
            ZoomWindowByViewPort(cadControl, viewPort, true);
        }

        /// <summary>
        /// Both values of cadVisibleDepend run the same IsViewPortUseful check before zooming, so
        /// the flag does not change the result.
        /// </summary>
        public static void ZoomWindowByViewPort(CadControl cadControl, Coordinate[] viewPort, bool cadVisibleDepend)
        {
            if (cadControl == null || viewPort == null)
            {
                return;
            }

            if (cadVisibleDepend)
            {
                if (IsViewPortUseful(viewPort))
                {
                    cadControl.ZoomWindow(viewPort);
                }
            }
            else
            {
                if (IsViewPortUseful(viewPort))
                {
                    cadControl.ZoomWindow(viewPort);
                }
            }
        }

        /// <summary>
        /// Only the first two elements are checked. The viewport is usable when it has at least two
        /// entries and those two corners differ in 2D, as judged by RoundCalc.Equals2D.
        /// </summary>
        public static bool IsViewPortUseful(Coordinate[] viewPort)
        {
            if (viewPort == null)
            {
                return false;
            }

            if (viewPort.Length < 2)
            {
                return false;
            }

            if (RoundCalc.Equals2D(viewPort[0], viewPort[1]))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Bounds are inclusive, with viewPort[0] as the minimum N and E and viewPort[1] as the
        /// maximum. Example: the window (0, 0) to (10, 10) holds the point (10, 5). When coord is
        /// null, the early return leaves viewPort untouched; every other false result sets the
        /// caller's array reference to null.
        /// </summary>
        public static bool IsViewPortInside(SurveyCoordinate coord, ref Coordinate[] viewPort)
        {
            if (coord == null || viewPort == null)
            {
                return false;
            }

            if (coord.IsEmpty() == false && IsViewPortUseful(viewPort))
            {
                Coordinate start = viewPort[0];
                Coordinate end = viewPort[1];

                if ((double)start.N <= (double)(coord.Coordinate.N) &&
                   (double)coord.Coordinate.N <= (double)end.N &&
                   (double)start.E <= (double)(coord.Coordinate.E) &&
                   (double)coord.Coordinate.E <= (double)end.E)
                {
                    return true;
                }
            }

            if (viewPort != null)
            {
                viewPort = null;
            }

            return false;
        }
    }

    /// <summary>
    /// Collects coordinates through AddList, and FindDrawArea then stores a padded bounding box in
    /// CoordStart and CoordEnd. Clear empties the list but keeps the last box.
    /// </summary>
    public class CadDrawFindArea
    {
        private List<Coordinate> ListCoord { get; set; }
        public Coordinate CoordStart { get; private set; }
        public Coordinate CoordEnd { get; private set; }

        public CadDrawFindArea()
        {
            ListCoord = new List<Coordinate>();
        }

        public void AddList(Coordinate coord)
        {
            if (ListCoord == null)
            {
                ListCoord = new List<Coordinate>();
            }

            ListCoord.Add(coord);
        }

        /// <summary>
        /// coord must be non-null.
        /// </summary>
        public void AddList(SurveyCoordinate coord)
        {
            if (ListCoord == null)
            {
                ListCoord = new List<Coordinate>();
            }

            ListCoord.Add(coord.Coordinate);
        }

        public void Clear()
        {
            if (ListCoord != null)
            {
                ListCoord.Clear();
            }
        }

        public void FindDrawArea()
        {
            FindDrawArea(100);
        }

        /// <summary>
        /// per is the padding as a percentage of the box size, split evenly between the two sides.
        /// With an empty list, FindMin and FindMax leave start and end as they were, and those
        /// values are padded again.
        /// </summary>
        public void FindDrawArea(int per)
        {
            Coordinate start = CoordStart;
            Coordinate end = CoordEnd;
            FindMin(ListCoord, ref start);
            FindMax(ListCoord, ref end);

            SetSpace(per, ref start, ref end);

            CoordStart = start;
            CoordEnd = end;
        }

        /// <summary>
        /// N and E minima are found independently, so the corner may not be one of the input
        /// points. Example: (N 5, E 1) and (N 2, E 8) give (2, 1). Elevation is set to DataEmpty.
        /// </summary>
        private static bool FindMin(List<Coordinate> listCoord, ref Coordinate coordStart)
        {
            if (listCoord != null && listCoord.Count > 0)
            {
                Distance N = listCoord[0].N;
                Distance E = listCoord[0].E;

                for (int i = 1; i < listCoord.Count; i++)
                {
                    Min(listCoord[i], ref N, ref E);
                }

                coordStart = new Coordinate((double)N, (double)E, (double)Distance.DataEmpty);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as FindMin, with maxima: the example above gives (5, 8).
        /// </summary>
        private static bool FindMax(List<Coordinate> listCoord, ref Coordinate coordEnd)
        {
            if (listCoord != null && listCoord.Count > 0)
            {
                Distance N = listCoord[0].N;
                Distance E = listCoord[0].E;

                for (int i = 1; i < listCoord.Count; i++)
                {
                    Max(listCoord[i], ref N, ref E);
                }

                coordEnd = new Coordinate((double)N, (double)E, (double)Distance.DataEmpty);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares as doubles and updates each axis on its own.
        /// </summary>
        private static void Min(Coordinate input, ref Distance N, ref Distance E)
        {
            if ((double)N > (double)input.N)
            {
                N = input.N;
            }

            if ((double)E > (double)input.E)
            {
                E = input.E;
            }
        }

        private static void Max(Coordinate input, ref Distance N, ref Distance E)
        {
            if ((double)N < (double)input.N)
            {
                N = input.N;
            }

            if ((double)E < (double)input.E)
            {
                E = input.E;
            }
        }
        
        /// <summary>
        /// Each side gets size × per / 200. Example: per 100 on a height of 10 gives spaceN = (10 ×
        /// 2 − 10) / 2 = 5, so N runs from start − 5 to end + 5. A per of 0 leaves the box
        /// unchanged, and a zero-size box stays zero-size. Elevation is set to DataEmpty.
        /// </summary>
        private static void SetSpace(int per, ref Coordinate coordStart, ref Coordinate coordEnd)
        {
            Coordinate start = coordStart;
            Coordinate end = coordEnd;

            Distance spaceN;
            Distance spaceE;

            Distance width = end.E - start.E;
            Distance height = end.N - start.N;

            double p = ((double)per / 100) + 1;

            spaceN = height * (Distance)p;
            spaceN = spaceN - height;
            spaceN = spaceN / (Distance)2d;

            spaceE = width * (Distance)p;
            spaceE = spaceE - width;
            spaceE = spaceE / (Distance)2d;
            
            coordStart = new Coordinate((double)(start.N - spaceN), (double)(start.E - spaceE), (double)Distance.DataEmpty);
            coordEnd   = new Coordinate((double)(end.N + spaceN), (double)(end.E + spaceE), (double)(Distance.DataEmpty));
        }
    }
}
