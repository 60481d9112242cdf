/*
 * Bluetooth picker for total-station connections. It powers off and disconnects the current
 * connection before searching. A parcelable bool sent by the opening screen says whether the link
 * is radio. The chosen device's name and address are saved through the view. The device then goes
 * to the radio or the Bluetooth parameter screen, depending on that flag.
 */
using System;
using Android.Bluetooth;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// [統合]ユーティリティ→機器の接続設定→TSの接続確認→更に無線なら Bluetoth 選択
	/// </summary>
	public class UtilityBluetoothSelectTSFragment : BaseBluetoothSelectFragment
    {
        override protected BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityBluetoothSelectTSView();
        }

        public override void OnCommDisconnect()
        {
            try
            {
                GlobalData.CommDisconnect(ObveDex.Mobile.Communications.GNSSControl.DisconnectMode.PowerOff);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        override protected void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();
                if (Instance is UtilityBluetoothSelectTSView view)
                {
                    // IsRadio stays false when no parcelable data arrived.
                    view.IsRadio = (ParcelableData != null) ? ParcelableData.Bool : false;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// The base OnStart is async void and returns at its first await, so the OK prompt can
        /// appear while the enable dialog or discovery is still running.
        /// </summary>
        public override async void OnStart()
        {
            try
            {
                base.OnStart();

                if (Instance is UtilityBluetoothSelectTSView view)
                {
                    if (view.IsRadio)
                        await view.ShowOKAsync();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnBluetoothDeviceSelected(BluetoothDevice bluetoothDevice)
        {
            try
            {
                if (Instance is UtilityBluetoothSelectTSView view && bluetoothDevice != null)
                {
                    view.Write(bluetoothDevice.Name, bluetoothDevice.Address);

                    // The radio flag chosen earlier picks the screen; both screens get the same
                    // BluetoothDevice parcelable.
                    if (view.IsRadio)
                    {
                        this.StartFragment(typeof(UtilityCommPrmRadioFragment), bluetoothDevice, typeof(BluetoothDevice));
                    }
                    else
                    {                        
                        this.StartFragment(typeof(UtilityCommPrmBlueToothFragment), bluetoothDevice, typeof(BluetoothDevice));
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
