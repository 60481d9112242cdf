/*
 * Wraps a driver bitmap display element: the start point and size limits are read from and written
 * to the proxy on each access, and a caller's stream is turned into the packed one-bit format the
 * element takes. Setting Bitmap runs ConvertBitmap. ConvertBitmap has ReadBitmapData parse and
 * check an uncompressed 24- or 32-bit BMP with a 54-byte header and return its pixel rows
 * top-down. ToMonochrome then thresholds each pixel's luminance and packs eight vertical pixels
 * into each byte. The stream must support seeking, since its Position is reset and its Length
 * read.
 */
using System;
using System.IO;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Display;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    /// <summary>
    /// This class is an implementation of <see cref="IDisplayElementBitmap"/> interface.
    /// Use this element to display a monochromatic bitmap on the display.
    /// </summary>
	internal class BitmapElement : DisplayElementAdapter, IDisplayElementBitmap
	{
        /// <summary>
        /// Caller's stream, kept only so the getter can return it; the proxy holds just the
        /// converted bytes.
        /// </summary>
        private Stream bitmap;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="proxyObject">Proxy object to setup as the delegate.</param>
		public BitmapElement(IDisplayElementProxy proxyObject)
			: base(proxyObject, DisplayElementType.Bitmap)
		{ }

        /// <summary>
        /// <see cref="IDisplayElementBitmap.Start"/>
        /// </summary>
        public Point Start
        {
            get
            {
                PointProxy start = IDisplayElementProxy.getDisplayElementBitmap(this.ProxyObject).getStartPoint();
                return new Point(start.X, start.Y);
            }
            set
            {
                // The current point is fetched from the proxy, changed and written back, since the
                // proxy's setter takes a whole point object.
                PointProxy receiving = IDisplayElementProxy.getDisplayElementBitmap(this.ProxyObject).getStartPoint();
                receiving.X = value.X;
                receiving.Y = value.Y;
                IDisplayElementProxy.getDisplayElementBitmap(this.ProxyObject).setStartPoint(receiving);
            }
        }

        /// <summary>
        /// <see cref="IDisplayElementBitmap.MaxBitmapWidth"/>
        /// </summary>
        public int MaxBitmapWidth
        {
            get
            {
                return IDisplayElementProxy.getDisplayElementBitmap(this.ProxyObject).getMaxBitmapWidth();
            }
        }

        /// <summary>
        /// <see cref="IDisplayElementBitmap.MaxBitmapHeight"/>
        /// </summary>
        public int MaxBitmapHeight
        {
            get
            {
                return IDisplayElementProxy.getDisplayElementBitmap(this.ProxyObject).getMaxBitmapHeight();
            }
        }

        /// <summary>
        /// <see cref="IDisplayElementBitmap.Bitmap"/>
        /// </summary>
        public Stream Bitmap
        {
            get
            {
                return this.bitmap;
            }
            set
            {
                // The picture is reduced to one bit a pixel, within the display's largest size,
                // before it is handed to the element.
                byte[] data = ConvertBitmap(value, MonochromeThreshold, MaxBitmapWidth, MaxBitmapHeight);
                // A null stream gives a null result, so the element is handed an empty array
                // instead.
                IDisplayElementProxy.getDisplayElementBitmap(this.ProxyObject).setBitmap(data ?? new byte[0]);
                // Stored only after conversion and transfer succeed, so a rejected stream leaves
                // both the element and this property unchanged.
                this.bitmap = value;
            }
        }

        /// <summary>
        /// Pixels darker than this luminance (0 to 255) are set on the monochrome display.
        /// </summary>
        private const int MonochromeThreshold = 128;

        private static byte[] ConvertBitmap(Stream bitmapStream, int threshold, int maxBitmapWidth, int maxBitmapHeight)
        {
            byte[] result;
            if (bitmapStream != null)
            {
                try
                {
                    byte[] rgbValues = BitmapElement.ReadBitmapData(bitmapStream, maxBitmapHeight, maxBitmapWidth, out int bitmapWidth, out int bitmapHeight, out int stride, out int bit);
                    result = BitmapElement.ToMonochrome(rgbValues, bitmapWidth, bitmapHeight, stride, bit, threshold);
                }
                catch
                {
                    throw;
                }
                return result;
            }
            return null;
        }

        private static byte[] ReadBitmapData(Stream bitmapStream, int maxBitmapHeight, int maxBitmapWidth, out int bitmapWidth, out int bitmapHeight, out int stride, out int bit)
		{
			byte[] result;
			try
			{
				if (bitmapStream == null)
				{
					throw new ArgumentException("Bitmap is null", "Bitmap");
				}
				// 54 bytes is the 14-byte BMP file header plus the 40-byte info header. Fields are
				// read at their standard offsets: pixel data offset at 10, width at 18, height at
				// 22, bits per pixel at 28 and compression at 30.
				byte[] header = new byte[54];
				bitmapStream.Position = 0L;
				if (bitmapStream.Read(header, 0, header.Length) != header.Length)
				{
					throw new ArgumentException("Bitmap format is not supported", "Bitmap");
				}
				int dataOffset = BitConverter.ToInt32(header, 10);
				// Pixel data must start right after these headers, so files with a color table or
				// a larger info header are refused.
				if (dataOffset != header.Length)
				{
					throw new ArgumentException("Bitmap format is not supported", "Bitmap");
				}
				bitmapWidth = BitConverter.ToInt32(header, 18);
				int dataLength;
                int rawHeight = BitConverter.ToInt32(header, 22);
                // A negative height means rows are stored top-down; the sign is kept in rawHeight
                // to choose the read order below.
                bitmapHeight = Math.Abs(rawHeight);
                bit = BitConverter.ToInt16(header, 28);

                int compression = BitConverter.ToInt32(header, 30);
				// Rows are padded to a multiple of 4 bytes. A 10-pixel 24-bit row is 240 bits;
				// adding 31 gives 271, masking gives 256 bits, and the shift gives 32 bytes.
				stride = (bitmapWidth * bit + 31 & -32) >> 3;
				if (bit != 24 && bit != 32)
				{
					throw new ArgumentException("Bitmap format is not supported", "Bitmap");
				}
				if (compression != 0)
				{
					throw new ArgumentException("Bitmap format is not supported", "Bitmap");
				}
				if (bitmapHeight > maxBitmapHeight)
				{
					throw new ArgumentOutOfRangeException("Bitmap", string.Format("Height value must not be greater than {0}.", maxBitmapHeight));
				}
				if (bitmapWidth > maxBitmapWidth)
				{
					throw new ArgumentOutOfRangeException("Bitmap", string.Format("Width value must not be greater than {0}.", maxBitmapWidth));
				}
				bitmapStream.Position = 0L;
				// Everything after the header is taken as pixel data, including any trailing bytes
				// in the stream.
				dataLength = (int)bitmapStream.Length - dataOffset;
				StreamSegmentReader reader = new StreamSegmentReader(bitmapStream, dataOffset, dataLength);
				byte[] pixelData = new byte[dataLength];
				if (rawHeight >= 0)
				{
					// For a bottom-up file, each stride-sized read fills a row slot starting from
					// the last one, so pixelData ends up with the top row first, the same as for a
					// top-down file.
					int offset = (bitmapHeight - 1) * stride;
					while (offset >= 0)
					{
						reader.Read(pixelData, offset, stride);
						offset -= stride;
					}
				}
				else
				{
					reader.Read(pixelData, 0, dataLength);
				}
				result = pixelData;
			}
			catch
			{
				// On any failure the out values are zeroed and the exception goes on unchanged to
				// the Bitmap setter's caller.
				bitmapWidth = (bitmapHeight = (stride = (bit = 0)));
				throw;
			}
			return result;
		}

        private static byte[] ToMonochrome(byte[] rgbValues, int bmpWidth, int bmpHeight, int bmpStride, int bit, int threshold)
		{
			// Output is in pages of eight rows, and each byte is one column of a page, with bit 0
			// as the page's top row. A 20-row image gives (20 + 7) >> 3 = 3 pages, so width * 3
			// bytes.
			int pageCount = bmpHeight + 7 >> 3;
			byte[] result = new byte[bmpWidth * pageCount];
			int pageOffset = 0;
			// A negative stride would mean the rows run last-first, so the walk then starts at the
			// final row.
			int rowOffset = bmpStride < 0 ? -bmpStride * (bmpHeight - 1) : 0;
			byte mask = 1;
			for (int i = 0; i < bmpHeight; i++)
			{
				int pixelOffset = rowOffset;
				for (int j = 0; j < bmpWidth; j++)
				{
					// BMP pixels are stored blue, green, red. The weights 117, 601 and 306 add to
					// 1024, so the shift by 10 gives a 0 to 255 luminance. White (255, 255, 255)
					// gives 255 and stays off, while a grey of 100 gives 100, below 128, and is
					// set.
					if ((rgbValues[pixelOffset] * 117 + rgbValues[pixelOffset + 1] * 601 + rgbValues[pixelOffset + 2] * 306 >> 10) < threshold)
					{
						result[pageOffset + j] |= mask;
					}
					// Steps 3 or 4 bytes; the fourth byte of a 32-bit pixel is not used.
					pixelOffset += bit / 8;
				}
				rowOffset += bmpStride;
				// After the eighth row of a page, the mask wraps back to bit 0 and output moves on
				// to the next page of width bytes.
				if (mask == 128)
				{
					pageOffset += bmpWidth;
					mask = 1;
				}
				else
				{
					mask <<= 1;
				}
			}
			return result;
		}
	}
}
