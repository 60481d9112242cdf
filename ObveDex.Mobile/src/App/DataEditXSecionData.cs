/*
 * Builds the display rows for a road cross-section screen from radial measurement points and pole
 * records in the database. GetXSecRoadDispData finds the measurement set whose cumulative distance
 * equals the section's. It resolves each point, and its poles when PoleExist is set, through its
 * TS or GPS raw record to a survey coordinate with Type bit 1024. It then projects these onto the
 * section, sorts the point rows by centre-line offset and inserts each point's poles beside it.
 * GetXSecRoadDispDataAll resolves every stored point without a section, so its rows carry a
 * default result and no poles. SelectedRoadData holds the current selection and is cleared by
 * Empty.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断図(道路)管理クラス
    /// </summary>
    public class DataEditXSecionData : BaseLogicData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataEditXSecionData(DataCenter dataCenter) : base(dataCenter)
        {
        }
        /// <summary>
        /// 選択中の道路情報
        /// </summary>
        public XSecRoadData SelectedRoadData { get; set; }

        /// <summary>
        /// ロジックデータの取得
        /// </summary>
        /// <param name="input">ロジックデータ</param>
        /// <returns>横断図(道路)管理クラス</returns>
        public static DataEditXSecionData GetInstance(BaseLogicData input)
        {
            // The result is null when the input is null or is a different logic-data type.
            return input as DataEditXSecionData;
        }

        /// <summary>
        /// X断面に一致する道路座標を取得する
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <param name="xSection">X断面</param>
        /// <returns>X断面に一致する道路座標</returns>
        public static List<XSecRoadDispData> GetXSecRoadDispData(DataCenter dataCenter, XSection xSection)
        {
            if (dataCenter != null && xSection != null)
            {
                // Without a cumulative distance no measurement set can be matched, so the method
                // returns null rather than an empty list.
                if (xSection.CumulativDist.HasValue)
                {
                    List<XSecRoadDispData> result = new List<XSecRoadDispData>();
                    // The list is passed by ref; the helper clears it and then refills it.
                    GetListXSecRoadDispDataMain(dataCenter, xSection, xSection.CumulativDist, ref result);
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 全ての道路座標を取得する
        /// </summary>
        /// <param name="dataCenter">データセンタ</param>
        /// <returns>道路座標</returns>
        public static List<XSecRoadDispData> GetXSecRoadDispDataAll(DataCenter dataCenter)
        {
            List<XRadialMeasurePnt> pntList = XRadialMeasureControl.GetXRadialMeasurePntListFromDBAll(dataCenter);
            if (pntList != null)
            {
                List<XSecRoadListData> listData = new List<XSecRoadListData>();
                foreach (XRadialMeasurePnt pnt in pntList)
                {
                    // The return value is ignored, so points without a qualifying coordinate are
                    // dropped silently. Poles are never collected on this path.
                    AddXRadialMeasurePnt(dataCenter, pnt, ref listData);
                }
                List<XSecRoadDispData> result = null;
                // result starts null. AddXSecRoadDispListDataMain creates it only when there is a
                // row to add, so an empty listData makes this method return null.
                AddXSecRoadDispListData(listData, ref result);
                return result;
            }
            return null;
        }

        /// <summary>
        /// 選択情報をクリアする
        /// </summary>
        public void Empty()
        {
            SelectedRoadData = null;
        }

        #region private
        #region GetXSecRoadDispData
        private static void GetListXSecRoadDispDataMain(DataCenter dataCenter, XSection xSection, Distance cumulativeDist, ref List<XSecRoadDispData> listXSecRoadDispData)
        {
            // Clearing keeps a reused list from carrying rows over from an earlier section.
            if (listXSecRoadDispData == null) { listXSecRoadDispData = new List<XSecRoadDispData>(); }
            listXSecRoadDispData.Clear();
            if (xSection != null && cumulativeDist.HasValue)
            {
                List<XSecRoadListData> listData = GetXSecRoadListData(dataCenter, cumulativeDist);
                AddXSecRoadDispListData(listData, xSection, ref listXSecRoadDispData);
            }
        }

        private static List<XSecRoadListData> GetXSecRoadListData(DataCenter dataCenter, Distance cumulativeDist)
        {
            if (dataCenter != null && cumulativeDist.HasValue)
            {
                List<XSecRoadListData> result = new List<XSecRoadListData>();
                List<XRadialMeasurePnt> pntList = GetXRadialMeasurePntList(dataCenter, cumulativeDist);
                if (pntList != null)
                {
                    foreach (XRadialMeasurePnt pnt in pntList)
                    {
                        // Poles are looked up only for points that resolved to a road coordinate,
                        // so the poles of an unresolved point never appear.
                        if (AddXRadialMeasurePnt(dataCenter, pnt, ref result))
                        {
                            if (pnt.PoleExist)
                            {
                                AddXRadialMeasurePoles(dataCenter, pnt, ref result);
                            }
                        }
                    }
                }
                // When no set matches, the result is an empty list, not null.
                return result;
            }
            return null;
        }

        private static List<XRadialMeasurePnt> GetXRadialMeasurePntList(DataCenter dataCenter, Distance cumulativeDist)
        {
            XRadialMeasurePnts points = GetXRadialMeasurePnts(dataCenter, cumulativeDist);
            if (points != null)
            {
                return XRadialMeasureControl.GetXRadialMeasurePntListFromDB(dataCenter, points.XRadialMeasurePntsID);
            }
            return null;
        }
        
        private static XRadialMeasurePnts GetXRadialMeasurePnts(DataCenter dataCenter, Distance cumulativeDist)
        {
            List<XRadialMeasurePnts> xRadialMeasurePntsList = XRadialMeasureControl.GetXRadialMeasurePntsListFromDB(dataCenter);
            if (xRadialMeasurePntsList != null)
            {
                foreach (XRadialMeasurePnts data in xRadialMeasurePntsList)
                {
                    // The distances are compared through RoundCalc.Subtract rather than directly.
                    // The first set whose difference equals zero wins, and later sets with the
                    // same distance are ignored.
                    if (RoundCalc.Subtract(cumulativeDist, data.CumulativeDist) == (Distance)0d)
                    {
                        return data;
                    }
                }
            }
            return null;
        }

        private static bool AddXRadialMeasurePnt(DataCenter dataCenter, XRadialMeasurePnt pnt, ref List<XSecRoadListData> listData)
        {
            // A TS raw ID takes precedence. If the TS record is not found, the method returns
            // false without trying the GPS ID.
            if (pnt.TSRawID.HasValue)
            {
                DBManager.DbTSRawData data = DBManager.DbTSRawData.SearchDB(dataCenter.DBConnection, pnt.TSRawID.Value);
                if (data != null)
                {
                    return FindDataFromGlobalList(dataCenter, data.CoordID, pnt, null, ref listData);
                }
            }
            else if(pnt.GPSRawID.HasValue)
            {
                DBManager.DbGPSRawData data = DBManager.DbGPSRawData.SearchDB(dataCenter.DBConnection, pnt.GPSRawID.Value);
                if (data != null)
                {
                    return FindDataFromGlobalList(dataCenter, data.CoordID, pnt, null, ref listData);
                }
            }
            return false;
        }

        private static void AddXRadialMeasurePoles(DataCenter dataCenter, XRadialMeasurePnt pnt, ref List<XSecRoadListData> listData)
        {
            List<XRadialMeasurePole> listPoles = XRadialTool.GetXRadialMeasurePoleList(dataCenter, pnt);
            if (listPoles != null)
            {
                foreach (XRadialMeasurePole pole in listPoles)
                {
                    if (pole.TSRawID.HasValue)
                    {
                        DBManager.DbTSRawData data = DBManager.DbTSRawData.SearchDB(dataCenter.DBConnection, pole.TSRawID.Value);
                        if (data != null)
                        {
                            FindDataFromGlobalList(dataCenter, data.CoordID, null, pole, ref listData);
                        }
                    }
                    else if(pole.GPSRawID.HasValue)
                    {
                        DBManager.DbGPSRawData data = DBManager.DbGPSRawData.SearchDB(dataCenter.DBConnection, pole.GPSRawID.Value);
                        if (data != null)
                        {
                            FindDataFromGlobalList(dataCenter, data.CoordID, null, pole, ref listData);
                        }
                    }
                }
            }
        }

        private static bool FindDataFromGlobalList(DataCenter dataCenter, int? coordID, XRadialMeasurePnt input, XRadialMeasurePole pole, ref List<XSecRoadListData> listData)
        {
            SurveyCoordinate coord = XRadialTool.SearchSurveyCoordinate(dataCenter, coordID);
            // A coordinate qualifies only when bit 1024 is set in Type. For example, Type 1024 or
            // 1025 passes, while Type 0 or 512 does not.
            if (coord != null && (coord.Type & 1024) > 0)
            {
                XSecRoadListData data = new XSecRoadListData();
                data.Coord = coord;
                data.Coord.CoordID = coord.CoordID;
                data.Coord.PointName = coord.PointName;
                // Callers fill exactly one of these two fields: point entries have a null pole and
                // pole entries have a null point. AddXSecRoadDispListDataMain uses this to split
                // the entries into point rows and pole rows.
                data.XRadialMeasurePnt = input;
                data.XRadialMeasurePole = pole;
                if (listData == null) { listData = new List<XSecRoadListData>(); }
                listData.Add(data);
                return true;
            }
            return false;
        }

        private static void AddXSecRoadDispListData(List<XSecRoadListData> input, XSection xSection, ref List<XSecRoadDispData> listXSecRoadDispData)
        {
            if (input != null || xSection != null)
            {
                List<XSecRoadDispData> listPoles = new List<XSecRoadDispData>();
                foreach (var data in input)
                {
                    // Each stored coordinate is projected onto the section. Its FromCenterLine
                    // becomes part of the display coordinate that the sort below reads.
                    FromXSectionResult calcResult = FromXSection.Calculate(xSection, data.Coord.Coordinate);
                    AddXSecRoadDispListDataMain(data, calcResult, ref listPoles, ref listXSecRoadDispData);
                }
                // Only point rows are in the list at this point. They are ordered by ascending E
                // of the display coordinate; for example, offsets 3.2, -1.5 and 0.0 become -1.5,
                // 0.0, 3.2.
                listXSecRoadDispData.Sort((XSecRoadDispData clLenA, XSecRoadDispData clLenB) =>
                {
                    return RoundCalc.Compare(clLenA.XSecCoordinate.Coordinate.E, clLenB.XSecCoordinate.Coordinate.E);
                });
                // Poles are inserted after sorting so that each pole stays next to its point
                // instead of being sorted by its own offset.
                InsertPoleData(listPoles, ref listXSecRoadDispData);
            }
        }

        private static void AddXSecRoadDispListData(List<XSecRoadListData> input, ref List<XSecRoadDispData> listXSecRoadDispData)
        {
            if (input != null)
            {
                List<XSecRoadDispData> listPoles = new List<XSecRoadDispData>();
                foreach (XSecRoadListData data in input)
                {
                    // No section is available, so each row's projection fields come from
                    // default(FromXSectionResult).
                    AddXSecRoadDispListDataMain(data, default(FromXSectionResult), ref listPoles, ref listXSecRoadDispData);
                }
            }
        }

        private static bool AddXSecRoadDispListDataMain(XSecRoadListData data, FromXSectionResult calcResult, ref List<XSecRoadDispData> listPoles, ref List<XSecRoadDispData> listXSecRoadDispData)
        {
            if (data != null)
            {
                XSecRoadDispData newData = new XSecRoadDispData();
                newData.SurveyCoordinate = new SurveyCoordinate(data.Coord);
                newData.SurveyCoordinate.PointName = data.Coord.PointName;
                newData.SurveyCoordinate.CoordID = data.Coord.CoordID;
                // The display coordinate is built from the original height, the centre-line offset
                // and an empty third value. It gets the same name and ID as the source coordinate.
                newData.XSecCoordinate = new SurveyCoordinate(data.Coord.Coordinate.Z, calcResult.FromCenterLine, Distance.DataEmpty);
                newData.XSecCoordinate.PointName = data.Coord.PointName;
                newData.XSecCoordinate.CoordID = data.Coord.CoordID;
                newData.FromXSectionResult = calcResult;
                newData.XRadialMeasurePnt = data.XRadialMeasurePnt;
                newData.XRadialMeasurePole = data.XRadialMeasurePole;
                if (listXSecRoadDispData == null) { listXSecRoadDispData = new List<XSecRoadDispData>(); }
                // Rows that carry a measurement point go to the main list; pole rows wait in
                // listPoles until InsertPoleData places them.
                if (newData.XRadialMeasurePnt != null)
                {
                    listXSecRoadDispData.Add(newData);
                }
                else
                {
                    listPoles.Add(newData);
                }
                return true;
            }
            return false;
        }

        private static void InsertPoleData(List<XSecRoadDispData> listPoles, ref List<XSecRoadDispData> listXSecRoadDispData)
        {
            if (listPoles != null && listXSecRoadDispData != null)
            {
                // index is passed by ref and may be moved forward, and Count is read again on each
                // pass. Inserted pole rows have a null XRadialMeasurePnt, so the loop passes over
                // them.
                for (int index = 0; index < listXSecRoadDispData.Count; index++)
                {
                    XSecRoadDispData data = listXSecRoadDispData[index];
                    if (data.XRadialMeasurePnt != null && data.XRadialMeasurePnt.PoleExist)
                    {
                        InsertPoleDataMain(ref index, listPoles, ref listXSecRoadDispData);
                    }
                }
            }
        }

        private static void InsertPoleDataMain(ref int i, List<XSecRoadDispData> listPoles, ref List<XSecRoadDispData> listXSecRoadDispData)
        {
            if (listPoles != null && listXSecRoadDispData != null)
            {
                // An ID of 0 stands for a row without a measurement point.
                int xradialID = GetXRadialID(listXSecRoadDispData, i);
                Distance clLength = GetXRadialCLLength(listXSecRoadDispData, i);
                List<XSecRoadDispData> listInsert = new List<XSecRoadDispData>();
                foreach (XSecRoadDispData pole in listPoles)
                {
                    // listPoles holds only rows built from pole entries, so XRadialMeasurePole is
                    // set on each of them.
                    if (xradialID == pole.XRadialMeasurePole.XRadialMeasurePntID)
                    {
                        listInsert.Add(pole);
                    }
                }
                if (listInsert != null && listInsert.Count >= 1)
                {
                    // When the rounded CLLength is zero or more, the poles follow the point in
                    // their original order. When it is negative, they are reversed, flagged
                    // IsReverse and placed before the point. For example, a point P at index 2
                    // with poles A and B and CLLength -0.4 gives B, A, P at indexes 2, 3 and 4,
                    // and i moves from 2 to 4 so that it still points at P.
                    if ((double)RoundCalc.Round(clLength) >= 0)
                    {
                        listXSecRoadDispData.InsertRange(i + 1, listInsert);
                    }
                    else
                    {
                        listInsert.Reverse();
                        foreach (XSecRoadDispData data in listInsert)
                        {
                            data.IsReverse = true;
                        }
                        listXSecRoadDispData.InsertRange(i, listInsert);
                        i = i + listInsert.Count;
                    }
                }
            }
        }

        private static int GetXRadialID(List<XSecRoadDispData> listData, int index)
        {
            int id = 0;
            XSecRoadDispData data = Util.Find(listData, index);
            if (data != null)
            {
                id = data.XRadialMeasurePnt != null ? data.XRadialMeasurePnt.XRadialMeasurePntID : 0;
            }
            return id;
        }
        
        private static Distance GetXRadialCLLength(List<XSecRoadDispData> listData, int index)
        {
            Distance length = Distance.DataEmpty;
            XSecRoadDispData data = Util.Find(listData, index);
            if (data != null)
            {
                // The length is DataEmpty when the row is missing or has no measurement point.
                length = data.XRadialMeasurePnt != null ? data.XRadialMeasurePnt.CLLength : Distance.DataEmpty;
            }
            return length;
        }
        #endregion GetXSecRoadDispData
        #endregion private

        /// <summary>
        /// 道路座標リストデータ
        /// </summary>
        internal class XSecRoadListData
        {
            /// <summary>
            /// 座標
            /// </summary>
            public SurveyCoordinate Coord { get; set; }
            /// <summary>
            /// 放射線座標情報
            /// </summary>
            public XRadialMeasurePnt XRadialMeasurePnt { get; set; }
            /// <summary>
            /// 電柱座標情報
            /// </summary>
            public XRadialMeasurePole XRadialMeasurePole { get; set; }
        }
    }
}
