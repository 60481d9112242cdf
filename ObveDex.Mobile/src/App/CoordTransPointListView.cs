/*
 * Shows the list of known points used for coordinate transformation, filled from TransCoordData by
 * SetItems. ChangeCheckedState flips the Checked flag of the tapped point and copies it to the
 * matching entry in TransCoordData.CoordList. It then reruns the transformation calculation and
 * rebuilds the list so the displayed results match the new selection.
 */
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Common.TransCoord;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標変換の既知点リスト画面
    /// </summary>
    public class CoordTransPointListView : BaseCoordTransPointView
    {
        public CoordTransPointListView(DataCenter dataCenter)
            : base(dataCenter)
        {
            ReinitializeListView();
        }

        #region BaseViewObject

        public override bool ReinitializeListView()
        {
            return SetItems(TransCoordData, false);
        }

        public override void OnInitialzeView()
        {
            this.MapInfo.VisibleCadControl = false;
        }

        #endregion

        #region 表示/非表示切替

        /// <summary>
        /// 計測フラグを変更
        /// </summary>
        public bool ChangeCheckedState(ViewObject item)
        {
            // Returns false when the item or TransCoordData is null, or when the row's data is not
            // a KnownCoord.
            if (item != null &&
                this.TransCoordData != null)
            {
                var transItem = item.SelectItemData.Data as KnownCoord;

                if (transItem != null)
                {
                    transItem.Checked = !transItem.Checked;

                    // 同じ座標を探し、フラグ切り替え
                    this.TransCoordData.CoordList.Find(input => { return input == transItem; }).Checked = transItem.Checked;

                    // The calculation must run after the flag is copied into CoordList, and the
                    // list is rebuilt afterwards so the rows show the recalculated values.
                    DoCalc();

                    ReinitializeListView();
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region ToString()Local

        /// <summary>
        /// Maps each conversion type to a fixed Japanese label; any other value gives an empty
        /// string.
        /// </summary>
        string ToString(ConverType type)
        {
            switch (type)
            {
                case ConverType.XYHConvert:
                    return "座標・標高変換に使用する";
                case ConverType.XYConvert:
                    return "座標変換に使用する";
                case ConverType.HConvert:
                    return "標高変換に使用する";
                case ConverType.None:
                    return "座標変換に使用しない";
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
