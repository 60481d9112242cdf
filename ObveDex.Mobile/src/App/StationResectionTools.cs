/*
 * Static helpers that check, collect and solve resection observations, each a known coordinate
 * paired with raw total-station data. CheckInputData screens a candidate point and AddData appends
 * it to the list. CalcResection then passes the checked entries to StationPosition.CalcResection
 * and stores the station coordinate, result and per-point residuals on
 * StationResectionPointLogicData. Only entries with Checked set count. The count, the solver
 * input, the residual write-back, the slope-distance lookup and the angle list all walk the list
 * in the same order, so the n-th checked entry always lines up with the n-th computed value.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class StationResectionTools
    {
        /// <summary>
        /// The checks run in order: selection limit, then coordinate validity and control/benchmark
        /// use, then a 2D duplicate check. The first one that fails has already shown its own
        /// warning, and the method returns false.
        /// </summary>
        public static async Task<bool> CheckInputData(StationResectionPointLogicData data, SurveyCoordinate coord, ResectionType type, List<ResectionArray> list)
        {
            if (!CheckMaxSelect(type, list)) return false;

            if (!await CheckViewData(data, coord, Resources.StationMessage_SelectKnownCoord)) return false;

            if (!CheckSameCoord(coord, list)) return false;

            return true;
        }

        /// <summary>
        /// A true result copies the tool's IsUseControlAndBMPoint onto data, so the choice made
        /// during the check is kept for the caller.
        /// </summary>
        private static async Task<bool> CheckViewData(StationResectionPointLogicData data, SurveyCoordinate coord, string message)
        {
            if (StationCoordCheckTool.CheckCoordinate(coord, message))
            {
                StationCoordCheckTool tool = new StationCoordCheckTool(false);
                if (await CheckCoordResectionPoint(data.DataCenter, coord, data.Dimention, tool))
                {
                    data.IsUseControlAndBMPoint = tool.IsUseControlAndBMPoint;
                    return true;
                }
            }
            return false;
        }
        private static async Task<bool> CheckCoordResectionPoint(DataCenter dataCenter, SurveyCoordinate coord, Dimention dimention, StationCoordCheckTool tool)
        {
            if (dimention == Dimention.Dimention_3D)
            {
                // In 3D mode, a point with no height only gets a warning. It is accepted as is,
                // and the control/benchmark check is skipped.
                if (coord.Coordinate.Z == Distance.DataEmpty)
                {
                    MesBox.ShowWarning(Resources.StationMessage_NotHgtData_Go);

                    return true;
                }
                return await tool.CheckCoordinate_ControlOrBMPoint(dataCenter, coord);
            }
            else
            {
                return await tool.CheckCoordinate_ControlOrBMPoint(dataCenter, coord);
            }
        }

        /// <summary>
        /// Compares only N/E through RoundCalc.Equals2D, and includes unchecked entries. A point at
        /// the same plan position but a different height counts as a duplicate.
        /// </summary>
        private static bool CheckSameCoord(SurveyCoordinate coord, List<ResectionArray> list)
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    ResectionArray data = list[i];
                    if (RoundCalc.Equals2D(coord.Coordinate, data.Coord.Coordinate))
                    {
                        MesBox.ShowWarning(Resources.CommonMessage_AlreadySamePoint);
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Any ResectionType other than Resection or X leaves maxCount at 0. The count is then
        /// always at least 0, so every selection is refused.
        /// </summary>
        private static bool CheckMaxSelect(ResectionType type, List<ResectionArray> list)
        {
            int maxCount = 0;
            switch (type)
            {
                case ResectionType.Resection:
                    maxCount = StationProc.ResectionMax;
                    break;

                case ResectionType.X:
                    maxCount = 3;
                    break;
            }

            // Only checked entries count toward the limit. With type X and three checked entries,
            // 3 >= 3 refuses a fourth.
            if (GetResectionCount(list) >= maxCount)
            {
                MesBox.ShowWarning(Resources.StationMessage_NoMoreSelectCoord);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The list is passed by ref so a null list can be replaced with a new one that the caller
        /// gets back. The new entry starts checked, and the raw data is filled through
        /// TSRawData.Copy.
        /// </summary>
        internal static bool AddData(TSRawData tsRawData, SurveyCoordinate coordResection, ref List<ResectionArray> list)
        {
            if ((tsRawData != null) && (coordResection != null))
            {
                ResectionArray data = new ResectionArray();
                data.Coord.CoordID = coordResection.CoordID;
                data.Coord.PointName = coordResection.PointName;
                data.Coord.Coordinate = coordResection.Coordinate;
                data.Checked = true;
                data.TSRawData.Copy(tsRawData);

                if (list == null) list = new List<ResectionArray>();
                list.Add(data);

                return true;
            }
            return false;
        }

        /// <summary>
        /// mode decides whether solver BaseException messages are shown to the user. On failure the
        /// result and the station coordinate are reset to empty values, so no solution from an
        /// earlier run remains. OverRange is written in both cases.
        /// </summary>
        internal static bool CalcResection(StationResectionPointLogicData data, bool mode)
        {
            if (data != null)
            {
                ResectionResult resectionResult = null;
                SurveyCoordinate coordInst = new SurveyCoordinate();
                bool overRange = false;
                // Instrument height 0 is passed to the solver, and HeightInstrument is set to 0 in
                // both branches.
                bool result = CalcModule(mode, data.ResectionArray, 0, data.Prm.HAMin, data.Prm.HAMax, data.Dimention, ref resectionResult, ref coordInst, ref overRange);
                if (result)
                {
                    data.ResectionResult = resectionResult;
                    data.CoordInst = coordInst;
                    data.HeightInstrument = 0;
                }
                else
                {
                    data.ResectionResult = new ResectionResult();
                    data.CoordInst = new SurveyCoordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
                    data.HeightInstrument = 0;
                }
                data.DataCenter.CurrentStation.OverRange = overRange;
                return result;
            }
            return false;
        }

        /// <summary>
        /// overRange is true when no pair of checked horizontal angles is separated by an amount
        /// within [haMin, haMax]. This flag does not stop the calculation, which still runs. If the
        /// solver returns null, coord is emptied and the method returns false.
        /// </summary>
        internal static bool CalcModule(bool mode, List<ResectionArray> list, Distance heightInstrument, Angle haMin, Angle haMax, Dimention dimention, ref ResectionResult data, ref SurveyCoordinate coord, ref bool overRange)
        {
            if ((list != null) && IsCalcMain(list))
            {
                bool checkOk = CheckDeltaAngle(list, JobType.TSForm2006, haMin, haMax);
                overRange = !checkOk;
                data = CalcMain(mode, list, heightInstrument, dimention);
                if (data != null)
                {
                    coord = new SurveyCoordinate(data.tsPos);
                    return true;
                }
                else
                {
                    coord.Empty();
                }
            }
            return false;
        }

        /// <summary>
        /// A count equal to ResectionMin qualifies only when the first two checked entries both
        /// have a slope distance. Otherwise a count must be at least 3 and no more than
        /// ResectionMax. For example, a count equal to ResectionMin with a missing distance falls
        /// through to the 3 &lt;= checkCount test.
        /// </summary>
        public static bool IsCalcMain(List<ResectionArray> list)
        {
            if (list != null)
            {
                int checkCount = GetResectionCount(list);
                if (checkCount < StationProc.ResectionMin)
                {
                    return false;
                }
                else if ((checkCount == StationProc.ResectionMin) &&
                        (GetResectionSD(list, 0) != Distance.DataEmpty) && (GetResectionSD(list, 1) != Distance.DataEmpty))
                {
                    return true;
                }
                else if (StationProc.ResectionMax < checkCount)
                {
                    return false;
                }
                else if (3 <= checkCount)
                {
                    return true;
                }
            }
            return false;
        }
        private static bool CheckDeltaAngle(List<ResectionArray> list, JobType jobType, Angle haMin, Angle haMax)
        {
            Angle[] angs = new Angle[0];
            // GetHorizontalList fails when fewer than two entries are checked. In that case the
            // angle check fails too. Only TSForm2006 applies the range test, and the only caller
            // passes that type.
            if (GetHorizontalList(list, out angs))
            {
                if (jobType == JobType.TSForm2006)
                {
                    return CheckDeltaAngle(angs, haMin, haMax);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Examines every unordered pair (i, k) with i &lt; k, since input[i] is compared with
        /// input[j + 1] for j &gt;= i. It returns true at the first pair whose separation falls
        /// within the inclusive range.
        /// </summary>
        private static bool CheckDeltaAngle(Angle[] input, Angle haMin, Angle haMax)
        {
            int count = input.Length;
            Angle delataAngle;
            for (int i = 0; i < count - 1; i++)
            {
                for (int j = i; j < count - 1; j++)
                {
                    delataAngle = CalcDeltaAngle(input[i], input[j + 1]);
                    if (haMin <= delataAngle && delataAngle <= haMax)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Gives the smaller angle between two directions. If Normalization yields 300°, that
        /// exceeds π, so the result becomes 360° − 300° = 60°.
        /// </summary>
        private static Angle CalcDeltaAngle(Angle ang1, Angle ang2)
        {
            if (ang1 == Angle.DataEmpty || ang2 == Angle.DataEmpty)
            {
                return Angle.DataEmpty;
            }
            else
            {
                Angle ang = ang2 - ang1;

                ang = ang.Normalization();

                if (Math.PI < ang)
                {
                    ang = Math.PI * 2 - ang;
                }

                return ang;
            }
        }

        /// <summary>
        /// ComvertToPointInfo returns null when nothing is checked, and the method then returns
        /// null without calling the solver. Residuals are copied back into the list only after the
        /// solver returns.
        /// </summary>
        public static ResectionResult CalcMain(bool mode, List<ResectionArray> list, Distance heightInstrument, Dimention dimention)
        {
            try
            {
                PointInfo[] ptInfo = ComvertToPointInfo(list, dimention);

                if (ptInfo != null)
                {
                    ResectionResult data = StationPosition.CalcResection(ptInfo, (double)heightInstrument);
                    SetResectionRegidual(ptInfo, ref list);

                    return data;
                }
            }
            catch (BaseException err)
            {
                if (mode)
                {
                    MesBox.ShowWarning(err.Message);
                }
            }
            catch (Exception err)
            {
                MesBox.ShowUnexpected(err);
            }

            return null;
        }

        /// <summary>
        /// The array is sized to the checked count and filled in list order. In 2D mode the height
        /// is replaced by 0 so the solver sees plane coordinates only.
        /// </summary>
        private static PointInfo[] ComvertToPointInfo(List<ResectionArray> list, Dimention dimention)
        {
            if (list != null)
            {
                int count = GetResectionCount(list);
                if (0 < count)
                {
                    PointInfo[] ptInfo = new PointInfo[count];

                    int i = 0;
                    foreach (ResectionArray data in list)
                    {
                        if ((data.Checked) && (0 <= i) && (i < count))
                        {
                            ptInfo[i] = new PointInfo();
                            ptInfo[i].coordinate = (dimention == Dimention.Dimention_3D) ? data.Coord.Coordinate : new Coordinate(data.Coord.Coordinate.N, data.Coord.Coordinate.E, 0);
                            ptInfo[i].rawDataInfo.ha = data.TSRawData.HorizontalAngle;
                            ptInfo[i].rawDataInfo.sd = data.TSRawData.SlopeDistance;
                            ptInfo[i].rawDataInfo.va = data.TSRawData.VerticalAngle;
                            ptInfo[i].rawDataInfo.th = data.TSRawData.TargetHeight;
                            ptInfo[i].resectionRegidual = null;
                            i++;
                        }
                    }

                    return ptInfo;
                }
            }

            return null;
        }
        /// <summary>
        /// Because checked entries are walked in the same order used to build ptInfo, the i-th
        /// checked entry receives ptInfo[i]'s residual. Unchecked entries have their gaps reset to
        /// DataEmpty. The method returns false if there are more checked entries than array slots.
        /// </summary>
        private static bool SetResectionRegidual(PointInfo[] ptInfo, ref List<ResectionArray> list)
        {
            if ((ptInfo != null) && (list != null))
            {
                int i = 0;
                foreach (ResectionArray data in list)
                {
                    if (data.Checked)
                    {
                        if ((0 <= i) && (i < ptInfo.Length))
                        {
                            data.ResectionResidual = ptInfo[i].resectionRegidual;
                            i++;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        data.ResectionResidual.haGap = Angle.DataEmpty;
                        data.ResectionResidual.hdGap = Distance.DataEmpty;
                        data.ResectionResidual.vdgap = Distance.DataEmpty;
                    }
                }
                return true;
            }
            return false;
        }

        private static bool GetHorizontalList(List<ResectionArray> list, out Angle[] angArr)
        {
            int count = GetResectionCount(list);
            if (1 < count)
            {
                angArr = new Angle[count];

                int i = 0;
                foreach (ResectionArray data in list)
                {
                    if (data.Checked)
                    {
                        angArr[i] = data.TSRawData.HorizontalAngle;
                        i++;
                    }
                }
                return true;
            }
            else
            {
                angArr = null;
                return false;
            }
        }

        /// <summary>
        /// index counts checked entries only. Index 1 is the second checked entry, even if
        /// unchecked ones sit between them. DataEmpty is returned when no such entry exists.
        /// </summary>
        private static Distance GetResectionSD(List<ResectionArray> list, int index)
        {
            if (list != null)
            {
                int i = 0;
                foreach (ResectionArray data in list)
                {
                    if (data.Checked)
                    {
                        if (index == i)
                        {
                            return data.TSRawData.SlopeDistance;
                        }
                        i++;
                    }
                }
            }
            return Distance.DataEmpty;
        }
        private static int GetResectionCount(List<ResectionArray> list)
        {
            int ret = 0;
            if (list != null)
            {
                foreach (ResectionArray data in list)
                {
                    if (data.Checked) ret++;
                }
            }
            return ret;
        }
    }
}
