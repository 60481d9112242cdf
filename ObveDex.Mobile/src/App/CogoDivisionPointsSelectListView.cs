/*
 * Shows the stakeout infos of a division logic as a checkable list and turns the checked ones into
 * coordinates. ChangeCheckedState flips the Checked flag on the StakeoutInfo behind a row, then
 * rebuilds the rows through OnInitialzeView, which refills ViewList in place through
 * ReinitializeListViewMain. IsOKEnabled reports whether any entry is checked, and DoWork collects
 * the TargetCoordinate of each checked entry. The check state is kept on the StakeoutInfo objects
 * held by the logic, so the map view in this document, built on the same kind of logic, reads and
 * writes the same flags.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// CogoDivisionPointsSelectListView
    /// </summary>
    public class CogoDivisionPointsSelectListView : BaseView
    {
        #region private instance properties

        /// <summary>
        /// BaseStakeoutDivisionLogic
        /// </summary>
        BaseStakeoutDivisionLogic Data { get; set; }
        #endregion

        #region public instance constructor

        /// <summary>
        /// CogoDivisionPointsSelectListViewのインスタンスを生成します
        /// </summary>
        public CogoDivisionPointsSelectListView(BaseStakeoutDivisionLogic data)
        {
            Data = data;
            ViewTitle = App.Properties.Resources.MainMenu_Cogo_Division;
        }

        #endregion

        #region public instance method

        /// <summary>
        /// チェック状態を変更します。
        /// </summary>
        /// <param name="item">チェック状態を変更する対象</param>
        public bool ChangeCheckedState(ViewObject item)
        {
            // Returns false without changing anything when the row, the logic or its list is null;
            // a row whose data is not a StakeoutInfo also gives false.
            if (item != null && Data != null && Data.StakeoutInfos != null)
            {
                StakeoutInfo divPointItem = item.SelectItemData.Data as StakeoutInfo;
                if (divPointItem != null)
                {
                    divPointItem.Checked = !divPointItem.Checked;
                    // Find compares by reference, so info is divPointItem itself when the row came
                    // from this list, as the rows built by ReinitializeListViewMain do.
                    StakeoutInfo info = Data.StakeoutInfos.Find((StakeoutInfo input) => (input == divPointItem));
                    if (info != null)
                    {
                        info.Checked = divPointItem.Checked;
                    }

                    // The rows are rebuilt so the row image switches between CheckOn and CheckOff
                    // to match the new state.
                    OnInitialzeView();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ListViewの初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // ViewList goes through a local because a property cannot be passed by ref; it is
            // stored back only when the helper returns true, that is when StakeoutInfos is not
            // null.
            List<BaseViewObject> viewList = ViewList;
            if (ReinitializeListViewMain(Data.StakeoutInfos, ref viewList))
            {
                ViewList = viewList;
            }
        }

        #endregion

        #region private static method

        /// <summary>
        /// 分割位置リストを再初期化します。
        /// </summary>
        /// <param name="pointList">分割位置リスト。</param>
        /// <param name="list">リスト。</param>
        static bool ReinitializeListViewMain(List<StakeoutInfo> pointList, ref List<BaseViewObject> list)
        {
            // A null pointList leaves the list untouched and returns false; otherwise the list is
            // created or cleared and refilled, so an empty pointList yields an empty list and
            // true.
            if (pointList != null)
            {
                if (list == null)
                {
                    list = new List<BaseViewObject>();
                }
                else
                {
                    list.Clear();
                }

                CoordinateResources coordinateRes = new CoordinateResources();
                foreach (StakeoutInfo item in pointList)
                {
                    if (item != null)
                    {
                        // Each row keeps the StakeoutInfo itself as its data, which
                        // ChangeCheckedState reads back through SelectItemData.Data; null entries
                        // get no row.
                        ViewObject viewObj = new ViewObject();
                        viewObj.SetData(item, string.Empty);
                        viewObj.TextMain = item.TargetCoordinate.PointName;
                        viewObj.TextSub = ListTool.GetStringCoordinate(item.TargetCoordinate.Coordinate, coordinateRes);
                        viewObj.ViewControlType = ViewControlType.ListView;
                        viewObj.Image = item.Checked ? AppResources.GetImage(Resource.Drawable.CheckOn) : AppResources.GetImage(Resource.Drawable.CheckOff);
                        list.Add(viewObj);
                    }
                }

                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// チェックされた座標のリストを取得します。
        /// </summary>
        public List<SurveyCoordinate> DoWork()
        {
            // Returns null when the logic or its list is null and also when the list is empty,
            // because the result list is created inside the loop; entries with none checked give
            // an empty list, and three entries with only the second checked give a one-element
            // list.
            List<SurveyCoordinate> calcCoordinates = null;
            BaseStakeoutDivisionLogic data = Data;
            if (data != null)
            {
                if (data.StakeoutInfos != null)
                {
                    foreach (StakeoutInfo item in data.StakeoutInfos)
                    {
                        if (calcCoordinates == null)
                        {
                            calcCoordinates = new List<SurveyCoordinate>();
                        }

                        if (item.Checked == true)
                        {
                            calcCoordinates.Add(item.TargetCoordinate);
                        }
                    }
                }
            }
            return calcCoordinates;
        }

        /// <summary>
        /// OKボタン有効判定
        /// </summary>
        public bool IsOKEnabled
        {
            get
            {
                if (Data != null)
                {
                    if (Data.StakeoutInfos != null)
                    {
                        // An empty list gives false; one checked entry is enough for true.
                        return Data.StakeoutInfos.Exists((StakeoutInfo input) => (input.Checked));
                    }
                }

                return false;
            }
        }
    }
}
