/*
 * Builds a two-tab selection screen in the width flow: a list tab and a map tab, each hosted by
 * its own fragment and captioned from AppResources.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class SurveyXSectionWidthTPSelectTabFragment : BaseTabFragment
    {
        //-------------------------------------------------------------------------
        // フラグメント作成時の処理を行います。
        // savedInstanceState   : 保存された状態が含まれる Bundle
        //-------------------------------------------------------------------------
        public override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // Tabs are added after base.OnCreate, into the TabContentList of the base tab
                // fragment.
                base.OnCreate(savedInstanceState);

                TabContent tabContentList = new TabContent(typeof(SurveyXSectionWidthTPSelectListFragment),
                    AppResources.CommonItem_List);
                TabContent tabContentMap = new TabContent(typeof(SurveyXSectionWidthTPSelectMapFragment),
                    AppResources.CommonItem_Map);

                // The order of adding sets the tab order: list first, map second.
                TabContentList.Add(tabContentList);
                TabContentList.Add(tabContentMap);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
