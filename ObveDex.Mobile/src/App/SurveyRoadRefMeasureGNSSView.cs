/*
 * Runs the GNSS measuring screen for a road point. Each received or completed GNSS observation is
 * passed to the static UpdateViewItems on the total station view. That call recomputes the road
 * position, refreshes the extra display page and updates the shared logic object. DoWork lets the
 * user continue only when the last calculation produced a road position. The option menu adds a
 * cross-section span entry to the base menu.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	/// <summary>
	/// 道路工区観測の随意測定
	/// </summary>
	public class SurveyRoadRefMeasureGNSSView : BaseMeasureGNSSView
	{
		//---------------------------------
		/// <summary>オプションの種類</summary>
		//---------------------------------
		public enum OptionMenuItem
		{
			/// <summary>
			/// The three span names share the value 10.
			/// </summary>
			Span = 10,
			// Names the Android screens use.
			XsecitonSpanConfigutation = Span,
			XSECTION_SPAN = Span,
			/// <summary>
			/// Setting follows as 11.
			/// </summary>
			Setting,
		}

		/// <summary>Data</summary>
		public StakeoutRoadPointLogic Data { get; private set; }

		//---------------------------------
		// constructor
		//---------------------------------
		public SurveyRoadRefMeasureGNSSView(DataCenter dataCenter, GNSSControl gnssControl, StakeoutRoadPointLogic data)
			: base(dataCenter, gnssControl)
		{
			this.ViewTitle = Resources.CommonTitle_Measure;
			this.Data = data;
		}

		/// <summary>
		/// 画面項目初期化処理
		/// </summary>
		internal override void OnInitViewItems()
		{
			try
			{
				// Base items are created first and the road page is appended after them, so it
				// sits behind the base pages.
				base.OnInitViewItems();

				// set measure data
				MeasureDataTool dspDataGNSS = SurveyAsBuiltMeasureTSView.GetViewItems2(this, this.Data.Dimention);
				this.ListDspData.Add(dspDataGNSS);
			}
			catch (System.Exception ex)
			{
                MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 測定データ受信時処理
		/// </summary>
		/// <param name="gnssRawData">測定データ</param>
		public override void OnMeasureDataReceived(GNSSRawData gnssRawData)
		{
			try
			{
                base.OnMeasureDataReceived(gnssRawData);
				// Passing false means a failed calculation during live updates shows no warning.
				CalcCreateView(gnssRawData, false);
			}
			catch (System.Exception ex)
			{
                MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 計算と画面データ作成
		/// </summary>
		/// <param name="gnssRawData"></param>
		/// <param name="flag"></param>
		private void CalcCreateView(GNSSRawData gnssRawData, bool flag)
		{
			StakeoutRoadPointLogic data = this.Data;
			// A property cannot be passed by ref, so Data is copied to a local, updated by the
			// call and then assigned back.
			this.ListDspData = SurveyRoadRefMeasureTSView.UpdateViewItems(this, gnssRawData, flag, ref data);
			this.Data = data;
		}

		/// <summary>
		/// 測定完了時処理(Interface)
		/// </summary>
		/// <param name="gnssRawData">測定データ</param>
		protected override void OnMeasureCompleted(GNSSRawData gnssRawData)
		{
			try
			{
				base.OnMeasureCompleted(gnssRawData);
				// Passing true warns if the calculation on the completed measurement fails.
				CalcCreateView(gnssRawData, true);
			}
			catch (System.Exception ex)
			{
                MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		///  F1キー押下後の結果確認処理
		/// </summary>
        /// <returns>Trueで記録</returns>
		public bool DoWork()
		{
			// RoadMeasure is replaced by every calculation and is null after a failed one, which
			// blocks recording.
			if (this.Data.RoadMeasure == null)
			{
                MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);
				return false;
			}

			// 記録へ
			return true;
		}

		/// <summary>
		/// オプションメニュー情報生成
		/// </summary>
		public override List<SelectItemData> OptionMenuDatas
		{
			get
			{
				// Takes the base menu and appends the cross-section span entry.
				List<SelectItemData> menuItems = base.OptionMenuDatas;
				//  橫断幅設定
				SelectItemData.AddMenuItem(Resources.CommonDetail_XSectionSpanSettings, OptionMenuItem.Span, ref menuItems);

				return menuItems;
			}
		}
	}
}
