/*
 * Holds one cross section: its stored DbXSection record plus working values that are not part of
 * that record, such as name, station number, tangent angle, centre coordinate and composed points.
 * Some properties (ControlSect, CumulativDist, Attributes, DirectionAngle, TargetPntID) read and
 * write the record directly; the rest are fields kept only here. DirectionAzimuth combines the
 * tangent angle with either a right angle or the stored direction angle, depending on
 * AlignmentValid. XSectionData pairs a cross section with its build forms and a CAD line entity,
 * and caches the build-form name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class XSection
    {
        /// <summary>Attributes bit of a calibration section, which the road rebuild keeps and a new section does not replace.</summary>
        public const int ATR_CALIBRATE = 0x100;

        /// <summary>
        /// Starts true; while it is true, DirectionAzimuth ignores any stored DirectionAngle.
        /// </summary>
        private Boolean m_AlignmentFlag = true;
        private Distance m_AddDistance;
        /// <summary>
        /// BuildFormID reads only the first entry of this list.
        /// </summary>
        private List<DbBuildForm> m_BuildForm;
        private Coordinate m_CenterCoordinate;
        private List<ComposedPoint> m_ComposedPoints;
        private String m_Name;
        private int m_SatationNo;
        private Angle m_TangentLineAngle;
        private DbXSection m_DbXSection = new DbXSection();
        private ComposedPoint m_CenterComposedPoint;

        private StructureType m_structureType;
        private int m_status;

        /// <summary>
        /// Local override of the record's shape-changed flag; the XSectChg getter checks this
        /// before falling back to the record.
        /// </summary>
        private Boolean? m_XSectChg = false;
        /// <summary>
        /// Starts as an empty list, and nothing in this class fills or clears it.
        /// </summary>
        private List<List<ComposedPoint>> m_ComposedPntListByBuildForm = new List<List<ComposedPoint>>();


        /// <summary>
        /// Leaves ComposedPoints and CenterCoordinate unset.
        /// </summary>
        public XSection()
        {
            m_DbXSection = new DbXSection();
            m_Name = String.Empty;
            m_DbXSection.CumulativeDist = Distance.DataEmpty;
            m_AddDistance = Distance.DataEmpty;
            m_DbXSection.ControlSect = false;
            m_TangentLineAngle = Angle.DataEmpty;
            m_BuildForm = new List<DbBuildForm>();
            m_CenterComposedPoint = new ComposedPoint();
            m_AlignmentFlag = true;
        }

        /// <summary>
        /// Uses the given record directly and copies its XSectChg into the local override, so
        /// xsection must not be null. Unlike the default constructor, this one does not create
        /// CenterComposedPoint, which stays null.
        /// </summary>
        public XSection(DbXSection xsection)
        {
            m_DbXSection = xsection;
            m_Name = String.Empty;
            m_AddDistance = Distance.DataEmpty;
            m_TangentLineAngle = Angle.DataEmpty;
            m_BuildForm = new List<DbBuildForm>();
            m_XSectChg = xsection.XSectChg;
        }




        public Distance AddDistance
        {
            get { return m_AddDistance; }
            set { m_AddDistance = value; }
        }

        internal int XSectionID
        {
            get { return m_DbXSection.XSectionID; }
        }

        /// <summary>
        /// Returns the first build form's id, or 0 when the list is empty.
        /// </summary>
        public int BuildFormID
        {
            get
            {
                if (m_BuildForm.Count <= 0)
                {
                    return 0;
                }
                else
                {
                    return m_BuildForm[0].BuildFormID;
                }
            }
        }

        public List<DbBuildForm> BuildForm
        {
            get { return m_BuildForm; }
            set { m_BuildForm = value; }
        }

        public Coordinate CenterCoordinate
        {
            get { return m_CenterCoordinate; }
            set { m_CenterCoordinate = value; }
        }

        public List<ComposedPoint> ComposedPoints
        {
            get { return m_ComposedPoints; }
            set { m_ComposedPoints = value; }
        }

        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public Boolean AlignmentValid
        {
            get { return m_AlignmentFlag; }
            set { m_AlignmentFlag = value; }
        }

        public int StationNo
        {
            get { return m_SatationNo; }
            set { m_SatationNo = value; }
        }

        public Angle TangentLineAngle
        {
            get { return m_TangentLineAngle; }
            set { m_TangentLineAngle = value; }
        }

        public DbXSection DbXSection
        {
            get { return m_DbXSection; }
            set { m_DbXSection = value; }
        }

        public Boolean ControlSect
        {
            get
            {
                return m_DbXSection.ControlSect;
            }
            set
            {
                m_DbXSection.ControlSect = value;
            }
        }

        /// <summary>
        /// Returns the local flag when it has a value, otherwise the record's flag.
        /// </summary>
        public Boolean XSectChg
        {
            get
            {
                if (m_XSectChg != null)
                {
                    return (Boolean)m_XSectChg;
                }
                else
                {
                    return m_DbXSection.XSectChg;
                }
            }
            set
            {
                m_XSectChg = value;
            }
        }

        public Distance CumulativDist
        {
            get
            {
                return m_DbXSection.CumulativeDist;
            }
            set
            {
                m_DbXSection.CumulativeDist = value;
            }
        }

        public int Attributes
        {
            get
            {
                return m_DbXSection.Attributes;
            }
            set
            {
                m_DbXSection.Attributes = value;
            }
        }

        public ComposedPoint CenterComposedPoint
        {
            get { return m_CenterComposedPoint; }
            set { m_CenterComposedPoint = value; }
        }

        public StructureType StructureType
        {
            get { return m_structureType; }
            set { m_structureType = value; }
        }

        public int Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public Angle? DirectionAngle
        {
            get
            {
                return m_DbXSection.DirectionAngle;
            }
            set
            {
                m_DbXSection.DirectionAngle = value;
            }
        }

        /// <summary>
        /// When no direction angle is stored or alignment is valid, the result is perpendicular to
        /// the tangent: a tangent of 0.5 rad gives 0.5 + 1.5708 ≈ 2.0708 rad. Otherwise the stored
        /// DirectionAngle is added to the tangent, so a stored 1.0 rad gives 1.5 rad.
        /// </summary>
        public Angle DirectionAzimuth
        {
            get
            {
                if ((m_DbXSection.DirectionAngle == null) || (m_AlignmentFlag == true))
                {
                    return m_TangentLineAngle + (Angle)(Math.PI / 2);
                }
                else
                {
                    return m_TangentLineAngle + m_DbXSection.DirectionAngle.Value;
                }
            }
        }

        public int? TargetPntID
        {
            get { return m_DbXSection.TargetPntID; }
            set { m_DbXSection.TargetPntID = value; }
        }

        public List<List<ComposedPoint>> ComposedPntListByBuildForm
        {
            get 
            { 
                return m_ComposedPntListByBuildForm; 
            }
            set 
            { 
                m_ComposedPntListByBuildForm = value; 
            }
        }

        /// <summary>
        /// Replaces the record with a new one, so XSectionID and the other stored values go back to
        /// their defaults. The composed-point list is emptied in place, so anything else holding
        /// the same list sees it empty. Name, BuildForm, CenterCoordinate, AlignmentValid and
        /// ComposedPntListByBuildForm are left unchanged.
        /// </summary>
        public void Clear()
        {
            m_DbXSection = new DbXSection();
            m_DbXSection.CumulativeDist = Distance.DataEmpty;
            m_AddDistance = Distance.DataEmpty;
            m_DbXSection.ControlSect = false;
            m_TangentLineAngle = Angle.DataEmpty;
            if (m_ComposedPoints != null)
            {
                m_ComposedPoints.Clear();
            }
            CenterComposedPoint = new ComposedPoint();
            m_SatationNo = 0;
        }


        /// <summary>
        /// True only when alignment is explicitly false and the section has a stored
        /// DirectionAngle; a null alignment or a null section gives false.
        /// </summary>
        public static Boolean IsTangentPureAngle(Boolean? alignment, XSection xSection)
        {
            if (xSection != null)
            {
                if (alignment != null)
                {
                    if ((Boolean)alignment == false)
                    {
                        if (xSection.DirectionAngle != null)
                        {   // 線形データ指定方法に純粋角度が存在
                            return true;
                        }

                    }
                }
            }
            return false;
        }

        public Boolean IsTangentPureAngle(Boolean? alignment)
        {
            return IsTangentPureAngle(alignment, this);
        }
    }

    public class XSectionData
    {
        /// <summary>Bits of a build form's Attributes that the cross-section screens set.</summary>
        [Flags]
        public enum XSectionAttribute
        {
            /// <summary>The section's shape is its own, not linked to the cross-section type (the shape-changed bit, DbBuildForm.CheckAttributesXSectChg).</summary>
            FixedFlg = 16,
        }

        /// <summary>
        /// XSectionEntity starts as a line between two default coordinates.
        /// </summary>
        internal XSectionData(XSection xSection, List<DbBuildForm> buildFom)
        {
            XSection = xSection;
            BuildForm = buildFom;
            XSectionEntity = new Cad.CadLineEntity(new Common.Coordinate(), new Common.Coordinate());
        }

        public XSection XSection
        {
            get;
            private set;
        }

        public List<DbBuildForm> BuildForm
        {
            get;
            set;
        }

        public Cad.CadLineEntity XSectionEntity
        {
            get;
            set;
        }

        public String XSectionName
        {
            get
            {
                if (XSection == null)
                {
                    return String.Empty;
                }
                else
                {
                    return XSection.Name;
                }
            }
        }

        /// <summary>
        /// Computed from XSection once, when the cache is empty and BuildForm is set. If the lookup
        /// returns an empty name, it is tried again on the next read.
        /// </summary>
        public String BuildFormName
        {
            get
            {
                if ((m_buildFormName == String.Empty) && (BuildForm != null))
                {
                    m_buildFormName = XSectionControlEx.GetBuildFormName(XSection);
                }
                return m_buildFormName;
            }
        }

        /// <summary>
        /// Returns DataEmpty when there is no section.
        /// </summary>
        public Distance CumulativeDist
        {
            get
            {
                if (XSection == null)
                {
                    return Distance.DataEmpty;
                }
                return XSection.CumulativDist;
            }
        }

        /// <summary>
        /// Cache behind BuildFormName; an empty string means it has not been computed yet.
        /// </summary>
        private String m_buildFormName = String.Empty;
    }
}
