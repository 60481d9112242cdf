/*
 * Supports screens that set out a reference position from a start or end point. It provides the
 * shared data shape, a selector for start or end point, and static helpers that check and then
 * record a measured point. A caller checks the observation with CheckMeasurePoint, the chosen
 * coordinate with CheckSelectCoord and two points with CheckNotEqualCoordinate, then computes the
 * measured coordinate with CalcMeasuredPointCoord. Recording goes through CheckStationSetup,
 * CheckSameName and RecordToDB_Coordinate, which writes the coordinate and its raw observation in
 * one transaction; ShowMessage then reports the outcome. Most check helpers show their own warning
 * before returning false, so callers only need to branch on the result.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// Derived classes decide what Clear resets. The base class calls Clear whenever the coordinate
	/// selection mode is assigned.
	/// </summary>
	public abstract class BaseReferncePositionData
	{
        /// <summary>
        /// Called from the SelectWayCoord setter on every assignment, so implementations must work
        /// at any point after construction.
        /// </summary>
        public abstract void Clear();

        protected BaseReferncePositionData() { }

        /// <summary>
        /// 座標指定方式のEnumです
        /// </summary>
        public enum DefSelectWayCoord
        {
            /// <summary>
            /// DB検索
            /// </summary>
            SelectFromDB = 0,
            /// <summary>
            /// 観測
            /// </summary>
            Survey = 1,
        }

		/// <summary>
		/// Get coordinate
		/// </summary>
		public SurveyCoordinate CoordPT { get; set; }

		/// <summary>
		/// Get raw data
		/// </summary>
		public BaseRawData RawDataPT { get; set; }

        /// <summary>
        /// 座標指定方式
        /// </summary>
        public virtual DefSelectWayCoord SelectWayCoord
        {
            get
            {
                return m_SelectWayCoord;
            }
            set
            {
                m_SelectWayCoord = value;
                // Clear runs even when the same value is assigned again, so re-selecting the
                // current mode still discards the derived class's data.
                Clear();
            }
        }
        /// <summary>
        /// Starts as Survey (1). The field initializer does not go through the setter, so Clear is
        /// not called at construction.
        /// </summary>
        private DefSelectWayCoord m_SelectWayCoord = DefSelectWayCoord.Survey;

        /// <summary>
        /// 位置出しのポイントタイプ
        /// </summary>
        public ReferencePositionType ReferencePositionType { get; set; }

        /// <summary>
        /// 位置出しを採用した観測法Viewのデータセンターを返します
        /// </summary>
        public DataCenter DataCenter { get; set; }
	}

    /// <summary>
    /// 測定開始と終了Viewの選択のためのView
    /// </summary>
    public class ViewReferencePosition : ViewObject
    {
        /// <summary>
        /// Fills the list with exactly two choices, start point first and end point second, each
        /// paired with its display text, and puts the control into selection mode.
        /// </summary>
        public ViewReferencePosition()
        {
            StackList.Add(new SelectItemData(ReferencePositionType.StartPoint, ToString(ReferencePositionType.StartPoint)));
            StackList.Add(new SelectItemData(ReferencePositionType.EndPoint, ToString(ReferencePositionType.EndPoint)));

            ViewControlType = ViewControlType.Select;
        }

        public ReferencePositionType Item
        {
            // Casts the selected item's Data back to the enum, so the stored data must be one of
            // the ReferencePositionType values added here or through the setter.
            get { return (ReferencePositionType)SelectItemData.Data; }
            // Passes the value together with its label so that the selection and the displayed
            // text stay in step.
            set { SetData(value, ToString(value)); }
        }

        /// <summary>
        /// テキストを取得します
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the selected item's display text. It is unrelated to the static
            // ToString(ReferencePositionType) overload below, which only builds labels.
            return this.SelectItemData.Text;
        }

        /// <summary>
        /// 引数のenumを日本語のstringで返します。
        /// </summary>
        /// <param name="jobType"></param>
        /// <returns></returns>
        private static string ToString(ReferencePositionType jobType)
        {
            // 端点定義で指定するときの選択肢
            switch (jobType)
            {
                case ReferencePositionType.StartPoint:
                    return Resources.CommonDetail_StartPoint;
                case ReferencePositionType.EndPoint:
                    return Resources.CommonDetail_EndPoint;
                // Any value other than StartPoint or EndPoint is shown with the end point label.
                default:
                    return Resources.CommonDetail_EndPoint;
            }
        }
    }

    /// <summary>
    /// 位置出し画面の便利メソッドclass
    /// </summary>
    public class ReferencePotionTool
    {
        /// <summary>
        /// 測定点の座標を求めます
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="rawData"></param>
        /// <param name="pointName"></param>
        /// <param name="msrCoord"></param>
        /// <returns></returns>
        public static bool CalcMeasuredPointCoord(DataCenter dataCenter, BaseRawData rawData, string pointName, ref SurveyCoordinate msrCoord)
        {
            // 測定値がOKの場合
            if (dataCenter != null && rawData != null)
            {
                // 座標計算
                msrCoord.Coordinate = dataCenter.GetTargetCoordinate(rawData, false);
                // On success the result is written into the fields of the passed object. When
                // either input is null the method returns false and msrCoord keeps its previous
                // values.
                msrCoord.PointName = pointName;

                return true;
            }
            return false;
        }

        /// <summary>
        /// 測定点を確認します
        /// </summary>
        /// <param name="rawData"></param>
        /// <returns></returns>
        public static bool CheckMeasurePoint(BaseRawData rawData)
        {
            // Null raw data returns false without a warning, unlike the other failure paths below.
            if (rawData != null)
            {
                // A total station observation counts as measured only when slope distance,
                // vertical angle and horizontal angle all hold values; one DataEmpty is enough to
                // reject it.
                TSRawData rd = rawData as TSRawData;
                if (rd != null)
                {
                    if (rd.SlopeDistance != Distance.DataEmpty &&
                        rd.VerticalAngle != Angle.DataEmpty && rd.HorizontalAngle != Angle.DataEmpty)
                    {
                        return true;
                    }

                    MesBox.ShowWarning(Resources.CommonMessage_NoReferencePoint);
                    return false;
                }

                // A GNSS observation relies on its own IsEmpty flag instead of checking single
                // fields.
                GNSSRawData gps = rawData as GNSSRawData;
                if (gps != null)
                {
                    if (!gps.IsEmpty)
                    {
                        return true;
                    }

                    MesBox.ShowWarning(Resources.CommonMessage_NoReferencePoint);
                    return false;
                }
                else
                {
                    // Any other raw data type shows the same warning and falls through to false.
                    MesBox.ShowWarning(Resources.CommonMessage_NoReferencePoint);
                }
            }

            return false;
        }

        /// <summary>
        /// 座標データの入力チェック（座標計算）
        /// </summary>
        /// <param name="coord"></param>
        /// <returns></returns>
        public static bool CheckSelectCoord(SurveyCoordinate coord)
        {
            // A null coordinate is treated like nothing being chosen and gets the same message as
            // an empty point name.
            if (coord == null)
            {
                MesBox.ShowWarning(Resources.CommonMessage_SelectData);
                return false;
            }
            // 座標データの場合
            if (!coord.IsExist2D())
            {
                // Without a 2D coordinate, an empty name means no point was picked; a non-empty
                // name means a point was picked that has no coordinates, so a different message is
                // shown.
                if (coord.PointName == string.Empty)
                {
                    MesBox.ShowWarning(Resources.CommonMessage_SelectData);
                }
                else
                {
                    MesBox.ShowWarning(Resources.DataEditFormCtrlMessage_NotCoordData);
                }
                return false;
            }
            // Only the horizontal position is required; a missing height does not fail this check.
            return true;
        }

        /// <summary>
        /// 2つの座標が同じかを確認します。
        /// </summary>
        /// <param name="coordA"></param>
        /// <param name="coordB"></param>
        /// <returns></returns>
        public static bool CheckNotEqualCoordinate(SurveyCoordinate coordA, SurveyCoordinate coordB)
        {
            // Returns true only when both points exist and are far enough apart. If either point
            // is null it returns false without a warning.
            if (coordA != null && coordB != null)
            {
                // 2点の座標値があまりにも近すぎる
                if (coordA.Coordinate.CalcHorizontalDistance(coordB.Coordinate) <= 0.01)
                {
                    // A horizontal distance of 0.01 or less counts as the same point. For example,
                    // points 0.008 apart are rejected and points 0.02 apart pass. Height
                    // differences are ignored.
                    MesBox.ShowWarning(Resources.CommonMessage_AlreadySamePoint);
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    public class ReferencePotionRecordTool
    {
        /// <summary>
        /// Getベース座標
        /// </summary>
        /// <param name="coord"></param>
        /// <param name="pointName"></param>
        /// <param name="code"></param>
        /// <param name="note"></param>
        /// <param name="pointType"></param>
        /// <returns></returns>
        public static SurveyCoordinate GetCoordinate(Coordinate coord, string pointName, string code, string note, SurveyCoordinate.RecordedFunctionT pointType)
        {
            // Builds a new measured point record. DataSource is set to Measure here, but
            // RecordToDB_Coordinate later overwrites it with Gnss when the raw data is GNSS.
            SurveyCoordinate sCoord = new SurveyCoordinate()
            {
                DataSource = SurveyCoordinate.DataSourceT.Measure,
                Type = SurveyCoordinate.PointType.MeasurePoint,
                RecordedFunction = pointType,
                Coordinate = coord,
                PointName = pointName,
                PointCode = code,
                Note = note
            };
            return sCoord;
        }

        /// <summary>
        /// 局所出来ていない場合はfalseを返します
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <returns></returns>
        public static bool CheckStationSetup(DataCenter dataCenter)
        {
            // GNSS or SetupDone
            if (ConnectInstrumnetStylePrmIO.IsGNSS || dataCenter.CurrentStation != null && dataCenter.CurrentStation.SetupDone)
            {
                // GPSは局所不要
                return true;
            }
            else
            {
                // ハイブリッドの場合は未局所例外
                return false;
            }
        }

        /// <summary>
        /// Check same name
        /// </summary>
        /// <returns>Same name : Return true</returns>
        public static async System.Threading.Tasks.Task<bool> CheckSameName(DataCenter dataCenter, SurveyCoordinate coordinate)
        {
            // 存在チェック
            System.Threading.Tasks.Task<BaseCoordInputView.AsyncData> task = CheckSameNameOverWriteEx(dataCenter, coordinate);

            // Maps the name status to a yes or no answer: true when the name is unique or the user
            // chose to overwrite, false when the name already exists or the status is anything
            // else.
            switch ((await task).Result)
            {
                // 不存在時の挙動
                case BaseCoordInputView.PointNameStatus.ExsitSamePointName:
                    return false;
                case BaseCoordInputView.PointNameStatus.UniquePointName:
                case BaseCoordInputView.PointNameStatus.OverWrite:
                    return true;
                // 該当なしはあり得ません
                default:
                    return false;
            }
        }

        /// <summary>
        /// Check same name
        /// </summary>
        private static async System.Threading.Tasks.Task<BaseCoordInputView.AsyncData> CheckSameNameOverWriteEx(DataCenter dataCenter, SurveyCoordinate coordinate)
        {
            // Combines the database name check with the current-station name check. Null inputs
            // produce a null result.
            if (dataCenter != null && coordinate != null)
            {
                BaseCoordInputView.AsyncData ret = await BaseCoordInputView.CheckSameNameOverWrite(dataCenter, coordinate);

                // The station-name check runs only when the database check reports a unique name.
                // An OverWrite answer is passed through without checking the station.
                if (ret.Result == BaseCoordInputView.PointNameStatus.UniquePointName)
                {
                    ret.Result = CheckSameNameOverWriteStation(dataCenter, coordinate);
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Check same name
        /// </summary>
        private static BaseCoordInputView.PointNameStatus CheckSameNameOverWriteStation(DataCenter dataCenter, SurveyCoordinate coordinate)
        {
            if (dataCenter != null && coordinate != null)
            {
                // A recorded point may not take the instrument name of the current station. This
                // requires CurrentStation to be set.
                if (dataCenter.CurrentStation.InstrumentName == coordinate.PointName)
                {
                    MesBox.ShowWarning(Resources.DataOperationMessage_FailRecordSameName);
                    return BaseCoordInputView.PointNameStatus.ExsitSamePointName;
                }
                return BaseCoordInputView.PointNameStatus.UniquePointName;
            }
            // Null inputs count as unique.
            return BaseCoordInputView.PointNameStatus.UniquePointName;
        }

        /// <summary>
        /// 座標の計算から座標の記録までを行います。最後の処理です
        /// </summary>
        /// <param name="coordinate"></param>
        /// <param name="dataCenter"></param>
        /// <param name="rawData"></param>
        public static async System.Threading.Tasks.Task<bool> RecordToDB_Coordinate(DataCenter dataCenter, SurveyCoordinate coordinate, BaseRawData rawData)
        {
            // 計算値が存在しない場合は記録不能
            if (rawData != null)
            {
                // Chooses the write path by the runtime type of the raw data and tags DataSource
                // to match: Measure for total station, Gnss for GNSS. Null input or any other type
                // returns false with no message.
                TSRawData ts = rawData as TSRawData;
                if (ts != null)
                {
                    coordinate.DataSource = SurveyCoordinate.DataSourceT.Measure;
                    return await RecordToDB_CoordinateTS(dataCenter, coordinate, ts);
                }
                GNSSRawData gps = rawData as GNSSRawData;
                if (gps != null)
                {
                    coordinate.DataSource = SurveyCoordinate.DataSourceT.Gnss;
                    return RecordToDB_CoordinateGNSS(dataCenter, coordinate, gps);
                }
            }
            return false;
        }

        /// <summary>
        /// 座標をＤＢに記録
        /// </summary>
        /// <param name="coordinate"></param>
        /// <param name="tsRawData"></param>
        /// <returns></returns>
        private static async System.Threading.Tasks.Task<bool> RecordToDB_CoordinateTS(DataCenter dataCenter, SurveyCoordinate coordinate, TSRawData tsRawData)
        {
            // Tracks whether a rollback is needed. It is set only after BeginTransaction returns
            // and is cleared after commit, so a failure outside the open transaction never
            // triggers a rollback.
            bool inTransaction = false;
            try
            {
                // 座標データが存在しない場合は記録不能
                if (dataCenter == null || coordinate == null || tsRawData == null)
                {
                    MesBox.ShowError(Resources.CommonMessage_FailedRecordCoord);
                    return false;
                }
                // A StationID of 0 is handled as a case where only the log can be saved. The
                // warning is awaited and the method returns false before any database work starts.
                if (dataCenter.CurrentStation.StationID == 0)
                {
                    await MesBox.ShowWarningAsync(Resources.CommonMessage_SaveLogOnly);

                    return false;
                }
                // The coordinate and the raw observation are written inside one transaction, so
                // either both are kept or neither is.
                dataCenter.DBConnection.BeginTransaction();
                inTransaction = true;

                // 時間取得
                coordinate.TimeStamp = tsRawData.TimeStamp;
                // 座標データ記録
                int pointID = CoordinateControl.RecordToDB_Coordinate(dataCenter, coordinate);
                // The coordinate must be recorded first, because its CoordID and the returned
                // point ID link the raw observation to it.
                tsRawData.CoordID = coordinate.CoordID;
                tsRawData.PointName = coordinate.PointName;
                tsRawData.PointCode = coordinate.PointCode;
                tsRawData.PointID = pointID;
                // 測定媒体
                RawDataControl.AddToDB_TSRawData(dataCenter, tsRawData);

                dataCenter.DBConnection.CommitTransaction();
                inTransaction = false;

                return true;
            }
            catch (Exception ex)
            {
                // Rolls back only if the transaction was opened. The exception is shown and not
                // rethrown, and the method returns false.
                if (inTransaction)
                {
                    dataCenter.DBConnection.RollBackTransaction();
                }
                MesBox.ShowUnexpected(ex);
            }
            return false;
        }

        /// <summary>
        /// 座標をＤＢに記録
        /// </summary>
        /// <param name="coordinate"></param>
        /// <param name="gnssRawData"></param>
        /// <returns></returns>
        private static bool RecordToDB_CoordinateGNSS(DataCenter dataCenter, SurveyCoordinate coordinate, GNSSRawData gnssRawData)
        {
            // Follows the same steps as the total station path but has no StationID check, which
            // matches CheckStationSetup accepting GNSS without station setup.
            bool inTransaction = false;
            try
            {
                // 座標データが存在しない場合は記録不能
                if (dataCenter == null || coordinate == null || gnssRawData == null)
                {
                    MesBox.ShowError(Resources.CommonMessage_FailedRecordCoord);
                    return false;
                }
                dataCenter.DBConnection.BeginTransaction();
                inTransaction = true;

                // 時間取得
                coordinate.TimeStamp = gnssRawData.TimeStamp;
                // 座標データ記録
                int pointID = CoordinateControl.RecordToDB_Coordinate(dataCenter, coordinate);
                gnssRawData.CoordID = coordinate.CoordID;
                gnssRawData.PointName = coordinate.PointName;
                gnssRawData.PointCode = coordinate.PointCode;
                gnssRawData.PointID = pointID;
                // 測定媒体処理(addメソッドの中で演算を行っている)
                RawDataControl.AddToDB_GNSSRawData(dataCenter, ref gnssRawData);

                dataCenter.DBConnection.CommitTransaction();
                inTransaction = false;

                return true;
            }
            catch (Exception ex)
            {
                if (inTransaction)
                {
                    dataCenter.DBConnection.RollBackTransaction();
                }
                MesBox.ShowUnexpected(ex);
            }
            return false;
        }

        /// <summary>
        /// 記録の成否メッセージを出力します
        /// </summary>
        /// <param name="ret"></param>
        public static void ShowMessage(bool? ret)
        {
            // Both false and null count as failure and show the log-only message.
            if (ret == true)
            {
                MesBox.ShowRecordMessage();
            }
            else
            {
                MesBox.ShowRecordLogMessage();
            }
        }
    }
}
