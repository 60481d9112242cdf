/*
 * Provides two hardware-control screens, both built on the shared GlobalData.TSControl controller.
 * In each fragment, OnResume calls the view's SetEvent after the base resume, and OnPause calls
 * UnSetEvent before the base pause, so controller events reach the view only while it is in the
 * foreground. In the standard fragment, a list tap maps the chosen menu item to a utility
 * fragment: bubble level, rotate, search, joystick, TS mode, lock-and-go or demo. Lock-and-go
 * opens only when the view confirms it through IsLockAndGo. The standard fragment's OnPause also
 * clears the application's IsShowHardWare flag; the Bellerio variant leaves that flag alone.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    [Activity()]
    public class HardwareControlActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Utility_HardSett; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                // The base activity setup must complete before the hardware-control fragment is
                // started with the saved bundle.
                base.OnCreate(bundle);

                //ファイルパスコントロールモジュールが無いので、ここで直接StartFragment
                StartFragment(bundle, typeof(HardwareControlFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    public class HardwareControlFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is given the controller held in GlobalData.TSControl at the moment the
            // fragment creates its instance.
            return new HardwareControlMoterView(GlobalData.TSControl);
        }

        /// <summary>
        /// SetEvent here is paired with UnSetEvent in OnPause, so instrument events are handled
        /// only while the fragment is between resume and pause.
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                // When Instance is missing or not a HardwareControlMoterView, SetEvent is skipped
                // and the resume does nothing beyond base.OnResume.
                HardwareControlMoterView view = Instance as HardwareControlMoterView;
                if (view != null)
                {
                    view.SetEvent();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnPause()
        {
            try
            {
                //ブルートゥース接続が切れた時にユーティリティから抜けるために現場ユーティリティ内ハード制御かどうかを判断するため
                if (base.Activity != null)
                {
                    (base.Activity.Application as BaseApplication).IsShowHardWare = false;
                }

                // UnSetEvent runs before base.OnPause, the reverse of OnResume where the base call
                // comes first. Event handling is therefore removed before the base pause logic
                // runs.
                HardwareControlMoterView view = Instance as HardwareControlMoterView;
                if (view != null)
                {
                    view.UnSetEvent();
                }

                base.OnPause();

            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // Unlike the settings menu, the item is passed to GetMenuItem as a BaseViewObject
                // with no narrowing cast.
                BaseViewObject item = CustomFragmentAdapter.GetItem(sender, e);

                // Level is only the required initial value for the ref argument. It is used only
                // if GetMenuItem returns true.
                HardwareControlMoterView.MenuItem type = HardwareControlMoterView.MenuItem.Level;
                if (SelectItemData.GetMenuItem<HardwareControlMoterView.MenuItem>(item, ref type))
                {
                    switch (type)
                    {
                        // Level, OnePoint and TwoPoint are accepted but open nothing here. The
                        // default branch likewise ignores any other value.
                        case HardwareControlMoterView.MenuItem.Level:
                        case HardwareControlMoterView.MenuItem.OnePoint:
                        case HardwareControlMoterView.MenuItem.TwoPoint:
                            break;
                        case HardwareControlMoterView.MenuItem.Bubble:
                            // Each item is sent to its own handler, and each handler has its own
                            // try/catch. A failing StartFragment is therefore reported inside that
                            // handler instead of by this method's catch.
                            ItemMenuClick_Bubble(this, EventArgs.Empty);
                            break;

                        case HardwareControlMoterView.MenuItem.Rotate:
                            ItemMenuClick_Rotate(this, EventArgs.Empty);
                            break;

                        case HardwareControlMoterView.MenuItem.Search:
                            ItemMenuClick_Search(this, EventArgs.Empty);
                            break;

                        case HardwareControlMoterView.MenuItem.JoyStick:
                            ItemMenuClick_JoyStick(this, EventArgs.Empty);
                            break;

                        case HardwareControlMoterView.MenuItem.TSMode:
                            ItemMenuClick_TSMode(this, EventArgs.Empty);
                            break;
                        case HardwareControlMoterView.MenuItem.LockAndGo:
                            ItemMenuClick_LockAndGo(this, EventArgs.Empty);
                            break;

                        case HardwareControlMoterView.MenuItem.Demo:
                            ItemMenuClick_Demo(this, EventArgs.Empty);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_Bubble(object sender, EventArgs e)
        {
            try
            {
                StartFragment(typeof(UtilityBubbleFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_Rotate(object sender, EventArgs e)
        {
            try
            {
                StartFragment(typeof(UtilityRotateTabFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_Search(object sender, EventArgs e)
        {
            try
            {
                StartFragment(typeof(UtilitySearchTabFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_JoyStick(object sender, EventArgs e)
        {
            try
            {
                StartFragment(typeof(UtilityJoystickTabFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_TSMode(object sender, EventArgs e)
        {
            try
            {
                StartFragment(typeof(UtilityTSModeFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private void ItemMenuClick_LockAndGo(object sender, EventArgs e)
        {
            try
            {
                HardwareControlMoterView view = Instance as HardwareControlMoterView;
                if (view != null)
                {
                    // The lock-and-go screen opens only when the view's IsLockAndGo check returns
                    // true. Otherwise the tap is dropped without a message.
                    if (view.IsLockAndGo())
                    {
                        // The parcel carries Bool set to false into UtilityLockAndGoFragment. The
                        // meaning of that flag is decided by the receiving fragment.
                        ParcelableData pdata = new ParcelableData();
                        pdata.Bool = false;
                        StartFragment(typeof(UtilityLockAndGoFragment), pdata);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

        }

        private void ItemMenuClick_Demo(object sender, EventArgs e)
        {
            try
            {
                StartFragment(typeof(UtilityDemoFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Variant of the hardware control screen that uses the Bellerio view with the same title.
    /// </summary>
    [Activity()]
    public class HardwareControlBellerioActivity : BaseActivity
    {
        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Utility_HardSett; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                //ファイルパスコントロールモジュールが無いので、ここで直接StartFragment
                StartFragment(bundle, typeof(HardwareControlBellerioFragment));
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    /// <summary>
    /// Same SetEvent/UnSetEvent pairing as HardwareControlFragment, but built on the Bellerio view.
    /// It has no list-click routing, and its OnPause does not touch IsShowHardWare.
    /// </summary>
    public class HardwareControlBellerioFragment : BaseFragment
    {
        protected override ObveDex.Mobile.Common.BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // Like the standard fragment, it takes the controller in GlobalData.TSControl when the
            // instance is created.
            return new HardwareControlMoterBellerioView(GlobalData.TSControl);
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                HardwareControlMoterBellerioView view = Instance as HardwareControlMoterBellerioView;
                if (view != null)
                {
                    view.SetEvent();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnPause()
        {
            try
            {
                // As in HardwareControlFragment, events are detached before base.OnPause. The cast
                // and null check skip this when there is no matching view.
                HardwareControlMoterBellerioView view = Instance as HardwareControlMoterBellerioView;
                if (view != null)
                {
                    view.UnSetEvent();
                }

                base.OnPause();

            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }


    }
}
