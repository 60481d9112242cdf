/*
 * Produces the coordinate list and the detail rows for the cross-section coordinate screens. The
 * list comes from an internal DataEditXSecCoordListView that is rebuilt each time ViewList is
 * read. SetViewCoordDetail turns a selected row's DbCoordinate into measure coordinate, measure
 * data and note rows.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class XSecCoordEditDetail : BaseLogicData
    {

        #region Constructor

        //コンストラクタ
        public XSecCoordEditDetail(DataCenter dataCenter) : base(dataCenter)
        {
            // The list view is created here and used only through ViewList.
            Data = new DataEditXSecCoordListView( dataCenter);
        }
        #endregion Constructor

        #region 設定プロパティ

         /// <summary>
        /// 表示用データクラスへの参照を設定または取得します。
        /// </summary>
        private DataEditXSecCoordListView Data { get; set; }

        /// <summary>
        /// 一覧表示データを取得します。
        /// </summary>
        public List<BaseViewObject> ViewList
        {
            // Each read reruns ReinitializeListView, so the returned list reflects the current
            // ListXSec; if the rebuild fails, null is returned.
            get { return (Data != null && Data.ReinitializeListView()) ? Data.ViewList : null; }
        }

        #endregion 設定プロパティ

        #region 画面情報のGet/Set

        /// <summary>
        /// 明細情報を設定
        /// </summary>
        /// <returns></returns>
        public bool SetViewCoordDetail(BaseViewObject input, ref List<BaseViewObject> listViewDetail)
        {
            //画面で選択は明細情報取得
            DbCoordinate selecteditem = GetInstance(input);
            // Returns false, leaving listViewDetail untouched, when the row holds no DbCoordinate
            // or the target list is null.
            if (selecteditem != null && listViewDetail != null)
            {
                listViewDetail.Clear();
                // The DbCoordinate is converted so that its Coordinate can be formatted by
                // AddList_Coord.
                SurveyCoordinate coord = CoordinateControl.ConvertToSurveyCoordinate(selecteditem);

                // Rows are appended in order: measure coordinate, then measure data for the
                // CoordID, then the note.
                DataEditXSecRoadDataEditDetailView.AddList_Coord(AppResources.CommonDetail_MeasureCoord, selecteditem.PointCtrl.PointName, coord.Coordinate, ref listViewDetail);
                DataEditXSecRoadDataEditDetailView.AddList_MeasureData(this.DataCenter, selecteditem.CoordID, ref  listViewDetail);
                ListTool.AddList(AppResources.CommonDetail_Note, selecteditem.Note, ref listViewDetail);

                return true;
            }

            return false;
        }
        #endregion 画面情報のGet/Set

        #region Private Method

        /// <summary>
        /// 入力データの変換
        /// </summary>
        /// <returns>アイテム情報取得</returns>
        private static DbCoordinate GetInstance(BaseViewObject input)
        {
            // Null at any level, or data of another type, yields null.
            if (input != null && 
                input.SelectItemData != null && 
                input.SelectItemData.Data != null)
            {
                return input.SelectItemData.Data as DbCoordinate;
            }
            return null;
        }
        #endregion Private Method
    }
}
