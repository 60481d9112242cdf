/*
 * Holds the serial port number as an edit control rather than a list. Its text is the port-name
 * resource, a colon and the number, so port 3 becomes the name followed by :3.
 */
namespace ObveDex.Mobile.App
{
	public class ViewSerialPort : Common.ViewObject
	{
		public ViewSerialPort()
		{
			TextMain = Properties.Resources.CommunicationsSerial_Port;
			// Starts at port 1 and read-only, and callers that accept typed ports set Editable
			// afterwards.
			this.Item = 1;
			Editable = false;
			base.ViewControlSize = ObveDex.Mobile.Common.ViewControlSize.Normal;
			base.ViewControlType = ObveDex.Mobile.Common.ViewControlType.Edit;
		}

		public int Item
		{
			get => (int)SelectItemData.Data;
			set
			{
				base.SetData(value, ToString(value));
			}
		}

		public override string ToString()
		{
			return ToString(Item);
		}

		private static string ToString(int port)
		{
			return string.Format("{0}:{1}", Properties.Resources.CommunicationsSerial_PortName, port);
		}

		private static ObveDex.Mobile.Common.SelectItemData GetSelectItemData(int port)
		{
			return new ObveDex.Mobile.Common.SelectItemData(port, ToString(port));
		}

	}
}
