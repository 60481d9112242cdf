/*
 * Builds the stakeout measure-item settings screen as four tabs. Each tab is backed by its own
 * small fragment, and the four fragments differ only in the index they pass to
 * BaseMeasureItemSetView. The tabs run angle-distance, distance-height difference, slope and
 * coordinate, matching the indices 0 to 3 given to their views. Every view uses the Stakeout mode
 * and false as its second argument.
 */
using System;
using Android.Runtime;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StakeoutMeasureItemSetTabFragment : BaseTabFragment
    {
        #region Common
        /// <summary>
        /// タブフラグメントが初めて作成された際に呼び出されるイベントハンドラです。
        /// </summary>
        /// <param name="savedInstanceState">保存された値。</param>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Each TabContent pairs a fragment type with its caption, so a caption always
                // stays with its own fragment.
                TabContent tabContent1 = new TabContent(typeof(StakeoutMeasureItemSetFragmentTab1), "角度距離");
                TabContent tabContent2 = new TabContent(typeof(StakeoutMeasureItemSetFragmentTab2), "距離高低差");
                TabContent tabContent3 = new TabContent(typeof(StakeoutMeasureItemSetFragmentTab3), "勾配");
                TabContent tabContent4 = new TabContent(typeof(StakeoutMeasureItemSetFragmentTab4), "座標");

                // The order of these adds sets the tab order on screen.
                TabContentList.Add(tabContent1);
                TabContentList.Add(tabContent2);
                TabContentList.Add(tabContent3);
                TabContentList.Add(tabContent4);
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion
    }

    public class StakeoutMeasureItemSetFragmentTab1 : BaseMeasureItemSetFragment
    {
        #region Common
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            // Index 0 belongs to the angle-distance tab; the other three tab classes repeat this
            // pattern with indices 1, 2 and 3.
            return new BaseMeasureItemSetView(0, false, BaseMeasureItemPrmIO.ModeType.Stakeout);
        }
        #endregion
    }

    public class StakeoutMeasureItemSetFragmentTab2 : BaseMeasureItemSetFragment
    {
        #region Common
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            return new BaseMeasureItemSetView(1, false, BaseMeasureItemPrmIO.ModeType.Stakeout);
        }
        #endregion
    }

    public class StakeoutMeasureItemSetFragmentTab3 : BaseMeasureItemSetFragment
    {
        #region Common
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            return new BaseMeasureItemSetView(2, false, BaseMeasureItemPrmIO.ModeType.Stakeout);
        }
        #endregion
    }

    public class StakeoutMeasureItemSetFragmentTab4 : BaseMeasureItemSetFragment
    {
        #region Common
        protected override BaseMeasureItemSetView OnSetInstanse()
        {
            return new BaseMeasureItemSetView(3, false, BaseMeasureItemPrmIO.ModeType.Stakeout);
        }
        #endregion
    }
}
