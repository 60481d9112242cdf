// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Connection.StreamSegmentReader), which can't be had: written from
// its caller in Brimeto.Ssi.DriverProxy.TotalStation, with only the members it uses.
using System;
using System.IO;

namespace Brimeto.Ssi.Connection
{
    /// <summary>
    /// Reads a segment of another stream, from its offset on and at most its length, in order: each read goes on where
    /// the one before stopped.
    /// </summary>
    public class StreamSegmentReader
    {
        private readonly Stream stream;
        private readonly long end;
        private long position;

        public StreamSegmentReader(Stream stream, int offset, int length)
        {
            if (offset < 0)
                throw new ArgumentOutOfRangeException(nameof(offset));
            if (length < 0)
                throw new ArgumentOutOfRangeException(nameof(length));
            this.stream = stream ?? throw new ArgumentNullException(nameof(stream));
            position = offset;
            end = (long)offset + length;
        }

        /// <summary>Reads up to <paramref name="count"/> bytes of the segment; 0 at its end.</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            int total = 0;
            count = (int)Math.Min(count, end - position);
            stream.Position = position;
            while (total < count)
            {
                int read = stream.Read(buffer, offset + total, count - total);
                if (read == 0)
                    break;
                total += read;
            }
            position += total;
            return total;
        }
    }
}
