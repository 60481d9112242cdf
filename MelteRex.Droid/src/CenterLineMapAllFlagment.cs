/*
 * Shows the center line overview map by forwarding CAD events to a view that comes from the shared
 * road plan data rather than being built here. A tap on CAD entities is first handled by the base
 * fragment. It is then passed to the view with the touch event, and the view records the selection
 * and refreshes its toast. Each CAD timer tick likewise lets the view show its toast. Exceptions
 * in either handler go to MesBox instead of escaping the event.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 中心線見通し図画面の制御処理
    /// </summary>
    public class CenterLineMapAllFlagment : BaseSelectMapPrevNextFragment
    {
        #region 内部メソッド

        /// <summary>
        /// Viewのインスタンス作成
        /// </summary>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.JobLogic.RoadPlanData.RoadPlanCenterLineMapAllView;
        }

        /// <summary>
        /// CAD上の図形を選択
        /// </summary>
        /// <param name="entList">選択された図形</param>
        /// <param name="me">マウスイベント情報</param>
        protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntitySelected(entList, me);
                // The cast gives null when the instance is some other view type, and then only the
                // base handling takes effect.
                var view = Instance as RoadPlanCenterLineMapAllView;
                if (view != null)
                {
                    view.SetEntitySelected(entList, me);
                    view.ShowToastUpdate();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// CADのタイマー処理
        /// </summary>
        protected override void OnCadControlTimer(object sender, EventArgs e)
        {
            try
            {
                base.OnCadControlTimer(sender, e);
                var view = Instance as RoadPlanCenterLineMapAllView;
                if (view != null)
                {
                    view.ShowToast();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
