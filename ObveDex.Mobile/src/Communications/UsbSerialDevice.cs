/*
 * An allow-list entry: a vendor ID, a product ID and a display name, read-only to callers.
 * Discovery matches devices on the two IDs.
 */
namespace ObveDex.Mobile.Communications
{
    public class UsbSerialDevice
    {
        public int VendorId { get; private set; }
        public int ProductId { get; private set; }
        public string DeviceName { get; private set; }
        public UsbSerialDevice(int vendorId, int productId, string deviceName)
        {
            this.VendorId = vendorId;
            this.ProductId = productId;
            this.DeviceName = deviceName;
        }
    }
}
