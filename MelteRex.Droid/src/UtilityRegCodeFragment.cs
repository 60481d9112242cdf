/*
 * Lists the items built by UtilityRegCodeView. When a row is tapped, that row's data is returned
 * to the caller as a string inside ParcelableData through Finish.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using static Android.Views.View;

#pragma warning disable 1591
namespace MelteRex.Droid
{
	public class UtilityRegCodeFragment : BaseFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{

			return new UtilityRegCodeView();
		}

		protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				// Only items that are a ViewDetail are handled, and a click on any other item does
				// nothing.
				if (CustomFragmentAdapter.GetItem(sender, e) is ViewDetail viewDetail)
				{
					// The selected data is turned into a string with ToString and placed in a new
					// ParcelableData, replacing any earlier one, before Finish hands it back.
					string regCode = viewDetail.SelectItemData.Data.ToString();

					this.ParcelableData = new ParcelableData();
					this.ParcelableData.String = regCode;

					this.Finish(this.ParcelableData);
				}
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
