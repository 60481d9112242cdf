/*
 * Holds the state for setting up a station on a benchmark. The constructor takes the instrument
 * coordinate, instrument name and backsight angle from the current station of the DataCenter. It
 * then reads StationBenchMarkPrmIO and applies it through SetParameter.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class StationBenchmarkLogicData : BaseStationData
    {
        public StationBenchmarkLogicData(DataCenter dataCenter, bool isFormCtrl):
            base(dataCenter)
        {
            CoordInst = new SurveyCoordinate(dataCenter.CurrentStation.InstrumentCoordinate);
            CoordInst.PointName = dataCenter.CurrentStation.InstrumentName;
            // The benchmark keeps the station's orientation, so the held backsight angle is its own.
            AngleBS = dataCenter.CurrentStation.BackSightAngle;
            StationBenchMarkPrmIO prm = new StationBenchMarkPrmIO();
            prm.Read();
            SetParameter(prm);
            IsFormCtrl = isFormCtrl;
        }

        #region プロパティ
        public SurveyCoordinate CoordBenchmark { get; set; }
        public StationBenchMarkPrmIO.BenchMarkWay BenchMarkWay { get;  set; }

        #endregion

        #region メソッド
        /// <summary>
        /// パラメータから読み込む
        /// </summary>
        /// <returns></returns>
        public bool SetParameter(StationBenchMarkPrmIO prm)
        {
            // A null parameter object changes nothing and returns false. Otherwise the instrument
            // height is reset to 0, the mode is forced to 3D and the benchmark coordinate is
            // replaced, so calling this again discards a benchmark already set. Only the method
            // comes from prm.
            if (prm != null)
            {
                HeightInstrument = 0;
                Dimention = Dimention.Dimention_3D;

                CoordBenchmark = new SurveyCoordinate();
                BenchMarkWay = prm.BenchMarkType;
                return true;
            }
            return false;
        }
        #endregion
    }
}
