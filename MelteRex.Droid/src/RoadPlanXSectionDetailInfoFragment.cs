/*
 * Controls the info tab of the road-plan cross-section detail screen. The view comes from the
 * shared RoadPlanData, so it outlives this fragment. The current record is tracked through the
 * Index property of RoadPlanXSectionData, which is resolved from the view's LogicData. OK and
 * left-arrow clicks write the view's Index into it after the base handler runs. OnResume reads it
 * back and restores that record when it is positive. OnDestroy resets it to -1, so a recreated
 * fragment starts without a restored record.
 */
using System;
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.DBManager;

namespace MelteRex.Droid
{
    /// <summary>
    /// Fragment[RoadPlanXSectionDetailInfoFragment] 道路座標 - 縦横断設計データ-詳細情報画面を制御するクラスです。
    /// </summary>
    public class RoadPlanXSectionDetailInfoFragment : BaseDetailFragment
    {

        #region 実装

        /// <summary>
        /// [RoadPlanXSectionDetailInfoView]の実装オブジェクトを生成します。
        /// </summary>
        /// <param name="dataCenter">[DataCenter]クラスの実装オブジェクト</param>
        /// <returns>生成した[RoadPlanXSectionDetailInfoView]の実装オブジェクト</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The existing view held by RoadPlanData is returned, not a new one, and the
            // dataCenter argument is not used. Edits made in the view therefore persist across
            // fragment instances.
            return GlobalData.JobLogic.RoadPlanData.RoadPlanXSectionDetailInfoView;
        }

        /// <summary>
        /// [Fragment]の処理が開始される直前の処理を行います。
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                if (this.Instance is RoadPlanXSectionDetailInfoView dataInstance)
                {
                    // Button visibility is applied only for sections that are not user-made. For
                    // user cross sections the buttons keep whatever state the base OnStart left.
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

                if (this.Instance is RoadPlanXSectionDetailInfoView dataInstance)
                {
                    // The view is flagged to read from the database before any restore below, so
                    // that GetCurrentData works against the stored data.
                    dataInstance.IsDBRead = true;

                    RoadPlanXSectionData RoadPlanXSectionData = RoadPlanXSectionData.GetInstance(dataInstance.LogicData);
                    
                    if (RoadPlanXSectionData != null)
                    {
                        // Only a positive index restores a record. An index of 0, or the -1
                        // written by OnDestroy, leaves the view as it was. For example, Index 3
                        // loads record 3, refreshes the buttons, and then rebinds the controls.
                        if (RoadPlanXSectionData.Index > 0)
                        {
                            dataInstance.GetCurrentData(RoadPlanXSectionData.Index);

                            // Buttons are refreshed after GetCurrentData so their state matches
                            // the newly loaded record, and then the controls are rebound with its
                            // values.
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
                if (this.Instance is RoadPlanXSectionDetailInfoView dataInstance)
                {
                    // The base handler runs before the copy, so the Index stored for a later
                    // OnResume is the value after the click has been processed.
                    base.OnButtonOKClick(sender, e);

                    RoadPlanXSectionData RoadPlanXSectionData = RoadPlanXSectionData.GetInstance(dataInstance.LogicData);

                    if (RoadPlanXSectionData != null)
                    {
                        // Saving the index here lets OnResume bring back this same record if the
                        // fragment is paused and resumed.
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
                if (this.Instance is RoadPlanXSectionDetailInfoView dataInstance)
                {
                    // Same order as the OK handler: the base handler moves the view first, then
                    // its Index is saved and the display is updated.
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
                if (this.Instance is RoadPlanXSectionDetailInfoView dataInstance)
                {
                    RoadPlanXSectionData RoadPlanXSectionData = RoadPlanXSectionData.GetInstance(dataInstance.LogicData);

                    if (RoadPlanXSectionData != null)
                    {
                        // -1 marks that no record is current. Because OnResume only restores when
                        // the index is above 0, a later instance will not reopen this record.
                        RoadPlanXSectionData.Index = -1;
                    }
                }

                // The base teardown runs after the reset, so the shared data is cleared while the
                // view is still reachable through Instance.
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
