/*
 * Builds the detail rows shown for a form-control survey point, pairing plan values with recorded
 * values and the rounded difference between them, and tints rows light blue or light pink
 * according to whether a difference lies within configured tolerances. AddListForSurvey reads the
 * parameters, then AddListForSurveyMain clears the list and picks either the control layout in
 * AddList_Detail or the inspect path. Every check helper colors only the last row in the list, so
 * each check must run right after the difference row it judges is added. The distance helpers
 * return Distance.DataEmpty when a needed coordinate component is empty, and the diff-string
 * helpers turn a signed difference into a direction word. CalcFormUserCoord replaces a measured
 * point's N and E with an intersection computed from a line through given points, then recomputes
 * its offset and cumulative distance.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.DBManager;
using System.Collections.Generic;
using System.Drawing;

namespace ObveDex.Mobile.App
{
  public partial class FormCtrlView
  {
    /// <summary>
    /// Tints the last row of listView. An empty diff counts as a pass (light blue); otherwise the
    /// range check against dataLo..dataHi chooses blue or pink. Example: lo -0.03, hi 0.05 and data
    /// 0.04 gives blue, while data 0.06 gives pink.
    /// </summary>
    private static void CheckData(Distance data, Distance dataLo, Distance dataHi, ref List<BaseViewObject> listView)
    {
      // An empty difference is not judged, so it gets the passing color rather than pink.
      if (data == Distance.DataEmpty)
      {
        SetBackColor(Color.LightBlue, ref listView);
        return;
      }
      SetBackColor(Compare(dataLo, dataHi, data), ref listView);
    }

    /// <summary>
    /// Like CheckData, but the difference is judged by Compare_ZeroAccept against the single upper
    /// bound dataRef on its absolute value. Empty data is still shown as passing.
    /// </summary>
    private static void CheckData_ZeroAccept(Distance data, Distance dataRef, ref List<BaseViewObject> listView)
    {
      if (data == Distance.DataEmpty)
      {
        SetBackColor(Color.LightBlue, ref listView);
        return;
      }
      SetBackColor(Compare_ZeroAccept(dataRef, data), ref listView);
    }

    /// <summary>
    /// バックカラー設定
    /// </summary>
    private static void SetBackColor(bool mode, ref List<BaseViewObject> listView)
    {
      // true maps to LightBlue (within tolerance) and false maps to LightPink.
      SetBackColor(mode ? Color.LightBlue : Color.LightPink, ref listView);
    }

    /// <summary>
    /// バックカラー設定
    /// </summary>
    private static void SetBackColor(Color input, ref List<BaseViewObject> listView)
    {
      // With a null list nothing is colored and no exception is raised here.
      if (listView == null) return;

      // 最後のデータにバックカラーを設定する
      var obj = Util.Find(listView, listView.Count - 1);

      // Only the element at the last index is colored, so the color lands on the row added most
      // recently. Adding rows between a diff row and its check would color the wrong row.
      if (obj != null)
      {
        obj.BackColor = input;
      }
    }

    /// <summary>
    /// Joins two codes as "a-b" only when both are non-empty, e.g. ("P1","P2") gives "P1-P2" and
    /// ("P1","") gives "". A null argument is not equal to string.Empty, so it passes the test and
    /// concatenates as an empty piece, e.g. (null,"P2") gives "-P2".
    /// </summary>
    private static string AddString(string a, string b)
    {
      if (a != string.Empty && b != string.Empty)
        return a + "-" + b;
      else
        return  string.Empty;
    }

    /// <summary>
    /// 範囲比較
    /// </summary>
    /// <param name="inputLo">対象者下限</param>
    /// <param name="inputHi">対象者上限</param>
    /// <param name="input">対象者</param>
    /// <returns></returns>
    public static bool Compare(Distance inputLo, Distance inputHi, Distance input)
    {
      // Each bound is optional. With both present the range is inclusive on both ends, with one
      // present only that side is tested, and with neither every input passes. input itself is not
      // tested for DataEmpty, so callers screen it first, as CheckData does. Example: lo empty, hi
      // 0.05 and input -1.2 gives true because only the upper bound applies.
      if (inputLo != Distance.DataEmpty && inputHi != Distance.DataEmpty)
        return inputLo <= input && input <= inputHi;
      else if (inputLo == Distance.DataEmpty && inputHi != Distance.DataEmpty)
        return input <= inputHi;
      else if (inputLo != Distance.DataEmpty && inputHi == Distance.DataEmpty)
        return inputLo <= input;
      else
        return true;
    }

    /// <summary>
    /// 範囲比較（半開）
    /// </summary>
    /// <param name="inputHi">上限</param>
    /// <param name="input">対象者</param>
    /// <returns></returns>
    public static bool Compare(Distance inputHi, Distance input)
    {
      // This public form always passes mode false, so a zero upper bound accepts every input.
      return Compare(inputHi, input, false);
    }

    /// <summary>
    /// 範囲比較（半開）
    /// </summary>
    /// <param name="inputHi">上限</param>
    /// <param name="input">対象者</param>
    /// <returns></returns>
    private static bool Compare(Distance inputHi, Distance input, bool mode)
    {
      // An empty upper bound fails every input, unlike the three-bound Compare, where a missing
      // bound is ignored.
      if (inputHi == Distance.DataEmpty) return false;
      
      // A zero bound is a special case rather than a demand that Abs(input) <= 0: mode false
      // accepts and mode true rejects.
      if (inputHi == 0)
      {
        if (mode)
          return false;
        else
          return true;
      }

      // Symmetric tolerance on magnitude. inputHi 0.1 with input -0.07 gives 0.07 <= 0.1, which is
      // true; input 0.12 gives false.
      return Abs(input) <= inputHi;
    }

    /// <summary>
    /// Tolerance check on magnitude in which a zero bound has no special meaning, unlike the
    /// private Compare. After rounding, a zero bound passes only an input that rounds to zero.
    /// </summary>
    private static bool Compare_ZeroAccept(Distance inputHi, Distance input)
    {
      // Both sides are rounded first, so a value that rounds to the bound compares as equal to it.
      input = RoundCalc.Round(input);
      inputHi = RoundCalc.Round(inputHi);

      // The emptiness test runs on the rounded bound, and an empty bound fails every input.
      if (inputHi == Distance.DataEmpty) return false;

      return Abs(input) <= inputHi;
    }

    /// <summary>
    /// ２次元距離取得
    /// </summary>
    /// <param name="coordRef"></param>
    /// <param name="coordSv"></param>
    /// <returns></returns>
    internal static Distance CalcHD(Coordinate coordRef, Coordinate coordSv)
    {
      // Horizontal distance needs only N and E. If either point lacks one of them, DataEmpty is
      // returned instead of a distance, and callers must check for it.
      if (!CheckCoordinate2D(coordRef)) return Distance.DataEmpty;
      if (!CheckCoordinate2D(coordSv)) return Distance.DataEmpty;

      return coordRef.CalcHorizontalDistance(coordSv);
    }

    /// <summary>
    /// ２次元距離取得
    /// </summary>
    /// <param name="coordRef"></param>
    /// <param name="coordSv"></param>
    /// <returns></returns>
    private static Distance CalcHD(SurveyCoordinate coordRef, SurveyCoordinate coordSv)
    {
      // Unwraps each SurveyCoordinate to its Coordinate and applies the same N/E requirement.
      return CalcHD(coordRef.Coordinate, coordSv.Coordinate);
    }

    /// <summary>
    /// 計測時の設定上で距離算出
    /// </summary>
    /// <param name="coordRef"></param>
    /// <param name="coordSv"></param>
    /// <returns></returns>
    private static Distance CalcSD(Coordinate coordRef, Coordinate coordSv)
    {
      // Slope distance uses all three components, so Z must also be present on both points;
      // otherwise the result is DataEmpty.
      if (!CheckCoordinate3D(coordRef)) return Distance.DataEmpty;
      if (!CheckCoordinate3D(coordSv)) return Distance.DataEmpty;

      return coordRef.CalcSlopeDistance(coordSv);
    }

    /// <summary>
    /// 計測時の設定上で距離算出
    /// </summary>
    /// <param name="coordRef"></param>
    /// <param name="coordSv"></param>
    /// <returns></returns>
    private static Distance CalcSD(SurveyCoordinate coordRef, SurveyCoordinate coordSv)
    {
      return CalcSD(coordRef.Coordinate, coordSv.Coordinate);
    }

    /// <summary>
    /// 計測時の設定上で高低差算出
    /// </summary>
    /// <param name="coordRef"></param>
    /// <param name="coordSvy"></param>
    /// <returns></returns>
    private static Distance CalcVD(Coordinate coordRef, Coordinate coordSvy)
    {
      // Same 3D requirement as CalcSD: a point without Z yields DataEmpty rather than a height
      // difference.
      if (!CheckCoordinate3D(coordRef)) return Distance.DataEmpty;
      if (!CheckCoordinate3D(coordSvy)) return Distance.DataEmpty;

      return coordRef.CalcVerticalDistance(coordSvy);
    }

    private static Distance CalcVD(SurveyCoordinate coordRef, SurveyCoordinate coordSvy)
    {
      return CalcVD(coordRef.Coordinate, coordSvy.Coordinate);
    }

    private static bool CheckCoordinate2D(Coordinate coord)
    {
      // A coordinate is 2D-valid only when both N and E are non-empty; Z is ignored here.
      if (coord.N != Distance.DataEmpty && coord.E != Distance.DataEmpty)
      {
        return true;
      }
      return false;
    }

    private static bool CheckCoordinate3D(Coordinate coord)
    {
      // 3D validity builds on the 2D test and adds Z.
      if (!CheckCoordinate2D(coord)) return false;
      if (coord.Z != Distance.DataEmpty)
      {
        return true;
      }
      return false;
    }

    internal static string GetHeightDiffStr(Distance data)
    {
      // A positive rounded difference gets the Height word and a negative one gets Low; zero or
      // empty gives an empty string.
      return CreateDiffStr(data, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Height, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Low);
    }

    private static string CreateDiffStr(Distance data, string strBig, string strSmall)
    {
      string result = string.Empty;
      // Rounding happens before the zero test, so a difference that rounds to zero gets no
      // direction word.
      data = RoundCalc.Round(data);

      // Zero and empty both return string.Empty, so callers cannot tell the two apart from the
      // word alone.
      if (data == 0 || data == Distance.DataEmpty)
        return result;
      else if (data > 0)
        return strBig;
      else
        return strSmall;
    }

    private static string GetWidthDiffStr(Distance data)
    {
      return CreateDiffStr(data, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Wide, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Narrow);
    }

    private static string GetLengthDiffStr(Distance data)
    {
      return CreateDiffStr(data, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Long, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Short);
    }

    private static string GetThicknessDiffStr(Distance data)
    {
      return CreateDiffStr(data, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Thick, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Thin);
    }

    private static string GetDepthDiffStr(Distance data)
    {
      return CreateDiffStr(data, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Deep, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Shallow);
    }

    internal static string GetCLLengthDiffStr(Distance data, XSection xSection)
    {
      // For river structure types the sign is flipped before labeling. A difference of 0.2
      // therefore reads Right normally, but becomes -0.2 on a river cross section and reads Left.
      // A null xSection is treated as not river.
      return CreateDiffStr((IsStructureTypeRiver(xSection) ? -1 : 1) * data, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Right, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Left);
    }

    private static bool IsStructureTypeRiver(XSection xSection)
    {
      // Only River and PaviorRiver count as river. A null xSection returns false before
      // StructureType is read.
      return xSection != null && (xSection.StructureType == StructureType.River || xSection.StructureType == StructureType.PaviorRiver);
    }

    /// <summary>
    /// A positive difference gets the Back word and a negative one gets Front.
    /// </summary>
    internal static string GetCumulativeDistDiffStr(Distance data)
    {
      return CreateDiffStr(data, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Back, ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrl_Front);
    }

    /// <summary>
    /// 出来形出力
    /// </summary>
    public void AddListForSurvey(ref List<BaseViewObject> listView_Detail)
    {
      // 出来形出力（計測）
      FormCtrlPrmIO.Read();
      // Parameters are read first, so the tolerance checks made while building rows use the values
      // just loaded into FormCtrlPrmIO.
      AddListForSurveyMain(FormCtrlData, ref listView_Detail);
    }

    /// <summary>
    /// 出来形出力
    /// </summary>
    private void AddListForSurveyMain(FormCtrlData data, ref List<BaseViewObject> listView_Detail)
    {
      // The list is cleared, so each call rebuilds it from scratch rather than appending.
      listView_Detail.Clear();

      switch (data.XSectionType)
      {
        // Any unrecognized XSectionType falls through with Control to the plain detail layout.
        default:
        case FormCtrlSetup.FormCtrlXSectionType.Control:
          AddList_Detail(data, ref listView_Detail);
          return;
        case FormCtrlSetup.FormCtrlXSectionType.Inspect:
          // data is passed by ref, so UpdateDataList may replace the local reference used by the
          // calls that follow.
          UpdateDataList(ref data);
          // The form-control values are computed and the inspect layout built only when the
          // inspect results check passes. Otherwise the control layout is shown instead.
          if (CheckInspectSurveyResults(ref data))
          {
            CalcFormCtrl(data);
            AddList_Inspect_Detail(data, ref listView_Detail, true);
            return;
          }
          else
          {
            AddList_Detail(data, ref listView_Detail);
            return;
          }
      }
    }

    private void AddList_Detail(FormCtrlData data, ref List<BaseViewObject> listView)
    {
      var detail = new ViewDetail();

      // Item-specific rows come first. Each section adds a bracketed header and a plan row, and
      // only when a record exists, a record row and a difference row followed by its tolerance
      // check. An ItemType with no case adds nothing here and goes straight to the common
      // sections.
      switch (data.ItemType)
      {
        case FormCtrlItemType.Height:
          #region 標高

          detail = new ViewDetail();
          detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.CommonDetail_Elevation);
          // The elevation header shows only Code, while the other items join Code and CodeRef
          // through AddString.
          detail.TextData = Code;
          detail.TextSub = string.Empty;
          listView.Add(detail);

          detail = new ViewDetail();
          detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
          detail.TextData = AppResources.ToString(HeightPlan);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          if (HeightRecord != Distance.DataEmpty)
          {
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
            detail.TextData = AppResources.ToString(HeightRecord);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // The difference is record minus plan, so a positive value means above plan. Example:
            // plan 12.350 and record 12.372 give 0.022, labeled with the Height word.
            var diff = RoundCalc.Subtract(HeightRecord, HeightPlan);
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(diff, GetHeightDiffStr(diff));
            listView.Add(detail);

            // This check must follow the Add of the diff row, because the color goes onto the last
            // row.
            CheckData(diff, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);
          }

          #endregion
          break;
        case FormCtrlItemType.Width:
          #region 幅員

          detail = new ViewDetail();
          detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.CommonRoad_Width);
          detail.TextData = AddString(Code, CodeRef);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          detail = new ViewDetail();
          detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
          detail.TextData = AppResources.ToString(WidthPlan);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          if (WidthRecord != Distance.DataEmpty)
          {
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
            detail.TextData = AppResources.ToString(WidthRecord);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            var diff = RoundCalc.Subtract(WidthRecord, WidthPlan);
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(diff, GetWidthDiffStr(diff));
            listView.Add(detail);

            // Width uses its own low/high pair, and a bound left empty in the parameters leaves
            // that side unchecked.
            CheckData(diff, FormCtrlPrmIO.DiffWidthLo, FormCtrlPrmIO.DiffWidthHi, ref listView);
          }

          #endregion
          break;
        case FormCtrlItemType.SlopeLength:
          #region 法長

          detail = new ViewDetail();
          detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.CommonRoad_SlopeLength);
          detail.TextData = AddString(Code, CodeRef);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          detail = new ViewDetail();
          detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
          detail.TextData = AppResources.ToString(LengthPlan);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          if (LengthRecord != Distance.DataEmpty)
          {
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
            detail.TextData = AppResources.ToString(LengthRecord);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            var diff = RoundCalc.Subtract(LengthRecord, LengthPlan);
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(diff, GetLengthDiffStr(diff));
            listView.Add(detail);

            // Slope length is judged by CheckLengthDiff, given the whole data and parameter
            // object, instead of the low/high range check. The returned bool chooses blue or pink
            // for the diff row.
            SetBackColor(CheckLengthDiff(data, FormCtrlPrmIO, false), ref listView);
          }

          #endregion
          break;
        case FormCtrlItemType.Thickness:
          #region 厚さ

          detail = new ViewDetail();
          detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Thickness);
          detail.TextData = AddString(Code, CodeRef);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          detail = new ViewDetail();
          detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
          // Thickness is shown as a magnitude, so a stored sign does not appear in the plan or
          // record rows.
          detail.TextData = AppResources.ToStringAbs(ThicknessPlan);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          if (ThicknessRecord != Distance.DataEmpty)
          {
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
            detail.TextData = AppResources.ToStringAbs(ThicknessRecord);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // Comparing magnitudes makes the sign of the stored values irrelevant. Plan -0.200 and
            // record -0.230 give 0.230 - 0.200 = 0.030, labeled Thick.
            var diff = RoundCalc.Subtract(Abs(ThicknessRecord), Abs(ThicknessPlan));
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(diff, GetThicknessDiffStr(diff));
            listView.Add(detail);

            CheckData(diff, FormCtrlPrmIO.DiffThicknessLo, FormCtrlPrmIO.DiffThicknessHi, ref listView);
          }

          // The horizontal-difference row does not depend on ThicknessRecord and appears whenever
          // its own record exists.
          if (ThicknessDiffHDRecord != Distance.DataEmpty)
          {
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_DiffHD;
            detail.TextData = AppResources.ToString(ThicknessDiffHDRecord);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // A new FormCtrlPrmIO is created and read here rather than using the FormCtrlPrmIO
            // property. Its DiffThicknessHD then serves as a single bound on the magnitude of the
            // horizontal difference.
            var prmIO = new FormCtrlPrmIO();
            prmIO.Read();
            // With a DiffThicknessHD of zero, only a difference that rounds to zero passes; an
            // empty setting fails every value.
            CheckData_ZeroAccept(ThicknessDiffHDRecord, prmIO.DiffThicknessHD, ref listView);
          }
          #endregion
          break;
        case FormCtrlItemType.Depth:
          #region 深さ

          detail = new ViewDetail();
          detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Depth);
          detail.TextData = AddString(Code, CodeRef);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          detail = new ViewDetail();
          detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
          detail.TextData = AppResources.ToStringAbs(DepthPlan);
          detail.TextSub = string.Empty;
          listView.Add(detail);

          if (DepthRecord != Distance.DataEmpty)
          {
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
            detail.TextData = AppResources.ToStringAbs(DepthRecord);
            detail.TextSub = string.Empty;
            listView.Add(detail);

            // Depth compares magnitudes as thickness does, so a positive difference means deeper
            // than planned in absolute terms and gets the Deep word.
            var diff = RoundCalc.Subtract(Abs(DepthRecord), Abs(DepthPlan));
            detail = new ViewDetail();
            detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
            detail.TextData = ToString(diff, GetDepthDiffStr(diff));
            listView.Add(detail);

            CheckData(diff, FormCtrlPrmIO.DiffDepthLo, FormCtrlPrmIO.DiffDepthHi, ref listView);
          }

          #endregion
          break;
      }

      // The centerline width, cumulative distance and centerline height difference sections follow
      // for every item type.
      detail = new ViewDetail();
      detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.CommonRoad_CLWidth);
      detail.TextData = string.Empty;
      detail.TextSub = string.Empty;
      listView.Add(detail);

      detail = new ViewDetail();
      detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
      detail.TextData = AppResources.ToString(CLLengthPlan);
      detail.TextSub = string.Empty;
      listView.Add(detail);

      if (CLLengthRecord != Distance.DataEmpty)
      {
        detail = new ViewDetail();
        detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
        detail.TextData = AppResources.ToString(CLLengthRecord);
        detail.TextSub = string.Empty;
        listView.Add(detail);

        var diff = RoundCalc.Subtract(CLLengthRecord, CLLengthPlan);
        detail = new ViewDetail();
        detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
        // The direction word depends on the structure type of the cross section read from the
        // FormCtrlData property, not the data parameter, so river sections get mirrored Right/Left
        // wording.
        detail.TextData = ToString(diff, GetCLLengthDiffStr(diff, FormCtrlData.XSection));
        listView.Add(detail);

        // The centerline offset is checked against the single DiffCLLength value rather than a
        // low/high pair.
        CheckData(diff, FormCtrlPrmIO.DiffCLLength, ref listView);
      }

      detail = new ViewDetail();
      detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.CommonRoad_Cumulative);
      detail.TextData = string.Empty;
      detail.TextSub = string.Empty;
      listView.Add(detail);

      detail = new ViewDetail();
      detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
      detail.TextData = AppResources.ToString(CumulativeDistPlan);
      detail.TextSub = string.Empty;
      listView.Add(detail);

      if (CumulativeDistRecord != Distance.DataEmpty)
      {
        detail = new ViewDetail();
        detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
        detail.TextData = AppResources.ToString(CumulativeDistRecord);
        detail.TextSub = string.Empty;
        listView.Add(detail);

        var diff = RoundCalc.Subtract(CumulativeDistRecord, CumulativeDistPlan);
        detail = new ViewDetail();
        detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
        detail.TextData = ToString(diff, GetCumulativeDistDiffStr(diff));
        listView.Add(detail);

        // The cumulative distance difference is checked against DiffXSection.
        CheckData(diff, FormCtrlPrmIO.DiffXSection, ref listView);
      }

      detail = new ViewDetail();
      detail.TextMain = AddBrakets(ObveDex.Mobile.App.Properties.Resources.CommonRoad_CLDiffHeight);
      detail.TextData = string.Empty;
      detail.TextSub = string.Empty;
      listView.Add(detail);

      detail = new ViewDetail();
      detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Plan;
      detail.TextData = AppResources.ToString(CLDiffHeightPlan);
      detail.TextSub = string.Empty;
      listView.Add(detail);

      // The centerline height difference is displayed but not tolerance-checked, so this method
      // gives its diff row no color.
      if (CLDiffHeightRecord != Distance.DataEmpty)
      {
        detail = new ViewDetail();
        detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_Record;
        detail.TextData = AppResources.ToString(CLDiffHeightRecord);
        detail.TextSub = string.Empty;
        listView.Add(detail);

        var diff = RoundCalc.Subtract(CLDiffHeightRecord, CLDiffHeightPlan);
        detail = new ViewDetail();
        detail.TextMain = ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlView_DiffPlan;
        detail.TextData = ToString(diff, GetHeightDiffStr(diff));
        listView.Add(detail);
      }

      // The plan coordinate block is always added; the record block is added only when CoordRec
      // holds a coordinate.
      AddList_Coord(ObveDex.Mobile.App.Properties.Resources.CommonDetail_PlanCoord, string.Empty, data.ComposedPoint.Coordinate, ref listView);

      if(!data.CoordRec.IsEmpty())
        AddList_Coord(ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlList_CoordRecord, string.Empty, data.CoordRec.Coordinate, ref listView);
    }

    /// <summary>
    /// 出来形交点計算
    /// </summary>
    /// <param name="data"></param>
    /// <param name="pntList"></param>
    /// <returns></returns>
    public bool CalcFormUserCoord(FormCtrlData data, List<ComposedPoint> pntList)
    {
      // At least two points are required because the line runs from the first point to the last;
      // intermediate points are not used. A null or too-short list shows a warning and returns
      // false with data unchanged.
      if (pntList == null || pntList.Count < 2)
      {
        MesBox.ShowWarning(ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlMessage_NoCalcIntersect);
        return false;
      }
      Line2D line = new Line2D(pntList[0].Coordinate, pntList[pntList.Count - 1].Coordinate);
      var coord = new Coordinate();
      // Any status other than General means no usable intersection. It gives the same warning and
      // false result, again leaving data unchanged.
      if (BasicCalc2D.GetIntersectPT(line, data.FormControlMeasurePoint.SurveyCoordinate.Coordinate, ref coord) != BasicCalc2D.Status.General)
      {
        MesBox.ShowWarning(ObveDex.Mobile.App.Properties.Resources.DataEditFormCtrlMessage_NoCalcIntersect);
        return false;
      }
      
      // The road position is computed from the intersection point, and its OffsetDist becomes the
      // new CLLength.
      RoadPosition roadPosition = RoadCalc.CalcAsBuilt(data.DataCenter, coord);
      
      // Only N and E are replaced; the measured Z is kept.
      data.FormControlMeasurePoint.SurveyCoordinate.Coordinate = new Coordinate(coord.N, coord.E, data.FormControlMeasurePoint.SurveyCoordinate.Coordinate.Z);
      data.FormControlMeasurePoint.CLLength = roadPosition.OffsetDist;
      // This runs after the coordinate update, so the cross section is computed at the
      // intersection point. MeasureCumulative is then copied from the cumulative distance stored
      // in data.XSection.
      XSectionControlEx.CalcXSection(data.DataCenter, data.FormControlMeasurePoint.SurveyCoordinate.Coordinate, data.XSection);
      data.FormControlMeasurePoint.MeasureCumulative = data.XSection.CumulativDist;

      return true;
    }

    /// <summary>
    /// 出来形計測画面（計測値）合わせ
    /// </summary>
    public void AddListUserHeight(FormCtrlData data, ref List<BaseViewObject> listView)
    {
      // Rows are appended to listView without clearing it. The height difference row comes first
      // and is checked against the height low/high range.
      var detail = new ViewDetail();
      detail.TextMain = Resources.DataEditFormCtrlList_DiffHeight;
      detail.TextData = ToString(HeightDiffPlan, HeightDiffPlanStr);
      listView.Add(detail);

      CheckData(HeightDiffPlan, FormCtrlPrmIO.DiffHeightLo, FormCtrlPrmIO.DiffHeightHi, ref listView);

      // Plan, HeightComposedPnt, Width, SlopeLength and Depth also get a centerline offset
      // difference row with its own tolerance check. Other user types skip straight to the
      // elevation rows.
      if (data.ItemUserType == FormCtrlItemUserType.Plan
        || data.ItemUserType == FormCtrlItemUserType.HeightComposedPnt
        || data.ItemUserType == FormCtrlItemUserType.Width
        || data.ItemUserType == FormCtrlItemUserType.SlopeLength
        || data.ItemUserType == FormCtrlItemUserType.Depth)
      {
        detail = new ViewDetail();
        detail.TextMain = Resources.CommonRoad_DiffCLLength;
        detail.TextData = ToString(CLLengthDiffPlan, CLLengthDiffPlanStr);
        // The direction word appears twice, inside TextData through ToString and again as TextSub.
        detail.TextSub = CLLengthDiffPlanStr;
        listView.Add(detail);

        CheckData(CLLengthDiffPlan, FormCtrlPrmIO.DiffCLLength, ref listView);

        // Width and SlopeLength stop here and never get the elevation and centerline width rows;
        // Plan, HeightComposedPnt and Depth continue.
        if (data.ItemUserType == FormCtrlItemUserType.Width || data.ItemUserType == FormCtrlItemUserType.SlopeLength) return;
      }

      #region 標高

      // The measured elevation is shown for information only, with no tolerance check.
      detail = new ViewDetail();
      detail.TextMain = ObveDex.Mobile.App.Properties.Resources.CommonDetail_Elevation;
      detail.TextData = AppResources.ToString(HeightMeasure);
      detail.TextSub = string.Empty;
      listView.Add(detail);
      #endregion

      #region 中心線距離

      // The measured centerline width is the last row and is also left uncolored.
      detail = new ViewDetail();
      detail.TextMain = ObveDex.Mobile.App.Properties.Resources.CommonRoad_CLWidth;
      detail.TextData = AppResources.ToString(CLLengthMeasure);
      detail.TextSub = string.Empty;
      listView.Add(detail);
      #endregion
    }
  }
}
