/*
 * Shows a per-row popup menu for road-plan list screens. A tap on a row's menu part records that
 * row's item in SelectData, then opens a popup built from the current view's PopupMenu, so
 * subclass menu handlers can read which row was chosen. IsJobTypeNormal lets subclasses check
 * whether the current job type is Usually.
 */
using System;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace MelteRex.Droid
{
    public abstract class BaseRoadPlanListFragment : BaseReferencePositionFragment
    {
        #region メンバ

        #region プロパティ

        /// <summary>
        /// 右側「︙」ボタンを押された時に選択されるアイテム
        /// </summary>
        protected BaseViewObject SelectData
        {
            get;
            set;
        }

        /// <summary>
        /// ジョブ種別 == 通常
        /// </summary>
        protected bool IsJobTypeNormal
        {
            get
            {
                // Read from the global job info on every access, so it follows a change of job
                // type without caching.
                return GlobalData.DataCenter.JobInfo.JobType == JobType.Usually;
            }
        }

        #endregion プロパティ

        #endregion メンバ

        #region メソッド

        #region オーバーライド

        #region OnListView_ItemMenuClick

        /// <summary>
        /// 右側「︙」部をクリック
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
            try
            {
				// Stored before the menu opens because the item handlers run later and need the
				// chosen row; it stays set even when Instance is null and no menu is shown.
				SelectData = CustomFragmentAdapter.GetItem(ListView, sender);

                // ポップアップメニュー表示イベント
                CustomPopupMenu popupMenu = new CustomPopupMenu(Activity, sender);

                if (Instance != null)
                {
                    popupMenu.Show(SetPopupMenuClick(Instance.PopupMenu));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnListView_ItemMenuClick

        #endregion オーバーライド

        #endregion メソッド
    }
}
