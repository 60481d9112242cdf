/*
 * Converts between plane coordinates and positions on a road alignment, using the alignment,
 * profile and control lists held in a DataCenter. The as-built path takes a measured coordinate,
 * widens the requested chainage range by a small margin from SetPrm, and searches for the matching
 * alignment point. It then may replace the centre elevation and wraps the result in a
 * RoadPosition. The coordinate path starts from a cumulative distance, or from a station number
 * plus an extra distance, and computes the point at a given offset. The public entry points return
 * null instead of throwing when data is missing or a calculation fails.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 位置情報管理クラス
    /// </summary>
    public static class RoadCalc
    {
        /// <summary>
        /// 座標⇒測量座標変換
        /// ※Zが入力されていれば、変換平面ポイントZに採用する
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="coord"></param>
        /// <param name="startCumulative"></param>
        /// <param name="endCumulative"></param>
        /// <returns></returns>
        public static RoadPosition CalcAsBuilt(DataCenter dc, Coordinate coord, Distance startCumulative, Distance endCumulative)
        {
            // Any exception from parameter setup or the search is caught and reported as null, the
            // same result as missing data.
            try
            {
                Distance offset = Distance.DataEmpty;

                if (dc == null || dc.Horizontal == null) return null;
                // SetPrm fills in empty range ends and computes the search margin; a false return
                // means the alignment itself lacks a start distance or a length.
                if (!RoadCalc.SetPrm(dc.Horizontal.CumulativeDist,
                                            dc.Horizontal.Length,
                                            ref startCumulative,
                                            ref endCumulative,
                                            ref offset)) return null;

                return RoadCalc.CalcAsBuiltMain(dc, coord, startCumulative, endCumulative, offset);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Requires the alignment's start cumulative distance and its length. An empty start
        /// becomes the alignment start, and an empty end becomes start plus length. The margin is
        /// 1% of the length, clamped to 0.01..1: length 250 gives 2.5, which is cut to 1; length 50
        /// gives 0.5; length 0.5 gives 0.005, which is raised to 0.01.
        /// </summary>
        private static bool SetPrm(Distance cumulativeDist,
                                   Distance length,
                                   ref Distance startCumulative,
                                   ref Distance endCumulative,
                                   ref Distance offset)
        {
            if (!cumulativeDist.HasValue || !length.HasValue)
            {
                return false;
            }

            if (!startCumulative.HasValue) startCumulative = cumulativeDist;
            if (!endCumulative.HasValue) endCumulative = cumulativeDist + length;

            offset = length * (Distance)0.01;
            if ((double)offset > 1)
            {
                offset = (Distance)1;
            }
            if ((double)offset < 0.01)
            {
                offset = (Distance)0.01;
            }

            return true;
        }

        private static RoadPosition CalcAsBuiltMain(DataCenter dc, Coordinate coord, Distance startCumulative, Distance endCumulative, Distance offset)
        {
            RoadPosition currentRoadPos = null;

            // The search range is widened by the margin at both ends, so a point slightly before
            // the start or after the end can still be matched.
            var roadPositionInfo = RoadCalculator.SearchPoint(coord,
                                            startCumulative - offset,
                                            endCumulative + offset,
                                            dc.CoordinateControlList.ListEM,
                                            dc.CoordinateControlList.ListGM,
                                            dc.AlignmentValid);
            if (roadPositionInfo != null)
            {
                // The centre elevation is only replaced when the measured coordinate carries a Z;
                // otherwise the centre keeps what SearchPoint returned.
                if (coord.Z.HasValue)
                {
                    Distance z = Distance.DataEmpty;
                    // With a vertical alignment (nonzero VerticalID), the centre elevation comes
                    // from the profile at the found chainage; without one, the measured Z is used
                    // as it is.
                    if (dc.Vertical != null && dc.Vertical.VerticalID != 0)
                    {
                        z = RoadCalculator.CalcElevation(roadPositionInfo.CumulativeDist, dc.PVIPntList, false);
                    }
                    else
                    {
                        z = coord.Z;
                    }
                    roadPositionInfo.CenterCoord = new Coordinate((double)roadPositionInfo.CenterCoord.N, (double)roadPositionInfo.CenterCoord.E, (double)z);
                }
                currentRoadPos = new RoadPosition(roadPositionInfo, dc);
            }

            return currentRoadPos;
        }

        /// <summary>
        /// Uses the data center's start and end cumulative distances as the range, so SetPrm never
        /// has to fill them in. Returns null when there is no horizontal alignment (HorizontalID 0
        /// counts as none) or when either end is empty.
        /// </summary>
        public static RoadPosition CalcAsBuilt(DataCenter dc, Coordinate coord)
        {
            if (dc == null || dc.Horizontal == null || dc.Horizontal.HorizontalID == 0) return null;
            DBManager.DbHorizontal horizontal = dc.Horizontal;
            Distance startCumulative = dc.CumulativeBP;
            Distance endCumulative = dc.CumulativeEP;
            if (!startCumulative.HasValue || !endCumulative.HasValue) return null;
            return RoadCalc.CalcAsBuilt(dc, coord, startCumulative, endCumulative);
        }

        public static RoadPosition CalcCoordinate(DataCenter dc, Distance cumulativeDist, Distance offset)
        {
            // Exceptions are caught and turned into null, so callers must treat null as "no
            // position".
            try
            {
                RoadPosition currentRoadPos = null;

                if (dc == null || dc.Horizontal == null || dc.Horizontal.HorizontalID == 0) return currentRoadPos;

                // Profile points are only passed when a vertical alignment exists; otherwise null
                // is passed in their place.
                List<ObveDex.Mobile.DBManager.DbPVIPnt> pviPntList = null;

                if (dc.Vertical != null && dc.Vertical.VerticalID != 0)
                {
                    pviPntList = dc.PVIPntList;
                }

                var roadPosInfo = RoadCalculator.CalcCoordinate(cumulativeDist,
                                                                offset,
                                                                dc.CoordinateControlList.ListEM,
                                                                dc.CoordinateControlList.ListGM,
                                                                pviPntList,
                                                                dc.AlignmentValid,
                                                                false);
                if (roadPosInfo != null)
                {
                    currentRoadPos = new RoadPosition(roadPosInfo, dc);
                }

                return currentRoadPos;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Station-number variant: NumberPoint turns the station number and the additional distance
        /// into a cumulative distance, using the alignment and its BrakeList. If that conversion
        /// fails, null is returned without any road calculation.
        /// </summary>
        public static RoadPosition CalcCoordinate(DataCenter dc, int no, Distance addDist, Distance offset)
        {
            try
            {
                RoadPosition currentRoadPos = null;

                if (dc == null || dc.Horizontal == null || dc.Horizontal.HorizontalID == 0) return currentRoadPos;

                List<ObveDex.Mobile.DBManager.DbPVIPnt> pviPntList = null;

                if (dc.Vertical != null && dc.Vertical.VerticalID != 0)
                {
                    pviPntList = dc.PVIPntList;
                }

                NumberPoint calcNoPoint = new NumberPoint(dc.Horizontal, dc.BrakeList);
                if (calcNoPoint.CalcCumulativeDist(no, addDist))
                {
                    //ロード位置計算
                    var roadPosInfo = RoadCalculator.CalcCoordinate(calcNoPoint.CumulativeDist,
                                                                    offset,
                                                                    dc.CoordinateControlList.ListEM,
                                                                    dc.CoordinateControlList.ListGM,
                                                                    pviPntList,
                                                                    dc.AlignmentValid,
                                                                    false);
                    if (roadPosInfo != null)
                    {
                        currentRoadPos = new RoadPosition(roadPosInfo, dc);
                    }
                }

                return currentRoadPos;
            }
            catch
            {
                return null;
            }
        }


    }

}
