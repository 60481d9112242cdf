/*
 * Adds stakeout navigation to the GNSS measure screen. On resume, the fragment restores the
 * navigation direction, shows the navigation page and subscribes to the view model's
 * StakeoutDiffEvent, which writes the dx, dy and dz differences into the labels. On pause, it
 * saves the direction and normally unsubscribes. When the file-based debug source is in use,
 * _isRelease keeps the handler attached from the first resume until OnDestroy. A position update
 * switches the pager to the posture page once: the point must be less than 5 away horizontally,
 * with a Float or Fixed solution.
 */
using Android.Graphics;
using Android.OS;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using System;
using static ObveDex.Mobile.App.BaseStakeoutMeasureGNSSView;
using static ObveDex.Mobile.App.MeasureDataTool;
using static ObveDex.Mobile.App.BaseMeasureGNSSView;
using OptionMenuItem = ObveDex.Mobile.App.BaseStakeoutMeasureGNSSView.OptionMenuItem;

namespace MelteRex.Droid
{
	public abstract class BaseStakeoutMeasureGNSSFragment : BaseMeasureGNSSFragment
    {
        /// <summary>
        /// Starts true, so the handler is attached on every resume and detached on every pause.
        /// After the first resume with DebugWay.FILE it is false: later resumes add no handler,
        /// pauses remove none, and OnDestroy detaches the one from the first resume.
        /// </summary>
        bool _isRelease = true;

		//-------------------------------------------------------
		public override void OnResume()
        {
            try
            {
                base.OnResume();

                BaseStakeoutMeasureGNSSView instance = Instance as BaseStakeoutMeasureGNSSView;
                if (instance != null)
                {
					// The navigation direction is restored here and saved again in OnPause by
					// WriteNaviDirection.
					instance.SetNaviDirection();
					// -1 means the page list has no navigation page; the pager then stays where it
					// is.
					int pageIndex = instance.GetPageIndexFromPageType(MeasurePageIndexType.MT_NaviView);
                    if (pageIndex != -1)
                    {
                        // Passing false for ViewPager's smoothScroll argument jumps to the page
                        // with no animation.
                        ViewPager.SetCurrentItem(pageIndex, false);
                    }

					// Example: in non-FILE mode, two resume/pause cycles add and remove the
					// handler twice, so at most one subscription exists at any time.
					if (_isRelease)
					{
						instance.StakeoutDiffEvent += OnStakeoutDiffEvent;
					}
					if (instance.DebugPrmIO.CommWay == DebugWay.FILE)
						_isRelease = false;
				}
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //---------------------------------------------------------
        public override void OnPause()
        {
            try
            {
                base.OnPause();

                BaseStakeoutMeasureGNSSView instance = Instance as BaseStakeoutMeasureGNSSView;
                if (instance != null)
                {
					instance.WriteNaviDirection();
					// In FILE mode this is skipped, and the handler stays attached while the
					// fragment is paused.
					if (_isRelease)
					{
						instance.StakeoutDiffEvent -= OnStakeoutDiffEvent;
					}
				}
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //---------------------------------------------------------
        public override void OnDestroy()
        {
            try
            {
                base.OnDestroy();

                BaseStakeoutMeasureGNSSView instance = Instance as BaseStakeoutMeasureGNSSView;
                if (instance != null)
                {
					// Only in FILE mode is the handler still attached at this point; in other
					// modes OnPause has already removed it.
					if (instance.DebugPrmIO.CommWay == DebugWay.FILE)
					{
						instance.StakeoutDiffEvent -= OnStakeoutDiffEvent;
					}
                    // The view model is destroyed after the fragment's base teardown has run.
                    instance.OnDestroy();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
		//-------------------------------------------------------
		protected override void OnPositionChanged(GNSSRawData gnssRawData)
        {
            try
            {
				base.OnPositionChanged(gnssRawData);

                BaseStakeoutMeasureGNSSView instance = Instance as BaseStakeoutMeasureGNSSView;            
				if (instance != null && gnssRawData != null )
                {
                    //条件：水平距離の差が5m以内かつ有効な測位の時
                    if (instance.HorizontalDistance < 5)
                    {
                        // Example: a HorizontalDistance of 4.2 with a Fixed solution switches the
                        // page; 4.2 with any other solution type, or exactly 5, does not.
                        if (gnssRawData.SolutionType == Brimeto.Ssi.Interfaces.Gnss.Positioning.SolutionType.Float ||
                            gnssRawData.SolutionType == Brimeto.Ssi.Interfaces.Gnss.Positioning.SolutionType.Fixed)
                        {
                            int pageIndex = instance.GetPageIndexFromPageType(MeasurePageIndexType.MT_PostureView);
                            // PageChanged makes this a one-time switch. This fragment never resets
                            // it, so a user who leaves the posture page is not pulled back on
                            // later updates.
                            if (pageIndex != -1 && ViewPager.CurrentItem != pageIndex && !instance.PageChanged)
                            {
                                ViewPager.SetCurrentItem(pageIndex, false);
                                ChangeVisible();
                                instance.PageChanged = true;
                            }
                        }
                    }                  
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //-------------------------------------------------------
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // Setting is only the starting value for the ref argument. The fragment opens only
                // when GetMenuItem reports success and returns Setting.
                BaseStakeoutMeasureGNSSView.OptionMenuItem id = BaseStakeoutMeasureGNSSView.OptionMenuItem.Setting;
                if (SelectItemData.GetMenuItem(sender, ref id))
                {
                    if (id == OptionMenuItem.Setting)
                    {
                        StartFragment(typeof(AppSettStakeoutFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
		}
        //-------------------------------------------------------
        protected override void OnStartMeasureSetItem()
        {
        }
        //-------------------------------------------------------
        private void OnStakeoutDiffEvent(object sender, StakeoutDiffEventArgs e)
        {
            // Events without arguments are ignored, so no label is changed.
            if (e == null)
                return;

            try
            {
                BaseStakeoutMeasureGNSSView instance = Instance as BaseStakeoutMeasureGNSSView;
                if (instance != null)
                {
                    // The labels are DeepSkyBlue while the measure status is FIXED and black
                    // otherwise. The texts come already formatted in the event arguments.
                    Color defaultColor = instance.GNSSMeasureStatus == GNSSMsrStatus.FIXED ? Color.DeepSkyBlue : Color.Black;
                    // Each label is checked on its own, so a null view does not stop the others
                    // from updating.
                    if (TextViewDx != null)
                    {
                        TextViewDx.SetTextColor(defaultColor);
                        TextViewDx.Text = e.Diffx;
                    }
                    if (TextViewDy != null)
                    {
                        TextViewDy.SetTextColor(defaultColor);
                        TextViewDy.Text = e.Diffy;
                    }
                    if (TextViewDz != null)
                    {
                        TextViewDz.SetTextColor(defaultColor);
                        TextViewDz.Text = e.Diffz;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //-------------------------------------------------------
    }
}
