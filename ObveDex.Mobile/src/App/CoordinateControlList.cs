/*
 * Loads survey points from a DBConnection into one list per category and filters each list by
 * point-type flags. It also passes single points to a drawing callback and keeps the CAD entities
 * that callback returns. InitialCoordinate runs the general loaders first and then
 * InitialRoadCoordinate, which loads the points that belong to one horizontal alignment. After
 * that it may raise OnCreateCadLayer. Every list is exposed through a public setter and may be
 * null or replaced, so every method here checks for null before touching a list.
 */
using System;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using static ObveDex.Mobile.App.CoordinateControl;
using System.Collections.Generic;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// CoordinateControlList class
	/// </summary>
	public class CoordinateControlList
	{
		/// -------------------------------------------------------------------
		/// <summary>
		/// Field
		/// </summary>
		/// -------------------------------------------------------------------
		private List<DbCoordinate> m_listCC = new List<DbCoordinate>();
		/// <summary>
		/// Holds the PointType.SS query result after removing points flagged as invisible and
		/// points flagged CONTROL or HORIZCONTROL.
		/// </summary>
		private List<DbCoordinate> m_listSS = new List<DbCoordinate>();
		private List<DbCoordinate> m_listUDF = new List<DbCoordinate>();
		/// <summary>
		/// Runs the same SS query as m_listSS but keeps only the invisible points. Control-flagged
		/// points are left in, so the two lists split SS points by visibility but do not mirror
		/// each other.
		/// </summary>
		private List<DbCoordinate> m_listUVSS = new List<DbCoordinate>();
		/// <summary>
		/// Selected by recorded function XSecCoordMeasure rather than by point type, and not
		/// filtered by visibility.
		/// </summary>
		private List<DbCoordinate> m_listXSec = new List<DbCoordinate>();
		/// <summary>
		/// Selected by recorded function XRadialMeasure in the same loader as m_listXSec, with no
		/// visibility filtering.
		/// </summary>
		private List<DbCoordinate> m_ListXSecRoad = new List<DbCoordinate>();
		private List<DbControlPoint> m_listCP = new List<DbControlPoint>();
		private List<DbBenchMark> m_listBM = new List<DbBenchMark>();
		private List<DbIntermediatePnt> m_listMid = new List<DbIntermediatePnt>();
		private List<DbElementPnt> m_listEM = new List<DbElementPnt>();		
		private List<DbPI> m_listIP = new List<DbPI>();
		private List<DbGmElement> m_listGM = new List<DbGmElement>();

		/// <summary>
		/// Filled by CoordinateControl.GetCoordSOInfoList. Because no null guard follows that call,
		/// this list can be null after loading.
		/// </summary>
		private List<CoordSOInfo> m_listCoordSO = new List<CoordSOInfo>();		

		private List<ElementPnt> m_ListEMDist = new List<ElementPnt>();

		/// <summary>
		/// Receives each non-null entity returned by OnDrawCadControl from the DrawCoordinate
		/// overloads. Nothing in this class clears it.
		/// </summary>
		private List<CadEntity> m_CadEntities = new List<CadEntity>();

		/// <summary>
		/// Stored for callers; no method in this class reads it.
		/// </summary>
		private CadControl m_CadControl;

		/// <summary>
		/// Event
		/// </summary>
		public EventHandler OnCreateCadLayer;
		/// <summary>
		/// A public delegate field rather than an event, so any code may replace or invoke it. The
		/// point is passed as the sender. If several handlers are combined, only the last handler's
		/// return value reaches the caller.
		/// </summary>
		public CadDrawEventHandler OnDrawCadControl;
		/// <summary>
		/// Only invoked, through DeleteCoordinate.
		/// </summary>
		public CadDeleteEventHandler OnDeleteCoordinate;


		/// <summary>
		/// Property
		/// </summary>
		public List<DbCoordinate> ListCC
		{
			// Each setter stores the given reference as is, so a shared list or null can be
			// assigned. The loaders below swap in a new list object instead of refilling the
			// existing one.
			set { m_listCC = value; }
			get { return m_listCC; }
		}

		public List<DbCoordinate> ListSS
		{
			set { m_listSS = value; }
			get { return m_listSS; }
		}

		public List<DbCoordinate> ListUDF
		{
			set { m_listUDF = value; }
			get { return m_listUDF; }
		}

		public List<DbCoordinate> ListUVSS
		{
			set { m_listUVSS = value; }
			get { return m_listUVSS; }
		}

		public List<DbCoordinate> ListXSec
		{
			set { m_listXSec = value; }
			get { return m_listXSec; }
		}

        public List<DbCoordinate> ListXSecRoad
        {
            set { m_ListXSecRoad = value; }
            get { return m_ListXSecRoad; }
        }

		public List<DbControlPoint> ListCP
		{
			set { m_listCP = value; }
			get { return m_listCP; }
		}

		public List<DbBenchMark> ListBM
		{
			set { m_listBM = value; }
			get { return m_listBM; }
		}

		public List<DbIntermediatePnt> ListMid
		{
			set { m_listMid = value; }
			get { return m_listMid; }
		}

		public List<DbElementPnt> ListEM
		{
			set { m_listEM = value; }
			get { return m_listEM; }
		}

		public List<DbPI> ListIP
		{
			set { m_listIP = value; }
			get { return m_listIP; }
		}

		public List<DbGmElement> ListGM
		{
			set { m_listGM = value; }
			get { return m_listGM; }
		}

		public List<CoordSOInfo> ListCoordSO
		{
			set { m_listCoordSO = value; }
			get { return m_listCoordSO; }
		}

		public List<ElementPnt> ListEMDist
		{
			set { m_ListEMDist = value; }
			get { return m_ListEMDist; }
		}

		public List<CadEntity> CadEntities
		{
			set { m_CadEntities = value; }
			get { return m_CadEntities; }
		}

		public CadControl CadControl
		{
			get
			{
				return m_CadControl;
			}
			set
			{
				m_CadControl = value;
			}
		}
		/// -------------------------------------------------------------------
		/// <summary>
		/// Function
		/// </summary>
		/// -------------------------------------------------------------------
		internal void DrawCoordinate(DbCoordinate coord)
		{
			// With no handler attached nothing is drawn and CadEntities stays unchanged. The five
			// overloads differ only in the Type tag and the Data slot they fill.
			if (OnDrawCadControl != null)
			{
				CadDrawEventArgs e = new CadDrawEventArgs();
				// Type here resolves to the nested enum declared below, which hides System.Type
				// inside this class.
				e.Type = Type.DbCoordinate;
				e.Data.DbCoordinate = coord;

				// A null result means the handler drew nothing, and then nothing is recorded.
				CadEntity entity = OnDrawCadControl(coord, e);

				if (entity != null)
				{
					CadEntities.Add(entity);
				}
			}
		}

		internal void DrawCoordinate(DbControlPoint coord)
		{
			if (OnDrawCadControl != null)
			{
				CadDrawEventArgs e = new CadDrawEventArgs();
				// The handler should read the Data property that matches this tag; the other Data
				// slots stay null.
				e.Type = Type.DbControlPoint;
				e.Data.DbControlPoint = coord;

				CadEntity entity = OnDrawCadControl(coord, e);

				if (entity != null)
				{
					CadEntities.Add(entity);
				}
			}
		}

		internal void DrawCoordinate(DbBenchMark coord)
		{
			if (OnDrawCadControl != null)
			{
				CadDrawEventArgs e = new CadDrawEventArgs();
				e.Type = Type.DbBenchMark;
				e.Data.DbBenchMark = coord;

				CadEntity entity = OnDrawCadControl(coord, e);

				if (entity != null)
				{
					CadEntities.Add(entity);
				}
			}
		}

		internal void DrawCoordinate(DbIntermediatePnt coord)
		{
			if (OnDrawCadControl != null)
			{
				CadDrawEventArgs e = new CadDrawEventArgs();
				e.Type = Type.DbIntermediatePnt;
				e.Data.DbIntermediatePnt = coord;

				CadEntity entity = OnDrawCadControl(coord, e);

				if (entity != null)
				{
					CadEntities.Add(entity);
				}
			}
		}

		internal void DrawCoordinate(DbElementPnt coord)
		{
			if (OnDrawCadControl != null)
			{
				CadDrawEventArgs e = new CadDrawEventArgs();
				e.Type = Type.DbElementPnt;
				e.Data.DbElementPnt = coord;

				CadEntity entity = OnDrawCadControl(coord, e);

				if (entity != null)
				{
					CadEntities.Add(entity);
				}
			}
		}		

		/// <summary>
		/// Only forwards the request; it does not remove the entity from CadEntities.
		/// </summary>
		internal void DeleteCoordinate(CadEntity entity)
		{
			if (OnDeleteCoordinate != null)
			{
				OnDeleteCoordinate(entity);
			}
		}		

		/// <summary>
		/// Clears the lists in place, so any other holder of the same list references sees them
		/// emptied. ListUVSS, ListXSec, ListXSecRoad and CadEntities are not cleared here.
		/// </summary>
		public void ClearAllCoordinateList()
		{
			if(ListBM != null)
			  ListBM.Clear();
			if(ListCC != null)
			  ListCC.Clear();
			if(ListCP != null)
			  ListCP.Clear();
			if(ListEM != null)
			  ListEM.Clear();
			if(ListEMDist != null)
			   ListEMDist.Clear();
			if(ListGM != null)
			   ListGM.Clear();
			if(ListMid != null)
			   ListMid.Clear();
			if(ListIP != null)
			   ListIP.Clear();
			if(ListSS != null)
			   ListSS.Clear();
			if(ListUDF != null)
			   ListUDF.Clear();
			if(ListCoordSO != null)
			   ListCoordSO.Clear();

			if (OnCreateCadLayer != null)
			{
				OnCreateCadLayer(this, EventArgs.Empty); //暂时清空Layer时创建CadLayer
			}
		}

		public  void InitialCoordinate(DBConnection dbConnection, DbHorizontal horizontal, bool mode)
		{
			// Loaders run one after another, and each replaces its own list independently. A null
			// horizontal still leaves the road lists empty.
			GetListCCFromDB(dbConnection);
			GetListSSFromDB(dbConnection);
			GetListUVSSFromDB(dbConnection);
			GetListXSecFromDB(dbConnection);
			GetListUDFFromDB(dbConnection);
			GetListCPFromDB(dbConnection);
			GetListBMFromDB(dbConnection);
			GetListCoordSOFromDB(dbConnection);
			InitialRoadCoordinate(dbConnection, horizontal);

		   // The single & evaluates both operands. Unlike ClearAllCoordinateList, the sender here
		   // is the boxed mode value, not this instance. When mode is false no layer event fires.
		   if (OnCreateCadLayer != null & mode) //Draw DXF Only mode true
			{
				OnCreateCadLayer(mode, EventArgs.Empty);
			}
		}

		public  void InitialRoadCoordinate(DBConnection dbConnection, DbHorizontal horizontal)
		{
			GetListMidFromDB(dbConnection, horizontal);
			GetListEMFromDB(dbConnection, horizontal);
			GetListIPFromDB(dbConnection, horizontal);
			GetListGMFromDB(dbConnection, horizontal);
		}
		private void GetListCCFromDB(DBConnection dbConnection)
		{		   
			// The old list object is cleared before it is replaced, which empties it for any other
			// holder. A null query result is then swapped for an empty list so the filters never
			// see null.
			if (ListCC == null) { ListCC = new List<DbCoordinate>(); }			
			ListCC.Clear();

			ListCC = DbCoordinate.SearchDbByType(dbConnection, PointType.CC);

			if (ListCC == null) { ListCC = new List<DbCoordinate>(); }

			// Removing Invisible points from Monitorlist.
			RemoveInvisibleDataFromGlobalList(ListCC);

			//Remove all Control points from line work monitor list.
			RemoveControlDataFromGlobalList(ListCC);
		}

		private void RemoveInvisibleDataFromGlobalList(List<DbCoordinate> list)
		{
			// Walking backwards means RemoveAt never shifts an unvisited index. Example: [A
			// invisible, B, C invisible] gives i=2 removes C, i=1 keeps B, i=0 removes A, leaving
			// [B].
			for (int i = list.Count - 1; i >= 0; i--)
			{
				if ((list[i].PointType & PointType.INVISIBLEPOINT) > 0)
				{
					list.RemoveAt(i);
				}
			}
		}

		private void RemoveControlDataFromGlobalList(List<DbCoordinate> list)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				// A point is removed if either the CONTROL bit or the HORIZCONTROL bit is set.
				if ((list[i].PointType & (PointType.CONTROL | PointType.HORIZCONTROL)) > 0)
				{
					list.RemoveAt(i);
				}
			}
		}

		private void GetListSSFromDB(DBConnection dbConnection)
		{		   
			if (ListSS == null) { ListSS = new List<DbCoordinate>(); }			
			ListSS.Clear();

			ListSS = DbCoordinate.SearchDbByType(dbConnection, PointType.SS);

			if (ListSS == null) { ListSS = new List<DbCoordinate>(); }

			// Removing Invisible points from Monitorlist.
			RemoveInvisibleDataFromGlobalList(ListSS);

			//Remove all Control points from line work monitor list.
			RemoveControlDataFromGlobalList(ListSS);
		}

		private void GetListUVSSFromDB(DBConnection dbConnection)
		{
			if (ListUVSS == null) { ListUVSS = new List<DbCoordinate>(); }
			ListUVSS.Clear();

			ListUVSS = DbCoordinate.SearchDbByType(dbConnection, PointType.SS);

			if (ListUVSS == null) { ListUVSS = new List<DbCoordinate>(); }

			// Removing visible points from Monitorlist.
			RemoveVisibleDataFromGlobalList(ListUVSS);
		}

		private void RemoveVisibleDataFromGlobalList(List<DbCoordinate> list)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				// The opposite test to RemoveInvisibleDataFromGlobalList: only points that carry
				// the invisible bit survive.
				if ((list[i].PointType & PointType.INVISIBLEPOINT) == 0)
				{
					list.RemoveAt(i);
				}
			}
		}

		private void GetListXSecFromDB(DBConnection dbConnection)
		{
			if (ListXSec == null) { ListXSec = new List<DbCoordinate>(); }			
			ListXSec.Clear();

			ListXSec = DbCoordinate.SearchDbByRecordedFunction(dbConnection, RecordedFunction.XSecCoordMeasure);

			if (ListXSec == null) { ListXSec = new List<DbCoordinate>(); }

            //XY section measurements:
            if (ListXSecRoad == null) { ListXSecRoad = new List<DbCoordinate>(); }
            ListXSecRoad.Clear();

            ListXSecRoad = DbCoordinate.SearchDbByRecordedFunction(dbConnection, RecordedFunction.XRadialMeasure);

            if (ListXSecRoad == null) { ListXSecRoad = new List<DbCoordinate>(); }
		}

		private void GetListUDFFromDB(DBConnection dbConnection)
		{
			if (ListUDF == null) { ListUDF = new List<DbCoordinate>(); }			
			ListUDF.Clear();

			// Only invisible points are removed here; control-flagged Undefined points are kept.
			ListUDF = DbCoordinate.SearchDbByType(dbConnection, PointType.Undefined);

			if (ListUDF == null) { ListUDF = new List<DbCoordinate>(); }

			// Removing Invisible points from Monitorlist.
			RemoveInvisibleDataFromGlobalList(ListUDF);
		}

		private void GetListCPFromDB(DBConnection dbConnection)
		{
			if (ListCP == null) { ListCP = new List<DbControlPoint>(); }			
			ListCP.Clear();

			// This list holds DbControlPoint rather than DbCoordinate, so the invisible filter
			// below is written inline instead of calling the shared helper.
			ListCP = DbControlPoint.GetControlPointListFromDB(dbConnection);

			if (ListCP == null) { ListCP = new List<DbControlPoint>(); }

			// Removing Invisible points from Monitorlist.
			for (int i = ListCP.Count - 1; i >= 0; i--)
			{
				if ((ListCP[i].PointType & PointType.INVISIBLEPOINT) > 0)
				{
					ListCP.RemoveAt(i);
				}
			}
		}

		private void GetListBMFromDB(DBConnection dbConnection)
		{
			if (ListBM == null) { ListBM = new List<DbBenchMark>(); }			
			ListBM.Clear();

			ListBM = DbBenchMark.GetBenchMarkListFromDB(dbConnection);

			if (ListBM == null) { ListBM = new List<DbBenchMark>(); }

			// Removing Invisible points from Monitorlist.
			for (int i = ListBM.Count - 1; i >= 0; i--)
			{
				if ((ListBM[i].PointType & PointType.INVISIBLEPOINT) > 0)
				{
					ListBM.RemoveAt(i);
				}
			}
		}


		public void GetListCoordSOFromDB(DBConnection dbConnection)
		{
			if (ListCoordSO == null) { ListCoordSO = new List<CoordSOInfo>(); }			
			ListCoordSO.Clear();

			// Unlike the other loaders, a null result is not replaced with an empty list.
			ListCoordSO = CoordinateControl.GetCoordSOInfoList(dbConnection);
		}


		public void GetListMidFromDB(DBConnection dbConnection, DbHorizontal horizontal)
		{
			if (ListMid == null) { ListMid = new List<DbIntermediatePnt>(); }			
			ListMid.Clear();

			// Without a horizontal, or with HorizontalID 0, the list stays empty after the clear.
			// The other road loaders follow the same rule.
			if (horizontal != null && horizontal.HorizontalID != 0)
			{
				ListMid = DbIntermediatePnt.GetIntermediatePntListFromDB(dbConnection, horizontal.HorizontalID);

				if (ListMid == null) { ListMid = new List<DbIntermediatePnt>(); }

				// Removing Invisible points from Monitorlist.
				for (int i = ListMid.Count - 1; i >= 0; i--)
				{
					if ((ListMid[i].PointType & PointType.INVISIBLEPOINT) > 0)
					{
						ListMid.RemoveAt(i);
					}
				}
			}
		}

		public void GetListEMFromDB(DBConnection dbConnection, DbHorizontal horizontal)
		{
			if (ListEM == null) { ListEM = new List<DbElementPnt>(); }			
			ListEM.Clear();

			if (horizontal != null && horizontal.HorizontalID != 0)
			{
				ListEM = DbElementPnt.GetElementPntListFromDB(dbConnection, horizontal.HorizontalID);

				if (ListEM == null) { ListEM = new List<DbElementPnt>(); }

				// Removing Invisible points from Monitorlist.
				for (int i = ListEM.Count - 1; i >= 0; i--)
				{
					if ((ListEM[i].PointType & PointType.INVISIBLEPOINT) > 0)
					{
						ListEM.RemoveAt(i);
					}
				}

				//计算EM的CD值
				CalcListEM_CumulativeDist(dbConnection, horizontal);
			}
		}

		/// <summary>
		/// 计算EM里程(要素点的里程在数据库中不存在,临时计算后显示)
		/// </summary>
		private void CalcListEM_CumulativeDist(DBConnection dbConnection, DbHorizontal horizontal)
		{
			// Loads a fresh, unfiltered copy of the element points and geometry elements for this
			// horizontal as the reference for RoadCalculator.SearchPoint. Each visible ListEM item
			// whose position is found gets its _CumulativeDist overwritten; items not found keep
			// their previous value. ListEM is then sorted by that distance.
			if (dbConnection != null && horizontal != null)
			{
				//要素点列表
				List<DbElementPnt> listEM = DbElementPnt.GetElementPntListFromDB(dbConnection,horizontal.HorizontalID);

				//几何要素列表
				List<DbGmElement> listGM = DbGmElement.GetGmElementListFromDB(dbConnection, horizontal.HorizontalID);

				//设置里程范围
				Distance start = horizontal.CumulativeDist;
				// Example: CumulativeDist 100.00 and Length 250.00 give a search range from 100.00
				// to 350.01.
				Distance end = start + horizontal.Length + (Distance)0.01; //临时添加(Length = 0时,计算无果的问题)

				//计算临时CD值
				if (ListEM != null)
				{
					foreach (DbElementPnt item in ListEM)
					{
						Coordinate coord = item.CoordValue;

						if (listEM != null && listGM != null)
						{
							//反查CD值
							RoadPositionInfo res = RoadCalculator.SearchPoint(coord, start, end, listEM, listGM, true);
							// A null result leaves this item's distance unchanged, but it is still
							// included in the sort.
							if (res != null)
							{
								item._CumulativeDist = res.CumulativeDist;
							}
						}
					}

					//排序
					ListEM.Sort(DbElementPnt.CompareByCumulativeDist);
				}			
			}
		}


		public void GetListIPFromDB(DBConnection dbConnection, DbHorizontal horizontal)
		{
			if (ListIP == null) { ListIP = new List<DbPI>(); }			
			ListIP.Clear();

			if (horizontal != null && horizontal.HorizontalID != 0)
			{
				ListIP = DbPI.GetPIListFromDB(dbConnection, horizontal.HorizontalID);

				if (ListIP == null) { ListIP = new List<DbPI>(); }

				// Removing Invisible points from Monitorlist.
				for (int i = ListIP.Count - 1; i >= 0; i--)
				{
					if ((ListIP[i].PointType & PointType.INVISIBLEPOINT) > 0)
					{
						ListIP.RemoveAt(i);
					}
				}
			}
		}

		public void GetListGMFromDB(DBConnection dbConnection, DbHorizontal horizontal)
		{
			if (ListGM == null) { ListGM = new List<DbGmElement>(); }
			ListGM.Clear();

			if (horizontal != null && horizontal.HorizontalID != 0)
			{

				// Geometry elements carry no visibility filter, unlike the other road lists.
				ListGM = DbGmElement.GetGmElementListFromDB(dbConnection, horizontal.HorizontalID);
				if (ListGM == null) { ListGM = new List<DbGmElement>(); }
			}
		}


		/// <summary>
		/// Counts only the BM, CC, CP, EM, Mid, SS and UDF lists; UVSS, XSec, XSecRoad, IP, GM and
		/// CoordSO are excluded. Example: 3 benchmarks, 10 CC points and all other counted lists
		/// null give 13.
		/// </summary>
		public int GetTotalCount()
		{
			int count = 0;
			if (this.ListBM != null)
				count += this.ListBM.Count;
			if (this.ListCC != null)
				count += this.ListCC.Count;
			if (this.ListCP != null)
				count += this.ListCP.Count;
			if (this.ListEM != null)
				count += this.ListEM.Count;
			if (this.ListMid != null)
				count += this.ListMid.Count;
			if (this.ListSS != null)
				count += this.ListSS.Count;
			if (this.ListUDF != null)
				count += this.ListUDF.Count;

			return count;
		}

		/// <summary>
		/// Pairs a name with a distance. The distance starts as Distance.DataEmpty until it is set.
		/// </summary>
		public class ElementPnt
		{
			private Distance m_CumulativDist = Distance.DataEmpty;
			private string m_Name = string.Empty;

			public Distance CumulativDist
			{
				set { m_CumulativDist = value; }
				get { return m_CumulativDist; }
			}

			public string Name
			{
				set { m_Name = value; }
				get { return m_Name; }
			}
		}
		/// <summary>
		/// 枚举
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// Tells a draw handler which Data property of CadDrawEventArgs carries the point.
			/// </summary>
			DbCoordinate = 0,
			DbControlPoint = 1,
			DbBenchMark = 2,
			DbIntermediatePnt = 3,
			DbElementPnt = 4
		}

		/// <summary>
		/// Each instance creates its own Data object, and the Data property has no setter. Callers
		/// therefore fill the properties of that Data object instead of replacing it.
		/// </summary>
		public class CadDrawEventArgs : EventArgs
		{
			private Type m_Type;

			public Type Type
			{
				set { m_Type = value; }
				get { return m_Type; }
			}

			public Data Data
			{
				get { return m_Data; }
			}
			private Data m_Data = new Data();
		}

		/// <summary>
		/// Has one slot per point kind; each DrawCoordinate overload fills exactly one of them.
		/// </summary>
		public class Data
		{
			private DbCoordinate m_DbCoordinate;
			private DbControlPoint m_DbControlPoint;
			private DbBenchMark m_DbBenchMark;
			private DbIntermediatePnt m_DbIntermediatePnt;
			private DbElementPnt m_DbElementPnt;

			public DbCoordinate DbCoordinate
			{
				set { m_DbCoordinate = value; }
				get { return m_DbCoordinate; }
			}

			public DbControlPoint DbControlPoint
			{
				set { m_DbControlPoint = value; }
				get { return m_DbControlPoint; }
			}

			public DbBenchMark DbBenchMark
			{
				set { m_DbBenchMark = value; }
				get { return m_DbBenchMark; }
			}

			public DbIntermediatePnt DbIntermediatePnt
			{
				set { m_DbIntermediatePnt = value; }
				get { return m_DbIntermediatePnt; }
			}

			public DbElementPnt DbElementPnt
			{
				set { m_DbElementPnt = value; }
				get { return m_DbElementPnt; }
			}
		}

		/// <summary>
		/// Delegate
		/// </summary>
		public delegate CadEntity CadDrawEventHandler(object sender, CadDrawEventArgs e);

		/// <summary>
		/// Receives the entity to delete and returns nothing, so the caller never learns whether
		/// the deletion happened.
		/// </summary>
		public delegate void CadDeleteEventHandler(CadEntity entity);
	}
}
