/*
 * Detail screen for cross-section road survey data. Its view comes from the shared DataEditLogic,
 * and OnVisibleButton runs after base start-up completes.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	public class DataEditXSecRoadDataEditDetailFragment : BaseDetailFragment
	{
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
			return GlobalData.DataEditLogic.GetDataEditXSecRoadDataEditDetailView();
		}

		/// <summary>
		/// 画面開始
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();
				OnVisibleButton();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

	}
}
