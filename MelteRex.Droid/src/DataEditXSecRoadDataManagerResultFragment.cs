/*
 * Result tab for cross-section road data. Each time the fragment resumes, the view reinitializes
 * its list and the controls are rebuilt from it. The list is therefore rebuilt on every return to
 * this tab, not only when the fragment is first created.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	public class DataEditXSecRoadDataManagerResultFragment : BaseRoadPlanListFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return GlobalData.DataEditLogic.GetDataEditXSecRoadDataManagerResultView();
		}

		/// <summary>
		/// 再開
		/// </summary>
		public override void OnResume()
		{
			try
			{
				base.OnResume();
				var instance = Instance as DataEditXSecRoadDataManagerResultView;
				if (instance != null)
				{
					instance.ReInitializeListView();
					ReinitializeControls(Instance);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
