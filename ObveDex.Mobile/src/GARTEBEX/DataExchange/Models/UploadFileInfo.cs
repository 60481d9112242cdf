/*
 * Captures a local file to upload, checks at construction that it exists, and reads byte ranges of
 * it on demand. The constructor records the name, extension and size once. GetFileBytes reopens
 * the file on every call, so later changes to the file show up there but not in FileSize.
 */
using System;
using System.IO;

namespace GARTEBEX.DataExchange.Models
{
	public class UploadFileInfo
	{
        public UploadFileInfo(string filePath, string uploadFilePath)
        {
            var fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists)
                throw new FileNotFoundException();

            DiskFilePath = filePath;
            FileName = Path.GetFileName(filePath);
            FileExtension = Path.GetExtension(filePath);
            FileSize = fileInfo.Length;

            // Makes sure the target path starts with "/", so "docs/a.pdf" becomes "/docs/a.pdf".
            // uploadFilePath must not be null.
            if (!uploadFilePath.StartsWith("/"))
                uploadFilePath = "/" + uploadFilePath;

            UploadFilePath = uploadFilePath;
        }

        public string UploadFilePath { get; private set; }

		public string DiskFilePath { get; private set; }

		public string FileName { get; private set; }

		public string FileExtension { get; private set; }

		public long FileSize { get; private set; }

		public byte[] GetFileBytes(int index, int readLength)
        {
            // index must be below readLength unless readLength is zero or negative.
            if (index >= readLength && readLength > 0)
                throw new ArgumentException("Index cannot be greater than read length.");

            // A file deleted after construction gives an empty array rather than an exception.
            if (!System.IO.File.Exists(DiskFilePath))
				return new byte[0];

            var bytes = default(byte[]);
			using (var fileStream = new FileStream(DiskFilePath, FileMode.Open, FileAccess.Read))
			{
                using (var stream = new MemoryStream())
                {
                    var _length = fileStream.Length;
                    // When readLength is below the file size it acts as an exclusive end offset
                    // and becomes a count. For example, index 1000 with readLength 5000 reads 4000
                    // bytes starting at offset 1000. A readLength at or above the file size reads
                    // to the end.
                    if (readLength > 1 && readLength < _length)
                    {
						_length = readLength;
						readLength -= index;
                    }

                    var _readBuff = new byte[8182];
                    bytes = new byte[_length - index];
                    var _allReadLenth = 0;
                    var _readLenth = 0;
					fileStream.Position = index;
					// A readLength of -1 means read from index to the end of the file; a
					// readLength of 0 gives an empty array.
					if (readLength == -1) readLength = (int)_length;
					while (_allReadLenth < readLength && (_readLenth = fileStream.Read(_readBuff, 0, _readBuff.Length)) > 0)
					{
						_allReadLenth += _readLenth;
						// Trims the final chunk: with readLength 5000 and a first read of 8182
						// bytes, only 5000 bytes are kept.
						if (_allReadLenth > readLength)
							stream.Write(_readBuff, 0, _readLenth - (_allReadLenth - readLength));
						else
							stream.Write(_readBuff, 0, _readLenth);
					}
					stream.Flush();
					bytes = stream.ToArray();
                }
            }

            return bytes;
        }
    }
}
