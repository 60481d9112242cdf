/*
 * Sky-plot tab host with a List tab and a Map tab. On resume it sets the title, applies the
 * satellite mask from the GNSS measurement settings and starts satellite streaming. If either step
 * fails, it raises a connection request on the application instead. On pause it stops streaming,
 * so satellite data flows only while the host is resumed.
 */
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;

namespace MelteRex.Droid
{
	/// <summary>
	/// [ハードウェアコントロール]-[スカイプロット] Tab Fragment
	/// </summary>
	public class HardwareControlSkyPlotTabFragment : BaseTabFragment
	{
		#region  コンストラクタ

		#endregion

		#region  イベント処理

		#endregion

		#region  プロセス定義

		/// <summary>
		/// Fragment初期化時の処理です。
		/// </summary>
		/// <param name="savedInstanceState">Bundle</param>
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				var contentList = new TabContent(typeof(HardwareControlSkyPlotListFragment),
					AppResources.CommonItem_List);

				var contentMap = new TabContent(typeof(HardwareControlSkyPlotMapFragment),
					AppResources.CommonItem_Map);

				// Tabs are added in this order, so List comes before Map.
				TabContentList.Add(contentList);
				TabContentList.Add(contentMap);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public override void OnResume()
		{
			try
			{
				base.OnResume();

				// タイトルを設定
				SetTitle("スカイプロット");

				// Skyplot対応
				var gnssControl = GlobalData.GNSSControl;
				if (gnssControl != null)
				{
					var application = (Activity.Application as BaseApplication);
					if (!gnssControl.SetSatelliteMask(BaseMeasureGNSSFragment.GetSatelliteMask()))
					{
						application.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.Request));
						// Returning here skips the streaming start when the mask could not be
						// applied, so at most one connection request is raised per resume.
						return;
					}
					if (!gnssControl.StartSatelliteStreaming())
					{
						application.OnConnectionChanged(null, new ConnectionEventArgs(ConnectionEventType.Request));
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
		public override void OnPause()
		{
			try
			{
				base.OnPause();

				var gnssControl = GlobalData.GNSSControl;
				if (gnssControl != null)
				{
					// Streaming is stopped whenever a GNSS control exists, even if starting it
					// failed on resume.
					gnssControl.StopSatelliteStreaming();
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		#endregion
	}
}
