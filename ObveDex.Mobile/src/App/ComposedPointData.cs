/*
 * Wraps a composed point record together with a center point and an optional second point for
 * display. Most properties read and write straight through to the primary DbComposedPnt, so
 * changes land on that shared object, while LineWidth, LineHeight and Slope live only in this
 * wrapper. The primary point must be set before any pass-through property is used.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// èBêºì_ï\é¶ópÉfÅ[É^ä«óù
	/// </summary>
	public class ComposedPointData
	{
		#region >> ÉÅÉìÉoïœêî

		//ìØàÍäKíiÇÃë¢ê¨ì_
		private DbComposedPnt m_composedPnt = null;

		//ÉZÉìÉ^Å[ñÓê¨ì_
		private DbComposedPnt m_center = null;

		//ìØàÍäKíiÇÃë¢ê¨ì_ÅF1äKëOÇÃçsÇ∑Ç¢ÇÃì_
        private DbComposedPnt m_composedPnt2 = null;

        /// <summary>
        /// Both start as DataEmpty and are never copied into the point records.
        /// </summary>
        private Distance m_Width = Distance.DataEmpty;
        private Distance m_Height = Distance.DataEmpty;

        private double m_VPercent;

		#endregion

		#region initialize
        /// <summary>
        /// Only the primary and center points are taken; ComposedPnt2 stays null until assigned.
        /// </summary>
        public ComposedPointData(DbComposedPnt composedPnt, DbComposedPnt center)
		{
			m_composedPnt = composedPnt;
			m_center = center;
		}
		#endregion

		#region Properties
		public DbComposedPnt ComposedPnt
		{
			get {return m_composedPnt;}
			set{ m_composedPnt = value;}
		}

        public DbComposedPnt ComposedPnt2
        {
            get { return m_composedPnt2; }
            set { m_composedPnt2 = value; }
        }
		
		public DbComposedPnt CenterComposedPnt
		{
			get {return m_center;}
			set{m_center = value;}
		}

		public string Code
		{
			// Throws NullReferenceException when ComposedPnt is null, as every pass-through member
			// does.
			get{return m_composedPnt.CPCode;}
		}

		public SlopeType SlopeType
		{
			get{return  m_composedPnt.SlopeType;}
			set{ m_composedPnt.SlopeType = value;}
		}

		public LocationType LocationType
		{
			get{return  m_composedPnt.LocationType;}
			set{ m_composedPnt.LocationType = value;}
		}

		public int LocationNumber
		{
			get{return m_composedPnt.LocationNumber;}
		}
		
		public ComponentType? ComponentType
		{
			get{return m_composedPnt.ComponentType;}
			// Internal setter: only this assembly may change the component type.
			internal set{ m_composedPnt.ComponentType = value;}
		}

		public Distance CLLength
		{
			get{return m_composedPnt.CLOffset;}
			set{ m_composedPnt.CLOffset = value;}
		}

		public Distance Height
		{
			// This is the point's H value, separate from LineHeight kept here.
			get{return m_composedPnt.H;}
			set{ m_composedPnt.H = value;}
		}

		public Distance LineWidth
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public Distance LineHeight
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

        public double Slope
        {
            get { return m_VPercent; }
            set { m_VPercent = value; }
        }

		public bool Series
		{
			get{return m_composedPnt.SeriesPnt;}
		}

		public bool? Existence
		{
			get{return  m_composedPnt.Existence;}
			set{ m_composedPnt.Existence = value;}
		}

        public int BuildFormID
        {
            get { return m_composedPnt.BuildFormID; }
        }
		#endregion
	}
}
