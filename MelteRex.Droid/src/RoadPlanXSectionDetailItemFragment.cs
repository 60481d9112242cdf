/*
 * Controls the cross-section point-coordinate tab of the road-plan detail screen, and mirrors the
 * info tab's lifecycle. The view is the shared RoadPlanData instance. The record position is kept
 * in the Index property of RoadPlanXSectionData, taken from the view's LogicData. OK and
 * left-arrow clicks store the view's Index after the base handler has moved it. OnResume restores
 * the record whenever the stored value is above 0, and OnDestroy writes -1 to clear it.
 */
using System;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using static ObveDex.Mobile.App.RoadPlanXSectionDetailItemView;

namespace MelteRex.Droid
{
    /// <summary>
    /// Fragment[RoadPlanXSectionDetailItemFragment] 道路座標 - 縦横断設計データ-横断点座標画面を制御するクラスです。
    /// </summary>
    public class RoadPlanXSectionDetailItemFragment : BaseDetailFragment
    {
        #region 実装

        /// <summary>
        /// [RoadPlanXSectionDetailItemView]の実装オブジェクトを生成します。
        /// </summary>
        /// <param name="dataCenter">[DataCenter]クラスの実装オブジェクト</param>
        /// <returns>生成した[RoadPlanXSectionDetailItemView]の実装オブジェクト</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The dataCenter argument is not used. The same view object held by RoadPlanData is
            // returned each time, so its state survives the fragment being recreated.
            return GlobalData.JobLogic.RoadPlanData.RoadPlanXSectionDetailItemView;
        }

        /// <summary>
        /// [Fragment]の処理が開始される直前の処理を行います。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                if (this.Instance is RoadPlanXSectionDetailItemView dataInstance)
                {
                    // OnVisibleButton is called only when the section did not come from the user
                    // cross-section list.
                    if (dataInstance.IsUserXSection == false)
                    {
                        this.OnVisibleButton();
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
        /// [Fragment]の再表示処理を行います。
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                if (this.Instance is RoadPlanXSectionDetailItemView dataInstance)
                {
                    // The database-read flag is set before GetCurrentData is called below, so the
                    // restored record is read from stored data.
                    dataInstance.IsDBRead = true;

                    RoadPlanXSectionData RoadPlanXSectionData = RoadPlanXSectionData.GetInstance(dataInstance.LogicData);

                    if (RoadPlanXSectionData != null)
                    {
                        // A positive index is required. Zero and the -1 left by OnDestroy both
                        // skip the restore. For example, a stored Index of 2 loads record 2 and
                        // then rebinds the controls.
                        if (RoadPlanXSectionData.Index > 0)
                        {
                            // The record is loaded first so that the button refresh and the
                            // control reinitialisation that follow both see the loaded values.
                            dataInstance.GetCurrentData(RoadPlanXSectionData.Index);

                            this.OnVisibleButton();

                            //値を再セット
                            this.ReinitializeControls(this.Instance);
                        }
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
        /// [OK]ボタンをクリックした時の処理を行うイベント処理メソッドです。
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                if (this.Instance is RoadPlanXSectionDetailItemView dataInstance)
                {
                    // The base OK handling runs first, and the view's resulting Index is then
                    // copied into the shared data.
                    base.OnButtonOKClick(sender, e);

                    RoadPlanXSectionData RoadPlanXSectionData = RoadPlanXSectionData.GetInstance(dataInstance.LogicData);

                    if (RoadPlanXSectionData != null)
                    {
                        // Keeping the index in RoadPlanXSectionData is what lets OnResume return
                        // to this point after the fragment is paused.
                        RoadPlanXSectionData.Index = dataInstance.Index;
                        this.UpdateDisplay();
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
        /// [←]ボタンをクリックした時の処理を行うイベント処理メソッドです。
        /// </summary>
        /// <param name="sender">原因となった<see cref="object"/>です。</param>
        /// <param name="e">EventArgs</param>
        protected override void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                if (this.Instance is RoadPlanXSectionDetailItemView dataInstance)
                {
                    // As with OK, the base handler updates the view's Index before it is persisted
                    // and the display is redrawn.
                    base.OnButtonLeftClick(sender, e);

                    RoadPlanXSectionData RoadPlanXSectionData = RoadPlanXSectionData.GetInstance(dataInstance.LogicData);

                    if (RoadPlanXSectionData != null)
                    {
                        RoadPlanXSectionData.Index = dataInstance.Index;
                        this.UpdateDisplay();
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
        /// [Fragment]が終了する直前の処理を行います。
        /// </summary>
        public override void OnDestroy()
        {
            try
            {
                if (this.Instance is RoadPlanXSectionDetailItemView dataInstance)
                {
                    RoadPlanXSectionData RoadPlanXSectionData = RoadPlanXSectionData.GetInstance(dataInstance.LogicData);

                    if (RoadPlanXSectionData != null)
                    {
                        // Resetting to -1 makes the next OnResume skip the restore, because it
                        // only acts on values above 0.
                        RoadPlanXSectionData.Index = -1;
                    }
                }

                // base.OnDestroy is called only after the index has been cleared through the
                // still-available Instance.
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                //フレームワークエラー表示メッセージ
                MesBox.ShowUnexpected(ex);
                return;
            }
        }
        #endregion 実装
    }
}
