/*
 * Settings screen that starts the coordinate-transformation flow by wrapping a settings view. Its
 * OK button, captioned as the settings action, is seeded once from the stored transformation
 * data's Enable flag. After that it follows the view's enable item through the OnSettingChanged
 * event, which OnStart subscribes and OnDestroy removes. Pressing OK runs the view's DoWork and
 * opens the transformation tab screen only when that returns true. On destroy the view's DoWork
 * runs again, unless the global copy flag is set, in which case the flag is only cleared. The
 * options menu opens the control-point screen, but only once a control job has been set.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>座標変換座標選択設定Fragment</summary>
    public class CoordTransCoordSelectSettingFragment : BaseReferencePositionFragment
    {
        /// <summary>
        /// Set by the first OnStart, so the OK button is seeded from TransCoordData.Enable once;
        /// later starts keep whatever SettingChanged last set. OnDestroy resets it, so the next
        /// lifetime seeds the button again.
        /// </summary>
        private bool _isFirst;

        /// <summary>Viewの取得</summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>View</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordTransCoordSelectSettingView(GlobalData.DataCenter);
        }

        /// <summary>生成時処理</summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                ButtonOKCaption = AppResources.CommonCaption_Settings;
                if (!_isFirst)
                {
                    EnabledButtonOK = GlobalData.DataCenter.TransCoordData.Enable;
                    _isFirst = true;
                }

                CoordTransCoordSelectSettingView input = Instance as CoordTransCoordSelectSettingView;
                if (input != null)
                {
                    // The info display is refreshed on every start, not just the first, so values
                    // changed on screens opened from here show up on return.
                    input.UpdateInfoView();
                    input.OnSettingChanged += SettingChanged;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>終了時処理</summary>
        public override void OnDestroy()
        {
            try
            {
                CoordTransCoordSelectSettingView input = Instance as CoordTransCoordSelectSettingView;
                if (input != null)
                {
                    // When the copy flag is set, this close skips DoWork and consumes the flag, so
                    // the flag affects only a single close.
                    if (GlobalData.DataCenter.IsTransCoordCopy)
                    {
                        GlobalData.DataCenter.IsTransCoordCopy = false;
                    }
                    else
                    {
                        input.DoWork();
                    }

                    // The handler is detached before base.OnDestroy, while Instance is still
                    // reachable through this cast.
                    input.OnSettingChanged -= SettingChanged;
                }
                _isFirst = false;
                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>OKボタンが押された時の処理</summary>
        /// <param name="sender">送信元のView</param>
        /// <param name="e">EventArgs</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);
                CoordTransCoordSelectSettingView input = Instance as CoordTransCoordSelectSettingView;
                if (input != null)
                {
                    // Only a true result from DoWork moves on to the tab screen; on false this
                    // screen stays open.
                    if (input.DoWork())
                    {
                        StartFragmentEx(typeof(CoordTransTabFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void SettingChanged(object sender, EventArgs e)
        {
            CoordTransCoordSelectSettingView input = Instance as CoordTransCoordSelectSettingView;
            if (input != null)
            {
                // Mirrors the view's enable item onto the OK button each time the view reports a
                // change.
                EnabledButtonOK = input.ViewEnable.Item;
            }
        }

        /// <summary>オプションメニューが押された時の処理</summary>
        /// <param name="sender">送信元のView</param>
        /// <param name="e">EventArgs</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                // 押されたのはコピー
                CoordTransCoordSelectSettingView.OptionMenuItem item = CoordTransCoordSelectSettingView.OptionMenuItem.ControlJob;
                // item is preset only because it is passed by ref; the branch runs only when
                // GetMenuItem returns true and item then holds the chosen enum value.
                if (SelectItemData.GetMenuItem<CoordTransCoordSelectSettingView.OptionMenuItem>(sender, ref item))
                {
                    if (item == CoordTransCoordSelectSettingView.OptionMenuItem.ControlJob)
                    {
                        // 基準点現場が選択されていないか確認
                        if (!GlobalData.DataCenter.IsSettedControlJob)
                        {
                            // Without a control job, the error is shown and the control-point
                            // screen is not opened.
                            MesBox.ShowError("基準点現場が選択されていません。現場選択から基準点現場を選択して下さい。");
                            return;
                        }

                        StartFragmentEx(typeof(CoordTransControlFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
