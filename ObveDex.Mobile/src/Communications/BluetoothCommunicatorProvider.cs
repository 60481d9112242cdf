/*
 * Supplies a Bluetooth communicator in two steps: SelectDevice passes this provider to the
 * callback given at construction, which can then call IntializeCommunicator with a device. That
 * call builds the communicator and raises CommunicatorReady with it.
 */
using System;

using Brimeto.Ssi;
using Android.Bluetooth;
using Android.Content;
using BluetoothCommunicator = ObveDex.Mobile.Communications.BaseBluetoothCommunicator;

namespace ObveDex.Mobile.Communications
{
    public class BluetoothCommunicatorProvider : ICommunicatorProvider
    {
        private Action<BluetoothCommunicatorProvider> _selectDevice;
        private BluetoothCommunicator _communicator;

        public BluetoothCommunicatorProvider(Action<BluetoothCommunicatorProvider> selectDevice)
        {
            _selectDevice = selectDevice;
        }

        public void SelectDevice()
        {
            _selectDevice(this);
        }

        public EventHandler<CommunicatorArgs> CommunicatorReady { get; set; }

        protected virtual void OnCommunicatorReady(CommunicatorArgs e)
        {
            // With no subscribers, raising does nothing.
            if (CommunicatorReady != null)
            {
                CommunicatorReady(this, e);
            }
        }

        public Brimeto.Ssi.Connection.ICommunicator Communicator
        {
            // Null until IntializeCommunicator has run; each later call replaces it.
            get { return this._communicator; }
        }

        public Brimeto.Ssi.Connection.ConnectionType ConnectionType
        {
            get { return Brimeto.Ssi.Connection.ConnectionType.Bluetooth; }
        }

        public void IntializeCommunicator(BluetoothDevice device, Android.Content.Context context)
        {
            _communicator = new BluetoothCommunicator(device);
            // Raised after the field is assigned, so handlers reading Communicator see the same
            // instance as e.Communicator.
            OnCommunicatorReady(new CommunicatorArgs(_communicator));
        }
    }

    /// <summary>
    /// Carries the newly created communicator to CommunicatorReady handlers.
    /// </summary>
    public class CommunicatorArgs : EventArgs
    {
        public CommunicatorArgs(Brimeto.Ssi.Connection.ICommunicator communicator)
        {
            this.Communicator = communicator;
        }

        public Brimeto.Ssi.Connection.ICommunicator Communicator { get; private set; }
    }
}
