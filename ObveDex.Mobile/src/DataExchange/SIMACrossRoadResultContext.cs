using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMA横断面成果管理(エクスポート)
    /// </summary>
    class SIMACrossRoadResultContext : Context
    {
        /// <summary>
        /// エクスポート処理
        /// </summary>
        /// <param name="param"></param>
        /// <param name="stream"></param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            // All of the export work, including the ERR_NODATA check, is done in the state.
            State state = new SIMACrossRoadResultState();
            ExportModule(state, param, stream);
        }
    }
}
