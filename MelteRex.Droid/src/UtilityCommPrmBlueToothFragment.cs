/*
 * Bluetooth communication settings for the TS. The device comes from the base class's extras
 * handling. OK calls StartConnect from the base class, and OnGetOrionInfo supplies the connection
 * info. OnDoWork forwards to the view's DoWork.
 */
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Communications.TSControl;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// TSのBlueTooth通信設定フォーム
    /// </summary>
    public class UtilityCommPrmBlueToothFragment : BaseUtilityCommPrmFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityCommPrmTSBlueToothView();
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
                VisibleButtonLeft = true;
                // The left button is shown with the Communications_MsrConfirm caption.
                ButtonLeftCaption = AppResources.Communications_MsrConfirm;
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
                StartConnect();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override TInitializeOrionInfo OnGetOrionInfo()
        {
            // Direct Bluetooth is on and Bluetooth radio off, the reverse of
            // UtilityCommPrmRadioFragment; the device is whatever BTDevice holds.
            return new TInitializeOrionInfo()
            {
                bEnableBT = true,
                bEnableBTRadio = false,
                cBluetoothDevice = BTDevice,
            };
        }

        protected override void OnDoWork()
        {
            (Instance as UtilityCommPrmTSBlueToothView).DoWork();
        }
    }
}
