/*
 * Holds the state of a cross-section width survey in progress: the station, the backsight,
 * benchmark and offset points with their raw observations, and the height settings. The
 * constructor fills defaults, with heights set to Distance.DataEmpty and TPNumber -1.
 * InitXMeasurePntBS and InitXMeasurePntBM prepare the reference points, each calling SetMsrState
 * so all three points carry the state matching InstrumentPosition. AddToDB stamps a point with the
 * line ID and its raw data with Station.StationID at call time, so both IDs should be in place
 * first. BSPointData carries a chosen backsight into InitXMeasurePntBS, and PoleMapData pairs a
 * tape offset with a drawing.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// クロス幅測量に使用する測定に必要なデータクラス
    /// </summary>
    public class XSecWidthData : BaseLogicData
    {
        private DataCenter m_DataCenter;
        /// <summary>
        /// Starts as an empty coordinate so the getter never returns null before a value is
        /// assigned.
        /// </summary>
        private SurveyCoordinate m_CoordHeightRefPoint = new SurveyCoordinate();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XSecWidthData(DataCenter dataCenter)
            : base(dataCenter)
        {
            // The first DataCenter assignment also creates XMeasureControl; later assignments keep
            // that control.
            this.DataCenter = dataCenter;
            this.Station = new Station();
            this.InstrumentPosition = InstrumentPosition.Other;
            this.LeftSideFirst = XSecWidthCalc.RightLeft.First_Right;
            this.XSectionPointType = XSectionPointType.Regular;
            this.XSectionHeightRefPoint = XSectionHeightRefPoint.Center;
            this.XSectionBSPoint = XSectionBSPoint.Center;
            // -1 means no turning-point number; CreateTPNumber assigns numbers from 0 upward.
            this.TPNumber = -1;

            this.TSRawDataBS = new TSRawData();
            this.TSRawDataBM = new TSRawData();
            this.TSRawDataFirst = new TSRawData();
            this.XMeasurePntBS = new XMeasurePnt();
            this.XMeasurePntBM = new XMeasurePnt();
            this.XMeasurePnt = new XMeasurePnt();
            this.XMeasurePnts = new XMeasurePnts();
            // DataEmpty marks heights not yet entered.
            this.HeightInstrument = Distance.DataEmpty;
            this.HeightStake = Distance.DataEmpty;
            this.HeightStakeBS = Distance.DataEmpty;
            this.HeightInstrumentZ = Distance.DataEmpty;

            this.Continue = false;

            this.ListTSRawData = new List<TSRawData>();
        }
        /// <summary>
        /// DataCenter
        /// </summary>
        public DataCenter DataCenter
        {
            get { return m_DataCenter; }
            set
            {
                m_DataCenter = value;
                if (null == this.XMeasureControl)
                {
                    this.XMeasureControl = new XMeasureControl(value);
                }
            }
        }
        /// <summary>
        /// XMeasureControl
        /// </summary>
        public XMeasureControl XMeasureControl { get; private set; }
        /// <summary>
        /// 器械高設定値
        /// </summary>
        public Station Station { get; private set; }
        /// <summary>
        /// 器械位置
        /// </summary>
        public InstrumentPosition InstrumentPosition { get; set; }
        /// <summary>
        /// 左右どちらから測定するか左側から測定したかどうか
        /// 
        /// Left_Right:左から
        /// Right_Left:右から
        /// </summary>
        public XSecWidthCalc.RightLeft LeftSideFirst { get; set; }
        /// <summary>
        /// 測点
        /// </summary>
        public XSectionPointType XSectionPointType { get; set; }
        /// <summary>
        /// 設定高基準点
        /// </summary>
        public XSectionHeightRefPoint XSectionHeightRefPoint { get; set; }
        /// <summary>
        /// BS位置
        /// </summary>
        public XSectionBSPoint XSectionBSPoint { get; set; }
        /// <summary>
        /// 転点の数
        /// </summary>
        public int TPNumber { get; set; }
        /// <summary>
        /// BSに打つ観測生データ
        /// </summary>
        public TSRawData TSRawDataBS { get; private set; }
        /// <summary>
        /// BMに打つ観測生データ
        /// </summary>
        public TSRawData TSRawDataBM { get; private set; }
        /// <summary>
        /// オフセット位置に打つ観測生データ
        /// </summary>
        public TSRawData TSRawDataFirst { get; private set; }
        /// <summary>
        /// BSに打つ計測情報
        /// </summary>
        public XMeasurePnt XMeasurePntBS { get; set; }
        /// <summary>
        /// BMに打つ計測情報
        /// </summary>
        public XMeasurePnt XMeasurePntBM { get; set; }
        /// <summary>
        /// オフセット位置に打つ計測情報
        /// </summary>
        public XMeasurePnt XMeasurePnt { get; set; }
        /// <summary>
        /// 測量方法
        /// </summary>
        public XSectionMeasureWay XSectionMeasureWay { get; set; }
        /// <summary>
        /// XMeasurePnts
        /// </summary>
        public XMeasurePnts XMeasurePnts { get; set; }
        /// <summary>
        /// 設定高基準点
        /// </summary>
        public SurveyCoordinate CoordHeightRefPoint
        {
            get
            {
                return m_CoordHeightRefPoint;
            }
            set
            {
                // Looks up stored coordinates with the same name and this user type and keeps the
                // first one equal to value.
                var mgr = new CoordinateControl(this.DataCenter);
                int userType = 4224;
                var coord = mgr.SearchCoordinateByNameAndType(value.PointName, userType).Find(aa => CompareSurveCoordinate(aa, value));
                // With no match, a new record built from value's N, E, Z, name and code is stored,
                // so each distinct reference point is saved once.
                if (null == coord)
                {
                    coord = new SurveyCoordinate(value.Coordinate.N, value.Coordinate.E, value.Coordinate.Z, userType, value.PointName, value.PointCode);
                    CoordinateControl.AddToDB_Coordinate(this.DataCenter, coord);
                }

                // The stored record is kept, so later reads return it rather than the object that
                // was assigned.
                m_CoordHeightRefPoint = coord ?? value;
            }
        }
        /// <summary>
        /// Coordinateが等しいか
        /// </summary>
        /// <param name="aa"></param>
        /// <param name="bb"></param>
        /// <returns></returns>
        private static bool CompareSurveCoordinate(SurveyCoordinate aa, SurveyCoordinate bb)
        {
            // Null on either side never matches; names are compared before Equals is consulted.
            if (null == aa
                || null == bb)
            {
                return false;
            }

            if (aa.PointName != bb.PointName)
            {
                return false;
            }

            return aa.Equals(bb);
        }
        /// <summary>
        /// 器械高
        /// </summary>
        public Distance HeightInstrument { get; set; }
        /// <summary>
        /// 杭高
        /// </summary>
        public Distance HeightStake { get; set; }
        /// <summary>
        /// BSの杭高
        /// </summary>
        public Distance HeightStakeBS { get; set; }
        /// <summary>
        /// 固定標高設定値
        /// </summary>
        public Distance HeightInstrumentZ { get; set; }
        /// <summary>
        /// 継続
        /// </summary>
        public bool Continue { get; set; }
        /// <summary>
        /// 測定データリスト
        /// </summary>
        public List<TSRawData> ListTSRawData { get; set; }
        /// <summary>
        /// StationDataのセット
        /// </summary>
        public void SetStationData()
        {
            // The instrument is placed at the origin; the entered instrument height is used only
            // for the Other position, otherwise the height is 0.
            Coordinate coord = new Coordinate(0, 0, 0);
            this.Station.SetInstrumentCoordinate(coord);
            if (InstrumentPosition.Other == this.InstrumentPosition)
            {
                this.Station.SetInstrumentHeight(this.HeightInstrument);
            }
            else
            {
                this.Station.SetInstrumentHeight(0);
            }
        }
        /// <summary>
        /// クロス断面用計測
        /// </summary>
        public void MeasureAngle_XSection()
        {
            Temperature temp;
            Pressure press;
            // Temperature, pressure and the current target's prism constant go into a fresh
            // backsight record of four zero readings stamped with the current UTC time.
            BaseMeasure.ReadTempPressPrm(out temp, out press);

            var tsdata = TargetSetReg.ReadCurrent();
            this.TSRawDataBS.SetData(0, 0, 0, 0, DateTime.UtcNow, temp, press, tsdata.PrismConst);
            this.Station.SetInstrumentHeight(this.HeightInstrument);
            // The stake height at this moment is kept as the backsight's stake height.
            this.HeightStakeBS = this.HeightStake;
        }
        // <summary>
        /// XMeasurePntの状況をセットする
        /// </summary>
        internal void SetMsrState()
        {
            if (InstrumentPosition.Other != this.InstrumentPosition)
            {
                // MsrState 0 on the section and 1 for Other, as CalcXSecDirect (the cross-section
                // or the other direction rule) and XSecWidthCalcCore read it.
                this.XMeasurePntBM.MsrState = 0;
                this.XMeasurePntBS.MsrState = 0;
                this.XMeasurePnt.MsrState = 0;
            }
            else
            {
                this.XMeasurePntBM.MsrState = 1;
                this.XMeasurePntBS.MsrState = 1;
                this.XMeasurePnt.MsrState = 1;
            }
        }
        /// <summary>
        /// XMeasureControlに登録
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="tsRawData"></param>
        internal void AddToDB(XMeasurePnt pt, TSRawData tsRawData)
        {
            // The IDs are read at call time, so the line and the station should be stored before
            // points are added.
            pt.XMeasurePntsID = this.XMeasurePnts.XMeasurePntsID;
            tsRawData.StationID = this.Station.StationID;
            this.XMeasureControl.AddToDB(this.Station, pt, tsRawData);
        }
        /// <summary>
        /// Stationを登録
        /// </summary>
        internal void AddToDBLocalStation()
        {
            // Errors are shown to the user and swallowed, so the caller carries on whether or not
            // the station was stored.
            try
            {
                StationControl.AddToDBLocalStation(this.DataCenter, this.Station);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        /// <summary>
        /// XMeasurePntsを記録
        /// </summary>
        public void UpdateToDB_Pnts()
        {
            this.XMeasureControl.UpdateToDB(this.XMeasurePnts);
        }
        /// <summary>
        /// BSの情報の初期化
        /// </summary>
        /// <param name="bsPoint"></param>
        public void InitXMeasurePntBS(BSPointData bsPoint)
        {
            // SetMsrState also resets the benchmark and offset points, not just the backsight.
            this.XMeasurePntBS.BackSight = true;
            SetMsrState();
            this.XMeasurePntBS.StakeLen = HeightStake;
            this.XMeasurePntBS.ParentID = bsPoint.ParentID;
            this.XMeasurePntBS.PointType = bsPoint.PointType;
            this.XMeasurePntBS.TPNumber = -1;
            // The backsight takes its parent and type from bsPoint, keeps no TP number (-1) or
            // side (-1), and is flagged NoSortFlag.
            this.XMeasurePntBS.NoSortFlag = true;
            this.XMeasurePntBS.LeftSide = -1;
            this.TSRawDataBS.CoordID = 0;
        }
        /// <summary>
        /// BMの情報の初期化
        /// </summary>
        public void InitXMeasurePntBM()
        {
            // The benchmark is not a backsight, has no stake height or parent, and takes the
            // BenchMark type.
            this.XMeasurePntBM.BackSight = false;
            SetMsrState();
            this.XMeasurePntBM.StakeLen = Distance.DataEmpty;
            this.XMeasurePntBM.PointType = (int)XSectionBSPoint.BenchMark;
            this.XMeasurePntBM.ParentID = null;
            this.XMeasurePntBM.TPNumber = -1;
            this.XMeasurePntBM.NoSortFlag = false;
            this.XMeasurePntBM.LeftSide = -1;
            this.TSRawDataBM.CoordID = 0;
        }
        /// <summary>
        /// TP名を設定
        /// </summary>
        public bool CreateTPNumber()
        {
            // The next number is one past the highest existing TP number below 30, e.g. existing
            // 0, 1 and 4 give 5; with none found the number is 0.
            int tpNum = 0;
            var xPnts = this.XMeasureControl.SearchDbByNameAndType(this.XMeasurePnts.XMeasurePntsID, (int)XSectionPointType.TurningPoint);
            if (null != xPnts)
            {
                var xPntsFind = xPnts.FindAll(x => x.TPNumber < 30);
                if (null != xPntsFind && 0 < xPntsFind.Count)
                {
                    // Exactly 20 such turning points blocks a new one and leaves TPNumber
                    // unchanged.
                    if (20 == xPntsFind.Count)
                    {
                        // 20点以上の場合は設定不可
                        return false;
                    }
                    // Comparing y to x sorts descending, so index 0 holds the highest number.
                    xPntsFind.Sort((x, y) =>
                    {
                        return y.TPNumber - x.TPNumber;
                    });
                    tpNum = xPntsFind[0].TPNumber + 1;
                }
            }

            this.TPNumber = tpNum;

            return true;
        }
        /// <summary>
        /// XSection計測終了
        /// </summary>
        /// <returns></returns>
        public async Task<bool> EndXSection()
        {
            // Asks one of two confirmations depending on whether the line has a center point, and
            // returns the user's answer.
            var mgr = new XSecWidthCalc(this.DataCenter);
            var center = mgr.FindCenter(this.XMeasurePnts);
            if (!XSecWidthCalc.IsExistCenter(this.XMeasurePnts, center))
            {
                return await MesBox.ShowQuestionAsync(Properties.Resources.SurveyXSectionWidthMessage_EndSurveyCenter);
            }
            
            return await MesBox.ShowQuestionAsync(Properties.Resources.SurveyXSectionWidthMessage_EndSurvey);
        }
    }

    /// <summary>
    /// BS位置データ
    /// </summary>
    public class BSPointData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BSPointData()
        {
            // Defaults mean a center backsight with no parent, no stake height and no TP number.
            this.XSectionBSPoint = XSectionBSPoint.Center;
            this.ParentID = null;
            this.PointType = 0;
            this.HeightStake = Distance.DataEmpty;
            this.XMeasurePntID = 0;
            this.TPNumber = -1;
        }
        /// <summary>
        /// BSの位置
        /// </summary>
        public XSectionBSPoint XSectionBSPoint { get; set; }
        /// <summary>
        /// XMesrePntの親ID
        /// </summary>
        public int? ParentID { get; set; }
        /// <summary>
        /// 点の種類
        /// </summary>
        public int PointType { get; set; }
        /// <summary>
        /// 杭高さ
        /// </summary>
        public Distance HeightStake { get; set; }
        /// <summary>
        /// XMesrePntID
        /// </summary>
        public int XMeasurePntID { get; set; }
        /// <summary>
        /// 点番号
        /// </summary>
        public int TPNumber { get; set; }
    }

    /// <summary>
    /// 電柱マップ
    /// </summary>
    public class PoleMapData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PoleMapData()
        {
            // Vector is not set here, so it keeps false.
            this.XMeasureTapeOffset = new XMeasureTapeOffset();
            this.CadPointEntity = null;
        }
        /// <summary>
        /// 巻尺計測情報
        /// </summary>
        public XMeasureTapeOffset XMeasureTapeOffset { get; set; }
        /// <summary>
        /// 図形情報
        /// </summary>
        public Cad.CadPointEntity CadPointEntity { get; set; }
        /// <summary>
        /// 描画物の判定フラグ
        /// true:ベクター図形
        /// false:ビットマップ
        /// </summary>
        public bool Vector { get; set; }
    }
}
