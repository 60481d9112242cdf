/*
 * Wraps one stored composed-point record (DbComposedPnt) together with a working coordinate, a
 * code and a form-control flag. Most properties read and write straight through to the wrapped
 * record, so changes land on whatever record object the instance holds. Code, Coordinate and
 * MeasuredFormCtrl live only in this object and are not part of the record. Every constructor
 * calls Initialize first, so each instance starts with a fresh record, an all-empty coordinate and
 * the flag off, then overwrites what it is given. The copy paths pass the record through
 * DbComposedPnt.Copy instead of sharing the source's reference.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class ComposedPoint
    {
        /// <summary>
        /// Initialize gives this a new record, and the constructors replace it only after a null
        /// check on their argument, so the pass-through properties dereference it directly.
        /// </summary>
        private DbComposedPnt m_composedPnt = null;
        private Coordinate m_coord;
        /// <summary>
        /// Taken from the record's CPCode when built from one; later changes through Code do not
        /// write back to CPCode.
        /// </summary>
        private String m_code = String.Empty;
        /// <summary>
        /// Not part of the record, so a point built from a record alone, as in
        /// CopyComposedPoint(DbComposedPnt), starts with this at false.
        /// </summary>
        private bool m_MeasuredFormCtrl = false;

        public ComposedPoint()
        {
            Initialize();
        }

        /// <summary>
        /// Sets the defaults that each constructor then overwrites: N, E and Z are all
        /// Distance.DataEmpty.
        /// </summary>
        private void Initialize()
        {
            ComposedPnt = new DbComposedPnt();
            Coordinate = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            MeasuredFormCtrl = false;
        }

        /// <summary>
        /// Keeps a reference to the given record rather than a copy, so edits through this wrapper
        /// change the caller's record; a null record leaves the defaults and an empty code.
        /// </summary>
        public ComposedPoint(DbComposedPnt composedPoint)
        {
            Initialize();
            if (composedPoint != null)
            {
                ComposedPnt = composedPoint;
                m_code = composedPoint.CPCode;
            }
        }

        /// <summary>
        /// coord is stored as given, whether or not composedPoint is null.
        /// </summary>
        public ComposedPoint(DbComposedPnt composedPoint, Coordinate coord)
        {
            Initialize();
            if (composedPoint != null)
            {
                ComposedPnt = composedPoint;
                m_code = composedPoint.CPCode;
            }
            Coordinate = coord;
        }

        /// <summary>
        ///  Copy-ctor.
        /// </summary>
        public ComposedPoint(ComposedPoint composedPoint)
        {
            Initialize();
            if (composedPoint != null)
            {
                // Goes through DbComposedPnt.Copy so the new point does not hold the source's
                // record reference; the coordinate is likewise rebuilt from N, E and Z.
                ComposedPnt = CopyDbComposedPoint(composedPoint.ComposedPnt);
                m_code = composedPoint.m_code;
                Coordinate = new Coordinate(composedPoint.Coordinate.N, composedPoint.Coordinate.E, composedPoint.Coordinate.Z);
                MeasuredFormCtrl = composedPoint.MeasuredFormCtrl;
            }            
        }

        /// <summary>
        /// Same as the copy constructor, except that the coordinate is rebuilt from coord instead
        /// of from the source.
        /// </summary>
        public ComposedPoint(ComposedPoint composedPoint, Coordinate coord)
        {
            Initialize();
            if (composedPoint != null)
            {
                ComposedPnt = CopyDbComposedPoint(composedPoint.ComposedPnt);
                m_code = composedPoint.m_code;
                MeasuredFormCtrl = composedPoint.MeasuredFormCtrl;
            }
            Coordinate = new Coordinate(coord.N, coord.E, coord.Z);
        }

        /// <summary>
        /// Copies the record first and then wraps the copy, so Code comes from the copy's CPCode; a
        /// null record gives null.
        /// </summary>
        public static ComposedPoint CopyComposedPoint(DbComposedPnt composedPoint)
        {
            if (composedPoint != null)
            {
                ComposedPoint cpnt = new ComposedPoint(CopyDbComposedPoint(composedPoint));
                
                return cpnt;

            }
            return null;
        }


        public static DbComposedPnt CopyDbComposedPoint(DbComposedPnt composedPoint)
        {
            return DbComposedPnt.Copy(composedPoint);
        }

        /// <summary>
        /// Does the same work as the copy constructor, but returns null for a null source instead
        /// of a point with default values.
        /// </summary>
        public static ComposedPoint CopyComposedPoint(ComposedPoint composedPoint)
        {
            if (composedPoint != null)
            {
                ComposedPoint cpnt = new ComposedPoint();
                cpnt.ComposedPnt = CopyDbComposedPoint(composedPoint.ComposedPnt);
                cpnt.m_code = composedPoint.m_code;
                cpnt.Coordinate = new Coordinate(composedPoint.Coordinate.N, composedPoint.Coordinate.E, composedPoint.Coordinate.Z);
                cpnt.MeasuredFormCtrl = composedPoint.MeasuredFormCtrl;
                return cpnt;
            }
            return null;
        }

        public DbComposedPnt ComposedPnt
        {
            get { return m_composedPnt; }
            private set { m_composedPnt = value; }
        }

        public Coordinate Coordinate
        {
            get { return m_coord; }
            set { m_coord = value; }
        }

        public String Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public SlopeType SlopeType
        {
            get { return m_composedPnt.SlopeType; }
            set { m_composedPnt.SlopeType = value; }
        }

        public LocationType LocationType
        {
            get { return m_composedPnt.LocationType; }
            set { m_composedPnt.LocationType = value; }
        }

        public int LocationNumber
        {
            get { return m_composedPnt.LocationNumber; }
        }

        public ComponentType? ComponentType
        {
            get { return m_composedPnt.ComponentType; }
            internal set { m_composedPnt.ComponentType = value; }
        }

        /// <summary>
        /// Exposes the record's CLOffset under the name CLLength.
        /// </summary>
        public Distance CLLength
        {
            get { return m_composedPnt.CLOffset; }
            set { m_composedPnt.CLOffset = value; }
        }

        public Distance Height
        {
            get { return m_composedPnt.H; }
            set { m_composedPnt.H = value; }
        }

        public Boolean Series
        {
            get { return m_composedPnt.SeriesPnt; }
        }

        public Boolean? Existence
        {
            get { return m_composedPnt.Existence; }
            set { m_composedPnt.Existence = value; }
        }

        public Boolean MeasuredFormCtrl
        {
            set { m_MeasuredFormCtrl = value; }
            get { return m_MeasuredFormCtrl; }
        }

        /// <summary>
        /// A record with no Controled value reads as false; the setter always stores a definite
        /// value.
        /// </summary>
        public Boolean Control
        {
            get
            {
                if (m_composedPnt.Controled.HasValue)
                {
                    return m_composedPnt.Controled.Value;
                }
                else
                {
                    return false;
                }
            }
            set { m_composedPnt.Controled = value; }
        }

        public int ComposedPntID
        {
            get { return m_composedPnt.ComposedPntID; }
        }

        public int BuildFormID
        {
            get
            {
                return m_composedPnt.BuildFormID;
            }
        }
    }
}
