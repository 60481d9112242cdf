/*
 * Wraps a RoadPositionInfo from the calculation package and exposes its chainage, offset, centre
 * and offset coordinates and tangent angle. It adds two display strings: a station name, and the
 * same name with a left or right offset suffix. When an object is built from a calculation result,
 * SetName creates these names from the DataCenter's alignment, BrakeList, prefix and display
 * style. Later edits through ReplaceCenter or the offset setters change the wrapped info but do
 * not rebuild the names. Static helpers compute an elevation from a cross slope and build offset
 * point names without an instance.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using CalcRP = ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線位置情報
    /// </summary>
    public class RoadPosition
    {
        /// <summary>
        /// 路線位置情報（計算パッケージ）
        /// </summary>
        private CalcRP.RoadPositionInfo m_RoadPosInfo;
        /// <summary>
        /// 名称
        /// </summary>
        private string m_name = string.Empty;
        /// <summary>
        /// オフセット名称
        /// </summary>
        private string m_offsetName;

        /// <summary>
        /// Empty position: Name is empty and OffsetPtName stays null until SetName runs.
        /// </summary>
        public RoadPosition()
        {
            m_RoadPosInfo = new CalcRP.RoadPositionInfo();
        }

        /// <summary>
        /// Builds the info from raw values without a DataCenter, so no names are set.
        /// </summary>
        internal RoadPosition(Distance cumulativeDist, Distance offsetDist, Coordinate centerCoord, Coordinate offsetCoord, Angle directionAngle)
        {
            m_RoadPosInfo = new CalcRP.RoadPositionInfo(cumulativeDist, offsetDist, centerCoord, offsetCoord, directionAngle);
        }

        internal RoadPosition(CalcRP.RoadPositionInfo roadPos, DataCenter dc)
        {
            // A null calculation result becomes an empty info object, so the property getters
            // always have an object to read. SetName still runs and dereferences dc, so dc must
            // not be null.
            m_RoadPosInfo = (roadPos != null) ? roadPos : new CalcRP.RoadPositionInfo();
            SetName(dc);
        }

        /// <summary>
        /// 累計距離
        /// </summary>
        public Distance CumulativeDist
        {
            get { return m_RoadPosInfo.CumulativeDist; }
            internal set { m_RoadPosInfo.CumulativeDist = value; }
        }
        /// <summary>
        /// 水平オフセット距離
        /// </summary>
        public Distance OffsetDist
        {
            get { return m_RoadPosInfo.OffsetDist; }
            internal set { m_RoadPosInfo.OffsetDist = value; }
        }
        /// <summary>
        /// 中心座標（正値）
        /// </summary>
        public Coordinate CenterCoord
        {
            get { return m_RoadPosInfo.CenterCoord; }
            internal set { m_RoadPosInfo.CenterCoord = value; }
        }
        /// <summary>
        /// オフセット座標（正値）
        /// </summary>
        public Coordinate OffsetCoord
        {
            get { return m_RoadPosInfo.OffsetCoord; }
            internal set { m_RoadPosInfo.OffsetCoord = value; }
        }
        /// <summary>
        /// 中心接線方向角
        /// </summary>
        public Angle TangentLineAngle
        {
            get { return m_RoadPosInfo.TangentLineAngle; }
            internal set { m_RoadPosInfo.TangentLineAngle = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_name; }
            internal set { m_name = value; }
        }
        /// <summary>
        /// オフセット名称（"測点№"＋"右"or"左"＋"オフセット座標値"）
        /// </summary>
        public string OffsetPtName
        {
            get { return m_offsetName; }
            internal set { m_offsetName = value; }
        }
        /// <summary>
        /// 中心座標を置き換える
        /// </summary>
        /// <param name="coord"></param>
        public void ReplaceCenter(Coordinate coord, Distance offset)
        {
            // Replaces only the centre and the offset distance; the offset coordinate and both
            // names keep their earlier values.
            m_RoadPosInfo.CenterCoord = coord;
            m_RoadPosInfo.OffsetDist = offset;
        }

        /// <summary>
        /// オフセットＺ座標をセットする
        /// </summary>
        /// <param name="slopeRate">縦断勾配（％単独）</param>
        public void SetOffsetCoordinateZ(double slopeRate)
        {
            Distance zValue;
            Distance offsetZ = Distance.DataEmpty;
            // The offset point's height is the centre height plus the rise over the absolute
            // offset, so only the sign of slopeRate decides up or down. Example: offset -3.5 with
            // slope 2 gives 3.5 * 2 / 100 = +0.07. With no centre Z, the offset Z becomes empty,
            // while N and E are kept.
            if (m_RoadPosInfo.CenterCoord.Z.HasValue)
            {
                zValue = (Distance)(Math.Abs((double)m_RoadPosInfo.OffsetDist) * slopeRate / 100.0);
                offsetZ = m_RoadPosInfo.CenterCoord.Z + zValue;
            }
            m_RoadPosInfo.OffsetCoord = new Coordinate((double)m_RoadPosInfo.OffsetCoord.N, (double)m_RoadPosInfo.OffsetCoord.E, (double)offsetZ);
        }

        /// <summary>
        /// オフセット座標をセットする
        /// </summary>
        /// <param name="coord">オフセット座標</param>
        public void SetOffsetCoordinate(Coordinate coord)
        {
            m_RoadPosInfo.OffsetCoord = coord;
        }

        /// <summary>
        /// ビュー表示用情報を返す
        /// </summary>
        /// <returns></returns>
        public CalcRP.RoadPositionInfo GetRoadPositionInfo()
        {
            return m_RoadPosInfo;
        }

        /// <summary>
        /// Unlike SetOffsetCoordinateZ, the width keeps its sign: centreZ 12, width -4 and slope 2
        /// give 12 + (-4 * 2 / 100) = 11.92. If either the centre height or the width is empty, the
        /// centre height is returned unchanged.
        /// </summary>
        public static Distance CalcZ(Distance centerZ, Distance width, double slopeRate)
        {
            // 縦横断勾配による端末高さの計算
            if (centerZ.HasValue && width.HasValue)
            {
                return centerZ + width * (Distance)slopeRate / (Distance)100;
            }
            return centerZ;
        }

        /// <summary>
        /// The station name alone becomes Name. A positive offset adds the right-side label, a
        /// negative one adds the left-side label with the absolute value, and zero adds nothing to
        /// OffsetPtName.
        /// </summary>
        internal void SetName(DataCenter dc)
        {
            m_name = GetRoadPositionToString(CumulativeDist, dc.Horizontal,dc.BrakeList,dc.PointPrefixInfo.PrefixNO,dc.PointDspStyle);
            string offset = string.Empty;
            if ((double)OffsetDist > 0)
            {
                offset = ObveDex.Mobile.App.Properties.Resources.ListView_Right + AppResources.ToString(OffsetDist);
            }
            else if ((double)OffsetDist < 0)
            {
                offset = ObveDex.Mobile.App.Properties.Resources.ListView_Left + AppResources.ToString(OffsetDist * (Distance)(-1));
            };
            OffsetPtName = m_name + offset;
        }

        /// <summary>
        /// Returns an empty string when there is no alignment, the distance is empty, or
        /// NumberPoint cannot find a station for it.
        /// </summary>
        private static string GetRoadPositionToString(Distance cumulativeDist, 
                                                      ObveDex.Mobile.DBManager.DbHorizontal horizontal,
                                                      List<ObveDex.Mobile.DBManager.DbBrake> brakeList,
                                                      string prifix,
                                                      PointDspStyle pointDspStyle)
        {
            if (horizontal != null && cumulativeDist.HasValue)
            {
                //測点計算
                CalcRP.NumberPoint NumberCalcClass = new CalcRP.NumberPoint(horizontal, brakeList);
                if (NumberCalcClass.CalcStationNo(cumulativeDist))
                {
                    return ObveDex.Mobile.Common.RoadPointName.ToString(NumberCalcClass.StationNO,
                                                                             NumberCalcClass.AddDist,
                                                                             horizontal.IntervalMain,
                                                                             prifix,
                                                                             pointDspStyle);
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// オフセット点名を返す
        /// </summary>
        /// <returns></returns>
        public static string GetOffsetPointName(DataCenter dc,
                                                Distance cumulativeDist,
                                                Distance offsetDist,
                                                bool addUnit)
        {
            // A null data center or an empty cumulative distance gives an empty string.
            if (dc != null && cumulativeDist != Distance.DataEmpty)
            {
                string roadPos = GetRoadPositionToString(cumulativeDist, dc.Horizontal, dc.BrakeList, dc.PointPrefixInfo.PrefixNO, dc.PointDspStyle);
                string offset = string.Empty;
                // An empty or zero offset adds no suffix. Otherwise a positive offset gets the
                // right-side label and a negative one the left-side label, followed by the
                // absolute value formatted with addUnit passed through.
                if (offsetDist != Distance.DataEmpty && offsetDist != (Distance)0)
                {
                    var isMinus = (double)offsetDist > 0;
                    offsetDist = (Distance)Math.Abs((double)offsetDist);
                    offset = isMinus ? Properties.Resources.ListView_Right : Properties.Resources.ListView_Left;
                    offset += AppResources.ToString(offsetDist, addUnit);
                }

                return roadPos + offset;
            }
            return string.Empty;
        }

    }

}
