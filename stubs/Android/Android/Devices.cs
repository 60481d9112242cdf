// Stands in for the Android platform (Mono.Android): sensors, USB, Bluetooth and location, headless.
// See README. The device has a magnetometer and an accelerometer that report nothing, no USB device,
// a Bluetooth adapter that finds nothing, and a GPS provider without a fix.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Hardware
{
    public enum SensorType
    {
        Accelerometer = 1,
        MagneticField = 2,
    }

    public enum SensorDelay
    {
        Fastest = 0,
    }

    public enum SensorStatus
    {
        Unreliable = 0,
    }

    public class Sensor : Java.Lang.Object
    {
        internal Sensor(SensorType type)
        {
            Type = type;
        }

        public SensorType Type { get; private set; }
    }

    public class SensorEvent : Java.Lang.Object
    {
        internal SensorEvent(Sensor sensor, float[] values)
        {
            Sensor = sensor;
            Values = values;
        }

        public Sensor Sensor { get; private set; }

        public IList<float> Values { get; private set; }
    }

    public interface ISensorEventListener
    {
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);

        void OnSensorChanged(SensorEvent e);
    }

    public class SensorManager : Java.Lang.Object
    {
        internal static readonly SensorManager Instance = new SensorManager();
        readonly Sensor[] m_Sensors = { new Sensor(SensorType.MagneticField), new Sensor(SensorType.Accelerometer) };
        readonly List<ISensorEventListener> m_Listeners = new List<ISensorEventListener>();

        public IList<Sensor> GetSensorList(SensorType type)
        {
            return Array.FindAll(m_Sensors, s => s.Type == type);
        }

        /// <summary>
        /// Keeps the listener but ignores sensor and rateUs, and no SensorEvent is ever sent to it,
        /// where Android calls OnSensorChanged at the requested rate.
        /// </summary>
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay rateUs)
        {
            lock (m_Listeners)
            {
                m_Listeners.Add(listener);
            }
            return true;
        }

        public void UnregisterListener(ISensorEventListener listener)
        {
            lock (m_Listeners)
            {
                m_Listeners.RemoveAll(l => l == listener);
            }
        }

        /// <summary>The rotation matrix R (3x3 or 4x4, row-major) from gravity and the geomagnetic field.</summary>
        public static bool GetRotationMatrix(float[] R, float[] I, float[] gravity, float[] geomagnetic)
        {
            float ax = gravity[0], ay = gravity[1], az = gravity[2];
            float ex = geomagnetic[0], ey = geomagnetic[1], ez = geomagnetic[2];
            float hx = ey * az - ez * ay, hy = ez * ax - ex * az, hz = ex * ay - ey * ax;
            float normH = (float)Math.Sqrt(hx * hx + hy * hy + hz * hz);
            // Android also returns false when gravity is near free fall (squared magnitude below
            // 0.01 g squared); this stub has no such check and only rejects a normH below 0.1.
            if (normH < 0.1f)
            {
                return false;
            }
            hx /= normH;
            hy /= normH;
            hz /= normH;
            float normA = (float)Math.Sqrt(ax * ax + ay * ay + az * az);
            ax /= normA;
            ay /= normA;
            az /= normA;
            float mx = ay * hz - az * hy, my = az * hx - ax * hz, mz = ax * hy - ay * hx;
            if (R != null)
            {
                Fill(R, hx, hy, hz, mx, my, mz, ax, ay, az);
            }
            if (I != null)
            {
                float invE = 1.0f / (float)Math.Sqrt(ex * ex + ey * ey + ez * ez);
                float c = (ex * mx + ey * my + ez * mz) * invE;
                float s = (ex * ax + ey * ay + ez * az) * invE;
                Fill(I, 1, 0, 0, 0, c, s, 0, -s, c);
            }
            return true;
        }

        static void Fill(float[] m, float a, float b, float c, float d, float e, float f, float g, float h, float i)
        {
            if (m.Length == 9)
            {
                m[0] = a; m[1] = b; m[2] = c;
                m[3] = d; m[4] = e; m[5] = f;
                m[6] = g; m[7] = h; m[8] = i;
            }
            else if (m.Length == 16)
            {
                m[0] = a; m[1] = b; m[2] = c; m[3] = 0;
                m[4] = d; m[5] = e; m[6] = f; m[7] = 0;
                m[8] = g; m[9] = h; m[10] = i; m[11] = 0;
                m[12] = 0; m[13] = 0; m[14] = 0; m[15] = 1;
            }
        }

        /// <summary>Azimuth, pitch and roll in radians from a rotation matrix.</summary>
        public static float[] GetOrientation(float[] R, float[] values)
        {
            if (R.Length == 9)
            {
                values[0] = (float)Math.Atan2(R[1], R[4]);
                values[1] = (float)Math.Asin(-R[7]);
                values[2] = (float)Math.Atan2(-R[6], R[8]);
            }
            else
            {
                values[0] = (float)Math.Atan2(R[1], R[5]);
                values[1] = (float)Math.Asin(-R[9]);
                values[2] = (float)Math.Atan2(-R[8], R[10]);
            }
            return values;
        }
    }

    /// <summary>The declination of a centred dipole field, pole at 80.65 N 72.68 W.</summary>
    public class GeomagneticField : Java.Lang.Object
    {
        const double PoleLatitude = 80.65 * Math.PI / 180;
        const double PoleLongitude = -72.68 * Math.PI / 180;

        /// <summary>
        /// altitudeMeters and timeMillis are ignored and the result is the bearing of a tilted
        /// dipole, where Android evaluates the World Magnetic Model for that place, height and
        /// date, so values differ from a phone's.
        /// </summary>
        public GeomagneticField(float gdLatitudeDeg, float gdLongitudeDeg, float altitudeMeters, long timeMillis)
        {
            double lat = gdLatitudeDeg * Math.PI / 180;
            double lon = gdLongitudeDeg * Math.PI / 180;
            double y = Math.Sin(PoleLongitude - lon) * Math.Cos(PoleLatitude);
            double x = Math.Cos(lat) * Math.Sin(PoleLatitude) - Math.Sin(lat) * Math.Cos(PoleLatitude) * Math.Cos(PoleLongitude - lon);
            Declination = (float)(Math.Atan2(y, x) * 180 / Math.PI);
        }

        public float Declination { get; private set; }
    }
}

