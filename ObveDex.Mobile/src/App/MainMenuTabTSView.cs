/*
 * Supplies the TS tab list: five tabs in the order Job, Survey, Stakeout, Cogo, Utility, built as
 * a new list on each call. It differs from the GNSS tab list only in the Survey tab's icon, which
 * here is MainMenu_Survey.
 */
using ObveDex.Mobile.App.Properties;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class MainMenuTabTSView : BaseMainMenuTabView
    {
        #region Construction
        public MainMenuTabTSView()
        {
        }
        #endregion

        #region Public Method
        public override List<TabItem> GetMenuTabList()
        {
            return new List<TabItem>()
            {
               new TabItem(Resources.MainMenu_Job, Resource.Drawable.MainMenu_Job, TabItemType.Job)
               ,new TabItem(Resources.MainMenu_Survey, Resource.Drawable.MainMenu_Survey, TabItemType.Survey)
               ,new TabItem(Resources.MainMenu_Stakeout, Resource.Drawable.MainMenu_Stakeout, TabItemType.Stakeout)
               ,new TabItem(Resources.MainMenu_Cogo, Resource.Drawable.MainMenu_Cogo, TabItemType.Cogo)
               ,new TabItem(Resources.MainMenu_Utility, Resource.Drawable.MainMenu_Utility, TabItemType.Utility)
            };
        }
        #endregion
    }
}
