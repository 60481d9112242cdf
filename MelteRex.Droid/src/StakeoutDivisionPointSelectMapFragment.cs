/*
 * Shows the equal-division points on a CAD map for selection. Clicking an entity that the view
 * accepts as a selection takes the same path as the confirm button: it stores the selected
 * StakeoutInfo in GlobalData.StakeoutLogic and opens measurement. The map's viewport is written to
 * GlobalData.ZoomRangeLocal on pause and applied again on resume. StakeoutDivisionActivity clears
 * that range when it is destroyed.
 */
using System;
using System.Collections.Generic;

using Android.Widget;
using Android.Views;

using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	/// <summary> 等分割点地図フラグメント</summary>
	public class StakeoutDivisionPointSelectMapFragment : BaseSelectMapFragment
	{
		/// <summary>指定したデータで目標情報を初期化する</summary>
		/// <param name="dataCenter">データセンター</param>
		/// <returns>作成したクラスのインスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
		{
            // isError stays false for GNSS. For other instruments it takes the current station's
            // SetupDone value before being handed to the view.
            bool isError = false;

            // システム設定：測定装置
            if (ConnectInstrumnetStylePrmIO.IsGNSS == false)
            {
                // TS、シミュレーターの場合は設置済みかどうか
                // GNSSの場合は何もしない
                isError = dataCenter.CurrentStation.SetupDone;
            }

			return new StakeoutDivisionPointSelectMapView(GlobalData.DataCenter, GlobalData.StakeoutDivisionLogic, isError);
		}

		/// <summary>CADコントロールのエンティティクリック時</summary>
		/// <param name="entList">クリックしたエンティティリスト</param>
		/// <param name="me">イベント引数</param>
		protected override void OnCadControlEntityClicked(List<CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me)
		{
			try
			{
				base.OnCadControlEntityClicked(entList, me);

				if (this.Instance is StakeoutDivisionPointSelectMapView view)
				{
					// The confirm path is taken only when the view reports a selection and
					// IsTimered is false.
					if (view.SetEntitySelected(entList, me) && IsTimered == false)
					{
						OnButtonOKClick(this, EventArgs.Empty);
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>確定ボタンクリック時</summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベントの引数</param>
		protected override async void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				StakeoutDivisionPointSelectMapView view = this.Instance as StakeoutDivisionPointSelectMapView;

				StakeoutInfo stakeoutInfo = null;
				if (view != null)
				{
					stakeoutInfo = view.StakeoutInfo;
				}

				// The click ends with no change if the view is null, if StakeoutInfo is null, or
				// if the target fails CheckSelectCoord for the current station.
				if (stakeoutInfo != null && StakeoutTools.CheckSelectCoord(stakeoutInfo.TargetCoordinate, GlobalData.DataCenter.CurrentStation))
				{
					// 目標情報を保持
					GlobalData.StakeoutLogic.StakeoutInfo = stakeoutInfo;

                    GlobalData.StakeoutLogic.BackPageType = typeof(StakeoutDivisionPointSelectTabFragment);

                    // Survey gives isNormal true, and any other way, such as SelectFromDB, gives
                    // false.
                    bool isNormal = GlobalData.StakeoutDivisionLogic.SelectWayCoord == BaseReferncePositionData.DefSelectWayCoord.Survey;

                    await StartFragmentMeaasureEx(typeof(StakeoutMeasureFragment), typeof(StakeoutMeasureGNSSFragment), isNormal, false);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary> ズーム範囲を保持するかどうか</summary>
		protected override bool SaveZoomRange
		{
			// This returns false. Instead, this fragment keeps the viewport itself through
			// GlobalData.ZoomRangeLocal in OnPause and OnResume.
			get { return false; }
		}

		/// <summary>再開時に呼び出される</summary>
		public override void OnResume()
		{
			try
			{
				base.OnResume();
				
				if (this.Instance is StakeoutDivisionPointSelectMapView view)
				{
					CadControl cadControl = GetCadControl(this.CadControlImageView, view.CadControlType);
				
					// ズーム範囲を設定
					if (cadControl != null && GlobalData.ZoomRangeLocal != null)
					{
						cadControl.ZoomWindow(GlobalData.ZoomRangeLocal);
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>一時停止時に呼び出される</summary>
		public override void OnPause()
		{
			try
			{
				base.OnPause();

				if (this.Instance is StakeoutDivisionPointSelectMapView view)
				{
					CadControl cadControl = GetCadControl(this.CadControlImageView, view.CadControlType);

					// ズーム範囲を退避
					if (cadControl != null)
					{
						// This overwrites any earlier saved range with the viewport current at
						// pause.
						GlobalData.ZoomRangeLocal = cadControl.GetCurrentViewport();
					}
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
