/*
 * Offers a select control of the serial baud rates 4800, 9600, 19200, 38400, 57600 and 115200,
 * shown as plain decimal text, and exposes the choice as an int through Item.
 */
namespace ObveDex.Mobile.App
{
	public class ViewSerialBaudRate : Common.ViewObject
	{
		public ViewSerialBaudRate()
		{
			StackList.Add(GetSelectItemData(4800));
			StackList.Add(GetSelectItemData(9600));
			StackList.Add(GetSelectItemData(19200));
			StackList.Add(GetSelectItemData(38400));
			StackList.Add(GetSelectItemData(57600));
			StackList.Add(GetSelectItemData(115200));
			TextMain = Properties.Resources.CommunicationsSerial_Baudrate;
			base.ViewControlType = ObveDex.Mobile.Common.ViewControlType.Select;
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

		private static string ToString(int baudrate)
		{
			// Composite formatting of an int adds no group separators, so 115200 shows as 115200.
			return string.Format("{0}", baudrate);
		}

		private static ObveDex.Mobile.Common.SelectItemData GetSelectItemData(int baudrate)
        {
			return new ObveDex.Mobile.Common.SelectItemData(baudrate, ToString(baudrate));
        }
	}
}
