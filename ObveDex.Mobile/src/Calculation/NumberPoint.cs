using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.Calculation
{
    /// <summary>
    /// 番号変換クラス
    /// </summary>
    public class NumberPoint
    {
        #region プロパティ（公開）

        /// <summary>
        /// 累積距離を取得
        /// </summary>
        public Distance CumulativeDist { get; private set; }

        /// <summary>
        /// 番号を取得
        /// </summary>
        public int StationNO { get; private set; }

        /// <summary>
        /// 追加距離を取得
        /// </summary>
        public Distance AddDist { get; private set; }

        /// <summary>
        /// ピッチを取得
        /// </summary>
        public Distance Pitch { get; private set; }

        #endregion

        #region プロパティ（非公開）

        /// <summary>
        /// 平面線形
        /// </summary>
        private DbHorizontal Horizontal { get; set; }

        /// <summary>
        /// 制動点データ
        /// </summary>
        private List<DbBrake> BrakeList { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Prevents a default instance of the <see cref="NumberPoint" /> class from being created.
        /// </summary>
        private NumberPoint()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberPoint"/> class.
        /// </summary>
        /// <param name="horizontal">The horizontal.</param>
        /// <param name="brakeList">The brake list.</param>
        public NumberPoint(DbHorizontal horizontal, List<DbBrake> brakeList)
        {
            this.Horizontal = horizontal;
            this.BrakeList = brakeList;
        }

        #endregion

        #region メソッド（公開）

        /// <summary>
        /// 番号を算出
        /// </summary>
        /// <param name="cumulativeDist"></param>
        /// <param name="pitch"></param>
        /// <returns></returns>
        public bool CalcStationNo(Distance cumulativeDist, Distance pitch)
        {
            return CalcStationNoModule(cumulativeDist, this.Horizontal, pitch, this.BrakeList);
        }

        /// <summary>
        /// 番号を算出します。
        /// </summary>
        /// <param name="cumulativeDist">The cumulative dist.</param>
        /// <param name="horizontal">The horizontal.</param>
        /// <param name="pitch">The pitch.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        private bool CalcStationNoModule(Distance cumulativeDist, DbHorizontal horizontal, Distance pitch, List<DbBrake> brakeList)
        {
            // 戻り値用
            int stationNO = 0;
            Distance addDist = Distance.DataEmpty;

            // 番号を計算
            if (NumberPoint.CalcStationNoMain(cumulativeDist, horizontal, pitch, brakeList, ref stationNO, ref addDist) == true)
            {
                // The public properties change only on success, so a failed call leaves the
                // previous result readable. Pitch is taken from the pitch argument.
                this.CumulativeDist = cumulativeDist;
                this.Pitch = pitch;
                this.StationNO = stationNO;
                this.AddDist = addDist;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 番号を算出
        /// </summary>
        /// <param name="cumulativeDist">The cumulative dist.</param>
        /// <param name="horizontal">The horizontal.</param>
        /// <param name="pitch">The pitch.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <param name="stationNO">The station no.</param>
        /// <param name="addDist">The add dist.</param>
        /// <returns></returns>
        private static bool CalcStationNoMain(Distance cumulativeDist, DbHorizontal horizontal, Distance pitch, List<DbBrake> brakeList, ref int stationNO, ref Distance addDist)
        {
            // チェック
            if ((cumulativeDist == Distance.DataEmpty) || (horizontal == null) || (pitch == Distance.DataEmpty))
            {
                // On failure the ref outputs keep the values the caller passed in.
                return false;
            }

            // 戻り値以外の初期化
            int beforeStationNO = 0;
            Distance beforeCumulativeDist = Distance.DataEmpty;
            Distance beforeAddDist = Distance.DataEmpty;

            // 最も近い制動点取得
            DbBrake brake = NumberPoint.SearchNearestDist(cumulativeDist, brakeList);
            // With no break at or before the position, numbering counts from the alignment's own
            // start station, start extra distance and start cumulative distance.
            if (brake != null)
            {
                beforeStationNO = brake.AfterStationNO;
                beforeCumulativeDist = brake.CumulativeDist;
                beforeAddDist = brake.AfterAddDist;
            }
            else
            {
                beforeStationNO = horizontal.StartStationNO;
                beforeCumulativeDist = horizontal.CumulativeDist;
                beforeAddDist = horizontal.StartAddDist;
            }

            // 距離差分計算
            Distance dif = beforeCumulativeDist - beforeAddDist;

            // 変換距離
            Distance calcDist = cumulativeDist - dif;

            // 番号
            int stationCalc = (int)Math.Floor(calcDist / pitch);
            // Floor rather than a cast, so a position before the reference point still counts down
            // by whole stations. With pitch 20, calcDist 43 gives 2 stations and 3 left over;
            // calcDist -5 gives -1 station and 15 left over.
            stationNO = beforeStationNO + stationCalc;
            
            // 追加距離
            addDist = RoundCalc.RoundRoad(calcDist - (stationCalc * pitch));

            // 追加距離がピッチを超えている場合,次杭に持って行く
            if (addDist >= pitch)
            {
                stationNO += 1;
                addDist = addDist - pitch;
            }

            // 0Kが正の場合,一つ繰り上げる
            if (horizontal.StartStationNO > stationNO && addDist != 0)
            {
                stationNO += 1;
                addDist = addDist - pitch;
            }

            return true;
        }

        /// <summary>
        /// 番号を算出
        /// </summary>
        /// <param name="cumulativeDist">The cumulative dist.</param>
        /// <returns></returns>
        public bool CalcStationNo(Distance cumulativeDist)
        {
            if (this.Horizontal == null)
            {
                return false;
            }

            // IntervalMain is read only after the null check, because this.Horizontal is
            // dereferenced here.
            return CalcStationNoModule(cumulativeDist, this.Horizontal, this.Horizontal.IntervalMain, this.BrakeList);
        }

        /// <summary>
        /// 累積距離を算出
        /// </summary>
        /// <param name="afterStationNO"></param>
        /// <param name="afterAddDist"></param>
        /// <param name="pitch"></param>
        public bool CalcCumulativeDist(int afterStationNO, Distance afterAddDist, Distance pitch)
        {
            return CalcCumulativeDistModule(afterStationNO, afterAddDist, this.Horizontal, pitch, this.BrakeList);
        }

        /// <summary>
        /// 累積距離を算出
        /// </summary>
        /// <param name="afterStationNO">The after station no.</param>
        /// <param name="afterAddDist">The after add dist.</param>
        /// <param name="horizontal">The horizontal.</param>
        /// <param name="pitch">The pitch.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        private bool CalcCumulativeDistModule(int afterStationNO, Distance afterAddDist, DbHorizontal horizontal, Distance pitch, List<DbBrake> brakeList)
        {
            // CumulativeDist is written before the check, so on failure it holds DataEmpty while
            // the other properties keep their earlier values.
            this.CumulativeDist = CalcCumulativeDistMain(afterStationNO, afterAddDist, this.Horizontal, pitch, this.BrakeList);
            if (this.CumulativeDist != Distance.DataEmpty)
            {
                this.StationNO = afterStationNO;
                this.AddDist = afterAddDist;
                this.Pitch = pitch;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 累積距離を算出
        /// </summary>
        /// <param name="afterStationNO">The after station no.</param>
        /// <param name="afterAddDist">The after add dist.</param>
        /// <param name="horizontal">The horizontal.</param>
        /// <param name="pitch">The pitch.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        private static Distance CalcCumulativeDistMain(int afterStationNO, Distance afterAddDist, DbHorizontal horizontal, Distance pitch, List<DbBrake> brakeList)
        {
            // 戻り値用
            int beforeStationNO = 0;
            Distance beforeCumulativeDist = Distance.DataEmpty;
            Distance beforeAddDist = Distance.DataEmpty;

            // チェック
            if ((horizontal == null) || (pitch == Distance.DataEmpty))
            {
                return Distance.DataEmpty;
            }

            // 対象と合致,最も近い制動点取得
            DbBrake brake = NumberPoint.SearchNearestNO(afterStationNO, afterAddDist, pitch, brakeList);
            if (brake != null)
            {
                beforeStationNO = brake.AfterStationNO;
                beforeCumulativeDist = brake.CumulativeDist;
                beforeAddDist = brake.AfterAddDist;
            }
            else
            {
                // 該当しない場合は平面線形
                beforeStationNO = horizontal.StartStationNO;
                beforeCumulativeDist = horizontal.CumulativeDist;
                beforeAddDist = horizontal.StartAddDist;
            }

            // This is the inverse of CalcStationNoMain: the reference's zero point, plus whole
            // stations from the reference number, plus the extra distance. With the break above
            // (cumulative 500, station 10 plus 3, pitch 20), station 12 plus 3 gives 497 + 40 + 3
            // = 540.
            return RoundCalc.RoundRoad(beforeCumulativeDist - beforeAddDist + ((afterStationNO - beforeStationNO) * pitch) + afterAddDist);
        }

        /// <summary>
        /// 累積距離を算出
        /// </summary>
        /// <param name="afterStationNO"></param>
        /// <param name="afterAddDist"></param>

        public bool CalcCumulativeDist(int afterStationNO, Distance afterAddDist)
        {
            if (this.Horizontal == null)
            {
                return false;
            }

            // IntervalMain is read only after the null check, because this.Horizontal is
            // dereferenced here.
            return CalcCumulativeDistModule(afterStationNO, afterAddDist, this.Horizontal, this.Horizontal.IntervalMain, this.BrakeList);
        }

        /// <summary>
        /// 累積距離を算出 for SP
        /// </summary>
        /// <param name="cumulativeDist">The cumulative dist.</param>
        /// <param name="pitch">The pitch.</param>
        /// <returns></returns>
        public bool CalcCumulativeDistForSP(Distance cumulativeDist, Distance pitch)
        {
            // 累積距離から、番号と追加距離を算出
            int toStationNO = (int)(cumulativeDist / pitch);
            Distance toAddDist = cumulativeDist - (toStationNO * pitch);

            return CalcCumulativeDistModule(toStationNO, toAddDist, this.Horizontal, pitch, this.BrakeList);
        }

        /// <summary>
        /// 累積距離を設定
        /// </summary>
        /// <param name="cumulativeDist">The cumulative dist.</param>
        public void SetCumulativeDist(Distance cumulativeDist)
        {
            // This sets only the distance and leaves StationNO, AddDist and Pitch as they were.
            this.CumulativeDist = cumulativeDist;
        }

        /// <summary>
        /// 指定番号により、もっとも近い制動点情報を検索
        /// </summary>
        /// <param name="afterStationNO">The after station no.</param>
        /// <param name="afterAddDist">The after add dist.</param>
        /// <param name="pitch">The pitch.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        public static DbBrake SearchNearestNO(int afterStationNO, Distance afterAddDist, Distance pitch, List<DbBrake> brakeList)
        {
            DbBrake maxDistBrake = null;

            // わざわざ丸め済みのDistをもう一度丸めてるが,可読性のためにあえてこのままにしてある
            if (afterAddDist.HasValue && pitch.HasValue)
            {
                // Station and extra distance are flattened into one length, station × pitch +
                // extra distance, so the target can be compared with each break's numbering after
                // the break.
                Distance targetDist = RoundCalc.RoundRoad(afterStationNO * pitch + afterAddDist);
                Distance brakeMaxDist = Distance.DataEmpty;

                // 検索
                if (brakeList != null && brakeList.Count > 0)
                {
                    foreach (DbBrake brake in brakeList)
                    {
                        Distance afterCumulativeDist = RoundCalc.RoundRoad(brake.AfterStationNO * pitch + brake.AfterAddDist);

                        // 番号と追加距離が対象を超えていない && 追加距離が今までで最大
                        if ((afterCumulativeDist <= targetDist) && ((brakeMaxDist == Distance.DataEmpty || afterCumulativeDist >= brakeMaxDist)))
                        {
                            brakeMaxDist = afterCumulativeDist;
                            maxDistBrake = brake;
                        }
                    }
                }
            }

            return maxDistBrake;
        }

        /// <summary>
        /// もっとも近い制動点情報を検索
        /// </summary>
        /// <param name="cumulativeDist">The cumulative dist.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        public static DbBrake SearchNearestDist(Distance cumulativeDist, List<DbBrake> brakeList)
        {
            DbBrake maxDistBrake = null;

            // 検索
            if (brakeList != null && brakeList.Count > 0)
            {
                foreach (DbBrake brake in brakeList)
                {
                    // 追加距離が対象を超えていない && 追加距離が今までで最大
                    if (RoundCalc.RoundRoad(brake.CumulativeDist) <= RoundCalc.RoundRoad(cumulativeDist))
                    {
                        // With >=, among breaks at the same cumulative distance the last one in
                        // the list wins.
                        if (maxDistBrake == null || (brake.CumulativeDist >= maxDistBrake.CumulativeDist))
                        {
                            maxDistBrake = brake;
                        }
                    }
                }
            }

            return maxDistBrake;
        }

        /// <summary>
        /// もっとも近い制動点情報を検索
        /// </summary>
        /// <param name="cumulativeDist">The cumulative dist.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        public static DbBrake SearchNearestOverDist(Distance cumulativeDist, List<DbBrake> brakeList)
        {
            DbBrake rtnBrake = null;

            // 検索
            if (brakeList != null && brakeList.Count > 0)
            {
                // リストは距離が小さい順に並んでいるので,最初に見つかったところで抜ける
                foreach (DbBrake brake in brakeList)
                {
                    if (RoundCalc.RoundRoad(brake.CumulativeDist) > RoundCalc.RoundRoad(cumulativeDist))
                    {
                        if (rtnBrake == null)
                        {
                            rtnBrake = brake;
                            break;
                        }
                    }
                }
            }

            return rtnBrake;
        }

        /// <summary>
        /// 今、開始している区間のスタート値を検索
        /// </summary>
        /// <param name="beforeStationNO">The before station no.</param>
        /// <param name="beforeAddDist">The before add dist.</param>
        /// <param name="pitch">The pitch.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        public static DbBrake SearchNearestBeforeNO(int beforeStationNO, Distance beforeAddDist, Distance pitch, List<DbBrake> brakeList)
        {
            DbBrake maxDistBrake = null;

            // わざわざ丸め済みのDistをもう一度丸めてるが,可読性のためにあえてこのままにしてある
            if (beforeAddDist.HasValue && pitch.HasValue)
            {
                // The target is a flattened station number, but it is compared below with each
                // break's cumulative distance rather than with its numbering.
                Distance targetDist = RoundCalc.RoundRoad(beforeStationNO * pitch + beforeAddDist);
                Distance brakeMaxDist = Distance.DataEmpty;

                // 検索
                if (brakeList != null && brakeList.Count > 0)
                {
                    foreach (DbBrake brake in brakeList)
                    {
                        Distance afterCumulativeDist = RoundCalc.RoundRoad(brake.CumulativeDist);

                        // 累積距離が対象を超えていない && 累積距離が今までで最大
                        if ((afterCumulativeDist <= targetDist) && ((brakeMaxDist == Distance.DataEmpty || afterCumulativeDist >= brakeMaxDist)))
                        {
                            brakeMaxDist = afterCumulativeDist;
                            maxDistBrake = brake;
                        }
                    }
                }
            }

            return maxDistBrake;
        }

        /// <summary>
        /// 今、開始している区間のスタート値を検索
        /// </summary>
        /// <param name="pitch">The pitch.</param>
        /// <param name="brakeList">The brake list.</param>
        /// <returns></returns>
        public static DbBrake SearchMaxAfterDist(Distance pitch, List<DbBrake> brakeList)
        {
            DbBrake maxDistBrake = null;

            // わざわざ丸め済みのDistをもう一度丸めてるが,可読性のためにあえてこのままにしてある
            if (pitch.HasValue)
            {
                Distance brakeMaxDist = Distance.DataEmpty;

                // 検索
                if (brakeList != null && brakeList.Count > 0)
                {
                    foreach (DbBrake brake in brakeList)
                    {
                        // There is no target limit here: the result is the break whose flattened
                        // numbering after the break is the largest in the list, with ties going to
                        // the later entry.
                        Distance afterCumulativeDist = RoundCalc.RoundRoad(brake.AfterStationNO * pitch + brake.AfterAddDist);

                        // HasValue is used for the first-entry test here, where the other searches
                        // compare against DataEmpty.
                        if (!brakeMaxDist.HasValue || (afterCumulativeDist >= brakeMaxDist))
                        {
                            brakeMaxDist = afterCumulativeDist;
                            maxDistBrake = brake;
                        }
                    }
                }
            }

            return maxDistBrake;
        }

        #endregion
    }
}
