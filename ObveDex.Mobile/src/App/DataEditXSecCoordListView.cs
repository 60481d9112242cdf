/*
 * Lists the cross-section coordinates held in DataCenter.CoordinateControlList.ListXSec in reverse
 * order and deletes one on request. Each row carries its DbCoordinate so selection code can
 * recover it. Deleting asks the user to confirm, removes the cross-section coordinate measure
 * point linked to the coordinate's ID, and then rebuilds the list through ReinitializeListView.
 */
using Android.Graphics.Drawables;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断センター計測データ編集画面からXセクション座標データの一覧を管理するクラスです。
    /// </summary>
    public class DataEditXSecCoordListView : BaseDataEditXSecListView
    {
        #region Constructor

        public DataEditXSecCoordListView(DataCenter dataCenter)
            : base(dataCenter)
        {
            Initialize();
        }
        #endregion Constructor

        #region Private Override Method

        /// <summary>
        /// 初期化処理
        /// </summary>
        protected override void Initialize()
        {
            // Keeps the base list setup and adds this screen's title.
            base.Initialize();
            ViewTitle = AppResources.DataEditSubMenuXSection_CoordData;
        }

        public override void OnInitialzeView()
        {
            // Rebuilds the rows each time the view is initialized.
            ReinitializeListView();
        }

        protected override bool GetViewList(ref List<BaseViewObject> viewList)
        {
            if (viewList != null)
            {
                // 座標管理から横断座標を取得して ビューにセット
                int listxseccount = DataCenter.CoordinateControlList.ListXSec.Count;
                // Walks ListXSec by index and stops at the first missing entry, leaving any later
                // entries out.
                for (int count = 0; count < listxseccount; count++)
                {
                    DbCoordinate dbCoordinate = DataCenter.CoordinateControlList.ListXSec.Find(count);
                    if (dbCoordinate == null)
                    {
                        break;
                    }

                    // Inserting at position 0 reverses the order: entries A, B, C are shown as C,
                    // B, A.
                    viewList.Insert(0, DbCoordinateToViewObject(dbCoordinate));
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// DB測点座標情報クラスから表示用データクラスへの情報変換します。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static ViewObject DbCoordinateToViewObject(DbCoordinate item)
        {
            ViewObject viewObject = null;
            CoordinateResources resource = new CoordinateResources();
            // A null coordinate gives a null row.
            if (item != null)
            {
                viewObject = new ViewObject();
                // Stores the DbCoordinate as the row's data; XSecCoordEditDetail casts it back
                // when showing details.
                viewObject.SetData(item, string.Empty);
                viewObject.TextMain = item.PointCtrl.PointName;
                // The subtext is the coordinate value formatted through CoordinateResources.
                viewObject.TextSub = ListTool.GetStringCoordinate(item.CoordValue, resource);
                viewObject.ViewControlType = ViewControlType.ListView;
                viewObject.Image = AppResources.GetImage(Resource.Drawable.PointGreen);
                viewObject.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            }
            return viewObject;
        }
        #endregion Private Override Method

        #region Public Method

        /// <summary>
        /// データを削除(SurveyCoordinate)
        /// </summary>
        /// <returns></returns>
        public async Task<bool?> DeleteData(SurveyCoordinate coordInput)
        {
            // Returns false when the input is missing or the user declines; after a deletion the
            // result is that of rebuilding the list.
            bool? DeleteResult = await DeleteDataModule(DataCenter, coordInput);
            if (DeleteResult == true)
            {
                DeleteResult = ReinitializeListView();
            }
            return DeleteResult;
        }

        /// <summary>
        /// データを削除(SurveyCoordinate)
        /// </summary>
        /// <param name="coordInput"></param>
        /// <returns></returns>
        private static async Task<bool?> DeleteDataModule(DataCenter dataCenter, SurveyCoordinate coordInput)
        {
            if (dataCenter != null && coordInput != null)
            {
                // The confirmation message names the point; answering no returns false with
                // nothing deleted.
                if (await MesBox.ShowQuestionAsync(string.Format(AppResources.CommonMessage_DeleteData, coordInput.PointName)) == false)
                {
                    return false;
                }
                return DeleteDataMain(dataCenter, coordInput);
            }
            return false;
        }

        /// <summary>
        /// 横断データを削除(SurveyCoordinate)
        /// 引数のcoordInputに基づきDBからデータを削除。
        /// </summary>
        /// <param name="coordInput"></param>
        /// <returns></returns>
        private static bool DeleteDataMain(DataCenter dataCenter, SurveyCoordinate coordInput)
        {
            if (dataCenter != null && coordInput != null)
            {

                // Finds the cross-section measure point record by the coordinate's ID, then
                // deletes it through XSecCoordMeasureControl by its own ID.
                DbXSecCoordMeasurePnt dbXSecCoordMsrPnt = DbXSecCoordMeasurePnt.SearchDbByCoordID(dataCenter.DBConnection, coordInput.CoordID);

                XSecCoordMeasureControl.Delete_XSecCoordMeasurePnt(dataCenter, dbXSecCoordMsrPnt.XSecCoordMsrPntID);

                // true is returned once the delete call has been made.
                return true;
            }
            return false;
        }
        #endregion Public Method
    }
}
