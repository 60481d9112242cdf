/*
 * Wraps one DbIntermediatePnt record and exposes its fields. GetIntermediatePntList builds the
 * user-facing list from a DataCenter in three steps. First, CreateElemMidList converts each
 * element point into an intermediate point, taking its cumulative distance and tangent from the
 * geometry element that starts or ends there, or by searching along the whole alignment. Second,
 * stored mid points are added at distances not already covered. Third, everything is sorted by
 * cumulative distance. CreateElemMidList also changes the DataCenter's shared lists: it sorts
 * ListEM in place and can give an element point a computed elevation.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using System.Collections.Generic;
    using ObveDex.Mobile.DBManager;          // DBManagerクラスのusing宣言
    using ObveDex.Mobile.Calculation;        // Calculationクラスのusing宣言
    using ObveDex.Mobile.Common;           // Common クラスの using 宣言
    using ObveDex.Mobile.App.Properties;   // リソースクラスのusing宣言
    /// <summary>
    /// 任意点の座標値を保持する。
    /// 　スタック距離・接線方向は任意点をセットすることで自動格納される。
    /// </summary>
    public class IntermediatePnt
    {
        /// <summary>
        /// DBに格納されている任意点情報への参照。
        /// </summary>
        private DbIntermediatePnt DbIntermediatePntField;

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        public IntermediatePnt()
        {
            // An empty record is created so that the setters have something to write into before
            // any database data exists.
            DbIntermediatePntField = new DbIntermediatePnt();
        }

        /// <summary>
        /// 任意点リストからDBに登録されたデータを作成するときに使われる。
        /// </summary>
        /// <param name="DbIntermediatePnt">DBに格納されているデータへの参照</param>
        internal IntermediatePnt(DbIntermediatePnt DbIntermediatePnt)
        {
            // Used when building lists from records already in the database; the record is wrapped
            // as passed.
            DbIntermediatePntField = DbIntermediatePnt;
        }
        /// <summary>
        /// 任意点情報IDを取得する。
        /// </summary>
        internal int IntermediatePntID
        {
            get { return DbIntermediatePntField.IntermediatePntID; }
        }

        /// <summary>
        /// 路線IDを取得する。
        /// </summary>
        internal int HorizontalID
        {
            get { return DbIntermediatePntField.HorizontalID; }
        }

        /// <summary>
        /// ポイント名称を設定・取得する。
        /// </summary>
        public string PoinName
        {
            // Read-only despite its summary; for element-derived points the name comes from the
            // PointCtrl copied in CreateElemMidList.
            get { return DbIntermediatePntField.PointCtrl.PointName; }
        }

        /// <summary>
        /// スタック距離を設定・取得する。
        /// </summary>
        public Distance CumulativeDist
        {
            get { return DbIntermediatePntField.CumulativeDist; }
            set { DbIntermediatePntField.CumulativeDist = value; }
        }

        /// <summary>
        /// 接線方向を設定・取得する。
        /// </summary>
        public Angle TangentAngle
        {
            get { return DbIntermediatePntField.TangentAngle; }
            set { DbIntermediatePntField.TangentAngle = value; }
        }

        /// <summary>
        /// 座標値を設定・取得する。
        /// </summary>
        public Coordinate CoordValue
        {
            get { return DbIntermediatePntField.CoordValue; }
        }

        /// <summary>
        /// 任意点の属性を設定・取得する。
        /// </summary>
        /// <value>
        /// 属性。各ビット毎に意味がある。<br/>
        /// bit0 :コリドーでの真観測・距離観測[0]/偏距観測[1]<br/>
        /// bit1～3 :間隔観測に対しての実行回数<br/>
        /// bit4～6 :計画距離入力<br/>
        /// bit7～9 :計算距離<br/>
        /// bit10～12:再計算距離<br/>
        /// bit13 :路線外で入力された座標値[1]。<br/>
        /// bit0～2・bit4～12・bit15は未定義。<br/>
        /// </value>
        /// <remarks>
        /// bit0
        ///     コリドーでの真観測・距離観測[0]/偏距観測[1]<br/>
        /// bit1～3
        ///     間隔観測に対しての実行回数<br/>
        /// bit4～6
        ///     計画距離入力<br/>
        /// bit7～9
        ///     計算距離入力<br/>
        /// bit10～12
        ///     再計算距離入力<br/>
        /// bit13
        ///     路線外で入力された座標値[1]。<br/>
        /// bit0～2・bit4～12・bit15は未定義。
        /// </remarks>
        public int Attributes
        {
            // The bit field is passed through unchanged; no bit is masked or checked here.
            get { return DbIntermediatePntField.Attributes; }
            set { DbIntermediatePntField.Attributes = value; }
        }

        /// <summary>
        /// 任意点情報(DB)から必要なデータを抽出して、ユーザが使用するためのリストを作り出す。
        /// </summary>
        /// <param name="instance">管理モジュールへの参照</param>
        /// <returns>DbIntermediatePntを変換した任意点情報リスト</returns>
        public static List<IntermediatePnt> GetIntermediatePntList(DataCenter instance)
        {
            List<IntermediatePnt> _IntermediatePntList = new List<IntermediatePnt>();
            foreach (DbIntermediatePnt pnt in CreateElemMidList(instance))
            {
                IntermediatePnt intermediatePnt = new IntermediatePnt(pnt);
                _IntermediatePntList.Add(intermediatePnt);
            }

            // 一度セットされているMidデータをリストに格納
            foreach (DbIntermediatePnt pnt in instance.CoordinateControlList.ListMid)
            {
                // A stored mid point is added only if no point already in the list has an equal
                // cumulative distance under RoundCalc.Compare. Element-derived points therefore
                // win at the same station: with an element point at 120.000 and a stored mid point
                // at 120.000, only the element point is kept. A later stored point equal to an
                // earlier stored point is also skipped.
                if (_IntermediatePntList.Find(delegate(IntermediatePnt elem) { return RoundCalc.Compare(elem.CumulativeDist, pnt.CumulativeDist) == 0; }) == null)
                {
                    IntermediatePnt intermediatePnt = new IntermediatePnt(pnt);
                    _IntermediatePntList.Add(intermediatePnt);
                }
            }

            // Sorting happens after both sources are merged, so the result is in ascending
            // distance no matter which source a point came from.
            _IntermediatePntList.Sort(CompareByCumulativeDist);

            return _IntermediatePntList;
        }

        /// <summary>
        /// 要素点リストをもとに任意点リストを作成
        /// </summary>
        /// <param name="instance">管理モジュールへの参照</param>
        /// <returns>DbIntermediatePntを変換した任意点情報リスト</returns>
        public static List<DbIntermediatePnt> CreateElemMidList(DataCenter instance)
        {
            // The result is null when instance is null, and an empty list when ListEM has no
            // points.
            List<DbIntermediatePnt> _IntermediatePntList = null;
            if (instance != null)
            {
                _IntermediatePntList = new List<DbIntermediatePnt>();

                // 一度セットされている要素点をリストに格納
                instance.CoordinateControlList.ListEM.Sort(DbElementPnt.CompareByCumulativeDist);
                foreach (DbElementPnt ept in instance.CoordinateControlList.ListEM)
                {
                    DbIntermediatePnt pnt = new DbIntermediatePnt();

                    Angle tangent = Angle.DataEmpty;
                    // A geometry element that starts at this point is tried first; its start
                    // distance and tangent are used directly. Failing that, an element ending here
                    // is tried, and failing that, the whole alignment is searched.
                    DbGmElement gme = instance.CoordinateControlList.ListGM.Find(delegate(DbGmElement gm) { return gm.StartPntID == ept.CoordID; });
                    if (gme == null)
                    {
                        gme = instance.CoordinateControlList.ListGM.Find(delegate(DbGmElement gm) { return gm.EndPntID == ept.CoordID; });
                        if (gme != null)
                        {
                            // For a point that ends an element, its coordinate is searched only
                            // within that element's span, from its start distance to start plus
                            // length.
                            RoadPositionInfo ri = RoadCalculator.SearchPoint(ept.CoordValue, gme.CumulativeDist, gme.CumulativeDist + gme.Length, instance.CoordinateControlList.ListEM, instance.CoordinateControlList.ListGM, instance.AlignmentValid);
                            if (ri != null)
                            {
                                tangent = ri.TangentLineAngle;
                                pnt.CumulativeDist = ri.CumulativeDist;
                            }
                            else
                            {
                                // If the search fails, the element's own tangent is used together
                                // with its end distance. For example, start 100 and length 50 give
                                // 150; a NaN length falls back to the start distance of 100.
                                tangent = gme.TangentAngle;
                                if (!double.IsNaN(gme.Length))
                                {
                                    pnt.CumulativeDist = gme.CumulativeDist + gme.Length;
                                }
                                else
                                {
                                    pnt.CumulativeDist = gme.CumulativeDist;
                                }
                            }
                        }
                        else
                        {
                            // For a point attached to no element, the whole alignment is searched,
                            // widened by 1.0 on each side so that points just past either end
                            // still resolve. For example, an alignment from 0 to 500 is searched
                            // from -1 to 501.
                            RoadPositionInfo ri = RoadCalculator.SearchPoint(ept.CoordValue, instance.Horizontal.CumulativeDist - 1.0, instance.Horizontal.CumulativeDist + instance.Horizontal.Length + 1.0, instance.CoordinateControlList.ListEM, instance.CoordinateControlList.ListGM, instance.AlignmentValid);
                            if (ri != null)
                            {
                                pnt.CumulativeDist = ri.CumulativeDist;
                                tangent = ri.TangentLineAngle;
                            }
                            else if (instance.CoordinateControlList.ListEM.Count > 0 && ept.CoordID == instance.CoordinateControlList.ListEM[0].ElementPntID)
                            {
                                // This fallback sets only the distance, to the alignment start;
                                // the tangent stays Angle.DataEmpty.
                                pnt.CumulativeDist = instance.Horizontal.CumulativeDist;
                            }
                            else
                            {
                                // As a last resort, the element point's own stored distance is
                                // used.
                                pnt.CumulativeDist = ept._CumulativeDist;
                            }

                            //Z値未入力時、縦断勾配から算出した標高値を設定
                            if (!ept.CoordValue.Z.HasValue && instance.PVIPntList != null && instance.PVIPntList.Count > 0)
                            {
                                ept.CoordValue = new Coordinate((double)ept.CoordValue.N, (double)ept.CoordValue.E,
                                                                (double)RoadCalculator.CalcElevation(pnt.CumulativeDist, instance.PVIPntList, false));
                            }
                        }
                    }
                    else
                    {
                        tangent = gme.TangentAngle;
                        pnt.CumulativeDist = gme.CumulativeDist;
                    }

                    pnt.CoordValue = ept.CoordValue;
                    pnt.PointType = 4;
                    pnt.PointCtrl = ept.PointCtrl;
                    pnt.HorizontalID = ept.HorizontalID;
                    pnt.DataSource = ept.DataSource;
                    pnt.Note = ept.Note;

                    // NaN or infinite tangents are normalised to DataEmpty, so later checks need
                    // only HasValue.
                    if (double.IsNaN(tangent) || double.IsInfinity(tangent))
                    {
                        pnt.TangentAngle = Angle.DataEmpty;
                    }
                    else
                    {
                        pnt.TangentAngle = tangent;
                    }

                    // A point is added only when its distance is finite and its tangent has a
                    // value; any other point is left out of the result.
                    if (double.IsNaN(pnt.CumulativeDist) || double.IsInfinity(pnt.CumulativeDist))
                    {
                        pnt.CumulativeDist = Distance.DataEmpty;
                    }
                    else if (pnt.TangentAngle.HasValue)
                    {
                        _IntermediatePntList.Add(pnt);
                    }
                }
            }
            return _IntermediatePntList;
        }

        /// <summary>
        /// 任意点の計画側距離が小さい順に並び替える。
        /// </summary>
        /// <param name="lhs">任意点情報(左辺)へのアクセサ</param>
        /// <param name="rhs">任意点情報(右辺)へのアクセサ</param>
        /// <returns>任意点の計画側距離の大小関係</returns>
        public static int CompareByCumulativeDist(IntermediatePnt lhs, IntermediatePnt rhs)
        {
            // Delegates to the wrapped records' comparison, so IntermediatePnt lists sort exactly
            // as DbIntermediatePnt lists do.
            return DbIntermediatePnt.CompareByCumulativeDist(lhs.DbIntermediatePntField, rhs.DbIntermediatePntField);
        }
    }
}