namespace Android.Hardware.Usb
{
    [Flags]
    public enum UsbAddressing
    {
        Out = 0,
        In = 0x80,
    }

    public class UsbEndpoint : Java.Lang.Object
    {
        internal UsbEndpoint()
        {
        }

        public int MaxPacketSize { get; internal set; }
    }

    public class UsbInterface : Java.Lang.Object
    {
        readonly List<UsbEndpoint> m_Endpoints = new List<UsbEndpoint>();

        internal UsbInterface()
        {
        }

        public UsbEndpoint GetEndpoint(int index)
        {
            return m_Endpoints[index];
        }
    }

    public class UsbDevice : Java.Lang.Object
    {
        readonly List<UsbInterface> m_Interfaces = new List<UsbInterface>();

        internal UsbDevice()
        {
        }

        public int VendorId { get; internal set; }

        public int ProductId { get; internal set; }

        public int InterfaceCount
        {
            get { return m_Interfaces.Count; }
        }

        public UsbInterface GetInterface(int index)
        {
            return m_Interfaces[index];
        }
    }

    /// <summary>A connection to a device; with no device attached, transfers fail as on a detached one.</summary>
    public class UsbDeviceConnection : Java.Lang.Object
    {
        internal UsbDeviceConnection()
        {
        }

        public int ControlTransfer(UsbAddressing requestType, int request, int value, int index, byte[] buffer, int length, int timeout)
        {
            return -1;
        }

        public int BulkTransfer(UsbEndpoint endpoint, byte[] buffer, int length, int timeout)
        {
            return -1;
        }

        public bool ClaimInterface(UsbInterface intf, bool force)
        {
            return false;
        }

        public UsbRequest RequestWait()
        {
            return null;
        }

        public void Close()
        {
        }
    }

    public class UsbRequest : Java.Lang.Object
    {
        public bool Initialize(UsbDeviceConnection connection, UsbEndpoint endpoint)
        {
            return connection != null && endpoint != null;
        }

        /// <summary>
        /// Always false, so a request that Initialize accepted is never queued and RequestWait
        /// never returns it.
        /// </summary>
        public bool Queue(Java.Nio.ByteBuffer buffer, int length)
        {
            return false;
        }
    }

    /// <summary>No USB device is attached.</summary>
    public class UsbManager : Java.Lang.Object
    {
        public const string ExtraDevice = "device";
        public const string ExtraPermissionGranted = "permission";
        internal static readonly UsbManager Instance = new UsbManager();

        public IDictionary<string, UsbDevice> DeviceList
        {
            get { return new Dictionary<string, UsbDevice>(); }
        }

        public bool HasPermission(UsbDevice device)
        {
            return false;
        }

        public UsbDeviceConnection OpenDevice(UsbDevice device)
        {
            return null;
        }

