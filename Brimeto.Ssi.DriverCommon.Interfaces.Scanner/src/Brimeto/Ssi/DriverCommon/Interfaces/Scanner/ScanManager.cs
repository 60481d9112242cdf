using Brimeto.Ssi.Interfaces.Scanner;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
	/// <summary>
	/// Null implementation of the ISsiScanManagement and IManagementInternalStorage interfaces
	/// </summary>
	internal class ScanManager : IManagementInternalStorage, IScanManagement
	{
		public ScanManager()
		{
			// Starts as an empty string rather than null, so readers get a non-null folder until
			// it is set.
			InstrumentFileFolder = string.Empty;
		}

		/// <summary>
		/// Gets file type of the scan result on the instrument.
		/// </summary>
		public ScanManageType ScanManageType
		{
			get { return ScanManageType.InternalStorageFilePerScan; }
		}

		string _fileFolder;

		/// <summary>
		/// Gets or sets Full qualified file folder name of the internal storage of the instrument.
		/// </summary>
		public string InstrumentFileFolder
		{
			get { return _fileFolder; }
			set { _fileFolder = value; }
		}

		/// <summary>
		/// Never assigned, so NextScanId always returns zero.
		/// </summary>
		readonly int _nextId;

		/// <summary>
		/// Gets next scan Id.
		/// </summary>
		public int NextScanId
		{
			get { return _nextId; }
		}
	}
}
