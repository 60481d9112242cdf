/*
 * Four settings page fragments for the form control tabs, each paired with one view type.
 * OnCreateInstance builds the view, and OnDoWork casts Instance back to that type and calls its
 * DoWork. A missing or mismatched instance is skipped silently, and any exception is shown through
 * MesBox.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;

namespace MelteRex.Droid
{
	public class AppSettFormCtrlLimit2Fragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettFormCtrlLimit2View();
		}
        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettFormCtrlLimit2View View)
                {
                    View.DoWork();
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
    }

	/// <summary>
	/// Backs the record tab that AppSettFormCtrlFragment registers, using the same
	/// create-then-forward pattern with AppSettFormCtrlRecordView.
	/// </summary>
	public class AppSettFormCtrlRecordFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettFormCtrlRecordView();
		}
        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettFormCtrlRecordView View)
                {
                    View.DoWork();
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
    }

	/// <summary>
	/// Backs the site tab; OnDoWork forwards only when Instance is an AppSettFormCtrlSiteView.
	/// </summary>
	public class AppSettFormCtrlSiteFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettFormCtrlSiteView();
		}
        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettFormCtrlSiteView View)
                {
                    View.DoWork();
                }
            }
            catch (Exception Ex)
            {
				MesBox.ShowUnexpected(Ex);
            }
        }
    }

	/// <summary>
	/// Backs the tab that AppSettFormCtrlFragment adds third in its list, pairing with
	/// AppSettFormCtrlSlopeLengthView.
	/// </summary>
	public class AppSettFormCtrlSlopeLengthFragment : BaseInitSettFragment
	{
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new AppSettFormCtrlSlopeLengthView();
		}
        public override void OnDoWork()
        {
            try
            {
                if (Instance is AppSettFormCtrlSlopeLengthView View)
                {
                    View.DoWork();
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
    }
}
