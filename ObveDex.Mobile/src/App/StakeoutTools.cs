/*
 * Shared stakeout helpers. Two of them build a measured point from raw data through the Station.
 * One validates a coordinate chosen as a stakeout target and warns the user about the first
 * problem found. One finds a free point name by incrementing it until no matching measured
 * stakeout point exists.
 */
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 放出関連の共通関数
    /// </summary>
    public class StakeoutTools
    {
        /// <summary>
        /// 2次元での計測を行う
        /// </summary>
        /// <param name="station">局</param>
        /// <param name="tsRawData">生データ</param>
        /// <param name="pointName">点名</param>
        /// <param name="svCoord">座標</param>
        public static void CalcMsrPoint2D(Station station, TSRawData tsRawData, string pointName, ref SurveyCoordinate svCoord)
        {
            // Null raw data leaves svCoord as it was. Otherwise the coordinate from the Station
            // replaces it with Z cleared to Distance.DataEmpty, so only the plane position counts.
            if (tsRawData != null)
            {
                //2次元
                var calcCoord = station.GetTargetCoordinate(tsRawData);
                calcCoord.Z = Distance.DataEmpty;

                // 取得したデータで実測点を作成
                svCoord.Coordinate = calcCoord;
                svCoord.PointName = pointName;
            }
        }

        /// <summary>
        /// 3次元での計測を行う
        /// </summary>
        /// <param name="station">局</param>
        /// <param name="tsRawData">生データ</param>
        /// <param name="pointName">点名</param>
        /// <param name="svCoord">座標</param>
        public static void CalcMsrPoint3D(Station station, TSRawData tsRawData, string pointName, ref SurveyCoordinate svCoord)
        {
            // Same as CalcMsrPoint2D, but keeps the height returned by the Station.
            if (tsRawData != null)
            {
                //3次元
                // 取得したデータで実測点を作成
                svCoord.Coordinate = station.GetTargetCoordinate(tsRawData);
                svCoord.PointName = pointName;
            }
        }

        ///--------------------------------------------------------------
        /// <summary>
        ///     選択されている座標情報の確認をする。</summary>
        /// <param name="coord">
        ///     SurveyCoord</param>
        /// <param name="station">
        ///     局</param>
        /// <returns>
        ///     true:セット完了、false:セットできない</returns>
        /// <remarks>
        ///     選択されている座標情報の確認をする。
        ///     チェック項目としては、
        ///     ①SurveyCoord == null
        ///         Null ではセットできません。点名を選択してください。
        ///     ②SurveyCoord.N == Null and SurveyCoordZ == Null
        ///         SurveyCoordがNull のため座標がありません。点名を選択してください。
        ///     ④MeasureCoordIndex == StakePointIndex
        ///         局位置と放出位置が同じため、放出点としてセットできません。
        ///             (放出、逆算で使用可能?)
        ///     ⑤計算結果がエラーの場合
        ///         放出および逆算に使用できない結果です。座標を確認して下さい。</remarks>
        public static bool CheckSelectCoord(SurveyCoordinate coord, Station station)
        {
            // The checks run in order and stop at the first failure, each showing its own warning
            // and returning false.
            if (coord == null)
            {
                MesBox.ShowWarning(Properties.Resources.DataEditFormCtrlMessage_SelectPoint);

                return false;
            }

            // Only N and E are tested, so a point with a height but no plane position is still
            // rejected.
            if (coord.Coordinate.N == Distance.DataEmpty &&
                coord.Coordinate.E == Distance.DataEmpty)
            {
                // An unnamed empty point means nothing was chosen, so the user is asked to select
                // one. A named point without values gets the no-coordinate message instead.
                if (coord.PointName == string.Empty)
                {
                    MesBox.ShowWarning(Properties.Resources.DataEditFormCtrlMessage_SelectPoint);
                }
                else
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_NotCoordData);
                }

                return false;
            }

            // 座標装置の座標とSurveyCoordの座標が等しいかチェック
            // 局設定時の座標と等しいかチェック
            if ((station != null) && !ConnectInstrumnetStylePrmIO.IsGNSS)
            {
                // This check is skipped when no station is given or a GNSS instrument is
                // connected. Otherwise a target at the instrument's own plane position is refused,
                // compared in 2D through RoundCalc.Equals2D.
                if (RoundCalc.Equals2D(coord.Coordinate, station.InstrumentCoordinate))
                {
                    MesBox.ShowWarning(Properties.Resources.StakeoutMessage_SameInstCoord);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 利用できる点名を取得する
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="pointName">点名</param>
        /// <param name="pointType">計画点の種類</param>
        /// <returns>利用できる点名</returns>
        /// <remarks>
        /// 点名を取得する際に座標も取得しているが、
        /// テーブル毎にメソッド(SOPointTable, RDPointTable)で取得できるように改修した方が良いのではないだろうか。
        /// </remarks>
        public static string GetUniquePointName(DataCenter dataCenter, string pointName, CoordinateControl.StakeoutType pointType)
        {
            if (dataCenter != null)
            {
                var surveyCoordinate = new SurveyCoordinate();
                // The search coordinate is tagged as a measured stakeout point. Its recorded
                // function depends on whether the type is one of the two road stakeout types.
                surveyCoordinate.DataSource = SurveyCoordinate.DataSourceT.Measure;
                surveyCoordinate.Type = SurveyCoordinate.PointType.StakeoutPoint;
                if (pointType == CoordinateControl.StakeoutType.StakeoutRoad_List || pointType == CoordinateControl.StakeoutType.StakeoutRoad_Point)
                {
                    surveyCoordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.StakeoutRoad;
                }
                else
                {
                    surveyCoordinate.RecordedFunction = SurveyCoordinate.RecordedFunctionT.Stakeout;
                }
                surveyCoordinate.PointName = pointName;

                var isFindSame = false;

                // The loop runs until the candidate name is unused. Each hit increments the name
                // by one through PointNameUtility and checks again, so if the given name and its
                // next two increments exist, the third increment is returned.
                while (!isFindSame)
                {
                    SurveyCoordinate coord;
                    if (CoordinateControl.CheckExistSameNameCoordinateByInput(dataCenter, surveyCoordinate, out coord))
                    {
                        surveyCoordinate.PointName = PointNameUtility.IncrementPointName(surveyCoordinate.PointName, 1);
                    }
                    else
                    {
                        isFindSame = true;
                    }
                }

                return surveyCoordinate.PointName;
            }

            // With no DataCenter the given name is returned unchecked.
            return pointName;
        }
    }
}
