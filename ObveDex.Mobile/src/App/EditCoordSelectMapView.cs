namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 編集で使用する座標検索マップ
    /// </summary>
    public class EditCoordSelectMapView : CoordSelectMapView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public EditCoordSelectMapView(DataCenter dataCenter)
            : base(dataCenter)
        {
            // Turns on the Delete item in the options menu for editing.
            UseSelectDelete = true;
        }
    }
}
