/*
 * Stakeout measuring screen for a total station that runs a turn-arrow step when the page resumes
 * and holds back tilt warnings while that step runs. On resume, STRINET instruments get a stakeout
 * command directly. Any other protocol subscribes OnTrunToFinsh, clears isTrunFinsh and starts
 * StakeoutTrunTo on a worker task. Until the finish event arrives, OnTiltOverRange only records
 * the warning in isTiltOverEvent. OnTrunToFinsh then, on the UI thread, either shows the deferred
 * warning or re-enables the measure button, and sets isTrunFinsh again. OnPause sends a stop
 * command and removes the subscription when the protocol is SMARTLINK.
 */
using Android.Support.V4.View;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace MelteRex.Droid {
	// 放樣　測景
	public abstract class BaseStakeoutMeasureTSFragment : BaseMeasureTSFragment {
		protected BaseStakeoutMeasureTSFragment() : base() {
		}

		/// <summary>
		/// SmartLink 到着フラグ
		/// </summary>
		private bool isTrunFinsh { get; set; } = true;
		/// <summary>
		/// MsrページでTilt over RangeのEventが出たフラグ
		/// </summary>
		private bool isTiltOverEvent { get; set; }

//------------------------------------------------------------------------------
//	override メソッド
//------------------------------------------------------------------------------
		public override void OnStart() {
			try {
				base.OnStart();
				//測量器種別で設定変更
				if(Instance is BaseStakeoutMeasureTSView &&
					null != GlobalData.TSControl &&
					GlobalData.TSControl.InstInformation.Protocol == TSControl.TSProtocolType.SMARTLINK) {
					// For SMARTLINK the measure button starts disabled; OnTrunToFinsh turns it
					// back on once the turn-arrow step ends with no tilt warning pending.
					EnabledButtonMsr = false;
				}
			}
			catch(Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}
		public override void OnResume() {
			try {
				base.OnResume();

				BaseStakeoutMeasureTSView view = Instance as BaseStakeoutMeasureTSView;
				if(null != view) {
					view.SetNaviDirection();
					//追尾のページ変更
					if(TrackingType.Always == view.TrackingMode) {
						// With always-on tracking the pager jumps to the tracking page without
						// animation; -1 means the view has no such page and the pager is left
						// alone.
						int indexMsrPage = view.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.TSTracking);
						if(-1 != indexMsrPage) {
							ViewPager.SetCurrentItem(indexMsrPage, false);
						}
					}

					if(null != GlobalData.TSControl) {
						//ターン矢印制御（strinet）
						if(TSControl.TSProtocolType.STRINET == GlobalData.TSControl.InstInformation.Protocol) {
							view.SendStakeoutCommand();
						}
						else {
							//ターン矢印制御（Smartlink）
							view.OnTrunToFinsh += OnTrunToFinsh;
							// Cleared before the task starts, so a tilt event raised during
							// StakeoutTrunTo is stored in isTiltOverEvent instead of being shown.
							isTrunFinsh = false;
							// StakeoutTrunTo runs off the UI thread; its completion is reported
							// only through the OnTrunToFinsh event subscribed above.
							Task.Run(() => { view.StakeoutTrunTo(); });
						}
					}
				}
			}
			catch(Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}
		public override void OnPause() {
			try {
				base.OnPause();
				BaseStakeoutMeasureTSView view = Instance as BaseStakeoutMeasureTSView;
				if(null != view) {
					view.SendStopCommand();
					//測量器種別で終了設定解除
					if(null != GlobalData.TSControl &&
						GlobalData.TSControl.InstInformation.Protocol == TSControl.TSProtocolType.SMARTLINK) {
						// Removed only for SMARTLINK, while OnResume subscribes for every protocol
						// other than STRINET.
						view.OnTrunToFinsh -= OnTrunToFinsh;
					}
				}
			}
			catch(Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}

		protected override void OnButtonMsrClick(object sender, EventArgs e) {
			try {
				base.OnButtonMsrClick(sender, e);
				if(!(Instance is BaseStakeoutMeasureTSView view)) {
					return;
				}

				//測定が開始されていない場合は抜ける
				if(null != GlobalData.TSControl &&
				   TSControl.MeasuringType.Idle == GlobalData.TSControl.MeasureDistStatus.Measuring) {
					return;
				}

				//Mesepoint/Tracking ページ
				int indexMsrPage = view.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.TSTracking);
				if(-1 != indexMsrPage) {
					if(null != Activity) {
						// The page change is posted to the UI thread, and it is skipped when no
						// Activity is attached.
						Activity.RunOnUiThread(() => {
							ViewPager.SetCurrentItem(indexMsrPage, false);
						});
					}
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		protected override void OnOptionsItemSelected(object sender, EventArgs e) {
			try {
				base.OnOptionsItemSelected(sender, e);

				BaseMeasureTSView.OptionMenuItem item = BaseMeasureTSView.OptionMenuItem.NONE;
				if(!SelectItemData.GetMenuItem(sender, ref item)) {
					return;
				}

				switch(item) {
				case BaseMeasureTSView.OptionMenuItem.AppSett_Stakeout:
					StartFragment(typeof(AppSettStakeoutFragment));
					break;
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		protected override void OnTiltOverRange(object sender, EventArgs e) {
			//ターン矢印測定中はイベントメッセージが出ないようにする
			if(isTrunFinsh) {
				base.OnTiltOverRange(sender, e);
			}
			else {
				isTiltOverEvent = true;
			}
		}
		protected override void OnStartMeasureSetItem() {
			StartFragment(typeof(StakeoutMeasureItemSetTabFragment));
		}

		/// <summary>
		/// ターン矢印制御（smartlink）有効
		/// </summary>
		private void OnTrunToFinsh(object sender, EventArgs e) {
			try {
				if(null != Activity) {
					Activity.RunOnUiThread(() => {
						// A deferred warning is shown through the base handler and leaves the
						// measure button as it is; otherwise the button is enabled.
						if(isTiltOverEvent) {//ターン矢印終了時にイベント表示する場合
							isTiltOverEvent = false;
							base.OnTiltOverRange(null, new EventArgs());
						}
						else {
							EnabledButtonMsr = true;
						}

						// フラグ更新
						isTrunFinsh = true;
					});
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
