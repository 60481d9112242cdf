/*
 * Forwards CAD drawing events on cross-section map screens to the current view, after the base
 * handling has run. A selection is handed to the image view's cross-section CAD control, and the
 * message it produces is copied into the view and shown as an updated toast. Each timer tick asks
 * the view to show its toast. A single tap passes the entities to the view's selection handler and
 * refreshes the display. Each handler acts only when Instance has the type it needs, and reports
 * any exception through MesBox.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public abstract class BaseXSectionMapFragment : BaseSelectMapPrevNextFragment
    {
        #region メソッド

        #region OnCadControlEntitySelected

        /// <summary>
        /// CAD画面エンティティ選択時
        /// </summary>
        /// <param name="entList">エンティティコレクション</param>
        /// <param name="me">マウスクリックイベントパラメタクラス</param>
        protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            { 
                base.OnCadControlEntitySelected(entList, me);
                
                BaseDetailMapView instance = Instance as BaseDetailMapView;
                CadControl.SelectEntityEventArgs cadControlData = new CadControl.SelectEntityEventArgs(entList, me);

                //CADコントロールがあるとき
                if (CadControlImageView != null && CadControlImageView.XSectionCadControl != null && instance != null)
                {
                   CadControlImageView.XSectionCadControl.SetSelectedItemInfo(cadControlData);
                    // Copied after SetSelectedItemInfo so the toast shows the message for this
                    // selection rather than the previous one.
                    instance.SelectedItemMessage = CadControlImageView.XSectionCadControl.SelectedItemMessage;
                    instance.ShowToastUpdate();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnCadControlEntitySelected

        #region OnCadControlTimer

        /// <summary>
        /// タイマ送信通知
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnCadControlTimer(object sender, EventArgs e)
        {
            try
            {
                base.OnCadControlTimer(sender, e);

                BaseDetailMapView instance = Instance as BaseDetailMapView;

                if (instance != null)
                {
                   instance.ShowToast();
                }            
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
           
        }

        #endregion OnCadControlTimer

        #region OnCadControlEntityClicked

        /// <summary>
        /// CAD画面エンティティ選択の1タップ通知イベント
        /// </summary>
        /// <param name="entList">エンティティコレクション</param>
        /// <param name="me">マウスクリックイベントパラメタクラス</param>
        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                base.OnCadControlEntityClicked(entList, me);

                // Tap handling needs this more specific view type; for any other view only the
                // base handler runs.
                BaseXSectionCadControlSelectComposedPntMapView instance = Instance as BaseXSectionCadControlSelectComposedPntMapView;

                if (instance != null)
                {
                    //配置所の階段網点化の表示/非表示
                        instance.OnSetEntitySelected(entList, me);
                        // Called after OnSetEntitySelected so the display reflects the changed
                        // selection before Invalidate redraws.
                        UpdateDisplay();

                    //抽出内容の更新
                    Invalidate();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnCadControlEntityClicked

        #endregion メソッド
    }
}
