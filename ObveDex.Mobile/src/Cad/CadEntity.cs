/*
 * Defines the drawing entities for a CAD view. An abstract base holds colour, selection,
 * visibility, layer and handle, and concrete point, line, polyline, vertex and circle kinds each
 * set their EntityType in the constructor and answer GetExtents with their bounding box. Line,
 * polyline and circle also report style and width through ICadLine getters that return their
 * properties. Bulged lines and vertices compute arc extents through a BulgeParameter assigned
 * after construction, and integer copies of positions sit beside the real coordinates.
 */
using Android.Graphics.Drawables;

using ObveDex.Mobile.Common;

using System.Drawing;

namespace ObveDex.Mobile.Cad
{
    public abstract class CadEntity
    {
        /// <summary>
        /// BYLAYER is an alias with value 0, the same as LayerDependence, so a test against either
        /// matches both; SOLID starts the real styles at 1.
        /// </summary>
        public enum LineStyle { LayerDependence = 0, SOLID, BORDER, CENTER, DASHDOT, DASHED, DIVIDE, DOT, HIDDEN, PHANTOM, BYLAYER = LayerDependence };
        public enum EntityType { Point, Line, Polyline, Vertex, Circle, Clothoid, Text, Icon };
        public enum SearchBound { BasePoint, OffsetPoint };

        public int ColorNumber { get; set; }
        public bool Selected { get; set; }
        public bool Vsible { get; set; } = true;
        public int DataHandle { get; set; }
        public string Layer { get; set; }
        /// <summary>
        /// This integer constant shares the value 0 with LineStyle.LayerDependence.
        /// </summary>
        public const int LayerDependence = 0;
        public EntityType Type { get; internal set; }
        /// <summary>
        /// The Int* fields are valid only once this is true.
        /// </summary>
        internal bool Integerlized { get; set; }

        /// <summary>
        /// Every subclass inherits these defaults: colour 0, layer "0", DataHandle -1 and
        /// Integerlized false.
        /// </summary>
        protected CadEntity()
        {
            ColorNumber = 0;
            Layer = "0";
            DataHandle = -1;
            Integerlized = false;
        }
        internal abstract Extents GetExtents();
    }

    public class CadPointEntity : CadEntity
    {
        /// <summary>
        /// A null feature code becomes an empty string, so FCode is non-null right after
        /// construction, though the setter can still assign null. Symbol is left unset and
        /// IntLocation starts at (0,0).
        /// </summary>
        public CadPointEntity( Coordinate pt, string name, string fCode )
        {
            this.Location = pt;
            this.Name = name;
            // Label offset in pixels from the point: 5 right and 10 up.
            this.NameOffset = new Point( 5, -10 );
            Type = EntityType.Point;
            IntLocation = new IntCoordinate( 0, 0 );

            var s = fCode == null ? string.Empty : fCode;
            this.FCode = s;
        }

        public Coordinate Location { get; set; }
        public string Name { get; set; }
        public Drawable Symbol { get; set; }
        public Point NameOffset { get; set; }
        public string FCode { get; set; }
        internal IntCoordinate IntLocation { get; set; }

        /// <summary>
        /// A point has zero-area extents: the easting and northing of Location alone.
        /// </summary>
        internal override Extents GetExtents()
        {
            return new Extents( Location.E, Location.N );
        }
    }

    public class CadLineEntity : CadEntity, ICadLine
    {
        /// <summary>
        /// A new line is straight (bulge 0), width 4 and styled by its layer. BulgeParameter is not
        /// set here.
        /// </summary>
        public CadLineEntity( Coordinate ptStart, Coordinate ptEnd )
        {
            this.LineStyle = LineStyle.LayerDependence;
            this.LineWidth = 4;
            this.LocationStart = ptStart;
            this.LocationEnd = ptEnd;
            Type = EntityType.Line;
            this.Bulge = 0;
        }

        public Coordinate LocationStart { get; set; }
        public Coordinate LocationEnd { get; set; }

        public double Bulge { get; set; }
        public LineStyle LineStyle { get; set; }
        public int LineWidth { get; set; }

        public LineStyle GetLineStyle() { return LineStyle; }
        public int GetLineWidth() { return LineWidth; }

