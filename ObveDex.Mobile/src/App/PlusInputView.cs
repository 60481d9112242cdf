/*
 * Resolves a named point to a position on the road centerline and checks entered positions before
 * they are accepted, showing a warning for each rejected case. CalcRoadPosition strips one
 * trailing '+' from the name and then calls CalcRoadPositionForDupulicate. That method looks the
 * name up and hands the single match to the private CalcRoadPosition, which computes the
 * coordinate. CheckInput checks positions against the start-to-end range of dataCenter.Horizontal
 * through CheckWithin. For a single position it also calls CheckRoadPosition, which rejects
 * stations already used by the intermediate-point or element-point lists. The methods share no
 * state; each takes the DataCenter as an argument.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 切尺入力クラス
    /// </summary>
    public class PlusInputView : BaseView
    {
        #region プロパティ
        /// <summary>ジョブロジック</summary>
        private JobLogic JobLogic { get; set; }

        /// <summary>設計基本設定</summary>
        private DataCenter DataCenter { get; set; }
        #endregion

        #region 初期化メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal PlusInputView()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="jobLogic">ジョブロジック</param>
        /// <param name="dataCenter">設計値</param>
        public PlusInputView(JobLogic jobLogic, DataCenter dataCenter)
        {
            // Initialize runs before the fields are set, so the view lists exist as soon as
            // construction ends. The parameterless constructor skips it and leaves ViewList and
            // ViewListTop unassigned.
            Initialize();

            this.JobLogic = jobLogic;
            this.DataCenter = dataCenter;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // リスト毎に作成
            ViewList = new List<BaseViewObject>();
            // The top list is created empty, so the view shows only ViewList content below it.
            LayoutType = LayoutType.Normal;

            // 上部は空リストを作成
            ViewListTop = new List<BaseViewObject>();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 指定の名称が重複がないかチェックし、点を算出する。
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="centerName">点名</param>
        /// <param name="position">算出結果</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool? CalcRoadPosition(DataCenter dataCenter, string centerName, out RoadPosition position)
        {
            // The name is normalised before lookup, so "No.5+" and "No.5" resolve to the same
            // point.
            string CenterName = GetCenterName(centerName);
            // A null message means no warning is shown here. The caller tells the three results
            // apart by the bool? value alone: true, false, or null for a duplicate name.
            return CalcRoadPositionForDupulicate(dataCenter, CenterName, null, out position);
        }

        /// <summary>
        /// 道路の名称を取得する
        /// </summary>
        /// <param name="centerName">道路名称</param>
        /// <returns>道路名称</returns>
        private static string GetCenterName(string centerName)
        {
            // For an empty string, last is -1, and the range test below keeps the index lookup
            // from running.
            int last = centerName.Length - 1;

            // Only one trailing '+' is removed: "A++" becomes "A+" and "A" is returned unchanged.
            if ((0 <= last && last < centerName.Length) && centerName[last] == '+')
            {
                centerName = centerName.Remove(last, 1);
            }
            return centerName;
        }

        /// <summary>
        /// 指定された名称が存在するか、および名称が重複していないか
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="centerName">名称</param>
        /// <param name="message">エラー時メッセージ</param>
        /// <param name="point">算出結果</param>
        /// <returns>true:成功, false:失敗, null:重複あり</returns>
        public static bool? CalcRoadPositionForDupulicate(DataCenter dataCenter, string centerName, string message, out RoadPosition point)
        {
            // The out value is set first, so it is null on every path that does not reach the
            // coordinate calculation, including the duplicate case.
            point = null;

            var ret = RoadUtility.GetNumberPointOnCenterLineDuplicate(dataCenter, centerName);
            // When Util.Find returns nothing for index 0, the name matched no point. In that case
            // the optional warning is shown and false is returned.
            if (Util.Find(ret, 0) == null)
            {
                if (!string.IsNullOrEmpty(message))
                {
                    MesBox.ShowWarning(message);
                }

                return false;
            }
            // With more than one match, the position is left ambiguous and null is returned
            // without any warning. The caller is left to handle the duplicate.
            if (ret.Count > 1)
            {
                // 2点以上ある
                return null;
            }

            // Exactly one match remains, so its cumulative distance is the station used for the
            // coordinate.
            return CalcRoadPosition(dataCenter, ret[0].CumulativeDist, message, out point);
        }

        /// <summary>
        /// 指定された測点から算出を行う
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="cumulativeDist">測点元STA</param>
        /// <param name="message">エラー時メッセージ</param>
        /// <param name="position">算出結果</param>
        /// <returns>true:成功, false:失敗</returns>
        private static bool CalcRoadPosition(DataCenter dataCenter, Distance cumulativeDist, string message, out RoadPosition position)
        {
            // A null result from RoadCalc.CalcCoordinate is treated as a failed calculation.
            // Position stays null in that case and false is returned.
            position = RoadCalc.CalcCoordinate(dataCenter, cumulativeDist, 0);
            if (position == null)
            {
                if (!string.IsNullOrEmpty(message))
                {
                    MesBox.ShowWarning(message);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// 入力された座標に対して与えられた条件が滑るか
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="pos1">既存位置</param>
        /// <param name="pos2">入力位置</param>
        /// <param name="divide">切分け</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool CheckInput(DataCenter dataCenter, RoadPosition pos1, RoadPosition pos2, bool divide)
        {
            // Without a design centre or horizontal alignment the check fails silently, with no
            // message.
            if (dataCenter != null && dataCenter.Horizontal != null)
            {
                var horizontal = dataCenter.Horizontal;
                var length = horizontal.Length;

                // A zero-length horizontal alignment means no centerline has been built, so no
                // position can be placed on it.
                if (length == 0)
                {
                    MesBox.ShowWarning(Resources.RoadPlanMessage_CannotCreatePlusNoCreateCenterLine);
                    return false;
                }

                // In divide mode both ends must lie on the alignment, and the start must come
                // strictly before the end. Example: pos1 at 120 and pos2 at 80 give a difference
                // of 40 > 0, which is reported as reversed. Equal stations give 0, which is
                // reported as the same start and end.
                if (divide)
                {
                    // 道路要素終点以外 始点側
                    if (!CheckWithin(dataCenter, pos1))
                    {
                        MesBox.ShowWarning(Resources.RoadPlanMessage_CannotSetPlusStart);
                        return false;
                    }

                    // 道路要素終点以外 終点側
                    if (!CheckWithin(dataCenter, pos2))
                    {
                        MesBox.ShowWarning(Resources.RoadPlanMessage_CannotSetPlusEnd);
                        return false;
                    }

                    // 逆転
                    if (RoundCalc.Subtract(pos1.CumulativeDist, pos2.CumulativeDist) > 0)
                    {
                        MesBox.ShowWarning(Resources.RoadPlanMessage_CannotSetPlusReverseStartEnd);
                        return false;
                    }

                    // 切点
                    if (RoundCalc.Subtract(pos1.CumulativeDist, pos2.CumulativeDist) == 0)
                    {
                        MesBox.ShowWarning(Resources.RoadPlanMessage_CannotSetSameStartEnd);
                        return false;
                    }
                    return true;
                }
                else
                {
                    // 道路要素終点以外
                    if (!CheckWithin(dataCenter, pos1))
                    {
                        MesBox.ShowWarning(Resources.RoadPlanMessage_CannotCreatePlus);
                        return false;
                    }
                    // A single position passes only if it is inside the range and its station is
                    // not already registered.
                    return CheckRoadPosition(dataCenter, pos1);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// stakeなどの間か
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="pos">座標</param>
        /// <returns>true:間, false:間ではない</returns>
        private static bool CheckWithin(DataCenter dataCenter, RoadPosition pos)
        {
            if (dataCenter != null)
            {
                // The allowed range includes both ends, from Horizontal.CumulativeDist to that
                // value plus Length. Example: start 100 and length 500 accept 100 through 600, but
                // reject 99.9 and 600.1. A null position is rejected.
                if (pos == null || RoundCalc.Subtract(pos.CumulativeDist, dataCenter.Horizontal.CumulativeDist) < 0 || RoundCalc.Subtract((dataCenter.Horizontal.CumulativeDist + dataCenter.Horizontal.Length), pos.CumulativeDist) < 0)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 与えられた座標が登録済みチェック
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="pos1">チェックする座標</param>
        /// <returns>リスト登録済みならtrue, 登録できないものはfalse</returns>
        private static bool CheckRoadPosition(DataCenter dataCenter, RoadPosition pos1)
        {
            // Returns false, with no message, when the coordinate control lists are absent. A null
            // pos1 skips the duplicate checks and returns true.
            if (dataCenter != null && dataCenter.CoordinateControlList != null && dataCenter.CoordinateControlList.ListMid != null)
            {
                if (pos1 != null)
                {
                    // Intermediate points are checked first. An element point is checked only when
                    // no intermediate point shares the station.
                    var ret = dataCenter.CoordinateControlList.ListMid.Find(pt => RoundCalc.Compare(pt.CumulativeDist, pos1.CumulativeDist) == 0);
                    if (ret == null)
                    {
                        // 要素点に同一測点があるかチェック
                        if (dataCenter.CoordinateControlList.ListEM != null && dataCenter.CoordinateControlList.ListEM.Find(pt => RoundCalc.Compare(pt._CumulativeDist, pos1.CumulativeDist) == 0) != null)
                        {
                            MesBox.ShowWarning(Resources.RoadPlanMessage_AlreadyExistPlusSameCumulative);
                            return false;
                        }
                    }
                    else
                    {
                        // 重複の場合、Stake点種かどうかで警告を切り替えてNGとする
                        if ((ret.Attributes & DbIntermediatePnt.ATR_NO_NUMBER) != 0)
                        {
                            MesBox.ShowWarning(Resources.RoadPlanMessage_AlreadyExistPlusStake);
                            return false;
                        }
                        else
                        {
                            MesBox.ShowWarning(Resources.RoadPlanMessage_AlreadyExistPlusSameCumulative);
                            return false;
                        }
                    }
                }
                return true;
            }

            return false;
        }
        #endregion
        #region Viewベースから継承
        /// <summary>
        /// 画面表示後の画面処理
        /// </summary>
        public override void OnInitialzeView()
        {
        }
        #endregion
    }
}
