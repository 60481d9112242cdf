/*
 * Helpers for the coordinate-calculation screens: they turn results into coordinates to store,
 * reset per-calculation input and write log records. GetCoordinate and GetCoordinates copy
 * coordinates as automatically entered calculated points. Clear and LogWrite both branch on the
 * CogoLogicType of the given CogoLogic and use the matching member of CogoAllLogic, so that member
 * must hold the logic for the current type. Each LogWrite_ helper makes a LogRecord from the
 * DataCenter writer and current station and writes one tagged record between LogStart and LogEnd.
 * A needed argument that is null makes it return false without writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.App {
    /// <summary>
    /// 座標計算＞座標計算＞記録削除・記録取消時の記録計算座標を保存する座標へ計算座標を記録するクラスです。
    /// </summary>
    public class CogoSaveCoordTool {
        /// <summary>
        /// 保存する座標を返す。
        /// </summary>
        /// <param name="coord">座標</param>
        /// <returns>保存する座標</returns>
        public static SurveyCoordinate GetCoordinate(ObveDex.Mobile.Common.Coordinate coord, string pointName, string code, string note) {
            // The copy is always tagged as a calculated point entered automatically,
            // whatever the source point was.
            SurveyCoordinate surveyCoord = new SurveyCoordinate(coord);
            // Name, code and note are taken only from the arguments.
            surveyCoord.PointName = pointName;
            surveyCoord.PointCode = code;
            surveyCoord.Note = note;
            surveyCoord.Type = SurveyCoordinate.PointType.CalculatedPoint;
            surveyCoord.DataSource = SurveyCoordinate.DataSourceT.AutomaticallyInput;

            return surveyCoord;
        }

        /// <summary>
        /// Copies each item through GetCoordinate, keeping that item's own point name but giving
        /// all copies the same code and note. A null or empty input returns null rather than an
        /// empty list, because the list is created only when the first item is added.
        /// </summary>
        public static List<SurveyCoordinate> GetCoordinates(List<SurveyCoordinate> list, string pointName, string code, string note){
            List<SurveyCoordinate> coords = null;

            if (list != null) {
                foreach (SurveyCoordinate coord in list) {
                    SurveyCoordinate surveyCoord = GetCoordinate(coord.Coordinate, coord.PointName, code, note);
                    if (coords == null) {
                        coords = new List<SurveyCoordinate>();
                    }
                    coords.Add(surveyCoord);
                }
            }

            return coords;
        }

        /// <summary>
        /// 座標計算のそれぞれの計算画面で取得したデータをクリアする。
        /// </summary>
        /// <param name="allData">それぞれの計算画面のデータが格納されているCogoAllLogicのインスタンス</param>
        /// <returns>実行結果</returns>
        public static bool Clear(CogoLogic cogoLogic, ref CogoAllLogic allData) {
            // Public entry point; all the work is done in ClearMain.
            return ClearMain(cogoLogic, ref allData);
        }

        /// <summary>
        /// 座標計算のそれぞれの計算画面で取得したデータをクリアする。
        /// </summary>
        /// <param name="allData">それぞれの計算画面のデータが格納されているCogoAllLogicのインスタンス</param>
        /// <returns>実行結果</returns>
        private static bool ClearMain(CogoLogic cogoLogic, ref CogoAllLogic allData) {
            // A null CogoLogic or CogoAllLogic, a missing member for the type, or a type without a
            // case, such as OffsetCurve, gives false.
            if (cogoLogic != null && allData != null) {
                switch (cogoLogic.CogoLogicType) {
                    case CogoLogic.CogoType.AngleDistanceCoord:
                        if (allData.CogoAngleDistanceLogic != null) {
                            allData.CogoAngleDistanceLogic.ClearCoordinate();
                            return true;
                        }
                        break;

                    // All four intersection types share one CogoIntersectionLogic, so one
                    // ClearCoordinate call covers them.
                    case CogoLogic.CogoType.IntersectionLineCircle:
                    case CogoLogic.CogoType.IntersectionCircleCircle:
                    case CogoLogic.CogoType.IntersectionLinePerpendicurars:
                    case CogoLogic.CogoType.Intersection4Point:
                        if (allData.CogoIntersectionLogic != null) {
                            allData.CogoIntersectionLogic.ClearCoordinate();
                        }
                        break;

                    // For the offset and road width-stake types nothing is cleared. True here only
                    // reports that the logic object exists.
                    case CogoLogic.CogoType.OffsetLine:
                        if (allData.StakeoutOffsetLogic != null) {
                            return true;
                        }
                        break;

                    case CogoLogic.CogoType.Division:
                        //面積・平均・距離等分割は面積のみリセットする（他はアルゴリズム項目が多いため結果を残す）
                        if (allData.StakeoutDivisionLogic != null) {
                            allData.StakeoutDivisionLogic.ClearCoordinate();
                            return true;
                        }
                        break;

                    case CogoLogic.CogoType.RoadWidthStake:
                        if (allData.StakeoutRoadPointLogic != null) {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 座標計算をローカルDBのLogテーブルへ記録する。
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="saveCoordinate">入力・計算座標</param>
        /// <param name="cogoLogic">座標計算の種類</param>
        /// <param name="allData">座標計算それぞれの計算画面のデータが格納されているCogoAllLogicのインスタンス</param>
        public static void LogWrite(DataCenter dataCenter, SurveyCoordinate saveCoordinate, CogoLogic cogoLogic, CogoAllLogic allData) {
            // Each type maps to one log writer. OffsetLine and OffsetCurve share
            // LogWrite_OffsetCalc, which tells them apart by the class of the object, and Division
            // or any other type writes nothing. dataCenter and saveCoordinate are checked inside
            // each writer.
            if (cogoLogic != null && allData != null) {
                switch (cogoLogic.CogoLogicType) {
                    case CogoLogic.CogoType.AngleDistanceCoord:
                        LogWrite_AngleDistToCoord(dataCenter, saveCoordinate, allData.CogoAngleDistanceLogic);
                        break;

                    case CogoLogic.CogoType.OffsetLine:
                    case CogoLogic.CogoType.OffsetCurve:
                        LogWrite_OffsetCalc(dataCenter, saveCoordinate, allData.StakeoutOffsetLogic);
                        break;

                    case CogoLogic.CogoType.RoadWidthStake:
                        LogWrite_RoadOffset(dataCenter, saveCoordinate, allData.StakeoutRoadPointLogic);
                        break;

                    case CogoLogic.CogoType.Intersection4Point:
                        LogWrite_Intersection4Point(dataCenter, saveCoordinate, allData.CogoIntersectionLogic);
                        break;

                    case CogoLogic.CogoType.IntersectionLineCircle:
                        LogWrite_IntersectionLineCircle(dataCenter, saveCoordinate, allData.CogoIntersectionLogic);
                        break;

                    case CogoLogic.CogoType.IntersectionCircleCircle:
                        LogWrite_IntersectionCircleCircle(dataCenter, saveCoordinate, allData.CogoIntersectionLogic);
                        break;

                    case CogoLogic.CogoType.IntersectionLinePerpendicurars:
                        LogWrite_IntersectionLinePerpendicurars(dataCenter, saveCoordinate, allData.CogoIntersectionLogic);
                        break;
                }
            }
        }

        #region ログ記録 

        /// <summary>
        /// ローカルDBにログ記録する。(角度距離法計算)
        /// </summary>
        /// <param name="dataCenter">データセンター(個人プロパティ・ローカルDB参照用)</param>
        /// <param name="saveCoordinate">計算座標</param>
        /// <param name="data">入力座標格納データ</param>
        /// <returns>実行結果</returns>
        private static bool LogWrite_AngleDistToCoord(DataCenter dataCenter, SurveyCoordinate saveCoordinate, CogoAngleDistanceLogic data){
            // Writes one CogoRw2Cd record: the angle method, point P1, the angle, OffsetLength,
            // and saveCoordinate as C1.
            if (dataCenter != null && saveCoordinate != null && data != null) {
                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                log.LogStart(TagNo.CogoRw2Cd);
                // The AngleWay value is stored as its integer.
                log.LogOutAtrb(AtrNo.CogoOfs_CoordCalc, (int)data.AngleWay);
                log.LogOutCoordP1(data.CoordP1, true);
                // With AngleWay.HA the angle goes under CogoCP_Angle1 with no second point.
                // Otherwise P2 is also written, and the same OffsetHA value goes under CogoAng_CA
                // instead.
                if (data.AngleWay == AngleWay.HA) {
                    //方向角で計算
                    log.LogOutValue(AtrNo.CogoCP_Angle1, data.OffsetHA);
                } else {
                    //座標から求める
                    log.LogOutCoordP2(data.CoordP2, true);
                    log.LogOutValue(AtrNo.CogoAng_CA, data.OffsetHA);
                }
                log.LogOutValue(AtrNo.SvOfsL_Length, data.OffsetLength);
                log.LogOutCoordC1(saveCoordinate, true);
                log.LogEnd();
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// LogRecord(座標計算＞座標計算＞オフセット検測結果)
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="saveCoordinate">計算座標</param>
        /// <param name="data">入力座標格納データ</param>
        /// <returns>実行結果</returns>
        private static bool LogWrite_OffsetCalc(DataCenter dataCenter, SurveyCoordinate saveCoordinate, BaseStakeoutOffsetLogic data) {
            if (dataCenter != null && saveCoordinate != null && data != null) {
                // The concrete class of data picks the record: a line offset gives CogoOfsLen and
                // a curve offset gives CogoOfsCurve. Any other subclass writes nothing and returns
                // false. The line check comes first, so an object that passes it never reaches the
                // curve branch.
                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                // 法線オフセット
                if (data is StakeoutLineOffsetLogic) {
                    // LogRecord(座標計算＞座標計算＞オフセット検測結果)
                    log.LogStart(TagNo.CogoOfsLen);
                    log.LogOutAtrb(AtrNo.CogoCP_SLineDef, 0);         // 0:固定
                    log.LogOutCoordP1(data.CoordP1, true);
                    log.LogOutCoordP2(data.CoordP2, true);
                    log.LogOutValue(AtrNo.SvOfsL_Length, data.OffsetLength);
                    log.LogOutValue(AtrNo.SvOfsL_Width, data.OffsetWidth);
                    log.LogOutValue(AtrNo.SvOfsL_Height, data.DiffHeight);
                    log.LogOutCoordC1(saveCoordinate, true);
                    log.LogEnd();
                    return true;
                }
                // カーブオフセット
                else if (data is StakeoutCurveOffsetLogic) {
                    // Curve records add the curve definition method and the center-stake setting
                    // method. They also add both horizontal angles passed through
                    // BasicCalc2D.TurnHAngle and the radius and arc length from CurveOffsetResult.
                    // The same points and offsets as in the line record follow.
                    StakeoutCurveOffsetLogic dataCurve = data as StakeoutCurveOffsetLogic;
                    // LogRecord(座標計算＞座標計算＞オフセット検測結果_カーブ）
                    log.LogStart(TagNo.CogoOfsCurve);
                    log.LogOutAtrb(AtrNo.SvOfsC_DefCurve, (int)dataCurve.CurvePrmWay);                    // カーブ形状定義方法
                    log.LogOutAtrb(AtrNo.SvOfsL_CPointCoordSetting, (int)dataCurve.SelectWayCoord);       // 中心杭設定方法
                    log.LogOutValue(AtrNo.SvOfsC_HA1, BasicCalc2D.TurnHAngle(dataCurve.CurveOffsetResult.HA1));
                    log.LogOutValue(AtrNo.SvOfsC_HA2, BasicCalc2D.TurnHAngle(dataCurve.CurveOffsetResult.HA2));
                    log.LogOutValue(AtrNo.SvOfsC_Radius, dataCurve.CurveOffsetResult.Radius);
                    log.LogOutValue(AtrNo.SvOfsC_ArcLeng, dataCurve.CurveOffsetResult.ArcLength);

                    log.LogOutCoordP1(data.CoordP1, true);
                    log.LogOutCoordP2(data.CoordP2, true);
                    log.LogOutValue(AtrNo.SvOfsL_Length, data.OffsetLength);
                    log.LogOutValue(AtrNo.SvOfsL_Width, data.OffsetWidth);
                    log.LogOutValue(AtrNo.SvOfsL_Height, data.DiffHeight);
                    log.LogOutCoordC1(saveCoordinate, true);

                    log.LogEnd();
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// 座標計算＞座標計算＞道路幅杭計算結果
        /// 
        /// 記録座標は、法線オフセットした座標を記録する。
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="saveCoordinate">記録座標</param>
        /// <param name="data">逆算座標格納データ</param>
        /// <returns>実行結果</returns>
        private static bool LogWrite_RoadOffset(DataCenter dataCenter, SurveyCoordinate saveCoordinate, StakeoutRoadPointLogic data) {
            if (dataCenter != null && saveCoordinate != null && data != null && data.RoadPlan != null) {
                // The width-stake amount comes from RoadPlan, which must be non-null. It is logged
                // unchanged and also serves as the horizontal run for the slope.
                Distance offsetDist = data.RoadPlan.OffsetDist;
                // 中心点
                SurveyCoordinate road = new SurveyCoordinate(data.IsUserXSection ? data.UserXSection.CenterCoordinate : data.XSection.CenterCoordinate);
                // Name and center coordinate both come from the user cross-section when
                // IsUserXSection is set, and otherwise from XSection, so the two always belong to
                // the same section.
                road.PointName = (data.IsUserXSection ? data.UserXSection.Name : data.XSection.Name);

                // 道路幅杭⇒道路基準点を記録
                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                // Writes one CogoRoadPt record in this order: the center name with N and E, Z only
                // when present, the width, the height difference and slope when available, and
                // saveCoordinate as C1.
                log.LogStart(TagNo.CogoRoadPt);
                log.LogOutValue<string>(AtrNo.CogoRefPt_CP, road.PointName);
                log.LogOutValue(AtrNo.CogoRefPt_CPN, road.Coordinate.N);
                log.LogOutValue(AtrNo.CogoRefPt_CPE, road.Coordinate.E);
                //以下計算結果
                if (road.Coordinate.Z != Distance.DataEmpty) {
                    log.LogOutValue(AtrNo.CogoRefPt_CPZ, road.Coordinate.Z);
                }
                //法線オフセットをしていた場合、幅杭量を格納
                log.LogOutValue(AtrNo.StkBatt_FCL, offsetDist);

                Distance VD;
                Distance slope;
                // VD is measured from the center point up to saveCoordinate, and the slope uses
                // offsetDist as the horizontal distance.
                CalcVD_Slope(saveCoordinate.Coordinate, road.Coordinate, offsetDist, out VD, out slope);
                if (VD != Distance.DataEmpty) {
                    log.LogOutValue(AtrNo.StnKln_VD, VD);   //高低差
                }
                if (slope != Distance.DataEmpty) {
                    log.LogOutValue(AtrNo.SvAsBLT_SlopeCL, slope);  //勾配
                }

                //入力・計算結果座標
                log.LogOutCoordC1(saveCoordinate, true);            //<- CalcResult画面ではsurveyCoordを採用しているので、
                log.LogEnd();

                return true;
            }
            return false;
        }

        /// <summary>
        /// The height difference is saveCoord.Z minus centerCoord.Z, and the slope is that
        /// difference over the absolute width, as a percentage. Example: save Z 10.50, center Z
        /// 10.00 and width -2.00 give VD 0.50 and slope 0.50 / 2.00 * 100 = 25. The sign of the
        /// width is dropped, so offsets to either side give the same slope for the same rise.
        /// </summary>
        private static void CalcVD_Slope(Coordinate saveCoord, Coordinate centerCoord, Distance width, out Distance verticalDistance, out Distance slope) {
            //高低差
            verticalDistance = saveCoord.Z - centerCoord.Z;
            //勾配
            if (RoundCalc.Round(width) == 0) {
                //勾配‐ゼロ除算回避
                slope = Distance.DataEmpty;
            } else {
                slope = (verticalDistance / Math.Abs(width)) * 100.0;
            }
        }

        /// <summary>
        /// LogRecord(座標計算＞座標計算＞４点の交点計算結果)
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="saveCoordinate">出力する計算結果座標</param>
        /// <param name="data">入力座標格納、計算座標格納データ</param>
        /// <returns>実行結果</returns>
        private static bool LogWrite_Intersection4Point(DataCenter dataCenter, SurveyCoordinate saveCoordinate, CogoIntersectionLogic data) {
            // Writes the four input points P1 to P4 and the first point of data.CoordCalcs as C1.
            // saveCoordinate is only checked for null and is not written, and CoordCalcs must hold
            // at least one point.
            if (dataCenter != null && saveCoordinate != null && data != null) {
                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                log.LogStart(TagNo.CogoInt4P);
                log.LogOutCoordP1(data.CoordP1, false);
                log.LogOutCoordP2(data.CoordP2, false);
                log.LogOutCoordP3(data.CoordP3, false);
                log.LogOutCoordP4(data.CoordP4, false);
                log.LogOutCoordC1(data.CoordCalcs[0], false);
                log.LogEnd();
                return true;
            }
            return false;
        }

        /// <summary>
        /// LogRecord(座標計算＞座標計算＞線と距離の交点計算結果)
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="saveCoordinate">出力する計算結果座標</param>
        /// <param name="data">入力座標格納、計算座標格納データ</param>
        /// <returns>実行結果</returns>
        private static bool LogWrite_IntersectionLineCircle(DataCenter dataCenter, SurveyCoordinate saveCoordinate, CogoIntersectionLogic data) {
            // Writes a CogoIntCL record in this order: the line P1 to P2, the circle with center
            // P3 and Radius1, and then up to two intersection points from CoordCalcs.
            // saveCoordinate is only checked for null.
            if (dataCenter != null && saveCoordinate != null && data != null) {
                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                log.LogStart(TagNo.CogoIntCL);
                log.LogOutAtrb(AtrNo.CogoCP_SLineDef, 0);     // 0:固定
                log.LogOutCoordP1(data.CoordP1, false);
                log.LogOutCoordP2(data.CoordP2, false);
                log.LogOutCoordCP1(data.CoordP3, data.Radius1, false);
                log.LogOutCoordC1(data.CoordCalcs[0], false);

                // 格納データを上書きしない
                if (data.CoordCalcs.Count < 2) {
                    SurveyCoordinate surveyCoordinate = new SurveyCoordinate();
                    log.LogOutCoordC2(surveyCoordinate, false);
                } else {
                    log.LogOutCoordC2(data.CoordCalcs[1], false);
                }
                log.LogEnd();

                return true;
            }
            return false;
        }

        /// <summary>
        /// LogRecord(座標計算＞座標計算＞2円の交点計算結果)
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="saveCoordinate">出力する計算結果座標</param>
        /// <param name="data">入力座標格納、計算座標格納データ</param>
        /// <returns>実行結果</returns>
        private static bool LogWrite_IntersectionCircleCircle(DataCenter dataCenter, SurveyCoordinate saveCoordinate, CogoIntersectionLogic data) {
            // Writes a CogoInt2C record: circle one as center P1 with Radius1, circle two as
            // center P2 with Radius2, then one or two intersection points handled as in the
            // line-circle case.
            if (dataCenter != null && saveCoordinate != null && data != null) {
                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                log.LogStart(TagNo.CogoInt2C);
                log.LogOutCoordCP1(data.CoordP1, data.Radius1, false);
                log.LogOutCoordCP2(data.CoordP2, data.Radius2, false);
                log.LogOutCoordC1(data.CoordCalcs[0], false);

                // 格納データを上書きしない
                if (data.CoordCalcs.Count < 2) {
                    SurveyCoordinate surveyCoordinate = new SurveyCoordinate();
                    log.LogOutCoordC2(surveyCoordinate, false);
                } else {
                    log.LogOutCoordC2(data.CoordCalcs[1], false);
                }
                log.LogEnd();
                return true;
            }
            return false;
        }

        /// <summary>
        /// LogRecord(座標計算＞座標計算＞直線と直線への垂線の交点計算結果)
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="saveCoordinate">保存する計算座標</param>
        /// <param name="data">入力座標格納、計算座標格納データ</param>
        /// <returns>実行結果</returns>
        private static bool LogWrite_IntersectionLinePerpendicurars(DataCenter dataCenter, SurveyCoordinate saveCoordinate, CogoIntersectionLogic data) {
            // Writes a CogoIntPT record with the line P1 to P2, point P3, and the first calculated
            // point CoordCalcs[0] as C1. saveCoordinate is only checked for null.
            if (dataCenter != null && saveCoordinate != null && data != null) {
                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                log.LogStart(TagNo.CogoIntPT);
                log.LogOutAtrb(AtrNo.CogoCP_SLineDef, 0);     // 0:固定
                log.LogOutCoordP1(data.CoordP1, false);
                log.LogOutCoordP2(data.CoordP2, false);
                log.LogOutCoordP3(data.CoordP3, false);
                log.LogOutCoordC1(data.CoordCalcs[0], false);
                log.LogEnd();

                return true;
            }
            return false;
        }

        #endregion ログ記録

    }
}
