/*
 * Plots a width or gutter cross-section on the CAD map. DrawXSection runs XSecWidthCalc on the
 * stored XMeasurePnts and keeps its results, previous point ID and combined list. DrawXSectionMain
 * then clears and rebuilds one dedicated layer: a point icon per result, a line between each
 * consecutive pair, extra icons for centre, prev and prism points, and, when a centre point
 * exists, a line along the height axis. Points are placed with height as the first coordinate and
 * centre-line length as the second. Clear removes the same layer without needing an instance.
 */
using System.Collections.Generic;
using System.Drawing;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.App.XSectionCadControl;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 幅・溝断面計測　地図表示
    /// </summary>
    public class XSecWidthCadDraw
    {
        /// <summary>
        /// CADのレイヤ名
        /// </summary>
        private const string LayerName = "XSecCadDrawLayerName";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public XSecWidthCadDraw(DataCenter dataCenter, XMeasurePnts pnts)
        {
            DataCenter = dataCenter;
            XMeasurePnts = pnts;
            PrevPointID = 0;
            CadLineEntityList = new List<CadLineEntity>();
        }

        /// <summary>
        /// データセンター
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// １つ前の点
        /// </summary>
        public int PrevPointID { get; private set; }

        /// <summary>
        /// 地図上の線リスト
        /// </summary>
        public List<CadLineEntity> CadLineEntityList { get; set; }

        /// <summary>
        /// 幅計測結果リスト
        /// </summary>
        public List<XMsrResult> ListXMsrResult { get; private set; }

        /// <summary>
        /// 全計測データリスト
        /// </summary>
        public List<XSecAllData> ListAllData { get; private set; }

        /// <summary>
        /// The width measurement record whose points DrawXSection calculates; it is fixed at
        /// construction.
        /// </summary>
        public XMeasurePnts XMeasurePnts { get; private set; }

        /// <summary>
        /// Each call recalculates from XMeasurePnts and replaces ListXMsrResult, ListAllData,
        /// PrevPointID and CadLineEntityList. The first two stay null until the first call. Returns
        /// one XSecMapData per result, in result order.
        /// </summary>
        public List<XSecMapData> DrawXSection(CadControl cadControl)
        {
            XSecWidthCalc calc = new XSecWidthCalc(DataCenter);
            ListXMsrResult = calc.CalcXSec(XMeasurePnts);
            PrevPointID = calc.PrevPointID;
            ListAllData = calc.ListAllData;
            List<CadLineEntity> list = new List<CadLineEntity>();

            // The calculator's first backsight point ID decides which ordinary point gets the BM
            // icon.
            var ret = DrawXSectionMain(cadControl, ListXMsrResult, calc.FirstBSPointID, ref list);
            CadLineEntityList = list;
            return ret;
        }

        /// <summary>
        /// 幅測量データをCADに描画
        /// </summary>
        /// <param name="cadControl">CAD制御インスタンス</param>
        /// <param name="listXMsrRes">幅測量データ</param>
        /// <returns></returns>
        private static List<XSecMapData> DrawXSectionMain(CadControl cadControl, List<XMsrResult> listXMsrRes, int firstBSPointID, ref List<CadLineEntity> cadLineEntityList)
        {
            XSectionCadControl.MaxMin maxMin = new MaxMin();
            bool clDrawFlag = false;
            List<XSecMapData> cadPointLit = new List<XSecMapData>();
            CadDraw cadDraw = new CadDraw(cadControl);

            // Deleting and re-creating the layer keeps a redraw from stacking on earlier drawings.
            // With a null result list the layer is left empty and an empty list is returned.
            cadDraw.DeleteLayer(LayerName);
            cadDraw.CreateLayer(LayerName);

            cadControl.SetExtentMargin(30);
            if (listXMsrRes != null)
            {
                if (listXMsrRes.Count > 0)
                {
                    // Seeds the extremes with the first result so that the later Set calls only
                    // widen them.
                    maxMin.Init(listXMsrRes[0].Height, listXMsrRes[0].Length);
                }

                foreach (XMsrResult data in listXMsrRes)
                {
                    SurveyCoordinate coord = LHToCoord(data);
                    XSecMapData cadPoint = new XSecMapData();
                    // Point type 64 gets the pole icon, any other point whose ID equals
                    // firstBSPointID gets the BM icon, and all other points are green.
                    int resourceId = (data.PointType == 64) ? Resource.Drawable.Icon_PoleObserve : Resource.Drawable.PointGreen;
                    resourceId = (data.PointType != 64) && firstBSPointID == data.XMeasurePntID ? Resource.Drawable.Icon_CoordBM : resourceId;
                    cadPoint.CadPointEntity = cadDraw.DrawPoint(coord, AppResources.GetImage(resourceId));
                    cadPoint.PointName = data.PointName;
                    cadPoint.Coord = coord;
                    cadPoint.PointType = data.PointType;
                    cadPoint.TPNumber = data.TPNumber;
                    cadPoint.XMeasurePntID = data.XMeasurePntID;
                    cadPoint.HeightStake = data.HeightStake;
                    cadPoint.ComposedPoint.CLLength = data.Length;
                    cadPoint.ComposedPoint.Height = data.Height;
                    cadPoint.Vector = data.Vector;
                    cadPointLit.Add(cadPoint);

                    // 最大値・最小値取得
                    maxMin.Set(data.Height, data.Length);
                }

                // Lines join results in list order, so n points give n-1 lines and a single point
                // gives none.
                for (int i = 0; i < cadPointLit.Count - 1; i++)
                {
                    CadLineEntity cadLineEntity = cadDraw.DrawLine(cadPointLit[i].Coord, cadPointLit[i + 1].Coord);
                    // Packs both point IDs into one handle, with the start ID in the low 16 bits
                    // and the end ID in the high 16 bits.
                    cadLineEntity.DataHandle = (int)MakeLParam(cadPointLit[i].XMeasurePntID, cadPointLit[i + 1].XMeasurePntID);

                    // オレンジ線を着色
                    if (cadPointLit[i].Vector)
                    {
                        // The line gets colour number 7 in two cases. If the start point has
                        // Vector set, it is coloured only when the next point has type 64. If
                        // Vector is not set, it is coloured when the start point itself has type
                        // 64.
                        if (cadPointLit[i + 1].PointType == 64)
                        {
                            cadLineEntity.ColorNumber = 7;
                        }
                    }
                    else if (cadPointLit[i].PointType == 64)
                    {
                        cadLineEntity.ColorNumber = 7;
                    }

                    cadLineEntityList.Add(cadLineEntity);
                }

                // Runs after all lines exist, so the extra icons are drawn over them.
                foreach (XSecMapData xSecMapData in cadPointLit)
                {
                    if (DrawIcon_CL_Prev(xSecMapData, cadDraw))
                    {
                        clDrawFlag = true;
                    }
                }

                List<SurveyCoordinate> coordinates = new List<SurveyCoordinate>();
                foreach (var i in cadPointLit)
                {
                    coordinates.Add(i.Coord);
                }
                // Frames the view on every plotted point, using the margin of 30 set above.
                cadDraw.ZoomWindow(coordinates);
            }
            // Set only when at least one point was classed as centre by Check_CL_Prev.
            if (clDrawFlag)
            {
                XSectionCadControl.CalcMaxMin(new Size(50, 50), ref maxMin);
                // Both ends have length 0, so the line runs along the height axis at the centre
                // line, spanning the adjusted height extremes.
                cadDraw.DrawLine(new Coordinate(maxMin.MaxHeight, 0), new Coordinate(maxMin.MinHeight, 0), CadDraw.CadDrawColor.BlackOrWhite);
            }

            return cadPointLit;
        }

        /// <summary>
        /// Keeps only the low 16 bits of each ID. For example, loWord 3 and hiWord 5 give 5
        /// &lt;&lt; 16 | 3 = 327683.
        /// </summary>
        private static uint MakeLParam(int loWord, int hiWord)
        {
            return ((uint)(((ushort)(loWord)) | ((uint)((ushort)(hiWord))) << 16));
        }

        /// <summary>
        /// 計測結果に従ってセンターライン算出
        /// </summary>
        /// <param name="data">幅座標計算後の計測結果情報</param>
        /// <returns>座標</returns>
        private static SurveyCoordinate LHToCoord(XMsrResult data)
        {
            string name = data.PointName;
            // A centre-class point is labelled with the centre resource text instead of its own
            // name.
            switch (Check_CL_Prev(data.PointType, data.TPNumber))
            {
                case 1:
                    name = Properties.Resources.SurveyXSectionWidth_PointTypeCenter;
                    break;
                case 2:
                default:
                    break;
            }
            // Height becomes the first coordinate and length the second; the third value is left
            // empty.
            return new SurveyCoordinate(data.Height, data.Length, Distance.DataEmpty, name);
        }

        /// <summary>
        /// CL・距離前視点描画
        /// </summary>
        /// <param name="data">計測点データ</param>
        /// <param name="cadDraw">CAD描画用モジュール</param>
        /// <returns>処理成否</returns>
        private static bool DrawIcon_CL_Prev(XSecMapData data, CadDraw cadDraw)
        {
            // Prev points get a yellow marker plus the BM icon, while centre, error and prism
            // classes get only the BM icon. True is returned only for the centre class, which
            // triggers the centre-line drawing.
            switch (Check_CL_Prev(data.PointType, data.TPNumber))
            {
                case 2: //Prev;
                    cadDraw.DrawIcon(Resource.Drawable.PointYellow, data.Coord);
                    cadDraw.DrawIcon(Resource.Drawable.Icon_CoordBM, data.Coord);
                    break;
                case 1: //Center;
                    cadDraw.DrawIcon(Resource.Drawable.Icon_CoordBM, data.Coord);
                    return true;
                case 4: //ErrPoint;
                case 16://Prism;
                    cadDraw.DrawIcon(Resource.Drawable.Icon_CoordBM, data.Coord);
                    break;
                case 3: //General;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// CL・距離前視点チェック
        /// </summary>
        /// <param name="pointType">点種別</param>
        /// <param name="tpNumber">TP番号</param>
        /// <returns>点区分</returns>
        private static int Check_CL_Prev(int pointType, int tpNumber)
        {
            // Bit 16 is tested before bit 1 and bit 2, so a type with several bits set is classed
            // by the first match. For example, type 18 with TPNumber equal to XSecWidthCalc.Center
            // gives 1, and type 3 gives 1 through bit 1. Type 2 with TPNumber -1 gives 2, and type
            // 4 gives -1.
            if ((pointType & 16) == 16)
            {
                if (tpNumber == XSecWidthCalc.Center)
                {
                    return 1; //Center;
                }
                else
                {
                    return 16; //Prism;
                }
            }
            else if ((pointType & 1) == 1)
            {
                return 1; //Center;
            }
            else if ((pointType & 2) == 2)
            {
                if (tpNumber == -1)
                {
                    return 2; //Prev;
                }
                else
                {
                    return 16; //Prism;
                }
            }
            return -1; //None;
        }

        /// <summary>
        /// 地図上から幅計算直線リストと計測結果リストを削除
        /// </summary>
        /// <param name="cad">CAD描画コントロール</param>
        public static void Clear(CadControl cad)
        {
            // Static because the layer name is a constant, so this clears whatever any instance
            // drew.
            CadDraw cadDraw = new CadDraw(cad);
            cadDraw.DeleteLayer(LayerName);
        }
    }
}
