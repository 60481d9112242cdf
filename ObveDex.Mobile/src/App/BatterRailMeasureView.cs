/*
 * Drives the batter-rail measurement screen for a total station and also holds the static logic
 * that the GNSS screen reuses. A measurement flows through UpdateViewItems, which does four things
 * in order. It first blanks the result page. SetMeasuredCoordinate then stores the raw data and
 * the target coordinate derived from it. BatterRailCalc derives the cross-section offset, the
 * horizontal and height differences and the slope length. Finally, CalcCreateViewMain writes these
 * as text, plus a direction note, into rows 0 to 3. The page built by GetViewItems must already be
 * in ListDspData, or nothing is calculated. GetDebugCoordinate and FindCenter choose the debug
 * target and the title point.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
	public class BatterRailMeasureView : BaseMeasureTSView
	{
		//------------------------------------------------------------------------------------------------
		///<summary>
		///のり尻値取得(法肩値取得)画面
		///</summary>
		///<param name="dataCenter">データセンター</param>
		///<param name="tsControl">トータルステーションコントロール</param>
		///<param name="targetSet">ターゲット/プリズム</param>
		///<param name="xSection">ターゲット横断</param>
		///<param name="batterRailData">のり尻値取得データ</param>
        ///<param name="batterRailSelectData">のり尻値取得 対象リスト選択データ</param>
		//------------------------------------------------------------------------------------------------
		public BatterRailMeasureView(
			DataCenter dataCenter,
			TSControl tsControl,
			TargetSetData targetSet,
			XSection xSection,
			BatterRailData batterRailData,
			BatterRailSelectData batterRailSelectData
		):base(dataCenter, tsControl, targetSet)
		{
			// Both a cross-section and a data object are needed; otherwise the properties stay
			// null and only ViewTitle is set.
			if (xSection != null && batterRailData != null)
			{
				this.BatterRailData = batterRailData;
				// Empties the caller's object so that earlier results don't show up in this
				// session.
				this.BatterRailData.Clear();
				this.XSection = xSection;
				this.BatterRailSelectData = batterRailSelectData;

				// Uses the same selection rule as the GNSS screen: the selected line's base point
				// when available, otherwise the section center.
				SurveyCoordinate surveyCoordinate = GetDebugCoordinate(batterRailSelectData, xSection);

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
		///<summary>
		///自動観測取得3D/2D参照用
		///</summary>
		//------------------------------------------------------------------------------------------------
		public override Dimention Dimention { get { return Dimention.Dimention_3D; } }

		//------------------------------------------------------------------------------------------------
		///<summary>
		///デバッグ時のターゲット座標取得
		///</summary>
		///<param name="batterRailSelectData">のり面・光波観測値取得 リスト選択データ</param>
		///<param name="xSection">横断管理</param>
		///<returns>ターゲット座標</returns>
		//------------------------------------------------------------------------------------------------
		internal static SurveyCoordinate GetDebugCoordinate(BatterRailSelectData batterRailSelectData, XSection xSection)
		{
			// A selection is resolved through its local base coordinate only when it has a line
			// chosen; any other case falls back to the cross-section center.
			if (batterRailSelectData != null && 
				batterRailSelectData.SelectedLine != null)
			{
				ComposedPoint composedPointFromLineBaseCoord = FormCtrlCadDraw.GetComposedPointFromMapCoord(
					batterRailSelectData.LineBaseCoord_Local, 
					xSection);

				// A base coordinate that doesn't resolve to a composed point also ends in the
				// center fallback.
				if (composedPointFromLineBaseCoord != null)
				{
					return new SurveyCoordinate(
						composedPointFromLineBaseCoord.Coordinate)
					{
						PointName = composedPointFromLineBaseCoord.Code,
					};
				}
			}

			return FindCenter(xSection);
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///横断管理からセンター情報を取得する
		///</summary>
		///<param name="xSection">横断管理</param>
		///<returns>ターゲット座標（診断時）</returns>
		//------------------------------------------------------------------------------------------------
		private static SurveyCoordinate FindCenter(XSection xSection)
		{
			// Tries the point typed Center first, then the first composed point. It returns an
			// empty coordinate when the section or its list is missing, or when neither point is
			// found.
			if (xSection != null && xSection.ComposedPoints != null)
			{
				ComposedPoint composedPointCenter = xSection.ComposedPoints.Find(
					(ComposedPoint input) =>
					{
						return input.SlopeType == SlopeType.Center;
					});

				if (composedPointCenter != null)
				{
					return new SurveyCoordinate(composedPointCenter.Coordinate)
					{
						PointName = composedPointCenter.Code,
					};
				}

				// Reached when no point is typed Center; index 0 is the first point in the list.
				composedPointCenter = Util.Find(xSection.ComposedPoints, 0);

				if (composedPointCenter != null)
				{
					return new SurveyCoordinate(composedPointCenter.Coordinate)
					{
						PointName = composedPointCenter.Code,
					};
				}
			}

			return new SurveyCoordinate();
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///TS計算・表示
		///</summary>
		///<param name="instance">画面</param>
		///<returns>リスト</returns>
		//------------------------------------------------------------------------------------------------
		internal static MeasureDataTool GetViewItems(BaseMeasureView instance)
		{
			// The row order here fixes the meaning of indexes 0 to 3 in CalcCreateViewMain: offset
			// from the cross-section, horizontal difference, height difference, then slope length.
			return new MeasureDataTool(instance.AnglePrmIO, instance.CoordRes)
			{
				ListTitleF1 =
				{
					[0] = Properties.Resources.CommonRoad_DiffXSection, //off
					[1] = Properties.Resources.BatterRailLabel_HorizontalDiffernece,//Hd
					[2] = Properties.Resources.BatterRailLabel_HeightDifference,//dHt
					[3] = Properties.Resources.BatterRailLabel_MeasurePointSlopeLength//st
				},
				ListViewType =
				{
					[0] = MeasureDataTool.MeasureViewType.Other,
					[1] = MeasureDataTool.MeasureViewType.Other,
					[2] = MeasureDataTool.MeasureViewType.Other,
					[3] = MeasureDataTool.MeasureViewType.Other
				},
				MeasurePageIndex = MeasureDataTool.MeasurePageIndexType.PageAdd0,
				PageTitle = Properties.Resources.MsrPageTitle_FormCtrlDiff
			};
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///計算・表示項目更新
		///</summary>
		///<param name="dataCenter">データセンター</param>
		///<param name="instance">画面</param>
		///<param name="rawData">生データ</param>
		///<param name="flag">計算失敗時ポップアップ表示フラグ</param>
		///<param name="xSection">横断管理</param>
		///<param name="batterRailData">のり尻データ</param>
		///<param name="batterRailSelectData">のり尻値取得 対象リスト選択データ</param>
		///<returns>生データ</returns>
		//------------------------------------------------------------------------------------------------
		internal static List<MeasureDataTool> UpdateViewItems(
			DataCenter dataCenter,
			BaseMeasureView instance,
			BaseRawData rawData, bool flag,
			XSection xSection,
			ref BatterRailData batterRailData,
            ref BatterRailSelectData batterRailSelectData)
		{
			// Set only after a full calculation, so any early exit counts as a failure for the
			// warning below.
			bool bFlagCalc = false;
			int pageAdd0Index = instance.GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType.PageAdd0);
			// The page is found by its type rather than by a fixed index, so it is located
			// wherever it sits in the list.
			MeasureDataTool listItem = Util.Find(instance.ListDspData, pageAdd0Index);
			
			// When the page is missing, no calculation runs at all. Otherwise all four rows are
			// blanked first, so a failing calculation leaves the uncalculated label instead of the
			// previous result.
			if (listItem != null)
			{
				//計算前に結果を空で更新しておく
				CalcCreateViewMain(
					dataCenter,
					Distance.DataEmpty,
					Distance.DataEmpty,
					Distance.DataEmpty,
					Distance.DataEmpty,
					false,
					ref listItem);

				//前計算（データベースへの保存も含む）
				if (SetMeasuredCoordinate(dataCenter, rawData, ref batterRailData))
				{
					// Computes the four results into batterRailData and may update the selection;
					// when it returns false, the blanked rows stay.
					if (BatterRailCalc.CalcBatterRailParameter(dataCenter, xSection, ref batterRailData, ref batterRailSelectData))
					{
						CalcCreateViewMain(
						dataCenter,
						batterRailData.FromXSection,
						batterRailData.HorizontalDifference,
						batterRailData.HeightDifference,
						batterRailData.MeasurePointSlopeLength,
						true,
						ref	listItem);
						bFlagCalc = true;
					}
				}
			}

			//計算失敗時ポップアップ表示処理
			if (!bFlagCalc && flag)
			{
				MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
			}

			// Returns the same list the screen already holds; the page item is updated through
			// listItem rather than rebuilt.
			return instance.ListDspData;
		}

		//------------------------------------------------------------------------------------------------
		///<summary>
		///計算・表示項目作成
		///</summary>
		///<param name="dataCenter">データセンター</param>
		///<param name="fromXSection">off横断からの差</param>
		///<param name="horizontalDifference">Hd</param>
		///<param name="heightDifference">dHt</param>
		///<param name="measurePointSlopeLength">掘込みslope長</param>
		///<param name="status">計算結果フラグ</param>
		///<param name="listItem">リストアイテム</param>
		//------------------------------------------------------------------------------------------------
		private static void CalcCreateViewMain(
			DataCenter dataCenter,
			Distance fromXSection,
			Distance horizontalDifference,
			Distance heightDifference,
			Distance measurePointSlopeLength,
			bool status,
			ref MeasureDataTool listItem)
		{
			// With status false, only the four display values are reset; the ListInfo notes are
			// left as they were.
			if (listItem != null)
			{
				if (status)
				{
					// indexNo advances after each row, so the rows fill 0 to 3 in the order
					// GetViewItems set; a missing value still uses up its row.
					int indexNo = 0;
					//off横断からの差
					if (fromXSection != Distance.DataEmpty)
					{
						// The value is shown unsigned; the direction goes into the ListInfo note,
						// which is built from the signed value.
						listItem.SetMsrData(indexNo, AppResources.ToStringAbs(fromXSection));
						listItem.ListInfo[indexNo++] = SetResultDistanceItemToList(
							BatterRailSelectDetailView.ResultItem.FromXSection,
							fromXSection,
							BatterRailSelectDetailView.ResultSign.BehindFront);
					}
					else
					{
						listItem.SetMsrData(indexNo, Properties.Resources.BatterRailLabel_Uncalculation);
						listItem.ListInfo[indexNo++] = string.Empty;
					}
					
					//Hd
					if (horizontalDifference != Distance.DataEmpty)
					{
						// The horizontal difference uses the in/out wording for its sign.
						listItem.SetMsrData(indexNo, AppResources.ToStringAbs(horizontalDifference));
						listItem.ListInfo[indexNo++] = SetResultDistanceItemToList(
							BatterRailSelectDetailView.ResultItem.HorizontalDiffernece,
							horizontalDifference,
							BatterRailSelectDetailView.ResultSign.InOut);
					}
					else
					{
						listItem.SetMsrData(indexNo, Properties.Resources.BatterRailLabel_Uncalculation);
						listItem.ListInfo[indexNo++] = string.Empty;
					}

					//dHt
					if (heightDifference != Distance.DataEmpty)
					{
						// The local ToStringAbs also falls back to the uncalculated label when the
						// distance has no value.
						listItem.SetMsrData(indexNo, ToStringAbs(heightDifference));
						listItem.ListInfo[indexNo++] = SetResultDistanceItemToList(
							BatterRailSelectDetailView.ResultItem.HeightDifference,
							heightDifference,
							BatterRailSelectDetailView.ResultSign.UpDown);
					}
					else
					{
						listItem.SetMsrData(indexNo, Properties.Resources.BatterRailLabel_Uncalculation);
						listItem.ListInfo[indexNo++] = string.Empty;
					}

					//slope長
					if (measurePointSlopeLength != Distance.DataEmpty)
					{
						// Slope length uses the same up/down wording as the height difference.
						listItem.SetMsrData(indexNo, ToStringAbs(measurePointSlopeLength));
						listItem.ListInfo[indexNo++] = SetResultDistanceItemToList(
							BatterRailSelectDetailView.ResultItem.MeasurePointSlopeLength,
							measurePointSlopeLength,
							BatterRailSelectDetailView.ResultSign.UpDown);
					}
					else
					{
						listItem.SetMsrData(indexNo, Properties.Resources.BatterRailLabel_Uncalculation);
						listItem.ListInfo[indexNo++] = string.Empty;
					}
				}
				else
				{
					// These fixed indexes match the four rows that GetViewItems creates.
					listItem.SetMsrData(0, Properties.Resources.BatterRailLabel_Uncalculation);
					listItem.SetMsrData(1, Properties.Resources.BatterRailLabel_Uncalculation);
					listItem.SetMsrData(2, Properties.Resources.BatterRailLabel_Uncalculation);
					listItem.SetMsrData(3, Properties.Resources.BatterRailLabel_Uncalculation);
				}
			}
		}

		//------------------------------------------------------------------------------------------------
		// 結果詳細リストに格納する結果と、その状態を取得する
		//------------------------------------------------------------------------------------------------
		public static string SetResultDistanceItemToList(
			BatterRailSelectDetailView.ResultItem resultItem,
			Distance data,
			BatterRailSelectDetailView.ResultSign resultSign)
		{
			// The value is rounded first so the zero test below works at display precision: a
			// value that rounds to 0 gets no direction text.
			Distance originalDistance = RoundCalc.Round(data);
			// The magnitude serves only the empty and zero checks; GetTextSub still receives the
			// signed, rounded value to choose the direction.
			Distance distanceForDisplay = resultSign == BatterRailSelectDetailView.ResultSign.None ? originalDistance : (Distance)Math.Abs((double)originalDistance); 

			if (resultSign != BatterRailSelectDetailView.ResultSign.None)
			{
				string text = string.Empty;
				// For example, a value rounding to -0.123 has magnitude 0.123, so the note comes
				// from GetTextSub(-0.123, sign); a value rounding to 0 gives an empty note.
				if (distanceForDisplay != Distance.DataEmpty && distanceForDisplay != 0)
				{
					text = BatterRailSelectDetailView.GetTextSub(originalDistance, resultSign);
				}

				return text;
			}

			// ResultSign.None never produces a note.
			return string.Empty;
		}

		//------------------------------------------------------------------------------------------------
		//TS計算・表示(Abs絶対値)
		//------------------------------------------------------------------------------------------------
		private static string ToStringAbs(Distance input)
		{
			// A distance with no value gets the uncalculated label instead of a formatted number.
			if (input.HasValue)
			{
				return AppResources.ToStringAbs(input);
			}

			return Properties.Resources.BatterRailLabel_Uncalculation;
		}

		//------------------------------------------------------------------------------------------------
		//前計算（データベースを介して3D座標を算出）
		//------------------------------------------------------------------------------------------------
		internal static bool SetMeasuredCoordinate(DataCenter dataCenter, BaseRawData rawData, ref BatterRailData batterRailData)
		{
			// Returns false without touching the data object when DataCenter, the data object or
			// the raw data is null.
			if (dataCenter != null && batterRailData != null)
			{
				// Both the stored raw data and the target coordinate come from the same rawData,
				// so they describe the same measurement.
				if (rawData != null)
				{
					//生データを格納
					batterRailData.RawData = RawDataTool.GetNewInstance(rawData);

					//プリズム補正値をつけて返す
					batterRailData.SetMeasuredCoordinate(dataCenter.GetTargetCoordinate(rawData, false));

					return true;
				}
			}

			return false;
		}

		//------------------------------------------------------------------------------------------------
		public void SetMeasuredCoordinate()
		{
			BatterRailData batterRailData = BatterRailData;

			// Works on a local because the property can't be passed by ref, and writes it back
			// only on success.
			if (SetMeasuredCoordinate(DataCenter, TSRawDataMeasured, ref batterRailData))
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
				// Adds the result page that UpdateViewItems looks up by page type; it must exist
				// before measurement data arrives.
				MeasureDataTool listItem = GetViewItems(this);
				ListDspData.Add(listItem);
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		//------------------------------------------------------------------------------------------------
		protected override void OnMeasureDataReceived(TSRawData tsRawData)
		{
			try
			{
				base.OnMeasureDataReceived(tsRawData);

				if (tsRawData != null)
				{
					// Live data updates the page without a failure warning.
					CalcCreateView(tsRawData, false);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		//------------------------------------------------------------------------------------------------
		private void CalcCreateView(TSRawData tsRawData, bool flag)
		{
			BatterRailData batterRailData = BatterRailData;
            BatterRailSelectData batterRailSelectData = BatterRailSelectData;
            // Locals stand in for the properties during the ref call; both are written back
            // because the calculation may replace either object.
            ListDspData = UpdateViewItems(DataCenter, this, tsRawData, flag, XSection, ref batterRailData, ref batterRailSelectData);
			BatterRailData = batterRailData;
            BatterRailSelectData = batterRailSelectData;
		}

		//------------------------------------------------------------------------------------------------
		protected override void OnMeasureCompleted(TSRawData tsRawData)
		{
			try
			{
				base.OnMeasureCompleted(tsRawData);

				if (tsRawData != null)
				{
					// The final measurement passes true, so a failed calculation raises a warning.
					CalcCreateView(tsRawData, true);
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
