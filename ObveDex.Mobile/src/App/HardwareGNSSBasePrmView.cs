/*
 * Edits the RTK base setup: the base coordinate, the correction data format, and the port, baud
 * rate and parity of the serial link. OnInitialzeView fills the format and serial views from the
 * stored settings. DoWork checks that a base point with a 2D position was chosen before calling
 * WriteConfig. WriteConfig stores the format and the serial values in two separate
 * read-modify-write steps. Data bits and stop bits are not in ViewList, so this view neither shows
 * nor writes them.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
	public class HardwareGNSSBasePrmView : BaseReferencePositionView
	{
		public HardwareGNSSBasePrmView()
		{
			Initialize();
		}
		private void Initialize()
		{
			ViewList = new List<Common.BaseViewObject>();

			ViewTitle = Properties.Resources.CommunicationsGNSSSettingsBase;
			LayoutType = Common.LayoutType.Setting;

			ViewBasePosition = new Common.ViewGNSSCoordinate();
			ViewBasePosition.TextMain = Properties.Resources.CommunicationsGNSSSettingsBase_Coordinate;
			// Every row here uses a label weight of 1 and a data weight of 2, so the value gets
			// twice the share of the label.
			ViewBasePosition.TextMainWeight = 1f;
			ViewBasePosition.TextDataWeight = 2f;

			ViewList.Add(ViewBasePosition);

			ViewRtkFormat = new ViewRtkFormat();
			ViewRtkFormat.TextMainWeight = 1f;
			ViewRtkFormat.TextDataWeight = 2f;
			ViewList.Add(ViewRtkFormat);

			ViewSerialPort = new ViewSerialPort();
			ViewSerialPort.TextMainWeight = 1f;
			ViewSerialPort.TextDataWeight = 2f;
			ViewList.Add(ViewSerialPort);

			ViewSerialBaudRate = new ViewSerialBaudRate();
			ViewSerialBaudRate.TextMainWeight = 1f;
			ViewSerialBaudRate.TextDataWeight = 2f;
			ViewList.Add(ViewSerialBaudRate);

			ViewSerialParity = new ViewSerialParity();
			ViewSerialParity.TextMainWeight = 1f;
			ViewSerialParity.TextDataWeight = 2f;
			ViewList.Add(ViewSerialParity);
		}

		public Common.ViewGNSSCoordinate ViewBasePosition
        {
			get;
			private set;
        }

        public ViewRtkFormat ViewRtkFormat
		{
			get;
			private set;
		}

		public ViewSerialPort ViewSerialPort
		{
			get;
			private set;
		}

		public ViewSerialBaudRate ViewSerialBaudRate
		{
			get;
			private set;
		}

		public ViewSerialDataBits ViewSerialDataBits
		{
			get;
			private set;
		}

		public ViewSerialParity ViewSerialParity
		{
			get;
			private set;
		}

		public ViewSerialStopBits ViewSerialStopBits
		{
			get;
			private set;
		}

		public override void OnInitialzeView()
		{
			var prmIo = new MeasureSettingGNSSPrmIO();
			prmIo.Read();
			var settings = Communications.GNSSSurveySettings.GetCurrentSettingsRTKBase();
			ViewRtkFormat.Item = settings.RTKBase.RtkFormat;
			var serial = Communications.GNSSSurveySettings.GetCurrentSerialPrm();
			ViewSerialPort.Item = serial.Port;
			ViewSerialBaudRate.Item = serial.BaudRate;
			ViewSerialParity.Item = serial.Parity;
		}

		public bool DoWork()
		{

			var coord = ViewBasePosition.Item;
			var xy = coord.Coordinate;
			// When no base point with a 2D position is set, the warning is shown, false is
			// returned, and nothing is written.
			if (!xy.IsExist2D())
			{
				Common.MesBox.ShowWarning(Properties.Resources.CommonMessage_SelectBasePoint);
				return false;
			}

			WriteConfig();

			// Points from standalone GNSS positioning count as typed input, and any other source
			// as grid. For example, a grid point whose height is empty gets height 0 below,
			// keeping its N and E.
			ViewBasePosition.InputType = coord.DataSource == SurveyCoordinate.DataSourceT.GnssAlonePositioning ? Common.CoordInputType.Input : Common.CoordInputType.Grid;
			if (ViewBasePosition.InputType == Common.CoordInputType.Grid)
			{
				if (coord.Coordinate.Z == Common.Distance.DataEmpty)
				{
					ViewBasePosition.Item.Coordinate = new Common.Coordinate(coord.Coordinate.N, coord.Coordinate.E, 0);
				}
			}

			return true;
		}

		public void WriteConfig()
        {
			// Format and serial values each get their own get, change and set cycle, and on the
			// serial object only port, baud rate and parity change.
			var settings = Communications.GNSSSurveySettings.GetCurrentSettingsRTKBase();
			settings.RTKBase.RtkFormat = ViewRtkFormat.Item;
			Communications.GNSSSurveySettings.SetCurrentSettingsRTKBase(settings);

            var serialPort = Communications.GNSSSurveySettings.GetCurrentSerialPrm();
            serialPort.Port = ViewSerialPort.Item;
            serialPort.BaudRate = ViewSerialBaudRate.Item;
            serialPort.Parity = ViewSerialParity.Item;

            Communications.GNSSSurveySettings.SetCurrentSerialPrm(serialPort);



        }

        public override void OnGetViewData()
        {
        }
	}
}
