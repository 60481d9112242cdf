namespace Brimeto.Ssi.Driver.CSharpDrivers.XSeries.Implementation
{
    /// <summary>
    ///     Describes the download options, its used in the ScanManagement interface. 
    /// </summary>
	public class DownloadOption : Brimeto.Ssi.Interfaces.Scanner.IDownloadOption
	{
		/// <summary>
		/// Both fields keep their defaults until set: auto download is off and the folder is null.
		/// </summary>
		private bool _autoDowload;
		private string _downloadPath;
		
        /// <summary>
        ///     create an instance, default is not auto download and no download direcory. 
        /// </summary>
        public DownloadOption() 
		{
		}
		
		/// <summary>
		///     Using auto download feature or not. 
		/// </summary>
		public bool 	AutoDownloadFile
		{
		  get 
		  { 
		     return _autoDowload;
		  }
		  set
		  {
		     _autoDowload = value;
		  }
		}
		
		
		/// <summary>
		///     Download destation folder path for the scan result on pc side.
		/// </summary>
		public  string DownloadFileFolder
		{ 
		  get 
		  { 
		     return _downloadPath;
		  }
		  set
		  {
		     // The path is stored exactly as given, with no check that it is non-empty or exists.
		     _downloadPath = value;
		  }
 		}
	}
}
