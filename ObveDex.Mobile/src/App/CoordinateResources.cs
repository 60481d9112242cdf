/*
 * Maps a coordinate's N, E and Z values, and the matching axis labels, onto first, second and
 * third display positions. Instance methods take DspLabel and Order from a CoordinatePrmIO loaded
 * in the constructor and pass them to static overloads, which do the selection, so callers without
 * an instance can pass both settings themselves. Order decides whether N or E comes first, and
 * DspLabel picks the label family: XYZ, YXZ or NEH. The third position is always Z, labelled Z or
 * H. Diff labels use the d-prefixed resources, and the bool-mode public overloads add the colon
 * resource to whatever label they produce.
 */
using System.Linq;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class CoordinateResources
    {
        #region メンバ変数

        /// <summary>
        /// Created with the field; the constructor and ReadPrm refresh its contents in place rather
        /// than replacing the object.
        /// </summary>
        private ObveDex.Mobile.Common.CoordinatePrmIO m_Prm = new CoordinatePrmIO();

        #endregion

        #region 公開プロパティ

        /// <summary>
        /// 座標一時パラメータ
        /// </summary>
        public CoordinatePrmIO Prm { get { return m_Prm; } }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Reads the parameters right away, so Order and DspLabel hold loaded values before any
        /// getter on this instance runs.
        /// </summary>
        public CoordinateResources()
        {
            this.Prm.Read();
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// Re-reads Prm so that later getters reflect the current Order and DspLabel; true means a
        /// read was issued.
        /// </summary>
        public bool ReadPrm()
        {
            if (this.Prm != null)
            {
                this.Prm.Read();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses Prm.Order as it is at call time, so the result can change after ReadPrm if the
        /// stored order changed.
        /// </summary>
        public Distance GetCoordinateFirst(SurveyCoordinate input)
        {
            return GetCoordinateFirst(input, this.Prm.Order);
        }

        public Distance GetCoordinateSecond(SurveyCoordinate input)
        {
            return GetCoordinateSecond(input, this.Prm.Order);
        }

        /// <summary>
        /// The vertical value is the same for every order; a null survey coordinate gives
        /// Distance.DataEmpty instead of throwing.
        /// </summary>
        public Distance GetCoordinateThird(SurveyCoordinate input)
        {
            if (input != null)
            {
                return input.Coordinate.Z;
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// Same selection as the SurveyCoordinate overloads, but without the null wrapper.
        /// </summary>
        public Distance GetCoordinateFirst(Coordinate input)
        {
            return GetCoordinateFirst(input, this.Prm.Order);
        }

        public Distance GetCoordinateSecond(Coordinate input)
        {
            return GetCoordinateSecond(input, this.Prm.Order);
        }

        /// <summary>
        /// Returns Z as it is, because Order only swaps the horizontal components.
        /// </summary>
        public Distance GetCoordinateThird(Coordinate input)
        {
            return input.Z;
        }

        /// <summary>
        /// The instance label getters from here down only forward the loaded DspLabel and Order.
        /// GetLabelFirst() and GetLabelFirstAxis() therefore return the same string.
        /// </summary>
        public string GetLabelFirst()
        {
            return GetLabelFirst(this.Prm.DspLabel, this.Prm.Order);
        }

        /// <summary>
        /// Here mode appends the colon resource; it does not select the difference label.
        /// </summary>
        public string GetLabelFirst(bool mode)
        {
            return GetLabelFirst(mode, this.Prm.DspLabel, this.Prm.Order);
        }

        /// <summary>
        /// The caller supplies all four candidate labels, and DspLabel together with Order chooses
        /// one of them, as the static overload shows.
        /// </summary>
        public string GetLabelFirst(string labelX, string labelY, string labelN, string labelE)
        {
            return GetLabelFirst(labelX, labelY, labelN, labelE, this.Prm.DspLabel, this.Prm.Order);
        }
        public string GetLabelSecond()
        {
            return GetLabelSecond(this.Prm.DspLabel, this.Prm.Order);
        }

        public string GetLabelSecond(bool mode)
        {
            return GetLabelSecond(mode, this.Prm.DspLabel, this.Prm.Order);
        }

        public string GetLabelSecond(string labelX, string labelY, string labelN, string labelE)
        {
            return GetLabelSecond(labelX, labelY, labelN, labelE, this.Prm.DspLabel, this.Prm.Order);
        }

        /// <summary>
        /// Third labels take no order, because the vertical axis never moves.
        /// </summary>
        public string GetLabelThird()
        {
            return GetLabelThird(this.Prm.DspLabel);
        }

        public string GetLabelThird(bool mode)
        {
            return GetLabelThird(mode, this.Prm.DspLabel);
        }

        public string GetLabelFirstAxis()
        {
            return GetLabelFirstAxis(this.Prm.DspLabel, this.Prm.Order);
        }

        public string GetLabelSecondAxis()
        {
            return GetLabelSecondAxis(this.Prm.DspLabel, this.Prm.Order);
        }

        /// <summary>
        /// Diff variants return d-prefixed labels such as dN, in place of N.
        /// </summary>
        public string GetLabelFirstDiff()
        {
            return GetLabelFirstDiff(this.Prm.DspLabel, this.Prm.Order);
        }

        public string GetLabelFirstDiff(bool mode)
        {
            return GetLabelFirstDiff(mode, this.Prm.DspLabel, this.Prm.Order);
        }

        public string GetLabelSecondDiff()
        {
            return GetLabelSecondDiff(this.Prm.DspLabel, this.Prm.Order);
        }

        public string GetLabelSecondDiff(bool mode)
        {
            return GetLabelSecondDiff(mode, this.Prm.DspLabel, this.Prm.Order);
        }

        public string GetLabelThirdDiff()
        {
            return GetLabelThirdDiff(this.Prm.DspLabel);
        }

        public string GetLabelThirdDiff(bool mode)
        {
            return GetLabelThirdDiff(mode, this.Prm.DspLabel);
        }
        #endregion

        #region 静的メソッド

        /// <summary>
        /// 水平座標の第一項目を取得します
        /// </summary>
        /// <param name="input">座標</param>
        /// <param name="sortOrder">コード順</param>
        /// <returns>座標の文字列配列</returns>
        public static Distance GetCoordinateFirst(SurveyCoordinate input, CoordinatePrmIO.TypeCoordNEOrder sortOrder)
        {
            // Unwraps the survey coordinate and delegates to the Coordinate overload, so both
            // paths pick the same component.
            if (input != null)
            {
                return GetCoordinateFirst(input.Coordinate, sortOrder);
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// 水平座標の第二項目を取得します
        /// </summary>
        /// <param name="input">座標</param>
        /// <param name="sortOrder">コード順</param>
        /// <returns>座標の文字列配列</returns>
        public static Distance GetCoordinateSecond(SurveyCoordinate input, CoordinatePrmIO.TypeCoordNEOrder sortOrder)
        {
            if (input != null)
            {
                return GetCoordinateSecond(input.Coordinate, sortOrder);
            }
            return Distance.DataEmpty;
        }

        public static Distance GetCoordinateFirst(Coordinate input, CoordinatePrmIO.TypeCoordNEOrder sortOrder)
        {
            // Example: with Descending the first value is E. Any order value other than the two
            // cases falls back to N, the same as Ascending.
            switch (sortOrder)
            {
                case CoordinatePrmIO.TypeCoordNEOrder.Ascending:
                    return input.N;
                case CoordinatePrmIO.TypeCoordNEOrder.Descending:
                    return input.E;
            }
            return input.N;
        }

        public static Distance GetCoordinateSecond(Coordinate input, CoordinatePrmIO.TypeCoordNEOrder sortOrder)
        {
            // This mirrors GetCoordinateFirst, so for either known order the first and second
            // getters return different components.
            switch (sortOrder)
            {
                case CoordinatePrmIO.TypeCoordNEOrder.Ascending:
                    return input.E;
                case CoordinatePrmIO.TypeCoordNEOrder.Descending:
                    return input.N;
            }
            return input.E;
        }

        public static string GetLabelFirst(CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder sortOrder)
        {
            // Passes false to get the plain axis label, not the d-prefixed one.
            return GetLabelFirstAxisMain(false, dspLabel, sortOrder);
        }

        public static string GetLabelFirst(bool mode, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder sortOrder)
        {
            // In this overload mode means append Common_Colon. The label itself comes from the
            // non-diff path.
            string label = GetLabelFirst(dspLabel, sortOrder);

            if (mode == false)
            {
                return label;
            }
            else
            {
                return label += Properties.Resources.Common_Colon;
            }
        }

        public static string GetLabelFirst(string labelX, string labelY, string labelN, string labelE, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            // Order matters only for NEH, where Ascending gives labelN and any other order gives
            // labelE. XYZ always gives labelX and YXZ always gives labelY, whatever the order.
            // Unlike GetLabelFirstAxisMain, X and Y are not swapped on Descending here. An unknown
            // label type returns labelX.
            switch (dspLabel)
            {
                case CoordinatePrmIO.TypeLabel.XYZ:
                    return labelX;
                case CoordinatePrmIO.TypeLabel.YXZ:
                    return labelY;
                case CoordinatePrmIO.TypeLabel.NEH:
                    if (dspOrder == CoordinatePrmIO.TypeCoordNEOrder.Ascending)
                    {
                        return labelN;
                    }
                    else
                    {
                        return labelE;
                    }
            }
            return labelX;
        }

        public static string GetLabelSecond(CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            return GetLabelSecondAxisMain(false, dspLabel, dspOrder);
        }

        public static string GetLabelSecond(bool mode, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            string label = GetLabelSecond(dspLabel, dspOrder);

            if (mode == false)
            {
                return label;
            }
            else
            {
                return label += Properties.Resources.Common_Colon;
            }
        }

        public static string GetLabelSecond(string labelX, string labelY, string labelN, string labelE, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            // Mirror of the caller-label GetLabelFirst: XYZ gives labelY and YXZ gives labelX. NEH
            // gives labelE on Ascending and labelN otherwise. An unknown label type returns
            // labelY.
            switch (dspLabel)
            {
                case CoordinatePrmIO.TypeLabel.XYZ:
                    return labelY;
                case CoordinatePrmIO.TypeLabel.YXZ:
                    return labelX;
                case CoordinatePrmIO.TypeLabel.NEH:
                    if (dspOrder == CoordinatePrmIO.TypeCoordNEOrder.Ascending)
                    {
                        return labelE;
                    }
                    else
                    {
                        return labelN;
                    }
            }
            return labelY;
        }

        public static string GetLabelThird(CoordinatePrmIO.TypeLabel dspLabel)
        {
            return GetLabelThird_Main(false, dspLabel);
        }

        /// <summary>
        /// mode true selects the difference resource. XYZ and YXZ share the Z label and NEH uses H,
        /// so NEH with mode true gives dH. An unrecognized label type falls back to Z or dZ.
        /// </summary>
        private static string GetLabelThird_Main(bool mode, CoordinatePrmIO.TypeLabel dspLabel)
        {
            switch (dspLabel) 
            {
                case CoordinatePrmIO.TypeLabel.XYZ:
                case CoordinatePrmIO.TypeLabel.YXZ:
                    return mode ? Properties.Resources.CommonCoordinate_dZ : Properties.Resources.CommonCoordinate_Z;

                case CoordinatePrmIO.TypeLabel.NEH:
                    return mode ? Properties.Resources.CommonCoordinate_dH : Properties.Resources.CommonCoordinate_H;
            }

            return mode ? Properties.Resources.CommonCoordinate_dZ : Properties.Resources.CommonCoordinate_Z;
        }

        public static string GetLabelThird(bool mode, CoordinatePrmIO.TypeLabel dspLabel)
        {
            // Builds the plain third label first and then adds the colon only when mode is true.
            string label = GetLabelThird(dspLabel);

            if (mode == false)
            {
                return label;
            }
            else
            {
                return label += Properties.Resources.Common_Colon;
            }
        }

        public static string GetLabelFirstAxis(CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            return GetLabelFirstAxisMain(false, dspLabel, dspOrder);
        }

        /// <summary>
        /// mode true picks the d-prefixed resource. Ascending and any unrecognized order share one
        /// branch. Example: YXZ with Ascending gives Y, and NEH with Ascending and mode true gives
        /// dN.
        /// </summary>
        private static string GetLabelFirstAxisMain(bool mode, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            switch (dspOrder)
            {
                case CoordinatePrmIO.TypeCoordNEOrder.Ascending:
                default:
                    switch (dspLabel)
                    {
                        case CoordinatePrmIO.TypeLabel.XYZ:
                            return mode ? Properties.Resources.CommonCoordinate_dX : Properties.Resources.CommonCoordinate_X;
                        case CoordinatePrmIO.TypeLabel.YXZ:
                            return mode ? Properties.Resources.CommonCoordinate_dY : Properties.Resources.CommonCoordinate_Y;
                        case CoordinatePrmIO.TypeLabel.NEH:
                            return mode ? Properties.Resources.CommonCoordinate_dN : Properties.Resources.CommonCoordinate_N;
                     }
                    // Reached only for an unrecognized label type, which falls through to the X
                    // default at the end of the method.
                    break;
                // Descending swaps X and Y for XYZ and YXZ, and N and E for NEH. An unknown label
                // type in this branch returns Y rather than the X default.
                case CoordinatePrmIO.TypeCoordNEOrder.Descending:
                    switch (dspLabel)
                    {
                        case CoordinatePrmIO.TypeLabel.XYZ:
                            return mode ? Properties.Resources.CommonCoordinate_dY : Properties.Resources.CommonCoordinate_Y;
                        case CoordinatePrmIO.TypeLabel.YXZ:
                            return mode ? Properties.Resources.CommonCoordinate_dX : Properties.Resources.CommonCoordinate_X;
                        case CoordinatePrmIO.TypeLabel.NEH:
                            return mode ? Properties.Resources.CommonCoordinate_dE : Properties.Resources.CommonCoordinate_E;
                    }
                    return mode ? Properties.Resources.CommonCoordinate_dY : Properties.Resources.CommonCoordinate_Y;
            }
            return mode ? Properties.Resources.CommonCoordinate_dX : Properties.Resources.CommonCoordinate_X;
        }

        public static string GetLabelSecondAxis(CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            return GetLabelSecondAxisMain(false, dspLabel, dspOrder);
        }

        /// <summary>
        /// The opposite of GetLabelFirstAxisMain for every known label and order. Example: NEH with
        /// Descending gives N here, while the first axis gives E, so the two horizontal labels
        /// never match.
        /// </summary>
        private static string GetLabelSecondAxisMain(bool mode, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            switch (dspOrder)
            {
                case CoordinatePrmIO.TypeCoordNEOrder.Ascending:
                default:
                    switch (dspLabel)
                    {
                        case CoordinatePrmIO.TypeLabel.XYZ:
                            return mode ? Properties.Resources.CommonCoordinate_dY : Properties.Resources.CommonCoordinate_Y;
                        case CoordinatePrmIO.TypeLabel.YXZ:
                            return mode ? Properties.Resources.CommonCoordinate_dX : Properties.Resources.CommonCoordinate_X;
                        case CoordinatePrmIO.TypeLabel.NEH:
                            return mode ? Properties.Resources.CommonCoordinate_dE : Properties.Resources.CommonCoordinate_E;
                    }
                    // An unrecognized label type in the Ascending or default branch returns Y,
                    // unlike the first axis, which returns X in that case.
                    return mode ? Properties.Resources.CommonCoordinate_dY : Properties.Resources.CommonCoordinate_Y;
                case CoordinatePrmIO.TypeCoordNEOrder.Descending:
                    switch (dspLabel)
                    {
                        case CoordinatePrmIO.TypeLabel.XYZ:
                            return mode ? Properties.Resources.CommonCoordinate_dX : Properties.Resources.CommonCoordinate_X;
                        case CoordinatePrmIO.TypeLabel.YXZ:
                            return mode ? Properties.Resources.CommonCoordinate_dY : Properties.Resources.CommonCoordinate_Y;
                        case CoordinatePrmIO.TypeLabel.NEH:
                            return mode ? Properties.Resources.CommonCoordinate_dN : Properties.Resources.CommonCoordinate_N;
                    }
                    // An unrecognized label type with Descending leaves the switch and returns X
                    // or dX.
                    break;
            }
            return mode ? Properties.Resources.CommonCoordinate_dX : Properties.Resources.CommonCoordinate_X;
        }

        public static string GetLabelFirstDiff(CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            // Passes true so the label comes back d-prefixed, such as dX for XYZ with Ascending.
            return GetLabelFirstAxisMain(true, dspLabel, dspOrder);
        }

        public static string GetLabelFirstDiff(bool mode, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            // Example: XYZ with Ascending and mode true gives dX followed by Common_Colon.
            string label = GetLabelFirstDiff(dspLabel, dspOrder);

            if (mode == false)
            {
                return label;
            }
            else
            {
                return label += Properties.Resources.Common_Colon;
            }
        }

        public static string GetLabelSecondDiff(CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            // Second-axis counterpart of GetLabelFirstDiff; NEH with Ascending gives dE.
            return GetLabelSecondAxisMain(true, dspLabel, dspOrder);
        }

        public static string GetLabelSecondDiff(bool mode, CoordinatePrmIO.TypeLabel dspLabel, CoordinatePrmIO.TypeCoordNEOrder dspOrder)
        {
            // mode only controls the trailing colon; the difference prefix is always applied.
            string label = GetLabelSecondDiff(dspLabel, dspOrder);
            if (mode == false)
            {
                return label;
            }
            else
            {
                return label += Properties.Resources.Common_Colon;
            }
        }

        public static string GetLabelThirdDiff(CoordinatePrmIO.TypeLabel dspLabel)
        {
            // Gives dZ for XYZ or YXZ and dH for NEH.
            return GetLabelThird_Main(true, dspLabel);
        }

        public static string GetLabelThirdDiff(bool mode, CoordinatePrmIO.TypeLabel dspLabel)
        {
            // Adds the colon to the difference label only when mode is true.
            string label = GetLabelThirdDiff(dspLabel);

            if (mode == false)
            {
                return label;
            }
            else
            {
                return label += Properties.Resources.Common_Colon;
            }
        }

        #endregion
    }
}
