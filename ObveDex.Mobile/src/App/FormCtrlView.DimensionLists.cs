/*
 * Builds the display rows for a form control's dimension list, one block each for width, slope
 * length, thickness with its HD difference, depth and cross-sectional area. Each AddList_ method
 * appends ViewDetail rows (label in TextMain, value in TextData) to the caller's list, which is
 * passed by ref, in a fixed order: a bracketed header, the plan value, the measured value and the
 * difference from plan, then an empty BaseViewObject as a separator. The Inspect variants add a
 * record row and a difference-from-record row when the record value is not Distance.DataEmpty.
 * They also take a mode flag that GetList_Measure turns into the label of the measure row. Most
 * blocks end by passing the list to a color-check helper with tolerance bounds, right after the
 * plan-difference row is added; the cross-section blocks do no check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
	/// <summary>
	///出来形帳票情報(表示用)
	/// </summary>
	public partial class FormCtrlView
	{
		#region AddList_
		/// <summary>
		/// 「リスト」道路の幅の表示データ作成
		/// </summary>
		/// <param name="listView">表示リスト</param>
		private void AddList_Width(ref List<BaseViewObject> listView)
		{
			// The header row puts the bracketed title in TextMain and AddString(Code, CodeRef) in
			// TextData. The header, plan, measure and difference rows that follow make up the
			// block shape that the other methods in this file repeat.
			var item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.CommonRoad_Width);
			item.TextData = AddString(this.Code, this.CodeRef);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			// Plan and measured values go through AppResources.ToString. The difference row below
			// instead uses this class's ToString overload, which also receives the matching text
			// field (WidthDiffPlanStr).
			item.TextData = AppResources.ToString(this.WidthPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Measure;
			item.TextData = AppResources.ToString(this.WidthMeasure);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = ToString(this.WidthDiffPlan, this.WidthDiffPlanStr);
			listView.Add(item);

            // データの色書き込み
            CheckData(this.WidthDiffPlan, this.FormCtrlPrmIO.DiffWidthLo, this.FormCtrlPrmIO.DiffWidthHi, ref listView);

			// 空行追加
			listView.Add(new BaseViewObject());
		}

		/// <summary>
		/// 「リスト」道路の幅の表示データ作成 切土IN許容値用
		/// </summary>
		/// <param name="listView">表示リスト</param>
		/// <param name="mode">How to measure</param>
		private void AddList_WidthInspect(ref List<BaseViewObject> listView, bool mode)
		{
			// These are the same rows as AddList_Width, with two optional rows inserted. The
			// header and plan rows are always added.
			var item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.CommonRoad_Width);
			item.TextData = AddString(this.Code, this.CodeRef);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			item.TextData = AppResources.ToString(this.WidthPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			if (this.WidthRecord != Distance.DataEmpty)
			{
				// The record row is added only when WidthRecord is not Distance.DataEmpty. The
				// same test guards the difference-from-record row below, so the two appear
				// together or not at all. With an empty record the block has 4 rows plus the blank
				// one; otherwise it has 6 plus the blank one.
				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlList_Record;
				item.TextData = AppResources.ToString(this.WidthRecord);
				item.TextSub  = string.Empty;
				listView.Add(item);
			}

			item = new ViewDetail();
			// The label comes from GetList_Measure(mode) rather than the fixed measure resource,
			// so mode changes only this label. The value shown is still WidthMeasure.
			item.TextMain = GetList_Measure(mode);
			item.TextData = AppResources.ToString(this.WidthMeasure);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			if (this.WidthRecord != Distance.DataEmpty)
			{
				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlView_DiffRecord;
				item.TextData = ToString(this.WidthDiffRecord, this.WidthDiffRecordStr);
				listView.Add(item);
			}

			// The plan-difference row is the last row before the color check whether or not record
			// rows were added, so CheckData sees the same list tail in both cases.
			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
            item.TextData = ToString(this.WidthDiffPlan, this.WidthDiffPlanStr);
			listView.Add(item);

            // データの色書き込み
            CheckData(this.WidthDiffPlan, this.FormCtrlPrmIO.DiffWidthLo, this.FormCtrlPrmIO.DiffWidthHi, ref listView);

			// 空行追加
			listView.Add(new BaseViewObject());
		}
		#endregion

        #region AddList_
		/// <summary>
		/// 「リスト」法長の表示データ作成
		/// </summary>
		/// <param name="listView">表示リスト</param>
		/// <param name="data">出来形帳票(画面表示用)情報</param>
		private void AddList_Length(FormCtrlData data, ref List<BaseViewObject> listView)
		{
			// The slope length block has the same row shape as width, but its coloring differs.
			// That is why this method also takes the FormCtrlData argument.
			var item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.CommonRoad_SlopeLength);
			item.TextData = AddString(this.Code, this.CodeRef);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			item.TextData = AppResources.ToString(this.LengthPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Measure;
			item.TextData = AppResources.ToString(this.LengthMeasure);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// After this row, the block's color comes from CheckLengthDiff(data, FormCtrlPrmIO,
			// true), whose result is given to SetBackColor, instead of from a CheckData call with
			// a low and high bound.
			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = ToString(this.LengthDiffPlan, this.LengthDiffPlanStr);
			listView.Add(item);

            // データの色書き込み
           SetBackColor(CheckLengthDiff(data, this.FormCtrlPrmIO, true), ref listView);

			// 空行追加
			listView.Add(new BaseViewObject());
		}

		/// <summary>
		/// 「リスト」法長の表示データ作成 切土IN許容値用
		/// </summary>
		/// <param name="data">出来形帳票(画面表示用)情報</param>
		/// <param name="listView">表示リスト</param>
		/// <param name="mode">How to measure</param>
		private void AddList_LengthInspect(FormCtrlData data, ref List<BaseViewObject> listView, bool mode)
		{
			// This mirrors AddList_WidthInspect, with the optional record rows gated on
			// LengthRecord not being Distance.DataEmpty.
			var item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.CommonRoad_SlopeLength);
			item.TextData = AddString(this.Code, this.CodeRef);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			item.TextData = AppResources.ToString(this.LengthPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			if (this.LengthRecord != Distance.DataEmpty)
			{
				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlList_Record;
				item.TextData = AppResources.ToString(this.LengthRecord);
				item.TextSub  = string.Empty;
				listView.Add(item);
			}

			item = new ViewDetail();
			// The measure label depends on mode through GetList_Measure; the value is
			// LengthMeasure.
			item.TextMain = GetList_Measure(mode);
			item.TextData = AppResources.ToString(this.LengthMeasure);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			if (this.LengthRecord != Distance.DataEmpty)
			{
				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlView_DiffRecord;
				item.TextData = ToString(this.LengthDiffRecord, this.LengthDiffRecordStr);
				listView.Add(item);
			}

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = ToString(this.LengthDiffPlan, this.LengthDiffPlanStr);
			listView.Add(item);

            // データの色書き込み
            SetBackColor(CheckLengthDiff(data, this.FormCtrlPrmIO, true), ref listView);

			// 空行追加
			listView.Add(new BaseViewObject());
		}
		#endregion

		#region AddList_
		/// <summary>
		/// 「リスト」平均厚,厚さの表示データ作成
		/// </summary>
		/// <param name="listView">表示リスト</param>
		private void AddList_Thickness(ref List<BaseViewObject> listView)
		{
			var item = new ViewDetail();

			// 表示無しの場合は表示しない
			if (this.ThicknessPlan.HasValue)
			{
				// The four thickness rows and their CheckData call are added only when
				// ThicknessPlan.HasValue. When it has no value, this method's output starts
				// directly with the HD header.
				item = new ViewDetail();
				item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_Thickness);
				item.TextData = AddString(this.Code, this.CodeRef);
				item.TextSub  = string.Empty;
				listView.Add(item);

				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlList_Plan;
				// Thickness and depth values are formatted with AppResources.ToStringAbs, while
				// width and length use AppResources.ToString.
				item.TextData = AppResources.ToStringAbs(this.ThicknessPlan);
				item.TextSub  = string.Empty;
				listView.Add(item);

				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlList_Measure;
				item.TextData = AppResources.ToStringAbs(this.ThicknessMeasure);
				item.TextSub  = string.Empty;
				listView.Add(item);

				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
				item.TextData = ToString(this.ThicknessDiffPlan, this.ThicknessDiffPlanStr);
				listView.Add(item);

                // データの色書き込み
                CheckData(this.ThicknessDiffPlan, this.FormCtrlPrmIO.DiffThicknessLo, this.FormCtrlPrmIO.DiffThicknessHi, ref listView);
			}

			// The HD block is added in every case. Its header shows Code alone rather than
			// AddString(Code, CodeRef).
			item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_DiffHD);
			item.TextData = this.Code;
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Measure;
			// This row carries the measure label and displays ThicknessDiffHDPlan.
			item.TextData = AppResources.ToString(this.ThicknessDiffHDPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

            // A separate FormCtrlPrmIO is created here, and Read is called on it before its
            // DiffThicknessHD is passed on. The HD tolerance therefore comes from this instance,
            // while the thickness bounds above come from this.FormCtrlPrmIO.
            var prmIo = new FormCtrlPrmIO();
            prmIo.Read();

            // データの色書き込み
            CheckData_ZeroAccept(this.ThicknessDiffHDPlan, prmIo.DiffThicknessHD, ref listView);

			// 空行追加
			listView.Add(new BaseViewObject());
		}

		/// <summary>
		/// [リスト]平均厚,厚さの表示データ作成 切土IN許容値用
		/// </summary>
		/// <param name="listView">表示リスト</param>
		/// <param name="mode">How to measure</param>
		private void AddList_ThicknessInspect(ref List<BaseViewObject> listView, bool mode)
		{
			// This method has three groups. The header and plan rows depend on ThicknessPlan not
			// being DataEmpty. The record-dependent group carries its own blank separator. The HD
			// block is always added. For example, if both ThicknessPlan and ThicknessRecord are
			// DataEmpty, only the four HD rows and one blank row are appended.
			var item = new ViewDetail();

			// 計画値
			if (this.ThicknessPlan != Distance.DataEmpty)
			{
				item = new ViewDetail();
				item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_Thickness);
				item.TextData = AddString(this.Code, this.CodeRef);
				item.TextSub  = string.Empty;
				listView.Add(item);

				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlList_Plan;
				item.TextData = AppResources.ToStringAbs(this.ThicknessPlan);
				item.TextSub  = string.Empty;
				listView.Add(item);
			}

			// 記録値
			if (this.ThicknessRecord != Distance.DataEmpty)
			{
				// Unlike the other Inspect methods, the measure row, both difference rows and the
				// color check all sit inside this record test. Without a thickness record, no
				// thickness measure or difference rows are shown.
				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlList_Record;
				item.TextData = AppResources.ToStringAbs(this.ThicknessRecord);
				item.TextSub  = string.Empty;
				listView.Add(item);

				item = new ViewDetail();
				item.TextMain = GetList_Measure(mode);
				item.TextData = AppResources.ToStringAbs(this.ThicknessMeasure);
				item.TextSub  = string.Empty;
				listView.Add(item);

				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlView_DiffRecord;
				item.TextData = ToString(this.ThicknessDiffRecord, this.ThicknessDiffRecordStr);
				listView.Add(item);

				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
				item.TextData = ToString(this.ThicknessDiffPlan, this.ThicknessDiffPlanStr);
				listView.Add(item);

                // データの色書き込み
                CheckData(this.ThicknessDiffPlan, this.FormCtrlPrmIO.DiffThicknessLo, this.FormCtrlPrmIO.DiffThicknessHi, ref listView);

                // 空行追加
                listView.Add(new BaseViewObject());
			}

			item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_DiffHD);
			item.TextData = this.Code;
			item.TextSub  = string.Empty;
			listView.Add(item);

			// The HD record row is added in every case and shows ThicknessDiffHDRecord through
			// ToStringAbs.
			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Record;
			item.TextData = AppResources.ToStringAbs(this.ThicknessDiffHDRecord);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = GetList_Measure(mode);
			// Both the measure row and the plan-difference row of the HD block display
			// ThicknessDiffHDPlan, formatted with ToString rather than ToStringAbs.
			item.TextData = AppResources.ToString(this.ThicknessDiffHDPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = AppResources.ToString(this.ThicknessDiffHDPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

            // As in AddList_Thickness, a new FormCtrlPrmIO is created and read here to get
            // DiffThicknessHD for CheckData_ZeroAccept.
            var prmIo = new FormCtrlPrmIO();
            prmIo.Read();

            // データの色書き込み
            CheckData_ZeroAccept(this.ThicknessDiffHDPlan, prmIo.DiffThicknessHD, ref listView);

            // 空行追加
			listView.Add(new BaseViewObject());
		}
		#endregion

		#region AddList_
		/// <summary>
		/// 「リスト」深さの表示データ作成
		/// </summary>
		/// <param name="listView">表示リスト</param>
		private void AddList_Depth(ref List<BaseViewObject> listView)
		{
			var item = new ViewDetail();

			// The depth block has the same shape as the width block. Its values go through
			// ToStringAbs, and its bounds are DiffDepthLo/DiffDepthHi.
			item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_Depth);
			item.TextData = AddString(this.Code, this.CodeRef);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			item.TextData = AppResources.ToStringAbs(this.DepthPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Measure;
			item.TextData = AppResources.ToStringAbs(this.DepthMeasure);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = ToString(this.DepthDiffPlan, this.DepthDiffPlanStr);
			listView.Add(item);

            // データの色書き込み
            CheckData(this.DepthDiffPlan, this.FormCtrlPrmIO.DiffDepthLo, this.FormCtrlPrmIO.DiffDepthHi, ref listView);

			// 空行追加
			listView.Add(new BaseViewObject());
		}

		/// <summary>
		/// 「リスト」深さの表示データ作成 切土IN許容値用
		/// </summary>
		/// <param name="listView">表示リスト</param>
		/// <param name="mode">How to measure</param>
		private void AddList_DepthInspect(ref List<BaseViewObject> listView, bool mode)
		{
			// This mirrors AddList_WidthInspect, with the optional record rows gated on
			// DepthRecord not being Distance.DataEmpty.
			var item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_Depth);
			item.TextData = AddString(this.Code, this.CodeRef);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			item.TextData = AppResources.ToStringAbs(this.DepthPlan);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			if (this.DepthRecord != Distance.DataEmpty)
			{
				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlList_Record;
				item.TextData = AppResources.ToStringAbs(this.DepthRecord);
				item.TextSub  = string.Empty;
				listView.Add(item);
			}

			item = new ViewDetail();
			item.TextMain = GetList_Measure(mode);
			item.TextData = AppResources.ToStringAbs(this.DepthMeasure);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			if (this.DepthRecord != Distance.DataEmpty)
			{
				item = new ViewDetail();
				item.TextMain = Resources.DataEditFormCtrlView_DiffRecord;
				item.TextData = ToString(this.DepthDiffRecord, this.DepthDiffRecordStr);
				listView.Add(item);
			}

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = ToString(this.DepthDiffPlan, this.DepthDiffPlanStr);
			listView.Add(item);

            // データの色書き込み
            CheckData(this.DepthDiffPlan, this.FormCtrlPrmIO.DiffDepthLo, this.FormCtrlPrmIO.DiffDepthHi, ref listView);

			// 空行追加
			listView.Add(new BaseViewObject());
		}
		#endregion

		#region AddList_
		/// <summary>
		/// [リスト]横断面積の表示データ作成
		/// </summary>
		/// <param name="listView">表示リスト</param>
		private void AddList_XSectArea(ref List<BaseViewObject> listView)
		{
			// The area header leaves TextData empty, so no code is shown. Values in this block go
			// through ToStringArea, and no color check runs before the blank row.
			var item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_XSectArea);
			item.TextData = string.Empty;
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			// Plan and measured areas pass an empty suffix to ToStringArea. The difference row
			// passes its text field (XSectAreaDiffPlanStr) as the suffix.
			item.TextData = ToStringArea(this.XSectAreaPlan, string.Empty);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Measure;
			item.TextData = ToStringArea(this.XSectAreaMeasure, string.Empty);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = ToStringArea(this.XSectAreaDiffPlan, this.XSectAreaDiffPlanStr);
			listView.Add(item);

			// 空行追加
			listView.Add(new BaseViewObject());
		}

		/// <summary>
		/// Convert from Distance to String with "square meters"
		/// </summary>
		/// <param name="input">The input distance</param>
		/// <param name="subPrefix">Prefix to attach at the end after appending square meters</param>
		/// <returns>The converted string</returns>
		private static string ToStringArea(Distance input, string subPrefix)
		{
			// A DataEmpty input returns an empty string, so a missing area leaves the value cell
			// blank instead of showing the unit alone.
			if (input == Distance.DataEmpty)
			{
				return string.Empty;
			}

			// Abs is applied to the input before formatting, and the square-unit resource is
			// appended directly after the number with no space.
			string data = AppResources.ToString(Abs(input), false) + Resources.DataEditFormCtrlView_Square;

			// With value text V and suffix S, the result is "V S". An empty suffix gives "V " with
			// a trailing space.
			return string.Format("{0} {1}", data, subPrefix);
		}

		/// <summary>
		/// [リスト]横断面積の表示データ作成 切土IN許容値用
		/// </summary>
		/// <param name="listView">表示リスト</param>
		/// <param name="mode">How to measure</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Copied from the original code")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Copied from the original code")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Copied from the original code")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Copied from the original code")]
		private void AddList_XSectAreaInspect(ref List<BaseViewObject> listView, bool mode)
		{
			// Unlike the other Inspect methods, the record and difference-from-record rows here
			// are added without a DataEmpty test. When XSectAreaRecord is DataEmpty, ToStringArea
			// returns an empty string for the value, but the labeled row still appears.
			var item = new ViewDetail();
			item.TextMain = AddBrakets(Resources.DataEditFormCtrlList_XSectArea);
			item.TextData = string.Empty;
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Plan;
			item.TextData = ToStringArea(this.XSectAreaPlan, string.Empty);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlList_Record;
			item.TextData = ToStringArea(this.XSectAreaRecord, string.Empty);
			item.TextSub  = string.Empty;
			listView.Add(item);

			item = new ViewDetail();
			// The measure label depends on mode through GetList_Measure. The value is
			// XSectAreaMeasure, shown through ToStringArea with no suffix.
			item.TextMain = GetList_Measure(mode);
			item.TextData = ToStringArea(this.XSectAreaMeasure, string.Empty);
			item.TextSub  = string.Empty;
			listView.Add(item);

			// 記録値
			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffRecord;
			item.TextData = ToStringArea(this.XSectAreaDiffRecord, this.XSectAreaDiffRecordStr);
			listView.Add(item);

			// The plan-difference row ends the block. As in AddList_XSectArea, no color check
			// follows before the blank separator.
			item = new ViewDetail();
			item.TextMain = Resources.DataEditFormCtrlView_DiffPlan;
			item.TextData = ToStringArea(this.XSectAreaDiffPlan, this.XSectAreaDiffPlanStr);
			listView.Add(item);

			// 空行追加
			listView.Add(new BaseViewObject());
		}
		#endregion
	}
}
