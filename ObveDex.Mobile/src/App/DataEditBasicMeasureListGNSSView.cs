/*
 * Shows the GNSS list of basic measurement data and lets the user delete an entry after
 * confirming. GetData turns the logic data into a DataEditBasicMeasureData, stores it and fills
 * the view list from it. ReInitializeListView later uses that stored instance to rebuild the list
 * after a change. Delete picks one of three removal routes from the IDs it receives, and each
 * route asks the user first and returns whether anything was removed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using res = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 計測データ 一覧画面
    /// </summary>
    public class DataEditBasicMeasureListGNSSView : BaseListView
    {
        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンターへの参照</param>
        public DataEditBasicMeasureListGNSSView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            // 画面タイトルの初期化
            ViewTitle = res.DataEditSubMenu_BasicMeasure;

            // リスト上部の表示制御
            ViewListTop = new List<BaseViewObject>();
            ViewBasicMsrName = new ViewTitle();
            ViewBasicMsrName.TextMain = res.DataEditBasicMsr_DataList;

            ViewListTop.Add(ViewBasicMsrName);
        }

        #endregion

        #region Property

        /// <summary>基本計測点データ</summary>
        private ViewTitle ViewBasicMsrName { get; set; }

        /// <summary>
        /// Set only by GetData when a list is supplied; ReInitializeListView relies on an earlier
        /// GetData call having set it.
        /// </summary>
        private DataEditBasicMeasureData BasicMeasureData { get; set; }


        /// <summary>ポップアップメニュー</summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // A new list is built on every read, in the same order as the PopupMenuItem enum:
                // Detail, Delete, Edit.
                List<SelectItemData> retList = new List<SelectItemData>();
                SelectItemData.AddMenuItem(res.CommonMenuItem_Detail, PopupMenuItem.Detail, ref retList);
                SelectItemData.AddMenuItem(res.CommonMenuItem_Delete, PopupMenuItem.Delete, ref retList);
                SelectItemData.AddMenuItem(res.CommonMenuItem_Edit, PopupMenuItem.Edit, ref retList);
                return retList;
            }
        }

        #endregion

        #region Enum

        #endregion

        #region Event

        #endregion

        #region Method

        /// <summary>ビューリストを取得する</summary>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            DataEditBasicMeasureData pointData = DataEditBasicMeasureData.GetInstance(data);

            // Returns false when the data cannot be read as basic measurement data, and the view
            // list is left unchanged.
            if (pointData != null)
            {
                // With a null list the method still returns true, but it neither stores the data
                // nor fills anything.
                if (viewList != null)
                {
                    this.BasicMeasureData = pointData;

                    // The list is cleared first so that a rebuild replaces the rows instead of
                    // appending to them.
                    viewList.Clear();
                    pointData.SetViewListAll(ref viewList);
                }
                return true;
            }
            return false;
        }


        /// <summary>削除メニュー押下</summary>
        public async Task<bool> Delete(int basicMsrPntID, int? gnssRawDataID, int? tsRawID)
        {
            // The IDs are tried in a fixed order: a positive point ID wins over the GNSS ID, which
            // wins over the TS ID. For example, Delete(0, 5, 7) skips the point branch because 0
            // is not positive and deletes by GNSS ID 5, so the TS ID 7 is ignored.
            if (basicMsrPntID > 0)
            {
                return await Delete_BasicMeasure(this.DataCenter, basicMsrPntID);
            }

            if (gnssRawDataID != null)
            {
                return await Delete_OtherMeasure(this.DataCenter, (int)gnssRawDataID);
            }
            if (tsRawID != null)
            {
                return await Delete_OtherMeasureTS(this.DataCenter, (int)tsRawID);
            }

            return false;
        }

        /// <summary>削除処理</summary>
        private static async Task<bool> Delete_BasicMeasure(DataCenter dataCenter, int basicMsrPntID)
        {
            string name = string.Empty;
            string name1 = string.Empty;
            string name2 = string.Empty;
            DbTSRawData rawTs = null;
            DbGPSRawData rawGnss = null;

            // Fills the three names and the TS and GNSS raw records of the point through its ref
            // arguments.
            BasicMeasureControl.GetRawData(dataCenter, basicMsrPntID, ref name1, ref name2, ref name, ref rawTs, ref rawGnss);

            // Deletion is offered only when the point has at least one raw record; otherwise false
            // is returned without asking. The confirmation text shows name1.
            if (rawTs != null || rawGnss != null)
            {
                if (await MesBox.ShowQuestionAsync(string.Format(res.CommonMessage_DeleteData, name1)))
                {
                    BasicMeasureControl.Delete_BasicMeasurePnt(dataCenter, basicMsrPntID);
                    return true;
                }
            }

            return false;
        }
        /// <summary>削除処理</summary>
        private static async Task<bool> Delete_OtherMeasure(DataCenter dataCenter, int gnssRawDataID)
        {
            // Finds the coordinate linked to this GNSS raw record; deletion removes that
            // coordinate by its CoordID, not by the raw record ID.
            var coord = CoordinateControl.SearchCoordinateByGNSSRawDataID(dataCenter, gnssRawDataID);
            if (coord != null)
            {
                if (await MesBox.ShowQuestionAsync(string.Format(res.CommonMessage_DeleteData, coord.PointName)))
                {
                    CoordinateControl.DeleteCoordinate(dataCenter, coord.CoordID);
                    return true;
                }
            }

            return false;
        }
        /// <summary>削除処理</summary>
        private static async Task<bool> Delete_OtherMeasureTS(DataCenter dataCenter, int tsRawDataID)
        {
            // Same flow as Delete_OtherMeasure, but the coordinate is found through the TS raw
            // record ID.
            var coord = CoordinateControl.SearchCoordinateByTSRawDataID(dataCenter, tsRawDataID);
            if (coord != null)
            {
                if (await MesBox.ShowQuestionAsync(string.Format(res.CommonMessage_DeleteData, coord.PointName)))
                {
                    CoordinateControl.DeleteCoordinate(dataCenter, coord.CoordID);
                    return true;
                }
            }

            return false;
        }

        /// <summary>リストビューを再設定</summary>
        public bool ReInitializeListView()
        {
            // The current list object is passed in, so GetData clears and refills it in place
            // before it is assigned back.
            List<BaseViewObject> viewList = ViewList;

            if (GetData(BasicMeasureData, ref viewList))
            {
                ViewList = viewList;
                return true;
            }
            return false;
        }

        #endregion

        #region メニュー項目
        public enum PopupMenuItem
        {
            Detail, // 詳細
            Delete, // 削除 
            Edit, // 編集
        } 
        #endregion
    }
}
