/*
 * Lists every road-plan cross-section and supplies the popup menu, option menu and delete steps
 * for a chosen row. GetData clears the caller's list and refills it with all entries from
 * RoadPlanXSectionData. SetPopupMenu records whether the touched row carries an image, and the
 * PopupMenu getter reads that flag, so SetPopupMenu must run before the menu is built for Edit and
 * Delete to appear. Deletion comes in two calls: IsDelete asks the user to confirm, then Delete
 * removes the cross-section and sets up the edit tool's data again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>横断図入力リスト画像入力</summary>
    public class RoadPlanXSectionListView : BaseRoadPlanListView
    {
        /// <summary>ポップメニュー描画フラグ</summary>
        private bool m_IsOnXSectionFormData = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">管理PJ</param>
        /// <param name="data">ロジックデータ</param>
        public RoadPlanXSectionListView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            // Only the title is set here; list contents come from GetData.
            this.ViewTitle = Properties.Resources.RoadPlanSubMenu_XSectionData;
        }

        /// <summary>
        /// データ取得
        /// データリストを取得したら、リストビューに描画する分の要素を取得して、呼出し元に返却します。
        /// </summary>
        /// <param name="data">[IN]ロジックデータ</param>
        /// <param name="viewList">[OUT]描画用データリスト</param>
        /// <returns>true:取得成功, false:取得失敗</returns>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            // 取得したロジックデータがnullでないかを確認する。
            RoadPlanXSectionData data0 = RoadPlanXSectionData.GetInstance(data);
            // A null from GetInstance means the logic data is not cross-section data.
            if (data0 != null)
            {
                // 呼出し元から、返却用のリストデータがnullでないかを確認する。
                if (viewList != null)
                {
                    //返却用リストを空に
                    viewList.Clear();

                    // 画面描画用のデータを引数リストに詰める。
                    data0.SetViewXSectionListAll(ref viewList);
                }

                // True whenever the data resolved, even if viewList was null and nothing was
                // filled.
                return true;
            }

            return false;
        }

        #region ポップアップメニュー

        /// <summary>削除、編集を押すことができるかどうか</summary>
        private bool VisiblePopupMenu
        {
            get
            {
                // Both conditions are needed: a Muramasa job alone, or an image alone, yields
                // false.
                if (this.DataCenter.JobInfo.JobType == JobType.Muramasa && m_IsOnXSectionFormData)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>ポップアップメニュー</summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // A new list is built on each read, so the menu follows the flag as it stands at
                // that moment.
                List<SelectItemData> items = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref items);
                // Edit and Delete sit between Detail and Map only when allowed, e.g. a Muramasa
                // job with an imaged row gives Detail, Edit, Delete, Map; otherwise Detail, Map.
                if (VisiblePopupMenu)
                {
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref items);
                    SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref items);
                }
                SelectItemData.AddMenuItem(Properties.Resources.RoadManagerMap_XSection, PopupMenuItem.Map, ref items);
                return items;
            }
        }

        /// <summary>ポップアップメニューで選択した時のForm</summary>
        public enum PopupMenuItem : int
        {
            /// <summary>詳細表示</summary>
            Detail,
            /// <summary>編集</summary>
            Edit,
            /// <summary>削除</summary>
            Delete,
            /// <summary>図面</summary>
            Map,
        };

        #endregion ポップアップメニュー

        #region オプションメニュー

        /// <summary>オプションメニュー</summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                List<SelectItemData> items = new List<SelectItemData>();
                // Road selection is the only option item.
                SelectItemData.AddMenuItem(Properties.Resources.MainMenu_Job_RoadSelect, OptionMenuItem.RoadSelect, ref items);
                return items;
            }
        }

        /// <summary>オプションメニューで選択した時のForm</summary>
        public enum OptionMenuItem : int
        {
            /// <summary>線形選択</summary>
            RoadSelect,
        };

        #endregion オプションメニュー

        #region 操作

        /// <summary>
        /// 操作情報
        /// 編集、削除を押すことができるかどうかをのフラグ取得
        /// </summary>
        /// <param name="input">描画用インスタンス</param>
        public void SetPopupMenu(ViewDetail input)
        {
            // 横断図画像があるとき
            m_IsOnXSectionFormData = (input.Image != null);
        }

        /// <summary>
        /// 削除有無判定
        /// </summary>
        /// <param name="xSection">入力参照の横断図要素</param>
        /// <returns>削除実行時：true</returns>
        public async Task<bool> IsDelete(XSection xSection)
        {
            // A null cross-section returns false without showing a prompt.
            if (xSection != null)
            {
                // The cross-section name is formatted into the delete-confirmation text; the await
                // yields the user's yes or no.
                bool result = await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, xSection.Name));
                if (result)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="xSection">入力参照の横断図要素</param>
        /// <returns>選択した時：true</returns>
        public bool Delete(XSection xSection)
        {
            // 削除
            InputXSection.DeleteXSection(this.DataCenter, xSection);
            // The edit tool is set up from the data center after the deletion, not before it.
            XSectionEditTool.SetupData(this.DataCenter);

            // Returns true on every call that completes.
            return true;
        }
        #endregion 操作
    }
}
