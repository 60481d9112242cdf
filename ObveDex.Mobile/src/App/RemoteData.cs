/*
 * Holds the working state of a remote distance measurement session and derives each new result
 * from it. Measured target points build up in ListPoint. Each accepted measurement adds a
 * ConnectionData to ListData that ends at that point and starts at the instrument point, at a
 * chosen reference point (Radiation) or at the previous point (Continuance). The measure views
 * call InitStartCoordinate when they open and compute live results through CalcRdm. To commit a
 * point they set RawData and call CalcResults, and Clear resets the whole session. All start-point
 * logic reads the Station property, which supplies an instrument station even when setup is
 * incomplete.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Cad;

namespace ObveDex.Mobile.App
{
    public class RemoteData
    {
        private DataCenter m_DataCenter;

        /// <summary>
        /// Holds one entry per committed measurement. CalcResults appends to this list and to
        /// m_ListPoint together and removes from both on failure, so ListData[i] ends at
        /// ListPoint[i].
        /// </summary>
        private List<ConnectionData> m_ListData = new List<ConnectionData>();
        private List<PointData> m_ListPoint = new List<PointData>();
               
        private RemoteSurvey m_RemoteSurvey;
        private RemoteWay m_RemoteWay;

        /// <summary>
        /// Fallback station built on the first read of Station while the current station is not set
        /// up. Once built, it is returned on every such read, even if DataCenter's station changes
        /// in the meantime.
        /// </summary>
        private Station m_Station;
        private Station m_StationBackup;

        private bool m_MeasureOK;

        /// <summary>
        /// Start and end of the latest result. The setters wrap each assigned value in a new
        /// SurveyCoordinate, so these fields never hold a ListPoint entry's instance, and in-place
        /// edits such as InitStation or EndCoordinate.Empty leave the points untouched.
        /// </summary>
        private SurveyCoordinate m_startCoordinate = new SurveyCoordinate();
        private SurveyCoordinate m_endCoordinate = new SurveyCoordinate();

        private List<ConnectionData> m_radiationRecordList = new List<ConnectionData>();
        private List<ConnectionData> m_continueRecordList = new List<ConnectionData>();

        /// <summary>
        /// RefNoRadiation starts at 0, so in Radiation mode the first measured point becomes the
        /// reference once it exists.
        /// </summary>
        public RemoteData(DataCenter dataCenter)
        {
            DataCenter = dataCenter;
            LogTool = new SurveyRemoteLogTool();
            RefNoRadiation = 0;
        }

        public DataCenter DataCenter 
        {
            get { return m_DataCenter; }
            set { m_DataCenter = value; }
        }

        public RemoteSurvey RemoteSurvey
        {
            get { return m_RemoteSurvey; }
            set { m_RemoteSurvey = value; }
        }

        public RemoteWay RemoteWay
        {
            get { return m_RemoteWay; }
            set { m_RemoteWay = value; }
        }

        /// <summary>
        /// When setup is done this returns DataCenter's current station. If its Z is empty, it
        /// returns a temporary copy with Z 0 and instrument height 0 instead, and the stored
        /// station stays unchanged; for example, (N 100, E 200, Z empty) becomes (100, 200, 0).
        /// When setup is not done, the station is built once and cached in m_Station.
        /// </summary>
        public Station Station
        {
            get
            {
                Station station = DataCenter.CurrentStation;
                if (station.SetupDone)
                {
                    Coordinate coord = station.InstrumentCoordinate;
                    if (coord.Z == Distance.DataEmpty)
                    {
                        Station stationTemp = new Station(station);
                        stationTemp.SetInstrumentCoordinate(new Coordinate(coord .N, coord.E, 0));
                        stationTemp.SetInstrumentHeight(0);
                        return stationTemp;
                    }

                    return station;
                }

                if (m_Station == null)
                {
                    m_StationBackup = new Station();
                    m_StationBackup.Copy(station);

                    // A purely unset station is replaced by a dummy at the origin with backsight
                    // 0, height 0, the same StationID and a fixed instrument name. Any other unset
                    // station is cached as the same object, so its values are read live.
                    if (station.IsPureNotSetupDone)
                    {
                        Station stationDummy = new Station();
                        stationDummy.SetBackSightAngle(0);
                        stationDummy.SetInstrumentCoordinate(new Coordinate(0, 0, 0));
                        stationDummy.SetInstrumentHeight(0);
                        stationDummy.StationID = station.StationID;
                        stationDummy.SetInstrumentName("器械点");
                        
                        m_Station = new Station();
                        m_Station.Copy(stationDummy);
                    }
                    else
                    {
                        m_Station = station;
                    }
                }

                return m_Station;
            }
        }

        public bool MeasureOK
        { 
            get { return m_MeasureOK; }
            set { m_MeasureOK = value; }
        }
            
        internal List<ConnectionData> ListData
        { 
            get { return m_ListData; }
            set { m_ListData = value; }
        }

        public BaseRawData RawData
        { get; set; }

        internal List<PointData> ListPoint
        { 
            get { return m_ListPoint; }
            set { m_ListPoint = value; }
        }

        public SurveyCoordinate StartCoordinate
        { 
            get { return m_startCoordinate; } 
            set { m_startCoordinate = new SurveyCoordinate(value); }
        }

        public SurveyCoordinate EndCoordinate
        { 
            get { return m_endCoordinate; } 
            set { m_endCoordinate = new SurveyCoordinate(value); }
        }

        internal List<ConnectionData> RadiationRecordList
        { 
            get { return m_radiationRecordList; }
            set { m_radiationRecordList = value; }
        }

        internal List<ConnectionData> ContinueRecordList
        {
            get
            { return m_continueRecordList; }
            set
            { m_continueRecordList = value; }
        }

        /// <summary>
        /// Index into ListPoint of the Radiation reference point, where -1 selects the instrument
        /// point. When points exist, InitStartCoordinate and SetStartPoint reset any other
        /// out-of-range value to 0.
        /// </summary>
        public int RefNoRadiation
        { get; set; }

        internal RdmResult RdmResult
        { get; set; }

        internal SurveyRemoteLogTool LogTool
        { get; set; }
        #region public method

        /// <summary>
        /// Edits the existing StartCoordinate object in place, because the getter returns the field
        /// itself.
        /// </summary>
        public void InitStation()
        {
            StartCoordinate.Coordinate = Station.InstrumentCoordinate;
            StartCoordinate.PointName = Station.InstrumentName;
        }

        /// <summary>
        /// Calls InitStation only after the lists are emptied. RefNoRadiation keeps its value here,
        /// and the first successful CalcResults afterwards sets it to 0.
        /// </summary>
        public void Clear()
        {
            ListData.Clear();
            ListPoint.Clear();

            RawData = RawDataTool.Empty(RawData);
            RadiationRecordList.Clear();
            ContinueRecordList.Clear();
            MeasureOK = false;
            InitStation();
            EndCoordinate.Empty();
        }

        /// <summary>
        /// With no points the start is always the instrument point. In Radiation mode a valid
        /// RefNoRadiation picks that point, -1 picks the instrument point, and any other value
        /// falls back to point 0 and resets the index; for example, with 3 points, 1 selects
        /// ListPoint[1] and 5 selects ListPoint[0]. In any other mode the start is the last point.
        /// </summary>
        public void InitStartCoordinate()
        {
            int countPoint = ListPoint.Count;
            if (RemoteWay == RemoteWay.Radiation)
            {
                if (countPoint == 0)
                {
                    InitStation();
                }
                else if (0 <= RefNoRadiation && RefNoRadiation < countPoint)
                {
                    StartCoordinate = ListPoint[RefNoRadiation].SurveyCoordinate;
                }
                else if (RefNoRadiation == -1)
                {
                    InitStation();
                }
                else
                {
                    StartCoordinate = ListPoint[0].SurveyCoordinate;
                    RefNoRadiation = 0;
                }
            }
            else
            {
                if (countPoint == 0)
                {
                    InitStation();
                }
                else
                {
                    StartCoordinate = ListPoint[countPoint - 1].SurveyCoordinate;
                }
            }
            //最終点情報は必ずクリア 
            EndCoordinate.Empty();
        }

        /// <summary>
        /// Sets the point names and normalises the angle with TurnHAngle whatever status
        /// CalcRdmMain returns, and passes that status back unchanged.
        /// </summary>
        public BasicCalc2D.Status CalcRdm(ConnectionData data, out RdmResult rdmResult)
        {
            BasicCalc2D.Status status = BasicCalc2D.CalcRdmMain(data.CoordinateStart, data.CoordinateEnd, out rdmResult);
            rdmResult.rHa = BasicCalc2D.TurnHAngle(rdmResult.rHa);

            rdmResult.StartPointName = data.SurveyCoordinateStart.PointName;
            rdmResult.EndPointName = data.SurveyCoordinateEnd.PointName;

            return status;
        }

        /// <summary>
        /// Converts RawData to a target coordinate, names it with the next free number and appends
        /// the point with a copy of its raw data, then appends its connection and computes the
        /// result. On success it updates start, end and RdmResult. On failure it removes both
        /// appended entries again, and RdmResult keeps its previous value.
        /// </summary>
        public void CalcResults()
        {
            BaseRawData rawData = RawData;

            SurveyCoordinate coordinate = new SurveyCoordinate();
            coordinate.Coordinate = DataCenter.GetTargetCoordinate(rawData, false);
            coordinate.PointName = GetPointName();

            PointData dataPoint = new PointData();
            dataPoint.SurveyCoordinate = coordinate;
            dataPoint.RawData = RawDataTool.GetNewInstance(rawData);

            ListPoint.Add(dataPoint);

            // Must follow the Add above, because GetConnectionData takes the new point as the last
            // ListPoint entry.
            ConnectionData data = GetConnectionData();
            ListData.Add(data);

            RdmResult rdmResult = new RdmResult();
            if (CalcRdm(data, out rdmResult) == BasicCalc2D.Status.SUCCESS)
            {
                StartCoordinate = data.SurveyCoordinateStart;
                EndCoordinate = data.SurveyCoordinateEnd;
                RdmResult = rdmResult;
                // After the first point, the start moves from the instrument point to that point,
                // which also becomes the Radiation reference.
                if (ListPoint.Count == 1)
                {
                    StartCoordinate = ListPoint[0].SurveyCoordinate;
                    RefNoRadiation = 0;
                }
            }
            else
            {
                if (ListPoint.Count > 0)
                {
                    ListPoint.RemoveAt(ListPoint.Count - 1);
                }

                if (ListData.Count > 0)
                {
                    ListData.RemoveAt(ListData.Count - 1);
                }
            }
        }

        /// <summary>
        /// Returns the smallest decimal name from 1 upward that no ListPoint entry uses; for
        /// example, with points named 1, 2 and 4 it returns 3. Only names in ListPoint are checked.
        /// </summary>
        public string GetPointName()
        {
            string pointName = 1.ToString();

            while (ComparePointName(pointName))
            {
                pointName = (int.Parse(pointName) + 1).ToString();
            }

            return pointName;
        }
        #endregion

        #region private method
        /// <summary>
        /// Runs with the new point already appended, so ListPoint holds at least one entry. The
        /// first point connects from the instrument point. Later Radiation points connect from the
        /// reference point. Later points in any other mode connect from the previous point; for
        /// example, with 3 points the connection runs from ListPoint[1] to ListPoint[2].
        /// </summary>
        private ConnectionData GetConnectionData()
        {
            int countPoint = ListPoint.Count;

            ConnectionData data = new ConnectionData();

            //First Point
            if (countPoint == 1)
            {
                SetInstrumentPoint(data);
                data.SurveyCoordinateEnd = ListPoint[0].SurveyCoordinate;
            }
            else if (RemoteWay == RemoteWay.Radiation)
            {
                SetStartPoint(data);
                data.SurveyCoordinateEnd = ListPoint[countPoint - 1].SurveyCoordinate;
            }
            else //RemoteWay == RemoteWay.Continuance
            {
                data.SurveyCoordinateStart = ListPoint[countPoint - 2].SurveyCoordinate;
                data.SurveyCoordinateEnd = ListPoint[countPoint - 1].SurveyCoordinate;
            }

            return data;
        }

        /// <summary>
        /// Writes into the connection's existing start object rather than replacing it.
        /// </summary>
        private void SetInstrumentPoint(ConnectionData data)
        {
            data.CoordinateStart = Station.InstrumentCoordinate;
            data.SurveyCoordinateStart.PointName = Station.InstrumentName;
        }

        /// <summary>
        /// An index outside ListPoint resets RefNoRadiation to 0 and takes the first point, which
        /// exists because the caller has just appended one.
        /// </summary>
        private void SetStartPoint(ConnectionData data)
        {
            if (RefNoRadiation == -1)
            {
                SetInstrumentPoint(data);
            }
            else
            {
                if (!SetStartPoint(data, RefNoRadiation))
                {
                    RefNoRadiation = 0;
                    SetStartPoint(data, RefNoRadiation);
                }
            }
        }
        private bool SetStartPoint(ConnectionData data, int index)
        {
            if (0 <= index && index < ListPoint.Count)
            {
                data.SurveyCoordinateStart = ListPoint[index].SurveyCoordinate;

                return true;
            }

            return false;
        }

        private bool ComparePointName(string input)
        {
            bool isSame = false;

            foreach (PointData data in ListPoint)
            {
                if (data.SurveyCoordinate.PointName == input)
                {
                    isSame = true;
                    break;
                }
            }

            return isSame;
        }
        #endregion
    }

    /// <summary>
    /// A measured segment, holding its start and end survey coordinates and the CAD icons and line
    /// drawn for it. CoordinateStart and CoordinateEnd read and write the Coordinate inside
    /// whichever SurveyCoordinate objects are currently held. The setters store the given objects
    /// themselves, so a connection built from ListPoint shares those points' instances.
    /// </summary>
    public class ConnectionData
    {
        private CadIconEntity m_CadIconEntityStart;
        private CadIconEntity m_CadIconEntityEnd;
        private CadLineEntity m_CadLineEntity;

        private SurveyCoordinate m_CoordStart = new SurveyCoordinate();
        private SurveyCoordinate m_CoordEnd = new SurveyCoordinate();

        private bool m_SelectFlag;

        public SurveyCoordinate SurveyCoordinateStart
        {
            get { return m_CoordStart; }
            set { m_CoordStart = value; }
        }

        public SurveyCoordinate SurveyCoordinateEnd
        {
            get { return m_CoordEnd; }
            set { m_CoordEnd = value; }
        }

        public Coordinate CoordinateStart
        {
            get { return m_CoordStart.Coordinate; }
            set { m_CoordStart.Coordinate = value; }
        }

        public Coordinate CoordinateEnd
        {
            get { return m_CoordEnd.Coordinate; }
            set { m_CoordEnd.Coordinate = value; }
        }

        public CadIconEntity CadIconEntityStart
        {
            get { return m_CadIconEntityStart; }
            set { m_CadIconEntityStart = value; }
        }

        public CadIconEntity CadIconEntityEnd
        {
            get { return m_CadIconEntityEnd; }
            set { m_CadIconEntityEnd = value; }
        }

        public CadLineEntity CadLineEntity
        {
            get { return m_CadLineEntity; }
            set { m_CadLineEntity = value; }
        }

        public bool SelectFlag
        { get { return m_SelectFlag; } set { m_SelectFlag = value; } }

    }

    /// <summary>
    /// One measured point: its named coordinate, a copy of the raw observation it came from, and
    /// CAD entities that start out null.
    /// </summary>
    internal class PointData
    {
        public PointData()
        {
            CadIconEntity = null;
            SurveyCoordinate = new SurveyCoordinate();
            CadPointEntity = null;
            RawData = new BaseRawData();
        }

        public CadPointEntity CadPointEntity
        { get; set; }

        public SurveyCoordinate SurveyCoordinate
        { get; set; }

        public CadIconEntity CadIconEntity
        { get; set; }

        public BaseRawData RawData
        { get; set; }
    }
}
