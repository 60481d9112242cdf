/*
 * Builds the hardware settings screen for an instrument and keeps the instrument and a small
 * saved-settings store in step with the rows. The constructor fills ViewList with navigation rows
 * tagged by MenuItem. It then adds toggle and select rows only for the features the instrument
 * reports, and ends with a battery row. After SetEvent, each row change runs a handler that checks
 * preconditions and writes the switch on TSControl. For auto lock, auto focus and the track light,
 * the handler also saves the choice through HardwarePrmIO using read, change, then write. The
 * laser pointer and track light exclude each other, and a refused change is undone by setting the
 * row's data back to false.
 */
using System;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Communications;
    using ObveDex.Mobile.Common;

    public class HardwareControlMoterView : BaseView
    {
        #region 定数

        /// <summary>
        /// Tags stored in a row's data to identify it; this view attaches Search, JoyStick,
        /// LockAndGo, Bubble, Rotate and Battery. Laser is 0 and each following member is one
        /// higher, so TwoPoint is 14.
        /// </summary>
        public enum MenuItem
        {
            Laser = 0,
            TrackLight,
            ReticleLight,
            Bubble,
            Rotate,
            Search,
            JoyStick,
            TSMode,
            Demo,
            AutoLock,
            Battery,
            LockAndGo,
            Level,
            OnePoint,
            TwoPoint,
        }

        #endregion

        #region コンストラクタ

        public HardwareControlMoterView(TSControl tscontrol)
        {
            TSControl = tscontrol;
            Initialize(tscontrol);
        }

        private void Initialize(TSControl tsControl)
        {
            // With no controller nothing is built and every row property stays null, which the
            // null checks in SetEvent and UnSetEvent allow for.
            if (tsControl == null)
            {
                return;
            }
            bool ret = false;

            // 初期値設定
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.MainMenu_Utility_HardSett;
            LayoutType = Common.LayoutType.Setting;

            // サブメニュー設定
            List<BaseViewObject> submenu = ViewList;
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.Menu_Search, Properties.Resources.UtilityHardwareSettingSubMenu_Search,
                MenuItem.Search, ref submenu, ViewControlType.ListView);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.Menu_JoyStick, Properties.Resources.UtilityHardwareSettingSubMenu_JoyStick,
                MenuItem.JoyStick, ref submenu, ViewControlType.ListView);
            ListTool.AddMenuItem<MenuItem>(Resource.Drawable.MainMenu_LockAndGo, Properties.Resources.UtilityHardwareSettingSubMenu_LockAndGo, MenuItem.LockAndGo, ref submenu, ViewControlType.ListView);

            // Each optional row is created only when InstInformation reports the feature.
            // Otherwise its property stays null and the event methods skip it.
            if (tsControl.InstInformation.Tracklight == true)
            {
                // Any track light level other than OFF, such as LOW or HIGH, shows as checked.
                ret = ((tsControl.Tracklight == TSControl.TracklightSwitch.OFF) ? false : true);
                ViewTrackLight = new ViewBool(ret);
                ViewTrackLight.TextMain = Properties.Resources.UtilityHardwareSettingsItem_TrackLight;
                ViewTrackLight.Image = AppResources.GetImage(Resource.Drawable.Menu_TrackLight);
                ViewTrackLight.IsGoneIcon = true;
                ViewList.Add(ViewTrackLight);
            }

            // オートロック
            ViewAutolock = new ViewBool(tsControl.IsAutoLockMode());
            // The auto lock row is added for every instrument, and its checked state comes from
            // the instrument's current mode, not from the saved setting.
            ViewAutolock.TextMain = Properties.Resources.UtilityHardwareSettingsItem_Autolock;
            ViewAutolock.Image = AppResources.GetImage(Resource.Drawable.Menu_AutoLock);
            ViewAutolock.IsGoneIcon = true;
            ViewList.Add(ViewAutolock);

            if (tsControl.InstInformation.AutoFocus == true)
            {
                // Auto focus is set from the saved setting read through HardwarePrmIO, not from
                // the instrument, so the row shows the last stored choice.
                HardwarePrmIO instance = new HardwarePrmIO();
                instance.Read();

                ViewAutoFocus = new ViewBool(instance.AutoFocus);
                ViewAutoFocus.TextMain = Properties.Resources.UtilityHardwareSettingsItem_AutoFocus;
                ViewAutoFocus.Image = AppResources.GetImage(Resource.Drawable.AutoFocus);
                ViewAutoFocus.IsGoneIcon = true;
                ViewList.Add(ViewAutoFocus);
            }

            if(tsControl.InstInformation.LaserPointer == true)
            {
                ret = ((tsControl.LaserPointer == TSControl.HardwareSwitch.OFF) ? false : true);
                ViewLaser = new ViewBool(ret);
                ViewLaser.TextMain = Properties.Resources.UtilityHardwareSettingsItem_LaserPointer;
                ViewLaser.Image = AppResources.GetImage(Resource.Drawable.Menu_LaserPointer);
                ViewLaser.IsGoneIcon = true;
                ViewList.Add(ViewLaser);
            }

            if (tsControl.InstInformation.ReticleLight == true)
            {
                // レチクル
                ViewReticleLight = new ViewObject();
                ViewReticleLight.ViewControlType = ViewControlType.Select;
                ViewReticleLight.TextMain = Properties.Resources.UtilityHardwareSettingsItem_ReticleLight;
                ViewReticleLight.Image = AppResources.GetImage(Resource.Drawable.Menu_ReticleLight);
                ViewReticleLight.IsGoneIcon = true;
                // Each option carries a boxed ReticleSwitch. OnReticleLightSelectedChanged casts
                // the selected data straight back to that enum, so every option added here must
                // hold that type.
                ViewReticleLight.StackList.Add(new SelectItemData((object)TSControl.ReticleSwitch.OFF,
                    Properties.Resources.UtilityHardwareSettingsItem_ReticleLightOff));
                ViewReticleLight.StackList.Add(new SelectItemData((object)TSControl.ReticleSwitch.ON1,
                    Properties.Resources.UtilityHardwareSettingsItem_ReticleLightLevel1));
                ViewReticleLight.StackList.Add(new SelectItemData((object)TSControl.ReticleSwitch.ON2,
                    Properties.Resources.UtilityHardwareSettingsItem_ReticleLightLevel2));
                ViewReticleLight.StackList.Add(new SelectItemData((object)TSControl.ReticleSwitch.ON3,
                    Properties.Resources.UtilityHardwareSettingsItem_ReticleLightLevel3));
                // Preselects the option that matches the instrument's current reticle level.
                ViewReticleLight.SelectItemData.Data = (object)tsControl.Reticle;

                ViewList.Add(ViewReticleLight);
            }

            // サブメニューの追加
            AddMenuItem(ref submenu);

            // 内蔵電池残量

            ViewBattery = new BaseViewObject();
            // The battery row comes last, after the Bubble and Rotate entries appended just above,
            // and shows the level only as text.
            ViewBattery.ViewControlType = ViewControlType.ListView;
            ViewBattery.TextMain = Properties.Resources.UtilityHardwareSettingsItem_Battery;
            // The icon is fixed and does not follow the level shown.
            ViewBattery.Image = AppResources.GetImage(Resource.Drawable.StatusBar_Batt5);
            ViewBattery.IsGoneIcon = true;
            // Example: an instrument running on the right battery at 80 gives "80 %", and an
            // unrecognised battery type gives "0 %".
            ViewBattery.TextData = GetBatteryLevel(tsControl).ToString() + " %";
            // Tagging the row with MenuItem.Battery lets it be identified the same way as the
            // navigation rows.
            ViewBattery.SelectItemData.Data = (object)MenuItem.Battery;
            ViewList.Add(ViewBattery);
        }

        #endregion 

        #region プロパティ

        private TSControl TSControl
        {
            get;
            set;
        }

        #region オートロック

        public ViewBool ViewAutolock
        {
            get;
            private set;
        }

        private void OnAutolockSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                if (TSControl != null)
                {
                    // For TARGET_DR, auto lock is refused: a warning appears and the row is set
                    // back to unchecked. The instrument and the saved setting stay as they were.
                    if (TSControl.TargetType == TSControl.MsrTarget.TARGET_DR)
                    {
                        // オートロックはプリズム系にしか使用しません
                        MesBox.ShowWarning(Properties.Resources.UtilityHardwareSettingsMessage_AutoLock);
                        ViewAutolock.SelectItemData.Data = false;
                    }
                    else
                    {
                        // チェック状態取得
                        bool value = ViewAutolock.Item;
                        // オートロック設定
                        TSControl.SetAutoLockMode(value);
                        // オートロック設定保存
                        HardwarePrmIO instance = new HardwarePrmIO();
                        // Read must come before AutoLock is changed because Write stores all three
                        // values. Without Read, the saved track light and auto focus choices would
                        // be overwritten with the default false of a new instance.
                        instance.Read();
                        instance.AutoLock = value;
                        instance.Write();
                    }
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        #endregion

        #region オートフォーカス

        public ViewBool ViewAutoFocus
        {
            get;
            private set;
        }

        /// <summary>
        /// Applies the choice to the instrument first, then saves it with the same read, change and
        /// write steps as auto lock.
        /// </summary>
        private void OnAutoFocusSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // チェック状態取得
                bool value = ViewAutoFocus.Item;

                this.TSControl.AutoFocusEnable = value;

                // オートフォーカス設定保存
                HardwarePrmIO instance = new HardwarePrmIO();
                instance.Read();
                instance.AutoFocus = value;
                instance.Write();
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        #endregion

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
                // A refused change sets the row back to unchecked; the warning itself comes from
                // CheckLaserEnabled.
                if (HardwareControlMoterView.CheckLaserEnabled(TSControl))
                {
                    HardwareControlMoterView.SetLaserPointer(TSControl, ViewLaser.Item);
                }
                else
                {
                    ViewLaser.SelectItemData.Data = false;
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so at most one warning appears.
        /// The target must be TARGET_DR, and then the track light must be OFF. A null controller
        /// returns false with no message.
        /// </summary>
        private static bool CheckLaserEnabled(TSControl tsControl)
        {
            if (tsControl != null)
            {
                if (tsControl.TargetType != TSControl.MsrTarget.TARGET_DR)
                {
                    // ノンプリズムにセットされていない場合はレーザーポインターを点灯出来ません
                    MesBox.ShowWarning(Properties.Resources.UtilityHardwareSettingsMessage_NonPri);
                    return false;
                }
                else if (tsControl.Tracklight != TSControl.TracklightSwitch.OFF)
                {
                    // トラックライト点灯中はレーザーポインターは利用できません
                    MesBox.ShowWarning(Properties.Resources.UtilityHardwareSettingsMessage_LaserPointer);
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the OFF-to-on and ON-to-off transitions write to the instrument. Any other switch
        /// state, and a request for the state already set, leave it as it is. Also used by
        /// HardwareControlMoterBellerioView.
        /// </summary>
        internal static void SetLaserPointer(TSControl tsControl, bool value)
        {
            if (tsControl != null)
            {
                switch (tsControl.LaserPointer)
                {
                    case TSControl.HardwareSwitch.OFF:
                        {
                            if (value == true)
                            {
                                tsControl.LaserPointer = TSControl.HardwareSwitch.ON;
                            }
                        }
                        break;

                    case TSControl.HardwareSwitch.ON:
                        {
                            if (value == false)
                            {
                                tsControl.LaserPointer = TSControl.HardwareSwitch.OFF;
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        #region トラックライト

        public ViewBool ViewTrackLight
        {
            get;
            private set;
        }

        private void OnTrackLightSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // A refused change sets the row back to unchecked; the warning comes from
                // CheckTrackLightEnabled.
                if (HardwareControlMoterView.CheckTrackLightEnabled(TSControl))
                {
                    SetTrackLight(TSControl, ViewTrackLight.Item);
                }
                else
                {
                    ViewTrackLight.SelectItemData.Data = false;
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        /// <summary>
        /// Only the laser's ON state blocks the track light, and a null controller returns false
        /// with no message. Together with CheckLaserEnabled, this keeps the laser and the track
        /// light from being lit at the same time.
        /// </summary>
        private static bool CheckTrackLightEnabled(TSControl tsControl)
        {
            if (tsControl != null)
            {
                if (tsControl.LaserPointer == TSControl.HardwareSwitch.ON)
                {
                    // レーザーポインター点灯中はトラックライトは利用できません
                    MesBox.ShowWarning(Properties.Resources.UtilityHardwareSettingsMessage_TrackLight);
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Switching on always selects LOW, and switching off works from LOW or HIGH. Any other
        /// state is left unchanged.
        /// </summary>
        private void SetTrackLight(TSControl tsControl, bool value)
        {
            if (tsControl != null)
            {
                switch (tsControl.Tracklight)
                {
                    case TSControl.TracklightSwitch.OFF:
                        {
                            if (value == true)
                            {
                                tsControl.Tracklight = TSControl.TracklightSwitch.LOW;
                            }
                        }
                        break;

                    case TSControl.TracklightSwitch.LOW:
                    case TSControl.TracklightSwitch.HIGH:
                        {
                            if (value == false)
                            {
                                tsControl.Tracklight = TSControl.TracklightSwitch.OFF;
                            }
                        }
                        break;
                }

                // トラックライト設定保存
                HardwarePrmIO instance = new HardwarePrmIO();
                instance.Read();
                instance.TrackLight = value;
                instance.Write();
            }
        }

        #endregion

        #region レチクル照明

        public ViewObject ViewReticleLight
        {
            get;
            private set;
        }

        /// <summary>
        /// There is no precondition here: the selected option's data is cast to ReticleSwitch and
        /// written to the instrument unchanged.
        /// </summary>
        private void OnReticleLightSelectedChanged(object sender, EventArgs e)
        {
            try
            {
                if (TSControl != null)
                {
                    TSControl.Reticle = (TSControl.ReticleSwitch)ViewReticleLight.SelectItemData.Data;
                }
            }
            catch (Exception exception)
            {
                MesBox.ShowUnexpected(exception);
            }
        }

        #endregion

        #region バッテリー

        public BaseViewObject ViewBattery
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads the level of whichever battery BatteryInfo.Type marks as in use. A null controller
        /// or any other type gives 0.
        /// </summary>
        private static int GetBatteryLevel(TSControl tsControl)
        {
            int ret = 0;
            if (tsControl != null)
            {
                switch (tsControl.BatteryInfo.Type)
                {
                    case TSControl.CurrentUsed.BATTERY_LEFT:
                        ret = tsControl.BatteryInfo.BatteryLeft;
                        break;
                    case TSControl.CurrentUsed.BATTERY_RIGHT:
                        ret = tsControl.BatteryInfo.BatteryRight;
                        break;
                    case TSControl.CurrentUsed.EXBATTERY:
                        ret = tsControl.BatteryInfo.BatteryEx;
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }

        #endregion

        #endregion

        #region 関数

        /// <summary>
        /// Nothing to prepare here; every row is built in the constructor.
        /// </summary>
        public override void OnInitialzeView()
        {
          
        }

        /// <summary>
        /// Appends the Bubble and Rotate navigation rows to the given list; a null list gets
        /// nothing.
        /// </summary>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // レチクルバブル
                ListTool.AddMenuItem<MenuItem>(Resource.Drawable.Menu_Bubble, Properties.Resources.UtilityHardwareSettingSubMenu_Bubble, MenuItem.Bubble, ref list, ViewControlType.ListView);
                // 回転
                ListTool.AddMenuItem<MenuItem>(Resource.Drawable.Menu_Turn, Properties.Resources.CadControl_Rotation, MenuItem.Rotate, ref list, ViewControlType.ListView);
            }
        }

        /// <summary>
        /// Handlers are attached only to rows that exist. Each call adds another subscription, so
        /// pair it with UnSetEvent.
        /// </summary>
        public void SetEvent()
        {
            if (ViewLaser != null)
            {
                ViewLaser.SelectedChanged += new EventHandler(OnLaserSelectedChanged);
            }

            if (ViewTrackLight != null)
            {
                ViewTrackLight.SelectedChanged += new EventHandler(OnTrackLightSelectedChanged);
            }

            if (ViewReticleLight != null)
            {
                ViewReticleLight.SelectedChanged += new EventHandler(OnReticleLightSelectedChanged);
            }

            if (ViewAutolock != null)
            {
                ViewAutolock.SelectedChanged += new EventHandler(OnAutolockSelectedChanged);
            }

            if (ViewAutoFocus != null)
            {
                ViewAutoFocus.SelectedChanged += new EventHandler(OnAutoFocusSelectedChanged);
            }
        }

        /// <summary>
        /// Removal works with new EventHandler instances because delegates compare equal when they
        /// wrap the same target and method.
        /// </summary>
        public void UnSetEvent()
        {
            if (ViewLaser != null)
            {
                ViewLaser.SelectedChanged -= new EventHandler(OnLaserSelectedChanged);
            }

            if (ViewTrackLight != null)
            {
                ViewTrackLight.SelectedChanged -= new EventHandler(OnTrackLightSelectedChanged);
            }

            if (ViewReticleLight != null)
            {
                ViewReticleLight.SelectedChanged -= new EventHandler(OnReticleLightSelectedChanged);
            }

            if (ViewAutolock != null)
            {
                ViewAutolock.SelectedChanged -= new EventHandler(OnAutolockSelectedChanged);
            }

            if (ViewAutoFocus != null)
            {
                ViewAutoFocus.SelectedChanged -= new EventHandler(OnAutoFocusSelectedChanged);
            }
        }

        /// <summary>
        /// Refuses with a warning for TARGET_DR and allows any other target. With no controller it
        /// returns false without a message.
        /// </summary>
        public bool IsLockAndGo()
        {
            if (TSControl != null)
            {
                if (TSControl.TargetType == TSControl.MsrTarget.TARGET_DR)
                {
                    // オートロックはプリズム系にしか使用しません
                    MesBox.ShowWarning(Properties.Resources.UtilityHardwareSettingsMessage_LockAndGo);
                    return false;
                }

                return true;
            }

            return false;
        }

        #endregion
    }

    #region イグゼ設定保存クラス

    /// <summary>
    /// Saves the auto lock, track light and auto focus choices as three booleans under one
    /// RegistryMgr key. Write always stores all three, so callers load the current values with
    /// Read, change one property, then call Write.
    /// </summary>
    public class HardwarePrmIO
    {
        private const string RegAutoLock = "AutoLock";
        private const string RegTrackLight = "TrackLight";
        private const string RegAutoFocus = "AutoFocus";

        public bool AutoLock
        {
            get;
            set;
        }

        public bool TrackLight
        {
            get;
            set;
        }

        public bool AutoFocus
        {
            get;
            set;
        }

        /// <summary>
        /// Each value is fetched with the matching DefaultValue field passed as the fallback.
        /// </summary>
        public void Read()
        {

            AutoLock = RegistryMgr.GetValue<bool>(RegKeyName, RegAutoLock, DefaultValue.AutoLock);
            TrackLight = RegistryMgr.GetValue<bool>(RegKeyName, RegTrackLight, DefaultValue.TrackLight);
            AutoFocus = RegistryMgr.GetValue<bool>(RegKeyName, RegAutoFocus, DefaultValue.AutoFocus);

        }

        public void Write()
        {
            RegistryMgr.SetValue<bool>(RegKeyName, RegAutoLock, AutoLock);
            RegistryMgr.SetValue<bool>(RegKeyName, RegTrackLight, TrackLight);
            RegistryMgr.SetValue<bool>(RegKeyName, RegAutoFocus, AutoFocus);
        }

        private static string RegKeyName
        {
            get
            {
                return "Settings\\Hardware";
            }
        }

        /// <summary>
        /// Fallbacks for Read: auto lock and auto focus on, track light off.
        /// </summary>
        private class DefaultValue
        {
            public static readonly bool AutoLock = true;
            public static readonly bool TrackLight = false;
            public static readonly bool AutoFocus = true;
        }
    }

    #endregion

}
