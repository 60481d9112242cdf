/*
 * Handles the row menu on the list of user-made cross sections for a road plan, and opens either
 * the detail tabs or the plan map for the chosen section. OnPopupMenu_ItemClick decodes the tapped
 * item and stores it in m_MenuItem. It then either runs the select action or starts the
 * cross-section calculation. OnDoWork runs later as the progress-dialog callback. It copies the
 * fragment's user cross section into the shared RoadPlanData, then uses the stored m_MenuItem to
 * pick the fragment to start. So m_MenuItem must be set before OnDoWork runs.
 */
using System;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace MelteRex.Droid
{
    /// <summary>
    /// Fragment[RoadPlanUserXSectionSelectFragment] 道路・計画線横断座標作成画面を制御するクラスです。
    /// </summary>
    public class RoadPlanUserXSectionSelectFragment : BaseXSectionUserSelectFragment
    {
        /// <summary>
        /// [RoadPlanUserXSectionSelectView]の実装オブジェクトを生成します。
        /// </summary>
        /// <param name="dataCenter">[DataCenter]クラスの実装オブジェクト</param>
        /// <returns>生成した[RoadPlanUserXSectionSelectView]の実装オブジェクト</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            //JobLogicのメンバーを使用するので、ここではJobLogicを使用できない
            return new RoadPlanUserXSectionSelectView(GlobalData.DataCenter);
        }

        /// <summary>
        /// アクションメニューをクリックした時の処理を行うイベント処理メソッドです。
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
            try
            {
                base.OnPopupMenu_ItemClick(sender, e);

                // The starting value is only a placeholder, because the out argument below
                // overwrites it.
                RoadPlanUserXSectionSelectView.PopupMenuItem menuItem = RoadPlanUserXSectionSelectView.PopupMenuItem.Map;

                // Nothing is dispatched unless the sender resolves to a known menu item.
                // Unrecognised senders are silently ignored.
                if (sender.GetMenuItem(out menuItem))
                {
                    // The item is stored before dispatching because OnDoWork runs later and has no
                    // other way to know which screen was requested.
                    m_MenuItem = menuItem;

                    switch (menuItem)
                    {
                        case RoadPlanUserXSectionSelectView.PopupMenuItem.Select:
                            this.ItemMenuClick_Select(this, EventArgs.Empty); break;

                        case RoadPlanUserXSectionSelectView.PopupMenuItem.Detail:
                            // Detail and Map both run the same calculation. The destination
                            // differs only in OnDoWork, which reads m_MenuItem.
                            this.CalcUserXSection(); break;

                        case RoadPlanUserXSectionSelectView.PopupMenuItem.Map:
                            this.CalcUserXSection(); break;
                    }
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// アクションメニューをクリックし、データが取得できない場合に<br/>
        /// データ作成中のダイアログからのコールバックにて行われるイベント処理メソッドです。
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs<see cref="ParcelableData"/></param>
        protected override void OnDoWork(object sender, EventArgs e)
        {
            try
            {
                // The section must be pushed into RoadPlanData first, because the detail and map
                // fragments take their views from GlobalData.JobLogic.RoadPlanData rather than
                // from this fragment.
                GlobalData.JobLogic.RoadPlanData.SetupUserXSection(this.Instance.UserXSection);

                // A fresh parcel with Index 0 goes to the target fragment. It carries no selection
                // from this list.
                this.ParcelableData = new ParcelableData();
                this.ParcelableData.Index = 0;

                // Select, or any other value, falls through, so no fragment is started.
                switch (m_MenuItem)
                {
                    case RoadPlanUserXSectionSelectView.PopupMenuItem.Detail:
                        this.StartFragmentEx(typeof(RoadPlanXSectionDetailTabFragment), this.ParcelableData); break;

                    case RoadPlanUserXSectionSelectView.PopupMenuItem.Map:
                        this.StartFragmentEx(typeof(RoadPlanXSectionMapFragment), this.ParcelableData); break;
                }
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }

        /// <summary>
        /// ポップアップメニュー横断計算
        /// </summary>
        private RoadPlanUserXSectionSelectView.PopupMenuItem m_MenuItem = RoadPlanUserXSectionSelectView.PopupMenuItem.Map;
    }
}
