/*
 * Offers a select control with 1 or 2 stop bits, labelled with the number itself, and exposes the
 * choice as an int through Item. The setter stores the value with the same text the list entries
 * carry.
 */
namespace ObveDex.Mobile.App
{
	public class ViewSerialStopBits : Common.ViewObject
	{
		public ViewSerialStopBits()
		{
			StackList.Add(GetSelectItemData(1));
			StackList.Add(GetSelectItemData(2));
			TextMain = Properties.Resources.CommunicationsSerial_Stopbits;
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

		private static string ToString(int input)
		{
			return string.Format("{0}", input);
		}

		private static ObveDex.Mobile.Common.SelectItemData GetSelectItemData(int input)
		{
			return new ObveDex.Mobile.Common.SelectItemData(input, ToString(input));
		}
	}
}
