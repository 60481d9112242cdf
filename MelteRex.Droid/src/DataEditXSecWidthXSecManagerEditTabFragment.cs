/*
 * Tab host for editing a cross section. It registers three tabs: cross-section coordinates,
 * weather correction and info. Each tab pairs a fragment type with the TabName of its view.
 */
using System;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 断面編集タブ画面.
	/// </summary>
	public class DataEditXSecWidthXSecManagerEditTabFragment : BaseTabFragment
	{
		#region Overrideメソッド.

		/// <summary>
		/// フラグメント生成処理.
		/// </summary>
		/// <param name="savedInstanceState">以前に保存された状態.</param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			try {
				// The base class runs first, before the tab entries are added to TabContentList.
				base.OnCreate(savedInstanceState);
								
				// タブプロパティ.
				var sectionProp = new TabContent(
					typeof(DataEditXSecWidthXSecManagerEditXSectionFragment),
					DataEditXSecWidthXSecManagerEditXSectionView.TabName);

				var weatherProp = new TabContent(
					typeof(DataEditXSecWidthXSecManagerEditWeatherFragment), 
					DataEditXSecWidthXSecManagerEditWeatherView.TabName);

				var infoProp = new TabContent(
					typeof(DataEditXSecWidthXSecManagerEditInfoFragment), 
					DataEditXSecWidthXSecManagerEditInfoView.TabName);

				// プロパティリストに格納.
				TabContentList.Add(sectionProp);
				TabContentList.Add(weatherProp);
				// Entries are appended in the order section, weather, info.
				TabContentList.Add(infoProp);

			} catch( Exception ex ) {
				// If an exception is thrown partway through, TabContentList keeps only the entries
				// added before it.
				MesBox.ShowUnexpected(ex);
			}
		}

		#endregion
	}
}
