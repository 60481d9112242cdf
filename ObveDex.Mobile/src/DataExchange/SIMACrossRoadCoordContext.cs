namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMAフォーマットの横断面座標エクスポートクラス
    /// </summary>
    class SIMACrossRoadCoordContext : Context
    {
        /// <summary>
        /// エクスポート処理
        /// </summary>
        /// <param name="param"></param>
        /// <param name="stream"></param>
        public override void Export(DataExchangeParam param, DataStream stream)
        {
            // The coordinate state throws ERR_NODATA before writing anything when there are no
            // cross-section coordinates.
            State state = new SIMACrossRoadCoordState();
            ExportModule(state, param, stream);
        }
    }
}
