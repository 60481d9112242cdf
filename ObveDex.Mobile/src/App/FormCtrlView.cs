/*
 * Compares measured positions on a cross section with their planned and recorded values. Each
 * quantity (height, width, length, thickness, depth, area, CL length, cumulative distance and the
 * η height difference) is held as stored plan, measure, record and, for some, inspect and Ref
 * values. The difference properties derive deviations from these on every read through
 * RoundCalc.Subtract and format them with a per-quantity helper. Initialize and the raw-data entry
 * points turn a shot or prepared data into a survey coordinate on the shared FormCtrlData and then
 * run CalcFormCtrl. For user-registered points, the cross section is recomputed at the shot, and
 * planned heights between composed points are found by linear interpolation along CL length.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
	public partial class FormCtrlView
	{
		/// <summary>
		/// Reads the stored parameters into a fresh FormCtrlPrmIO for each instance. It keeps the
		/// given FormCtrlData by reference, so views built on the same data object see each other's
		/// changes to it.
		/// </summary>
		public FormCtrlView(FormCtrlData formCtrlData)
		{
			this.FormCtrlPrmIO = new FormCtrlPrmIO();
			this.FormCtrlPrmIO.Read();
			this.FormCtrlData = formCtrlData;
		}

		private FormCtrlPrmIO FormCtrlPrmIO { get; set; }
		private string Code { get; set; }
		private string CodeRef { get; set; }
		public FormCtrlData FormCtrlData { get; set; }

		// 計画値 γ
		public Distance HeightPlan { get; private set; }
		/// <summary>
		/// Plan, measure and record are the sources each quantity is compared across. The Ref
		/// variants hold a second set that feeds only the ...Ref differences.
		/// </summary>
		public Distance HeightMeasure { get; private set; }
		public Distance HeightRecord { get; private set; }
		public Distance HeightPlanRef { get; private set; }
		public Distance HeightMeasureRef { get; private set; }
		public Distance HeightRecordRef { get; private set; }

		// 計画値 γ
		public Distance HeightDiffPlan
		{
			// Measured minus planned, so a positive value means the measured height is above plan.
			// For example, 12.35 measured against 12.30 planned gives 0.05.
			get { return RoundCalc.Subtract(HeightMeasure, HeightPlan); }
		}

		// γ
		public Distance HeightDiffRecord
		{
			// Compared against the recorded value instead of the plan. Like every difference
			// property, it is recomputed on each read, so it follows any later change to the
			// stored values.
			get { return RoundCalc.Subtract(HeightMeasure, HeightRecord); }
		}

		// 小数点以下表記 γ
		public string HeightDiffPlanStr
		{
			// Heights, and the η height differences further down, are formatted through
			// GetHeightDiffStr.
			get { return GetHeightDiffStr(HeightDiffPlan); }
		}

		// 小数点以下表記 γ
		public string HeightDiffRecordStr
		{
			get { return GetHeightDiffStr(HeightDiffRecord); }
		}

		/// <summary>
		/// The same measured-minus-plan rule, applied to the Ref set of heights.
		/// </summary>
		public Distance HeightDiffPlanRef
		{
			get { return RoundCalc.Subtract(HeightMeasureRef, HeightPlanRef); }
		}

		public Distance HeightDiffRecordRef
		{
			get { return RoundCalc.Subtract(HeightMeasureRef, HeightRecordRef); }
		}

		// 小数点以下表記
		public string HeightDiffPlanRefStr
		{
			get { return GetHeightDiffStr(HeightDiffPlanRef); }
		}

		// 小数点以下表記
		public string HeightDiffRecordRefStr
		{
			get { return GetHeightDiffStr(HeightDiffRecordRef); }
		}

		// 計画値 δ
		public Distance WidthPlan { get; private set; }
		/// <summary>
		/// Width has no Ref set and no inspect value.
		/// </summary>
		public Distance WidthMeasure { get; private set; }
		public Distance WidthRecord { get; private set; }

		// δ
		public Distance WidthDiffPlan
		{
			get { return RoundCalc.Subtract(WidthMeasure, WidthPlan); }
		}

		// δ
		public Distance WidthDiffRecord
		{
			get { return RoundCalc.Subtract(WidthMeasure, WidthRecord); }
		}

		//δ 小数点以下の表記 
		public string WidthDiffPlanStr
		{
			get { return GetWidthDiffStr(WidthDiffPlan); }
		}

		// δ 小数点以下の表記 
		public string WidthDiffRecordStr
		{
			get { return GetWidthDiffStr(WidthDiffRecord); }
		}

		// 計画値 ε
		public Distance LengthPlan { get; private set; }
		public Distance LengthMeasure { get; private set; }
		public Distance LengthRecord { get; private set; }

		// ε
		public Distance LengthDiffPlan
		{
			get { return RoundCalc.Subtract(LengthMeasure, LengthPlan); }
		}

		// ε
		public Distance LengthDiffRecord
		{
			get { return RoundCalc.Subtract(LengthMeasure, LengthRecord); }
		}

		// ε 小数点以下表記
		public string LengthDiffPlanStr
		{
			get { return GetLengthDiffStr(LengthDiffPlan); }
		}

		// ε 小数点以下表記
		public string LengthDiffRecordStr
		{
			get { return GetLengthDiffStr(LengthDiffRecord); }
		}

		// 計画値 λ
		public Distance ThicknessPlan { get; private set; }

		// λ
		public Distance ThicknessMeasure { get; private set; }

		// λ
		public Distance ThicknessRecord { get; private set; }

		public bool IsIncludeThickness { get; set; }

		// λ
		public Distance ThicknessDiffPlan
		{
			// Compares magnitudes only, because both values pass through Abs first. Measured -0.30
			// against planned 0.25 gives 0.30 - 0.25 = 0.05, so the sign of the inputs plays no
			// part. The signed comparison is held separately in ThicknessDiffHDPlan and
			// ThicknessDiffHDRecord.
			get { return RoundCalc.Subtract(Abs(ThicknessMeasure), Abs(ThicknessPlan)); }
		}

		// λ
		public Distance ThicknessDiffRecord
		{
			get { return RoundCalc.Subtract(Abs(ThicknessMeasure), Abs(ThicknessRecord)); }
		}

		// λ 小数点以下表記
		public string ThicknessDiffPlanStr
		{
			get { return GetThicknessDiffStr(ThicknessDiffPlan); }
		}

		// λ 小数点以下表記
		public string ThicknessDiffRecordStr
		{
			get { return GetThicknessDiffStr(ThicknessDiffRecord); }
		}

		// 厚さ高低差(符号付き) 計画値の高低差による厚さかつ符号付きの値
		public Distance ThicknessDiffHDPlan { get; private set; }

		// 厚さ高低差(符号付き) 計測値の高低差による厚さかつ符号付きの値
		public Distance ThicknessDiffHDRecord { get; private set; }

		// 計画値 θ
		public Distance DepthPlan { get; private set; }

		// θ
		public Distance DepthMeasure { get; private set; }

		// θ
		public Distance DepthRecord { get; private set; }

		// θ
		public Distance DepthDiffPlan
		{
			// Depth uses the same absolute-value comparison as thickness.
			get { return RoundCalc.Subtract(Abs(DepthMeasure), Abs(DepthPlan)); }
		}

		// θ
		public Distance DepthDiffRecord
		{
			get { return RoundCalc.Subtract(Abs(DepthMeasure), Abs(DepthRecord)); }
		}

		// θ 小数点以下表記
		public string DepthDiffPlanStr
		{
			get { return GetDepthDiffStr(DepthDiffPlan); }
		}

		// θ 小数点以下表記
		public string DepthDiffRecordStr
		{
			get { return GetDepthDiffStr(DepthDiffRecord); }
		}

		// 計画値 ∀
		public Distance XSectAreaPlan { get; set; }
		/// <summary>
		/// Unlike the other stored values, the area setters are public. Copy does not carry them,
		/// so they keep whatever was last assigned.
		/// </summary>
		public Distance XSectAreaMeasure { get; set; }
		public Distance XSectAreaRecord { get; set; }

		// ∀
		public Distance XSectAreaDiffPlan
		{
			get { return RoundCalc.Subtract(XSectAreaMeasure, XSectAreaPlan); }
		}

		// ∀
		public Distance XSectAreaDiffRecord
		{
			get { return RoundCalc.Subtract(XSectAreaMeasure, XSectAreaRecord); }
		}

		// ∀ 小数点以下表記
		public string XSectAreaDiffPlanStr
		{
			// Area differences are formatted with GetWidthDiffStr, the same helper as width.
			get { return GetWidthDiffStr(XSectAreaDiffPlan); }
		}

		// ∀ 小数点以下表記
		public string XSectAreaDiffRecordStr
		{
			get { return GetWidthDiffStr(XSectAreaDiffRecord); }
		}

		// 計画値 ζ
		public Distance CLLengthPlan { get; private set; }
		/// <summary>
		/// CL length adds an Inspect value beside plan, measure and record, with a matching Ref
		/// set.
		/// </summary>
		public Distance CLLengthMeasure { get; private set; }
		public Distance CLLengthRecord { get; private set; }
		public Distance CLLengthInspect { get; private set; }
		public Distance CLLengthPlanRef { get; private set; }
		public Distance CLLengthMeasureRef { get; private set; }
		public Distance CLLengthRecordRef { get; private set; }
		public Distance CLLengthInspectRef { get; private set; }

		// ζ
		public Distance CLLengthDiffPlan
		{
			get { return RoundCalc.Subtract(CLLengthMeasure, CLLengthPlan); }
		}

		// ζ
		public Distance CLLengthDiffRecord
		{
			// The record comparison is inspect minus record, not measure minus record, while the
			// plan comparison stays measure minus plan.
			get { return RoundCalc.Subtract(CLLengthInspect, CLLengthRecord); }
		}

		// CL長差異 小数点以下表記 ζ
		public string CLLengthDiffPlanStr
		{
			// The formatter also receives the section, so FormCtrlData must be non-null whenever
			// this is read.
			get { return GetCLLengthDiffStr(CLLengthDiffPlan, FormCtrlData.XSection); }
		}

		// CL長差異 小数点以下表記 ζ
		public string CLLengthDiffRecordStr
		{
			get { return GetCLLengthDiffStr(CLLengthDiffRecord, FormCtrlData.XSection); }
		}
		public Distance CLLengthDiffPlanRef
		{
			get { return RoundCalc.Subtract(CLLengthMeasureRef, CLLengthPlanRef); }
		}

		public Distance CLLengthDiffRecordRef
		{
			get { return RoundCalc.Subtract(CLLengthInspectRef, CLLengthRecordRef); }
		}

		// CL長差異 小数点以下表記
		public string CLLengthDiffPlanRefStr
		{
			get { return GetCLLengthDiffStr(CLLengthDiffPlanRef, FormCtrlData.XSection); }
		}

		// CL長差異 小数点以下表記
		public string CLLengthDiffRecordRefStr
		{
			get { return GetCLLengthDiffStr(CLLengthDiffRecordRef, FormCtrlData.XSection); }
		}

		// 計画値 ξ
		public Distance CumulativeDistPlan { get; private set; }
		/// <summary>
		/// Cumulative distance follows the CL length pattern: plan, measure, record and inspect,
		/// each with a Ref counterpart.
		/// </summary>
		public Distance CumulativeDistMeasure { get; private set; }
		public Distance CumulativeDistRecord { get; private set; }
		public Distance CumulativeDistInspect { get; private set; }

		public Distance CumulativeDistPlanRef { get; private set; }
		public Distance CumulativeDistMeasureRef { get; private set; }
		public Distance CumulativeDistRecordRef { get; private set; }
		public Distance CumulativeDistInspectRef { get; private set; }

		// *
		public Distance CumulativeDistDiffPlan
		{
			get { return RoundCalc.Subtract(CumulativeDistMeasure, CumulativeDistPlan); }
		}

		// *
		public Distance CumulativeDistDiffRecord
		{
			// Inspect minus record, as with CL length.
			get { return RoundCalc.Subtract(CumulativeDistInspect, CumulativeDistRecord); }
		}

		// * 小数点以下表記
		public string CumulativeDistDiffPlanStr
		{
			get { return GetCumulativeDistDiffStr(CumulativeDistDiffPlan); }
		}

		// * 小数点以下表記
		public string CumulativeDistDiffRecordStr
		{
			get { return GetCumulativeDistDiffStr(CumulativeDistDiffRecord); }
		}

		//* ξ
		public Distance CumulativeDistDiffPlanRef
		{
			get { return RoundCalc.Subtract(CumulativeDistMeasureRef, CumulativeDistPlanRef); }
		}

		// * ξ
		public Distance CumulativeDistDiffRecordRef
		{
			get { return RoundCalc.Subtract(CumulativeDistInspectRef, CumulativeDistRecordRef); }
		}

		// * 小数点以下表記
		public string CumulativeDistDiffPlanRefStr
		{
			get { return GetCumulativeDistDiffStr(CumulativeDistDiffPlanRef); }
		}

		// * 小数点以下表記
		public string CumulativeDistDiffRecordRefStr
		{
			get { return GetCumulativeDistDiffStr(CumulativeDistDiffRecordRef); }
		}

		// 標高差（計画値－対象点) η 
		public Distance CLDiffHeightPlan { get; private set; }
		public Distance CLDiffHeightMeasure { get; private set; }
		public Distance CLDiffHeightRecord { get; private set; }
		public Distance CLDiffHeightInspect { get; private set; }
		public Distance CLDiffHeightPlanRef { get; private set; }
		public Distance CLDiffHeightMeasureRef { get; private set; }
		public Distance CLDiffHeightRecordRef { get; private set; }
		public Distance CLDiffHeightInspectRef { get; private set; }

		// 計測 - 計画
		// η
		public Distance CLDiffHeightDiffPlan
		{
			get { return RoundCalc.Subtract(CLDiffHeightMeasure, CLDiffHeightPlan); }
		}

		// η
		public Distance CLDiffHeightDiffRecord
		{
			// Inspect minus record. The η strings below reuse the height formatter.
			get { return RoundCalc.Subtract(CLDiffHeightInspect, CLDiffHeightRecord); }
		}

		// η 小数点以下表記
		public string CLDiffHeightDiffPlanStr
		{
			get { return GetHeightDiffStr(CLDiffHeightDiffPlan); }
		}

		// η 小数点以下表記
		public string CLDiffHeightDiffRecordStr
		{
			get { return GetHeightDiffStr(CLDiffHeightDiffRecord); }
		}

		public Distance CLDiffHeightDiffPlanRef
		{
			get { return RoundCalc.Subtract(CLDiffHeightMeasureRef, CLDiffHeightPlanRef); }
		}

		public Distance CLDiffHeightDiffRecordRef
		{
			get { return RoundCalc.Subtract(CLDiffHeightInspectRef, CLDiffHeightRecordRef); }
		}

		// η 小数点以下表記
		public string CLDiffHeightDiffPlanRefStr
		{
			get { return GetHeightDiffStr(CLDiffHeightDiffPlanRef); }
		}

		// η 小数点以下表記
		public string CLDiffHeightDiffRecordRefStr
		{
			get { return GetHeightDiffStr(CLDiffHeightDiffRecordRef); }
		}
		/// <summary>
		/// Section line data for the planned and measured positions; Copy carries both across.
		/// </summary>
		public XSectionLineInfo XSectionLineInfoPlan { get; private set; }
		public XSectionLineInfo XSectionLineInfoMeasure { get; private set; }

		/// <summary>
		/// Returns false and changes nothing when the held data, the section or the composed point
		/// is null. Otherwise the data is set up for this section and item, and its list and
		/// inspection state are refreshed before CalcFormCtrl, so the calculation sees both.
		/// </summary>
		public bool Initialize(
		XSection xSection, // 断面成果
		FormCtrlSetup.FormCtrlXSectionType xSectionType, // 床掘
		FormControlMeasurePoint.MeasureSectionType workerType,
		ObveDex.Mobile.DBManager.FormCtrlItemType itemType,
		ComposedPoint composedPoint)
		{
			FormCtrlData data = FormCtrlData;
			if (data != null && xSection != null && composedPoint != null)
			{
				data.Initialize(xSection, xSectionType, workerType, itemType, composedPoint);
				// Both helpers take the data by ref and so can replace the instance, which is why
				// the local is written back to FormCtrlData at the end.
				UpdateDataList(ref data);
				CheckInspectSurveyResults(ref data);
				CalcFormCtrl(data);
				FormCtrlData = data;

				return true;
			}
			return false;
		}

		/// <summary>
		/// Re-runs preparation and calculation for data already held, without a new section.
		/// ExtraFormControl points also get their composed point rebuilt first.
		/// </summary>
		public bool Initialize()
		{
			FormCtrlData data = FormCtrlData;
			if (data != null)
			{
				UpdateDataList(ref data);
				CheckInspectSurveyResults(ref data);
				if (data.WorkerType == FormControlMeasurePoint.MeasureSectionType.ExtraFormControl)
				{
					// Must come before CalcFormCtrl, because the calculation reads
					// data.ComposedPoint, which this call overwrites.
					CalcUserXSectionPrm(ref data);
				}
				CalcFormCtrl(data);
				FormCtrlData = data;

				return true;
			}
			return false;
		}

		/// <summary>
		/// 構成点情報セット (ユーザ登録)
		/// </summary>
		/// <returns>true:成功 false:失敗</returns>
		internal static bool CalcUserXSectionPrm(ref FormCtrlData data)
		{
			// Returns true for any non-null data, whether or not a point was found or a height
			// computed.
			if (data != null)
			{
				// Height items get a built point. Its plan height is interpolated at the measure
				// point's CL length, it sits at the surveyed N and E with that height as Z, and it
				// carries the measure point's CL length and target code.
				if (data.ItemUserType == FormCtrlItemUserType.Height)
				{
					// 標高計算
					Distance height = Distance.DataEmpty;
					// The returned flag is not checked. Every failing path sets height to
					// Distance.DataEmpty, and that value goes into the point as it is.
					CalcFormUserHeight(data, ref height);

					ComposedPoint pnt = new ComposedPoint();
					pnt.Coordinate = new Coordinate();
					Coordinate c = data.FormControlMeasurePoint.SurveyCoordinate.Coordinate;
					pnt.Coordinate =  new Coordinate((double)c.N, (double)c.E, (double)height);
					pnt.Height = height;
					pnt.CLLength = data.FormControlMeasurePoint.CLLength;
					pnt.Code = data.FormControlMeasurePoint.TargetPointCode;
					data.ComposedPoint.SetComposedPoint(pnt);
				}
				else
				{
					// Other items take the section's composed point whose code equals the target
					// code. Find returns the first match; with no match, the current composed
					// point is left as it was.
					string name = data.FormControlMeasurePoint.TargetPointCode;
					ComposedPoint pnt = data.XSection.ComposedPoints.Find(input => input.Code == name);
					if(pnt != null)
					{
						data.ComposedPoint.SetComposedPoint(pnt);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Interpolates the plan height at clLength on the section computed at coord and returns
		/// coord.Z minus that height; heightPlan receives the plan height. Any section status
		/// except Fail is accepted. Distance.DataEmpty is returned when the section is Fail or
		/// interpolation reports false.
		/// </summary>
		public static Distance CalcFormUserHeight(DataCenter dc, Coordinate coord, Distance clLength, out Distance heightPlan)
		{
			heightPlan = Distance.DataEmpty;
			XSection xSection = new XSection();
			if (XSectionControlEx.CalcXSection(dc, coord, xSection) != CalcResultStatus.Fail)
			{
				// The nested initializer sets CLLength on the FormControlMeasurePoint that the new
				// FormCtrlData already holds, rather than creating one. This temporary data exists
				// only to feed the interpolation.
				if (CalcFormUserHeight(new FormCtrlData(dc) { XSection = xSection, FormControlMeasurePoint = { CLLength = clLength } }, ref heightPlan))
				{
					return RoundCalc.Subtract(coord.Z,heightPlan);
				}
			}
			return Distance.DataEmpty;
		}

		// ユーザ登録 Height計算
		private static bool CalcFormUserHeight(FormCtrlData data, ref Distance heightPlan)
		{

			// Interpolates linearly between two composed points along CL length. When the CL
			// length is outside every bracketed pair, it extrapolates from an outer pair.
			if (IsExsit_ComposedPoints(data.XSection))
			{
				// With points at CL -5, 0, 5 and heights 10, 12, 11, CL 2 gives index 1 (0 <= 2 <
				// 5), so the pair is CL 0 and CL 5.
				int lowIndex = SearchCLLength(data.XSection.ComposedPoints, data.FormControlMeasurePoint.CLLength);
				int highIndex = lowIndex + 1;
				if (lowIndex != -1)
				{
					// When the lower point has negative CL, the pair is swapped so that the point
					// with the larger CL becomes the base. The line is the same either way: at CL
					// -3, with base CL 0 (12) and CL -5 (10), (10 - 12) * (-3 - 0) / (-5 - 0) + 12
					// = 10.8.
					if ((double)data.XSection.ComposedPoints[lowIndex].CLLength < 0)
					{
						highIndex = lowIndex;
						lowIndex = highIndex + 1;
					}
				}
				else
				{
					if (0 < data.XSection.ComposedPoints.Count)
					{
						// A CL length before the first point is extrapolated from the first two
						// points, with point 0 as high and point 1 as base.
						if ((double)data.FormControlMeasurePoint.CLLength < (double)data.XSection.ComposedPoints[0].CLLength)
						{
							lowIndex = 1;
							highIndex = 0;
						}
						else
						{
							// Otherwise the point with the largest CL above zero becomes high and
							// its predecessor the base. If no point has CL above zero, highIndex
							// keeps 0 from above and lowIndex becomes -1.
							Distance cLLength = 0;
							for (int ii = 0; ii < data.XSection.ComposedPoints.Count; ii++)
							{
								if ((double)cLLength < (double)data.XSection.ComposedPoints[ii].CLLength)//納り高
								{
									cLLength = data.XSection.ComposedPoints[ii].CLLength;
									highIndex = ii;
								}
							}
							lowIndex = highIndex - 1;
						}
					}
					else
					{
						// An empty list reports success with no height, unlike the other failures,
						// which return false.
						heightPlan = Distance.DataEmpty;
						return true;
					}
				}

				ComposedPoint lowComPoint = GetComposedPoint(data, lowIndex);
				ComposedPoint highComPoint = GetComposedPoint(data, highIndex);

				// Both ends must resolve to points; otherwise control falls through to the
				// DataEmpty result below.
				if (lowComPoint != null && highComPoint != null)
				{
					Distance heightDiff = highComPoint.Height - lowComPoint.Height;
					Distance cLLengthDiff = highComPoint.CLLength - lowComPoint.CLLength;
					Distance diffCLLength = data.FormControlMeasurePoint.CLLength - lowComPoint.CLLength;
					// Two points at the same CL length would divide by zero, so that case returns
					// false instead.
					if (cLLengthDiff == 0)
					{
						heightPlan = Distance.DataEmpty;
						return false;
					}
					// From the earlier example, CL 2 between CL 0 (12) and CL 5 (11) gives -1 * 2
					// / 5 + 12 = 11.6.
					heightPlan = heightDiff * diffCLLength / cLLengthDiff + lowComPoint.Height;
					return true;
				}
			}

			heightPlan = Distance.DataEmpty;
			return false;
		}

		// CL長を探査
		private static int SearchCLLength(List<ComposedPoint> pntList, Distance clLength)
		{
			// Returns the first index ii with CL[ii] <= clLength < CL[ii+1], which presumes
			// ascending CL order. A null, empty or one-item list, an empty clLength, or a value at
			// or beyond the last point's CL gives -1.
			if (pntList != null && clLength != Distance.DataEmpty)
			{
				for (int ii = 0; ii < pntList.Count - 1; ii++)
				{
					if (((double)pntList[ii].CLLength <= (double)clLength) &&
						((double)clLength < (double)pntList[ii + 1].CLLength))
					{
						return ii;
					}
				}
			}
			return -1;
		}

		// composedPoint 取得
		private static ComposedPoint GetComposedPoint(FormCtrlData data, int index)
		{
			if (data != null && data.XSection != null && data.XSection.ComposedPoints != null)
			{
				return Util.Find(data.XSection.ComposedPoints, index);
			}
			return null;
		}

		// ComposedPoints 存在確認
		private static bool IsExsit_ComposedPoints(XSection xSection)
		{
			// True for an empty list as well; the caller handles emptiness.
			return xSection != null && xSection.ComposedPoints != null;
		}

		/// <summary>
		/// Turns the shot into a survey coordinate, stores the result of RawDataTool.GetNewInstance
		/// on the input, and fills formControlMeasurePoint through a temporary view. Returns false
		/// when the input, its DataCenter or its composed point is null, or the coordinate cannot
		/// be built.
		/// </summary>
		public static bool CalcFormControlMeasurePoint(FormCtrlData input, string pointName, BaseRawData rawData, ref FormControlMeasurePoint formControlMeasurePoint)
		{
			if (input != null && input.DataCenter != null && input.ComposedPoint != null)
			{
				SurveyCoordinate svCoord = new SurveyCoordinate();
				if (GetSurveyCoordinate(input.DataCenter, pointName, rawData, ref svCoord))
				{
					// RawData is replaced before the calculation, so it is set even if no view
					// results.
					input.RawData = RawDataTool.GetNewInstance(rawData);
					return CalcFormControlMeasurePoint(input, rawData, svCoord, ref formControlMeasurePoint)!=null; // 計算
				}
			}
			return false;
		}
		/// <summary>
		/// Needs a data center with a current station and a raw shot; the coordinate comes from
		/// GetTargetCoordinate(rawData, false). A null or empty point name is stored as an empty
		/// string.
		/// </summary>
		private static bool GetSurveyCoordinate(DataCenter dataCenter, string pointName, BaseRawData rawData, ref SurveyCoordinate svCoord)
		{
			if (dataCenter != null && dataCenter.CurrentStation != null && rawData != null)
			{
				svCoord.Coordinate = dataCenter.GetTargetCoordinate(rawData, false);
				svCoord.PointName = string.IsNullOrEmpty(pointName) ? string.Empty : pointName;
				return true;
			}
			return false;
		}


		/// <summary>
		/// The new view shares the input object, so setting the survey coordinate on its
		/// FormCtrlData also changes input. After CalcFormCtrl, the coordinate, worker type, CL
		/// length, planned and measured cumulative distances and the shot's timestamp go into
		/// formControlMeasurePoint. Returns null when any argument is null.
		/// </summary>
		private static FormCtrlView CalcFormControlMeasurePoint(FormCtrlData input, BaseRawData rawData, SurveyCoordinate svCoord, ref FormControlMeasurePoint formControlMeasurePoint)
		{
			if (input != null && svCoord != null && rawData != null && formControlMeasurePoint != null)
			{
				FormCtrlView dataItem = new FormCtrlView(input);
				dataItem.FormCtrlData.FormControlMeasurePoint.SurveyCoordinate = svCoord;
				dataItem.CalcFormCtrl(dataItem.FormCtrlData);
				formControlMeasurePoint.SurveyCoordinate = svCoord;
				formControlMeasurePoint.Type = input.WorkerType;
				// A measured CL length of DataEmpty leaves the existing CL length in place.
				if (dataItem.CLLengthMeasure != Distance.DataEmpty)
				{
					formControlMeasurePoint.CLLength = dataItem.CLLengthMeasure;
				}
				formControlMeasurePoint.ControlSectCumulative = dataItem.CumulativeDistPlan;
				formControlMeasurePoint.MeasureCumulative = dataItem.CumulativeDistMeasure;
				formControlMeasurePoint.TimeStamp = rawData.TimeStamp;
				return dataItem;
			}
			return null;
		}



		#region // ユーザ登録用

		/// <summary>
		/// For user registration: recomputes the section at the shot position and adopts the
		/// calculated values. It copies the values that Copy lists.
		/// </summary>
		public bool CalcFormCtrlUserXSection(BaseRawData rawData)
		{
			// dataItem starts as this and is replaced by the view computed on the new section.
			// Copy then pulls that view's stored values into this instance, and the filled measure
			// point is put back on FormCtrlData.
			FormControlMeasurePoint formControlMeasurePoint = FormCtrlData.FormControlMeasurePoint;
			FormCtrlView dataItem = this;
			if (CalcFormUserMeasurePoint(FormCtrlData, string.Empty, rawData, ref formControlMeasurePoint, ref dataItem))
			{
				Copy(dataItem);
				this.FormCtrlData.FormControlMeasurePoint = formControlMeasurePoint;
				return true;
			}
			return false;
		}

		private static bool CalcFormUserMeasurePoint(FormCtrlData input, string pointName, BaseRawData rawData,
			ref FormControlMeasurePoint formControlMeasurePoint, ref FormCtrlView dataItem)
		{
			// Like the general path, except the section is recomputed at the surveyed coordinate
			// before calculating. Returns true only when that section calculation succeeds;
			// RawData is replaced even when it does not.
			if (input != null && input.DataCenter != null && input.ComposedPoint != null)
			{
				SurveyCoordinate svCoord = new SurveyCoordinate();
				if (GetSurveyCoordinate(input.DataCenter, pointName, rawData, ref svCoord))
				{
					input.RawData = RawDataTool.GetNewInstance(rawData);
					RoadPositionEx roadPositionEx = new RoadPositionEx();
					XSection xSection = input.XSection;
					if (GetXSection_User(input.DataCenter, svCoord.Coordinate, ref xSection, ref roadPositionEx))
					{
						// input.XSection changes only on success. On failure, the local may hold a
						// new section, but the input keeps its old one.
						input.XSection = xSection;
						dataItem = CalcFormControlMeasurePoint(input, rawData, svCoord, ref formControlMeasurePoint); // 計算
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Computes the section at the survey coordinate and hands back that section together with
		/// a RoadPositionEx wrapping a new RoadPosition. xSection is assigned whatever the status.
		/// Unlike the public CalcFormUserHeight, which accepts anything but Fail, this reports true
		/// only for CalcResultStatus.Success.
		/// </summary>
		private static bool GetXSection_User(DataCenter dataCenter, Coordinate coordSV, ref XSection xSection, ref RoadPositionEx roadPositionEx)
		{
			if (dataCenter != null)
			{
				XSection _xSection = new XSection();
				RoadPosition roadPosition = new RoadPosition();
				CalcResultStatus status = XSectionControlEx.CalcXSection(dataCenter, coordSV, ref _xSection);
				if (roadPosition == null)
				{
					xSection = new XSection();
				}
				else
				{
					RoadPositionEx temp = new RoadPositionEx(roadPosition);
					roadPositionEx = temp;
					xSection = _xSection;
				}
				return status == CalcResultStatus.Success;
			}
			return false;
		}

		/// <summary>
		/// Copies the stored plan, measure, record, inspect, ref and section line values. The difference
		/// properties are computed from these, so they follow automatically.
		/// </summary>
		private void Copy(FormCtrlView input)
		{
			// 高さ γ
			HeightPlan = input.HeightPlan;
			// The difference and string properties need no copying because they derive from these.
			// The area values and IsIncludeThickness are not part of the copy.
			HeightMeasure = input.HeightMeasure;
			HeightRecord = input.HeightRecord;
			HeightPlanRef = input.HeightPlanRef;
			HeightMeasureRef = input.HeightMeasureRef;
			HeightRecordRef = input.HeightRecordRef;

			// 幅 δ
			WidthPlan = input.WidthPlan;
			WidthMeasure = input.WidthMeasure;
			WidthRecord = input.WidthRecord;

			// 長さ ε
			LengthPlan = input.LengthPlan;
			LengthMeasure = input.LengthMeasure;
			LengthRecord = input.LengthRecord;

			// 厚さ λ
			ThicknessPlan = input.ThicknessPlan;
			ThicknessMeasure = input.ThicknessMeasure;
			ThicknessRecord = input.ThicknessRecord;

			// Depth and the signed thickness differences travel with the thickness values.
			DepthPlan = input.DepthPlan;
			DepthMeasure = input.DepthMeasure;
			DepthRecord = input.DepthRecord;
			ThicknessDiffHDPlan = input.ThicknessDiffHDPlan;
			ThicknessDiffHDRecord = input.ThicknessDiffHDRecord;

			// ζ
			CLLengthPlan = input.CLLengthPlan;
			CLLengthMeasure = input.CLLengthMeasure;
			CLLengthRecord = input.CLLengthRecord;
			CLLengthInspect = input.CLLengthInspect;
			CLLengthPlanRef = input.CLLengthPlanRef;
			CLLengthMeasureRef = input.CLLengthMeasureRef;
			CLLengthRecordRef = input.CLLengthRecordRef;
			CLLengthInspectRef = input.CLLengthInspectRef;

			// ξ
			CumulativeDistPlan = input.CumulativeDistPlan;
			CumulativeDistMeasure = input.CumulativeDistMeasure;
			CumulativeDistRecord = input.CumulativeDistRecord;
			CumulativeDistInspect = input.CumulativeDistInspect;
			CumulativeDistPlanRef = input.CumulativeDistPlanRef;
			CumulativeDistMeasureRef = input.CumulativeDistMeasureRef;
			CumulativeDistRecordRef = input.CumulativeDistRecordRef;
			CumulativeDistInspectRef = input.CumulativeDistInspectRef;

			// η
			CLDiffHeightPlan = input.CLDiffHeightPlan;
			CLDiffHeightMeasure = input.CLDiffHeightMeasure;
			CLDiffHeightRecord = input.CLDiffHeightRecord;
			CLDiffHeightInspect = input.CLDiffHeightInspect;
			CLDiffHeightPlanRef = input.CLDiffHeightPlanRef;
			CLDiffHeightMeasureRef = input.CLDiffHeightMeasureRef;
			CLDiffHeightRecordRef = input.CLDiffHeightRecordRef;
			CLDiffHeightInspectRef = input.CLDiffHeightInspectRef;

			XSectionLineInfoPlan = input.XSectionLineInfoPlan;
			XSectionLineInfoMeasure = input.XSectionLineInfoMeasure;
		}
		#endregion

		#region // 一般登録

		/// <summary>
		/// Builds the survey coordinate with no point name, stores RawData and the coordinate on
		/// the held data, then recalculates this view in place. Returns false and changes nothing
		/// when the data center, its current station or rawData is missing; FormCtrlData itself
		/// must be non-null.
		/// </summary>
		public bool CalcFormCtrl(BaseRawData rawData)
		{
			SurveyCoordinate svCoord = new SurveyCoordinate();
			if (GetSurveyCoordinate(FormCtrlData.DataCenter, string.Empty, rawData, ref svCoord))
			{
				FormCtrlData.RawData = RawDataTool.GetNewInstance(rawData);
				FormCtrlData.FormControlMeasurePoint.SurveyCoordinate = svCoord;
				CalcFormCtrl(FormCtrlData); // 計算

				return true;
			}
			return false;
		}

		#endregion
		public void CalcFormCtrl(FormCtrlData data)
		{
			// Unpacks data for the seven-argument overload: the composed point and its Ref, the
			// measure point's survey coordinate, CoordWorkerRef, CoordRec, CoordRecRef and the
			// section. data must be non-null.
			CalcFormCtrl(data.ComposedPoint, data.ComposedPointRef, data.FormControlMeasurePoint.SurveyCoordinate, data.CoordWorkerRef, data.CoordRec, data.CoordRecRef, data.XSection);
		}
	}
}