        /// <summary>
        /// Used by GetExtents only when Bulge is nonzero.
        /// </summary>
        internal BulgeParameter BulgeParameter { get; set; }
        internal IntCoordinate IntLocationStart;
        internal IntCoordinate IntLocationEnd;
        internal override Extents GetExtents()
        {
            // A straight segment's extents are its two endpoints. A nonzero bulge makes an arc,
            // whose extents need BulgeParameter, and that must be set before this runs.
            if( Bulge == 0 )
            {
                return new Extents( LocationStart.E, LocationStart.N, LocationEnd.E, LocationEnd.N );
            }
            else
            {
                return BulgeParameter.CalculateExtents( LocationStart, LocationEnd, Bulge );
            }
        }
    }

    public class CadPolylineEntity : CadEntity, ICadLine
    {
        /// <summary>
        /// Style and width default as for lines; Code stays null until assigned.
        /// </summary>
        public CadPolylineEntity()
        {
            LineStyle = CadEntity.LineStyle.LayerDependence;
            LineWidth = 4;
            Type = EntityType.Polyline;
        }

        public string Code { get; set; }

        public LineStyle LineStyle { get; set; }
        public int LineWidth { get; set; }

        public LineStyle GetLineStyle() { return LineStyle; }
        public int GetLineWidth() { return LineWidth; }

        /// <summary>
        /// Returns null; callers must handle a polyline having no extents of its own.
        /// </summary>
        internal override Extents GetExtents()
        {
            return null;
        }
    }
    public class CadVertexEntity : CadEntity
    {
        /// <summary>
        /// A vertex starts straight (bulge 0) with no stored extents, so GetExtents reports its
        /// point until SetExtents is called.
        /// </summary>
        public CadVertexEntity( Coordinate pt )
        {
            this.Location = pt;
            Type = EntityType.Vertex;
            Bulge = 0;
            m_Extents = null;
        }

        public Coordinate Location { get; set; }
        public double Bulge { get; set; }
        /// <summary>
        /// Not set by the constructor; code that gives the vertex a bulge assigns it as needed.
        /// </summary>
        internal BulgeParameter BulgeParameter { get; set; }
        internal IntCoordinate IntLocation;
        Extents m_Extents = null;

        /// <summary>
        /// Reports the vertex's point alone unless SetExtents has supplied wider extents.
        /// </summary>
        internal override Extents GetExtents()
        {
            if( m_Extents == null )
            {
                return new Extents( Location.E, Location.N );
            }
            else
            {
                return m_Extents;
            }
        }
        /// <summary>
        /// Stores the given extents for later GetExtents calls. Passing null restores point-only
        /// extents, because GetExtents falls back when m_Extents is null.
        /// </summary>
        internal void SetExtents( Extents ext )
        {
            m_Extents = ext;
        }
    }

    public class CadCircleEntity : CadEntity, ICadLine
    {
        /// <summary>
        /// The circle gets layer-dependent style and width 4. SameDrawSize and FixedRadius keep
        /// their default false and 0.
        /// </summary>
        public CadCircleEntity( Coordinate pt, Distance radius )
        {
            this.Location = pt;
            this.Radius = radius;
            Type = EntityType.Circle;
            this.LineStyle = CadEntity.LineStyle.LayerDependence;
            this.LineWidth = 4;
        }

        public Coordinate Location { get; set; }
        public Distance Radius { get; set; }

        public LineStyle LineStyle { get; set; }
        public int LineWidth { get; set; }

        public bool SameDrawSize { get; set; }


        public int FixedRadius { get; set; }

        public LineStyle GetLineStyle() { return LineStyle; }
        public int GetLineWidth() { return LineWidth; }

        /// <summary>
        /// Integer copies of the centre, radius and bounding box; per the base comment they are
        /// meaningful only once Integerlized is true.
        /// </summary>
        internal IntCoordinate m_IntLocation;
        internal int m_IntRadius;
        internal int m_IntXMin;
        internal int m_IntYMin;
        internal int m_IntXMax;
        internal int m_IntYMax;

        /// <summary>
        /// Axis-aligned square around the centre; for example, centre (100,200) with radius 5 gives
        /// 95..105 by 195..205.
        /// </summary>
        internal override Extents GetExtents()
        {
            return new Extents( Location.E - Radius, Location.N - Radius, Location.E + Radius, Location.N + Radius );
        }
    }
}
