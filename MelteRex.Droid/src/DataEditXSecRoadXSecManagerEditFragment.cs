/*
 * Edit screen for a user cross-section. OnGetParcelableData copies the received ID into the view,
 * or -1 when nothing was received. On OK, once the view's DoWork succeeds, a positive ID simply
 * finishes the fragment. Otherwise a new XSecRoadData is built from the view's XSection and stored
 * in GlobalData, and the fragment finishes with ID 1024. DataEditXSecRoadXSecManagerListFragment
 * checks for that ID to open the road settings tabs.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class DataEditXSecRoadXSecManagerEditFragment : BaseXSectionUserSelectFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataEditXSecRoadXSecManagerEditView(dataCenter);
        }

        protected override void OnGetParcelableData()
        {
            try
            {
                // The received data is also kept on the fragment.
                this.ParcelableData = this.GetParcelableExtra();
                // With no received data the ID becomes -1, which leads to the XSecRoadData branch
                // on OK.
                int setid = (this.ParcelableData != null) ? this.ParcelableData.ID : -1;

                var instance = this.Instance as DataEditXSecRoadXSecManagerEditView;
                if (instance != null)
                {
                    instance.XRadialMeasurePntsID = setid;
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                this.VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                var instance = this.Instance as DataEditXSecRoadXSecManagerEditView;
                if (instance != null)
                {
                    if (instance.DoWork())
                    {
                        // An ID of 0 or -1 takes the else branch below.
                        if (instance.XRadialMeasurePntsID > 0)
                        {
                            this.FinishFragmentEx();
                        }
                        else
                        {
                            // Replaces any XSecRoadData already stored in GlobalData.
                            GlobalData.XSecRoadData = new XSecRoadData(GlobalData.DataCenter);
                            GlobalData.XSecRoadData.SetupUserXSection(instance.XSection);

                            ParcelableData data = new ParcelableData();
                            // DataEditXSecRoadXSecManagerListFragment.OnActivityResult compares
                            // the ID against 1024.
                            data.ID = 1024;
                            this.FinishEx(data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Overridden with an empty body, so this fragment adds nothing at this step.
        /// </summary>
        protected override void OnDoWork(object sender, EventArgs e)
        {
        }
    }
}
