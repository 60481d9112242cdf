/*
 * Computes horizontal road alignment geometry and manages break points along that alignment.
 * BearingDistCalc takes each geometric element in order (straight, circular curve or clothoid) and
 * turns its start point into a chord direction and a chord length. From these it gets the end
 * point's north/east coordinates and the end tangent. CalcCenterLine chains these steps so that
 * each computed end point and tangent feeds the next element, writes elements and points to the
 * database, and then sets the horizontal's length and input state. ClothoidParameter carries the
 * clothoid quantities produced by CalcClothoidParam. BrakeTool checks a break point against the
 * horizontal and the existing break points and keeps the checked instance in its Brake property.
 * Record then saves that instance, so CheckInputData must run before Record.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Calculation;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 対回り計算クラス
    /// </summary>
    public class BearingDistCalc
    {
        /// <summary>
		/// 次行の座標値、偏角取得
		/// </summary>
		/// <param name="elemPnt">前行要素点</param>
		/// <param name="gmElem">対象線形要素クラス</param>
		/// <returns>計算結果</returns>
		public static RoadPositionInfo CalcNextElement(DbElementPnt elemPnt, DbGmElement gmElem)
        {
            try
            {
                // Delegates to CalcCoordinate, which also overwrites gmElem.Length as a side
                // effect. Any exception, including the clothoid input error, reaches the caller
                // unchanged.
                return CalcCoordinate(elemPnt, gmElem);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 座標値計算
        /// </summary>
        /// <param name="elementPnt">前行の要素点</param>
        /// <param name="gmElem">線形要素</param>
        /// <returns>計算結果</returns>
        static private RoadPositionInfo CalcCoordinate(DbElementPnt elementPnt, DbGmElement gmElem)
        {
            // The result starts at the element's own cumulative distance, and each case below
            // replaces it with the start plus the element length.
            RoadPositionInfo result = new RoadPositionInfo();
            // The offset from the center line stays zero in this method, so the offset point
            // computed at the end lies on the center point.
            Distance offsetDist = (Distance)0.0;
            result.CumulativeDist = gmElem.CumulativeDist;
            result.OffsetDist = (Distance)0.0;

            //計算格納用
            double cy = 0.0;    //中心線座標Ｙ                               
            double cx = 0.0;    //中心線座標Ｘ    
            double tAngle = 0.0;//接続角   
            double e = 0.0;     //終端までの距離
            double confAngle = 0.0;//ルート確認終点の接線角

            DbElementPnt frontElement = elementPnt; //前行の線形要素

            LineElement lineElem = null;
            // Builds a typed copy of the database row so the switch can cast it to CurveLine or
            // ClothoidCurveLine. The clothoid branch later changes radii on this copy, not on
            // gmElem.
            lineElem = CreateLineElement(gmElem);

            // N is used as the x axis and E as the y axis, so below cos(angle) advances north and
            // sin(angle) advances east. Angles are therefore measured from north toward east.
            cx = (double)frontElement.CoordValue.N;
            cy = (double)frontElement.CoordValue.E;

            switch (lineElem.LineType)
            {
                case LineElementType.StraightLine: //直線の場合
                    // On a straight the chord is the element itself: the direction is the stored
                    // tangent angle, the chord length is the element length, and the end tangent
                    // equals the start tangent.
                    tAngle = (double)gmElem.TangentAngle;
                    e = (double)lineElem.Length;
                    confAngle = (double)(result.TangentLineAngle = (Angle)tAngle);
                    result.CumulativeDist = gmElem.CumulativeDist + (Distance)e;
                    gmElem.Length = (Distance)e;
                    break;
                case LineElementType.CurveLine: //円曲線の場合
                    {
                        CurveLine line = (CurveLine)lineElem;
                        // Half the central angle, L/(2R). For example R = 100 and L = 50 give 0.25
                        // rad.
                        double angle = (double)(line.Length / ((Distance)2.0 * line.Radius));         //公式に則り曲線長から角度を求める
                        // Direction 0 turns angles in the positive sense; any other value turns
                        // them in the negative sense.
                        double senhou = (int)line.Direction == 0 ? 1 : -1;                //向き
                        double outAngle = (double)(gmElem.TangentAngle + (Angle)(angle * senhou));//曲線の終わりの時の接線方向の角度
                        double Lkei = (double)lineElem.Length;                            //曲線長
                        double pidel = (double)((Distance)Lkei / ((Distance)2.0 * line.Radius));               //もとの角度は曲線長/半径の半分なので

                        // Because angle and pidel are both L/(2R), tAngle reduces to outAngle: the
                        // chord direction T + L/(2R)·senhou, which is the start tangent turned by
                        // half the central angle.
                        tAngle = outAngle - (angle - pidel) * senhou;
                        // Chord length 2R·sin(L/2R). For R = 100 and L = 50 this is 200·sin 0.25 ≈
                        // 49.48, slightly shorter than the arc.
                        e = (double)((Distance)2.0 * line.Radius * (Distance)Math.Sin(pidel));            //もとの半分だったから半分の角度でのパーツの長さが得られる
                        // The end tangent is outAngle turned by another half central angle, T +
                        // (L/R)·senhou, which is T + 0.5 rad in the example. CalcCenterLine passes
                        // it on as the next element's start tangent.
                        confAngle = (double)(result.TangentLineAngle = (Angle)(outAngle - (angle - 2 * pidel) * senhou));
                        result.CumulativeDist = gmElem.CumulativeDist + (Distance)Lkei;
                        // The arc length, not the chord, is stored, so the cumulative distance
                        // advances by 50 rather than 49.48.
                        gmElem.Length = (Distance)Lkei;
                        break;
                    }
                case LineElementType.ClothoidCurveLine:     //クロソイド曲線の場合
                    {
                        ClothoidCurveLine curveLine = (ClothoidCurveLine)lineElem;

                        // Exactly one end must carry a radius and A must be nonzero. A clothoid
                        // with two radii or with none raises ErrorCalcRoad, which propagates out
                        // of CalcCenterLine and stops its loop.
                        if (((curveLine.StartRadius == 0 && curveLine.EndRadius == 0)
                           || (curveLine.StartRadius != 0 && curveLine.EndRadius != 0) || curveLine.A == 0))
                        {
                            //入力エラー（始点、終点共に円心が無いか、共に円心がある、Ａ値が０など）
                            throw new DCException(DCException.IDType.ErrorCalcRoad);
                        }

                        // Turning sign: Direction 0 gives +1 and any other value gives −1. It is
                        // applied to every clothoid angle below.
                        double dir = (int)curveLine.Direction == 0 ? 1 : -1;
                        ClothoidParameter cpara = new ClothoidParameter();

                        // End radius set: the clothoid starts with no radius and reaches R at its
                        // end. The chord leaves the start tangent at σ.
                        if (curveLine.EndRadius != 0 && curveLine.EndRadius != Distance.DataEmpty)
                        {
                            // The sign is applied to the copy only. CalcClothoidParam takes the
                            // absolute value, so the turning sense comes from dir again below.
                            curveLine.EndRadius = curveLine.EndRadius * (Distance)dir;
                            CalcClothoidParam((double)curveLine.EndRadius, curveLine.A, ref cpara);

                            // Chord direction: the start tangent turned by σ, the angle of the
                            // chord seen from the clothoid's start.
                            double tmp = (double)(gmElem.TangentAngle + (Angle)(cpara.Sigma * dir));

                            // The length is A²/R. For example A = 100 and R = 200 give L = 50 and
                            // τ = 50/400 = 0.125 rad.
                            result.CumulativeDist = gmElem.CumulativeDist + (Distance)cpara.L;
                            tAngle = tmp;
                            e = cpara.So;

                            gmElem.Length = (Distance)cpara.L;
                            // The end tangent turns by τ, the full rotation of the clothoid. Both
                            // branches use the same expression.
                            confAngle = (double)(gmElem.TangentAngle + (Angle)(cpara.Tau * dir));
                        }
                        else if (curveLine.StartRadius != 0 && curveLine.StartRadius != Distance.DataEmpty)
                        {
                            // Start radius set: the clothoid runs from radius R toward no radius,
                            // i.e. it is traversed from its curved end. The chord therefore makes
                            // τ − σ with the start tangent instead of σ.
                            curveLine.StartRadius = curveLine.StartRadius * (Distance)dir;
                            CalcClothoidParam((double)curveLine.StartRadius, curveLine.A, ref cpara);

                            double tmp = (double)(gmElem.TangentAngle + (Angle)((cpara.Tau - cpara.Sigma) * dir));

                            result.CumulativeDist = gmElem.CumulativeDist + (Distance)cpara.L;
                            tAngle = tmp;
                            e = cpara.So;

                            gmElem.Length = (Distance)cpara.L;
                            confAngle = (double)(gmElem.TangentAngle + (Angle)(cpara.Tau * dir));
                        }
                        // If neither radius passes its test, for example because the set radius is
                        // DataEmpty, e and the angles stay zero. The end point then equals the
                        // start point and the returned tangent is zero.
                        break;
                    }
            }

            //距離、角度を直交座標系に変換し、次行(終点)の座標値を求める
            double cx_result = cx + e * Math.Cos(tAngle);
            // The chord is laid off from the start point. In the circular example, 49.48 at T +
            // 0.25 rad.
            double cy_result = cy + e * Math.Sin(tAngle);

            result.CenterCoord = new Coordinate(cx_result, cy_result);
            // confAngle + π/2 is the normal to the end tangent, so the offset point lies
            // offsetDist to one side of the center point.
            double cosTheta = Math.Cos(confAngle + Math.PI / 2);
            double sinTheta = Math.Sin(confAngle + Math.PI / 2);
            double ox_result = (double)((Distance)cx_result + offsetDist * (Distance)cosTheta);
            double oy_result = (double)((Distance)cy_result + offsetDist * (Distance)sinTheta);
            result.OffsetCoord = new Coordinate(ox_result, oy_result);
            // Reassigned from confAngle so that every branch, including the clothoid ones that
            // never set it, returns the end tangent.
            result.TangentLineAngle = (Angle)confAngle;
            return result;
        }

        /// <summary>
        /// 線形要素クラスを作成する
        /// </summary>
        /// <param name="gmElement">要素</param>
        /// <returns>線形要素クラス</returns>
        static private LineElement CreateLineElement(DbGmElement gmElement)
        {
            LineElement lineElement = null;
            // Each type copies only the fields it uses. Direction.Value and A.Value need those
            // nullable fields to be set for curves and clothoids. Any other line type returns
            // null.
            switch (gmElement.LineType)
            {
                case LineElementType.StraightLine:
                    lineElement = new StraightLine
                    {
                        Length = gmElement.Length,
                        CumulativeDist = gmElement.CumulativeDist,
                        TangentLineAngle = gmElement.TangentAngle
                    };
                    break;
                case LineElementType.CurveLine:
                    lineElement = new CurveLine
                    {
                        Length = gmElement.Length,
                        CumulativeDist = gmElement.CumulativeDist,
                        TangentLineAngle = gmElement.TangentAngle,
                        Direction = gmElement.Direction.Value,
                        Radius = gmElement.R1
                    };
                    break;
                case LineElementType.ClothoidCurveLine:
                    lineElement = new ClothoidCurveLine
                    {
                        Length = gmElement.Length,
                        CumulativeDist = gmElement.CumulativeDist,
                        TangentLineAngle = gmElement.TangentAngle,
                        Direction = gmElement.Direction.Value,
                        StartRadius = gmElement.R1,
                        A = gmElement.A.Value,
                        EndRadius = gmElement.R2
                    };
                    break;
            }
            return lineElement;


        }

        /// <summary>
        /// 中心線の座標計算を行う
        /// </summary>
        /// <param name="data">中心線計算クラス</param>
        /// <returns>True: 正常終了, False: 異常終了</returns>
        internal static bool CalcCenterLine(CenterLineData data)
        {
            // The lists and the state are copied into locals because the overload takes them by
            // ref, and properties cannot be passed by ref.
            List<DbElementPnt> elemPntList = data.ElemPntList;
            List<DbGmElement> gmElemList = data.GmElemList;
            bool  calcState= data.CalcState;

            // On success only the lists are written back; on failure only CalcState is. A
            // successful run therefore leaves data.CalcState as it was.
            if(CalcCenterLine(data.DataCenter, ref elemPntList, ref gmElemList, ref calcState))
            {
                data.ElemPntList = elemPntList;
                data.GmElemList = gmElemList;
                return true;
            }
            else
            {
                data.CalcState = calcState;
                return false;
            }
        }

        /// <summary>
        /// 中心線の座標計算を行う
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="calcState">計算状態</param>
        /// <returns>True: 正常終了, False: 異常終了</returns>
        public static bool CalcCenterLine(DataCenter dataCenter, ref List<DbElementPnt> elemPntList, ref List<DbGmElement> gmElemList, ref bool calcState)
        {
            // Without a data center or a horizontal nothing is computed and calcState becomes
            // false.
            if ((dataCenter != null) && (dataCenter.Horizontal != null))
            {
                DbHorizontal horizontal = dataCenter.Horizontal;
                // Running total that starts at the horizontal's starting cumulative distance. Each
                // element is stamped with it before its own length is added.
                Distance totalDist = horizontal.CumulativeDist;
                calcState = true;

                // Element idx runs from point idx to point idx + 1, so elemPntList needs one more
                // entry than the elements processed. elemPntList[idx] is indexed directly and
                // throws if the list is short.
                for (int idx = 0; idx < gmElemList.Count; idx++)
                {
                    DbGmElement gmElem = Util.Find<DbGmElement>(gmElemList, idx);
                    if (gmElem != null)
                    {
                        // The name is built from the element's start cumulative distance and its
                        // 1-based position.
                        ElementCalc.SetGmElementName(ref gmElem, totalDist, idx + 1);
                        gmElem.CumulativeDist = totalDist;

                        //座標値計算
                        RoadPositionInfo info = CalcCoordinate(elemPntList[idx], gmElem);
                        // CalcCoordinate rewrites the length (a clothoid's becomes A²/R), so the
                        // element is saved and the total advanced only after it.
                        gmElem.UpdateToDB(dataCenter.DBConnection);
                        totalDist += gmElem.Length;
                        if (info != null)
                        {
                            //計算した座標値を終点の要素点に設定する
                            DbElementPnt endElemPnt = Util.Find<DbElementPnt>(elemPntList, idx + 1);
                            // The point is written only when the rounded coordinates differ, so
                            // unchanged points cause no database update.
                            if (endElemPnt != null && !RoundCalc.Equals(endElemPnt.CoordValue, info.CenterCoord))
                            {
                                 endElemPnt.CoordValue = info.CenterCoord;
                                 endElemPnt.UpdateToDB(dataCenter.DBConnection);
                            }

                            //終点の要素の接線角を設定
                            DbGmElement nextgmElem = Util.Find<DbGmElement>(gmElemList, idx + 1);
                            if (nextgmElem != null)
                            {
                                // When TangentAngleInputed is set the stored angle is kept;
                                // otherwise the computed end tangent replaces it.
                                if (!nextgmElem.TangentAngleInputed)
                                {
                                    nextgmElem.TangentAngle = info.TangentLineAngle;
                                }

                                // The next iteration names this element again, using its own
                                // position and totalDist.
                                ElementCalc.SetGmElementName(ref nextgmElem, info.CumulativeDist, idx + 1);
                            }
                        }

                    }
                }
                //中心線全長を設定
                horizontal.Length = totalDist - horizontal.CumulativeDist;

                //終点の測点を求める
                if (CenterLineTool.SetHorizontalStationNo(ref horizontal))
                {
                    dataCenter.Horizontal = horizontal;
                }

                //入力完了フラグを設定する
                horizontal.InputStat = InputStat.Undone;
                if (calcState)
                {
                    horizontal.InputStat = InputStat.CenterDone;
                }
                // The horizontal is saved whether or not the station number could be set.
                horizontal.UpdateToDB(dataCenter.DBConnection);

                return true;
            }
            calcState = false;
            return false;
        }

        /// <summary>
        /// クロソイドパラメータ計算を行う
        /// ※左回り右回りは考慮しないで正の符号を返す
        /// </summary>
        /// <param name="R"></param>
        /// <param name="A"></param>
        /// <param name="clothoidParam"></param>
        public static void CalcClothoidParam(double R, double A, ref ClothoidParameter clothoidParam)
        {
            // Only the magnitude is used; callers apply the turning sign themselves.
            if (R < 0)
            {
                R *= -1;
            }

            // When A or R is zero the parameters are left as they were, which is zero after
            // construction.
            if ((A != 0) && (R != 0))
            {
                double L = 0.0;
                double Tau = 0.0;
                double X = 0.0;
                double Y = 0.0;
                double Dr = 0.0;
                double Sigma = 0.0;

                // The clothoid relation A² = R·L gives the length at which the radius reaches R.
                clothoidParam.L = L = A * A / R;
                double tmp = L / R;

                Coordinate polarCoord = new Coordinate();
                double sigma = 0.0;

                //クロソイド曲線に於ける終点の回転角
                Tau = 0.5 * tmp;
                //クロソイド終点xy座標の計算
                polarCoord = ClothoidCurveLine.CalcPolarCoordinate((Distance)R, A);
                // N of the returned coordinate serves as X along the start tangent, and E as Y,
                // the offset from it.
                X = (double)polarCoord.N;
                Y = (double)polarCoord.E;
                clothoidParam.Tau = Tau;
                clothoidParam.X = X;
                clothoidParam.Y = Y;

                //xΔrの計算
                Dr = Y + R * Math.Cos(Tau) - R;
                //nxmの計算
                clothoidParam.Dr = Dr;
                // Position of the circle center along the start tangent: X − R·sin τ.
                clothoidParam.Xm = X - R * Math.Sin(Tau);

                //余接角Ｓの計算
                Sigma = Math.Atan2(Y, X);
                clothoidParam.Sigma = Sigma;
                sigma = Math.Sin(Sigma);
                // Because Y = S·sin σ, Y / sin σ is the straight chord length from start to end,
                // which CalcCoordinate uses as e. When sin σ is zero, So keeps its prior value.
                if (sigma != 0)
                {
                    clothoidParam.So = Y / sigma;
                }
            }
        }
    }

    /// <summary>
    /// クロソイド パラメータ
    /// </summary>
    public class ClothoidParameter
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClothoidParameter()
        {
            // Every parameter starts at zero, so any value the calculation does not set reads
            // zero.
            Clear();
        }

        /// <summary>
		/// データをクリアする
		/// </summary>
		public void Clear()
        {
            // Chained assignment that sets all ten values to zero.
            Xm = Y = X = TL = TK = Tau = Dr = Sigma = So = L = 0;
        }
        #region プロパティ
        /// <summary>
        /// Ｘ
        /// </summary>
        /// <remarks>
        /// クロソイド前の接線開始点を原点としたクロソイド終点Ｘ座標
        /// </remarks>
        public double X { get; set; }

        /// <summary>
        /// Ｙ
        /// </summary>
        /// <remarks>
        /// クロソイド前の接線開始点を原点としたクロソイド終点Ｙ座標
        /// </remarks>
        public double Y { get; set; }

        /// <summary>
        /// τ
        /// </summary>
        /// <remarks>
        /// クロソイド前の接線開始点を原点としたクロソイド終点の回転角。
        /// または円曲線の回転角
        /// </remarks>
        public double Tau { get; set; }

        /// <summary>
        /// ΔＲ
        /// </summary>
        public double Dr { get; set; }

        /// <summary>
        /// Ｘｍ
        /// </summary>
        /// <remarks>
        /// クロソイド前の接線開始点を原点とした円心Ｘ座標
        /// </remarks>
        public double Xm { get; set; }

        /// <summary>
        /// ＴＫ
        /// </summary>
        /// <remarks>
        /// クロソイド始点から始点の逆接線までの長さ
        /// </remarks>
        public double TK { get; set; }

        /// <summary>
        /// ＴＬ
        /// </summary>
        /// <remarks>
        /// クロソイド前の接線開始点を原点とした終点の逆接線までの長さ
        /// </remarks>
        public double TL { get; set; }

        /// <summary>
        /// σ
        /// </summary>
        /// <remarks>クロソイドの始点と終点を結ぶ方向角</remarks>
        public double Sigma { get; set; }

        /// <summary>
        /// Ｓ
        /// </summary>
        /// <remarks>余接角</remarks>
        public double So { get; set; }

        /// <summary>
        /// クロソイド曲線長
        /// </summary>
        /// <remarks>クロソイド要素長</remarks>
        public double L { get; set; }
        #endregion
    }

    /// <summary>
    /// ブレーク点登録機能クラス
    /// </summary>
    public class BrakeTool
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public BrakeTool(DataCenter dataCenter)
        {
            // Kept for Record, which works on this data center and the Brake prepared by
            // CheckInputData.
            DataCenter = dataCenter;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// データセンター
        /// </summary>
        DataCenter DataCenter { get; set; }

        /// <summary>
        /// 重複チェック用ブレーク点情報
        /// </summary>
        private DbBrake Brake { get; set; }
        #endregion


        #region 外部メソッド

        /// <summary>
        /// 入力データをチェックする
        /// </summary>
        /// <param name="editBrake">編集中のブレーク点情報</param>
        /// <param name="cumulative">ブレーク点距離程</param>
        /// <param name="pointNameBefore">ブレーク点前測点</param>
        /// <param name="pointNameAfter">ブレーク点後測点</param>
        /// <returns>チェック結果</returns>
        public bool CheckInputData(DbBrake editBrake, Distance cumulative,
            string pointNameBefore, string pointNameAfter)
        {
            // Loads both lists, builds the candidate brake, computes the before/after difference
            // and then validates. Brake is stored even when validation fails and Record reuses it,
            // so Record should follow only a true result.
            DataCenter dataCenter = DataCenter;

            //全ブレーク点情報リストを取得する
            List<DbBrake> brakeList = GetBrakeList(dataCenter);

            //編集中のブレーク点よりも前のブレーク点情報を取得する
            List<DbBrake> brakeListBefore = GetBrakeListBefore(dataCenter,
                editBrake, cumulative);

            //入力データ用のブレーク点情報を取得する
            Brake = GetBrake(dataCenter, editBrake, cumulative,
                pointNameAfter, brakeListBefore);

            //ブレーク点前後の累距の差を取得する
            Distance diffCumulative = GetDiffCumulative(dataCenter,
                pointNameBefore, pointNameAfter);

            return CheckInputDataMain(dataCenter, Brake, cumulative, pointNameAfter,
                diffCumulative, brakeList, brakeListBefore);
        }

        /// <summary>
        /// ブレーク点情報を取得する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>格納情報</returns>
        private static List<DbBrake> GetBrakeList(DataCenter dataCenter)
        {
            // Returns null, not an empty list, when the connection or the horizontal is missing;
            // callers test for null.
            if ((dataCenter != null) && (dataCenter.DBConnection != null) && (dataCenter.Horizontal != null))
            {
                return DbBrake.GetBrakeListFromDB(dataCenter.DBConnection,
                    dataCenter.Horizontal.HorizontalID);
            }

            return null;
        }

        /// <summary>
        /// 編集中のブレーク点よりも前のブレーク点情報を取得する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="editBrake">編集中のブレーク点情報</param>
        /// <param name="cumulative">ブレーク点累距</param>
        /// <returns>格納情報</returns>
        private static List<DbBrake> GetBrakeListBefore(DataCenter dataCenter,
            DbBrake editBrake, Distance cumulative)
        {
            // Stays null when no brake qualifies, and is passed on to NumberPoint as null.
            List<DbBrake> brakeListBefore = null;
            List<DbBrake> brakeList = GetBrakeList(dataCenter);
            if (brakeList != null)
            {
                foreach (DbBrake brake in brakeList)
                {
                    if (IsAddData(editBrake, cumulative, brake))
                    {
                        if (brakeListBefore == null)
                        {
                            brakeListBefore = new List<DbBrake>();
                        }
                        brakeListBefore.Add(brake);
                    }
                }
            }

            return brakeListBefore;
        }

        /// <summary>
        /// ブレーク点情報リストにブレーク点を設けるかを判定する
        /// </summary>
        /// <param name="editBrake">編集中のブレーク点情報</param>
        /// <param name="cumulative">ブレーク点累距</param>
        /// <param name="itemBrake">判定対象のブレーク点情報</param>
        /// <returns>判定結果 true=設ける、false=設けない</returns>
        private static bool IsAddData(DbBrake editBrake, Distance cumulative,
            DbBrake itemBrake)
        {
            // A brake counts as earlier only if it lies strictly below the new cumulative distance
            // and not at the edited brake's stored position. Example: with brakes at 50 and 120,
            // editing the one at 120 and moving it to 200 keeps 50 and skips 120.
            if ((itemBrake != null) && ((double)itemBrake.CumulativeDist < (double)cumulative))
            {
                if (editBrake == null)
                {
                    return true;
                }
                if (RoundCalc.Compare(editBrake.CumulativeDist, itemBrake.CumulativeDist) != 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ブレーク点を取得する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="editBrake">編集中のブレーク点情報</param>
        /// <param name="cumulative">ブレーク点累距</param>
        /// <param name="pointNameAfter">ブレーク点後測点</param>
        /// <param name="brakeListBefore">ブレーク点累距よりも前にあるブレーク点情報</param>
        /// <returns>格納情報</returns>
        private static DbBrake GetBrake(DataCenter dataCenter,
            DbBrake editBrake, Distance cumulative,
            string pointNameAfter, List<DbBrake> brakeListBefore)
        {
            if ((dataCenter != null) && (dataCenter.PointPrefixInfo != null)
                && (dataCenter.Horizontal != null))
            {
                // An edited brake is changed in place, so its CumulativeDist changes even if
                // validation later fails.
                DbBrake brake = (editBrake == null) ?
                    new DbBrake() : editBrake;
                brake.CumulativeDist = cumulative;

                //ブレーク点の前測
                NumberPoint posBefore = new NumberPoint(dataCenter.Horizontal,
                        brakeListBefore);
                // The before station counts only earlier brakes. If it cannot be computed, the
                // before fields keep their previous values.
                if (posBefore.CalcStationNo(cumulative))
                {
                    brake.BeforStationNO = posBefore.StationNO;
                    brake.BeforAddDist = posBefore.AddDist;
                }

                //ブレーク点の後測
                NumberPoint posAfter = XSectionControl.ToNumberPoint(pointNameAfter,
                    dataCenter.PointPrefixInfo.PrefixNO,
                    dataCenter.Horizontal.IntervalMain,
                    dataCenter.PointDspStyle,
                    dataCenter.Horizontal, brakeListBefore);
                if (posAfter != null)
                {
                    brake.AfterStationNO = posAfter.StationNO;
                    brake.AfterAddDist = posAfter.AddDist;
                    return brake;
                }
            }

            return null;
        }

        /// <summary>
        /// ブレーク点情報をチェックする
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="brake">ブレーク点情報</param>
        /// <param name="cumulative">ブレーク点累距</param>
        /// <param name="pointNameAfter">ブレーク点後測点</param>
        /// <param name="diffCumulative">ブレーク点前後の累距の差</param>
        /// <param name="brakeList">全ブレーク点情報</param>
        /// <param name="brakeListBefore">編集中のブレーク点よりも前のブレーク点情報</param>
        /// <returns>チェック結果</returns>
        private static bool CheckInputDataMain(DataCenter dataCenter,
            DbBrake brake, Distance cumulative,
            string pointNameAfter, Distance diffCumulative,
            List<DbBrake> brakeList, List<DbBrake> brakeListBefore)
        {
            if ((dataCenter != null) && (dataCenter.PointPrefixInfo != null)
                && (dataCenter.Horizontal != null))
            {
                // Checks run in a fixed order and stop at the first failure, each showing one
                // warning.
                if (!cumulative.HasValue)
                {
                    MesBox.ShowWarning(Resources.RoadPlanMessage_InputCumulative);
                    return false;
                }

                // Text equal to the bare prefix means nothing was entered after it.
                if (pointNameAfter == dataCenter.PointPrefixInfo.PrefixNO)
                {
                    MesBox.ShowWarning(Resources.RoadManagerBrakeMessage_InputBrakeAfterPoint);
                    return false;
                }

                //入力した後測点が道路名以外の場合は、測点に変換してみる

                NumberPoint nPoint = XSectionControl.ToNumberPoint(pointNameAfter,
                    dataCenter.PointPrefixInfo.PrefixNO,
                    dataCenter.Horizontal.IntervalMain,
                    dataCenter.PointDspStyle, dataCenter.Horizontal, brakeListBefore);
                if (nPoint == null)
                {
                    MesBox.ShowWarning(Resources.CommonMessage_NoAddDist);
                    return false;
                }

                // A horizontal of zero length has no room for a break point.
                if (dataCenter.Horizontal.Length == 0)
                {
                    MesBox.ShowWarning(Resources.RoadManagerBrakeMessage_CannotCreateBrakePoint);
                    return false;
                }

                // The allowed range runs from the horizontal's start to its end cumulative
                // distance, inclusive after rounding. For example, a start of 100 and a length of
                // 99.48 allow 100 to 199.48.
                Distance min = dataCenter.Horizontal.CumulativeDist;
                Distance max = dataCenter.Horizontal.CumulativeDist + dataCenter.Horizontal.Length;
                string warning = string.Format(Resources.CommonMessage_CumulativeOverRange,
                    AppResources.ToString(min),
                    AppResources.ToString(max));

                if (RoundCalc.Compare(brake.CumulativeDist, min) < 0)
                {
                    MesBox.ShowWarning(warning);
                    return false;
                }

                // The upper bound is checked only when a length is stored.
                if (dataCenter.Horizontal.Length.HasValue &&
                    (RoundCalc.Compare(brake.CumulativeDist, max) > 0))
                {
                    MesBox.ShowWarning(warning);
                    return false;
                }

                if (brakeList != null)
                {
                    foreach (DbBrake item in brakeList)
                    {
                        // Another brake at the same rounded cumulative distance is a duplicate.
                        // The brake being edited matches its own ID and passes.
                        if (RoundCalc.Compare(item.CumulativeDist, brake.CumulativeDist) == 0)
                        {
                            if (item.BrakeID != brake.BrakeID)
                            {
                                MesBox.ShowWarning(Resources.CommonMessage_CumulativeSamePoint);
                                return false;
                            }
                        }
                    }
                }

                // The before and after points must differ in cumulative distance; an unparsable
                // after name arrives here as DataEmpty.
                if (diffCumulative == 0 || diffCumulative == Distance.DataEmpty)
                {
                    MesBox.ShowWarning(Resources.CommonMessage_CheckInputData);
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        /// <returns>登録結果</returns>
        public bool Record()
        {
            // On success, dependent data is rebuilt in order: intermediate points, then the road
            // drawing, then a new development drawing built from scratch.
            if (RecordMain(DataCenter, Brake))
            {
                //中間点再計算
                RoadSelect.AddIntermediatePoint(DataCenter);

                //道路縦横断図表示更新
                DataCenter.RoadCadControl.SetupRoadData(DataCenter);

                //展開図再計算
                DataCenter.DevelopmentCadControl = new DevelopmentCadControl();
                DataCenter.DevelopmentCadControl.SetupData(DataCenter);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="brake">ブレーク点情報</param>
        /// <returns>登録結果</returns>
        private static bool RecordMain(DataCenter dataCenter, DbBrake brake)
        {
            if ((dataCenter != null) && (dataCenter.DBConnection != null)
                && (dataCenter.Horizontal != null))
            {
                // Links the brake to the current horizontal before saving.
                brake.HorizontalID = dataCenter.Horizontal.HorizontalID;
                // A BrakeID of 0 means the brake is not yet stored, so it is inserted; any other
                // ID is updated.
                if (brake.BrakeID == 0)
                {
                    brake.AddToDB(dataCenter.DBConnection);
                }
                else
                {
                    brake.UpdateToDB(dataCenter.DBConnection);
                }

                // Reloads the list so the data center matches the database after the save.
                dataCenter.BrakeList = GetBrakeList(dataCenter);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 初期値の設定
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="editBrake">編集中のブレーク点情報</param>
        /// <param name="cumulative">ブレーク点累距</param>
        /// <param name="pointNameBefore">ブレーク点前測点</param>
        /// <param name="pointNameAfter">ブレーク点後測点</param>
        /// <param name="diffCumulative">ブレーク点前後の累距の差</param>
        public static void InitializeData(DataCenter dataCenter,
            DbBrake editBrake, ref Distance cumulative,
            ref string pointNameBefore, ref string pointNameAfter,
            ref Distance diffCumulative)
        {
            // Outputs are cleared first, so a new brake or a failed calculation leaves them blank.
            cumulative = Distance.DataEmpty;
            pointNameBefore = string.Empty;
            pointNameAfter = string.Empty;
            diffCumulative = Distance.DataEmpty;

            if (editBrake != null)
            {
                cumulative = editBrake.CumulativeDist;

                //全ブレーク点情報リストを取得する
                List<DbBrake> brakeList = GetBrakeList(dataCenter);
                NumberPoint before = null;
                NumberPoint after = null;
                if (CalcBrakeNumberPoint(dataCenter,
                    editBrake, brakeList, ref before, ref after))
                {
                    // Both names use the data center's prefix and display style.
                    pointNameBefore = RoadPointName.ToString(before.StationNO,
                        before.AddDist, before.Pitch,
                        dataCenter.PointPrefixInfo.PrefixNO,
                        dataCenter.PointDspStyle);
                    pointNameAfter = RoadPointName.ToString(after.StationNO,
                        after.AddDist, after.Pitch,
                        dataCenter.PointPrefixInfo.PrefixNO,
                        dataCenter.PointDspStyle);

                    // Each point is converted to a linear distance, station × IntervalMain + add
                    // distance. With IntervalMain 20, before 5 + 10 = 110 and after 3 + 0 = 60, so
                    // the difference is −50.
                    Distance before_dist = (Distance)(double)before.StationNO * dataCenter.Horizontal.IntervalMain
                        + before.AddDist;
                    Distance after_dist = (Distance)(double)after.StationNO * dataCenter.Horizontal.IntervalMain
                        + after.AddDist;

                    diffCumulative = after_dist - before_dist;
                }
            }
        }

        /// <summary>
        /// ブレーク点の測点位置を求める
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="editBrake">編集中のブレーク点情報</param>
        /// <param name="brakeList">全ブレーク点情報</param>
        /// <param name="before">ブレーク点前の格納先</param>
        /// <param name="after">ブレーク点後の格納先</param>
        /// <returns>true</returns>
        private static bool CalcBrakeNumberPoint(DataCenter dataCenter,
            DbBrake editBrake,
            List<DbBrake> brakeList,
            ref NumberPoint before, ref NumberPoint after)
        {
            if ((dataCenter != null) && (dataCenter.Horizontal != null)
                && (brakeList != null))
            {
                //編集中のブレーク点よりも前のブレーク点情報リストを作る
                List<DbBrake> brakeListBefore = new List<DbBrake>();
                foreach (DbBrake brake in brakeList)
                {
                    // Strictly less excludes the edited brake itself. The before point is measured
                    // without it, while the after point uses every brake including it.
                    if ((double)brake.CumulativeDist < (double)editBrake.CumulativeDist)
                    {
                        brakeListBefore.Add(brake);
                    }
                }

                before = new NumberPoint(dataCenter.Horizontal, brakeListBefore);
                // The method returns true whenever the prerequisites exist, whatever CalcStationNo
                // reports.
                before.CalcStationNo(editBrake.CumulativeDist);
                after = new NumberPoint(dataCenter.Horizontal, brakeList);
                after.CalcStationNo(editBrake.CumulativeDist);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 前測点を取得する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="editBrake">編集中のブレーク点情報</param>
        /// <param name="cumulative">ブレーク点累距</param>
        /// <returns>前測点</returns>
        public static string GetPointNameBefore(DataCenter dataCenter,
            DbBrake editBrake, Distance cumulative)
        {
            // Uses the same earlier-brake selection as CheckInputData, so the name matches what
            // validation computes.
            List<DbBrake> brakeListBefore = GetBrakeListBefore(dataCenter, editBrake, cumulative);
            NumberPoint before = new NumberPoint(dataCenter.Horizontal, brakeListBefore);

            if (before.CalcStationNo(cumulative))
            {
                return RoadPointName.ToString(before.StationNO,
                    before.AddDist, before.Pitch,
                    dataCenter.PointPrefixInfo.PrefixNO,
                    dataCenter.PointDspStyle);
            }

            // Returns an empty string when no station can be computed for the distance.
            return string.Empty;
        }

        /// <summary>
        /// ブレーク点前後の累距の差を取得する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="pointNameBefore">ブレーク点前測点</param>
        /// <param name="pointNameAfter">ブレーク点後測点</param>
        /// <returns>ブレーク点前後の累距の差</returns>
        public static Distance GetDiffCumulative(DataCenter dataCenter,
            string pointNameBefore, string pointNameAfter)
        {
            // An empty after name, or one that cannot be converted using all brakes, yields
            // DataEmpty.
            if (!string.IsNullOrEmpty(pointNameAfter))
            {
                List<DbBrake> brakeList = GetBrakeList(dataCenter);
                if (XSectionControl.ToNumberPoint(pointNameAfter,
                    dataCenter.PointPrefixInfo.PrefixNO,
                    dataCenter.Horizontal.IntervalMain,
                    dataCenter.PointDspStyle, dataCenter.Horizontal,
                    brakeList) != null)
                {
                    // RoadPointName.ToString(string) sets CumulativeDist from each name, and the
                    // result is after minus before.
                    RoadPointName roadBrakeAfter = new RoadPointName(dataCenter);
                    roadBrakeAfter.ToString(pointNameAfter);

                    RoadPointName roadBrake = new RoadPointName(dataCenter);
                    roadBrake.ToString(pointNameBefore);

                    return roadBrakeAfter.CumulativeDist - roadBrake.CumulativeDist;
                }
                else
                {
                    return Distance.DataEmpty;
                }
            }
            return Distance.DataEmpty;
        }
        #endregion

        /// <summary>
        /// ブレーク点情報を削除する
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        /// <param name="brake">DbBrake</param>
        /// <returns>削除結果</returns>
        public static async Task<bool> DeleteData(DataCenter dataCenter, DbBrake brake)
        {
            // Nothing happens without both a data center and a brake. Declining the question also
            // returns false.
            if ((dataCenter != null) && (brake != null))
            {
                string distInfo = string.Format("{0}:{1}",
                    Resources.CommonRoad_Cumulative,
                    AppResources.ToString(brake.CumulativeDist));
                string message = string.Format(Resources.CommonMessage_DeleteData, distInfo);
                if(await MesBox.ShowQuestionAsync(message))
                {
                    // After deleting, the list is reloaded from the database and the same rebuilds
                    // as in Record run.
                    brake.DeleteFromDB(dataCenter.DBConnection);
                    dataCenter.BrakeList = DbBrake.GetBrakeListFromDB(dataCenter.DBConnection,
                        dataCenter.Horizontal.HorizontalID);

                    //中間点再計算
                    RoadSelect.AddIntermediatePoint(dataCenter);

                    //道路縦横断図表示更新
                    dataCenter.RoadCadControl.SetupRoadData(dataCenter);

                    //展開図再計算
                    dataCenter.DevelopmentCadControl = new DevelopmentCadControl();
                    dataCenter.DevelopmentCadControl.SetupData(dataCenter);

                    return true;
                }
            }

            return false;
        }
    }

}
