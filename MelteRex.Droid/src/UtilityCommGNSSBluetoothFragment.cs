/*
 * Pre-connection check for a GNSS receiver over Bluetooth. It receives the device chosen by the
 * GNSS Bluetooth picker as a parcelable and shows its name in the view. When OK is pressed and the
 * view's DoWork succeeds, it connects to that device through StartConnect.
 */
using System;
using Android.Bluetooth;
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// [統合]ユーティリティ→機器の接続設定→GNSS Bluetoth 設定の前のチェック
    /// </summary>
    public class UtilityCommGNSSBluetoothFragment : BaseUtilityCommGNSSFragment
    {
        /// <summary>
        /// Set only when a BluetoothDevice parcelable arrived; otherwise it stays null and that
        /// null is what StartConnect receives.
        /// </summary>
        protected BluetoothDevice BTDevice { get; set; }

        override protected BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityCommGNSSBluetoothView();
        }

        override protected void OnGetParcelableData()
        {
            try
            {
                BluetoothDevice device = (BluetoothDevice)this.GetParcelableExtra(typeof(BluetoothDevice));
                if (device != null)
                {
                    BTDevice = device;
                    if (Instance is UtilityCommGNSSBluetoothView view)
                    {
                        // Only the name is shown; the address stays on the stored device.
                        view.DeviceName = device.Name;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                if (Instance is UtilityCommGNSSBluetoothView view)
                {
                    if (view.DoWork())
                    {
                        // Runs only after the view's checks pass.
                        this.StartConnect(BTDevice);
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
