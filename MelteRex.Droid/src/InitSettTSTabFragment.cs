/*
 * Defines the tabs of the TS InitSett screen: OnCreate pairs each fragment type with its view's
 * TabName and appends the pairs to TabContentList. The coord and display tabs reuse
 * InitSettCoordFragment and InitSettDisplayFragment, which have no TS suffix.
 */
using System;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

#pragma warning disable CS0108, CS0114, 1591
namespace MelteRex.Droid
{
	public class InitSettTSTabFragment : BaseTabFragment
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			try
			{
				// base.OnCreate runs first, so the tab list is filled only after the base setup
				// has completed.
				base.OnCreate(savedInstanceState);

				TabContent tabAngle = new TabContent(typeof(InitSettAngleTSFragment), InitSettAngleTSView.TabName);

				TabContent tabCorrection = new TabContent(typeof(InitSettCorrectionTSFragment), InitSettCorrectionTSView.TabName);

				TabContent tabCoord = new TabContent(typeof(InitSettCoordFragment), InitSettCoordView.TabName);

				TabContent tabDisplay = new TabContent(typeof(InitSettDisplayFragment), InitSettDisplayView.TabName);

				TabContent tabRecord = new TabContent(typeof(InitSettRecordTSFragment), InitSettRecordView.TabName);

				TabContent tabModel = new TabContent(typeof(InitSettModelTSFragment), InitSettModelView.TabName);

				TabContent tabRanging = new TabContent(typeof(InitSettRangingTSFragment), InitSettRangingView.TabName);

				// The order of these Add calls sets the order of entries: angle, correction,
				// coord, display, record, model, ranging.
				TabContentList.Add(tabAngle);
				TabContentList.Add(tabCorrection);
				TabContentList.Add(tabCoord);
				TabContentList.Add(tabDisplay);
				TabContentList.Add(tabRecord);
				TabContentList.Add(tabModel);
				TabContentList.Add(tabRanging);
			}
			catch (System.Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
