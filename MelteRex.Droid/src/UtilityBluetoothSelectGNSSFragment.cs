/*
 * Bluetooth picker for connecting a GNSS receiver. On start it powers off and disconnects the
 * current connection. It saves the chosen device's name and address through the view. It then
 * hands the device to UtilityCommGNSSBluetoothFragment.
 */
using System;
using Android.Bluetooth;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// [統合]ユーティリティ→機器の接続設定→GNSSの接続確認→Bluetoth 選択
	/// </summary>
	public class UtilityBluetoothSelectGNSSFragment : BaseBluetoothSelectFragment
    {
        override protected BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityBluetoothSelectGNSSView();
        }

        public override void OnCommDisconnect()
        {
            try
            {
                // Called by the base class at the start of OnStart, before discovery begins.
                GlobalData.CommDisconnect(ObveDex.Mobile.Communications.GNSSControl.DisconnectMode.PowerOff);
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
                if (Instance is UtilityBluetoothSelectGNSSView view && bluetoothDevice != null)
                {
                    view.Write(bluetoothDevice.Name, bluetoothDevice.Address);
                    // The device is passed as a parcelable; UtilityCommGNSSBluetoothFragment reads
                    // it back by type.
                    this.StartFragment(typeof(UtilityCommGNSSBluetoothFragment), bluetoothDevice, typeof(BluetoothDevice));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
