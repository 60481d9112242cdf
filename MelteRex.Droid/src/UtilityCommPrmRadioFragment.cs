/*
 * One fragment with two modes, chosen by the incoming ParcelableData.Bool. In configuration mode
 * (IsConfig true), OK runs the view's DoWork and closes the fragment. In communication mode, the
 * Bluetooth device is read from the extras and a left button appears. OK then calls StartConnect,
 * and OnGetOrionInfo enables Bluetooth radio with channel and ID taken from the view.
 */
using Android.Bluetooth;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.Communications.TSControl;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// TSのリオ設定兼通信設定フォーム
    /// </summary>
    public class UtilityCommPrmRadioFragment : BaseUtilityCommPrmFragment
    {
        /// <summary>
        /// TSのリオ設定true/通信設定false
        /// </summary>
        private bool IsConfig { get; set; }

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new UtilityCommPrmTSRadiohView();
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                ParcelableData = GetParcelableExtra();

                // Missing data means communication mode, because IsConfig falls back to false.
                IsConfig = ParcelableData == null ? false : ParcelableData.Bool;
                // This override replaces the base version without calling it, so the device extra
                // is read only here and only in communication mode; in configuration mode BTDevice
                // is left as it was.
                if (IsConfig == false)
                {
                    BluetoothDevice device = (BluetoothDevice)GetParcelableExtra(typeof(BluetoothDevice));
                    if (device != null)
                    {
                        BTDevice = device;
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

                VisibleButtonOK = true;
                // The left button with the Communications_MsrConfirm caption appears only in
                // communication mode.
                if (IsConfig == false)
                {
                    VisibleButtonLeft = true;
                    ButtonLeftCaption = AppResources.Communications_MsrConfirm;
                }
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
                if (IsConfig)
                {
                    UtilityCommPrmTSRadiohView view = Instance as UtilityCommPrmTSRadiohView;
                    if (view != null)
                    {
                        // The fragment closes right after DoWork returns; no success flag is
                        // checked in this mode.
                        view.DoWork();
                        FinishFragment();
                    }
                }
                else
                {
                    StartConnect();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Builds radio connection info: Bluetooth radio on and direct Bluetooth off. iRadioChannel
        /// comes from ViewChannel.Item and iRadioAddress from ViewID.Item, so the values on screen
        /// at connect time are the ones used.
        /// </summary>
        protected override TInitializeOrionInfo OnGetOrionInfo()
        {
            UtilityCommPrmTSRadiohView view = Instance as UtilityCommPrmTSRadiohView;
            return new TInitializeOrionInfo()
            {
                bEnableBT = false,
                bEnableBTRadio = true,
                cBluetoothDevice = BTDevice,
                iRadioChannel = view.ViewChannel.Item,
                iRadioAddress = view.ViewID.Item,
            };
        }

        /// <summary>
        /// The connection path's work step forwards to the radio view's DoWork, the same call
        /// configuration mode makes directly.
        /// </summary>
        protected override void OnDoWork()
        {
            (Instance as UtilityCommPrmTSRadiohView).DoWork();
        }
    }
}
