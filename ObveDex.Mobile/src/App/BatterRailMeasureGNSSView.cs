/*
 * Drives the batter-rail measurement screen when positions come from GNSS rather than a total
 * station, and does no calculation of its own: each step hands its state to the static helpers on
 * BatterRailMeasureView. The constructor empties the supplied BatterRailData and keeps it, with
 * XSection and BatterRailSelectData, for the screen's lifetime. OnInitViewItems must run before
 * any measurement arrives, so that the result page exists in ListDspData. Every received fix and
 * the completed measurement both go through CalcCreateView, which recomputes the page and writes
 * back any data object the helper replaced. Only completion asks for a warning when the
 * calculation fails.
 */
using System;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	public class BatterRailMeasureGNSSView : BaseMeasureGNSSView
	{
		//------------------------------------------------------------------------------------------------
		///<summary>
		///のり尻値取得(法肩値取得)画面
		///</summary>
		///<param name="dataCenter">データセンター</param>
		///<param name="gnssControl">GNSSコントロール</param>
		///<param name="xSection">横断管理</param>
		///<param name="batterRailData">のり尻値取得データ</param>
        ///<param name="batterRailSelectData">のり尻値 検出データ</param>
		//------------------------------------------------------------------------------------------------
		public BatterRailMeasureGNSSView(
			DataCenter dataCenter,
			GNSSControl gnssControl,
			XSection xSection,
			BatterRailData batterRailData,
			BatterRailSelectData batterRailSelectData
		): base(dataCenter, gnssControl)
		{
			// Without both a cross-section and a data object, the properties stay null and the
			// title message stays unset; only ViewTitle is still set.
			if (xSection != null && batterRailData != null)
			{
				this.BatterRailData = batterRailData;
				// The caller's object is emptied so that results from an earlier session don't
				// show before the first fix arrives.
				this.BatterRailData.Clear();
				this.XSection = xSection;
                this.BatterRailSelectData = batterRailSelectData;

                // Picks the coordinate used as the debug target and in the title: the selected
                // line's base point when it resolves, otherwise the cross-section center.
                SurveyCoordinate surveyCoordinate = BatterRailMeasureView.GetDebugCoordinate(batterRailSelectData, xSection);

                TargetCoodForDebug = surveyCoordinate.Coordinate;
                TitleMessage.TextMain = MeasureMessage(surveyCoordinate.PointName);
			}

			ViewTitle = Properties.Resources.MainMenu_Stakeout_BatterRail;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///のり尻値取得ビューデータ
		///</summary>
		//------------------------------------------------------------------------------------------------
		private BatterRailData BatterRailData { get; set; }
        private BatterRailSelectData BatterRailSelectData { get; set; }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///横断管理
		///</summary>
		//------------------------------------------------------------------------------------------------
		private XSection XSection { get; set; }

		//------------------------------------------------------------------------------------------------
		//前計算（データベースを介して3D座標を算出）
		//------------------------------------------------------------------------------------------------
		public void SetMeasuredCoordinate()
		{
			BatterRailData batterRailData = BatterRailData;

			// The result is stored only when the helper accepts the data; it returns false for a
			// null DataCenter, data object or GNSSRawDataMeasured.
			if (BatterRailMeasureView.SetMeasuredCoordinate(
				DataCenter, 
				GNSSRawDataMeasured,
				ref batterRailData))
			{
				BatterRailData = batterRailData;
			}
		}

		//------------------------------------------------------------------------------------------------
		internal override void OnInitViewItems()
		{
			try
			{
				base.OnInitViewItems();
				// Appends the four-row result page, which UpdateViewItems later looks up by its
				// PageAdd0 page type.
				MeasureDataTool listItem = BatterRailMeasureView.GetViewItems(this);
				ListDspData.Add(listItem);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		//------------------------------------------------------------------------------------------------
		public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
		{
			try
			{
				base.OnMeasureDataReceived(gnssRawData);

				if (gnssRawData != null)
				{
					// Passing false keeps live updates quiet: a failed calculation only shows the
					// uncalculated label.
					CalcCreateView(gnssRawData, false);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		//------------------------------------------------------------------------------------------------
		private void CalcCreateView(GNSSRawData gnssRawData, bool flag)
		{
			// Works on locals because properties can't be passed by ref; the helper may replace
			// either object, so both are copied back afterwards.
			BatterRailData batterRailData = BatterRailData;
            BatterRailSelectData batterRailSelectData = BatterRailSelectData;
            ListDspData = BatterRailMeasureView.UpdateViewItems(DataCenter, this, gnssRawData, flag, XSection, ref batterRailData, ref batterRailSelectData);
			BatterRailData = batterRailData;
            BatterRailSelectData = batterRailSelectData;

        }

		//------------------------------------------------------------------------------------------------
		protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
		{
			try
			{
				base.OnMeasureCompleted(gnssRawData);

				if (gnssRawData != null)
				{
					// Passing true makes a failed calculation on the final fix raise the
					// calculation-failed warning.
					CalcCreateView(gnssRawData, true);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
