/*
 * Three-tab screen for road data management, with a survey list, results and a measurement map.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary>
	/// タブ画面(路線データ管理)
	/// </summary>
	public class DataEditXSecRoadDataManagerTabFragment : BaseTabFragment
	{
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				var survey = new TabContent(typeof(DataEditXSecRoadDataManagerSurveyFragment), AppResources.CommonItem_XSectionMeasure);
				var result = new TabContent(typeof(DataEditXSecRoadDataManagerResultFragment), AppResources.CommonItem_XSectionResult);
				var map = new TabContent(typeof(DataEditXSecRoadDataManagerMapFragment), AppResources.CommonItem_XSectionMsrMap);

				// Tabs appear in the order they are added, so survey is index 0, result is 1 and
				// map is 2. No tab is forced on resume here.
				TabContentList.Add(survey);
				TabContentList.Add(result);
				TabContentList.Add(map);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
