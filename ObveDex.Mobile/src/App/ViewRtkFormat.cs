/*
 * Offers a select control of RTK correction data formats and maps each format to its display
 * label. The list holds CmrPlus, Cmr, Rtcm30 and Rtcm32 in that order. Item reads the selected
 * value back as the enum, and its setter stores the value together with the same label the list
 * uses.
 */
namespace ObveDex.Mobile.App
{
    public class ViewRtkFormat : Common.ViewObject
    {
        public ViewRtkFormat()
        {
            StackList.Add(GetSelectItemData(Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.CmrPlus));
            StackList.Add(GetSelectItemData(Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.Cmr));
            StackList.Add(GetSelectItemData(Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.Rtcm30));
            StackList.Add(GetSelectItemData(Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.Rtcm32));
            TextMain = Properties.Resources.DataEditFormCtrlList_Data;
            ViewControlType = Common.ViewControlType.Select;
        }

        public Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat Item
		{
			get => (Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat)SelectItemData.Data;
			set
			{
				base.SetData(value, ToString(value));
			}
		}

		public override string ToString()
		{
			return ToString(Item);
		}

		private static string ToString(Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat input)
		{
			switch (input)
			{
				// Any value not named below shows as CMRX. Rtcm23 has a label here even though it
				// is not among the listed choices.
				default:
					return "CMRX";
				case Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.CmrPlus:
					return "CMRPLUS";
				case Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.Cmr:
					return "CMR";
				case Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.Rtcm32:
					return "RTCM32";
				case Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.Rtcm30:
					return "RTCM30";
				case Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat.Rtcm23:
					return "RTCM23";
			}
		}

		private static Common.SelectItemData GetSelectItemData(Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionDataFormat input)
		{
			// Building entries through the same ToString keeps the list labels identical to the
			// text SetData stores.
			return new ObveDex.Mobile.Common.SelectItemData(input, ObveDex.Mobile.App.ViewRtkFormat.ToString(input));
		}
    }
}
