/*
 * Runs the total station measuring screen for a road point and holds the calculation logic shared
 * with the GNSS screen. For each observation, CalcAsBuilt turns the raw data into a target
 * coordinate and a road position and stores them in the logic object. UpdateViewItems then
 * refreshes the extra display page from that object. Live updates calculate silently, while a
 * completed measurement warns on failure. DoWork allows recording only when the latest calculation
 * produced a road position.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	//----------------------
	// 道路工区随时测量画面
	//----------------------

	/// <summary>
	/// 道路工区随时测量画面
	/// </summary>
	public class SurveyRoadRefMeasureTSView : BaseMeasureTSView
	{
		/// <summary>
		/// オプションメニューの種類を表す列挙型です。
		/// </summary>
		public enum OptionMenuItem
		{
			/// <summary>
			/// 橫断幅設定
			/// </summary>
			Span = 10,
			// Names the Android screens use.
			XsecitonSpanConfigutation = Span,
			/// <summary>
			/// The three span names share the value 10.
			/// </summary>
			XSECTION_SPAN = Span,
			/// <summary>
			/// Setting follows as 11.
			/// </summary>
			Setting,
		}

		/// <summary>
		/// データ
		/// </summary>
		public StakeoutRoadPointLogic Data { get; private set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataCenter">データセンター</param>
		/// <param name="tsControl">TS制御</param>
		/// <param name="targetSet">ターゲット設定</param>
		/// <param name="data">工区情報</param>
		public SurveyRoadRefMeasureTSView(DataCenter dataCenter, TSControl tsControl, TargetSetData targetSet, StakeoutRoadPointLogic data)
			: base(dataCenter, tsControl, targetSet)
		{
			this.ViewTitle = Resources.CommonTitle_Measure;
			this.Data = data;
		}

		/// <summary>
		/// 次元を返します。
		/// </summary>
		public override Dimention Dimention
		{
			get
			{
				// This screen always reports 3D.
				return Dimention.Dimention_3D;
			}
		}

		/// <summary>
		/// 工区情報を画面表示用情報に変換
		/// </summary>
		/// <param name="instance">画面情報</param>
		/// <param name="rawData">生データ</param>
		/// <param name="flag">演算時に警告を表示するか？</param>
		/// <param name="data">工区情報</param>
		/// <returns>設定情報リスト</returns>
		internal static List<MeasureDataTool> UpdateViewItems(BaseMeasureView instance,
			BaseRawData rawData, bool flag, ref StakeoutRoadPointLogic data)
		{
			// 演算
			bool bSuccess = CalcAsBuilt(rawData, ref data);

			// 補間値位置取得
			int idx = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
			// Looks up the extra page by its page type. If the page is missing, only the
			// calculation runs and the list is returned unchanged.
			MeasureDataTool item = Util.Find(instance.ListDspData, idx);
			if (item != null)
			{
                // StakeoutInfo is replaced only on success, so after a failed calculation this
                // reads the coordinate from the last success, or an all-empty coordinate if there
                // was none.
                Coordinate measureCoord = GetMeasureCoordinate(data.StakeoutInfo);
				// 画面表示用情報作成
				SurveyAsBuiltMeasureTSView.CalcCreateViewMain2(data.DataCenter, data.Dimention, data.RoadMeasure, measureCoord, bSuccess, ref item);
				// Writes the updated page back at the same index.
				instance.ListDspData[idx] = item;
			}

			// 失敗したか？
			if ((!bSuccess) && (flag))
			{
                // Warns only when the caller asked for warnings and the calculation failed.
                MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);
			}

			// 更新した値を返却
			return instance.ListDspData;
		}

        /// <summary>
        /// ステークアウトデータから実測座標を取得します
        /// </summary>
        /// <param name="stakeoutInfo">ステークアウトデータ</param>
        /// <returns>実測座標</returns>
        private static Coordinate GetMeasureCoordinate(StakeoutInfo stakeoutInfo)
        {
            if (stakeoutInfo != null && stakeoutInfo.MeasureCoordinate != null)
            {
                return stakeoutInfo.MeasureCoordinate.Coordinate;
            }
            else
            {
                // DataEmpty on all three axes stands for "no measured coordinate".
                return new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            }
        }

		/// <summary>
		/// As Builtの計算
		/// </summary>
		/// <param name="rawData">生データ</param>
		/// <param name="data">工区情報</param>
		/// <returns>演算成功?</returns>
		private static bool CalcAsBuilt(BaseRawData rawData, ref StakeoutRoadPointLogic data)
        {
			// With any null input the method returns false and leaves data unchanged.
			if ((data != null) && (data.DataCenter != null) &&
				(rawData != null))
			{
				DataCenter dataCenter = data.DataCenter;
				// 測定点の座標を算出
				Coordinate tgtCoord = dataCenter.GetTargetCoordinate(rawData, false);
				// RoadMeasure is assigned before the success check, so a failed calculation clears
				// the previous result to null, which DoWork checks.
				RoadPosition roadMeasuredPnt = RoadCalc.CalcAsBuilt(dataCenter, tgtCoord);
				data.RoadMeasure = roadMeasuredPnt;
				// 演算成功
				if (roadMeasuredPnt != null)
				{
					// Each success creates a new StakeoutInfo that holds the raw data, the target
					// coordinate and a point name.
					data.StakeoutInfo = new StakeoutInfo(new SurveyCoordinate(), CoordinateControl.StakeoutType.SurveyAsBuilt);
					data.StakeoutInfo.RawData = RawDataTool.GetNewInstance(rawData);
					data.StakeoutInfo.MeasureCoordinate = new SurveyCoordinate(tgtCoord);
					// The point name is built from the road point's name and its offset distance.
					data.StakeoutInfo.MeasureCoordinate.PointName = StakeoutRoadSelectPointView.GetStkeoutPointName(dataCenter, roadMeasuredPnt.Name, roadMeasuredPnt.OffsetDist);
					data.RoadMeasure = roadMeasuredPnt;
					return true;
				}
			}
			// 演算失敗
			return false;
        }

		/// <summary>
		/// 画面項目初期化処理
		/// </summary>
		internal override void OnInitViewItems()
		{
			try
			{
				base.OnInitViewItems();

				// Base items come first and the road page is appended after them.
				MeasureDataTool dspDataTS = SurveyAsBuiltMeasureTSView.GetViewItems2(this, this.Data.Dimention);
				this.ListDspData.Add(dspDataTS);
			}
			catch (System.Exception ex)
			{
                MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 測定データ受信時処理
		/// </summary>
		/// <param name="tsRawData">測定データ</param>
		protected override void OnMeasureDataReceived(TSRawData tsRawData)
		{
			try
			{
				base.OnMeasureDataReceived(tsRawData);
				// Live updates do not warn on failure.
				CalcCreateView(tsRawData, false);
			}
			catch (System.Exception ex)
			{
                MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 計算と画面データ作成
		/// </summary>
		/// <param name="tsRawData"></param>
		/// <param name="flag"></param>
		private void CalcCreateView(TSRawData tsRawData, bool flag)
		{
			StakeoutRoadPointLogic data = this.Data;
			// Data is copied to a local, updated by ref and assigned back, because its setter is
			// private and a property cannot be passed by ref.
			this.ListDspData = UpdateViewItems(this, tsRawData, flag, ref data);
			this.Data = data;
		}

		/// <summary>
		/// 測定完了時処理(Interface)
		/// </summary>
		/// <param name="tsRawData">測定データ</param>
		protected override void OnMeasureCompleted(TSRawData tsRawData)
		{
			try
			{
				base.OnMeasureCompleted(tsRawData);
				// The completed measurement is calculated with warnings turned on.
				CalcCreateView(tsRawData, true);
			}
			catch (System.Exception ex)
			{
                MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 角度表記変更時の処理
		/// </summary>
		public override void OnAngleChanged()
		{
		}

		/// <summary>
		/// F1キー押下後の結果確認処理
		/// </summary>
		/// <returns>Trueで記録</returns>
		public bool DoWork()
		{
			// A null RoadMeasure means the last calculation failed or has not run, so recording is
			// refused.
			if (this.Data.RoadMeasure == null)
			{
                MesBox.ShowWarning(Resources.CommonMessage_CalculationFailed);
				return false;
			}

			// TSデータ録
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
				// 橫断幅設定
				SelectItemData.AddMenuItem(Resources.CommonDetail_XSectionSpanSettings, OptionMenuItem.Span, ref menuItems);

				return menuItems;
			}
		}
	}
}
