/*
 * Shows a settings screen with two on/off rows, the laser pointer and a second light, each checked
 * from the instrument's current switch state. SetEvent connects each row's SelectedChanged to a
 * handler that sends the new checked state to the instrument, and UnSetEvent removes them. Handler
 * exceptions are shown through MesBox and are not passed on. The laser row goes through
 * HardwareControlMoterView.SetLaserPointer, and the second light goes through the local
 * SetLumiguide.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Communications;
    using ObveDex.Mobile.Common;

    public class HardwareControlMoterBellerioView : BaseView
    {
        #region コンストラクタ

        public HardwareControlMoterBellerioView(TSControl tscontrol)
        {
            TSControl = tscontrol;
            Initialize(tscontrol);
        }

        private void Initialize(TSControl tsControl)
        {
            // With no controller, no rows are created and ViewList is never assigned. SetEvent and
            // UnSetEvent then find null rows and attach nothing.
            if (tsControl == null)
            {
                return;
            }
            bool ret = false;

            // 初期値設定
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.MainMenu_Utility_HardSett;
            LayoutType = Common.LayoutType.Setting;

            // レーザーポインター
            ret = ((TSControl.LaserPointer == TSControl.HardwareSwitch.OFF) ? false : true);
            ViewLaser = new ViewBool(ret);
            ViewLaser.TextMain = Properties.Resources.UtilityHardwareSettingsItem_LaserPointer;
            ViewLaser.Image = AppResources.GetImage(Resource.Drawable.Menu_LaserPointer);
            ViewLaser.IsGoneIcon = true;
            ViewList.Add(ViewLaser);

            // ルミガイド
            ret = ((TSControl.Lumiguide == TSControl.LumiguideSwitch.OFF) ? false : true);
            ViewLumiguide = new ViewBool(ret);
            ViewLumiguide.TextMain = @"ルミガイド";
            ViewLumiguide.Image = AppResources.GetImage(Resource.Drawable.Menu_TrackLight);
            ViewLumiguide.IsGoneIcon = true;
            ViewList.Add(ViewLumiguide);
        }

        #endregion 

        #region プロパティ

        private TSControl TSControl
        {
            get;
            set;
        }

        #region レーザーポインター

        public ViewBool ViewLaser
        {
            get;
            private set;
        }

        private void OnLaserSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // Unlike the other hardware view, this handler runs no target-type or track-light
                // check before switching.
                HardwareControlMoterView.SetLaserPointer(TSControl, ViewLaser.Item);
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        #endregion

        #region ルミガイド

        public ViewBool ViewLumiguide
        {
            get;
            private set;
        }

        private void OnLumiguideSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                SetLumiguide(TSControl, ViewLumiguide.Item);
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// Switching on always selects ON_NORMAL, and switching off works from any state other than
        /// OFF. Asking for the state the light already has writes nothing to the instrument.
        /// </summary>
        private static void SetLumiguide(TSControl tsControl, bool value)
        {
            if (tsControl != null)
            {
                switch (tsControl.Lumiguide)
                {
                    case TSControl.LumiguideSwitch.OFF:
                        {
                            if (value == true)
                            {
                                tsControl.Lumiguide = TSControl.LumiguideSwitch.ON_NORMAL;
                            }
                        }
                        break;

                    default:
                        {
                            if (value == false)
                            {
                                tsControl.Lumiguide = TSControl.LumiguideSwitch.OFF;
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        #endregion

        #region 関数

        /// <summary>
        /// Each call adds another subscription to the rows that exist, so each call should be
        /// paired with UnSetEvent.
        /// </summary>
        public void SetEvent()
        {
            if (ViewLaser != null)
            {
                ViewLaser.SelectedChanged += new EventHandler(OnLaserSelectedChanged);
            }

            if (ViewLumiguide != null)
            {
                ViewLumiguide.SelectedChanged += new EventHandler(OnLumiguideSelectedChanged);
            }
        }

        public void UnSetEvent()
        {
            if (ViewLaser != null)
            {
                // A new EventHandler equals the attached one because it wraps the same target and
                // method, so the removal takes effect.
                ViewLaser.SelectedChanged -= new EventHandler(OnLaserSelectedChanged);
            }

            if (ViewLumiguide != null)
            {
                ViewLumiguide.SelectedChanged -= new EventHandler(OnLumiguideSelectedChanged);
            }
        }

        public override void OnInitialzeView()
        {

        }

        #endregion
    }
}
