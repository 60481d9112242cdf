/*
 * Collects the inputs for dividing the line between a start point and an end point into stakeout
 * points, then turns them into a list of named StakeoutInfo entries. The constructor builds the
 * point views for either raw measurements or coordinates, as chosen by the logic object's
 * SelectWayCoord. It also builds a method selector, a count field, a pitch field and an
 * outside-point switch. DoWork copies the views into the shared StakeoutDivisionLineLogic and
 * saves them, validates the points, runs BasicCalc2D.CalcDivision, slices the returned point
 * array, names each point and stores the result in StakeoutInfos. The count and pitch fields
 * follow the method selector only after SetEvent is called, and UnSetEvent detaches that handler.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 線分割の基準点入力画面
	/// </summary>
	public class StakeoutDivisionLineReferencePositionView : BaseReferencePositionView
	{
		#region トータルデータ
		/// <summary>
		/// Shared with the caller. GetViewData and CheckInputData write the inputs and point
		/// coordinates into it, and Calc reads them back and stores the finished StakeoutInfos on
		/// it. It is null only after the protected constructor.
		/// </summary>
		private StakeoutDivisionLineLogic Data { get; set; }
		#endregion

		#region ビュー
		/// <summary>
		/// Built only when the points are entered as measured data. Otherwise these stay null and
		/// the coordinate views below are used.
		/// </summary>
		public Common.ViewRawData ViewPoint1Msr { get; private set; }
		public Common.ViewRawData ViewPoint2Msr { get; private set; }

		/// <summary>
		/// Built only when the points are entered as coordinates. For the Survey selection these
		/// stay null.
		/// </summary>
		public Common.ViewSurveyCoordinate ViewPoint1Coord { get; private set; }
		public Common.ViewSurveyCoordinate ViewPoint2Coord { get; private set; }

		public ViewPointNumDefinition ViewDivisionWay
		{
			get;
			private set;
		}

		public Common.ViewInt ViewDivisionNum
		{
			get;
			private set;
		}

		public Common.ViewDistance ViewDivisionPitch
		{
			get;
			set;
		}

		public Common.ViewBool ViewOutsidePoint
		{
			get;
			private set;
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// Leaves Data null and creates no views. OnInitialzeView then does nothing, and DoWork
		/// returns false at the null check in CheckInputData.
		/// </summary>
		protected StakeoutDivisionLineReferencePositionView() : base()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public StakeoutDivisionLineReferencePositionView(StakeoutDivisionLineLogic data) : base()
		{
			this.Data = data;
			// The selection is read once here, so the set of point views is fixed for the life of
			// the screen.
			this.Initialize(data.DataCenter, data.SelectWayCoord);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize(DataCenter dataCenter, BaseReferncePositionData.DefSelectWayCoord type)
		{
			//項目の作成
			ViewList = new List<Common.BaseViewObject>();

			// タイトルの設定
			ViewTitle = Properties.Resources.StakeoutDivisionTitle;

			LayoutType = Common.LayoutType.Normal;

			// Any value other than Survey builds the coordinate views.
			if (type == BaseReferncePositionData.DefSelectWayCoord.Survey)
			{
				//計測点の入力
				ViewPoint1Msr = new Common.ViewRawData();
				ViewPoint1Msr.TextMain = Properties.Resources.CommonDetail_StartPoint;
				ViewList.Add(ViewPoint1Msr);

				ViewPoint2Msr = new Common.ViewRawData();
				ViewPoint2Msr.TextMain = Properties.Resources.CommonDetail_EndPoint;
				ViewList.Add(ViewPoint2Msr);
			}
			else
			{
				//座標の入力
				ViewPoint1Coord = new Common.ViewSurveyCoordinate(dataCenter);
				ViewPoint1Coord.TextMain = Properties.Resources.CommonDetail_StartPoint;
				// Each point keeps its own input history under a separate stack path. These
				// histories are written only after the coordinates pass CheckInputData.
				ViewPoint1Coord.StackPath = Common.StackTool.GetStackPath(dataCenter, "Division\\StartPoint");
				ViewList.Add(ViewPoint1Coord);

				ViewPoint2Coord = new Common.ViewSurveyCoordinate(dataCenter);
				ViewPoint2Coord.TextMain = Properties.Resources.CommonDetail_EndPoint;
				ViewPoint2Coord.StackPath = Common.StackTool.GetStackPath(dataCenter, "Division\\EndPoint");
				ViewList.Add(ViewPoint2Coord);
			}

			//分割数or分割間隔
			ViewDivisionWay = new ViewPointNumDefinition();
			ViewDivisionWay.TextMain = Properties.Resources.StakeoutDivision_DivisionWay;
			ViewList.Add(ViewDivisionWay);

			//分割数の入力
			ViewDivisionNum = new Common.ViewInt();
			ViewDivisionNum.TextMain = Properties.Resources.StakeoutDivision_DivisionNum;
			// CheckInputData does not test the count against these limits. Calc separately rejects
			// results of more than 100 points.
			ViewDivisionNum.Min = 2;
			ViewDivisionNum.Max = 100;
			// The count and pitch histories are requested with a null data center, unlike the
			// point histories. GetViewData writes them before any validation.
			ViewDivisionNum.StackPath = Common.StackTool.GetStackPath(null, "Division\\LineDivNum");
			ViewList.Add(ViewDivisionNum);

			//分割間隔の入力
			ViewDivisionPitch = new Common.ViewDistance();
			ViewDivisionPitch.TextMain = Properties.Resources.StakeoutDivision_DivisionPitch;
			// CheckInputData also requires the pitch not to exceed the horizontal distance from
			// start to end.
			ViewDivisionPitch.Min = 0.01;
			ViewDivisionPitch.Max = 999.99;
			ViewDivisionPitch.StackPath = Common.StackTool.GetStackPath(null, "Division\\LinePitch");
			ViewList.Add(ViewDivisionPitch);

			//始点、終点の外点計算
			ViewOutsidePoint = new Common.ViewBool();
			ViewOutsidePoint.TextMain = Properties.Resources.StakeoutDivision_OutsidePoint;
			ViewList.Add(ViewOutsidePoint);
		}
		#endregion
		
		#region イベントハンドリング
		/// <summary>
		/// 分割方法の設定
		/// </summary>
		private void divisionWaySelectedChanged(object sender, EventArgs e)
		{
			// An error while switching visibility is shown as an unexpected-error message, so it
			// does not leave the handler.
			try
			{
				this.divisionWay_CreateControl();
			}
			catch (Exception ex)
			{
				Common.MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Shows exactly one of the count and pitch fields for the selected method. Any other
		/// method value leaves both as they were.
		/// </summary>
		private void divisionWay_CreateControl()
		{
			switch (this.ViewDivisionWay.Item)
			{
				case BaseStakeoutDivisionLogic.Division_Way.Division:
					this.ViewDivisionNum.Visible = true;
					this.ViewDivisionPitch.Visible = false;
					break;
				case BaseStakeoutDivisionLogic.Division_Way.Pitch:
					this.ViewDivisionNum.Visible = false;
					this.ViewDivisionPitch.Visible = true;
					break;
			}
		}
		#endregion

		#region 従来メソッド

		/// <summary>
		/// mode is passed on to Calc and Convert. With true, names carry no group number; with
		/// false, names are numbered after the division groups already in the data center. Returns
		/// true only when the inputs pass CheckInputData and the calculation yields at most 100
		/// points.
		/// </summary>
		public bool DoWork(bool mode)
		{
			// データ取得
			StakeoutDivisionLineLogic data = this.Data;
			// The inputs are saved here even when the checks below then fail.
			GetViewData(ref data);

			// 入力チェック
			if (CheckInputData(ref data))
			{ 
				// 計算する
				return Calc(mode);
			}
			return false;
		}

		private void GetViewData(ref StakeoutDivisionLineLogic data)
		{
			// データ保存
			StakeoutDivisionPrmIO io = new StakeoutDivisionPrmIO();
			// Loads the stored parameters first, so Write saves the four division fields together
			// with the other values that Read loaded.
			io.Read();

			if (data != null)
			{
				// Each chained assignment copies the view value into both the logic object and the
				// saved parameters.
				io.DivisionWay = data.DivisionWay = ViewDivisionWay.Item;
				io.LineDivisionNum = data.DivisionNum = ViewDivisionNum.Item;
				io.LineDivisionPitch = data.DivisionPitch = ViewDivisionPitch.Item;
				io.OutsidePoint = data.OutsidePoint = ViewOutsidePoint.Item;

				io.Write();

				ViewDivisionNum.WriteStack();
				ViewDivisionPitch.WriteStack();

				// Reads only the pair of point views that Initialize built for this selection.
				if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
				{
					//観測データを取得
					data.RawDataP1 = ViewPoint1Msr.Item;
					data.RawDataP2 = ViewPoint2Msr.Item;
				}
				else
				{
					//座標値を取得
					data.CoordP1 = ViewPoint1Coord.Item;
					data.CoordP2 = ViewPoint2Coord.Item;
				}
			}
		}
		
		/// <summary>
		/// 入力画面チェック
		/// </summary>
		private bool CheckInputData(ref StakeoutDivisionLineLogic data)
		{
			if (data == null)
			{
				return false;
			}

			// 観測データの場合
			if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
			{
				// 観測データチェック
				if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP1))
				{
					return false;
				}

				// 観測データチェック
				if (!ReferencePotionTool.CheckMeasurePoint(data.RawDataP2))
				{
					return false;
				}

				//---計算

				SurveyCoordinate coord1 = data.CoordP1;
				// These start as the current coordinates. CalcMeasuredPointCoord receives them by
				// reference, and CoordP1 and CoordP2 are replaced only when it reports success.
				SurveyCoordinate coord2 = data.CoordP2;

				// If recalculation reports false, the check fails.
				if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP1, Properties.Resources.CommonDetail_StartPoint, ref coord1))
				{
					// 再計算したらデータ再設定
					data.CoordP1 = coord1;
				}
				else
				{
					return false;
				}

				if (ReferencePotionTool.CalcMeasuredPointCoord(data.DataCenter, data.RawDataP2, Properties.Resources.CommonDetail_EndPoint, ref coord2))
				{
					// 再計算したらデータ再設定
					data.CoordP2 = coord2;
				}
				else
				{
					return false;
				}
			}
			else
			{
				data.CoordP1 = ViewPoint1Coord.Item;
				data.CoordP2 = ViewPoint2Coord.Item;

				// 座標値チェック
				if (!ReferencePotionTool.CheckSelectCoord(data.CoordP1))
				{
					return false;
				}

				// 座標値チェック
				if (!ReferencePotionTool.CheckSelectCoord(data.CoordP2))
				{
					return false;
				}

				// スタック
				ViewPoint1Coord.WriteStack();
				// The histories are written only after both coordinates pass the checks, so
				// rejected entries are not stored.
				ViewPoint2Coord.WriteStack();
			}

			// Applies to both input modes.
			if (!ReferencePotionTool.CheckNotEqualCoordinate(data.CoordP1, data.CoordP2))
			{
				return false;
			}

			// 間隔で距離チェック
			if (data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Pitch)
			{
				// 入力チェック：始点終点座標値が設定間隔以下
				if ((double)data.CoordP1.Coordinate.CalcHorizontalDistance(data.CoordP2.Coordinate) < (double)data.DivisionPitch)
				{
					// Reached when the horizontal distance is shorter than the pitch, for example
					// 5.0 with a pitch of 10.0. An equal distance passes.
					Common.MesBox.ShowWarning(Properties.Resources.CommonMessage_OverPitch);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 線分割計算
		/// </summary>
		private bool Calc(bool mode)
		{
			// Runs the division chosen by Data.DivisionWay. A failed calculation or a null list
			// shows the calculation-failed warning and returns false. Otherwise the points are
			// converted and stored in StakeoutInfos. More than 100 entries are still stored, but
			// the method warns and returns false.
			bool ret = false;
		    List<Common.Coordinate> list = null;
			if (this.Data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Division)
			{
				ret = CalcLineNum(ref list);
			}
			else
			{
				ret = CalcLinePitch(ref list);
			}
			if ((!ret) || (list == null))
			{
				// 分割計算に失敗しました。
				Common.MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
			}
			else
			{
				// コンバート
				List<StakeoutInfo> stakeoutInfos = Convert(list, mode);

				// コンバートできたら
				if (stakeoutInfos != null)
				{ 
					// 結果格納
					this.Data.StakeoutInfos = stakeoutInfos;

					// 100以下
					if (stakeoutInfos.Count > 100)
					{
						Common.MesBox.ShowWarning(Properties.Resources.CommonMessage_CalcPointOver100Points);
						return false;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// 線分割計算
		/// </summary>
		private bool CalcLineNum(ref List<Common.Coordinate> list)
		{
			// GetDivisionResults uses the same count to find where the start point sits in the
			// returned array.
			return CalcDivisionLineMain(this.Data.CoordP1.Coordinate, this.Data.CoordP2.Coordinate, this.Data.DivisionNum, this.Data.OutsidePoint, ref list);
		}

		private static bool CalcDivisionLineMain(Common.Coordinate coordP1, Common.Coordinate coordP2, int divNum, bool outsidePoint, ref List<Common.Coordinate> list)
		{
			DivisionResult divisionResult = new DivisionResult();
			// Status.General is the only result treated as success. On failure the list is left
			// untouched, so Calc sees null and warns.
			if (Common.Calculation.BasicCalc2D.CalcDivision(coordP1, coordP2, divNum, out divisionResult) == Common.Calculation.BasicCalc2D.Status.General)
			{
				//計算結果をリストに設定
				GetDivisionResults(divNum, divisionResult, outsidePoint, ref list);
				
				return true;
			}
			else 
			{
				return false;
			}
		}

		/// <summary>
		/// 線分割計算
		/// </summary>
		private bool CalcLinePitch(ref List<Common.Coordinate> list)
		{
			return CalcDivisionLinePitchMain(this.Data.CoordP1.Coordinate, this.Data.CoordP2.Coordinate, this.Data.DivisionPitch, this.Data.OutsidePoint, ref list);
		}

		private static bool CalcDivisionLinePitchMain(Common.Coordinate coordP1, Common.Coordinate coordP2, Common.Distance pitch, bool outsidePoint, ref List<Common.Coordinate> list)
		{
			DivisionResult divisionResult = new DivisionResult();
			if (Common.Calculation.BasicCalc2D.CalcDivision(coordP1, coordP2, pitch, out divisionResult) == Common.Calculation.BasicCalc2D.Status.General)
			{
				//計算結果をリストに設定
				GetDivisionResults((int)((double)coordP1.CalcHorizontalDistance(coordP2) / (double)pitch), divisionResult, outsidePoint, ref list);

				return true;
			}
			return false;
		}

		/// <summary>
		/// 結果リストにセットします。
		/// </summary>
		private static void GetDivisionResults(int divNum, DivisionResult divisionResult, bool outsidePoint, ref List<Common.Coordinate> list)
		{
			// ConvertMain names the array as divNum outside points, then the start, the interior
			// points, the end and the trailing outside points. With outside points off, divNum
			// entries are dropped at each end: divNum 4 with a 13-element array keeps indices 4 to
			// 8. An array no longer than 2 × divNum yields an empty list, not null.
			int start = 0;
			int end = 0;
			if (outsidePoint)
			{
				//全てを格納
				start = 0;
				end = divisionResult.DivisionPtArray.Length;
			}
			else
			{
				//配列番号指定
				start = divNum;
				end = divisionResult.DivisionPtArray.Length - divNum;
			}
			
			//新規作成
			list = new List<Common.Coordinate>();

			//配列格納
			for (int i = start; i < end; i++)
			{
				list.Add(divisionResult.DivisionPtArray[i]);
			}
		}

		/// <summary>
		/// 計算結果格納：座標計算結果
		/// </summary>
		private List<StakeoutInfo> Convert(List<Common.Coordinate> list, bool mode)
		{
			//分割数、分割間隔
			int divNum = 0;
			// divNum is rebuilt the same way the calculation got it, so the names line up with the
			// slicing. In pitch mode it is the truncated number of whole pitches.
			if (this.Data.DivisionWay == BaseStakeoutDivisionLogic.Division_Way.Division)
			{
				divNum = this.ViewDivisionNum.Item;
			}
			else
			{
				divNum = (int)((double)this.Data.CoordP1.Coordinate.CalcHorizontalDistance(this.Data.CoordP2.Coordinate) / (double)this.ViewDivisionPitch.Item);
			}

			//グループ番号
			int groupNo = 1;
			// With mode true, GetPointName ignores the group, so groupNo stays 1 unused.
			if (mode == false)
			{
				//座標系のためグループ番号
				groupNo = GetGroupNo(this.Data.DataCenter.CoordinateControlList.ListCC);
			}

			return ConvertMain(list, divNum, 
				this.Data.OutsidePoint,
				this.Data.CoordP1.PointName,
				this.Data.CoordP2.PointName,
				mode,
				groupNo);
		}

		/// <summary>
		/// Returns null only for a null list. Each point becomes a StakeoutDivision entry.
		/// Generated names are marked Checked, while the start and end take the given point names
		/// and their Checked value is not set here.
		/// </summary>
		internal static List<StakeoutInfo> ConvertMain(List<Common.Coordinate> list, int divNum, 
			bool outsidePoint, 
			string startPointName, string endPointName,
			bool mode, int groupNo)
		{
			if (list != null)
			{
				List<StakeoutInfo> ret = new List<StakeoutInfo>();

				for (int i = 0; i < list.Count; i++)
				{
					// 配列のカウント番号に置き換える
					Common.Coordinate coord = Common.Util.Find(list, i);

					// データ格納
					StakeoutInfo tmp = new StakeoutInfo(coord, CoordinateControl.StakeoutType.StakeoutDivision);

					// 外点の場合は全て設定
					if (outsidePoint)
					{
						// With divNum 3 the indices are named as follows: 0 to 2 outside with
						// counts -3 to -1, 3 the start, 4 and 5 interior +1 and +2, 6 the end, and
						// 7 onward outside +1, +2 and so on.
						if (0 <= i & i < divNum)
						{
							// 外点
							tmp.TargetCoordinate.PointName = GetPointName(mode, Properties.Resources.StakeoutDivision_PointNameOutside, groupNo, 
								-1 * (divNum - i));
							tmp.Checked = true;
						}
						else if (divNum == i)
						{
							// 始点
							tmp.TargetCoordinate.PointName = startPointName;
						}
						else if (divNum + 1 <= i & i < divNum + 1 + (divNum - 1))
						{
							// 内部
							tmp.TargetCoordinate.PointName = GetPointName(mode, Properties.Resources.StakeoutDivision_PointName, groupNo, 
								i - divNum);
							tmp.Checked = true;
						}
						else if (divNum + divNum == i)
						{
							// 終点
							tmp.TargetCoordinate.PointName = endPointName;
						}
						else
						{
							// 外
							tmp.TargetCoordinate.PointName = GetPointName(mode, Properties.Resources.StakeoutDivision_PointNameOutside, groupNo, 
								i - 2 * divNum);
							tmp.Checked = true;
						}
					}
					else
					{
						// The first entry is the start, the last is the end, and each entry
						// between is numbered by its index, so a five-entry list yields start, +1,
						// +2, +3, end. A single entry is named as the start.
						if (i == 0)
						{
							// 始点
							tmp.TargetCoordinate.PointName = startPointName;
						}
						else if (1 <= i & i < list.Count - 1) 
						{
							// 内部
							tmp.TargetCoordinate.PointName = GetPointName(mode, Properties.Resources.StakeoutDivision_PointName, groupNo, i);
							tmp.Checked = true;
						}
						else
						{
							// 終点
							tmp.TargetCoordinate.PointName = endPointName;
						}
					}

					// 格納
					ret.Add(tmp);
				}

				return ret;
			}
			
			// 分割線抽出できない
			return null;
		}

		#region ●グループ番号取得

		/// <summary>
		/// グループ番号を取得
		/// </summary>
		internal static int GetGroupNo(List<DBManager.DbCoordinate> listCC)
		{
			// グループ番号初期値
			int ret = 1;

			// Returns 1 when there are no coordinates, or none named with the division header
			// followed by a colon. Otherwise it returns one more than the largest group parsed
			// from those names, so groups 2 and 5 give 6. Because ret starts at 1, any such match
			// gives at least 2.
			if (listCC != null)
			{
				// 既存座標計算されたものを対象
				List<DBManager.DbCoordinate> filterCC = null;
				foreach (DBManager.DbCoordinate work in listCC)
				{
					// 共通：分割：
					string text = String.Format("{0}:", Properties.Resources.StakeoutDivision_PointName);

					// 文字列先頭が一致する場合
					if (work.PointCtrl.PointName.IndexOf(text) == 0)
					{
						if (filterCC == null)
						{
							filterCC = new List<DBManager.DbCoordinate>();
						}
						filterCC.Add(work);
					}
				}

				// あったら
				if (filterCC != null)
				{
					// グループ番号の最大値 + 1
					foreach (DBManager.DbCoordinate dbCoord in filterCC)
					{
						// グループ番号取得
						int groupNo = GetGroupNoFromPointName(dbCoord.PointCtrl.PointName);
						if (ret < groupNo)
						{
							ret = groupNo;
						}
					}

					// グループ番号は最大値 + 1
					ret++;
				}
			}

			return ret;
		}

		/// <summary>
		/// ポイント名称からグループ番号を取得
		/// </summary>
		private static int GetGroupNoFromPointName(string pointName)
		{
			// Captures the digits right after the first colon that is followed by a digit. For
			// header:3+2 that is 3. A name built without a group, such as header:+2, has no digit
			// after its colon and yields 1, as does a digit run too large for int.Parse.
			System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex("[:]{1}(?<gp>[0-9]+)");
			System.Text.RegularExpressions.Match m = regEx.Match(pointName);
			if (m.Success)
			{
				string work = m.Groups["gp"].Value;
				if (!String.IsNullOrEmpty(work))
				{
					try
					{
						return int.Parse(work);
					}
					catch
					{
						// どうにもならない場合には１を返す
						return 1;
					}
				}
			}

			// マッチしない
			return 1;
		}

		/// <summary>
		/// ポイント名称取得
		/// </summary>
		internal static string GetPointName(bool mode, String pointNameHeader, int groupNo, int count)
		{
			// 符号
			string plus = count >= 0 ? "+" : "-";

			// 数値
			string sign = Math.Abs(count).ToString();

			// 座標あり
			if (mode)
			{
				return String.Format("{0}:{1}{2}", pointNameHeader, plus, sign);
			}

			// 座標計算
			return String.Format("{0}:{1}{2}{3}", pointNameHeader, groupNo.ToString(), plus, sign);
		}

		#endregion
		
		#endregion

		#region 表示アイテム情報更新処理
		/// <summary>
		/// 画面表示時に保存された値から画面に初期値を設定する。
		/// </summary>
		public override void OnInitialzeView()
		{
			// Fills only the point views built for the selection. Field visibility is not changed
			// here; SetEvent applies it for the selected method.
			StakeoutDivisionLineLogic data = this.Data;
			if (data != null)
			{
				ViewDivisionNum.Item = data.DivisionNum;
				ViewDivisionPitch.Item = data.DivisionPitch;
				ViewOutsidePoint.Item = data.OutsidePoint;
				ViewDivisionWay.Item = data.DivisionWay;

				if (data.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey)
				{
					ViewPoint1Msr.Item = data.RawDataP1;
					ViewPoint2Msr.Item = data.RawDataP2;
				}
				else
				{
					ViewPoint1Coord.Item = data.CoordP1;
					ViewPoint2Coord.Item = data.CoordP2;
				}
			}
		}

		/// <summary>
		/// Copies and saves the view values without the checks that DoWork runs.
		/// </summary>
		public override void OnGetViewData()
		{
			StakeoutDivisionLineLogic data = this.Data;
			GetViewData(ref data);
		}
		#endregion
		
		/// <summary>
		/// 分割点のポイント名称かどうか
		/// </summary>
		public static bool CheckDivitionPointName(string pointName)
		{
			// Unlike GetGroupNo, only the header is matched, with no colon, and names starting
			// with the outside header also count. Null or empty names return false.
			if (!String.IsNullOrEmpty(pointName))
			{
				// 共通：分割
				String text = String.Format("{0}", Properties.Resources.StakeoutDivision_PointName);

				// 文字列先頭が一致する場合
				if (pointName.IndexOf(text) == 0)
				{
					return true;
				}

				// 共通：分割外点
				text = String.Format("{0}", Properties.Resources.StakeoutDivision_PointNameOutside);

				// 文字列先頭が一致する場合
				if (pointName.IndexOf(text) == 0)
				{
					return true;
				}
			}

			return false;
		}
		
		#region 公開メソッド

		public void SetEvent()
		{
			// Applies visibility for the current selection before subscribing, so the fields match
			// even before the first change. Each call adds another handler, so pair it with
			// UnSetEvent.
			if (this.ViewDivisionWay != null)
			{
				this.divisionWay_CreateControl();
				this.ViewDivisionWay.SelectedChanged += this.divisionWaySelectedChanged;
			}
		}

		public void UnSetEvent()
		{
			if (this.ViewDivisionWay != null)
			{
				this.ViewDivisionWay.SelectedChanged -= this.divisionWaySelectedChanged;
			}
		}

		#endregion

		#region オプションメニュー
		/// <summary>
		/// StationSetup shares Station's value, so both names convert to the same menu entry.
		/// </summary>
		public enum OptionMenuItem
		{
			Station,
			// Names the Android screens use.
			StationSetup = Station,
		}

		public override List<Common.SelectItemData> OptionMenuDatas
		{
			get
			{
				List<Common.SelectItemData> datas = new List<Common.SelectItemData>();

				// The station setup entry is offered only when the instrument style is not GNSS;
				// otherwise the list is empty.
				if (!ConnectInstrumnetStylePrmIO.IsGNSS)
				{
					Common.SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.MainMenu_StationSetup, OptionMenuItem.Station, ref datas);
				}

				return datas;
			}
		}
		#endregion

		/// <summary>
		/// A select control offering the two division methods. Item converts between the selected
		/// entry and the method value.
		/// </summary>
		public class ViewPointNumDefinition : Common.ViewObject
		{
			public ViewPointNumDefinition()
			{
				StackList.Add(new Common.SelectItemData(BaseStakeoutDivisionLogic.Division_Way.Division, ToString(BaseStakeoutDivisionLogic.Division_Way.Division)));
				StackList.Add(new Common.SelectItemData(BaseStakeoutDivisionLogic.Division_Way.Pitch, ToString(BaseStakeoutDivisionLogic.Division_Way.Pitch)));
				ViewControlType = Common.ViewControlType.Select;
			}

			public BaseStakeoutDivisionLogic.Division_Way Item
			{
				get
				{
					return (BaseStakeoutDivisionLogic.Division_Way)this.SelectItemData.Data;
				}
				set
				{
					this.SetData(value, ToString(value));
				}
			}

			public override String ToString()
			{
				return this.SelectItemData.Text;
			}

			/// <summary>
			/// Pitch maps to the pitch label. Any other value, Division included, gets the count
			/// label.
			/// </summary>
			private static String ToString(BaseStakeoutDivisionLogic.Division_Way item)
			{
				switch (item)
				{
					case BaseStakeoutDivisionLogic.Division_Way.Pitch:
						return Properties.Resources.StakeoutDivision_DivisionPitch;

					default:
						return Properties.Resources.StakeoutDivision_DivisionNum;
				}
			}
		}
	}
}
