/*
 * Shows the detail rows for one centerline element, chosen by index. GetData is called by the base
 * view. It recovers the element data object, picks the element at the given index from GmElemList,
 * and rebuilds the view list from that element.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路CenterLine要素一覧詳細ビュー
    /// </summary>
    public class RoadPlanCenterLineGmElementDetailView : BaseRoadPlanDetailView
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">設計データ群</param>
        /// <param name="data">追加データ</param>
        public RoadPlanCenterLineGmElementDetailView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            ViewTitle = Resources.RoadManagerCenterLine_Element;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// データ取得(親から呼ばれる)
        /// </summary>
        /// <param name="data">追加データ</param>
        /// <param name="index">取得するデータのインデックス</param>
        /// <param name="viewList">格納先</param>
        /// <returns>true:表示期待値に達した, false:表示期待値に達していない</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // GetInstance yields null when the supplied data is of another type, and the view then
            // reports no data.
            var roadPlanCenterLineGmElementData = RoadPlanCenterLineGmElementData.GetInstance(data);

            if (roadPlanCenterLineGmElementData != null)
            {
                // The index refers to the sorted, zero-length-filtered list built by
                // SetViewElementList.
                var gmElem = Util.Find(roadPlanCenterLineGmElementData.GmElemList, index);
                if (gmElem != null)
                {
                    if (viewList != null)
                    {
                        // SetViewElementDetail also clears the list. Its own result is ignored, so
                        // an element of an unhandled line type shows an empty list.
                        viewList.Clear();
                        roadPlanCenterLineGmElementData.SetViewElementDetail(gmElem, ref viewList);
                    }

                    // Returns true whenever the element exists, even if no target list was given.
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
