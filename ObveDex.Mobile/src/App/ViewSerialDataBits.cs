/*
 * Offers a select control with 7 or 8 data bits, labelled with the number itself, and exposes the
 * choice as an int through Item. The setter stores the value with the same text the list entries
 * carry.
 */
namespace ObveDex.Mobile.App
{
	public class ViewSerialDataBits : ObveDex.Mobile.Common.ViewObject
	{
		public ViewSerialDataBits()
		{
			StackList.Add(GetSelectItemData(7));
			StackList.Add(GetSelectItemData(8));
			TextMain = Properties.Resources.CommunicationsSerial_DataBits;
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

		private static Common.SelectItemData GetSelectItemData(int input)
		{
			return new ObveDex.Mobile.Common.SelectItemData(input, ToString(input));
		}
	}
}
