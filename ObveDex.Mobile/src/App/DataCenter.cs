/*
 * Holds the state of the open job that the app shares: database connections, job info, the road
 * alignment parts, coordinate lists, CAD controls and coordinate transform settings. Clear, which
 * the constructor calls, first sets these members to null and then rebuilds the lists and helper
 * objects as empty ones. SetJobItem loads a job's connection, info and point prefix, and drops the
 * previous road data. GetTargetCoordinate turns a total-station or GNSS reading into a coordinate
 * through CurrentStation, and for GNSS can apply the Helmert transform set in TransCoordData.
 * SetDeleteCoordList builds a sorted, filtered delete list from CoordinateControlList, and
 * SetVisibleMapEntitiy applies the same name, code and range tests to RoadCadControl's entities.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	public class DataCenter
	{
		/// <summary>
		/// Backing field for XSectType; the setter swaps null for a new XSectType, so once Clear
		/// has run the getter does not return null.
		/// </summary>
		private XSectType m_XSectType;

		/// <summary>
		/// Optional start override read by CumulativeBP; DataEmpty means not set, and it is used
		/// only while IsUseCumulative is true.
		/// </summary>
		private Distance _CumulativeBP = Distance.DataEmpty;
		/// <summary>
		/// Optional end override read by CumulativeEP, with the same rules as _CumulativeBP.
		/// </summary>
		private Distance _CumulativeEP = Distance.DataEmpty;

		public DBManager.DBConnection DBConnection
		{
			get;
			set;
		}

		public DBManager.DBConnection ControlJobDBConnection
		{
			get;
			internal set;
		}

		public DBManager.JobInfo JobInfo
		{
			get;
			private set;
		}

		public Station CurrentStation
		{
			get;
			set;
		}

		public DBManager.PointPrefixInfo PointPrefixInfo
		{
			get;
			private set;
		}

		public Distance Pitch
		{
			get;
			internal set;
		}

		public DBManager.DbHorizontal Horizontal
		{
			get;
			set;
		}

		public DBManager.DbVertical Vertical
		{
			get;
			set;
		}

		public List<DBManager.DbPVIPnt> PVIPntList
		{
			get;
			set;
		}

		/// <summary>
		/// False when there are no XSections, true when XSections holds no AlignmentValid value,
		/// and otherwise that stored value.
		/// </summary>
		public bool AlignmentValid
		{
			get
			{
				if (XSections != null)
				{
					if (XSections.AlignmentValid != null)
					{
						return XSections.AlignmentValid.Value;
					}
					return true;
				}
				return false;
			}
		}

		public DBManager.DbXSections XSections
		{
			get;
			internal set;
		}

		/// <summary>
		/// XSectType型です。取得(T型)
		/// </summary>
		public XSectType XSectType
		{
			get
			{
				return m_XSectType;
			}
			set
			{
				m_XSectType = (value == null ? new XSectType() : value);
			}
		}

		public List<DBManager.DbBrake> BrakeList
		{
			get;
			internal set;
		}

		public CoordinateControlList CoordinateControlList
		{
			get;
			internal set;
		}

		/// <summary>
		/// 削除する座標のリストです。
		/// </summary>
		public List<DBManager.DbCheckCoordinate> CoordinateDeletelList
		{
			get;
			internal set;
		}

		public PointDspStyle PointDspStyle
		{
			get;
			internal set;
		}

		public bool IsSettedControlJob
		{
			get
			{
				// True only when a control-job connection exists and reports itself open.
				return ControlJobDBConnection != null && ControlJobDBConnection.IsOpen;
			}
		}

		public bool IsControlJob(string path)
		{
			// Compares DBPath by exact string equality, so the same file written with other letter
			// case or separators does not match.
			return ControlJobDBConnection != null && ControlJobDBConnection.DBPath == path;
		}

		public LogWriter LogWriter
		{
			get;
			set;
		}

		public RoadCadControl RoadCadControl
		{
			get;
			set;
		}

		public DevelopmentCadControl DevelopmentCadControl
		{
			get;
			set;
		}

		public bool HasRoad
		{
			get
			{
				// A null Horizontal and a Horizontal whose HorizontalID is 0 both count as no
				// road.
				return Horizontal != null && Horizontal.HorizontalID != 0;
			}
		}

		public CadControlPrmIO CadControlPrmIO
		{
			get;
			set;
		}

		public DBManager.TransCoordData TransCoordData
		{
			get;
			set;
		}

		public DBManager.TransCoordData TransCoordControlData
		{
			get;
			set;
		}

		public bool IsTransCoordCopy
		{
			get;
			set;
		}

		public SurveyCoordinate GNSSCurrentPosition
		{
			get;
			set;
		}

		public bool IsZoomExtendReqest
		{
			get;
			set;
		}

		public bool IsUseCumulative
		{
			get;
			set;
		}

		/// <summary>
		/// 高速切り替えの始点累加距離を取得または設定します。
		/// </summary>
		public Distance CumulativeBP
		{
			get
			{
				// The stored start is used only when IsUseCumulative is on and it has a value; in
				// every other case the start of Horizontal is returned.
				if (IsUseCumulative)
				{
					if (this._CumulativeBP.HasValue)
					{
						return this._CumulativeBP;
					}
					return Horizontal.CumulativeDist;
				}
				return Horizontal.CumulativeDist;
			}
			set
			{
				this._CumulativeBP = value;
			}
		}

		/// <summary>
		/// 高速切り替えの終点累加距離を取得または設定します。
		/// </summary>
		public Distance CumulativeEP
		{
			get
			{
				// With no usable override the end is the alignment start plus its length, e.g.
				// CumulativeDist 100 and Length 250 give 350.
				if (IsUseCumulative)
				{
					if (this._CumulativeEP.HasValue)
					{
						return this._CumulativeEP;
					}
					return Horizontal.CumulativeDist + Horizontal.Length;
				}
				return Horizontal.CumulativeDist + Horizontal.Length;
			}
			set
			{
				this._CumulativeEP = value;
			}
		}

		public DataCenter()
		{
			// Runs Clear so the lists and helper objects that Clear creates exist from the start.
			Clear();
		}

		/// <summary>
		/// 延長設定をクリアします。
		/// </summary>
		public void RoadSpanClear()
		{
			// Turning the flag off would already make the getters ignore the overrides; clearing
			// them as well stops an old span from coming back when the flag is set again.
			IsUseCumulative = false;
			_CumulativeBP = _CumulativeEP = Distance.DataEmpty;
		}

		public void SetJobInfo(DBManager.JobInfo jobInfo)
		{
			JobInfo = jobInfo;
		}

		internal void SetJobItem(DBManager.DBConnection dbConnection, DBManager.JobInfo jobInfo, DBManager.PointPrefixInfo pointPrefixInfo)
		{
			// jobInfo must not be null because its PointDspStyle is read at the end. Pitch becomes
			// empty, Horizontal a fresh object and BrakeList null, while Vertical, XSections and
			// the coordinate lists are left as they are.
			DBConnection = dbConnection;
			JobInfo = jobInfo;
			PointPrefixInfo = pointPrefixInfo;
			Pitch = Distance.DataEmpty;
			Horizontal = new DBManager.DbHorizontal();
			BrakeList = null;
			PointDspStyle = jobInfo.PointDspStyle;
		}

		internal void Clear()
		{
			//初期化中にプロパティが呼ばれる事があるので先に消す
			DBConnection = null;
			ControlJobDBConnection = null;
            JobInfo = null;
			CurrentStation = null;
			PointPrefixInfo = null;
			Horizontal = null;
			Vertical = null;
			PVIPntList = null;
			XSections = null;
			XSectType = null;
			BrakeList = null;
			CoordinateControlList = null;
			CoordinateDeletelList = null;
			RoadCadControl = null;
			DevelopmentCadControl = null;
			TransCoordData = null;
			IsUseCumulative = false;
			_CumulativeBP = _CumulativeEP = Distance.DataEmpty;

			// After this pass ControlJobDBConnection, the two CAD controls and TransCoordData stay
			// null, while LogWriter, Pitch, TransCoordControlData and IsTransCoordCopy keep their
			// earlier values.
			Horizontal = new DBManager.DbHorizontal();
			CurrentStation = new Station();
			Vertical = new DBManager.DbVertical();
			PVIPntList = new List<DBManager.DbPVIPnt>();
			XSections = new DBManager.DbXSections();
			XSectType = new XSectType();
			CoordinateControlList = new CoordinateControlList();
			CoordinateDeletelList = new List<DBManager.DbCheckCoordinate>();
			CadControlPrmIO = new CadControlPrmIO();
			CadControlPrmIO.Clear();
			GNSSCurrentPosition = new SurveyCoordinate();
			IsZoomExtendReqest = false;
		}

		/// <summary>
		/// 現在の計測値の座標を取得します。
		/// </summary>
		public Coordinate GetTargetCoordinate(BaseRawData rawData,bool isUseCoordConvert = false)
		{
			// All three components start as DataEmpty. This value is returned when there is no
			// station or reading, when a total-station reading has no slope distance, or when the
			// reading is neither type.
			Coordinate result = new Coordinate((double)Distance.DataEmpty, (double)Distance.DataEmpty, (double)Distance.DataEmpty);

			var curStation = CurrentStation;
			if (curStation != null && rawData != null)
			{
				TSRawData tsRawData = rawData as TSRawData;
				if (tsRawData != null)
				{
					if (tsRawData.SlopeDistance.HasValue)
					{
						// Total-station readings go straight through the station and never pass
						// the coordinate transform below.
						return curStation.GetTargetCoordinate(tsRawData);
					}
					return result;
				}
				else
				{
					GNSSRawData gnssData = rawData as GNSSRawData;
					if (gnssData != null)
					{
						if (!gnssData.IsEmpty)
						{
							// Without JobInfo the empty result is kept, because the coordinate
							// system number and the geoid file path come from it.
							if (JobInfo != null)
							{
								result = curStation.GetTargetCoordinate(JobInfo.CoordinateSystemNo, gnssData, JobInfo.GeoidFilePath);
							}
						}

						// When isUseCoordConvert is true, the GNSS coordinate is returned without
						// the transform below.
						if (isUseCoordConvert == true)
						{
							return result;
						}

						//座標変換が有効な場合は変換した結果を戻す
						if (this.TransCoordData.Enable && this.TransCoordData.IsSettingDone)
						{
							// N and E go through the Helmert transform. Z gets the single shift
							// only when Is3DCalc is set, and otherwise passes through unchanged.
							TransCoord clss = TransCoord.GetInstance();

							double[] nae = clss.CalcCoordHelmert(result.N, result.E, result.Z);

							double z = (this.TransCoordData.Is3DCalc) ? clss.CalcOneShift(result.Z) : result.Z;

							return new Coordinate(nae[0], nae[1], z);
						}
						return result;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// 削除する座標のリストを設定する
		/// </summary>
		public bool SetDeleteCoordList()
		{
			// Returns false without touching either list when one of them is missing.
			if (CoordinateControlList == null || CoordinateDeletelList == null)
			{
				return false;
			}
			// The list is rebuilt on each call, so entries from an earlier call do not carry over.
			CoordinateDeletelList.Clear();
			SortItemData sortItem = new SortItemData();
			// Filter settings are read as for the all-points selection, and the sort type is read
			// through this DataCenter.
			sortItem.ReadSortAttribute(CoordSelectModule.Type.AllPoint);
			sortItem.ReadSortType(this);
			if (sortItem.UseCC)
			{
				SetCoordList(CoordinateControlList.ListCC);
			}
			if (sortItem.UseSS)
			{
				SetCoordList(CoordinateControlList.ListSS);
			}
			if (sortItem.UseUDF)
			{
				SetCoordList(CoordinateControlList.ListUDF);
			}
			if (sortItem.UseBM)
			{
				SetCoordList_BenchMark(CoordinateControlList.ListBM);
			}
			if (sortItem.UseCP)
			{
				SetCoordList_ControlPoint(CoordinateControlList.ListCP);
			}
			// Sorting comes before filtering. The filters only remove entries, so the sorted order
			// survives.
			Sort(sortItem);
			if (sortItem.UsePointName || sortItem.UseCode)
			{
				CheckUseData(sortItem);
			}
			if (sortItem.UseSearchRange)
			{
				CheckHorizontalDistanceData(sortItem);
			}
			// True when at least one coordinate is left to delete.
			return CoordinateDeletelList.Count > 0;
		}

		/// <summary>
		/// 並べ替える
		/// </summary>
		private void Sort(SortItemData sortItem)
		{
			// Nothing to sort for an empty list or missing settings.
			if (CoordinateDeletelList.Count == 0 || sortItem == null)
			{
				return;
			}
			switch (sortItem.SortType)
			{
				case Sort_Type.CoordID:
					CoordinateDeletelList.Sort((DBManager.DbCheckCoordinate x, DBManager.DbCheckCoordinate y) =>
					{
						if (sortItem.SortOrder == Sort_Order.New)
						{
							return y.CoordID.CompareTo(x.CoordID);
						}
						return x.CoordID.CompareTo(y.CoordID);
					});
					break;
				default:
					CoordinateDeletelList.Sort((DBManager.DbCheckCoordinate x, DBManager.DbCheckCoordinate y) =>
					{
						// New puts names from A, as the coordinate lists do; the ID branch puts the
						// newest first.
						if (sortItem.SortOrder != Sort_Order.New)
						{
							return y.PointCtrl.PointName.CompareTo(x.PointCtrl.PointName);
						}
						return x.PointCtrl.PointName.CompareTo(y.PointCtrl.PointName);
					});
					break;
			}
		}

		/// <summary>
		/// 制御点座標リストを削除リストに設定する。
		/// </summary>
		private void SetCoordList(List<DBManager.DbCoordinate> list)
		{
			// Null and empty lists add nothing; each item still has to pass AddCoord's tests.
			if (list == null || list.Count == 0)
			{
				return;
			}
			foreach (DBManager.DbCoordinate item in list)
			{
				AddCoord(item);
			}
		}

		/// <summary>
		/// 制御点座標リストを削除リストに設定する。
		/// </summary>
		private void SetCoordList_BenchMark(List<DBManager.DbBenchMark> list)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}
			foreach (DBManager.DbBenchMark item in list)
			{
				AddCoord(item);
			}
		}

		/// <summary>
		/// 制御点座標リストを削除リストに設定する。
		/// </summary>
		private void SetCoordList_ControlPoint(List<DBManager.DbControlPoint> list)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}
			foreach (DBManager.DbControlPoint item in list)
			{
				AddCoord(item);
			}
		}

		/// <summary>
		/// 制御点座標リストを削除リストに設定する。
		/// </summary>
		private void SetCoordList_ElementPnt(List<DBManager.DbElementPnt> list)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}
			foreach (DBManager.DbElementPnt item in list)
			{
				AddCoord(item);
			}
		}

		/// <summary>
		/// 制御点座標リストを削除リストに設定する。
		/// </summary>
		private void SetCoordList_IntermediatePnt(List<DBManager.DbIntermediatePnt> list)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}
			foreach (DBManager.DbIntermediatePnt item in list)
			{
				AddCoord(item);
			}
		}

		/// <summary>
		/// 制御点座標リストを削除リストに設定する。
		/// </summary>
		private void SetCoordList_PI(List<DBManager.DbPI> list)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}
			foreach (DBManager.DbPI item in list)
			{
				AddCoord(item);
			}
		}

		/// <summary>
		/// 削除リストに座標を追加する
		/// </summary>
		private bool AddCoord(DBManager.DbCoordBase coord)
		{
			// Returns whether the item was added.
			if (coord == null)
			{
				return false;
			}
			// Coordinates whose source is Design are never put on the delete list.
			if (coord.DataSource == DBManager.DataSource.Design)
			{
				return false;
			}
			// Coordinates with PointType 4, 8 or 16 are skipped as well.
			if (coord.PointType == 4 || coord.PointType == 16 || coord.PointType == 8)
			{
				return false;
			}
			// Wrapped in a DbCheckCoordinate, whose PointCtrl supplies the name and code that the
			// sort and the filters read.
			var checkCoord = new DBManager.DbCheckCoordinate(coord);
			CoordinateDeletelList.Add(checkCoord);
			return true;
		}

		private void CheckUseData(SortItemData sortItem)
		{
			if (CoordinateDeletelList.Count > 0)
			{
				// Walks backwards so that RemoveAt does not shift entries that have not been
				// visited yet.
				for (int i = CoordinateDeletelList.Count - 1; i >= 0; i--)
				{
					DBManager.DbCheckCoordinate item = CoordinateDeletelList[i];
					bool isUsePointName = false;
					bool isUseCode = false;
					// With both filters on, an entry must pass both. For example, name prefix "BP"
					// with code "A" drops a point "BP1" whose code is "B".
					if (sortItem.UsePointName && sortItem.UseCode)
					{
						isUsePointName = CheckUsePointName(item, sortItem);
						isUseCode = CheckUseCode(item, sortItem);
						if (!(isUsePointName && isUseCode))
						{
							CoordinateDeletelList.RemoveAt(i);
						}
						continue;
					}
					if (sortItem.UsePointName)
					{
						isUsePointName = CheckUsePointName(item, sortItem);
					}
					if (sortItem.UseCode)
					{
						isUseCode = CheckUseCode(item, sortItem);
					}
					// With only one filter on, the other flag stays false, so this OR keeps
					// exactly the entries that pass the active filter. An empty filter text passes
					// every entry.
					if (!(isUsePointName | isUseCode))
					{
						CoordinateDeletelList.RemoveAt(i);
					}
				}
			}
		}

		private void CheckHorizontalDistanceData(SortItemData sortItem)
		{
            // Without a reference coordinate no range filtering is done.
            if (sortItem == null || sortItem.SearchRefCoord == null)
            {
                return;
            }
			if (CoordinateDeletelList.Count > 0)
			{
				for (int i = CoordinateDeletelList.Count - 1; i >= 0; i--)
				{
					var data = CoordinateDeletelList[i];
					// Each entry is converted to a survey coordinate for the distance test.
					// Entries out of range, or without 2D values, are removed.
					SurveyCoordinate sc = CoordinateControl.ConvertToSurveyCoordinate(data);
                    if (!CheckHorizontalDistance(sortItem.SearchRefCoord.Coordinate, sc.Coordinate, sortItem.SearchRange))
					{
						CoordinateDeletelList.RemoveAt(i);
					}
				}
			}
		}

		private static bool CheckUsePointName(DBManager.DbCheckCoordinate data, SortItemData sortItem)
		{
			string name = sortItem.PointName;
			if (String.IsNullOrEmpty(name))
			{
				//なにも入っていない場合は、その項目の条件は何もないので無条件でOK
				return true;
			}
			return CheckUsePointName(name, data.PointCtrl.PointName);
		}

		private static bool CheckUseCode(DBManager.DbCheckCoordinate data, SortItemData sortItem)
		{
			string code = sortItem.Code;
			if (String.IsNullOrEmpty(code))
			{
				//なにも入っていない場合は、その項目の条件は何もないので無条件でOK
				return true;
			}
			return CheckUseCode(data.PointCtrl.FCode, code);
		}

		/// <summary>
		/// 登録されているCADエンティティのVisibleプロパティを設定する。
		/// </summary>
		/// <param name="sortItem"></param>
		internal bool SetVisibleMapEntitiy( SortItemData sortItem)
		{
			// Returns false and changes nothing when there is no road CAD control or no settings.
			if (RoadCadControl == null || sortItem == null)
			{
				return false;
			}
			string name = sortItem.PointName;
			string code = sortItem.Code;
			bool isSearchRange = sortItem.UseSearchRange;
			SurveyCoordinate refPoint = sortItem.SearchRefCoord;
			Distance length = sortItem.SearchRange;
			foreach (Cad.CadEntity entity in RoadCadControl.EntityList)
			{
				// Each entity starts as visible, and only a failed check hides it.
				bool isSearchOK = true;
				switch (entity.Type)
				{
					case Cad.CadEntity.EntityType.Point:
						Cad.CadPointEntity pEntity = (Cad.CadPointEntity)entity;
						try
						{
							// The name check takes the pattern first, as for the delete list; the code
							// check is an exact match, so its argument order does not matter.
							if (!String.IsNullOrEmpty(name) && !CheckUsePointName(name, pEntity.Name))
							{
								// The entity is hidden at once, and continue skips the final
								// assignment, so a name or code mismatch wins over the range
								// check.
								entity.Vsible = false;
								continue;
							}
							if (!String.IsNullOrEmpty(code) && !CheckUseCode(code, pEntity.FCode))
							{
								entity.Vsible = false;
								continue;
							}
							// The range check runs only when it is enabled and the reference point
							// is not empty; otherwise a point that passes name and code stays
							// visible.
							if (isSearchRange && refPoint != null && !refPoint.IsEmpty())
							{
								isSearchOK = CheckHorizontalDistance(refPoint.Coordinate, pEntity.Location, length);
							}
						}
						catch { }
						break;
					case Cad.CadEntity.EntityType.Line:
						Cad.CadLineEntity lEntity = (Cad.CadLineEntity)entity;
						// A line stays visible if either endpoint is within range; clothoids below
						// use the same either-end rule.
						if (isSearchRange && refPoint != null && !refPoint.IsEmpty())
						{
							if (CheckHorizontalDistance(refPoint.Coordinate, lEntity.LocationStart, length) == false
								&& CheckHorizontalDistance(refPoint.Coordinate, lEntity.LocationEnd, length) == false)
							{
								isSearchOK = false;
							}
						}
						break;
					case Cad.CadEntity.EntityType.Vertex:
						Cad.CadVertexEntity vEntity = (Cad.CadVertexEntity)entity;
						if (isSearchRange && refPoint != null && !refPoint.IsEmpty())
						{
							if (CheckHorizontalDistance(refPoint.Coordinate, vEntity.Location, length) == false)
							{
								isSearchOK = false;
							}
						}
						break;
					case Cad.CadEntity.EntityType.Circle:
						Cad.CadCircleEntity cEntity = (Cad.CadCircleEntity)entity;
						if (isSearchRange && refPoint != null && !refPoint.IsEmpty())
						{
							if (CheckHorizontalDistance(refPoint.Coordinate, cEntity.Location, length) == false)
							{
								isSearchOK = false;
							}
						}
						break;
					case Cad.CadEntity.EntityType.Clothoid:
						Cad.CadClothoidEntity coEntity = (Cad.CadClothoidEntity)entity;
						if (isSearchRange && refPoint != null && !refPoint.IsEmpty())
						{
							if (CheckHorizontalDistance(refPoint.Coordinate, coEntity.StartLocation, length) == false
								&& CheckHorizontalDistance(refPoint.Coordinate, coEntity.EndLocation, length) == false)
							{
								isSearchOK = false;
							}
						}
						break;
					case Cad.CadEntity.EntityType.Icon:
						Cad.CadIconEntity iEntity = (Cad.CadIconEntity)entity;
						if (isSearchRange && refPoint != null && !refPoint.IsEmpty())
						{
							if (CheckHorizontalDistance(refPoint.Coordinate, iEntity.Location, length) == false)
							{
								isSearchOK = false;
							}
						}
						break;
					// Polylines and any other types get no range test, so they always end up
					// visible.
					case Cad.CadEntity.EntityType.Polyline:
						Cad.CadPolylineEntity polyLine = (Cad.CadPolylineEntity)entity;
						break;
					default:
						break;
				}
				entity.Vsible = isSearchOK;
			}
			// Once every entity has been set, the extents are regenerated, point sizes adjusted,
			// the view zoomed, and IsZoomExtendReqest set to true.
			RoadCadControl.RegenExtents();
			RoadCadControl.AdjustPointSize();
			RoadCadControl.ZoomExtent();
			IsZoomExtendReqest = true;
			return true;
		}

		/// <summary>
		/// 点名称が有効か
		/// </summary>
		/// <param name="baseName"></param>
		/// <param name="val"></param>
		private static bool CheckUsePointName(string baseName, string val)
		{
			// An empty pattern or value fails here, which is why the callers test for an empty
			// pattern first and treat it as a pass.
			if (String.IsNullOrEmpty(baseName) || String.IsNullOrEmpty(val))
			{
				return false;
			}

			baseName = baseName.ToUpper();
			val = val.ToUpper();
			// Case-insensitive prefix match: pattern "bp" accepts "BP12" (index 0) but rejects
			// "NBP1" (index 1).
			if (val.IndexOf(baseName) != 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// コードが有効か
		/// </summary>
		/// <param name="baseCode"></param>
		/// <param name="val"></param>
		private static bool CheckUseCode(string baseCode, string val)
		{
			if (String.IsNullOrEmpty(baseCode) || String.IsNullOrEmpty(val))
			{
				return false;
			}

			baseCode = baseCode.ToUpper();
			val = val.ToUpper();

			// Case-insensitive match on the whole value: "ab" matches "AB" but not "AB1".
			return baseCode == val;
		}

		/// <summary>
		/// 水平距離比較
		/// </summary>
		/// <param name="baseCoord"></param>
		/// <param name="val"></param>
		/// <param name="range"></param>
		private static bool CheckHorizontalDistance(Coordinate baseCoord, Coordinate val, Distance range)
		{
			// An empty range fails every point, so a range test with no range set removes or hides
			// everything it is applied to.
			if (range == Distance.DataEmpty)
			{
				return false;
			}
			if (!baseCoord.IsExist2D() || !val.IsExist2D())
			{
				return false;
			}
			// The bound is inclusive: a point 10.0 away passes a range of 10.0.
			return (double)baseCoord.CalcHorizontalDistance(val) <= (double)range;
		}
	}
}
