/*
 * Steps a map screen back and forth through items held by a BaseDetailMapView. The starting
 * position comes from the Index of the incoming parcel data, and the OK and left buttons become
 * Next and Prev. Each successful step refreshes the buttons' enabled state from IsNext and IsPrev,
 * then calls OnCadControlDrawNext, which is an empty hook that subclasses override to redraw. When
 * Instance is not a BaseDetailMapView, the steps and enabled-state updates do nothing.
 */
using System;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public abstract class BaseSelectMapPrevNextFragment : BaseSelectMapFragment
    {
        #region メソッド

        #region OnStart

        /// <summary>
        /// 開始処理
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtraEx();
                // No incoming parcel data gives -1, which is passed to SetInitialIndex unchanged.
                int index = ParcelableData != null ? ParcelableData.Index : -1;

                //面積ブレイク点設定画面のキューデータの初期化
                BaseDetailMapView instance = Instance as BaseDetailMapView;

                if (instance != null)
                {
                    // 配置場所一覧の画面から開かれたとき
                    instance.SetInitialIndex(index);
                }
            }
            catch (Exception ex) 
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnStart

        #region ボタンイベント

        #region OnButtonOKClick

        /// <summary>
        /// 現在キュー + 1
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                //面積ブレイク点設定画面のキューデータの取得
                BaseDetailMapView instance = Instance as BaseDetailMapView;

                // GetNextData reports whether it moved; on false neither the buttons nor the
                // drawing change. The base OK handler is not called, so this handler replaces it.
                if (instance != null && instance.GetNextData())
                {
                    OnVisibleButton();
                    OnCadControlDrawNext(CadControlImageView);
                }
            }
            catch (Exception ex) 
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnButtonOKClick

        #region OnButtonLeftClick

        /// <summary>
        /// 現在キュー - 1
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnButtonLeftClick(object sender, EventArgs e)
        {
            try
            {
                //面積ブレイク点設定画面のキューデータの取得
                BaseDetailMapView instance = Instance as BaseDetailMapView;

                // Mirror of the OK handler: GetPrevData must return true before the buttons and
                // drawing are refreshed, and the base left-button handler is not called.
                if (instance != null && instance.GetPrevData())
                {
                    OnVisibleButton();
                    OnCadControlDrawNext(CadControlImageView);
                }
            }
            catch (Exception ex) 
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnButtonLeftClick

        #endregion ボタンイベント

        #region OnVisibleButton

        /// <summary>
        /// ボタンを表示
        /// </summary>
        protected virtual void OnVisibleButton()
        {
            //面積ブレイク点設定画面のキューデータの取得
            BaseDetailMapView instance = Instance as BaseDetailMapView;

            // Without a BaseDetailMapView nothing is changed, so visibility, captions and enabled
            // states stay as they were.
            if (instance != null)
            {
                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_ButtonNext;
                VisibleButtonLeft = true;
                ButtonLeftCaption = AppResources.CommonCaption_ButtonPrev;
                // Enabled states are read from the view after each step, so the two buttons track
                // the view's current position.
                EnabledButtonOK = instance.IsNext;
                EnabledButtonLeft = instance.IsPrev;
            }
        }

        /// <summary>
        /// ボタンの表示
        /// </summary>
        protected virtual void SetVisibleButton()
        {
            // Visibility and captions are set even when there is no BaseDetailMapView.
            // OnVisibleButton then adds the enabled states when the view is present.
            VisibleButtonOK = true;
            ButtonOKCaption = AppResources.CommonCaption_ButtonNext;
            VisibleButtonLeft = true;
            ButtonLeftCaption = AppResources.CommonCaption_ButtonPrev;

            OnVisibleButton();
        }

        #endregion OnVisibleButton

        #region OnCadControlDrawNext

        /// <summary>
        /// CAD画面を表示する時にイベントを発行
        /// </summary>
        /// <param name="cadControlImageView">cadコントロール</param>
        protected virtual void OnCadControlDrawNext(CadControlImageView cadControlImageView)
        {

        }

        #endregion OnCadControlDrawNext

        #endregion メソッド
    }
}
