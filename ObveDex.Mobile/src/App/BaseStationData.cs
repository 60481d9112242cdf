/*
 * Holds the inputs for setting up a new instrument station: calculation dimension, instrument
 * coordinate, instrument height, backsight azimuth and one raw total-station reading. The current
 * station itself is not kept here but passed through to the shared DataCenter. A guarded setter
 * keeps the control/benchmark flag from being switched to True except straight after a Reset.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 器械点新規作成ロジック用データ
    /// </summary>
    public class BaseStationData : BaseLogicData
    {
        /// <summary>
        /// 座標の種類
        /// </summary>
        private StationCoordCheckTool.ControlAndBMPointType m_IsUseControlAndBMPoint;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenterインスタンス</param>
        public BaseStationData(DataCenter dataCenter)
            : base(dataCenter)
        {
            // Starts in 3D mode with every axis of the instrument coordinate set to DataEmpty, so
            // nothing counts as a known position until one is assigned; height and azimuth start
            // at zero.
            Dimention = Dimention.Dimention_3D;
            CoordInst = new SurveyCoordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            HeightInstrument = 0;
            AngleBS = 0;
            TSRawData = new TSRawData();
        }

        /// <summary>
        /// TS生データ
        /// </summary>
        public TSRawData TSRawData { get; set; }

        /// <summary>
        /// 器械点
        /// </summary>
        /// <value>
        /// 器械点が未設定の場合は<see cref="Station.IsExistStationData"/>がFalse
        /// </value>
        public Station Station
        {
            // Reads and writes DataCenter.CurrentStation directly, so a new value here is what
            // every other user of the same DataCenter sees.
            get { return DataCenter.CurrentStation; }
            set { DataCenter.CurrentStation = value; }
        }

        /// <summary>
        /// 計算方式
        /// </summary>
        public Dimention Dimention { get; set; }

        /// <summary>
        /// 器械点座標
        /// </summary>
        public SurveyCoordinate CoordInst { get; set; }

        /// <summary>
        /// 器械高
        /// </summary>
        public Distance HeightInstrument { get; set; }

        /// <summary>
        /// BS点方位角
        /// </summary>
        public Angle AngleBS { get; set; }

        /// <summary>
        /// 画面の[基準方向観測あり]の値
        /// </summary>
        internal StationCoordCheckTool.ControlAndBMPointType IsUseControlAndBMPoint
        {
            get
            {
                return m_IsUseControlAndBMPoint;
            }
            set
            {
                // Values other than False, Reset and True are ignored and leave the stored state
                // unchanged.
                switch (value)
                {
                    case StationCoordCheckTool.ControlAndBMPointType.False:
                        m_IsUseControlAndBMPoint = value;
                        break;
                    case StationCoordCheckTool.ControlAndBMPointType.Reset:
                        m_IsUseControlAndBMPoint = value;
                        break;
                    case StationCoordCheckTool.ControlAndBMPointType.True:
                        // True is accepted only when the current state is Reset. For example,
                        // Reset then True gives True, but False then True stays False until Reset
                        // is assigned again.
                        if (m_IsUseControlAndBMPoint == StationCoordCheckTool.ControlAndBMPointType.Reset)
                        {
                            m_IsUseControlAndBMPoint = value;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// TSコントロールをフォームで起動しているが
        /// </summary>
        /// <remarks>
        /// CalcHC か　TracやNavi, IRなどから起動されているかがわかるフラグ
        /// フォームで測定の場合はTSコントロールを起動後はMeasEndされるまで経過画面が返ってこない。
        /// そのためTracなどのView経由で起動した場合は必ずFalseを設定してください。
        /// </remarks>
        public bool IsFormCtrl { get; set; }
    }
}
