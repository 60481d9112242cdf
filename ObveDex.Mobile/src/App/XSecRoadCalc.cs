/*
 * Static helpers for road cross-section geometry that keep no state of their own.
 * FindSurveyCoordinate looks up a coordinate by ID in the data center's cached cross-section road
 * list. Calc projects a coordinate onto a section built only from a centre coordinate and a
 * tangent angle. CalcPoleCoord moves a surveyed point sideways by a pole's width and raises it by
 * the pole's height.
 */
using System;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断図道路計算クラス
    /// </summary>
    public class XSecRoadCalc
    {
        #region public
        /// <summary>
        /// 座標を探す
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="coordID">座標ID</param>
        /// <returns>一致する座標</returns>
        public static SurveyCoordinate FindSurveyCoordinate(DataCenter dataCenter, int coordID)
        {
            // ID 0 is treated as no coordinate, and null is returned without searching.
            if (dataCenter != null && coordID != 0)
            {
                // The search runs over the in-memory list and takes the first matching ID.
                DBManager.DbCoordinate data = dataCenter.CoordinateControlList.ListXSecRoad.Find((DBManager.DbCoordinate input) =>
                {
                    return input.CoordID == coordID;
                });
                if (data != null)
                {
                    return CoordinateControl.ConvertToSurveyCoordinate(data);
                }
            }
            return null;
        }
        #region Calc
        /// <summary>
        /// X断面計算
        /// </summary>
        /// <param name="coord">計算対象の座標</param>
        /// <param name="centerCoord">計算対象のX断面の中心座標</param>
        /// <param name="tanLineAngle">計算対象のX断面の中心座標での接線方向</param>
        /// <param name="calcResult">X断面計算結果</param>
        public static void Calc(Common.Coordinate coord, Common.Coordinate centerCoord, Common.Angle tanLineAngle, out FromXSectionResult calcResult)
        {
            // Only the tangent and the centre are set; the other XSection fields keep their
            // defaults.
            XSection xSection = new XSection();
            xSection.TangentLineAngle = tanLineAngle;
            xSection.CenterCoordinate = centerCoord;
            calcResult = FromXSection.Calculate(xSection, coord);
        }
        #endregion Calc
        /// <summary>
        /// 電柱座標計算
        /// </summary>
        /// <param name="coordSurvey">計算対象X断面入力データ</param>
        /// <param name="tanLineAngle">計算対象X断面の中心座標での接線方向</param>
        /// <param name="poleWidth">計算対象の電柱の幅</param>
        /// <param name="poleHeight">計算対象の電柱の高さ</param>
        /// <returns>電柱の座標</returns>
        public static Common.Coordinate CalcPoleCoord(Common.Coordinate coordSurvey, Common.Angle tanLineAngle, Common.Distance poleWidth, Common.Distance poleHeight)
        {
            AngleDist angleDist = new AngleDist();
            Common.Coordinate coord = new Common.Coordinate();
            // The offset direction is the tangent plus π/2, normalised by TurnHAngle; for example,
            // a tangent of 0 gives π/2.
            angleDist.HaVal = BasicCalc2D.TurnHAngle(tanLineAngle + (Common.Angle)(Math.PI / 2));
            angleDist.HdVal = poleWidth;
            // The vertical distance is zero so the offset stays horizontal; the pole height is
            // added separately below.
            angleDist.VdVal = (Common.Distance)0d;
            // A return code of 0 is taken as success. Any other code gives a coordinate whose
            // three values are all DataEmpty.
            if (BasicCalc2D.GetCoordFromAngDist(coordSurvey, angleDist, out coord) == 0)
            {
                // The height is added to the offset point's Z; for example, Z 10.0 with a pole
                // height of 8.5 gives 18.5.
                return new Common.Coordinate(coord.N, coord.E, coord.Z + poleHeight);
            }
            return new Common.Coordinate(Common.Distance.DataEmpty, Common.Distance.DataEmpty, Common.Distance.DataEmpty);
        }
        #endregion public
    }
}
