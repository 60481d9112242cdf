/*
 * Backs the list screen of center-line input elements. GetData titles the view after the current
 * horizontal method and has the element data fill the rows, while the option and popup menus pair
 * resource labels with enum values. Deletion is split by record kind: both delete methods refuse
 * the first entry, ask for confirmation naming the point, and then hand the record to a
 * CenterLineTool built on the same DataCenter. IsExsitElementPnt asks the database whether the
 * current horizontal has any element point.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class RoadPlanCenterLineInputElementListView : BaseListView
    {
        public enum OptionMenuItem
        {
            Map = 0,
        }

        public enum PopupMenuItem
        {
            Detail = 0,
            Edit = 1,
            Delete = 2,
            Insert = 3,
        }

        #region コンストラクタ

        public RoadPlanCenterLineInputElementListView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
        }

        #endregion

        #region overrideメソッド

        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // The title is set before the instance check, so it is updated even when GetData
            // returns false.
            ViewTitle = ViewHorizontalMethod.ToString(this.DataCenter);

            var view = RoadPlanCenterLineElementData.GetInstance(data);
            if (view != null)
            {
                // A null viewList skips filling but still reports success.
                if (viewList != null)
                {
                    viewList.Clear();
                    view.SetViewInputElementList(ref viewList);
                }
                return true;
            }
            return false;
        }

        #endregion

        #region イベントハンドラ

        public void ShowWarningMessage()
        {
            MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_CannotInsertBeginning);
        }

        #endregion

        #region オプションメニュー

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var list = new List<SelectItemData>();
                SelectItemData.AddMenuItem<OptionMenuItem>(Properties.Resources.RoadManagerMap_All, OptionMenuItem.Map, ref list);

                return list;
            }
        }
        #endregion

        #region ポップアップメニュー
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                var list = new List<SelectItemData>();
                // Items are added in the order of the PopupMenuItem values, Detail through Insert.
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref list);
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref list);
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref list);
                SelectItemData.AddMenuItem<PopupMenuItem>(Properties.Resources.CommonMenuItem_Insert, PopupMenuItem.Insert, ref list);

                return list;
            }
        }
        #endregion

        public bool IsExsitElementPnt
        {
            get
            {
                // Each read queries the database through DataCenter.DBConnection for the current
                // HorizontalID. A non-null first entry means at least one element point exists.
                return DbElementPnt.GetElementPntListFromDB
                    (
                        DataCenter.DBConnection,
                        DataCenter.Horizontal.HorizontalID
                    ).Find(0) != null;
            }
        }

        public async Task<bool> DeleteIPData(DbPI ip)
        {
            if (ip != null)
            {
                // PI_ID 0 marks the beginning IP, which cannot be deleted. Only the warning is
                // shown and no question is asked.
                if (ip.PI_ID == 0)
                {
                    MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_CannotDeleteBeginning);
                    return false;
                }

                var answer = await MesBox.ShowQuestionAsync(
                    string.Format(Properties.Resources.CommonMessage_DeleteData, ip.PointCtrl.PointName));
                if (answer)
                {
                    var roadPlanTool = new CenterLineTool(this.DataCenter);
                    // Once the user confirms, true is returned after the tool's asynchronous
                    // delete has completed.
                    await roadPlanTool.DeleteIPData(ip);
                    return true;
                }
            }
            return false;
        }

        public async Task<bool> DeleteElemData(DbElementPnt elemPnt, int index)
        {
            if (elemPnt != null)
            {
                // The first element is blocked either by an ElementPntID of 0 or by list position
                // 0, so either condition alone stops deletion.
                if ((elemPnt.ElementPntID == 0) || (index == 0))
                {
                    MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_CannotDeleteBeginning);
                    return false;
                }

                var answer = await MesBox.ShowQuestionAsync(
                    string.Format(Properties.Resources.CommonMessage_DeleteData, elemPnt.PointCtrl.PointName));
                if (answer)
                {
                    var roadPlanTool = new CenterLineTool(this.DataCenter);
                    // Here the result comes from the tool's synchronous DeleteElementData, so a
                    // delete that fails after confirmation returns false.
                    return roadPlanTool.DeleteElementData(elemPnt);
                }
            }
            return false;
        }
    }
}
