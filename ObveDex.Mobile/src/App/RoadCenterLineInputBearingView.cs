/*
 * Edits one road centre-line element entered by bearing. The user picks line, curve or clothoid,
 * and only the angle, radius, clothoid parameter and length fields that type uses are shown.
 * OnInitialzeView fills the fields in one of three ways: from the stored element when editing
 * (positive ID, index -1), from the bearing at index - 2 when inserting, or from the last bearing
 * otherwise. CalcEndCoord computes the end position into RoadPosition. DoWork then saves through
 * CenterLineTool as an edit, an append or an insert, and writes the field histories only on
 * success. For curves and clothoids after the first element, the angle is locked and taken from
 * the previous element.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
  /// <summary>
  ///   道路中心線入力ビュークラス（方位角入力）
  /// </summary>
  public class RoadCenterLineInputBearingView : BaseRoadCenterLineInputView
  {
    /// <summary>
    ///   編集対象の道路中心線DB登録ID
    /// </summary>
    private int m_EditGmElemID = -1;

    /// <summary>
    ///   編集データ読込可否
    /// </summary>
    private bool m_Editable = true;

    /// <summary>
    ///   初期化（隠す）
    /// </summary>
    private RoadCenterLineInputBearingView()
    {
    }

    /// <summary>
    ///   コンストラクタ
    /// </summary>
    public RoadCenterLineInputBearingView(DataCenter dataCenter)
      : base(dataCenter)
    {
      // Runs after the base constructor has set DataCenter, which the title and the type-change
      // handler both read. It replaces the base's ViewList.
      Initialize(dataCenter);
      ReturnCoordView = false;
    }

    /// <summary>
    ///   インスタンスの初期化
    /// </summary>
    private void Initialize(DataCenter dataCenter)
    {
      ViewList = new List<BaseViewObject>();

      ViewTitle = ViewHorizontalMethod.ToString(dataCenter);

      // 起終点
      ViewListTop = new List<BaseViewObject>();
      // This header entry is ViewListTop[0]; OnInitialzeView writes the preceding point text into
      // it by that position.
      ViewDetail detail1 = new ViewDetail();
      detail1.TextMain = Resources.RoadManagerRoad_PrePrimePoint;
      detail1.TextMainWeight = 2f;
      detail1.TextDataWeight = 3f;
      ViewListTop.Add(detail1);

      // 道路中心線要素種別
      ViewLineElementTypeType  = new ViewLineElementType();
      ViewLineElementTypeType.TextMain = Resources.CommonDetail_InputMethod;
      ViewLineElementTypeType.TextDataWeight = 1.5f;
      ViewList.Add(ViewLineElementTypeType);

      // 方位角
      ViewAngle = new ViewAngle();
      ViewAngle.TextMain = Resources.RoadManagerRoad_TangentAngle;
      ViewAngle.Item = (Angle)0d;
      // Each input's StackPath names the history that DoWork writes with WriteStack after a
      // successful save.
      ViewAngle.StackPath = StackTool.GetStackPath(null, "RoadCenterLine\\TangentAngle");
      ViewList.Add(ViewAngle);

      // 始半径R1
      ViewR1 = new ViewDistance();
      ViewR1.TextMain = Resources.RoadManagerRoad_StartRadius;
      // R1 and R2 accept 0 to 999999.99 and the length 0 to 9999.99. A has only a lower bound of 0
      // and is shown without a unit.
      ViewR1.Min = (Distance)0d;
      ViewR1.Max = (Distance)999999.99;
      ViewR1.Item = (Distance)0d;
      ViewR1.StackPath = StackTool.GetStackPath(null, "RoadCenterLine\\Radius1");
      ViewList.Add(ViewR1);

      // クロソイドパラメータA
      ViewA = new ViewDistance();
      ViewA.TextMain = Resources.RoadManagerRoad_ClothoidParameter;
      ViewA.IsAddUnit = false;
      ViewA.Min = (Distance)0d;
      ViewA.Item = (Distance)0d;
      ViewA.StackPath = StackTool.GetStackPath(null, "RoadCenterLine\\A1");
      ViewList.Add(ViewA);

      // 終半径R2
      ViewR2 = new ViewDistance();
      ViewR2.TextMain = Resources.RoadManagerRoad_EndRadius;
      ViewR2.Min = (Distance)0d;
      ViewR2.Max = (Distance)999999.99;
      ViewR2.Item = (Distance)0d;
      ViewR2.StackPath = StackTool.GetStackPath(null, "RoadCenterLine\\Radius2");
      ViewList.Add(ViewR2);

      // 要素長
      ViewLength = new ViewDistance();
      ViewLength.TextMain = Resources.RoadManagerRoad_SegmentLength;
      ViewLength.Min = (Distance)0d;
      ViewLength.Max = (Distance)9999.99;
      ViewLength.Item = (Distance)0d;
      ViewLength.StackPath = StackTool.GetStackPath(null, "RoadCenterLine\\Length");
      ViewList.Add(ViewLength);

      // ViewModelの初期化
      ViewLineElementTypeType.SelectedChanged += typeSlectedChanged;

      // Line is set as the starting type after the handler is subscribed; the handler lays out the
      // fields for whichever type is chosen.
      ViewLineElementTypeType.Item = CenterLineTool.InputElementType.Line;
    }

    /// <summary>
    /// 要素種別のSelectedChanged処理
    /// </summary>
    private void typeSlectedChanged(object sender, EventArgs e)
    {
      // autoValue stays 0 unless GetAngleEnabled computes a bearing from the previous element.
      Angle autoValue = (Angle)0d;

      CenterLineTool.InputElementType sender_type = ViewLineElementTypeType.Item;

      // 方位角の編集可否/初期値計算
      ViewAngle.Enabled = GetAngleEnabled(DataCenter, m_EditGmElemID, sender_type, ref autoValue);

      // The angle is overwritten only when the field is locked and a computed value exists. While
      // the field is enabled, the user's value is kept.
      if ((ViewAngle.Enabled == false)
        && (autoValue != Angle.DataEmpty))
      {
        // ProjectFileの方位角は強制更新対象なのでセットしておく
        ViewAngle.Item = autoValue;
      }

      // Line shows only the length. Curves show R1 (labelled as the single radius) and the curve
      // length. Clothoids show R1, A and R2 and hide the length. Other types, such as End, leave
      // visibility unchanged.
      switch (sender_type)
      {
        case CenterLineTool.InputElementType.Line:

          // 始半径R1
          ViewR1.Visible = false;

          // クロソイドパラメータA
          ViewA.Visible = false;

          // 終半径R2
          ViewR2.Visible = false;

          // 長さ
          ViewLength.TextMain = Resources.RoadManagerRoad_SegmentLength;
          ViewLength.Visible = true;

          break;
        case CenterLineTool.InputElementType.CurveRight:
        case CenterLineTool.InputElementType.CurveLeft:
          ViewR1.TextMain = Resources.CommonRoad_Radius;
          // 始半径R1
          ViewR1.Visible = true;

          // クロソイドパラメータA
          ViewA.Visible = false;

          // 終半径R2
          ViewR2.Visible = false;

          // 長さ
          ViewLength.TextMain = Resources.RoadManagerRoad_CurveLength;
          ViewLength.Visible = true;
          break;
        case CenterLineTool.InputElementType.ClothoidRight:
        case CenterLineTool.InputElementType.ClothoidLeft:
          ViewR1.TextMain = Resources.RoadManagerRoad_StartRadius;
          // 始半径R1
          ViewR1.Visible = true;

          // クロソイドパラメータA
          ViewA.Visible = true;

          // 終半径R2
          ViewR2.Visible = true;

          // 長さ
          ViewLength.Visible = false;

          break;

      }
    }

    /// <summary>
    /// 方位角の編集可否取得
    /// </summary>
    /// <param name="dataCenter">DataCenter</param>
    /// <param name="editGmElemID">編集対象の道路中心線DB登録ID</param>
    /// <param name="inputElementType">要素種別</param>
    /// <param name="angle">編集不可時の方位角</param>
    /// <returns>編集可否</returns>
    private static bool GetAngleEnabled(DataCenter dataCenter, int editGmElemID,
      CenterLineTool.InputElementType inputElementType, ref Angle angle)
    {
      // All stored elements of the current horizontal alignment are read on every call.
      List<DbGmElement> gmElemList = DbGmElement.GetGmElementListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);

      // 登録済みの要素がなければ編集可
      if (Util.Find(gmElemList, 0) == null)
      {
        return true;
      }

      // An ID of 0 means a new element appended after all stored ones, so its position is the
      // count. For example, with 3 stored elements the position is 3, and a locked angle is
      // computed from element 2. Any other ID is looked up and gives -1 if it is not found,
      // including the initial -1.
      int index = 0;
      if (editGmElemID == 0)
      {
        index = gmElemList.Count;
      }
      else
      {
        index = gmElemList.FindIndex(input => (input.GmElementID == editGmElemID));
      }

      // 先頭の要素は編集可
      if (index == 0)
      {
        return true;
      }

      // 直線は編集可
      if (inputElementType == CenterLineTool.InputElementType.Line)
      {
        // A line keeps its angle editable even after the first element; only curves and clothoids
        // are locked to the previous bearing.
        return true;
      }

      // 前の要素から方位角を計算
      angle = CenterLineTool.CalcBearingTangentAngle(dataCenter, index - 1);
      return false;
    }

    /// <summary>
    /// 編集する道路中心線DB登録OBJ
    /// </summary>
    private DbGmElement EditGmElem { get; set; }

    /// <summary>
    /// 要素種別 View
    /// </summary>
    public ViewLineElementType ViewLineElementTypeType { get; private set; }

    /// <summary>
    /// 方位角 View
    /// </summary>
    public ViewAngle ViewAngle { get; private set; }

    /// <summary>
    /// 長さ View
    /// </summary>
    public ViewDistance ViewLength { get; private set; }

    /// <summary>
    /// 始半径R1 View
    /// </summary>
    public ViewDistance ViewR1 { get; private set; }

    /// <summary>
    /// クロソイドパラメータA View
    /// </summary>
    public ViewDistance ViewA { get; private set; }

    /// <summary>
    /// 終半径R2 View
    /// </summary>
    public ViewDistance ViewR2 { get; private set; }

    /// <summary>
    ///   終点座標入力画面からの戻りフラグ
    /// </summary>
    /// <remarks>
    ///   終点座標入力画面から戻ってきたとき
    ///   After/BeforeEndCoord経由でOnInitialzeViewが2回呼ばれるため、
    ///   終点座標入力画面からの戻りかどうかを示すパラメータを用意し、
    ///   これがtrueの場合は座標計算を行わないようにする。
    /// </remarks>
    public bool ReturnCoordView { get; set; }

    /// <summary>
    /// 終点座標CalcBearingDataの処理結果
    /// </summary>
    public RoadPositionInfo RoadPosition { get; private set; }

    /// <summary>
    /// ビューの初期化
    /// </summary>
    public override void OnInitialzeView()
    {
      // ID and Index are public and must be set by the caller before this method runs.
      int editGmElemID = ID;
      int index = Index;

      m_EditGmElemID = editGmElemID;

      // 起終点の取得
      ViewListTop[0].TextData = RoadCenterLineInputElementView.GetPrePrimePoint(DataCenter, editGmElemID);

      // Editing branch: a positive ID with index -1 loads the stored element, but only on the
      // first call.
      if ((editGmElemID > 0)
        && (index == -1))
      {
        if (m_Editable == false)
        {
          return;
        }
        m_Editable = false;


        // If the element is not found, the fields keep their defaults and EditGmElem stays null.
        DbGmElement dbGmElem = DbGmElement.SearchDB(DataCenter.DBConnection, editGmElemID);

        if (dbGmElem != null)
        {
          EditGmElem = dbGmElem;

          // 方位角 
          ViewAngle.Item = Angle.Normalization(dbGmElem.TangentAngle);

          // The type is set after the values in every case. If that assignment raises
          // SelectedChanged, the fields are laid out again, and a locked angle is replaced by the
          // bearing computed from the previous element.
          switch (dbGmElem.LineType)
          {
            case LineElementType.StraightLine:
              // 長さ
              ViewLength.Item = dbGmElem.Length;

              // 要素種別
              ViewLineElementTypeType.Item = CenterLineTool.InputElementType.Line;
              break;
            case LineElementType.CurveLine:
              // 始半径R1
              ViewR1.Item = dbGmElem.R1;

              // 長さ
              ViewLength.Item = dbGmElem.Length;

              // 要素種別
              ViewLineElementTypeType.Item = dbGmElem.Direction == DirectionType.CW
               ? CenterLineTool.InputElementType.CurveRight
               : CenterLineTool.InputElementType.CurveLeft;
              break;
            case LineElementType.ClothoidCurveLine:
              // 始半径R1
              ViewR1.Item = dbGmElem.R1;

              // クロソイドパラメータA
              ViewA.Item = (Distance)dbGmElem.A.Value;

              // 終半径R2
              ViewR2.Item = dbGmElem.R2;

              // 長さ
              ViewLength.Item = dbGmElem.Length;

              // 要素種別
              ViewLineElementTypeType.Item = dbGmElem.Direction == DirectionType.CW
                ? CenterLineTool.InputElementType.ClothoidRight
                : CenterLineTool.InputElementType.ClothoidLeft;
              break;
          }
        }
      }
      else if ((editGmElemID > 0)
        && (index >= 0))
      {
        // When returning from the coordinate screen, the angle is not recalculated, so the user's
        // entry survives the second initialisation.
        if (ReturnCoordView == false)
        {
          ViewAngle.Item = CenterLineTool.CalcBearingTangentAngle(DataCenter, index - 2);
        }

        // The flag is cleared so that the next ordinary initialisation recalculates the angle.
        ReturnCoordView = false;
      }
      else
      {
        // データベースに道路中心点DB登録がなければ、
        // ProjectFileの最後の方位角を取得して表示しておく
        Angle lastangle = Angle.DataEmpty;
        // Passing -1 asks CenterLineTool for the last bearing.
        lastangle = CenterLineTool.CalcBearingTangentAngle(DataCenter, -1);

        // 値が負値のままの場合もあるので正規化
        // 負値のままだとビューに正しく表示できません
        lastangle = Angle.Normalization(lastangle);

        // A zero result leaves the field as it was.
        if (lastangle != (Angle)0d)
        {
          ViewAngle.Item = lastangle;
        }
      }
    }

    /// <summary>
    /// 処理(ベースの抽象メソッド)
    /// </summary>
    public override Task<bool> OnDoWork()
    {
      // This view is driven through CalcEndCoord and DoWork; OnDoWork always throws.
      throw new Exception();
    }

    /// <summary>
    /// データ取得
    /// </summary>
    public override void OnGetViewData()
    {
      // 特に何もしない
    }

    /// <summary>
    /// 道路中心線計算処理(CalcBearingData呼出)
    /// </summary>
    /// <param name="index">削除時の先頭からのIndex</param>
    /// <returns>処理結果</returns>
    public bool CalcEndCoord(int index)
    {
      RoadPositionInfo roadPos = null;
      // EditGmElem is null unless an edited element was loaded in OnInitialzeView.
      bool ret = CalcBearingDataMain(DataCenter, index, EditGmElem, ViewLineElementTypeType.Item, ViewAngle.Item,
        ViewLength.Item, ViewR1.Item, ViewA.Item, ViewR2.Item, out roadPos);
      // RoadPosition is replaced only on success, so a failed calculation leaves the previous
      // result in place.
      if (ret)
      {
        this.RoadPosition = roadPos;
        return true;
      }
      return false;
    }

    /// <summary>
    /// 道路中心線計算処理(CalcBearingData呼出)
    /// </summary>
    /// <param name="dataCenter">DataCenter</param>
    /// <param name="index">削除時の先頭からのIndex</param>
    /// <param name="editGmElem">編集対象の道路中心点DB登録OBJ</param>
    /// <param name="type">要素種別</param>
    /// <param name="angle">方位角</param>
    /// <param name="length">長さ</param>
    /// <param name="r1">始半径R1</param>
    /// <param name="a">クロソイドパラメータA</param>
    /// <param name="r2">終半径R2</param>
    /// <param name="roadPos">終点座標</param>
    /// <returns>処理結果</returns>
    private static bool CalcBearingDataMain(DataCenter dataCenter,
      int index, DbGmElement editGmElem, CenterLineTool.InputElementType type, Angle angle, Distance length,
      Distance r1, Distance a, Distance r2, out RoadPositionInfo roadPos)
    {
      CenterLineTool tool = new CenterLineTool(dataCenter);
      if (tool != null)
      {
        // 入力要素に応じて入力された余計なパラメータを強制的に消去する。
        AdjustParameter(type, ref r1, ref a, ref r2);

        if (tool.CheckBearingAddData(type, length,
          r1, a, r2))
        {
          // A null position from the tool counts as failure.
          roadPos = tool.CalcBearingData(editGmElem, index, type, angle, length, r1, a, r2);
          return (roadPos != null);
        }
      }
      // The out value is null on every failure path.
      roadPos = null;
      return false;
    }

    /// <summary>
    /// 入力要素に対応していないパラメータをゼロにする
    /// </summary>
    /// <remarks>
    /// nullだとバグるので０を入れている。
    /// </remarks>
    /// <param name="type">要素種別</param>
    /// <param name="r1">始半径R1</param>
    /// <param name="a">クロソイドパラメータA</param>
    /// <param name="r2">終半径R2</param>
    private static void AdjustParameter(CenterLineTool.InputElementType type,
               ref Distance r1, ref Distance a, ref Distance r2)
    {
      // 入力要素に応じて入力された余計なパラメータを強制的に消去する。
      switch (type)
      {
        // Types not listed keep all three values.
        default:
          break;
        case CenterLineTool.InputElementType.Line:
        case CenterLineTool.InputElementType.End:
          // For example, an R1 of 50 typed before switching to Line becomes 0 here.
          r1 = a = r2 = (Distance)0d;
          break;
        case CenterLineTool.InputElementType.CurveRight:
        case CenterLineTool.InputElementType.CurveLeft:
          // Curves keep only R1; A and R2 are zeroed.
          a = r2 = (Distance)0d;
          break;
        case CenterLineTool.InputElementType.ClothoidRight:
        case CenterLineTool.InputElementType.ClothoidLeft:
          break;
      }
    }

    /// <summary>
    /// 終点座標の登録(CalcBearingDataの確認結果を保存する処理の呼出)
    /// </summary>
    /// <param name="gmElemID">道路中心線DB登録ID</param>
    /// <param name="index">削除時の先頭からのIndex</param>
    /// <param name="endCoord">終点座標</param>
    /// <returns>登録処理結果</returns>
    public bool DoWork(int gmElemID, int index, SurveyCoordinate endCoord)
    {
      bool success = false;

      // UI上の情報IDが０以外の場合で、行データがない時は編集データを対象にした処理
      // UI上の情報IDが０の場合で、行データがない時は新規登録にした処理
      // それ以外の時は挿入した処理
      if ((gmElemID != 0) && (index == -1))
      {
        success = DoWorkEditMain(DataCenter, gmElemID, ViewLineElementTypeType.Item, endCoord,
                                 ViewAngle.Item, ViewLength.Item,
                                 ViewR1.Item, ViewA.Item, ViewR2.Item);
      }
      else if ((gmElemID == 0) && (index == -1))
      {
        success = DoWorkAddEditMain(DataCenter, ViewLineElementTypeType.Item, endCoord,
                                     ViewR1.Item, ViewA.Item, ViewR2.Item);
      }

      else
      {
        success = DoWorkInsertMain(DataCenter, ViewLineElementTypeType.Item, endCoord,
                                    ViewAngle.Item, ViewLength.Item,
                                    ViewR1.Item, ViewA.Item, ViewR2.Item, index);
      }

      // The field histories are written only after a successful save, so rejected input is not
      // remembered.
      if (success)
      {
        ViewAngle.WriteStack();
        ViewR1.WriteStack();
        ViewA.WriteStack();
        ViewR2.WriteStack();
        ViewLength.WriteStack();
      }

      return success;
    }

    /// <summary>
    /// 終点座標の登録(道路中心線編集処理呼出し)
    /// </summary>
    /// <param name="dataCenter">DataCenter</param>
    /// <param name="gmElemID">道路中心線DB登録ID</param>
    /// <param name="type">要素種別</param>
    /// <param name="coord">終点座標</param>
    /// <param name="angle">方位角</param>
    /// <param name="length">長さ</param>
    /// <param name="r1">始半径R1</param>
    /// <param name="a">クロソイドパラメータA</param>
    /// <param name="r2">終半径R2</param>
    /// <returns>登録処理結果</returns>
    private static bool DoWorkEditMain(DataCenter dataCenter, int gmElemID, CenterLineTool.InputElementType type,
      SurveyCoordinate coord, Angle angle, Distance length, Distance r1,
      Distance a, Distance r2)
    {
      CenterLineTool tool = new CenterLineTool(dataCenter);
      if (tool != null)
      {
        // A missing element makes the method return false without a check.
        DbGmElement gmElem = DbGmElement.SearchDB(dataCenter.DBConnection, gmElemID);
        if (gmElem != null)
        {
          // 入力要素に応じて入力された余計なパラメータを強制的に消去する。
          AdjustParameter(type, ref r1, ref a, ref r2);

          // 編集対象の終点
          DbElementPnt editElem = DbElementPnt.SearchDB(dataCenter.DBConnection, gmElem.EndPntID);

          if (tool.CheckElementAddData(editElem, type, coord,
            r1, a, r2))
          {
            return tool.EditBearingData(editElem, type, coord, angle, length,
            r1, a, r2);
          }
        }
      }
      return false;
    }

    /// <summary>
    /// 終点座標の登録(道路中心線追加処理呼出し)
    /// </summary>
    /// <param name="dataCenter">DataCenter</param>
    /// <param name="type">要素種別</param>
    /// <param name="coord">終点座標</param>
    /// <param name="r1">始半径R1</param>
    /// <param name="a">クロソイドパラメータA</param>
    /// <param name="r2">終半径R2</param>
    /// <returns>登録処理結果</returns>
    private static bool DoWorkAddEditMain(DataCenter dataCenter, CenterLineTool.InputElementType type,
      SurveyCoordinate coord, Distance r1,
      Distance a, Distance r2)
    {
      CenterLineTool tool = new CenterLineTool(dataCenter);
      if (tool != null)
      {
        // 入力要素に応じて入力された余計なパラメータを強制的に消去する。
        AdjustParameter(type, ref r1, ref a, ref r2);

        // 編集対象の終点(1つ目はnull（予め作成されている）)
        DbElementPnt editElem = null;

        if (tool.CheckElementAddData(editElem, type, coord,
          r1, a, r2))
        {
          // Only the type parameters and the end coordinate are passed; angle and length go in as
          // empty.
          return tool.AddBearingData(editElem, type, coord, Angle.DataEmpty,
            Distance.DataEmpty, r1, a, r2);
        }
      }
      return false;
    }


    /// <summary>
    /// 終点座標の登録(道路中心線挿入処理呼出し)
    /// </summary>
    /// <param name="dataCenter">DataCenter</param>
    /// <param name="type">要素種別</param>
    /// <param name="coord">終点座標</param>
    /// <param name="angle">方位角</param>
    /// <param name="length">長さ</param>
    /// <param name="r1">始半径R1</param>
    /// <param name="a">クロソイドパラメータA</param>
    /// <param name="r2">終半径R2</param>
    /// <param name="index">削除時の先頭からのIndex</param>
    /// <returns>登録処理結果</returns>
    private static bool DoWorkInsertMain(DataCenter dataCenter, CenterLineTool.InputElementType type,
      SurveyCoordinate coord, Angle angle, Distance length, Distance r1,
      Distance a, Distance r2, int index)
    {
      CenterLineTool tool = new CenterLineTool(dataCenter);
      if (tool != null)
      {
        // 入力要素に応じて入力された余計なパラメータを強制的に消去する。
        AdjustParameter(type, ref r1, ref a, ref r2);

        // 逆算系の場合は、長さを空で登録する
        if ((type == CenterLineTool.InputElementType.ClothoidLeft)
          || (type == CenterLineTool.InputElementType.ClothoidRight))
        {
          length = Distance.DataEmpty;
        }

        if (tool.CheckBearingAddData(type, length,
          r1, a, r2))
        {
          return tool.InsertBearingData(null, type, coord, angle, length,
            r1, a, r2, index);
        }
      }
      return false;
    }

  }
}