        /// <summary>
        /// Answers at once with a denial through the intent of pi, where Android asks the user in a
        /// dialog and sends the result later.
        /// </summary>
        public void RequestPermission(UsbDevice device, PendingIntent pi)
        {
            Host.SendBroadcast(pi.Intent.PutExtra(ExtraDevice, (object)device).PutExtra(ExtraPermissionGranted, (object)false));
        }
    }
}

namespace Android.Bluetooth
{
    /// <summary>Enabled, with the address apps get since Android 6; a discovery finds nothing.</summary>
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";
        public const string ActionDiscoveryStarted = "android.bluetooth.adapter.action.DISCOVERY_STARTED";
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";
        const int DiscoveryMillis = 1000;
        static readonly BluetoothAdapter s_Default = new BluetoothAdapter();

        BluetoothAdapter()
        {
        }

        public static BluetoothAdapter DefaultAdapter
        {
            get { return s_Default; }
        }

        public string Address
        {
            get { return "02:00:00:00:00:00"; }
        }

        public bool IsEnabled
        {
            get { return true; }
        }

        public bool IsDiscovering { get; private set; }

        /// <summary>
        /// The finish is posted one second later on the main looper, where a real inquiry lasts
        /// about 12 seconds; no ActionFound broadcast is ever sent in between.
        /// </summary>
        public bool StartDiscovery()
        {
            if (!IsDiscovering)
            {
                IsDiscovering = true;
                Host.SendBroadcast(new Intent(ActionDiscoveryStarted));
                new Handler(Looper.MainLooper).PostDelayed(() => CancelDiscovery(), DiscoveryMillis);
            }
            return true;
        }

        public bool CancelDiscovery()
        {
            if (IsDiscovering)
            {
                IsDiscovering = false;
                Host.SendBroadcast(new Intent(ActionDiscoveryFinished));
            }
            return true;
        }

        /// <summary>
        /// Any string is taken as an address, where Android throws IllegalArgumentException for one
        /// that is not a valid Bluetooth address.
        /// </summary>
        public BluetoothDevice GetRemoteDevice(string address)
        {
            return new BluetoothDevice(address);
        }
    }

    public sealed class BluetoothDevice : Java.Lang.Object, IParcelable
    {
        public const string ActionFound = "android.bluetooth.device.action.FOUND";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";
        public const string ExtraRssi = "android.bluetooth.device.extra.RSSI";

        internal BluetoothDevice(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteString(Address);
        }

        /// <summary>Unknown: the device was never seen.</summary>
        public string Name
        {
            get { return null; }
        }

        public BluetoothSocket CreateInsecureRfcommSocketToServiceRecord(Java.Util.UUID uuid)
        {
            return new BluetoothSocket(this);
        }

        /// <summary>Reached through JNIEnv by the method name createRfcommSocket.</summary>
        internal BluetoothSocket CreateRfcommSocket(int channel)
        {
            return new BluetoothSocket(this);
        }
    }

    /// <summary>No device is in range: connecting fails as it does on a phone.</summary>
    public sealed class BluetoothSocket : Java.Lang.Object
    {
        internal BluetoothSocket(BluetoothDevice device)
        {
            RemoteDevice = device;
        }

        internal BluetoothDevice RemoteDevice { get; private set; }

        /// <summary>
        /// Never assigned, so both streams are null, where Android returns stream objects for any
        /// socket, connected or not.
        /// </summary>
        public Stream InputStream { get; private set; }

        public Stream OutputStream { get; private set; }

        public void Connect()
        {
            throw new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1");
        }

        public void Close()
        {
        }
    }
}

namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2,
    }

    public class Criteria : Java.Lang.Object
    {
    }

    public class Location : Java.Lang.Object
    {
        internal Location()
        {
        }

        public double Latitude { get; internal set; }

        public double Longitude { get; internal set; }

        public double Altitude { get; internal set; }

        public long Time { get; internal set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    /// <summary>One provider, gps, enabled and without a fix.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        internal static readonly LocationManager Instance = new LocationManager();
        readonly List<ILocationListener> m_Listeners = new List<ILocationListener>();

        public bool IsProviderEnabled(string provider)
        {
            return provider == GpsProvider;
        }

        public string GetBestProvider(Criteria criteria, bool enabledOnly)
        {
            return GpsProvider;
        }

        public Location GetLastKnownLocation(string provider)
        {
            return null;
        }

        /// <summary>
        /// Any provider name is accepted, where Android throws IllegalArgumentException for one
        /// that does not exist; listeners are kept but never called, since no fix arrives.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (m_Listeners)
            {
                m_Listeners.Add(listener);
            }
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (m_Listeners)
            {
                m_Listeners.Remove(listener);
            }
        }
    }
}
