/*
 * Provides heading correction with two tabs: an angle-based page and a coordinate-based page. Both
 * views are created from GlobalData.DataCenter and GlobalData.TSControl rather than from the
 * dataCenter argument. On the angle page, OK runs Rotate with both buttons and the back key
 * locked, and a finally block unlocks them. The angle page's left button zeroes HA and then writes
 * station -1 and an empty HA offset through JobReturnPrmIO. On the coordinate page, Rotate runs
 * only once a job is open and station setup is done; otherwise the user is offered the job manager
 * or station setup.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Threading.Tasks;

namespace MelteRex.Droid
{
	// 方位補正
	public class UtilityRotateTabFragment : BaseTabFragment
	{
		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			try
			{
				base.OnCreate(savedInstanceState);

				// 表示するメニュー
				TabContent menu1 = new TabContent(
					typeof(UtilityRotateAngleFragment),
					UtilityRotateAngleView.TabName
					);

				TabContent menu2 = new TabContent(
					typeof(UtilityRotateCoordinateFragment),
					UtilityRotateCoordinateView.TabName
					);


				// メニュー追加
				TabContentList.Add(menu1);
				TabContentList.Add(menu2);
			}
			catch (System.Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}
	}

	// 方位補正 COGO系
	public class UtilityRotateAngleFragment : BaseFragment
	{
	  #region ビュー生成メソッド
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			// The dataCenter parameter is not used; the shared GlobalData instances are passed
			// instead.
			return new UtilityRotateAngleView(GlobalData.DataCenter, GlobalData.TSControl);
		}
		#endregion

		#region ボタンイベント
		// フラグメント再表示
		public override void OnStart()
		{
			try
			{
				base.OnStart();

				// ボタン制御
				VisibleButtonOK = true;
				ButtonOKCaption = AppResources.CommonCaption_Start;
				VisibleButtonLeft = true;
				ButtonLeftCaption = AppResources.CommonCaption_0Set;
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}
		}

		// OKボタンクリック
		protected override async void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				if (Instance is UtilityRotateAngleView instance)
				{
					EnabledButtonOK = false;
					EnabledButtonLeft = false;
					// Back and both buttons are locked while the rotation runs. They are restored
					// below even when the rotation throws.
					BackKeyMode = BackKeyType.None;

					try
					{
						await instance.Rotate();
					}
					finally
					{
						BackKeyMode = BackKeyType.Back;
						EnabledButtonOK = true;
						EnabledButtonLeft = true;
					}
				}
			}
			catch (Exception e1)
			{
				MesBox.ShowUnexpected(e1);
			}
		}

		protected override async void OnButtonLeftClick(object sender, EventArgs e)
		{
			try
			{
				if (Instance is UtilityRotateAngleView instance)
				{
					// The JobReturnPrmIO writes happen only after SetHA0 completes. If SetHA0
					// throws, they are skipped.
					await instance.SetHA0();
					JobReturnPrmIO.WriteStation(-1, false);
					JobReturnPrmIO.WriteHAOffset(Angle.DataEmpty);
				}
			}
			catch (Exception e1)
			{
				MesBox.ShowUnexpected(e1);
			}
		}

		#endregion
}

// 方位補正 GNSS系
public class UtilityRotateCoordinateFragment : BaseReferencePositionFragment
{
  #region ビュー生成メソッド

  protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
  {
    return new UtilityRotateCoordinateView(GlobalData.DataCenter, GlobalData.TSControl);
  }

  #endregion

                #region ボタンイベント

  // フラグメント再表示
  public override void OnStart()
  {
    try
    {
      base.OnStart();

      // ボタン制御
      VisibleButtonOK = true;
      ButtonOKCaption = AppResources.CommonCaption_Start;
    }
    catch (Exception e)
    {
      MesBox.ShowUnexpected(e);
    }
  }

  // OKボタンクリック
  protected override async void OnButtonOKClick(object sender, EventArgs e)
  {
    try
    {
      if (Instance is UtilityRotateCoordinateView instance)
      {

                                        // The OK button is disabled only when the checks pass.
                                        // This page does not lock the back key.
                                        if (await JobRoadCheck()) {
                                            EnabledButtonOK = false;

                                            try {
                                                await instance.Rotate();
                                            }
                                            finally {
                                                EnabledButtonOK = true;
                                            }
                                        }
      }
    }
    catch (Exception e1)
    {
      MesBox.ShowUnexpected(e1);
    }
  }
  #endregion

                    #region JOBダンドリチェック

                    // JOBダンドリチェック
                    private async Task<bool> JobRoadCheck() {
                        // Checks run in order: an open job first, then station setup. True is
                        // returned only when both are satisfied.
                        JobRoadCheck check = new JobRoadCheck(GlobalData.DataCenter);
                        if (!check.IsOpenJob) {
                            if (await check.ShowQuestion_SelectJob()) {
                                
                                // Even after starting the job manager, the method returns false,
                                // so Rotate does not run on this click.
                                ActivityParents.StartActivityModule(typeof(JobManagerActivity));
                            }
                        }
                        else if (!check.IsStationSetupDone) {
                            if (await check.ShowQuestion_SelectStationSetup()) {

                                ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                            }
                        }
                        else {
                            //設定済み
                            return true;
                        }
                        return false;
                    }
                    #endregion
                }
}
