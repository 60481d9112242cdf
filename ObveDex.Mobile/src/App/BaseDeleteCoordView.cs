/*
 * Base view for choosing coordinates to delete. It takes the deletion list from DataCenter, lets
 * the user toggle each item's check mark, and deletes every checked coordinate after a
 * confirmation dialog. ChangeCheckedState flips the flag on the item's coordinate and then calls
 * the virtual UpdateViewItem. The constructor calls the virtual ReinitializeListView once
 * CoordList is set. Both hooks do nothing here but return true, so the list display comes from
 * overrides. Delete works only on CoordList, so that list must be loaded before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標データ選択 削除View基底クラス
    /// </summary>
    public class BaseDeleteCoordView : BaseCoordSelectMapView
    {
        #region インスタンス化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">データセンター</param>
        public BaseDeleteCoordView(DataCenter data) : base(data)
        {
            // 全体の初期化
            Initialize();

            // 座標データリスト取得
            CoordList = data.CoordinateDeletelList;

            // 座標データ選択一覧の再初期化
            ReinitializeListView();
        }

        /// <summary>
        /// プライベートメソッド
        /// <para>初期化</para>
        /// </summary>
        private void Initialize()
        {
            // リスト生成
            ViewList = new List<BaseViewObject>();
            ViewListTop = new List<BaseViewObject>();

            // アイコンツール
            ImageIconTool = new ImageIconTool();

            // クラス初期化
            ViewListTopBackColor = System.Drawing.Color.Empty;
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.ViewTitle_DeleteCoord;
            LayoutType = LayoutType.Normal;
        }
        #endregion

        #region オーバーライド プロパティ
        /// <summary>
        /// ポップアップメニュー
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // A new list is built on each get, holding only the Detail entry, which is tagged
                // with PopupMenuItem.Detail.
                List<SelectItemData> menu = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref menu);
                return menu;
            }
        }
        /// <summary>
        /// オプションメニュー
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            // Returns a new empty list on each get, so callers get no option menu items.
            get
            {
                // オプションメニュー無し
                return new List<SelectItemData>();
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 座標データ一覧
        /// </summary>
        protected List<DbCheckCoordinate> CoordList { get; set; }
        /// <summary>
        /// アイコンツール
        /// </summary>
        protected ImageIconTool ImageIconTool { get; set; }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// 削除
        /// </summary>
        /// <returns>処理結果</returns>
        public async Task<bool> Delete()
        {
            // Only coordinates whose IsChecked flag is set are deleted. For example, with 5 items
            // of which 3 are checked, targetList holds those 3 and the confirmation text is
            // formatted with "3".
            List<DbCheckCoordinate> targetList = CoordList.Where(x => x.IsChecked).ToList();

            // With nothing checked, the user is warned and false is returned without asking or
            // touching the database.
            if (targetList.Count == 0)
            { // ~件数が0件の場合
                MesBox.ShowWarning(Properties.Resources.CommonMessage_SelectDeleteData);
                return false;
            }
            
            // (~件の~を削除しますか?)
            if (!(await MesBox.ShowQuestionAsync(string.Format(Properties.Resources.CommonMessage_DeleteData, targetList.Count.ToString()))))
            {
                // Declining the question returns false with nothing deleted.
                return false;
            }

            // Each target is deleted one at a time by its CoordID through CoordinateControl, in
            // the order of CoordList.
            for (int i = 0; i < targetList.Count; i++)
            {
                DbCheckCoordinate coordinate = targetList[i];

                // 座標データ削除
                CoordinateControl.DeleteCoordinate(this.DataCenter, coordinate.CoordID);

            }

            // SetDeleteCoordList rebuilds the deletion list in DataCenter. CoordList is replaced
            // only when it reports success, so the next Delete or toggle works on the refreshed
            // list. Delete returns true either way once the loop has finished.
            if (this.DataCenter.SetDeleteCoordList())
            {
                // 座標データ再取得
                CoordList = this.DataCenter.CoordinateDeletelList;
            }

            return true;
        }
        /// <summary>
        /// 座標データ選択一覧の再初期化
        /// </summary>
        public virtual bool ReinitializeListView()
        {
            // The base version builds nothing and reports success. Because the constructor calls
            // it, an override runs after CoordList is set but before any derived constructor body.
            return true;
        }
        /// <summary>
        /// 座標データ、リスト項目、チェック状態の更新
        /// </summary>
        /// <param name="item">リスト項目</param>
        /// <param name="coord">座標データ</param>
        /// <returns>処理結果</returns>
        public virtual bool UpdateViewItem(ViewObject item, DbCheckCoordinate coord)
        {
            return true;
        }
        /// <summary>
        /// リスト項目のチェック状態を切り替える
        /// </summary>
        /// <param name="item">リスト項目</param>
        /// <returns>処理結果</returns>
        public bool ChangeCheckedState(ViewObject item)
        {
            // Returns false with no change when the item or CoordList is null, or when the item's
            // data is not a DbCheckCoordinate.
            if (item != null && CoordList != null)
            {
                DbCheckCoordinate coord = item.SelectItemData.Data as DbCheckCoordinate;
                if (coord != null)
                {
                    // チェック状態を切り替える
                    coord.IsChecked = !coord.IsChecked;

                    // 座標データ、リスト項目、チェック状態を切り替える
                    CoordList.Find(input => input == coord).IsChecked = coord.IsChecked;
                    // UpdateViewItem runs after the flag has been flipped, so an override sees the
                    // new check state. Its result is ignored and true is returned.
                    UpdateViewItem(item, coord);
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// ポップアップメニューの種類
        /// </summary>
        public enum PopupMenuItem
        {
            /// <summary>
            /// 座標データの詳細情報
            /// </summary>
            Detail,
        }
    }
}
