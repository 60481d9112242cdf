using System.Threading.Tasks;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using static ObveDex.Mobile.Communications.GNSSControl;
using Android.Bluetooth;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// View controller for GNSS communication settings
    /// </summary>
    public class UtilityCommGNSSBluetoothView : BaseReferencePositionView
    {
        /// <summary>
        /// Constructor - initializes views
        /// </summary>
        public UtilityCommGNSSBluetoothView()
        {
            Initialize();
        }

        /// <summary>
        /// Sets up initial view configuration
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new System.Collections.Generic.List<BaseViewObject>();
            this.ViewTitle = Resources.Communications_Title;
            this.LayoutType = LayoutType.Normal;

            this.ViewType = new View_type();
            this.ViewType.TextMain = Resources.Communications_Device;
            ViewList.Add(this.ViewType);
        }

        /// <summary>
        /// Gets the view type for GNSS device selection
        /// </summary>
        public View_type ViewType { get; private set; }

        /// <summary>
        /// Gets or sets the device name
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Called when the view is initialized
        /// </summary>
        public override void OnInitialzeView()
        {
            // With no connected device name, the saved model is shown and the full list stays
            // selectable.
            if (string.IsNullOrEmpty(DeviceName))
            {
                GNSSTypePrmIO io = new GNSSTypePrmIO();
                io.Read();
                this.ViewType.Item = io.GNSSType;
            }
            else
            {
                // A known device name narrows the list to its own model by matching the display
                // text prefix, so the text in ToString(GNSSType) must keep these prefixes.
                if (DeviceName.StartsWith("SP"))
                {
                    this.ViewType.StackList.RemoveAll(x => !x.Text.StartsWith("SP"));
                    this.ViewType.Item = GNSSType.SP80;
                }
                else if (DeviceName.StartsWith("R12i"))
                {
                    this.ViewType.StackList.RemoveAll(x => !x.Text.StartsWith("Brimeto R12i"));
                    this.ViewType.Item = GNSSType.R12i;
                }
            }
        }

        /// <summary>
        /// Called when view data is obtained
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// Executes the save operation for GNSS settings
        /// </summary>
        /// <returns>True if successful</returns>
        public bool DoWork()
        {
            // Always returns true; a write failure is not reported here.
            GNSSTypePrmIO io = new GNSSTypePrmIO()
            {
                GNSSType = this.ViewType.Item
            };
            io.Write();
            return true;
        }

        /// <summary>
        /// Attempts to automatically connect to a Bluetooth device
        /// </summary>
        /// <param name="gnssControl">GNSS control instance</param>
        /// <param name="bluetoothDevice">Bluetooth device to connect to</param>
        /// <returns>True if connection successful, otherwise false</returns>
        public async Task<bool> AutoConnect(GNSSControl gnssControl, BluetoothDevice bluetoothDevice)
        {
            // A missing control or device returns false without trying to connect.
            if (gnssControl != null && bluetoothDevice != null)
            {
                TSControl.TInitializeOrionInfo initializeInfo = new TSControl.TInitializeOrionInfo();
                initializeInfo.cBluetoothDevice = bluetoothDevice;

                bool isConnected = false;
                isConnected = await gnssControl.AutoConnect(initializeInfo);

                return isConnected;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// View type representing GNSS device options
        /// </summary>
        public class View_type : ViewObject
        {
            /// <summary>
            /// Constructor - initializes GNSS device options
            /// </summary>
            public View_type()
            {
                // Add SP80 option
                StackList.Add(new SelectItemData(GNSSType.SP80, ToString(GNSSType.SP80)));

                // If R12i package is available, add R12i option
                if (AppPackageTool.CheckPackage(AppPackage.GNSS_R12i))
                {
                    // R12i is offered only when its package check passes, so the list may hold
                    // SP80 alone.
                    StackList.Add(new SelectItemData(GNSSType.R12i, ToString(GNSSType.R12i)));
                }

                ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// Gets or sets the selected GNSS type
            /// </summary>
            public GNSSType Item
            {
                // Casting assumes an item is selected and its Data holds a GNSSType.
                get { return (GNSSType)this.SelectItemData.Data; }
                set
                {
                    this.SetData(value, ToString(value));
                }
            }

            /// <summary>
            /// Converts the object to string
            /// </summary>
            /// <returns>String representation</returns>
            public override string ToString()
            {
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// Converts GNSS type to string representation
            /// </summary>
            /// <param name="type">GNSS type</param>
            /// <returns>String representation</returns>
            static string ToString(GNSSType type)
            {
                switch (type)
                {
                    case GNSSType.SP80:
                        return "SP80 / SP85";
                    case GNSSType.R12i:
                        return "Brimeto R12i";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// IO class for reading/writing GNSS type settings
        /// </summary>
        public class GNSSTypePrmIO
        {
            /// <summary>
            /// Registry key name
            /// </summary>
            private const string keyName = "Settings\\Gnssinstrument";

            /// <summary>
            /// GNSS type key
            /// </summary>
            private const string GnssType = "Type";

            /// <summary>
            /// Default values for GNSS settings
            /// </summary>
            private class DefaultValue
            {
                /// <summary>
                /// Left unassigned, so the default is the enum's zero value.
                /// </summary>
                public static readonly GNSSType GNSSType;
            }

            /// <summary>
            /// Gets or sets the GNSS type setting
            /// </summary>
            public GNSSType GNSSType { get; set; }

            /// <summary>
            /// Constructor - initializes with default values
            /// </summary>
            public GNSSTypePrmIO()
            {
                this.GNSSType = DefaultValue.GNSSType;
            }

            /// <summary>
            /// Reads GNSS settings from registry
            /// </summary>
            public void Read()
            {
                this.GNSSType = RegistryMgr.GetValue(keyName, GnssType, DefaultValue.GNSSType);
            }

            /// <summary>
            /// Writes GNSS settings to registry
            /// </summary>
            public void Write()
            {
                // The default is also passed in, which lets the store handle a value equal to the
                // default.
                RegistryMgr.SetValue(keyName, GnssType, this.GNSSType, DefaultValue.GNSSType);
            }
        }
    }
}
