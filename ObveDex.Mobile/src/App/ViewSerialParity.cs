/*
 * Offers a select control of serial parity None, Odd and Even with labels taken from the
 * resources, and exposes the choice as the Parity enum through Item.
 */
namespace ObveDex.Mobile.App
{
	public class ViewSerialParity : Common.ViewObject
	{
		public ViewSerialParity()
		{
			StackList.Add(GetSelectItemData(Brimeto.Ssi.Interfaces.Parity.None));
			StackList.Add(GetSelectItemData(Brimeto.Ssi.Interfaces.Parity.Odd));
			StackList.Add(GetSelectItemData(Brimeto.Ssi.Interfaces.Parity.Even));
			TextMain = Properties.Resources.CommunicationsSerial_Parity;
			base.ViewControlType = ObveDex.Mobile.Common.ViewControlType.Select;
		}

		public Brimeto.Ssi.Interfaces.Parity Item
        {
			get => (Brimeto.Ssi.Interfaces.Parity)SelectItemData.Data;
			set {
				base.SetData(value, ToString(value));
			}
		}

		public override string ToString()
		{
			return ToString(Item);
		}
		private static string ToString(Brimeto.Ssi.Interfaces.Parity input)
		{
			switch (input)
			{
				// None, and any value other than Even or Odd, falls to the default and shows the
				// None label, so every Parity value gets some text.
				default:
					return Properties.Resources.CommunicationsSerial_ParityNone;
				case Brimeto.Ssi.Interfaces.Parity.Even:
					return Properties.Resources.CommunicationsSerial_ParityEven;
				case Brimeto.Ssi.Interfaces.Parity.Odd:
					return Properties.Resources.CommunicationsSerial_ParityOdd;
			}
		}

		private static Common.SelectItemData GetSelectItemData(Brimeto.Ssi.Interfaces.Parity input)
		{
			return new ObveDex.Mobile.Common.SelectItemData(input, ObveDex.Mobile.App.ViewSerialParity.ToString(input));
		}
	}
}
