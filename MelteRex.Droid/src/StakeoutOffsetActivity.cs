/*
 * Runs the stakeout offset workflow. An activity shows an offset-type menu, which replaces the
 * shared stakeout and offset logic in GlobalData. A line-offset menu then chooses how the
 * reference coordinate is obtained, and a reference-position screen moves on to the offset
 * parameter screen once its work succeeds. State passes between these fragments only through
 * GlobalData.StakeoutLogic and GlobalData.StakeoutOffsetLogic, so the offset-type menu must run
 * before the later screens read them.
 */
using Android.App;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
    /// <summary>
    /// 観測/オフセットActivityクラス
    /// </summary>
    [Activity]
    public class StakeoutOffsetActivity : BaseActivity
    {
        #region その他

        public override string ApplicationTitle
        {
            get { return AppResources.MainMenu_Stakeout_Offset; }
        }
        #endregion


        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);

                // The offset-type menu is the first screen of this activity.
                StartFragment(bundle, typeof(StakeoutOffsetSubMenuFragment));
            }
            catch(Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
    }

    public class StakeoutOffsetSubMenuFragment : BaseFragment
    {
        #region 公開メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutOffsetSubMenuView();
        }

        #endregion

        #region Private Method
        /// <summary>
        /// リストビュー上でタップされたイベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                StakeoutOffsetSubMenuView.MenuItem menuItem;
                if (viewDetail.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                    
                        case StakeoutOffsetSubMenuView.MenuItem.LineOffset:
                            // Each choice replaces GlobalData.StakeoutLogic with a fresh object,
                            // so stakeout state from an earlier run is not carried into the offset
                            // workflow.
                            GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
                            // The line item installs StakeoutLineOffsetLogic, which the
                            // line-offset menu and reference-position screen later read through
                            // GlobalData.StakeoutOffsetLogic.
                            GlobalData.StakeoutOffsetLogic = new StakeoutLineOffsetLogic(GlobalData.DataCenter);
                            StartFragmentEx(typeof(StakeoutLineOffsetSubMenuFragment));
                            break;

                        case StakeoutOffsetSubMenuView.MenuItem.CurveOffset:
                            GlobalData.StakeoutLogic = new StakeoutLogic(GlobalData.DataCenter);
                            // The curve item installs the curve variant of the offset logic
                            // instead and opens the curve offset menu.
                            GlobalData.StakeoutOffsetLogic = new StakeoutCurveOffsetLogic(GlobalData.DataCenter);
                            StartFragmentEx(typeof(StakeoutCurveOffsetSubMenuFragment));
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    public class StakeoutLineOffsetSubMenuFragment : BaseFragment
    {
        #region 公開メソッド
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new StakeoutLineOffsetSubMenuView();
        }

        #endregion

        #region Private Method
        /// <summary>
        /// リストビュー上でタップされたイベントメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnListView_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail viewDetail = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;

                // GetMenuItem assigns menuItem through its out parameter, so this starting value
                // is not what the switch reads.
                StakeoutLineOffsetSubMenuView.MenuItem menuItem = StakeoutLineOffsetSubMenuView.MenuItem.BaseLine;
                if (viewDetail.GetMenuItem(out menuItem))
                {
                    switch (menuItem)
                    {
                        case StakeoutLineOffsetSubMenuView.MenuItem.BaseLine:
                            // Only the base-line item selects the Survey way of getting the
                            // reference coordinate; the base-coordinate item below selects reading
                            // from the database. The line-offset enum is used here, which matches
                            // the StakeoutLineOffsetLogic installed by the previous menu.
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = StakeoutLineOffsetLogic.DefSelectWayCoord.Survey;
                            StartFragmentEx(typeof(StakeoutLineOffsetReferencePositionFragment));

                            break;

                        case StakeoutLineOffsetSubMenuView.MenuItem.BaseCoord:
                            GlobalData.StakeoutOffsetLogic.SelectWayCoord = StakeoutLineOffsetLogic.DefSelectWayCoord.SelectFromDB;

                            // Both items open the same reference-position screen, which differs
                            // only by the SelectWayCoord value set just before.
                            StartFragmentEx(typeof(StakeoutLineOffsetReferencePositionFragment));

                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
    }

    public class StakeoutLineOffsetReferencePositionFragment : BaseReferencePositionFragment
    {
        #region Common
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is bound to whichever offset logic the offset-type menu placed in
            // GlobalData, so it works on the same object the later parameter screen uses.
            return new StakeoutLineOffsetReferencePositionView(GlobalData.StakeoutOffsetLogic);
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();
                // The OK button is made visible after the base start logic has run.
                VisibleButtonOK = true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }
        #endregion

        #region GUI Event

        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                StakeoutLineOffsetReferencePositionView view = Instance as StakeoutLineOffsetReferencePositionView;
                // The parameter screen opens only when the view exists and its DoWork returns
                // true; otherwise the user stays on this screen.
                if (view != null && view.DoWork())
                {
                    StartFragment(typeof(StakeoutOffsetPrmFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// オプションメニュー上でアイテムが選択された際のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントの発生源。</param>
        /// <param name="e">イベントデータを格納しているクラス。</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                var view = Instance as StakeoutLineOffsetReferencePositionView;
                base.OnOptionsItemSelected(sender, e);

                StakeoutLineOffsetReferencePositionView.OptionMenuItem optionMenuItem =
                    StakeoutLineOffsetReferencePositionView.OptionMenuItem.StationSetup;
                // Only the station setup item is handled. It opens StationSetupActivity as a
                // separate module, and any other item does nothing more here once the base handler
                // has run.
                if (sender.GetMenuItem(out optionMenuItem))
                {
                    switch (optionMenuItem)
                    {
                        case StakeoutLineOffsetReferencePositionView.OptionMenuItem.StationSetup:
                            ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                            break;
                    }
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
