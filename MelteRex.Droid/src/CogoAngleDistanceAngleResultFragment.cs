/*
 * Result page for the angle-distance angle calculation, shown as two tabs: a record tab and a map
 * tab using CogoResultMapFragment. The record fragment builds its view from the shared DataCenter
 * and CogoAngleDistanceLogic. Its OK button, captioned Record, calls DoWork. On success it clears
 * CogoAngleDistanceLogic and finishes the fragment.
 */
using Android.OS;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    public class CogoAngleDistanceAngleResultTabFragment : BaseTabFragment
    {
        #region Public methods │ Overridden from BaseFragment

        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                TabContent tabResult = new TabContent(typeof(CogoAngleDistanceAngleResultFragment),
                    AppResources.CommonCaption_Record);
                TabContent tabMap = new TabContent(typeof(CogoResultMapFragment),
                    AppResources.CommonItem_Map);
                // The tabs are added in this order, so the record tab comes before the map tab.
                TabContentList.Add(tabResult);
                TabContentList.Add(tabMap);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }

    public class CogoAngleDistanceAngleResultFragment : BaseFragment
    {
        #region Protected methods │ Overridden from BaseFragment

        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new CogoAngleDistanceAngleResultView(GlobalData.DataCenter, GlobalData.CogoAngleDistanceLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;                        // 表示ボタン[OK]
                // OK is relabelled with the Record caption; pressing it runs DoWork in
                // OnButtonOKClick below.
                ButtonOKCaption = AppResources.CommonCaption_Record;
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
                var view = Instance as CogoAngleDistanceAngleResultView;
                if (view != null && view.DoWork())
                {
                    // Clearing happens only after DoWork succeeds, so a failed record leaves the
                    // entered values in the shared logic for another try.
                    GlobalData.CogoAngleDistanceLogic.Clear();
                    FinishFragmentEx();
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
