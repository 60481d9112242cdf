/*
 * Base for TS communication-setting fragments that keeps the Bluetooth device received in the
 * fragment's extras in BTDevice. BTDevice keeps its previous value when no device extra is
 * present. Subclasses read it when building connection info.
 */
using Android.Bluetooth;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public abstract class BaseUtilityCommPrmFragment : BaseUtilityCommFragment
    {
        protected BluetoothDevice BTDevice { get; set; }

        protected override void OnGetParcelableData()
        {
            try
            {
                BluetoothDevice device = (BluetoothDevice)GetParcelableExtra(typeof(BluetoothDevice));
                if (device != null)
                {
                    BTDevice = device;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
