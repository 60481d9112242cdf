/*
 * Shows the current GNSS serial settings as a settings-layout list of port, baud rate, data bits,
 * parity and stop bits, and writes edited values back. The constructor builds the five views in
 * display order. OnInitialzeView copies the stored parameters into them, and DoWork copies them
 * out again. Initialize must run before OnInitialzeView or DoWork, because both go through the
 * view properties it assigns.
 */
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
	public class HardwareControlGNSSSerialPrmView : Common.BaseView
	{
		public HardwareControlGNSSSerialPrmView()
		{
			Initialize();
		}

		private void Initialize()
		{
			ViewList = new List<Common.BaseViewObject>();
			ViewTitle = Properties.Resources.CommunicationsSerial;
			base.LayoutType = ObveDex.Mobile.Common.LayoutType.Setting;

			// 포트
			ViewSerialPort = new ViewSerialPort();
			// The port is typed here; ViewSerialPort leaves it read-only, as Rover shows it.
			ViewSerialPort.Editable = true;
			// Any port number from 1 upward is accepted, with no upper limit below the largest
			// int.
			ViewSerialPort.Min = 1;
			ViewSerialPort.Max = int.MaxValue;
			ViewList.Add(ViewSerialPort);

			// 통신 속도
			ViewSerialBaudRate = new ViewSerialBaudRate();
			ViewList.Add(ViewSerialBaudRate);

			// 데이터 비트
			ViewSerialDataBits = new ViewSerialDataBits();
			ViewList.Add(ViewSerialDataBits);

			// 패리티
			ViewSerialParity = new ViewSerialParity();
			ViewList.Add(ViewSerialParity);

			// 정지 비트
			ViewSerialStopBits = new ViewSerialStopBits();
			ViewList.Add(ViewSerialStopBits);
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
			// Each call reloads the stored parameters, so edits not yet saved by DoWork are
			// replaced.
			var serial = Communications.GNSSSurveySettings.GetCurrentSerialPrm();

			this.ViewSerialPort.Item = serial.Port;
			this.ViewSerialBaudRate.Item = serial.BaudRate;
			this.ViewSerialDataBits.Item = serial.DataBits;
			this.ViewSerialParity.Item = serial.Parity;
			this.ViewSerialStopBits.Item = serial.StopBits;
		}

		public void DoWork()
        {
            // The stored object is fetched first and only the five shown fields are overwritten,
            // so anything else it holds goes back to SetCurrentSerialPrm as fetched.
            var serial = Communications.GNSSSurveySettings.GetCurrentSerialPrm();
            serial.Port = ViewSerialPort.Item;
            serial.BaudRate = ViewSerialBaudRate.Item;
			serial.DataBits = ViewSerialDataBits.Item;
            serial.Parity = ViewSerialParity.Item;
            serial.StopBits = ViewSerialStopBits.Item;
            Communications.GNSSSurveySettings.SetCurrentSerialPrm(serial);
        }
	}
}
