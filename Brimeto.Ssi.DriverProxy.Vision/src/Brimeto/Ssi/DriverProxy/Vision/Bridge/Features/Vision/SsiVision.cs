/*
 * Wraps a sensor's vision proxy behind ISsiVision. The constructor rejects a sensor that is not
 * connected, gets the vision proxy from the interface proxy and asks it for an H.264 frame
 * decoder, which it initialises with 4096 by 4096. Camera calls convert CameraInformation values
 * to proxy values and back through the nested mapping table, and GetCamera wraps the proxy camera
 * in a CameraAdapter that shares the same sensor. DecodeH264Frame decodes into one shared output
 * buffer while holding a lock on the decoder, and ConvertBmp then puts BMP headers in front of the
 * pixels to return a readable stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision;
using Brimeto.Ssi.Interfaces.Vision.Camera;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary> Vision interface of a sensor: lists its cameras and decodes H.264 frames. </summary>
    public class SsiVision : ISsiVision
    {
        #region Fields

        private readonly ProxySensor _proxySensor;
        private readonly ISsiVisionProxy _ssiVisionProxy;
        private readonly IFrameDecoderProxy _frameDecoder;
        /// <summary>
        /// Shared decode output of 4096*1024 = 4,194,304 bytes, reused by every decode and touched
        /// only inside the lock on _frameDecoder; at 4 bytes per pixel that is 1,048,576 pixels,
        /// for example 1024x1024.
        /// </summary>
        private byte[] _frameDecoderBuffer = new byte[4096 * 1024];

        #endregion

        #region Constructor

        /// <summary>Initializes a new instance of the <see cref="SsiVision"/> class. </summary>
        /// <param name="proxySensor">The proxySensor.</param>
        ///  <param name="interfaceProxy">The Interface.</param>
        public SsiVision(ProxySensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            _proxySensor = proxySensor;

            // The check runs before any proxy call, so a disconnected sensor never gets a vision
            // proxy or a decoder.
            if (_proxySensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }

            _ssiVisionProxy = ISsiVisionProxy.getSsiVision(interfaceProxy);
            _frameDecoder = _ssiVisionProxy.CreateFrameDecoder(FrameDecoderTypeProxy.FDT_H264);

            // The decoder can be null; it then stays null and DecodeH264Frame throws
            // OperationNotSupportedException instead of decoding.
            if (_frameDecoder != null)
            {
                _frameDecoder.InitDecoder(4096, 4096);
            }
        }

        #endregion Constructor

        #region ISsiVision

        /// <inheritdoc />
        public InterfaceType InterfaceType => InterfaceTypeVision.Vision;

        /// <inheritdoc />
        public IEnumerable<CameraInformation> ListAvailableCameras()
        {
            // As an iterator, nothing runs until the caller enumerates, and because the yield sits
            // inside the using block, the vector enumerator is disposed both when enumeration ends
            // and when the caller stops early.
            using (CameraInformationVector.CameraInformationVectorEnumerator e =
                _ssiVisionProxy.listAvailableCameras().GetEnumerator())
            {
                while (e.MoveNext())
                {
                    CameraInformationProxy current = e.Current;
                    // MapValueToKey converts the proxy value back into the public
                    // CameraInformation through the pairs registered in CameraInformationMap.Fill.
                    CameraInformation cameraInformation =
                        Brimeto.ContractsProxy.Bridge.MappingTable<CameraInformationMap, CameraInformation, CameraInformationProxy>.Map
                            .MapValueToKey(current);

                    yield return cameraInformation;
                }
            }
        }

        /// <inheritdoc />
        public bool HasCamera(CameraInformation cameraInformation)
        {
            // MapKeyToValue maps in the other direction, public value to proxy value, before the
            // proxy is asked.
            CameraInformationProxy cameraInformationProxy =
                Brimeto.ContractsProxy.Bridge.MappingTable<CameraInformationMap, CameraInformation, CameraInformationProxy>.Map
                    .MapKeyToValue(cameraInformation);
            return _ssiVisionProxy.hasCamera(cameraInformationProxy);
        }

        /// <inheritdoc />
        /// ID of camera to output (vision package only).
        public ICamera GetCamera(CameraInformation cameraId)
        {
            CameraInformationProxy cameraInformationProxy =
                Brimeto.ContractsProxy.Bridge.MappingTable<CameraInformationMap, CameraInformation, CameraInformationProxy>.Map
                    .MapKeyToValue(cameraId);
            ICameraProxy cameraProxy = _ssiVisionProxy.getCamera(cameraInformationProxy);
            // The adapter receives the same proxy sensor as this object.
            return new CameraAdapter(_proxySensor, cameraProxy);
        }

        /// <inheritdoc />
        public System.IO.Stream DecodeH264Frame(byte[] h264buffer, int width, int height)
        {
            MemoryStream retMemoryStream = null;

            // The test comes before the lock, because locking on a null reference would throw.
            if (_frameDecoder == null)
            {
                throw new OperationNotSupportedException("DecodeH264Frame is not supported");
            }

            lock (_frameDecoder)
            {
                // The returned size is compared with the expected 32-bit frame size; for 640x480
                // that is 640*480*4 = 1,228,800 bytes, and any other size makes the method return
                // null instead of throwing.
                uint result = _frameDecoder.DecodeFrame(h264buffer, _frameDecoderBuffer);
                if (result == width * height * 4)
                {
                    // The copy into the BMP happens while the lock is still held, so a concurrent
                    // decode cannot overwrite the shared buffer before it is copied.
                    retMemoryStream = ConvertBmp(width, height, _frameDecoderBuffer);
                }
            }

            return retMemoryStream;
        }

        #endregion

        /// <summary>
        /// Pack = 1 removes padding, so the struct marshals to exactly 2+4+2+2+4 = 14 bytes, the
        /// BMP file header layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct BitmapFileHeader
        {
            public short Type;
            public int Size;
            public short Reserved1;
            public short Reserved2;
            public int OffBits;
        }

        /// <summary>
        /// With Pack = 1 this marshals to 9*4 + 2*2 = 40 bytes, the standard bitmap info header
        /// size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct BitmapInfoHeader
        {
            public int Size;
            public int Width;
            public int Height;
            public short Planes;
            public short BitCount;
            public int Compression;
            public int SizeImage;
            public int XPelsPerMeter;
            public int YPelsPerMeter;
            public int ClrUsed;
            public int ClrImportant;
            // no palette
        }
        
        private static MemoryStream ConvertBmp(int width, int height, byte[] input)
        {
            BitmapFileHeader header = new BitmapFileHeader();
            BitmapInfoHeader info = new BitmapInfoHeader();

            byte[] header_bytes;
            byte[] info_bytes;

            // 'B' is in the low byte and 'M' in the high byte, so little-endian marshalling writes
            // the "BM" signature in that order.
            header.Type = Convert.ToInt16('B' + ('M' << 8));
            header.Size = Marshal.SizeOf(header);
            header.Reserved1 = 0;
            header.Reserved2 = 0;
            // 14 + 40 = 54, so the pixel data starts right after the two headers.
            header.OffBits = Marshal.SizeOf(header) + Marshal.SizeOf(info);

            // Convert Header struct to byte array
            header_bytes = new byte[Marshal.SizeOf(header)];
            // Pinning keeps the array from moving while StructureToPtr writes through its address;
            // the handle is freed right after.
            GCHandle handle = GCHandle.Alloc(header_bytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(header, handle.AddrOfPinnedObject(), true);
            handle.Free();

            // Convert Info struct to byte array
            info_bytes = new byte[Marshal.SizeOf(info)];
            handle = GCHandle.Alloc(info_bytes, GCHandleType.Pinned);
            info.Size = Marshal.SizeOf(info);
            info.Width = width;
            // A negative height marks a top-down bitmap, so the first row in the decoder buffer is
            // shown as the top row.
            info.Height = -height;
            info.Planes = 1;
            // 32 bits per pixel with Compression 0 means uncompressed RGB, which matches the 4
            // bytes per pixel checked in DecodeH264Frame.
            info.BitCount = 32;
            info.Compression = 0;
            info.SizeImage = width * height * 4;
            info.XPelsPerMeter = 0x0;
            info.YPelsPerMeter = 0x0;
            info.ClrUsed = 0;
            info.ClrImportant = 0;
            Marshal.StructureToPtr(info, handle.AddrOfPinnedObject(), true);
            handle.Free();

            // For 640x480 the file is 54 + 1,228,800 = 1,228,854 bytes.
            byte[] bitmapFileData = new byte[(header_bytes.Length + info_bytes.Length + (4 * width * height))];
            Array.Copy(header_bytes, 0, bitmapFileData, 0, header_bytes.Length);
            Array.Copy(info_bytes, 0, bitmapFileData, header_bytes.Length, info_bytes.Length);
            Array.Copy(input, 0, bitmapFileData, header_bytes.Length + info_bytes.Length, info.SizeImage);
            // The stream is not writable, and publiclyVisible true lets callers use GetBuffer on
            // it.
            return new MemoryStream(bitmapFileData, 0, bitmapFileData.Length, false, true);
        }

        /// <summary>
        /// Camera information Mapping Table
        /// </summary>
        internal class CameraInformationMap : Brimeto.ContractsProxy.Bridge.MappingTable<CameraInformationMap, CameraInformation, CameraInformationProxy>
        {
            /// <summary>
            /// Registers five pairs of public and proxy camera values, one pair per camera kind,
            /// and lookups in both directions use them.
            /// </summary>
            protected override void Fill()
            {
                Add(CameraInformation.Default, CameraInformationProxy.CI_Default);
                Add(CameraInformation.Tele, CameraInformationProxy.CI_Tele);
                Add(CameraInformation.Measure, CameraInformationProxy.CI_Measure);
                Add(CameraInformation.Overview, CameraInformationProxy.CI_Overview);
                Add(CameraInformation.Plummet, CameraInformationProxy.CI_Plummet);
            }
        }
    }
}
