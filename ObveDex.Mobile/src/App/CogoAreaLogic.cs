/*
 * Holds the DataCenter and one AreaMapList, and builds the area input view and the area result
 * view from them. Both views receive the list object held at the time of the call.
 */
namespace ObveDex.Mobile.App
{
    using System.Collections.Generic;

    /// <summary>
    /// The list is created empty in the constructor and can be replaced through the public setter.
    /// </summary>
    public class CogoAreaLogic
    {
        /// <summary>面積計算データ</summary>
        protected DataCenter DataCenter { get; private set; }

        public CogoAreaLogic(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;

            this.AreaMapList = new List<CogoAreaMapData>();
        }

        public List<CogoAreaMapData> AreaMapList { get; set; }

        public CogoAreaInputView GetCalcAreaInputView()
        {
            // The view is given this list object, so points it adds go into the same list instance
            // unless the view replaces it.
            return new CogoAreaInputView(this.DataCenter, this.AreaMapList);
        }

        public CogoAreaResultView GetCalcAreaResultView()
        {
            return new CogoAreaResultView(this.DataCenter, this.AreaMapList);
        }
    }
}
