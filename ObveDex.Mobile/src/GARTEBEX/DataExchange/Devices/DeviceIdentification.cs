/*
 * Identifies the handheld model the program runs on and derives device settings from it. It reads
 * the OEM info string through a Windows CE system call and maps it to one of the model-name
 * constants, or returns the raw OEM string. For some families it refines the answer with registry
 * values, a HAL product-id IOCTL or model-number calls into a native library. The Is* predicates
 * classify a model name by prefix, suffix or exact match, and GetDefaultReceiverPort turns that
 * into a COM port name. No state is cached, so every call that needs the model runs the native
 * queries again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace GARTEBEX.DataExchange.Devices
{
	public static class DeviceIdentification
	{
		/// <summary>
		/// Default result of identification; IdentifyGeoSubType also uses it as the marker that the
		/// registry lookup found nothing and the product id must be tried.
		/// </summary>
		private const string _unknownDatalogger = "Unknown";
		private const string _emulatorDatalogger = "Emulator";
		private const string _geoXH2005Datalogger = "GeoXH 2005";
		private const string _geoXM2005Datalogger = "GeoXM 2005";
		private const string _geoXT2005Datalogger = "GeoXT 2005";
		private const string _geoXH2008Datalogger = "GeoXH 2008/3000";
		private const string _geoXM2008Datalogger = "GeoXM 2008/3000";
		private const string _geoXT2008Datalogger = "GeoXT 2008/3000";
		private const string _geoXH6000Datalogger = "GeoXH 6000";
		private const string _geoXT6000Datalogger = "GeoXT 6000";
		private const string _geo5TDatalogger = "Geo 5T";
		private const string _geo7XDatalogger = "Geo 7X";
		private const string _junoSBDatalogger = "Juno SB";
		private const string _junoSCDatalogger = "Juno SC";
		private const string _junoSDDatalogger = "Juno SD";
		private const string _junoSADatalogger = "Juno SA";
		private const string _juno3BDatalogger = "Juno 3B";
		private const string _juno3DDatalogger = "Juno 3D";
		private const string _juno3EDatalogger = "Juno 3E";
		private const string _juno5Datalogger = "Juno 5";
		private const string _junoT41Datalogger = "Juno T41";
		private const string _junoT41EDatalogger = "Juno T41 Enhanced";
		private const string _nomadDatalogger = "Nomad";
		private const string _nomad800BDatalogger = "Nomad 800B";
		private const string _nomad1050Datalogger = "Nomad 1050";
		private const string _reconDatalogger = "Recon";
		private const string _reconXCDatalogger = "Recon XC";
		private const string _TSC3Datalogger = "TSC3";

		/// <summary>
		/// Cast from the int that GetJunoT41DeviceType returns; 0, which that method also returns
		/// when the native call throws, maps to None and leaves the caller's default in place.
		/// </summary>
		private enum JunoT41DeviceType
		{
			None = 0,
			Original,
			Enhanced
		}

		/// <summary>
		/// Matched against GetModelNumber's result; any number other than 11 or 15 matches no
		/// member and changes nothing.
		/// </summary>
		private enum MCSDeviceType
		{
			None = 0,
			TSC3 = 11,
			Nomad1050 = 15
		}

		/// <summary>
		/// The emulator check runs first; otherwise the OEM string picks the model, and cases that
		/// cover a family hand off to a sub-identifier.
		/// </summary>
		public static string GetDataloggerType()
		{
			string datalogger = _unknownDatalogger;
			if (IsEmulator)
			{
				datalogger = _emulatorDatalogger;
			}
			else
			{
				// Each case label must equal the whole OEM string, including any comma-joined
				// second part, with case and spacing as written.
				switch (NativeMethods.GetOEMInfo())
				{
					case "Brimeto GeoExplorer Series":
					case "Brimeto GeoExplorer 6000 Series":
					case "Brimeto Geo 7 series":
						datalogger = IdentifyGeoSubType();
						break;
					case "Juno SB Handheld":
						datalogger = _junoSBDatalogger;
						break;
					case "Juno SC Handheld":
						datalogger = _junoSCDatalogger;
						break;
					case "Juno SD Handheld":
						datalogger = _junoSDDatalogger;
						break;
					case "Juno SA Handheld":
						datalogger = _junoSADatalogger;
						break;
					case "Juno 3B Handheld":
						datalogger = _juno3BDatalogger;
						break;
					case "Juno 3D Handheld":
						datalogger = _juno3DDatalogger;
						break;
					case "Juno 3E Handheld":
						datalogger = _juno3EDatalogger;
						break;
					case "Juno 5 Series,GIS-DC Brimeto Navigation Limited":
						datalogger = _juno5Datalogger;
						break;
					case "Juno T41,Brimeto Navigation Limited":
						// If the native type comes back as None or an unlisted value, the result
						// stays at the unknown name.
						switch ((JunoT41DeviceType)NativeMethods.GetJunoT41DeviceType())
						{
							case JunoT41DeviceType.Original:
								datalogger = _junoT41Datalogger;
								break;
							case JunoT41DeviceType.Enhanced:
								datalogger = _junoT41EDatalogger;
								break;
						}
						break;
					case "Recon,Tripod Data System":
						datalogger = _reconDatalogger;
						break;
					// Here the OEM string itself equals the constant's text, so it is matched
					// directly.
					case _reconDatalogger:
						datalogger = _reconDatalogger;
						break;
					case _nomadDatalogger:
						datalogger = IdentifyNomadSubType();
						break;
					case "TSC3,Brimeto Navigation Limited":
						datalogger = _TSC3Datalogger;
						break;
					// Falls back to the raw OEM string, which is read a second time, unless the
					// model number overrides it; for example, a model number of 11 yields the TSC3
					// name whatever the OEM string says.
					default:
						datalogger = NativeMethods.GetOEMInfo();
						switch ((MCSDeviceType)NativeMethods.GetMCSDeviceType())
						{
							case MCSDeviceType.TSC3:
								datalogger = _TSC3Datalogger;
								break;
							case MCSDeviceType.Nomad1050:
								datalogger = _nomad1050Datalogger;
								break;
						}
						break;
				}
			}
			return datalogger;
		}

		public static bool IsJunoSeriesS(string dataloggerType)
		{
			return dataloggerType.StartsWith("Juno S");
		}

		public static bool IsJunoSeries3(string dataloggerType)
		{
			return dataloggerType.StartsWith("Juno 3");
		}

		public static bool IsJunoSeries5(string dataloggerType)
		{
			return dataloggerType.StartsWith(_juno5Datalogger);
		}

		/// <summary>
		/// Prefix test, so it matches both _junoT41Datalogger and _junoT41EDatalogger, whose text
		/// begins with the same characters; use IsJunoT41 or IsJunoT41Enhanced to tell them apart.
		/// </summary>
		public static bool IsJunoSeriesT41(string dataloggerType)
		{
			return dataloggerType.StartsWith(_junoT41Datalogger);
		}

		public static bool IsJunoT41(string dataloggerType)
		{
			return dataloggerType == _junoT41Datalogger;
		}

		public static bool IsJunoT41Enhanced(string dataloggerType)
		{
			return dataloggerType == _junoT41EDatalogger;
		}

		/// <summary>
		/// Every Geo-prefixed constant passes, including the 6000, 5T and 7X names.
		/// </summary>
		public static bool IsGeoSeries(string dataloggerType)
		{
			return dataloggerType.StartsWith("Geo");
		}

		/// <summary>
		/// Only the suffix is checked, so any name ending in "6000" passes; the "2008/3000" names
		/// end in "3000" and do not.
		/// </summary>
		public static bool IsGeo6000Series(string dataloggerType)
		{
			return dataloggerType.EndsWith("6000");
		}

		public static bool IsGeo7Series(string dataloggerType)
		{
			return dataloggerType.StartsWith("Geo 7");
		}

		public static bool IsNomadSeries(string dataloggerType)
		{
			return dataloggerType.StartsWith(_nomadDatalogger);
		}

		public static bool IsReconSeries(string dataloggerType)
		{
			return dataloggerType.StartsWith(_reconDatalogger);
		}

		public static bool IsTSC3(string dataloggerType)
		{
			return dataloggerType.StartsWith(_TSC3Datalogger);
		}

		public static string GetOemInfo()
		{
			return NativeMethods.GetOEMInfo();
		}

		public static string GetDefaultReceiverPort()
		{
			return GetDefaultReceiverPort(GetDataloggerType());
		}

		/// <summary>
		/// Runs full model identification on every read.
		/// </summary>
		public static bool HasPhysicalKeyboard
		{
			get { return IsTSC3(GetDataloggerType()); }
		}

		/// <summary>
		/// True whenever GetDefaultReceiverPort recognises the family; an unknown name or a raw OEM
		/// string falls through to COM1 and gives false.
		/// </summary>
		public static bool HasInternalReceiverPort(string dataloggerType)
		{
			return GetDefaultReceiverPort(dataloggerType) != "COM1";
		}

		/// <summary>
		/// Checks run in order and the first match wins; for example, "Juno T41 Enhanced" fails the
		/// S and 3 prefixes and returns COM2, while the Recon names match no test and get COM1.
		/// </summary>
		public static string GetDefaultReceiverPort(string dataloggerType)
		{
			if (IsGeoSeries(dataloggerType)) return "COM3";
			if (IsJunoSeriesS(dataloggerType) || IsJunoSeries3(dataloggerType)) return "COM4";
			if (IsJunoSeries5(dataloggerType) || IsJunoSeriesT41(dataloggerType) || IsTSC3(dataloggerType)) return "COM2";

			if (IsNomadSeries(dataloggerType))
			{
				return "COM2";
			}

			return "COM1";
		}

		/// <summary>
		/// Retrieves the name of the device from the registry
		/// </summary>
		public static string GetDeviceName()
		{
			// Can come back null as well as empty: Registry.GetValue gives null when the key is
			// missing, and the as-cast gives null for a non-string value.
			string deviceName = string.Empty;
			string regKey = IsWindowsCE ? "HKEY_LOCAL_MACHINE\\Ident" : "HKEY_LOCAL_MACHINE\\System\\CurrentControlSet\\Control\\ComputerName";
			string regValue = IsWindowsCE ? "Name" : "ComputerName";
			try
			{
				deviceName = Registry.GetValue(regKey, regValue, string.Empty) as string;
			}
			catch (Exception)
			{
				// not a big problem if this fails, same behaviour as before this code
			}
			return deviceName;
		}

		/// <summary>
		/// Serial ports are gathered first, so a Bluetooth entry for the same port name overwrites
		/// the serial friendly name.
		/// </summary>
		public static Dictionary<string, string> GetComPorts()
		{
			Dictionary<string, string> comPortDict = new Dictionary<string, string>();
			GetSerialPorts(comPortDict);
			GetBluetoothPorts(comPortDict);
			// Only on models that IsGeoSeries accepts, three port names are dropped from the list.
			if (IsGeoSeries(GetDataloggerType()))
			{
				comPortDict.Remove("COM2");
				comPortDict.Remove("COM4");
				comPortDict.Remove("COM9");
			}
			var dictSort = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, string> kvp in comPortDict)
			{
				dictSort.Add(kvp);
			}
			// Keys are sorted as strings, so "COM10" comes before "COM2"; the dictionary is then
			// cleared and refilled in that order.
			dictSort = dictSort.OrderBy(kvp => kvp.Key).ToList();
			comPortDict.Clear();
			foreach (KeyValuePair<string, string> kvp in dictSort)
			{
				comPortDict[kvp.Key] = kvp.Value;
			}
			return comPortDict;
		}

		/// <summary>
		/// Detects whether the device is capable of supporting SHA-2 hashing.
		/// </summary>
		public static bool IsSHA2Supported()
		{
			// Compares the dot-separated AKU value component by component against the minimum, and
			// the first unequal component decides.
			string aku = (string)Registry.LocalMachine.OpenSubKey(@"System\Versions").GetValue("AKU");
			int[] required = new[] { 0, 5, 3, 12, 39 };
			// Empty components become 0, and a non-numeric component makes Int32.Parse throw.
			int[] actual = (from x in aku.Split('.') select x.Length > 0 ? Int32.Parse(x) : 0).ToArray();
			// Pads missing components with zeros or drops any beyond five; for example, "5.3.12"
			// becomes [5,3,12,0,0], and since 5 exceeds the first required 0 the result is true.
			Array.Resize(ref actual, 5);
			for (int i = 0; i < actual.Length; i++)
			{
				if (actual[i] < required[i])
					return false;
				else if (actual[i] > required[i])
					return true;
			}
			// Reached only when all five components equal the minimum, which counts as supported.
			return true;
		}

		private static bool IsWindowsCE
		{
			get { return (Environment.OSVersion.Platform == PlatformID.WinCE); }
		}

		private static bool IsEmulator
		{
			// The && keeps the native OEM query from running off Windows CE.
			get { return IsWindowsCE && (NativeMethods.GetOEMInfo() == "Microsoft DeviceEmulator"); }
		}

		/// <summary>
		/// Determines the greenlaser subtype based on the LeicaSubtype registry key
		/// and in the case of a failure the IOCTL productid. If this fails the
		/// controller is a geo5t type - which is a greenlaser without a leica.
		/// </summary>
		/// <returns>The "friendly name" of the greenlaser</returns>
		private static string IdentifyGeoSubType()
		{
			// The registry route is tried first, and any exception there, such as a non-numeric
			// year, is swallowed and leaves the result unknown.
			string geo = _unknownDatalogger;
			try
			{
				const string leicaRegKeyLocation = "HKEY_LOCAL_MACHINE\\System\\Receiver";
				string leicaHardware = Registry.GetValue(leicaRegKeyLocation, "ProductType", string.Empty) as string;
				string leicaYear = Registry.GetValue(leicaRegKeyLocation, "Hardware", string.Empty) as string;

				if (!string.IsNullOrEmpty(leicaHardware) && !string.IsNullOrEmpty(leicaYear) && leicaYear.Length > 4)
				{
					// The year is the last four characters of the Hardware value, which must be
					// longer than four characters; 2008 or later picks the 2008/3000 names,
					// anything earlier picks the 2005 names.
					int year = int.Parse(leicaYear.Substring(leicaYear.Length - 4));
					if (year >= 2008)
						switch (leicaHardware)
						{
							case "H":
								geo = _geoXH2008Datalogger;
								break;
							case "T":
								geo = _geoXT2008Datalogger;
								break;
							case "M":
								geo = _geoXM2008Datalogger;
								break;
						}
					else
						switch (leicaHardware)
						{
							case "H":
								geo = _geoXH2005Datalogger;
								break;
							case "T":
								geo = _geoXT2005Datalogger;
								break;
							case "M":
								geo = _geoXM2005Datalogger;
								break;
						}
				}
			}
			catch
			{
			}

			// Also reached when ProductType is something other than H, T or M.
			if (geo == _unknownDatalogger)
			{
				string partNumber = NativeMethods.GetIOCTLProductID();

				//Do we have a Geo5? This check is made before checking for a Geo7, as our only firmware iteration for the Geo7
				//includes the 'Geo 7' type in the Leica registry and the empty String for GetIOCTLProductID which results in
				//Geo5T getting triggered.
				if (partNumber == string.Empty)
				{
					// An empty product id, which is also what a failed IOCTL returns, is taken to
					// mean the 5T model.
					geo = _geo5TDatalogger;
					return geo;
				}

				// Looks up the first seven characters of the id; an unlisted prefix leaves the
				// result unknown unless the check below matches.
				switch (partNumber.Substring(0, 7))
				{
					case "88950-0":
						geo = _geoXH6000Datalogger;
						break;
					case "88951-0":
						geo = _geoXH6000Datalogger;
						break;
					case "88952-0":
						geo = _geoXH6000Datalogger;
						break;
					case "88953-0":
						geo = _geoXH6000Datalogger;
						break;
					case "88950-2":
						geo = _geoXT6000Datalogger;
						break;
					case "88951-2":
						geo = _geoXT6000Datalogger;
						break;
					case "88952-2":
						geo = _geoXT6000Datalogger;
						break;
					case "88953-2":
						geo = _geoXT6000Datalogger;
						break;
					case "70950-0":
						geo = _geoXH2008Datalogger;
						break;
					case "70950-2":
						geo = _geoXT2008Datalogger;
						break;
					case "70950-5":
						geo = _geoXM2008Datalogger;
						break;
				}
				// Runs after the switch, so this six-character prefix overrides whatever the
				// switch chose.
				if (partNumber.Substring(0, 6) == "88180-")
				{
					geo = _geo7XDatalogger;
				}
			}
			return geo;
		}

		#region Nomad Identification
		/// <summary>
		/// Identifies a Nomad subtype based on the registry
		/// </summary>
		/// <returns>A string representing the subtype</returns>
		private static string IdentifyNomadSubType()
		{
			// A FriendlyName value under the driver key gives the generic name and its absence
			// gives the 800B name; any registry exception also gives the generic name.
			try
			{
				const string regLocation = "HKEY_LOCAL_MACHINE\\System\\CurrentControlSet\\GPS Intermediate Driver\\Drivers\\Nomad";
				string nomadType = Registry.GetValue(regLocation, "FriendlyName", null) as string;
				if (regLocation != null && nomadType != null)
				{
					return _nomadDatalogger;
				}
				else return _nomad800BDatalogger;
			}
			catch
			{
				return _nomadDatalogger;
			}
		}
		#endregion

		/// <summary>
		/// Retrieves the list of serial ports on a datalogger
		/// </summary>
		/// <param name="comPortDict">Dictionary of serial ports</param>
		private static void GetSerialPorts(Dictionary<string, string> comPortDict)
		{
			// Walks each active driver whose Name contains "COM" and strips colons, so "COM1:"
			// becomes key "COM1". The value starts as the port name and is replaced by the
			// Unimodem FriendlyName found under the driver's Key path, if there is one.
			RegistryKey hklm = Registry.LocalMachine;
			using (RegistryKey drivers = hklm.OpenSubKey(@"Drivers\Active", false))
			{
				foreach (string driver in drivers.GetSubKeyNames())
				{
					using (RegistryKey d = drivers.OpenSubKey(driver, false))
					{
						string name = d.GetValue("Name") as string;
						if (name == null || !name.Contains("COM"))
						{
							continue;
						}
						name = name.Replace(":", "");
						comPortDict[name] = name;
						string key = d.GetValue("Key") as string;
						if (key == null)
						{
							continue;
						}
						using (RegistryKey port = hklm.OpenSubKey(key + "\\Unimodem", false))
						{
							if (port != null)
							{
								string friendlyName = port.GetValue("FriendlyName") as string;
								if (friendlyName != null)
								{
									comPortDict[name] = friendlyName.Replace(":", "");
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The port name comes from each Bluetooth serial-port entry's Port value; the friendly
		/// name, when found, comes from the Bluetooth device entry matched below and replaces the
		/// bare port name.
		/// </summary>
		private static void GetBluetoothPorts(Dictionary<string, string> comPortDict)
		{
			RegistryKey hklm = Registry.LocalMachine;
			using (RegistryKey ports = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Bluetooth\Serial\Ports\", false))
			{
				foreach (string port in ports.GetSubKeyNames())
				{
					using (RegistryKey p = ports.OpenSubKey(port, false))
					{
						if (p == null)
						{
							continue;
						}
						string name = p.GetValue("Port") as string;
						if (name == null || !name.Contains("COM"))
						{
							return;
						}
						name = name.Replace(":", "");
						comPortDict[name] = name;
						using (RegistryKey devices = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Bluetooth\Device\", false))
						{
							if (devices == null)
							{
								continue;
							}
							// The device subkey is named by the port key's name minus its first
							// four characters.
							using (RegistryKey deviceId = devices.OpenSubKey(port.Substring(4), false))
							{
								if (deviceId == null)
								{
									continue;
								}
								string friendlyName = deviceId.GetValue("name") as string;
								if (friendlyName != null)
								{
									comPortDict[name] = friendlyName;
								}
							}
						}
					}
				}
			}
		}



		/// <summary>
		/// Thin wrappers over coredll.dll and awclib.dll entry points, so these calls only work
		/// where those libraries exist.
		/// </summary>
		public static class NativeMethods
		{
			[DllImport("coredll.dll", SetLastError = true)]
			private static extern bool KernelIoControl(int dwIoControlCode, IntPtr lpInBuf,
							int nInBufSize, byte[] lpOutBuf, int nOutBufSize,
							ref int lpBytesReturned);

			[DllImport("coredll.dll")]
			private static extern int SystemParametersInfo(
							uint uiAction,           // Type of system parameter retrieved
							uint uiParam,            // Depends on type of info requested
							StringBuilder pvParam, // Buffer for retrieved info
							uint fWiniIni            // User profile update options
							);

			[DllImport("awclib.dll", SetLastError = true)]
			private static extern int BuiltInGPSType();

			[DllImport("awclib.dll", SetLastError = true)]
			private static extern int GetModelNumber();

			// From WINUSER.H
			private const uint SPI_GETPLATFORMTYPE = 257;    // Retrieves the platform type
			private const uint SPI_GETOEMINFO = 258;    // Retrieves the OEM Info

			/// <summary>
			/// Passes the buffer's 128-character capacity as the size; a zero return becomes an
			/// ApplicationException, which GetDataloggerType does not catch.
			/// </summary>
			private static string GetSystemParameter(uint uiParam)
			{
				StringBuilder m_String = new StringBuilder(128);
				int iRet = SystemParametersInfo(
										uiParam,
										(uint)m_String.Capacity,
										m_String,
										0);

				if (iRet == 0)
					throw new ApplicationException("Failed to get system parameter");

				return m_String.ToString();
			}

			public static string GetPlatformType()
			{
				return GetSystemParameter(SPI_GETPLATFORMTYPE);
			}

			public static string GetOEMInfo()
			{
				return GetSystemParameter(SPI_GETOEMINFO);
			}

			/// <summary>
			/// Any exception, including one from loading the library, yields 0, which
			/// GetDataloggerType reads as JunoT41DeviceType.None.
			/// </summary>
			public static int GetJunoT41DeviceType()
			{
				try
				{
					return BuiltInGPSType();
				}
				catch
				{ }

				return 0;
			}

			public static int GetMCSDeviceType()
			{
				try
				{
					return GetModelNumber();
				}
				catch
				{ }

				return 0;
			}

			/// <summary>
			/// Decodes the output as two-byte characters and stops at the first NUL or at the end
			/// of the returned bytes; the 20-byte buffer holds at most ten characters, and a failed
			/// call yields an empty string.
			/// </summary>
			public static string GetIOCTLProductID()
			{
				string productID = string.Empty;
				byte[] bufOut = new byte[20];
				int bytesReturned = 0;
				int bufOutSize = bufOut.Length;

				if (KernelIoControl(IOCTL_HAL_GET_PRODUCT_ID, IntPtr.Zero, 0, bufOut, bufOutSize, ref bytesReturned))
				{
					StringBuilder partBuilder = new StringBuilder();

					for (int i = 0; i < bytesReturned - 1; i += 2)
					{
						if (BitConverter.ToChar(bufOut, i) == '\0')
							break;
						partBuilder.Append(BitConverter.ToChar(bufOut, i));
					}
					productID = partBuilder.ToString();
				}
				return productID;
			}

			/// <summary>
			/// Sets a file's creation and last-write times; int.MaxValue means they were set, 0 that they were not.
			/// </summary>
			public static int SetFileTimes(string path, DateTime creationTime, DateTime lastWriteTime)
			{
				// Creation time is set first, so if setting the last-write time fails, 0 is
				// returned although the creation time has already changed.
				try
				{
					File.SetCreationTime(path, creationTime);
					File.SetLastWriteTime(path, lastWriteTime);
					return int.MaxValue;
				}
				catch (Exception)
				{
					return 0;
				}
			}

			/// <summary>
			/// Free space of the volume that holds the folder; false when it cannot be read.
			/// </summary>
			public static bool GetDiskFreeSpaceEx(string directoryName, out ulong freeBytesAvailable, out ulong totalNumberOfBytes, out ulong totalNumberOfFreeBytes)
			{
				try
				{
					// The drive is taken from the full path of the folder; on any exception all
					// three outputs are zero.
					DriveInfo drive = new DriveInfo(Path.GetFullPath(directoryName));
					freeBytesAvailable = (ulong)drive.AvailableFreeSpace;
					totalNumberOfBytes = (ulong)drive.TotalSize;
					totalNumberOfFreeBytes = (ulong)drive.TotalFreeSpace;
					return true;
				}
				catch (Exception)
				{
					freeBytesAvailable = totalNumberOfBytes = totalNumberOfFreeBytes = 0;
					return false;
				}
			}
		}

		// from winioctl.h
		//#define CTL_CODE(DeviceType, Function, Method, Access) (
		//    ((DeviceType) << 16) | ((Access) << 14) | ((Function) << 2) | (Method))
		//#define FILE_ANY_ACCESS                 0
		//#define FILE_DEVICE_HAL                 257
		//#define METHOD_BUFFERED                 0
		//IOCTL_HAL_GET_PRODUCT_ID                CTL_CODE(FILE_DEVICE_HAL, 2064, METHOD_BUFFERED, FILE_ANY_ACCESS)
		public const int METHOD_BUFFERED = 0;
		public const int FILE_ANY_ACCESS = 0;
		public const int FILE_DEVICE_HAL = 257;
		/// <summary>
		/// Follows the CTL_CODE layout above: 257 &lt;&lt; 16 is 16842752 and 2064 &lt;&lt; 2 is
		/// 8256, so the code is 16851008 (0x01012040).
		/// </summary>
		public const int IOCTL_HAL_GET_PRODUCT_ID = (FILE_DEVICE_HAL << 16) | (FILE_ANY_ACCESS << 14) | (2064 << 2) | METHOD_BUFFERED;

	}

}
