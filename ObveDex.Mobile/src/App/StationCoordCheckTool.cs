/*
 * Decides whether a coordinate chosen as a station reference may be used, and records whether it
 * is a control or benchmark point. CheckCoordinate_ControlOrBMPoint first runs
 * CheckControlOrBMPointMain, which for TSForm2006 jobs asks the user to confirm a point that is
 * neither. Only on success does it call GetIsUseControlAndBMPoint, which sets the public
 * IsUseControlAndBMPoint field that the caller reads afterwards. Both steps use
 * IsControlOrBMPoint, which tests the low two bits of the coordinate type. CheckCoordinate is a
 * separate static check for a coordinate found by a search.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App {

    /// <summary>
    /// 基準局の座標チェックの便利クラス
    /// </summary>
    internal class StationCoordCheckTool {
        /// <summary>
        /// 盤プラス／観測点プラスの判定
        /// </summary>
        public enum ControlAndBMPointType {
            /// <summary>
            /// リセット
            /// </summary>
            Reset,

            /// <summary>
            /// False：盤プラス／観測点プラスに当てはまる座標だったが、未使用として判定したとき 又は、
            /// 　　　許可がないときは false.
            /// </summary>
            False,

            /// <summary>
            /// True：盤プラス／観測点プラスに当てはまる座標
            /// </summary>
            True
        }

        /// <summary>
        /// 盤プラス／観測点プラスの判定（プロパティ）
        /// </summary>
        public ControlAndBMPointType IsUseControlAndBMPoint;

        /// <summary>
        /// The station coord type
        /// </summary>
        bool StationCoordType { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="stationCoordType">測定/入力（true：入力、false：測定）</param>
        public StationCoordCheckTool(bool stationCoordType) {
            StationCoordType = stationCoordType;
            StationCoordType = true;
        }

        /// <summary>
        /// 座標を探して見つからなかったとき
        /// </summary>
        /// <param name="coord">座標</param>
        /// <param name="message">見つからなかったときのメッセージ</param>
        /// <returns></returns>
        public static bool CheckCoordinate(SurveyCoordinate coord, string message) {
            // Null and unnamed coordinates get the caller's message; a named coordinate without a
            // 2D position gets the common no-coordinate warning.
            if (coord == null) {
                MesBox.ShowWarning(message);
                return false;
            }
            if (coord.PointName == string.Empty) {
                MesBox.ShowWarning(message);
                return false;
            }
            if (!coord.IsExist2D()) {
                MesBox.ShowWarning(Resources.CommonMessage_NotCoordData);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 測定/入力点に対して、盤プラス／観測点プラスの判定
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="coord"></param>
        /// <returns></returns>
        public async Task<bool> CheckCoordinate_ControlOrBMPoint(DataCenter dataCenter, SurveyCoordinate coord) {
            if (dataCenter != null) {
                if (coord != null) {
                    // A declined confirmation returns false and leaves IsUseControlAndBMPoint as
                    // it was.
                    if (await CheckControlOrBMPointMain(dataCenter, coord, StationCoordType)) {
                        return GetIsUseControlAndBMPoint(dataCenter, coord, StationCoordType, ref IsUseControlAndBMPoint);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 測定/入力点に対して、盤プラス／観測点プラスの判定
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="coord"></param>
        /// <param name="stationCoordType"></param>
        /// <returns></returns>
        static async Task<bool> CheckControlOrBMPointMain(DataCenter dataCenter, SurveyCoordinate coord, bool stationCoordType) {
            // Only TSForm2006 (form control) jobs can stop the flow here; every other job type passes straight
            // to the classification step.
            if (dataCenter.JobInfo.JobType == DBManager.JobType.TSForm2006) {
                if (IsControlOrBMPoint(coord.Type)) {
                    return true;
                }
                // For a point that is not a control or benchmark point in a TSForm2006 job, the
                // user's answer decides when the flag is true. With the flag false, the point
                // passes without a question.
                return stationCoordType ? await MesBox.ShowQuestionAsync(Resources.StationMessage_NotPossible_FormCtrlMsr) : true;
            }
            return true;
        }

        /// <summary>
        /// 盤プラス／観測点プラスの判定
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="coord"></param>
        /// <param name="stationCoordType"></param>
        /// <param name="isUseControlAndBMPoint"></param>
        /// <returns></returns>
        static bool GetIsUseControlAndBMPoint(DataCenter dataCenter, SurveyCoordinate coord, bool stationCoordType, ref ControlAndBMPointType isUseControlAndBMPoint) {
            if (dataCenter != null) {
                if (coord != null) {
                    if (dataCenter.JobInfo.JobType == DBManager.JobType.TSForm2006) {
                        // In a TSForm2006 job, a point that is not a control or benchmark point is
                        // marked False only when the flag is set. Otherwise the field keeps its
                        // earlier value, yet the call still returns true.
                        if (IsControlOrBMPoint(coord.Type)) {
                            isUseControlAndBMPoint = ControlAndBMPointType.True;
                            return true;
                        } else {
                            // 未使用に設定
                            if (stationCoordType) {
                                isUseControlAndBMPoint = ControlAndBMPointType.False;
                                return true;
                            }
                            return true;
                        }
                    } else {
                        // Other job types always get True or False from the type bits.
                        if (IsControlOrBMPoint(coord.Type)) {
                            isUseControlAndBMPoint = ControlAndBMPointType.True;
                        } else {
                            isUseControlAndBMPoint = ControlAndBMPointType.False;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 座標種類が盤プラス／観測点プラスかどうかの判定
        /// </summary>
        /// <param name="type">座標種類</param>
        /// <returns>盤プラス／観測点プラスのとき true</returns>
        static bool IsControlOrBMPoint(int type) {
            // Bit 0 or bit 1 counts: types 1, 2, 3 and 5 give true, while type 4 gives false.
            if ((type & 1) > 0 || (type & 2) > 0) {
                return true;
            }
            return false;
        }
    }
}
