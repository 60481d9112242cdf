/*
 * Supplies a view pager with one fragment per tab entry, creating each fragment by reflection from
 * the entry's type and taking page titles from the entry's name. The adapter keeps the caller's
 * list itself, so additions made through Add or by the caller change the page count.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Java.Lang;

namespace MelteRex.Droid
{
    class ViewPagerAdapter : FragmentPagerAdapter
    {
        List<TabContent> TabContentList;
        public ViewPagerAdapter(FragmentManager fragmentManager, List<TabContent> list) : base(fragmentManager)
        {
            TabContentList = list;
        }

        public override Android.Support.V4.App.Fragment GetItem(int i)
        {
            // A new fragment is created on each call; the type must have a public parameterless
            // constructor and derive from BaseDependOnOSFragment, or the cast throws.
            return (BaseDependOnOSFragment)Activator.CreateInstance(TabContentList[i].FragmentType);
        }

        public override int Count
        {
            get {  return TabContentList.Count; }
        }

        public void Add(TabContent tabContent)
        {
            // Appends to the shared list that Count and GetItem read.
            TabContentList.Add(tabContent);
        }

        //用於標籤
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            // The tab name is wrapped as a Java string for the Android side.
            return new Java.Lang.String(TabContentList[position].Name);
        }
    }
}
