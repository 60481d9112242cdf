using ObveDex.Mobile.Common;



namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ステークアウトの結果表示用の地図
    /// </summary>
    public class StakeoutResultMapView : BaseCoordSelectMapView
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="stakeoutData"></param>
        public StakeoutResultMapView(DataCenter dataCenter, StakeoutLogic stakeoutData)
            : base(dataCenter)
        {
        }
    }
}
