/*
 * GNSS measurement screen for road cross sections. It borrows the static helpers of
 * SurveyXSectionRoadMeasureView for point naming, the results page, recording and logging. Every
 * fix goes through Calc and then UpdateViewItems. A completed measurement also records
 * automatically when RecordType is Record. The FromXSectionResult left by the most recent Calc is
 * what a record stores. After recording, the point name is worked out again, so the next
 * suggestion skips the name just used.
 */
namespace ObveDex.Mobile.App
{
	using System;
	using System.Collections.Generic;
	using ObveDex.Mobile.Communications;
	using ObveDex.Mobile.Common;

	public class SurveyXSectionRoadMeasureGNSSView : BaseMeasureGNSSView
	{
		#region Enumeration
		/// <summary>
		/// Next and Pole take the values 0 and 1, and OffsetSetup and RestartPoint are aliases of
		/// them. There is no station-setup item here, unlike the total-station screen.
		/// </summary>
		public enum OptionMenuItem
		{
			Next,
			Pole,
			// Names the Android screens use.
			OffsetSetup = Next,
			RestartPoint = Pole,
		}
		#endregion

		public SurveyXSectionRoadMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, XSecRoadData xsecRoadData)
			: base(dataCenter, gnssControl)
		{
			this.ViewTitle = Properties.Resources.CommonTitle_Measure;
			this.Data = xsecRoadData;
			TitleMessage.TextMain = BaseMeasure.MeasureMessage(string.Empty);
			ButtonOK.TextMain = Properties.Resources.CommonCaption_Record;
			this.FromXSectionResult = new FromXSectionResult();
			this.XSection = xsecRoadData.GetXSection();
			// GetPointName compares candidates with names already recorded, so the first
			// suggestion skips names that are in use.
			this.PointName.Item = SurveyXSectionRoadMeasureView.GetPointName(xsecRoadData);
			TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);
		}

		#region property
		private XSecRoadData Data
		{
			get;
			set;
		}

		private FromXSectionResult FromXSectionResult
		{
			get;
			set;
		}

		private XSection XSection
		{
			get;
			set;
		}

		/// <summary>
		/// 測定設定
		/// </summary>
		private SurveyXSectionMeasureSettingPrmIO MeasureSettingPrm { get; set; }
		#endregion

		public override void OnPageCreated()
		{
			try
			{
				base.OnPageCreated();
				// MeasureSettingPrm is only created here, so this must run before either
				// completion handler reads RecordType. If it has not run, the handler's catch
				// reports the null reference.
				MeasureSettingPrm = new SurveyXSectionMeasureSettingPrmIO();
				MeasureSettingPrm.Read();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		internal override void OnInitViewItems()
		{
			try
			{
				base.OnInitViewItems();
				var dataTool = SurveyXSectionRoadMeasureView.GetViewItems(this);
				// The cross-section page is added after the base pages. UpdateViewItems finds it
				// again through the PageAdd0 page type set in GetViewItems.
				ListDspData.Add(dataTool);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
		{
			try
			{
				base.OnMeasureDataReceived(gnssRawData);
				// With flag false, a failed calculation during live updates shows the uncalculated
				// label but no warning box.
				this.CalcCreateView(gnssRawData, false);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		private void CalcCreateView(GNSSRawData gnssRawData, bool flag)
		{
			XSecRoadData data = this.Data;
			XSecRoadViewData prm = this.Calc(gnssRawData);
			// Data is passed by ref and stored back, so anything UpdateViewItems assigns to it is
			// kept.
			ListDspData = SurveyXSectionRoadMeasureView.UpdateViewItems(this, prm, flag, ref data);
			this.Data = data;
		}

		private XSecRoadViewData Calc(GNSSRawData gnssRawData)
		{
			// Without a DataCenter or raw data this returns null, which UpdateViewItems shows as
			// uncalculated. FromXSectionResult then keeps the value from the previous successful
			// Calc.
			if (this.DataCenter != null && gnssRawData != null)
			{
				XSecRoadViewData data = new XSecRoadViewData();
				// Here the target coordinate comes from DataCenter. The total-station screen gets
				// it from Station instead.
				Coordinate coord = this.DataCenter.GetTargetCoordinate(gnssRawData, false);
				data.Calc(this.DataCenter, this.XSection, coord);
				this.FromXSectionResult = data.CalcResult;
				return data;
			}
			return null;
		}

		protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
		{
			try
			{
				base.OnMeasureCompleted(gnssRawData);
				this.CalcCreateView(gnssRawData, true);
				// With record type Record, a completed measurement is saved straight away through
				// the same path as the OK button.
				if (MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
				{
					this.OnMeasureAndRecord(true);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		
		public override void OnManualMeasureCompleted(GNSSRawData gnssRawData)
		{
			try
			{
				base.OnManualMeasureCompleted(gnssRawData);
				this.CalcCreateView(gnssRawData, true);
				if (MeasureSettingPrm.RecordType == TargetSetData.TargetRecordType.Record)
				{
					this.OnMeasureAndRecord(true);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// Record button click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonOKClick(sender, e);

				//記録
				int coordID = 0;
				// This stores the last computed FromXSectionResult together with the current
				// GNSSRawData. If RecordXSection returns false because an argument is null,
				// nothing is logged and the screen is not reset.
				if (!SurveyXSectionRoadMeasureView.RecordXSection(this.DataCenter, this.XSection, this.FromXSectionResult, this.Station, this.GNSSRawData, PointName.Item, ref coordID))
				{
					return;
				}
				SurveyXSectionRoadMeasureView.RecordXSectionLog(this.DataCenter, this.XSection, coordID );

				MesBox.ShowRecordMessage();

				//clear
				this.GNSSRawData.Clear();

				// The name is computed after the point is stored, so the lookup in GetPointName
				// already sees the new point and moves past it.
				PointName.Item = SurveyXSectionRoadMeasureView.GetPointName(this.Data);
				TitleMessage.TextMain = BaseMeasure.MeasureMessage(PointName.Item);

				ClearMsrData(true);

				PreMeasureSetup();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		#region 測定方法
		public override List<SelectItemData> OptionMenuDatas
		{
			get
			{
				var datas = base.OptionMenuDatas;
				
				// Next and Pole are appended after whatever items the base class supplies.
				SelectItemData.AddMenuItem(Properties.Resources.RoadManagerXSection_Select, OptionMenuItem.Next, ref datas);
				SelectItemData.AddMenuItem(Properties.Resources.SurveyXSectionWidth_PoleManage, OptionMenuItem.Pole, ref datas);
				
				return datas;
			}
		}
		#endregion
	}
}
