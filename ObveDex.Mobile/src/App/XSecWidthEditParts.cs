/*
 * Reads, orders and deletes the points and tape offsets of one width measurement, and updates its
 * centre height and instrument height. ReadAllData loads the point tree and offsets from the
 * database into a flattened list and keeps it. Delete works on an index into that kept list, so
 * ReadAllData must run first. Deletion checks the entry's kind, position and children, asks the
 * user to confirm, removes database records and list entries, and on success keeps the shortened
 * list. The static helpers reach heights through the point's raw observation and its station.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 幅測量結果編集部品
    /// </summary>
    public class XSecWidthEditParts
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public XSecWidthEditParts(DataCenter dataCenter)
        {
            DataCenter = dataCenter;

            // The property is set only here, so each instance makes its own control bound to the
            // given data center.
            if (XMeasureControl == null)
            {
                XMeasureControl = new XMeasureControl(dataCenter);
            }
        }

        /// <summary>
        /// データセンター
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// 計測制御モジュール
        /// </summary>
        private XMeasureControl XMeasureControl { get; set; }

        /// <summary>
        /// 全データリスト
        /// </summary>
        private List<XSecAllData> ListAllData { get; set; }

        /// <summary>
        /// Returns false when ReadAllData has not run, when the index has no entry, when a rule
        /// check refuses, or when the user declines. On true the kept list has already lost the
        /// deleted entries, so any indexes shown to the user must be refreshed from it.
        /// </summary>
        public async Task<bool> Delete(int index, XMeasurePnts xMeasurePnts)
        {
            var data = await DeleteModule(DataCenter, XMeasureControl, ListAllData, index, xMeasurePnts);
            // The list carried back is the same kept list, changed in place by the delete helpers.
            if(data.Result is true)
            {
                ListAllData = data.ListAllData;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Carries the outcome out of the async chain, since async methods cannot take ref or out
        /// parameters. ListAllData is set only after a confirmed delete.
        /// </summary>
        private class AsyncData
        {
            public AsyncData(bool result)
            {
                Result = result;
            }
            public AsyncData(bool result, List<XSecAllData> listAllData)
            {
                Result = result;
                ListAllData = listAllData;
            }
            public bool Result { get; set; }
            public List<XSecAllData> ListAllData { get; set; }
        }
        private static async Task<AsyncData> DeleteModule(DataCenter dataCenter, XMeasureControl xMeasureControl, List<XSecAllData> listAllData, int index, XMeasurePnts xMeasurePnts)
        {
            // A null control, list or measurement record ends with a failed result and no prompt.
            if ((xMeasureControl is null) is false && (listAllData is null) is false && (xMeasurePnts is null) is false)
            {
                AsyncData falseData = new AsyncData(false);

                XSecAllData data = Util.Find(listAllData, index);
                if (data is null)
                {
                    return falseData;
                }

                // A tape offset entry has no point, so it skips the point rules and only needs
                // confirmation.
                if (data.XMeasurePnt is null)
                {
                    return await DeleteMain(dataCenter ,xMeasureControl, listAllData, index, xMeasurePnts, false);
                }

                XMeasurePnt pnt = data.XMeasurePnt;
                // Backsight points and points of type 32 are refused here, with a warning.
                if (IsDeletable(pnt) is false)
                {
                    return falseData;
                }

                // LeftSide holds an XSecWidthCalc.RightLeft value.
                switch ((XSecWidthCalc.RightLeft)pnt.LeftSide)
                {
                    // 先頭点は先頭の点のみ削除可
                    case XSecWidthCalc.RightLeft.First_Right:
                    case XSecWidthCalc.RightLeft.First_Left:
                        // A first point may be removed only at index 0, and DeleteFirstPoint then
                        // takes further entries with it.
                        if (index == 0)
                        {
                            return await DeleteMain(dataCenter, xMeasureControl, listAllData, index, xMeasurePnts, true);
                        }
                        MesBox.ShowWarning(Properties.Resources.SurveyXSectionWidthMessage_NotDeleteRefPoint);
                        return falseData;

                    // その他はその点の子が無ければ削除可
                    default:
                        // Any other point is blocked while the database still has child points or
                        // tape offsets under it.
                        if (IsChildlen(xMeasureControl, listAllData, index))
                        {
                            MesBox.ShowWarning(Properties.Resources.SurveyXSectionWidthMessage_NotDeleteRefPoint);
                            return falseData;
                        }
                        else
                        {
                            return await DeleteMain(dataCenter, xMeasureControl, listAllData, index, xMeasurePnts, false);
                        }
                }
            }
            return new AsyncData(false);
        }

        private static bool IsDeletable(XMeasurePnt pt)
        {
            if (pt.BackSight)
            {
                MesBox.ShowWarning(Properties.Resources.SurveyXSectionWidthMessage_NotDeleteBS);
                return false;
            }
            else if (pt.PointType == 32)
            {
                MesBox.ShowWarning(Properties.Resources.SurveyXSectionWidthMessage_NotDeleteBMPoint);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 削除メイン
        /// </summary>
        /// <param name="listAllData">全計測点データリスト</param>
        /// <param name="index">選択インデックス</param>
        /// <param name="xMeasurePnts">計測結果点編集データ</param>
        /// <returns></returns>
        private static async Task<AsyncData> DeleteMain(DataCenter dataCenter, XMeasureControl xMeasureControl, List<XSecAllData> listAllData, int index, XMeasurePnts xMeasurePnts, bool mode)
        {
            // 確認メッセージ
            string pointName = GetPointName(dataCenter, listAllData, index);
            // The prompt is shown before anything is deleted, and the name was read while the
            // entry was still in the list.
            var ret = await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, pointName));
            if (ret is true)
            {
                // With mode false one entry is removed; with mode true the first-point removal
                // runs.
                if (mode is false)
                {
                    DeleteNormalPoint(xMeasureControl, ref listAllData, index, xMeasurePnts);
                }
                else
                {
                    DeleteFirstPoint(xMeasureControl, ref listAllData, index, xMeasurePnts);
                }
                return new AsyncData(true, listAllData);
            }
            return new AsyncData(false);
        }

        /// <summary>
        /// Removes the database record and then the list entry at index. When the point's TPNumber
        /// equals XSecWidthCalc.Center, the measurement's stored width is cleared and saved first.
        /// Returns false for a null argument or when there is no entry at index.
        /// </summary>
        private static bool DeleteNormalPoint(XMeasureControl xMeasureControl, ref List<XSecAllData> listAllData, int index, XMeasurePnts xMeasurePnts)
        {
            if ( (listAllData is null) is false && (xMeasurePnts is null) is false && (xMeasureControl is null) is false)
            {
                XSecAllData data = Util.Find(listAllData, index);
                if (data is null)
                {
                    return false;
                }

                // Read before the entry is removed; PntID gives the point ID or the offset ID,
                // depending on the entry kind.
                int pntID = data.PntID;
                if (data.XMeasurePnt != null)
                {
                    if (data.XMeasurePnt.TPNumber == XSecWidthCalc.Center)
                    {
                        xMeasurePnts.Width = Distance.DataEmpty;
                        xMeasureControl.UpdateToDB(xMeasurePnts);
                    }
                    xMeasureControl.DeleteFromDBXMeasurePnt(pntID);
                }
                else
                {
                    xMeasureControl.DeleteFromDBXMeasureTapeOffset(pntID);
                }

                //削除したデータはリストから削除
                listAllData.RemoveAt(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each removal shifts later entries down, so calling DeleteNormalPoint twice at the same
        /// index removes two neighbouring entries. For example, at index 0 with [A, B, C], A goes
        /// and then B, leaving [C]. If C is a point of type 32 it is removed as well, leaving an
        /// empty list.
        /// </summary>
        private static void DeleteFirstPoint(XMeasureControl xMeasureControl, ref List<XSecAllData> listAllData, int index, XMeasurePnts xMeasurePnts)
        {
            // その点と1つ前の点
            DeleteNormalPoint(xMeasureControl, ref listAllData, index, xMeasurePnts);

            // 先頭の1点を削除
            DeleteNormalPoint(xMeasureControl, ref listAllData, index, xMeasurePnts);

            // データ数が残り1点　かつ　それがBM点なら削除
            if (listAllData.Count == 1 && listAllData[index].XMeasurePnt.PointType == 32)
            {
                DeleteNormalPoint(xMeasureControl, ref listAllData, index, xMeasurePnts);
            }

            // The eccentric distance is cleared and saved after the removals, whatever they
            // returned.
            xMeasurePnts.EccentricDist = Distance.DataEmpty;
            xMeasureControl.UpdateToDB(xMeasurePnts);
        }

        /// <summary>
        /// Checks the database, not the list: a non-null first element from either child query
        /// means at least one child exists. It is only called for entries that hold a point.
        /// </summary>
        private static bool IsChildlen(XMeasureControl xMeasureControl, List<XSecAllData> listAllData, int index)
        {
            XSecAllData data = Util.Find(listAllData, index);
            if (data != null)
            {
                XMeasurePnt pnt = data.XMeasurePnt;
                List<XMeasurePnt> pnt_child = xMeasureControl.GetChildrenFromDB(pnt);
                List<XMeasureTapeOffset> tape_child = xMeasureControl.GetXMeasureTapeOffsetListFromDB(pnt.XMeasurePntID);
                if (Util.Find(pnt_child, 0) != null)
                {
                    return true;
                }
                if (Util.Find(tape_child, 0) != null)
                {
                    return true;
                }
            }
            return false;
        }

        private static string GetPointName(DataCenter dataCenter, List<XSecAllData> listAllData, int index)
        {
            if (dataCenter != null && listAllData != null)
            {
                // The formatter is initialised with the whole list, so the name can depend on the
                // other entries.
                var XEditData = new XSecWidthEditData(dataCenter);
                XEditData.Initialize(listAllData);

                XSecAllData data = Util.Find(listAllData, index);
                if (data != null)
                {
                    if (data.XMeasurePnt != null)
                    {
                        // Points and tape offsets use different formats, ToStringFW and
                        // ToStringPole.
                        return XEditData.ToStringFW(data.PntID);
                    }
                    else
                    {
                        return XEditData.ToStringPole(data.PntID);
                    }
                }
            }
            // An empty name still goes into the confirmation prompt.
            return string.Empty;
        }

        /// <summary>
        /// DBから全データを読み込む
        /// </summary>
        /// <param name="xMeasurePnts">幅計測データ</param>
        /// <returns>全計測点データリスト</returns>
        public List<XSecAllData> ReadAllData(XMeasurePnts xMeasurePnts)
        {
            // The kept list is replaced even when no points are found; in that case it becomes
            // empty, which resets what Delete works on.
            List<XSecAllData> list = new List<XSecAllData>();
            ReadAllDataMain(XMeasureControl, xMeasurePnts, ref list);
            ListAllData = list;
            return list;
        }

        /// <summary>
        /// 全計測点データリスト
        /// </summary>
        /// <param name="xMeasureControl">計測制御モジュール</param>
        /// <param name="input">幅計測データ</param>
        /// <param name="listAllData">全計測点データリスト</param>
        /// <returns>処理成否</returns>
        private static bool ReadAllDataMain(XMeasureControl xMeasureControl, XMeasurePnts input, ref List<XSecAllData> listAllData)
        {
            // First the root points are collected and their descendants walked while offsets are
            // gathered. Both lists are then sorted by ID, the points wrapped, and each parent's
            // offsets inserted right after it. Finally the whole list is reversed. For example,
            // points 1 and 2 with offsets 10 and 11 under point 1 give [P1, T10, T11, P2],
            // reversed to [P2, T11, T10, P1].
            if (xMeasureControl != null && input != null)
            {
                List<XMeasurePnt> listPnt = new List<XMeasurePnt>();
                List<XMeasureTapeOffset> listTapeOffset = new List<XMeasureTapeOffset>();

                List<XMeasurePnt> list = xMeasureControl.SearchDbByParentID(input.XMeasurePntsID);
                if (list != null)
                {
                    listPnt.AddRange(list);
                    ReadXMeasurePntChildren(xMeasureControl, list, ref listPnt, ref listTapeOffset);
                    SortListPntTapeOffset(ref listPnt, ref listTapeOffset);

                    listAllData = XMeasurePntToAllData(listPnt);
                    InsertListTape(ref listTapeOffset, ref listAllData);

                    // Reversal puts the highest point ID first, with each parent's offsets
                    // directly above it.
                    listAllData.Reverse();

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 計測結果点リストの子処理
        /// </summary>
        /// <param name="xMeasureControl">計測制御モジュール</param>
        /// <param name="input">入力リスト</param>
        /// <param name="listPnt">計測結果点リスト</param>
        /// <param name="listTapeOffset">テープオフセットリスト</param>
        private static void ReadXMeasurePntChildren(XMeasureControl xMeasureControl, List<XMeasurePnt> input, ref List<XMeasurePnt> listPnt, ref List<XMeasureTapeOffset> listTapeOffset)
        {

            // The walk is depth first: each point's children are appended and fully walked before
            // the next sibling. Tape offsets are gathered for every point reached, roots included.
            // This order is replaced by the later sort.
            if (xMeasureControl != null && input != null)
            {
                foreach (var i in input)
                {
                    List<XMeasurePnt> childrenPnt = xMeasureControl.GetChildrenFromDB(i);
                    // A null or empty child list ends the recursion for that branch.
                    if (Util.Find(childrenPnt, 0) != null)
                    {
                        listPnt.AddRange(childrenPnt);
                        ReadXMeasurePntChildren(xMeasureControl, childrenPnt, ref listPnt, ref listTapeOffset);
                    }

                    List<XMeasureTapeOffset> childrenTape = xMeasureControl.GetXMeasureTapeOffsetListFromDB(i.XMeasurePntID);
                    if (Util.Find(childrenTape, 0) != null)
                    {
                        listTapeOffset.AddRange(childrenTape);
                    }
                }
            }
        }

        /// <summary>
        /// Both lists are sorted in ascending ID order.
        /// </summary>
        private static void SortListPntTapeOffset(ref List<XMeasurePnt> listPnt, ref List<XMeasureTapeOffset> listTapeOffset)
        {
            SortListPnt(ref listPnt);
            if (listTapeOffset != null)
            {
                listTapeOffset.Sort(delegate (XMeasureTapeOffset x, XMeasureTapeOffset y)
                {
                    return x.XSTapeOffsetID - y.XSTapeOffsetID;
                });
            }
        }

        /// <summary>
        /// Offsets whose parent ID is 0 or less, or whose parent is not in the point list, are not
        /// inserted at all.
        /// </summary>
        private static void InsertListTape(ref List<XMeasureTapeOffset> listTapeOffset, ref List<XSecAllData> listAllData)
        {
            if (listTapeOffset != null)
            {
                // Each parent's offsets are inserted as one group. Later offsets of a parent whose
                // group is already inserted are passed over.
                HashSet<int> insertedParents = new HashSet<int>();
                for (int i = 0; i < listTapeOffset.Count; i++)
                {
                    XMeasureTapeOffset data = listTapeOffset[i];
                    if (insertedParents.Add(data.XMeasurePntID) is false)
                    {
                        continue;
                    }
                    // Returns every offset of this parent in ascending ID order, because the list
                    // was sorted beforehand.
                    List<XMeasureTapeOffset> tapeList = GetTapeList(listTapeOffset, data.XMeasurePntID);
                    if (tapeList != null)
                    {
                        List<XSecAllData> converted = XMeasureTapeOffsetToAllData(tapeList);
                        Insert(data.XMeasurePntID, converted, ref listAllData);

                        // FindAll returned a separate list, so clearing it leaves listTapeOffset
                        // and the converted entries untouched.
                        tapeList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a parent ID of 0 or less, and InsertListTape then skips that group.
        /// </summary>
        private static List<XMeasureTapeOffset> GetTapeList(List<XMeasureTapeOffset> listTapeOffset, int parentID)
        {
            if (listTapeOffset != null && parentID > 0)
            {
                return listTapeOffset.FindAll(delegate (XMeasureTapeOffset input)
                {
                    return input.XMeasurePntID == parentID;
                });
            }
            return null;
        }

        /// <summary>
        /// The counter runs over all entries, including offsets inserted earlier, so it always
        /// matches the list position.
        /// </summary>
        private static void Insert(int id, List<XSecAllData> list, ref List<XSecAllData> listAllData)
        {
            int index = 0;
            foreach (var alldata in listAllData)
            {
                if (alldata.AllDataType == AllDataType.XMeasurePnt)
                {
                    if (alldata.XMeasurePnt.XMeasurePntID == id)
                    {
                        // Returning at once matters, because continuing the foreach after changing
                        // the list would throw on the next step.
                        listAllData.InsertRange(index + 1, list);
                        return;
                    }
                }
                index++;
            }
        }

        /// <summary>
        /// XMeasurePnt→XSecAllData
        /// </summary>
        /// <returns></returns>
        private static List<XSecAllData> XMeasurePntToAllData(List<XMeasurePnt> input)
        {
            // Null input gives null; any other list gives one point entry per item, in the same
            // order.
            if (input != null)
            {
                List<XSecAllData> listAllData = new List<XSecAllData>();
                foreach (var i in input)
                {
                    XSecAllData data = new XSecAllData();
                    data.XMeasurePnt = i;
                    listAllData.Add(data);
                }
                return listAllData;
            }
            return null;
        }

        /// <summary>
        /// XMeasureTapeOffset→XSecAllData
        /// </summary>
        /// <returns></returns>
        private static List<XSecAllData> XMeasureTapeOffsetToAllData(List<XMeasureTapeOffset> input)
        {
            // Null input gives null; any other list gives one offset entry per item, in the same
            // order.
            if (input != null)
            {
                List<XSecAllData> listAllData = new List<XSecAllData>();
                foreach (var i in input)
                {
                    XSecAllData data = new XSecAllData();
                    data.XMeasureTapeOffset = i;
                    listAllData.Add(data);
                }
                return listAllData;
            }
            return null;
        }

        /// <summary>
        /// 計測点リスト用データをDBから読み込む
        /// </summary>
        /// <param name="input">幅計測データ</param>
        /// <returns>処理成否</returns>
        public List<XMeasurePnt> ReadXMeasurePnt(XMeasurePnts input)
        {
            // Gives an empty list when nothing is found for the measurement. Otherwise it holds
            // points only, highest ID first.
            List<XMeasurePnt> list = new List<XMeasurePnt>();
            ReadXMeasurePntMain(XMeasureControl, input, ref list);
            return list;
        }

        /// <summary>
        /// 計測点リスト用データをDBから読み込む
        /// </summary>
        /// <param name="xMeasureControl">計測制御モジュール</param>
        /// <param name="input">幅計測データ</param>
        /// <param name="listPnt">読み込んだリスト</param>
        /// <returns></returns>
        private static bool ReadXMeasurePntMain(XMeasureControl xMeasureControl, XMeasurePnts input, ref List<XMeasurePnt> listPnt)
        {
            if (xMeasureControl != null)
            {
                // The roots are the points whose parent is the measurement record.
                List<XMeasurePnt> oneArr = xMeasureControl.SearchDbByParentID(input.XMeasurePntsID);
                if (oneArr != null)
                {
                    listPnt = new List<XMeasurePnt>();
                    listPnt.AddRange(oneArr);
                    ReadXMeasurePntChildren(xMeasureControl, oneArr, ref listPnt);
                    SortListPnt(ref listPnt);

                    listPnt.Reverse();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 計測結果点リストの子処理
        /// </summary>
        /// <param name="xMeasureControl">計測制御モジュール</param>
        /// <param name="input">入力リスト</param>
        /// <param name="listPnt">計測結果点リスト</param>
        private static void ReadXMeasurePntChildren(XMeasureControl xMeasureControl, List<XMeasurePnt> input, ref List<XMeasurePnt> listPnt)
        {

            if (xMeasureControl != null && input != null)
            {
                foreach (var i in input)
                {
                    // The same depth-first walk as the overload above, without gathering tape
                    // offsets.
                    List<XMeasurePnt> childrenPnt = xMeasureControl.GetChildrenFromDB(i);
                    if (Util.Find(childrenPnt, 0) != null)
                    {
                        listPnt.AddRange(childrenPnt);
                        ReadXMeasurePntChildren(xMeasureControl, childrenPnt, ref listPnt);
                    }
                }
            }
        }

        /// <summary>
        /// Subtracting the IDs gives ascending ID order.
        /// </summary>
        private static void SortListPnt(ref List<XMeasurePnt> listPnt)
        {
            if (listPnt != null)
            {
                listPnt.Sort(delegate (XMeasurePnt x, XMeasurePnt y)
                {
                    return x.XMeasurePntID - y.XMeasurePntID;
                });
            }
        }

        /// <summary>
        /// The success result is discarded; UpdateToDB_HeightCenterMain decides when nothing is
        /// written.
        /// </summary>
        public void UpdateToDB_HeightCenter(XMeasurePnts xMeasurePnts, bool mode)
        {
            UpdateToDB_HeightCenterMain(DataCenter, XMeasureControl, xMeasurePnts, mode);
        }

        /// <summary>
        /// センター高更新
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="xMeasureControl">計測制御モジュール</param>
        /// <param name="xMeasurePnts">XSec計測データ</param>
        /// <returns></returns>
        private static bool UpdateToDB_HeightCenterMain(DataCenter dataCenter, XMeasureControl xMeasureControl, XMeasurePnts xMeasurePnts, bool mode)
        {
            if (dataCenter != null && xMeasureControl != null && xMeasurePnts != null)
            {
                XSecWidthCalc wclc = new XSecWidthCalc(dataCenter);
                // With mode true, an empty centre height is left unchanged. Otherwise the height
                // is recalculated and saved, even when it is currently empty.
                if (mode == true)
                {
                    if (xMeasurePnts.HeightCenter == Common.Distance.DataEmpty)
                    {
                        return false;
                    }
                }
                // The new value is saved through the measurement record.
                xMeasurePnts.HeightCenter = wclc.GetHeightCenter(xMeasurePnts);
                xMeasureControl.UpdateToDB(xMeasurePnts);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The success result is discarded.
        /// </summary>
        public void UpdateToDB_InstrumentHeight(XMeasurePnt pnt, Distance heightInst)
        {
            UpdateToDB_InstrumentHeightMain(DataCenter, pnt, heightInst);
        }
        /// <summary>
        /// 計測設定高（器械高）更新
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="pnt">計測データ</param>
        /// <param name="heightInst">計測設定高（器械高）</param>
        private static bool UpdateToDB_InstrumentHeightMain(DataCenter dataCenter, XMeasurePnt pnt, Distance heightInst)
        {
            // The height is stored on the station, reached through the point's raw observation. A
            // missing raw observation or station leaves the database unchanged and returns false.
            RawDataControl rawDataControl = new RawDataControl(dataCenter);
            int rawDataID = (int)pnt.TSRawID;
            TSRawData rawData = rawDataControl.SearchDB(rawDataID);
            if (rawData is null)
            {
                return false;
            }

            Station station = StationControl.SearchDB(dataCenter, rawData.StationID);
            if (station is null)
            {
                return false;
            }

            station.SetInstrumentHeight(heightInst);
            StationControl.UpdateToDB_StationInstrument(dataCenter, station);

            return true;
        }

        /// <summary>
        /// Returns the target height of the point's raw observation, or DataEmpty when that
        /// observation is not found.
        /// </summary>
        public static Distance GetTargetHeight(DataCenter dataCenter, XMeasurePnt pnt)
        {
            RawDataControl rawDataControl = new RawDataControl(dataCenter);
            int rawDataID = (int)pnt.TSRawID;
            TSRawData rawData = rawDataControl.SearchDB(rawDataID);
            if (rawData != null)
            {
                return rawData.TargetHeight;
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// ポイントの計測設定高（器械高）を取得する
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public static Distance GetInstrumentHeight(DataCenter dataCenter, XMeasurePnt pnt)
        {
            // Follows the point to its raw data and then to its station; any missing link gives
            // DataEmpty.
            if (dataCenter != null && pnt != null)
            {
                RawDataControl rawDataControl = new RawDataControl(dataCenter);
                int rawDataID = (int)pnt.TSRawID;
                TSRawData rawData = rawDataControl.SearchDB(rawDataID);
                if (rawData != null)
                {
                    StationControl stCtrl = new StationControl(dataCenter);
                    Station station = StationControl.SearchDB(dataCenter, rawData.StationID);
                    if (station != null)
                    {
                        return station.InstrumentHeight;
                    }
                    return Distance.DataEmpty;
                }
            }
            return Distance.DataEmpty;
        }

        /// <summary>
        /// 引数が先頭の点かどうか判定する
        /// </summary>
        /// <param name="pnt"></param>
        /// <returns></returns>
        public static bool IsFirst(XMeasurePnt pnt)
        {
            // True only for First_Right and First_Left, the same test that applies the first-point
            // rule in DeleteModule.
            switch ((XSecWidthCalc.RightLeft)pnt.LeftSide)
            {
                case XSecWidthCalc.RightLeft.First_Right:
                case XSecWidthCalc.RightLeft.First_Left:
                    return true;
            }
            return false;
        }
    }
}
