/*
 * Provides static helpers behind vertical point entry: input checks, saving a PVI point, and
 * repairing point types afterwards. The expected order is CheckCurveLength, then CheckInputData,
 * then AddToDB, then CheckAndUpdate. CheckInputData rejects a duplicate station and asks the user
 * about overlaps with neighbouring curve lengths. AddToDB builds the record and, if needed,
 * creates the vertical and cross-section rows. The checks read the points of
 * dataCenter.Vertical.VerticalID, sorted by cumulative distance. A point counts as a line when
 * both VCL and VCR are absent or round to 0. Warnings and questions are shown through MesBox.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class VerticalTool
    {
        /// <summary>
        /// Line is saved with a VCL of 0, and Curve requires a positive VCL.
        /// </summary>
        public enum InputElementType
        {
            Line = 0,
            Curve = 1,
        }

        /// <summary>
        /// Carries the outcome of an overlap question. Any assignment to Success also sets
        /// IsNotContinue. A fresh instance therefore means "no question asked, keep checking",
        /// while an answered one tells the caller to stop and return the answer.
        /// </summary>
        private class AsyncData
        {
            private bool m_Success;

            /// <remarks>
            /// 非同期でfalseが戻るとき（Questionを「いいえ」の時など）、falseは設定できない。<br/>
            /// falseダイアログ処理を行うとき以外はSuccessプロパティは第２プロパティ（IsNotContinue）に<br/>
            /// 設定している値を信用すること。
            /// </remarks>
            public bool Success
            {
                get => m_Success;
                set
                {
                    m_Success = value;
                    this.IsNotContinue = true;
                }
            }

            public bool IsNotContinue { get; private set; }
        }

        /// <summary>
        /// Only curves are checked: their length must be greater than 0, otherwise a warning is
        /// shown. Line input passes whatever the length holds.
        /// </summary>
        public static bool CheckCurveLength(VerticalTool.InputElementType type, Distance length)
        {
            if (type == InputElementType.Curve)
            {
                if (0.00 < (double)length)
                {
                    return true;
                }
                MesBox.ShowWarning(Properties.Resources.CommonMessage_CheckInputData);
                return false;
            }
            return true;
        }

        public static async Task<bool> CheckInputData(DataCenter dataCenter, DbPVIPnt editPvi, InputElementType type, Distance length, Distance elevation, Distance cumulativeDist)
        {
            // Loads the stored points of the current vertical. With no list or no first element
            // there is nothing to compare against, so the input is accepted.
            var tempList = DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, dataCenter.Vertical.VerticalID);
            if (tempList == null)
            {
                return true;
            }
            tempList.Sort(DbPVIPnt.CompareByCumulativeDist);
            if (Util.Find(tempList, 0) == null)
            {
                return true;
            }

            // When editing, the entered values are written onto the edited record itself, so
            // AddToDB later works on the same object.
            var pvi = GetInstanceDbPVIPnt(editPvi, type, length, elevation, cumulativeDist);
            if (!CheckSameCumulative(pvi, tempList))
            {
                return false;
            }
            if (!await CheckCrossLine(pvi, tempList))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects the input when another point, with a different ID, sits at the same rounded
        /// cumulative distance. A stored point with the same ID is the record being edited and is
        /// skipped.
        /// </summary>
        private static bool CheckSameCumulative(DbPVIPnt pvi, List<DbPVIPnt> tempList)
        {
            if (pvi == null || tempList == null)
            {
                return false;
            }
            foreach (var item in tempList)
            {
                if (RoundCalc.Compare(pvi.CumulativeDist, item.CumulativeDist) == 0)
                {
                    if (pvi.PVIPntID != item.PVIPntID)
                    {
                        MesBox.ShowWarning(Properties.Resources.CommonMessage_CumulativeSamePoint);
                        return false;
                    }
                }
            }
            return true;
        }

        private static async Task<bool> CheckCrossLine(DbPVIPnt pvi, List<DbPVIPnt> tempList)
        {
            // Replaces the stored copy of the edited point with the in-memory one and re-sorts.
            // The loop below therefore sees the new station and length in place.
            if (!GetPVIPntList(pvi, ref tempList))
            {
                return true;
            }

            // Walks each neighbouring pair, with i-1 as the previous point and i as the current
            // one. A list of one point skips the loop and passes.
            for (int i = 1; i < tempList.Count; i++)
            {
                var pv = Util.Find(tempList, i);
                var pvif = Util.Find(tempList, i - 1);
                if (pv == null || pvif == null)
                {
                    continue;
                }

                // For line input, the question is only asked when the previous point of a pair is
                // a curve.
                if (IsVerticalTypeLine(pvi))
                {
                    if (!IsVerticalTypeLine(pvif))
                    {
                        var length = GetLength(pv, pvif);
                        var asyncData = await CheckOverLapTypeLine(pvi, pv, pvif, length);
                        if (asyncData.IsNotContinue)
                        {
                            return asyncData.Success;
                        }
                    }
                }
                else
                {
                    // For curve input, the point's half curve length is compared with the gap to
                    // its previous point and then with the gap to its next point.
                    var length = GetLength(pv, pvif);  //自分より前のものとの距離
                    var asyncData = await CheckOverLapTypeCurve(pvi, pv, length, Properties.Resources.RoadPlanVerticalMessage_CrossPrev, Properties.Resources.RoadPlanVerticalMessage_ExistCrossPrev);
                    if (asyncData.IsNotContinue)
                    {
                        return asyncData.Success;
                    }

                    //自分の後ろがあれば
                    var next = Util.Find(tempList, i + 1);
                    // The last point has no following neighbour, so only the previous gap is
                    // checked for it.
                    if (next != null)
                    {
                        length = GetLength(next, pv);  //自分の後ろのものとの距離
                        asyncData = await CheckOverLapTypeCurve(pvi, pv, length, Properties.Resources.RoadPlanVerticalMessage_CrossNext, Properties.Resources.RoadPlanVerticalMessage_ExistCrossNext);
                        if (asyncData.IsNotContinue)
                        {
                            return asyncData.Success;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false only when pvi is null. A new point with ID 0 is simply added, while an
        /// edited point first has its stored row removed by ID. The sort afterwards keeps the list
        /// ordered by station.
        /// </summary>
        private static bool GetPVIPntList(DbPVIPnt pvi, ref List<DbPVIPnt> tempList)
        {
            if (pvi != null)
            {
                if (pvi.PVIPntID != 0 && tempList != null)
                {
                    var index = tempList.FindIndex(input => pvi.PVIPntID.Equals(input.PVIPntID));
                    if (0 <= index && index < tempList.Count)
                    {
                        tempList.RemoveAt(index);
                    }
                }

                if (tempList == null)
                {
                    tempList = new List<DbPVIPnt>();
                }
                tempList.Add(pvi);
                tempList.Sort(DbPVIPnt.CompareByCumulativeDist);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the station gap, for example 250 - 100 = 150, or DataEmpty when either point is
        /// missing.
        /// </summary>
        private static Distance GetLength(DbPVIPnt pv, DbPVIPnt pvif)
        {
            if (pv != null && pvif != null)
            {
                return pv.CumulativeDist - pvif.CumulativeDist;
            }
            return Distance.DataEmpty;
        }

        private static async Task<AsyncData> CheckOverLapTypeLine(DbPVIPnt pvi, DbPVIPnt pv, DbPVIPnt pvif, Distance length)
        {
            var asyncData = new AsyncData();
            if (pvi != null && pv != null && pvif != null)
            {
                // The previous curve reaches half its VCL past its station. For example, a VCL of
                // 100 reaches 50, so a gap of 40 overlaps. The question is asked only when the
                // current point of the pair is the one being entered.
                if (0 < RoundCalc.Compare(pvif.VCL / (Distance)2.00, length))
                {
                    //「カーブ区間と重なっています。続けますか？」の問合せ
                    if (pvi.PVIPntID.Equals(pv.PVIPntID))
                    {
                        var res = await MesBox.ShowQuestionAsync(Properties.Resources.RoadPlanVerticalMessage_CrossPrevCurve);
                        asyncData.Success = res;
                    }
                }
            }
            return asyncData;
        }

        private static async Task<AsyncData> CheckOverLapTypeCurve(DbPVIPnt pvi, DbPVIPnt pv, Distance length, string messageQuestion, string messageWarning)
        {
            var asyncData = new AsyncData();
            if (pvi != null && pv != null)
            {
                // Same test using the entered point's own VCL. For example, a VCL of 80 reaches
                // 40, so a gap of 30 overlaps. The caller's message names the previous or next
                // side.
                if (0 < RoundCalc.Compare(pv.VCL / (Distance)2.00, length))
                {
                    //「直線区間と重なっています。続けますか？」の問合せ
                    if (pvi.PVIPntID.Equals(pv.PVIPntID))
                    {
                        var res = await MesBox.ShowQuestionAsync(messageQuestion);
                        asyncData.Success = res;
                    }
                }
            }
            return asyncData;
        }

        /// <summary>
        /// Returns false when no record can be built, which happens for a curve with a length that
        /// is not positive.
        /// </summary>
        public static bool AddToDB(DataCenter dataCenter, DbPVIPnt editPvi, InputElementType type, Distance length, Distance elevation, Distance cumulativeDist)
        {
            var pvi = GetInstanceDbPVIPnt(editPvi, type, length, elevation, cumulativeDist);
            if (pvi == null)
            {
                return false;
            }

            return RecordToDB(dataCenter, pvi);
        }

        private static DbPVIPnt GetInstanceDbPVIPnt(DbPVIPnt editPvi, InputElementType type, Distance length, Distance elevation, Distance cumulativeDist)
        {
            // Reusing editPvi keeps its PVIPntID, so RecordToDB updates that row instead of
            // inserting a new one.
            var pvi = editPvi == null ? new DbPVIPnt() : editPvi;

            if (type == InputElementType.Curve)
            {
                if (0 < (double)length)
                {
                    pvi.VCL = length;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                pvi.VCL = (Distance)0.00;
            }
            pvi.PH = elevation;

            pvi.CumulativeDist = cumulativeDist;

            return pvi;
        }

        private static bool RecordToDB(DataCenter dataCenter, DbPVIPnt pviPnt)
        {
            if (dataCenter != null && pviPnt != null)
            {
                // A VerticalID of 0 means no vertical is selected yet, so one is found or created
                // before the point is linked to it.
                if (dataCenter.Vertical.VerticalID == 0)
                {
                    var vertical = GetCurrentVertical(dataCenter);
                    if (vertical != null)
                    {
                        dataCenter.Vertical.VerticalID = vertical.VerticalID;
                    }
                }

                pviPnt.VerticalID = dataCenter.Vertical.VerticalID;
                // An ID of 0 marks a point that has never been stored, so it is inserted; any
                // other ID is updated.
                if (pviPnt.PVIPntID == 0)
                {
                    pviPnt.AddToDB(dataCenter.DBConnection);
                }
                else
                {
                    pviPnt.UpdateToDB(dataCenter.DBConnection);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 平面／縦断情報が登録されていない時、
        /// 平面／縦断情報を登録し、縦断ビューに選択された場合
        /// </summary>
        private static DbVertical GetCurrentVertical(DataCenter dataCenter)
        {
            // Takes the first vertical of the current horizontal. When none exists, a new one is
            // created from the horizontal's cumulative distance and ID and then stored.
            if (dataCenter != null)
            {
                DbVertical ret = null;

                //Horizontalは全てに登録されてる
                var currentHorizontal = DbVertical.GetVerticalListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
                var currentVertical = Util.Find(currentHorizontal, 0);
                if (currentVertical == null)
                {
                    ret = new DbVertical();
                    ret.CumulativeDist = dataCenter.Horizontal.CumulativeDist;
                    ret.AlignmentID = dataCenter.Horizontal.HorizontalID;
                    ret.AddToDB(dataCenter.DBConnection);

                    // The new vertical's ID is linked into the first cross-sections row of the
                    // horizontal. If no such row exists, a new row is created for it.
                    var xSections = Util.Find(DbXSections.GetXSectionsListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID), 0);
                    if (xSections != null)
                    {
                        xSections.VerticalID = ret.VerticalID;
                        xSections.UpdateToDB(dataCenter.DBConnection);
                    }
                    else
                    {
                        xSections = new DbXSections();
                        xSections.VerticalID = ret.VerticalID;
                        xSections.AlignmentID = dataCenter.Horizontal.HorizontalID;
                        xSections.AddToDB(dataCenter.DBConnection);
                    }
                }
                else
                {
                    ret = currentVertical;
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Returns false when the connection, vertical or point list is missing. Otherwise the
        /// points are sorted by station so that index 0 is the start and the last index is the end.
        /// </summary>
        public static bool CheckAndUpdate(DataCenter dataCenter)
        {
            if (dataCenter != null && dataCenter.DBConnection != null && dataCenter.Vertical != null)
            {
                var tempList = DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, dataCenter.Vertical.VerticalID);
                if (tempList != null)  //NULLの場合は、登録したばかりでクロス検査の必要なし
                {
                    tempList.Sort(DbPVIPnt.CompareByCumulativeDist);
                    //ポイントタイプのチェック（先頭が任意点となっていたら始点に変える）
                    var pviPnt = Util.Find(tempList, 0);
                    if (pviPnt != null)
                    {
                        if (pviPnt.PVItype != VerticalPviType.StartPoint)
                        {
                            pviPnt.PVItype = VerticalPviType.StartPoint;
                            pviPnt.UpdateToDB(dataCenter.DBConnection);
                        }
                    }

                    // For example, with stations 0, 100 and 250, index 0 becomes the start point
                    // and index 2 the end point.
                    var lastIndex = tempList.Count - 1;
                    var tailPviPnt = Util.Find(tempList, lastIndex);
                    if (tailPviPnt != null)
                    {
                        // With a single point, lastIndex is 0, so that point keeps its start type
                        // and is not also made an end point.
                        if (lastIndex != 0 && tailPviPnt.PVItype != VerticalPviType.EndPoint)
                        {
                            tailPviPnt.PVItype = VerticalPviType.EndPoint;
                            tailPviPnt.UpdateToDB(dataCenter.DBConnection);
                        }
                    }

                    // Only interior indices, 1 to lastIndex-1, reach the body. With two or fewer
                    // points, nothing here changes.
                    for (int index = 0; index < tempList.Count; index++)
                    {
                        if (index == 0)
                        {
                            continue;
                        }
                        if (index == lastIndex)
                        {
                            continue;
                        }

                        var middlePviPnt = Util.Find(tempList, index);
                        if (tailPviPnt.PVItype != VerticalPviType.IntermediatePoint)
                        {
                            middlePviPnt.PVItype = VerticalPviType.IntermediatePoint;
                            middlePviPnt.UpdateToDB(dataCenter.DBConnection);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Blocks a vertical whose first or last point by station is a curve, showing a warning. An
        /// empty or missing list passes.
        /// </summary>
        public static bool CheckEditData(DataCenter dataCenter)
        {
            var tempList = DbPVIPnt.GetPVIPntListFromDB(dataCenter.DBConnection, dataCenter.Vertical.VerticalID);
            if (tempList != null)  //NULLの場合は、登録したばかりでクロス検査の必要なし
            {
                tempList.Sort(DbPVIPnt.CompareByCumulativeDist);
                var pviHead = Util.Find(tempList, 0);
                var pviTail = Util.Find(tempList, tempList.Count - 1);

                if (pviHead != null)
                {
                    // 1点目が直線 またはVCLが0
                    var isTypeLineHead = IsVerticalTypeLine(pviHead);
                    var isTypeLineTail = IsVerticalTypeLine(pviTail);
                    if (!isTypeLineHead || !isTypeLineTail)
                    {
                        MesBox.ShowWarning(Properties.Resources.RoadPlanVerticalMessage_NotPermitVerticalStartEndCurve);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A point is a line only when both VCL and VCR are missing or round to 0. For example, VCL
        /// 0.00 with VCR null is a line, while VCL 60 is a curve.
        /// </summary>
        public static bool IsVerticalTypeLine(DbPVIPnt pviPnt)
        {
            return (!pviPnt.VCL.HasValue || 0 == RoundCalc.Compare(pviPnt.VCL, (Distance)0.00)) && (!pviPnt.VCR.HasValue || 0 == RoundCalc.Compare(pviPnt.VCR, (Distance)0.00));
        }

        /// <summary>
        /// Computes the centre line elevation first; the road data setup runs only if that
        /// succeeds.
        /// </summary>
        public static bool CalcCenterLineElevation(DataCenter dataCenter)
        {
            var isCalcSurceCenter = RoadSelect.CalcCenterLineElevation(dataCenter);
            if (!isCalcSurceCenter)
            {
                return false;
            }

            return RoadSelect.SetupCadRoadData(dataCenter);
        }
    }
}
