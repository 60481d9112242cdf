/*
 * A list page for choosing a point. Tapping a row passes that row's data, cast to int, to the
 * view's DoWork. The returned result decides where to go next and uses the same result type as the
 * backsight page.
 */
using Android.OS;
using Android.Views;
using System;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthTPSelectListFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return GlobalData.SurveyXSectionEditLogic.GetSurveyXSectionWidthTPSelectListView();
        }
        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                if (Instance is SurveyXSectionWidthTPSelectListView View)
                {
                    BaseViewObject BaseViewObject = CustomFragmentAdapter.GetItem(sender, e);
                    // SelectItemData.Data must hold a boxed int; any other type makes the cast
                    // throw, and the exception is caught and shown through MesBox.
                    switch (View.DoWork((int)BaseViewObject.SelectItemData.Data))
                    {
                        // FormSetting has no case here, so unlike on the backsight page it does
                        // nothing, and Reset also stays on the list.
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.Reset:
                            break;
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.TPMeasure:
                            StartFragmentEx(typeof(SurveyXSectionWidthMeasureBSFragment));
                            break;
                        case SurveyXSectionWidthStationBSView.InstrumentPageResult.NoHeight:
                            StartFragmentEx(typeof(SurveyXSectionWidthFirstPrmTabFragment));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                MesBox.ShowUnexpected(Ex);
            }
        }
    }
}
