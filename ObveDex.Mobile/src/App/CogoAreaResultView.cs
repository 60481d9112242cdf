/*
 * Computes, displays, logs and draws the area of a polygon built from map points. The constructor
 * extracts the points' survey coordinates in order. Calc passes them to CogoCalcAreaData and
 * refills ViewList with the 3D area, 2D area and perimeter, remembering whether the calculation
 * succeeded. DoWork relies on that flag: it logs the result and clears the map-point list only
 * after a successful Calc. OnCadControlDrawBase draws the closed outline and points on a dedicated
 * layer. It adds the triangle lines only when a 3D area was computed, so Calc is expected to run
 * before drawing.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
   public class CogoAreaResultView : BaseDetailMapView
   {
      /// <summary>
      /// One fixed layer name is used; it is deleted and recreated on every draw, so repeated draws
      /// replace the previous drawing instead of stacking on it.
      /// </summary>
      private static string LayerName = "AreaCalcResult";

      public CogoAreaResultView(DataCenter dataCenter, List<CogoAreaMapData> areaMapList)
      {
         // Initialize runs first and sets CoordList to an empty list, which the next lines replace
         // with the extracted coordinates.
         Initialize();
         DataCenter = dataCenter;
         CalcAreaData = new CogoCalcAreaData();
         AreaMapList = areaMapList;
         CoordList = GetCoordList(areaMapList);
      }

      private void Initialize()
      {
         ViewList = new List<BaseViewObject>();  // Nullで初期化しているので作成

         ViewTitle = AppResources.CommonDetail_CalcResult;
         CoordList = new List<SurveyCoordinate>();
      }

      private static List<SurveyCoordinate> GetCoordList(List<CogoAreaMapData> areaMapList)
      {
         // The result stays null for a null or empty input list; CoordList then becomes null and
         // Calc returns false.
         List<SurveyCoordinate> coordList = null;
         if (areaMapList != null)
         {
            foreach (CogoAreaMapData item in areaMapList)
            {
               // The list is created on the first item, which is why an empty input gives null
               // rather than an empty list.
               if (coordList == null)
               {
                  coordList = new List<SurveyCoordinate>();
               }

               // Order is preserved, so polygon edges and the indexes in TaiList refer to
               // positions in the map list.
               coordList.Add(item.SurveyCoordinate);
            }
         }

         return coordList;
      }

      // 面積計算データ
      private CogoCalcAreaData CalcAreaData { get; set; }
      // CADコントロール操作
      private CadDraw CadDraw { get; set; }
      // 地図データの座標
      private List<CogoAreaMapData> AreaMapList { get; set; }
      // 地図データから取り出した座標
      private List<SurveyCoordinate> CoordList { get; set; }
      // 面積計算の結果
      private bool CalcResult { get; set; }

      // メイン面積計算
      public bool Calc()
      {
         List<BaseViewObject> viewList = ViewList;
         // SetViewData clears and refills the list object that ViewList already points to, so the
         // screen rows change even though ViewList is never reassigned.
         CalcResult = CalcMain(CalcAreaData, CoordList, ref viewList);

         return CalcResult;
      }

      private static bool CalcMain(CogoCalcAreaData calcAreaData, List<SurveyCoordinate> coordList, ref List<BaseViewObject> list)
      {
         if (calcAreaData != null && coordList != null)
         {
            bool ret = calcAreaData.Calc(coordList);          // 面積を算出
            // The rows are refilled even when Calc reports failure.
            SetViewData(calcAreaData, ref list);
            return ret;
         }

         return false;
      }

      private static void SetViewData(CogoCalcAreaData calcAreaData, ref List<BaseViewObject> list)
      {
         if (calcAreaData != null && list != null)
         {
            // Clearing first makes a repeated Calc replace the rows instead of appending to them.
            list.Clear();

            // 3R6-3 3Dの値が0でも計算結果を表示するように修正
            ListTool.AddList(AppResources.DataEditFormCtrlView_Areas3D,
                calcAreaData.Areas3D == Distance.DataEmpty ? AppResources.BatterRailLabel_Uncalculation : AppResources.ToStringArea(calcAreaData.Areas3D),
                ref list);

            ListTool.AddList(AppResources.DataEditFormCtrlView_Areas2D, AppResources.ToStringArea(calcAreaData.Areas2D), ref list);
            ListTool.AddList(AppResources.CogoArea_SurroundLength, calcAreaData.Length, ref list);
         }
      }

      // 面積 計算結果で実行した場合
      public bool DoWork()
      {
         if (CalcResult)
         {
            // The log is written before AreaMapList is cleared; CoordList is a separate list, so
            // it still holds the vertices.
            LogArea(DataCenter, CalcAreaData, CoordList);   // ログ出力
            MesBox.ShowRecordLogMessage();
            // The list passed to the constructor is cleared, so the caller's list is emptied too.
            AreaMapList.Clear();
            return true;
         }
         else
         {
            MesBox.ShowWarning(AppResources.CommonMessage_CalculationFailed);
            return false;
         }
      }

      // 面積計算の結果
      private static bool LogArea(DataCenter dataCenter, CogoCalcAreaData calcAreaData, List<SurveyCoordinate> coordList)
      {
         if (dataCenter != null && calcAreaData != null && coordList != null)
         {
            LogRecord lr = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);

            lr.LogStart(TagNo.CogoArea);                                                    // 面積計算
            lr.LogOutValue(AtrNo.CogoAra_AREA, AppResources.ToStringArea(calcAreaData.Areas2D)); // AREA: 面積（2次元）
            lr.LogOutValue(AtrNo.CogoAra_PER, calcAreaData.Length);                          // PER: 周長
            // The slope area is logged only when a 3D area exists.
            if (calcAreaData.Areas3D != Distance.DataEmpty)
            {
               lr.LogOutValue(AtrNo.CogoAra_SA, AppResources.ToStringArea(calcAreaData.Areas3D));  // SA : 斜面積（3次元）
            }

            // Each vertex becomes its own Apex record, nested inside the area record and closed
            // before the next one; the outer LogEnd closes the area record.
            foreach (SurveyCoordinate item in coordList)
            {                                              // 頂点
               lr.LogStart(TagNo.Apex);               //  Ｑ＆Ａ 6.7.2 画面での表示は【座標名】で、ログコードの6.7.1 データ構造 連続した頂点のログに出力される座標名と同一の値となります。
               lr.LogChildCalArea(item.PointName, item.Coordinate);
               lr.LogEnd();
            }

            lr.LogEnd();

            return true;
         }
         return false;
      }

      #region MapView

      public override List<SelectItemData> PopupMenuMap
      {
         get
         {
            return GetPopupMenuMap_RotateScalePointName();
         }
      }

      /// <summary>地図画面上の座標IDをタップして地図データを取り出す</summary>
      protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
      {
         // Tapping the map yields no data on this view.
         return false;
      }

      #endregion MapView

      #region CadControl

      /// <summary>ファイルの読み込み(ベースとなる図面)</summary>
      public override void OnCadControlDrawBase(ObveDex.Mobile.Cad.CadControl cadcontrol)
      {
         try
         {
            RoadCadControl cad = cadcontrol as RoadCadControl;
            if (cad != null)
            {
               // The control is kept on the base view, and a new CadDraw wraps it for this draw.
               RoadCadControl = cad;
               CadDraw = new CadDraw(cad);
               CadDraw.DeleteLayer(LayerName);
               CadDraw.CreateLayer(LayerName);     // レイヤーの作成
               DrawArea(CadDraw, CalcAreaData, CoordList);
            }
         }
         catch (Exception e)
         {
            MesBox.ShowUnexpected(e);
         }
      }

      private static bool DrawArea(CadDraw cadDraw, CogoCalcAreaData calcAreaData, List<SurveyCoordinate> coordList)
      {
         if (cadDraw != null && calcAreaData != null && coordList != null)
         {
            DrawDataLineAndPoint(cadDraw, coordList);

            // TaiList entries hold indexes into coordList through ten1_idx and ten2_idx, so each
            // triangle edge is drawn between two of the listed vertices.
            if (calcAreaData.Areas3D != Distance.DataEmpty)     //斜面積算が「３次元面積」になっていれば三角網を地図上に描く
            {
               for (int i = 0; i < calcAreaData.TaiList.Count; i++)
               {
                  Coordinate crd1 = coordList[calcAreaData.TaiList[i].ten1_idx].Coordinate;
                  Coordinate crd2 = coordList[calcAreaData.TaiList[i].ten2_idx].Coordinate;

                  Cad.CadLineEntity cl = cadDraw.DrawLine(crd1, crd2);
                  // All lines on this layer, outline and triangles alike, use color number 1.
                  cl.ColorNumber = 1;
               }
            }
            return true;
         }
         else
         {
            return false;
         }
      }

      private static bool DrawDataLineAndPoint(CadDraw cadDraw, List<SurveyCoordinate> pntList)
      {
         if (cadDraw != null && pntList != null)
         {
            DrawLine(cadDraw, pntList); // ライン描画

            // Points are drawn after the lines, one green marker per vertex.
            for (int i = 0; i < pntList.Count; i++)
            {
               cadDraw.DrawPoint(pntList[i], AppResources.GetImage(Resource.Drawable.PointGreen));
            }
            return true;
         }

         return false;
      }

      // ライン描画
      private static void DrawLine(CadDraw cadDraw, List<SurveyCoordinate> pntList)
      {
         // The last vertex connects back to the first to close the polygon; for 4 points the edges
         // are 0-1, 1-2, 2-3 and 3-0, and a single point gives one line from the point to itself.
         int cnt = pntList.Count;
         for (int i = 0; i < cnt; i++)
         {
            int j = 0;
            if ((i + 1) == cnt)
            {
               j = 0;
            }
            else
            {
               j = i + 1;
            }
            Cad.CadLineEntity cl = cadDraw.DrawLine(pntList[i].Coordinate, pntList[j].Coordinate);
            cl.ColorNumber = 1;
         }
      }

      /// <summary>ファイルの削除</summary>
      public override void OnDeleteLayer(ObveDex.Mobile.Cad.CadControl cadControl)
      {
      }

      /// <summary>
      /// Selecting entities on the map has no effect on this view.
      /// </summary>
      public override void OnCadControlEntitySelected(List<ObveDex.Mobile.Cad.CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me, EventHandler func)
      {
      }

      #endregion CadControl
   }
}
