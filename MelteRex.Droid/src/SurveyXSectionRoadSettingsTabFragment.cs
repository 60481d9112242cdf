/*
 * Hosts the two tabs of the road cross-section setup: settings first, then the measured map. It
 * opens on the settings tab.
 */
using System;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// XSection計測（道路縦横断）の設定
	/// </summary>
	public class SurveyXSectionRoadSettingsTabFragment : BaseTabFragment
	{
		/// <summary>
		/// onCreate
		/// </summary>
		/// <param name="savedInstanceState"></param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				//追加「設定」
				TabContent look = new TabContent(typeof(SurveyXSectionRoadSettingsFragment), AppResources.CommonCaption_Settings);
				//追加「計測図」
				TabContent overview = new TabContent(typeof(SurveyXSectionRoadMeasuredMapFragment), AppResources.CommonItem_XSectionMsrMap);


				// The order of the Add calls sets the tab indices: settings at 0 and the map at 1.
				// CurrentTab = 0 relies on this order.
				base.TabContentList.Add(look);
				base.TabContentList.Add(overview);

				CurrentTab = 0;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// Left empty, so this class adds no step when a tab index is restored.
		/// </summary>
		protected override void OnTabIndexRestore()
		{
		}
	}
}
