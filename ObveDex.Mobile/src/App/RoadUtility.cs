/*
 * Resolves a point name typed by the user to positions on the current center line. The name is
 * first matched against element points by name and projected onto the alignment, optionally with a
 * trailing signed offset split off. If that fails, it is parsed as a station number plus an added
 * distance. The duplicate search evaluates station input once without breaks and once per break in
 * dataCenter.BrakeList, so one name can yield several positions, which are collected and sorted by
 * cumulative distance.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    public class RoadUtility
    {
        #region Road管理

        /// <summary>
        /// Returns true when the name resolves to at least one position. Null or empty input, and
        /// any failure swallowed by GetNumberPointOnCenterLineDuplicate, give false.
        /// </summary>
        public static bool CheckNumberPointOnCenterLineDuplicate(DataCenter dataCenter, string pointName)
        {
            if ((dataCenter != null) &&
                (!string.IsNullOrEmpty(pointName)))
            {
                if (GetNumberPointOnCenterLineDuplicate(dataCenter, pointName).Find(0) != null)
                {
                    return true;
                }
            }
            return false;
        }

        public static List<RoadPosition> GetNumberPointOnCenterLineDuplicate(DataCenter dataCenter, string pointName)
        {
            // Any exception from the lookup is swallowed and reported as null, the same result as
            // no match.
            try
            {
                if ((dataCenter != null) &&
                    (!string.IsNullOrEmpty(pointName)))
                {
                    List<RoadPosition> roadPosList = null;
                    CalcRoadPotionFromPointNameModule(dataCenter, pointName, ref roadPosList);
                    return GetResults(roadPosList);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// An element point matching the name gives exactly one position, at its cumulative
        /// distance. Only when no element point matches is the name parsed as station input.
        /// </summary>
        private static bool CalcRoadPotionFromPointNameModule(DataCenter dataCenter, string pointName, ref List<RoadPosition> roadPosList)
        {
            var np = GetNumberPoint_FromDB(dataCenter, pointName);
            if (np == null)
            {
                return CalcRoadPositionFromPointName(dataCenter, pointName, ref roadPosList);
            }
            AddList(RoadCalc.CalcCoordinate(dataCenter, np.CumulativeDist, 0), ref roadPosList);

            return true;
        }

        private static bool CalcRoadPositionFromPointName(DataCenter dataCenter, string pointName, ref List<RoadPosition> roadPosList)
        {
            // The station parse is first checked through GetNumberPoint_FromStationInput, which
            // also rejects names falling inside a break span. Its result is used only as a gate.
            if (GetNumberPoint_FromStationInput(dataCenter, pointName, Distance.DataEmpty) != null)
            {
                Common.RoadPointName ptName = new Common.RoadPointName(dataCenter);
                ptName.ToString(pointName);

                Distance addDist = Distance.DataEmpty;
                if (GetData(ptName, ref addDist))
                {
                    // Positions are gathered in two passes: once with no breaks applied, and then
                    // once for each break prefix. A station that lands in several break segments
                    // therefore yields several entries.
                    CalcRoadPositionNormal(dataCenter, ptName.StationNO, addDist, ref roadPosList);
                    if (!ReferenceEquals(dataCenter.BrakeList, null))
                    {
                        CalcRoadPositionBrake(dataCenter, ptName.StationNO, addDist, ref roadPosList);
                    }
                    return true;
                }
            }
            // On failure the output list is reset, so GetResults sees no positions.
            roadPosList = null;
            return false;
        }

        private static bool CalcRoadPositionNormal(DataCenter dataCenter, int stationNO, Distance addDist, ref List<RoadPosition> roadPosList)
        {
            if ((dataCenter != null) &&
                (dataCenter.Horizontal != null))
            {
                // Passing no break list makes the cumulative distance for stationNO plus addDist
                // the plain, unbroken one.
                NumberPoint np = new NumberPoint(dataCenter.Horizontal, null);
                if (np.CalcCumulativeDist(stationNO, addDist))
                {
                    // The position is kept only when SearchNearestDist returns null for this
                    // distance and the break list. Otherwise it is left to the per-break pass.
                    if (NumberPoint.SearchNearestDist(np.CumulativeDist, dataCenter.BrakeList) == null)
                    {
                        AddList(RoadCalc.CalcCoordinate(dataCenter, np.CumulativeDist, 0), ref roadPosList);
                    }
                    // True means that the distance could be computed, even when no position was
                    // added.
                    return true;
                }
            }
            return false;
        }

        private static bool CalcRoadPositionBrake(DataCenter dataCenter, int stationNO, Distance addDist, ref List<RoadPosition> roadPosList)
        {
            if ((dataCenter != null) &&
                (dataCenter.Horizontal != null) &&
                (!ReferenceEquals(dataCenter.BrakeList, null)))
            {
                List<DbBrake> brakeList = null;
                // brakeList grows by one break per iteration, so iteration k evaluates the station
                // with the first k+1 breaks applied. For example, with breaks B0 and B1, pass 0
                // uses [B0] and pass 1 uses [B0, B1].
                for (int index = 0; index < dataCenter.BrakeList.Count; index++)
                {
                    AddList(dataCenter.BrakeList.Find(index), ref brakeList);
                    NumberPoint np = new NumberPoint(dataCenter.Horizontal, brakeList);
                    if (np.CalcCumulativeDist(stationNO, addDist))
                    {
                        DbBrake dbNext = dataCenter.BrakeList.Find(index + 1);
                        // The result counts only if it lies before the next break's cumulative
                        // distance, or if there is no next break. For example, if pass 0 computes
                        // 350 and the next break is at 300, then 300 > 350 is false and the result
                        // is dropped.
                        if ((dbNext == null) ||
                            (dbNext.CumulativeDist > np.CumulativeDist))
                        {
                            if (!ReferenceEquals(roadPosList, null))
                            {
                                // Distances that compare equal under RoundCalc.Compare count as
                                // the same position, so the normal pass and several break passes
                                // cannot add the same point twice.
                                if (roadPosList.Find(po =>
                                    {
                                        return RoundCalc.Compare(po.CumulativeDist, np.CumulativeDist) == 0;
                                    })
                                    ==
                                    null)
                                {
                                    AddList(RoadCalc.CalcCoordinate(dataCenter, np.CumulativeDist, 0), ref roadPosList);
                                }
                            }
                            else
                            {
                                AddList(RoadCalc.CalcCoordinate(dataCenter, np.CumulativeDist, 0), ref roadPosList);
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when the parsed name carries a cumulative distance. A missing added
        /// distance becomes 0 rather than staying empty.
        /// </summary>
        private static bool GetData(Common.RoadPointName ptName, ref Distance addDist)
        {
            if (ptName != null)
            {
                if (ptName.CumulativeDist.HasValue)
                {
                    addDist = ptName.AddDist;
                    addDist = (!addDist.HasValue) ? 0 : addDist;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null items are skipped and the list is created on first use, so a result list stays null
        /// until something is actually added.
        /// </summary>
        private static bool AddList<T>(T item, ref List<T> list)
        {
            if (!ReferenceEquals(item, null))
            {
                if (ReferenceEquals(list, null))
                {
                    list = new List<T>();
                }
                list.Add(item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The sort is done in place by ascending cumulative distance. An empty list is returned as
        /// null, so callers only need to test for null.
        /// </summary>
        private static List<RoadPosition> GetResults(List<RoadPosition> roadPosList)
        {
            if (roadPosList.Find(0) != null)
            {
                roadPosList.Sort(CompareByCumulativeDist);
                return roadPosList;
            }
            return null;
        }

        /// <summary>
        /// Element-point lookup takes priority over station parsing. An exception from either
        /// lookup is swallowed and null is returned.
        /// </summary>
        public static NumberPoint GetNumberPointOnCenterLine(DataCenter dataCenter, string pointName)
        {
            try
            {
                if ((dataCenter != null) &&
                    (!string.IsNullOrEmpty(pointName)))
                {
                    var np = GetNumberPoint_FromDB(dataCenter, pointName);
                    if (np == null)
                    {
                        return GetNumberPoint_FromStationInput(dataCenter, pointName, Distance.DataEmpty);
                    }
                    return np;
                }
            }
            catch
            {
            }
            return null;
        }

        private static NumberPoint GetNumberPoint_FromStationInput(DataCenter dataCenter, string pointName, Distance addData)
        {
            NumberPoint np = null;
            string prefix = dataCenter.PointPrefixInfo.PrefixNO;
            Distance addDist = 0.0;
            // A name whose length does not exceed the point prefix length is rejected before any
            // parsing.
            if (pointName.Length <= prefix.Length)
            {
                return np;
            }

            Common.RoadPointName ptName = new Common.RoadPointName(dataCenter);
            if (string.IsNullOrEmpty(ptName.ToString(pointName)))
            {
                return np;
            }

            // addDist starts at 0.0, takes the parsed added distance if there is one, and then
            // adds addData only when addData has a value.
            if (ptName.AddDist.HasValue)
            {
                addDist = ptName.AddDist;
            }
            if (addData.HasValue)
            {
                addDist += addData;
            }
            np = new NumberPoint(dataCenter.Horizontal, dataCenter.BrakeList);
            if ((np.CalcCumulativeDist(ptName.StationNO, addDist)) &&
                 (!ReferenceEquals(dataCenter.BrakeList, null)))
            {
                // Each break spans from its before station (station × IntervalMain + added
                // distance) to its after station, compared with the name's own parsed cumulative
                // distance. The start is inclusive and the end exclusive, and falling inside any
                // span discards the point. For example, IntervalMain 20 with before 5/+3 and after
                // 5/+10 gives [103, 110), so a parsed 105 returns null.
                foreach (DbBrake db in dataCenter.BrakeList)
                {
                    double? v1 = (double?)(((Distance?)db.BeforStationNO) * dataCenter.Horizontal.IntervalMain + db.BeforAddDist);
                    double v2 = ptName.CumulativeDist;
                    if ((v1 <= v2) &&
                        (ptName.CumulativeDist <
                            ((Distance)db.AfterStationNO) * dataCenter.Horizontal.IntervalMain + db.AfterAddDist))
                    {
                        np = null;
                    }
                }
            }
            return np;
        }
        #endregion

        #region 施工事前図入力 中心線要素表示用

        /// <summary>
        /// Tries the full name first. If no element point has that name, a trailing signed offset
        /// is split off and the search is repeated with the shortened name and that offset.
        /// </summary>
        internal static NumberPoint GetNumberPoint_FromDB(DataCenter dc, string pointName)
        {
            var np = SearchElementPnt(dc, pointName, Distance.DataEmpty);
            if (np == null)
            {
                Distance addDist = Distance.DataEmpty;
                DivideAddDist(ref pointName, ref addDist);
                np = SearchElementPnt(dc, pointName, addDist);
            }
            return np;
        }

        /// <summary>
        /// 加算距離
        /// </summary>
        /// <param name="stationName">局名(変更あり)</param>
        /// <param name="addDist">加算距離(変更あり)</param>
        private static void DivideAddDist(ref string stationName, ref Distance addDist)
        {
            // The name is reversed so that the regex finds the last + or - of the original, and
            // the reversed prefix up to that sign becomes the offset text. For example, "BP+12.5"
            // reverses to "5.21+PB", the match at 4 gives "5.21+", which reverses to "+12.5", and
            // the station part becomes "BP".
            string stRev = StringToolDivide.StrRev(stationName);
            System.Text.RegularExpressions.Match mch = System.Text.RegularExpressions.Regex.Match(stRev, "[+-]");
            string sRev = string.Empty;
            if (mch.Success)
            {
                sRev = stRev.Substring(0, mch.Index + 1);
                sRev = StringToolDivide.StrRev(sRev);
            }

            if (sRev != string.Empty)
            {
                // If the suffix does not parse as a Distance, the exception is swallowed before
                // either assignment, so both ref values keep their inputs.
                try
                {
                    addDist = Distance.Parse(sRev);
                    stationName = stRev.Substring(mch.Index + 1, stRev.Length - sRev.Length);
                    stationName = StringToolDivide.StrRev(stationName);
                }
                catch { }
            }
        }

        /// <summary>
        /// 要素点 検索
        /// </summary>
        /// <param name="stationName">局名</param>
        /// <param name="addDist">加算距離</param>
        private static NumberPoint SearchElementPnt(DataCenter dataCenter, string stationName, Distance addDist)
        {
            NumberPoint np = null;
            var db = SearchDbByName(dataCenter, stationName);
            if ((db != null) &&
                (db.Count > 0))
            {
                // Only the first element point with the name is projected, within the horizontal's
                // cumulative range widened by 0.01 on each side. For example, a start of 100 and a
                // length of 500 search from 99.99 to 600.01.
                Distance margin = 0.01;
                Distance before = dataCenter.Horizontal.CumulativeDist - margin;
                Distance after = dataCenter.Horizontal.CumulativeDist + dataCenter.Horizontal.Length + margin;
                RoadPositionInfo rp
                    = RoadCalculator.SearchPoint
                    (
                        db[0].CoordValue,
                        before,
                        after,
                        dataCenter.CoordinateControlList.ListEM,
                        dataCenter.CoordinateControlList.ListGM,
                        dataCenter.AlignmentValid
                    );
                if (rp != null)
                {
                    Distance totalDist = rp.CumulativeDist;
                    DbBrake nextBrakeData = NumberPoint.SearchNearestOverDist(totalDist, dataCenter.BrakeList);
                    // If a later break exists and an offset was given, an offset that carries past
                    // that break goes only through CalcCumulativeDistForSP, without the
                    // SetCumulativeDist call made in the other branches. For example, projected
                    // 480, offset 30 and a break at 500 satisfy 480 < 500 < 510 and take that
                    // first branch.
                    if ((nextBrakeData != null) &&
                        (addDist != Distance.DataEmpty))
                    {
                        if ((totalDist < nextBrakeData.CumulativeDist)
                            &&
                            (nextBrakeData.CumulativeDist < totalDist + addDist))
                        {
                            np = new NumberPoint(dataCenter.Horizontal, dataCenter.BrakeList);
                            np.CalcCumulativeDistForSP(totalDist + addDist, dataCenter.Horizontal.IntervalMain);
                        }
                        else
                        {
                            totalDist += addDist;
                            np = new NumberPoint(dataCenter.Horizontal, dataCenter.BrakeList);
                            np.CalcCumulativeDistForSP(totalDist, dataCenter.Horizontal.IntervalMain);
                            np.SetCumulativeDist(totalDist);
                        }
                    }
                    else
                    {
                        // With no later break, or no offset, the offset is added only when one was
                        // given, and the total is both computed and stored.
                        if (addDist != Distance.DataEmpty)
                        {
                            totalDist += addDist;
                        }
                        np = new NumberPoint(dataCenter.Horizontal, dataCenter.BrakeList);
                        np.CalcCumulativeDistForSP(totalDist, dataCenter.Horizontal.IntervalMain);
                        np.SetCumulativeDist(totalDist);
                    }
                }
            }
            return np;
        }

        /// <summary>
        /// Matches by exact, case-sensitive equality of PointCtrl.PointName, and entries without
        /// point data never match. Returns null rather than an empty list when the element list is
        /// unavailable.
        /// </summary>
        private static List<DbElementPnt> SearchDbByName(DataCenter dataCenter, string stationName)
        {
            if ((dataCenter != null) &&
                (dataCenter.CoordinateControlList != null) &&
                (dataCenter.CoordinateControlList.ListEM != null))
            {
                return dataCenter.CoordinateControlList.ListEM
                        .FindAll(elmPnt =>
                        {
                            return ComparePointName(elmPnt, stationName);
                        });
            }
            return null;
        }

        private static bool ComparePointName(DbElementPnt elmPnt, string pointName)
        {
            return ((elmPnt != null) && 
                (elmPnt.PointCtrl != null) &&
                (elmPnt.PointCtrl.PointName == pointName));
        }

        #endregion

        /// <summary>
        /// Orders null entries first and the rest by ascending cumulative distance. GetResults uses
        /// this to sort positions.
        /// </summary>
        public static int CompareByCumulativeDist(RoadPosition lhs, RoadPosition rhs)
        {
            if (lhs == null)
            {
                if (rhs != null)
                {
                    return -1;
                }
                return 0;
            }

            if (rhs == null)
            {
                return 1;
            }

            if (lhs.CumulativeDist < rhs.CumulativeDist)
            {
                return -1;
            }

            if (lhs.CumulativeDist > rhs.CumulativeDist)
            {
                return 1;
            }
            return 0;
        }

    }
}
