/*
 * Holds the state for setting up a station on a known point with a backsight coordinate. The
 * constructor sets starting values, then reads StationSetupPrmIO and applies it through
 * SetParameter, and ReloadParameter repeats that read later. Stored settings reach this object
 * only through SetParameter, which is also the only place DiffHD and DiffVD change.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class StationKnownPointLogicData : BaseStationData
    {
        /// <summary>
        /// 標準高
        /// </summary>
        public Distance HeightTarget { get; set; }
        /// <summary>
        /// 入力したターゲット高で器械高を計算をおこなうかどうか
        /// </summary>
        public bool CalcHeightInstrument { get; set; }
        /// <summary>
        /// 据付方法
        /// </summary>
        public StationSetupPrmIO.Station_SetupWay StationSetupWay { get;  set; }
        /// <summary>
        ///参照方位点許容差距離（平面位）
        /// </summary>
        public Distance DiffHD { get;  private set; }
        /// <summary>
        /// 参照方位点許容差距離（高低）
        /// </summary>
        public Distance DiffVD { get;  private set; }
        public SurveyCoordinate CoordBS { get; set; }

        public StationKnownPointLogicData(DataCenter dataCenter, bool isFormCtrl):
            base(dataCenter)
        {
            // SetParameter does not touch CoordBS or HeightTarget, so these starting values hold
            // until callers set them. CalcHeightInstrument and StationSetupWay are overwritten a
            // few lines below, because the freshly made prm is never null.
            CoordBS = new SurveyCoordinate();
            HeightTarget = 0;
            CalcHeightInstrument = false;
            StationSetupWay = StationSetupPrmIO.Station_SetupWay.Coordinate;
            IsFormCtrl = isFormCtrl;
            StationSetupPrmIO prm = new StationSetupPrmIO();
            prm.Read();
            SetParameter(prm);
        }


        /// <summary>
        /// パラメータリロード
        /// </summary>
        /// <returns></returns>
        public bool ReloadParameter()
        {
            // Reads a fresh instance each time, so settings saved since construction are picked
            // up. The result is SetParameter's, which is true for this non-null instance.
            StationSetupPrmIO prm = new StationSetupPrmIO();
            prm.Read();
            return SetParameter(prm);
        }
        /// <summary>
        /// パラメータから読み込む
        /// </summary>
        /// <returns></returns>
        public bool SetParameter(StationSetupPrmIO prm)
        {
            // A null argument leaves every property as it was and returns false.
            if (prm != null)
            {
                this.Dimention = prm.Dimention;
                this.CalcHeightInstrument = prm.CalcHeightInstrument;
                this.StationSetupWay = prm.StationSetupWay;
                DiffHD = prm.DiffHD;
                DiffVD = prm.DiffVD;
                return true;
            }
            return false;
        }
    }
}
