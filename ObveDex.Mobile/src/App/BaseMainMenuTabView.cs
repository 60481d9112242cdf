/*
 * Base for the main menu's tab bar. Each subclass supplies its tabs through GetMenuTabList, and
 * GetMenuItemResources looks up one tab's text, icon ID and kind in that list. The set of possible
 * tab kinds is fixed by TabItemType.
 */
namespace ObveDex.Mobile.App
{
    public abstract class BaseMainMenuTabView
    {
        #region Construction
        public BaseMainMenuTabView()
        {
        }
        #endregion

        #region Public Enum
        public enum TabItemType
        {
            /// <summary>工事</summary>
            Job,
            /// <summary>測量</summary>
            Survey,
            /// <summary>放出し</summary>
            Stakeout,
            /// <summary>計算</summary>
            Cogo,
            /// <summary>ユーティリティ</summary>
            Utility
        }
        #endregion

        #region Public Class
        /// <summary>
        /// One tab's display text, drawable icon ID and kind, all set only by the constructor.
        /// </summary>
        public class TabItem
        {
            #region Construction
            public TabItem(string text, int iconID, TabItemType tabID)
            {
                Text = text;
                IconID = iconID;
                TabID = tabID;
            }
            #endregion

            #region Public Property
            public string Text { get; private set; }
            public int IconID { get; private set; }
            public TabItemType TabID { get; private set; }
            #endregion
        }
        #endregion

        #region Public Property
        public int IconID { get; private set; }
        public int Text { get; private set; }
        #endregion

        #region Public Method
        /// <summary>
        /// Mainメニューのタブの各項目を取得する
        /// </summary>
        /// <returns>タブの項目リスト</returns>
        public TabItem GetMenuItemResources(TabItemType item)
        {
            // The subclass list is requested on every call, so each lookup sees whatever list the
            // subclass builds at that moment.
            var list = GetMenuTabList();
            return GetMenuItemResourcesMain(item, list);
        }
        #endregion

        #region Public Abstract
        public abstract System.Collections.Generic.List<TabItem> GetMenuTabList();
        #endregion

        #region Private Method
        private static TabItem GetMenuItemResourcesMain(TabItemType item, System.Collections.Generic.List<TabItem> list)
        {
            // Returns the first entry whose TabID matches, so with duplicate kinds the earliest
            // entry wins. Returns null when nothing matches or the list is null.
            return list?.Find(input => input.TabID == item);
        }
        #endregion
    }
}
