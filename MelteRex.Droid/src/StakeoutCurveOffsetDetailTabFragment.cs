/*
 * Builds the two-tab curve offset detail page: a Detail tab hosting the list fragment and a Map
 * tab hosting the map fragment. Both are added to TabContentList during OnCreate, after
 * base.OnCreate.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace MelteRex.Droid
{
	public class StakeoutCurveOffsetDetailTabFragment : BaseTabFragment
	{
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);
				var tabDetail = new TabContent(
                    typeof(StakeoutCurveOffsetDetailListFragment),
                    ObveDex.Mobile.App.AppResources.CommonItem_Detail);
                var tabMap = new TabContent(
                    typeof(StakeoutCurveOffsetDetailMapFragment),
                    ObveDex.Mobile.App.AppResources.CommonItem_Map);

                this.TabContentList.Add(tabDetail);
                this.TabContentList.Add(tabMap);
			}
			catch (Exception ex)
			{
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
			}
		}
	}
}
