/*
 * Shows a confirmation screen for an end point computed elsewhere. InitialzeView fills a point
 * name, read-only N/E coordinates and a read-only cumulative distance, and DoWork reads them back
 * and checks the name against the stored centre points. The default name is the stored end point's
 * name when editing, or is derived from the last stored point when adding. The stored end point
 * found while naming is kept in EndElemPnt so that DoWork can pass its position to the name check.
 * EndElemCoord is set only when that check passes, so callers should read it only after DoWork has
 * returned true.
 */
using System.Collections.Generic;

using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Calculation;

namespace ObveDex.Mobile.App
{
  /// <summary>
  /// 道路中心線入力ビュークラス（TN座標計算）
  /// </summary>
  public class RoadCenterLineInputBearingCoordView : BaseView
  {
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="dataCenter">DataCenter</param>
    public RoadCenterLineInputBearingCoordView(DataCenter dataCenter)
    {
      DataCenter = dataCenter;
      Initialize();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize()
    {
      ViewList = new List<BaseViewObject>();

      ViewTitle = Resources.ViewTitle_SaveCoord;
      LayoutType = LayoutType.Normal;

      // 起点名
      ViewPointName = new ViewString();
      ViewPointName.TextMain = Resources.RoadManagerRoad_EndPrimePoint;
      ViewList.Add(ViewPointName);

      // 座標N
      ViewCoordN = new ViewDistance();
      ViewList.Add(ViewCoordN);

      // 座標E
      ViewCoordE = new ViewDistance();
      ViewList.Add(ViewCoordE);

      // 累加距離
      ViewCumulativeDist = new ViewDistance();
      ViewCumulativeDist.TextMain = Resources.CommonRoad_Cumulative;
      ViewList.Add(ViewCumulativeDist);
    }

    /// <summary>
    /// データセンター
    /// </summary>
    private DataCenter DataCenter { get; set; }

    /// <summary>
    /// 終点座標反映確認時の反映対象データ（終点の道路中心点DB登録Obj）
    /// </summary>
    private DbElementPnt EndElemPnt { get; set; }

    /// <summary>
    /// 事前終点名View
    /// </summary>
    public ViewString ViewPointName { get; private set; }

    /// <summary>
    /// 座標N View
    /// </summary>
    public ViewDistance ViewCoordN { get; private set; }

    /// <summary>
    /// 座標E View
    /// </summary>
    public ViewDistance ViewCoordE { get; private set; }

    /// <summary>
    /// 累加距離View
    /// </summary>
    public ViewDistance ViewCumulativeDist { get; private set; }

    /// <summary>
    /// 道路計算要素に代入するための座標。
    /// </summary>
    /// <remarks>
    /// 道路中心線計算の座標は原点からの距離なので、
    /// 表示と型定義が異なるために保有するデータクラスです。
    /// </remarks>
    public SurveyCoordinate EndElemCoord { get; private set; }

    /// <summary>
    /// ビューの初期化
    /// </summary>
    /// <param name="editGmElemID">編集するようの道路中心点DB登録ID</param>
    /// <param name="index">新規登録時のインデックス</param>
    /// <param name="coord">DB登録した終点座標</param>
    /// <param name="cumulativeDist">DB登録した距離</param>
    public void InitialzeView(int editGmElemID, int index, SurveyCoordinate coord, Distance cumulativeDist)
    {
      // Nothing is filled if the coordinate is null or the distance has no value; the views keep
      // their Initialize labels, and EndElemPnt keeps its earlier value.
      if ((coord == null) ||
        (cumulativeDist.HasValue == false))
      {
        return;
      }

      // 終点名初期値セット
      DbElementPnt endElemPnt = null;
      // The default name comes back as the result. The stored end point, when one is found, comes
      // back through the ref argument; it stays null for a new element.
      ViewPointName.Item = GetDefaultPointName(DataCenter, editGmElemID, index, ref endElemPnt);
      EndElemPnt = endElemPnt;

      // 座標
      CoordinateResources coordResouces = new CoordinateResources();

      // Which coordinate counts as first and second comes from CoordinateResources. GetCoordinate
      // swaps the pair back when the label order is YXZ, so these assignments and that swap must
      // stay consistent.
      ViewCoordN.TextMain = coordResouces.GetLabelFirst();
      ViewCoordN.Item = coordResouces.GetCoordinateFirst(coord.Coordinate);
      // Coordinates and distance are read-only here; only the point name view stays editable.
      ViewCoordN.ReadOnly = true;

      ViewCoordE.TextMain = coordResouces.GetLabelSecond();
      ViewCoordE.Item = coordResouces.GetCoordinateSecond(coord.Coordinate);
      ViewCoordE.ReadOnly = true;

      // 累加距離
      ViewCumulativeDist.Item = cumulativeDist;
      ViewCumulativeDist.ReadOnly = true;

    }

    /// <summary>
    /// 事前点名デフォルト値取得
    /// </summary>
    /// <param name="dataCenter">DataCetner</param>
    /// <param name="gmElemID">道路中心線ID</param>
    /// <param name="index">削除時の先頭からのIndex</param>
    /// <param name="endElemPnt">DB登録した終点</param>
    /// <returns>デフォルト値</returns>
    private static string GetDefaultPointName(DataCenter dataCenter,
      int gmElemID, int index, ref DbElementPnt endElemPnt)
    {
      // A null data centre falls through to the default name "1".
      if (dataCenter != null)
      {
        // 編集時
        if ((gmElemID > 0) &&
          (index == -1))
        {
          // 終点の点名を取り出す
          // 道路中心線DB登録OBJ
          DbGmElement dbGmElem = DbGmElement.SearchDB(dataCenter.DBConnection, gmElemID);
          if (dbGmElem != null)
          {
            // 道路中心点DB登録OBJ
            DbElementPnt dbEndElemPnt = DbElementPnt.SearchDB(dataCenter.DBConnection, dbGmElem.EndPntID);
            if (dbEndElemPnt != null)
            {
              // If either lookup fails, the method falls back to "1" and leaves endElemPnt null.
              endElemPnt = dbEndElemPnt;
              // 終点の点名を初期値にしてくる
              return dbEndElemPnt.PointCtrl.PointName;
            }
          }
        }
        // 新規
        else
        {
          // 終点の点名を取り出す
          List<DbElementPnt> elemPntList = DbElementPnt.GetElementPntListFromDB(dataCenter.DBConnection, dataCenter.Horizontal.HorizontalID);
          if (elemPntList != null)
          {
            // 初期値1の点名を取り出す
            if (elemPntList.Count == 1)
            {
              return "1";
            }
            // 前回の終点の点名を取り出す
            DbElementPnt dbElemPnt = Util.Find(elemPntList, elemPntList.Count - 1);
            if (dbElemPnt != null)
            {
              // 前回の終点の点名を初期値にしてくる
              return PointNameUtility.IncrementPointName(dbElemPnt.PointCtrl.PointName, 1);
            }
          }
        }
      }
      return "1";
    }

    /// <summary>
    /// 終点座標の登録
    /// </summary>
    /// <param name="index">入力行数</param>
    /// <returns>処理結果</returns>
    public bool DoWork(int index)
    {
      // Viewから取得したデータ
      SurveyCoordinate coord = GetCoordinateInputData();

      // 登録処理
      if (CheckExistSameName(DataCenter, coord, EndElemPnt))
      {
        // 成功時のみセットする。
        EndElemCoord = coord;
        return true;
      }
      return false;
    }

    /// <summary>
    /// 入力値から格納された座標を取得（保存先の型に格納）
    /// </summary>
    /// <returns>座標</returns>
    private SurveyCoordinate GetCoordinateInputData()
    {
      // The name is read from the editable name view, so a name changed by the user is what gets
      // checked and stored.
      return new SurveyCoordinate(GetCoordinate()) { PointName = ViewPointName.Item };
    }

    /// <summary>
    /// 入力値から格納された座標を取得（DB保存用の型で保存）
    /// </summary>
    /// <returns>座標</returns>
    private Coordinate GetCoordinate()
    {
      // DBに保存する型は座標表記順に関わらず NE 固定
      // なのでここではNEで取得。
      Coordinate value = new Coordinate(
          n: ViewCoordN.Item,
          e: ViewCoordE.Item,
          z: Distance.DataEmpty);

      Coordinate coord = new Coordinate(
        n: value.N,
        e: value.E,
        z: value.Z);

      // The coordinate display settings are read on each call.
      CoordinatePrmIO coordinatePrmIO = new CoordinatePrmIO();
      coordinatePrmIO.Read();

      // With YXZ labels the two view values are swapped. For example, views holding 100 and 200
      // give N=200 and E=100.
      if (coordinatePrmIO.DspLabel == CoordinatePrmIO.TypeLabel.YXZ)
      {
        coord = new Coordinate(
          n: value.E,
          e: value.N,
          z: value.Z);
      }
      return coord;
    }

    /// <summary>
    /// 座標の自動反映確認（名称同一チェック）
    /// </summary>
    /// <returns>OK/NG</returns>
    private static bool CheckExistSameName(DataCenter dataCenter, SurveyCoordinate coord, DbElementPnt endElemPnt)
    {
      CenterLineTool tool = new CenterLineTool(dataCenter);
      if (tool != null)
      {
        // index stays -1 when there is no stored end point. Otherwise it is that point's position
        // in the tool's point list, matched by ElementPntID, or -1 if it is not there.
        int index = -1;
        if (endElemPnt != null)
        {
          index = tool.ElemPntList.FindIndex(input => (input.ElementPntID == endElemPnt.ElementPntID));
        } 

        // True from ExistSameName is what lets DoWork accept the coordinate.
        bool ret = tool.ExistSameName(coord, index);

        return ret;
      }

      return false;
    }

    /// <summary>
    /// ビューの初期化
    /// </summary>
    public override void OnInitialzeView()
    {
    }
  }
}
