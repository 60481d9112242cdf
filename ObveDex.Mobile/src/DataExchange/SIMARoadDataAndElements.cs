/*
 * Holds the in-memory model of SIMA road geometry that the import and export states read and fill.
 * A SIMARoadData is one road: group and element numbers, a line type, the F03 start distance and
 * pitches, and an ordered list of sections. Each SIMAElementSection is a straight line, arc or
 * clothoid with its geometry values and an ordered list of SIMAElementPoint. Each point carries a
 * number, a name, a cumulative distance, an offset and an optional center point. SIMAElementPaling
 * gathers points taken from several roads, each tagged with its road number, and offers lookups by
 * road number, ordering by offset and masking of road-number lists. Points are shared by reference
 * throughout, and unset distances hold Distance.DataEmpty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.DataExchange
{
    /// <summary>
    /// SIMA形式道路平面形状
    /// </summary>
    public class SIMARoadData
    {

        /// <summary>
        /// Kind of road line held by a SIMARoadData; the export tool writes these as F00 type codes
        /// 1 to 5 in the order declared here and uses the kind to choose between B03, B04 and F03
        /// records.
        /// </summary>
        public enum RoadType
        {
            /// <summary>
            /// IP座標
            /// </summary>
            IP_LINE,
            /// <summary>
            ///  主線
            /// </summary>
            MAIN_LINE,
            /// <summary>
            ///  中心線
            /// </summary>
            CENTER_LINE,
            /// <summary>
            ///  幅杭線（左）
            /// </summary>
            WIDTH_PALING_LINE_LEFT,
            /// <summary>
            ///  幅杭線（右）
            /// </summary>
            WIDTH_PALING_LINE_RIGHT
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SIMARoadData(int groupNo, int roadNo, String roadName, RoadType roadType)
        {
            // The section list starts empty and the three F03 distances hold Distance.DataEmpty
            // until set; the F03 writer outputs whatever they hold at export time.
            SectionList = new List<SIMAElementSection>();
            GroupNo = groupNo;
            Name = roadName;
            No = roadNo;
            Type = roadType;
            StartAddDist = Distance.DataEmpty;
            StationPitch = Distance.DataEmpty;
            MiddlePitch = Distance.DataEmpty;
        }

        /// <summary>
        /// 道路要素連結データ(F00)のグループ番号
        /// </summary>
        public int GroupNo { get; set; }

        /// <summary>
        /// 道路要素(B01)の道路名
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// 道路要素(F00)の道路要素番号
        /// </summary>
        public int No { get; set; }

        /// <summary>
        /// 道路種別
        /// </summary>
        public RoadType Type { get; set; }

        /// <summary>
        /// F03(移行設定データ)に設定する追記距離
        /// </summary>
        public Distance StartAddDist { get; set; }

        /// <summary>
        /// F03(移行設定データ)に設定する測点ピッチ
        /// </summary>
        public Distance StationPitch { get; set; }

        /// <summary>
        /// F03(移行設定データ)に設定する中杭ピッチ
        /// </summary>
        public Distance MiddlePitch { get; set; }

        /// <summary>
        /// 道路区間コンテナ
        /// </summary>
        public List<SIMAElementSection> SectionList { get; set; }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="section"></param>追加する要素
        public void AddToSectionList(SIMAElementSection section)
        {
            if (section != null)
            {
                // SectionList has a public setter and may have been set to null, so the list is
                // recreated here rather than letting Add throw; a null section is ignored without
                // error.
                if (SectionList == null)
                {
                    SectionList = new List<SIMAElementSection>();
                }
                SectionList.Add(section);
            }
        }

        /// <summary>
        /// 指定要素のの度数を取得
        /// </summary>
        /// <param name="searchPoint"></param>
        /// <returns></returns>指定要素
        public Distance GetCumulativeDist(SIMAElementPoint searchPoint)
        {
            // Points are matched by PointName, not by reference, walking sections and their points
            // in list order. The first same-named point whose AddDist is set wins, so a copy with
            // an empty AddDist is passed over, and Distance.DataEmpty comes back when nothing
            // qualifies.
            if (SectionList != null && searchPoint != null)
            {
                foreach (SIMAElementSection section in SectionList)
                {
                    foreach (SIMAElementPoint point in section.ElementPntList)
                    {
                        if (point.PointName == searchPoint.PointName && point.AddDist != Distance.DataEmpty)
                        {
                            return point.AddDist;
                        }
                    }
                }
            }

            return Distance.DataEmpty;
        }

        /// <summary>
        ///  グループ順ソート用のComparison
        /// </summary>
        /// <param name="lhs"></param>左辺値
        /// <param name="rhs"></param>右辺値
        /// <returns></returns>より小さいなら-1、より大きいなら1、同値なら0を返す。
        public static int CompareByGroupNo(SIMARoadData lhs, SIMARoadData rhs)
        {
            // Orders roads by GroupNo, then by No, with null placed before any road; for example
            // (group 1, no 2) sorts before (2, 0), which sorts before (2, 1).
            if (lhs == null)
            {
                if (rhs != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            else if (rhs == null)
            {
                return 1;
            }
            else
            {
                if (lhs.GroupNo < rhs.GroupNo) 
                {
                    return -1;
                }
                else if (lhs.GroupNo > rhs.GroupNo)
                {
                    return 1;
                }
                else
                {
                    if (lhs.No < rhs.No)
                    {
                        return -1;
                    }
                    else if (lhs.No > rhs.No)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// SIMA形式道路区間
    /// </summary>
    public class SIMAElementSection
    {
        /// <summary>
        /// 道路区間データ種別
        /// </summary>
        public enum SectionType
        {
            /// <summary>
            /// 直線
            /// </summary>
            Line,
            /// <summary>
            /// 円弧
            /// </summary>
            radius,
            /// <summary>
            /// クロソイド
            /// </summary>
            clothoid
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type"></param>道路区間データ種別
        public SIMAElementSection(SectionType type)
        {
            // Distances start as Distance.DataEmpty and the double fields as 0.0. IPType starts as
            // the enum value cast from -1 rather than a named member, and RefIP stays null until a
            // curve section is given its IP.
            Type = type;
            ElementPntList = new List<SIMAElementPoint>();
            RefIP = null;
            Radius = Distance.DataEmpty;
            IPType = (IPType)(-1);
            ParamA = 0.0;
            StartRadius = Distance.DataEmpty;
            EndRadius = Distance.DataEmpty;
            Distance = Distance.DataEmpty;
            TangentLineAngle = 0.0;
        }

        /// <summary>
        /// 道路区間データ種別
        /// </summary>
        public SectionType Type { get; set; }

        /// <summary>
        /// 半径
        /// 一般座標系では時計回りが正、逆方向が負となる。
        /// </summary>
        public Distance Radius { get; set; }

        /// <summary>
        /// 曲線区間のIP座標データから検索したIPの種類
        /// </summary>
        public IPType IPType { get; set; }

        /// <summary>
        /// クロソイドパラメータ
        /// 正の時は道路進行方向に円弧中心から時計回り、
        /// 負の時は逆ポケット方向に円弧中心から反時計回り
        /// </summary>
        public double ParamA { get; set; }

        /// <summary>
        /// 始点側の半径
        /// 終点側の半径 と同値である場合は半径要素(radius)になる
        /// 一般座標系では時計回りが正、逆方向が負となる。
        /// </summary>
        public Distance StartRadius { get; set; }

        /// <summary>
        /// 終点側の半径
        /// 始点側の半径 と同値である場合は半径要素(radius)になる
        /// 一般座標系では時計回りが正、逆方向が負となる。
        /// </summary>
        public Distance EndRadius { get; set; }

        /// <summary>
        /// 道路要素座標配列
        /// </summary>
        public List<SIMAElementPoint> ElementPntList { get; set; }

        /// <summary>
        /// 曲線区間の場合に使用するIP情報
        /// </summary>
        public SIMAElementPoint RefIP { get; set; }

        /// <summary>
        /// 2点間の距離
        /// </summary>
        public Distance Distance { get; set; }

        /// <summary>
        /// 直線区間の接線角度
        /// </summary>
        public double TangentLineAngle { get; set; }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="context"></param>道路区間全体の情報保持
        /// <param name="elementPoint"></param>挿入する要素座標
        /// <returns></returns>挿入が成功すればTrue、経路生成エラーであればFalseを返す。
        public Boolean AddToElementPoint(SIMARoadContext context, SIMAElementPoint elementPoint)
        {
            // The name is resolved first and the point is added whatever SetPointName returns, so
            // a point whose number is not found in the context keeps its earlier name; false comes
            // back only for a null context or point.
            if(context != null && elementPoint != null)
            {
                SetPointName(context, ref elementPoint);
                return AddToElementPoint(elementPoint);
            }
            return false;
        }

        /// <summary>
        /// Staticメソッド
        /// 追加する要素座標データからポイント名を検索して、参照渡しで適応させる
        /// </summary>
        /// <param name="context"></param>道路区間全体の情報保持
        /// <param name="elementPoint"></param>挿入する要素座標
        /// <returns></returns>ポイント名が見つかればTrue、それ以外はFalseを返す。
        public static Boolean SetPointName(SIMARoadContext context, ref SIMAElementPoint elementPoint)
        {
            // Looks up the first entry in context.CoordPointNoList whose PointNo equals the
            // point's number and copies that coordinate's point name into the point object,
            // passing through the PointName setter's trimming. With no match or no list, the point
            // is left unchanged and false is returned.
            if (context != null && elementPoint != null)
            {
                List<SIMARoadContext.CoordPointNo> coordPointNoList = context.CoordPointNoList;
                if(coordPointNoList != null)
                {
                    int searchPointNo = elementPoint.PointNo;
                    SIMARoadContext.CoordPointNo target = coordPointNoList.Find(
                        delegate(SIMARoadContext.CoordPointNo input) { return (input.PointNo == searchPointNo); });
                    
                    if(target != null)
                    {
                        elementPoint.PointName = target.DbCoordinate.PointCtrl.PointName;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="elementPoint"></param>挿入する要素座標
        /// <returns></returns>挿入が成功すればTrue、経路生成エラーであればFalseを返す。
        public Boolean AddToElementPoint(SIMAElementPoint elementPoint)
        {
            // Appends at the end without a duplicate check, so list order is insertion order until
            // SortByCumulativeDist is called.
            if (elementPoint != null)
            {
                if (ElementPntList == null)
                {
                    ElementPntList = new List<SIMAElementPoint>();
                }
                ElementPntList.Add(elementPoint);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 始点要素データを取得
        /// </summary>
        /// <returns></returns>要素座標の全要素がNULLなら空白、それ以外は始点要素のデータを返す。
        public SIMAElementPoint GetTopElementPoint()
        {
            return ElementPntList.Find(0);
        }

        /// <summary>
        /// 終点要素データを取得
        /// </summary>
        /// <returns></returns>要素座標の全要素がNULLなら空白、それ以外は終点要素のデータを返す。
        public SIMAElementPoint GetTailElementPoint()
        {
            if (ElementPntList != null)
            {
                // The last point sits at Count - 1; a null list gives null without any lookup.
                return ElementPntList.Find(ElementPntList.Count - 1);
            }
            return null;
        }

        /// <summary>
        /// 要素座標データを取得
        /// </summary>
        /// <param name="index"></param>要素座標コンテナの添え字
        /// <returns></returns>要素座標コンテナが初期化されていない、添え字外なら空白、それ以外は始点要素のデータを返す。
        public SIMAElementPoint GetElementPoint(int index)
        {
            return ElementPntList.Find(index);
        }

        /// <summary>
        /// 要素座標データを削除
        /// </summary>
        /// <param name="index"></param>要素座標コンテナの添え字
        /// <returns></returns>要素座標コンテナが初期化されていない、添え字外ならFalse、それ以外はTrueを返す。
        public Boolean RemoveElementPoint(int index)
        {
            if (ElementPntList != null)
            {
                // Only indexes 0 to Count - 1 are removed; for a three-point list, index 3 or -1
                // returns false and leaves the list intact. After a removal, later points shift
                // down by one.
                if (0 <= index && index < ElementPntList.Count)
                {
                    ElementPntList.RemoveAt(index);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// PointNameを検索して要素座標要素取得
        /// </summary>
        /// <param name="pointName"></param>座標ポイント名
        /// <returns></returns>要素座標コンテナが初期化できない、座標ポイント名に該当する要素座標無しならnull、それ以外は検索値の要素座標を返す。
        public SIMAElementPoint SearchPoint(String pointName)
        {
            if (ElementPntList != null)
            {
                // Returns the first point whose name equals pointName by ordinal comparison;
                // points built without a name keep a null name, so a null pointName matches them.
                return ElementPntList.Find(
                    delegate(SIMAElementPoint input) { return (input.PointName == pointName); });
            }
            return null;
        }

        /// <summary>
        /// PointNoを検索して要素座標要素取得
        /// </summary>
        /// <param name="pointNo"></param>座標ポイントNo
        /// <returns></returns>要素座標コンテナが初期化できない、座標ポイント番号に該当する要素座標無しならnull、それ以外は検索値の要素座標を返す。
        public SIMAElementPoint SearchPoint(int pointNo)
        {
            if (ElementPntList != null)
            {
                // Points made with the default constructor carry PointNo -1, so searching for -1
                // finds the first of them.
                return ElementPntList.Find(
                    delegate(SIMAElementPoint input) { return (input.PointNo == pointNo); });
            }
            return null;
        }

        /// <summary>
        /// 要素座標データのCumulativeDistをキーとして昇順ソート
        /// </summary>
        /// <returns></returns>要素座標が初期化されているならTrue、それ以外はFalseを返す。
        public Boolean SortByCumulativeDist()
        {
            // List.Sort is not stable, so points with equal AddDist may swap places.
            if (ElementPntList != null)
            {
                ElementPntList.Sort(ComparsionByCumulativeDist);
                return true;
            }
            return false;
        }

        /// <summary>
        ///  SortByCumulativeDistメソッドの実装用
        /// </summary>
        /// <param name="lhs"></param>左辺値
        /// <param name="rhs"></param>右辺値
        /// <returns></returns>より小さいなら-1、より大きいなら1、同値なら0を返す。
        private static int ComparsionByCumulativeDist(SIMAElementPoint lhs, SIMAElementPoint rhs)
        {
            // The sign of the AddDist difference decides the order, giving ascending cumulative
            // distance; for example 120.0 against 100.0 gives a difference of 20 and returns 1,
            // placing the 120.0 point later.
            double dif = lhs.AddDist - rhs.AddDist;

            if (dif < 0)
            {
                return -1;
            }
            else if (dif > 0)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// SIMA形式法線形状
    /// </summary>
    class SIMAElementPaling
    {
        /// <summary>
        /// 余盛配列
        /// </summary>
        private class PalingComposedPoint
        {
            /// <summary>
            /// コンストラク
            /// </summary>
            /// <param name="point"></param>要素座標
            /// <param name="roadNo"></param>道路区間番号
            public PalingComposedPoint(SIMAElementPoint point, int roadNo)
            {
                // Pairs a point reference with the number of the road it was taken from; the point
                // object itself is shared, not copied.
                Point = point;
                RoadNo = roadNo;
            }

            public SIMAElementPoint Point { get; set; }

            public int RoadNo { get; set; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SIMAElementPaling()
        {
            // Starts with no center point, an empty cumulative distance and an empty list, so the
            // lookup methods work before any point is added.
            CumulativeDist = Distance.DataEmpty;
            CenterPoint = null;
            PalingComposedPntList = new List<PalingComposedPoint>();
        }

        /// <summary>
        /// 中心杭
        /// </summary>
        public SIMAElementPoint CenterPoint { get; set; }

        /// <summary>
        /// 累加距離
        /// </summary>
        public Distance CumulativeDist { get; set; }

        /// <summary>
        /// 法線形状配列
        /// </summary>
        private List<PalingComposedPoint> PalingComposedPntList { get; set; }

        /// <summary>
        /// 道路区間コンテナに要素座標を追加
        /// </summary>
        /// <param name="point"></param>要素座標
        /// <param name="roadNo"></param>道路区間番号
        /// <returns></returns>要素座標がNullでなければTrue、それ以外はfalseを返す。
        public Boolean AddComposedPoint(SIMAElementPoint point, int roadNo)
        {
            // No duplicate check is made, so the same road number can be added more than once;
            // lookups by road number then see only the first such entry.
            if (point != null)
            {
                PalingComposedPoint target = new PalingComposedPoint(point, roadNo);
                PalingComposedPntList.Add(target);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 道路区間番号リストを取得
        /// </summary>
        /// <returns></returns>うまく配列作れてたらリスト、それ以外はnullを返す。
        public List<int> GetRoadNoList()
        {
            if (PalingComposedPntList != null)
            {
                // Builds a new list on each call, in insertion order with duplicates kept, so
                // callers may change it without affecting the paling.
                List<int> roadNoList = new List<int>();
                foreach(PalingComposedPoint target in PalingComposedPntList)
                {
                    roadNoList.Add(target.RoadNo);
                }
                return roadNoList;
            }

            return null;
        }

        /// <summary>
        /// 道路区間のオフセット量を取得
        /// </summary>
        /// <param name="roadNo"></param>道路区間番号
        /// <returns></returns>道路区間番号リストに指定番号が無ければ、DataExchescptionのERR_FORMATをスローする。
        public Distance GetOffset(int roadNo)
        {
            if(PalingComposedPntList != null)
            {
                // Only the first entry for roadNo is used. A road with no entry is treated as a
                // format error and thrown as DataExchangeException ERR_FORMAT rather than returned
                // as an empty distance.
                PalingComposedPoint result = PalingComposedPntList.Find(
                    delegate(PalingComposedPoint input) { return (input.RoadNo == roadNo); });

                if (result != null)
                {
                    return result.Point.Offset;
                }
            }

            throw new DataExchangeException(DataExchangeException.DeExceptionID.ERR_FORMAT);
        }

        /// <summary>
        /// 台形連結データパターンの道路区間番号列を検査
        /// </summary>
        /// <param name="roadNoList"></param>道路区間番号リスト
        /// <returns></returns>現在の道路区間配列と一致してればTrue、それ以外はFalseを返す。
        public Boolean CheckRoadNoPattern(List<int> roadNoList)
        {
            // Lengths must be equal and every given number must occur somewhere, with order
            // ignored. Repeats are not balanced against each other, so {1, 1, 2} against entries
            // {1, 2, 2} also passes.
            if(roadNoList != null && PalingComposedPntList != null)
            {
                if(roadNoList.Count != PalingComposedPntList.Count)
                {
                    return false;
                }

                foreach(int roadNo in roadNoList)
                {
                    Boolean isExist = false;
                    foreach(PalingComposedPoint palingComposedPoint in PalingComposedPntList)
                    {
                        if(palingComposedPoint.RoadNo == roadNo)
                        {
                            isExist = true;
                        }
                    }

                    if(!isExist)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 配列順で座標要素を取得
        /// </summary>
        /// <param name="index"></param>要素座標の添え字
        /// <returns></returns>添え字に該当する要素座標、添え字が見つからないまたは、余盛コンテナを保持していない時はNullを返す。
        public SIMAElementPoint GetElementPoint(int index)
        {
            // The index follows insertion order, or offset order after SortByOffset.
            PalingComposedPoint target = PalingComposedPntList.Find(index);
            if(target != null)
            {
                return target.Point;
            }
            return null;
        }

        /// <summary>
        /// 要素座標の配列を取得
        /// </summary>
        /// <returns></returns>余盛配列がnullならnull、それ以外は余盛構成要素からポインタだけコンテナを作って返す。
        public List<SIMAElementPoint> GetElementPointList()
        {
            if(PalingComposedPntList != null)
            {
                // The returned list is new but holds the same point objects, so changing a point
                // through it changes the paling's point.
                List<SIMAElementPoint> pointList = new List<SIMAElementPoint>();
                foreach(PalingComposedPoint target in PalingComposedPntList)
                {
                    pointList.Add(target.Point);
                }
                return pointList;
            }

            return null;
        }

        /// <summary>
        /// 指定パターンの要素座標の配列を取得
        /// </summary>
        /// <param name="patternList"></param>
        /// <returns></returns>余盛配列、マスクパターンがnullならnull、それ以外は指定番号に合致する余盛構成要素からポインタだけコンテナを作って返す。
        public List<SIMAElementPoint> GetElementPointList(List<int> patternList)
        {
            if(patternList != null && PalingComposedPntList != null)
            {
                // Output keeps the paling's order, not the pattern's. Numbers absent from the
                // paling are ignored, and an empty pattern gives an empty list rather than null.
                List<SIMAElementPoint> pointList = new List<SIMAElementPoint>();
                foreach (PalingComposedPoint target in PalingComposedPntList)
                {
                    Boolean exist = false;
                    foreach (int pattern in patternList)
                    {
                        if (target.RoadNo == pattern)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (exist)
                    {
                        pointList.Add(target.Point);
                    }
                }
                return pointList;
            }

            return null;
        }

        /// <summary>
        /// 法線構成要素のカウント数
        /// </summary>
        /// <returns></returns>法線配列が初期化されていなければ「0」、それ以外は法線構成要素数を返す。
        public int GetComposedCount()
        {
            if(PalingComposedPntList == null)
            {
                return 0;
            }
            return PalingComposedPntList.Count;
        }

        /// <summary>
        /// 法線構成要素の立ち番号を取得
        /// </summary>
        /// <param name="targetPoint"></param>要素座標
        /// <returns></returns>コンテナ配列が未初期化なら-1、それ以外はtargetPointの座標と同方向でOffsetがtargetPoint以内の余盛構成要素数を返す。
        public int GetLocationNumber(SIMAElementPoint targetPoint)
        {
            if(targetPoint != null && PalingComposedPntList != null)
            {
                // Counts points on the target's side whose offset is no farther out than the
                // target's, so any point with the target's own offset counts. With offsets -5, -2,
                // 3, 6, 9, a target at 6 gives 2 (3 and 6) and one at -5 gives 2 (-5 and -2); a
                // zero offset gives 0.
                Distance targetDist = targetPoint.Offset;
                int locationNumber = 0;

                if(targetDist > 0)
                {
                    foreach (PalingComposedPoint target in PalingComposedPntList)
                    {
                        Distance pointDist = target.Point.Offset;
                        if (0 < pointDist && pointDist <= targetDist)
                        {
                            locationNumber++;
                        }
                    }
                }
                else if(targetDist < 0)
                {
                    foreach (PalingComposedPoint target in PalingComposedPntList)
                    {
                        Distance pointDist = target.Point.Offset;
                        if (targetDist <= pointDist && pointDist < 0)
                        {
                            locationNumber++;
                        }
                    }
                }

                return locationNumber;
            }

            return -1;
        }

        /// <summary>
        /// Offsetでソート
        /// </summary>
        public void SortByOffset()
        {
            if(PalingComposedPntList != null)
            {
                // Sorts by offset ascending, so left (negative) points come first. The comparer
                // returns 1 for equal offsets and never 0, so points with equal offsets have no
                // fixed order.
                PalingComposedPntList.Sort(delegate(PalingComposedPoint lhs, PalingComposedPoint rhs)
                {
                    Distance dist = lhs.Point.Offset - rhs.Point.Offset;
                    return ((double)dist >= 0) ? 1 : -1;
                });
            }
        }

        /// <summary>
        /// 余盛コンテナが参照する要素座標データ内のPointNameの散在チェック
        /// </summary>
        /// <param name="pointName"></param>既存ポイント名
        /// <returns></returns>存在すればTrue、コンテナが初期化されていないまたは、重複が無ければFalseを返す。
        public Boolean isExistPointName(String pointName)
        {
            // A null or empty name returns false without searching; otherwise the first point with
            // an equal name decides.
            if(PalingComposedPntList != null && !String.IsNullOrEmpty(pointName))
            {
                PalingComposedPoint result = PalingComposedPntList.Find(
                    delegate(PalingComposedPoint input) {return (input.Point.PointName == pointName);});

                if(result != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 余盛コンテナが参照する道路区間番号のチェック
        /// </summary>
        /// <param name="roadNo"></param>道路区間番号
        /// <returns></returns>存在すればTrue、コンテナが初期化されていないまたは、重複が無ければFalseを返す。
        public Boolean isExistRoadNo(int roadNo)
        {
            if (PalingComposedPntList != null)
            {
                // Same lookup as GetOffset, but reports absence as false instead of throwing.
                PalingComposedPoint result = PalingComposedPntList.Find(
                    delegate(PalingComposedPoint input) { return (input.RoadNo == roadNo); });

                if (result != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 次サイクルで解析する道路区間番号の配列を追加
        /// 余盛コンテナが参照する道路区間番号のチェック
        /// </summary>
        /// <param name="nextPatternList"></param>次サイクルで解析する道路区間番号
        /// <returns></returns>一致する道路区間番号があればそのIntのList、それ以外はnextPatternListを返す。
        public List<int> MaskPatternList(List<int> nextPatternList)
        {
            // Returns the numbers in nextPatternList that this paling also holds, in the paling's
            // order, adding a number once for each matching pair. When nothing matches or an input
            // is null, nextPatternList itself is returned, not a copy. For example, with roads {2,
            // 4}, {1, 2, 3} gives {2}, while {5} gives back {5}.
            List<int> maskPatternList = null;
            if (nextPatternList != null && PalingComposedPntList != null)
            {
                foreach (PalingComposedPoint point in PalingComposedPntList)
                {
                    foreach (int pattern in nextPatternList)
                    {
                        if (point.RoadNo == pattern)
                        {
                            if (maskPatternList == null)
                            {
                                maskPatternList = new List<int>();
                            }
                            maskPatternList.Add(pattern);
                        }
                    }
                }
            }

            if(maskPatternList == null)
            {
                return nextPatternList;
            }

            return maskPatternList;
        }

        /// <summary>
        /// 過去に訪れた道路区間番号でのみ解析する道路区間番号の配列を追加
        /// 余盛コンテナが参照する道路区間番号のチェック
        /// </summary>
        /// <returns></returns>余盛コンテナが初期化されていなければnull、それ以外はIntのコンテナを返す。
        public List<int> MaskPatternList()
        {
            // Masks the paling's own road list against itself. Without repeated roads the result
            // equals GetRoadNoList, for example {1, 3}; a road held twice appears four times, and
            // an empty paling returns its empty list.
            List<int> nextPatternList = GetRoadNoList();
            if (nextPatternList != null)
            {
                return MaskPatternList(nextPatternList);
            }
            return null;
        }
    }

    /// <summary>
    /// SIMA形式の要素座標
    /// </summary>
    public class SIMAElementPoint
    {
        /// <summary>
        /// Backing field for PointName; it stays null until a non-empty name is set.
        /// </summary>
        private String m_pointName;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SIMAElementPoint()
        {
            // Defaults are no name, PointNo -1, and empty AddDist and Offset. CenterPoint stays
            // null and must be set before B04 export reads it.
            m_pointName = null;
            PointNo = -1;
            AddDist = Distance.DataEmpty;
            Offset = Distance.DataEmpty;
        }

        /// <summary>
        /// 各値で初期化するコンストラクタ
        /// </summary>
        /// <param name="pointName"></param>座標のポイント名
        /// <param name="pointNo"></param>座標のポイントNo
        /// <param name="addDist"></param>追加の度数
        public SIMAElementPoint(String pointName, int pointNo, Distance addDist)
        {
            // Null or empty names are skipped because the setter calls Trim on the value, which
            // would throw on null; a point built with an empty name therefore keeps a null name.
            if (!(String.IsNullOrEmpty(pointName)))
            {
                PointName = pointName;
            }
            PointNo = pointNo;
            AddDist = addDist;
            Offset = Distance.DataEmpty;
        }

        /// <summary>
        /// 座標のポイントNo
        /// </summary>
        public int PointNo { get; set; }

        /// <summary>
        /// 座標のポイント名
        /// </summary>
        public String PointName
        {
            get
            {
                return m_pointName;
            }

            set
            {
                // Only carriage returns and line feeds at either end are removed, so "P1\r\n"
                // becomes "P1" while spaces and inner line breaks stay; assigning null throws a
                // NullReferenceException from Trim.
                String charCode = "\r\n";
                m_pointName = value.Trim(charCode.ToCharArray());
            }
        }

        /// <summary>
        /// 座標の度数
        /// </summary>
        public Distance AddDist { get; set; }

        /// <summary>
        /// 法線を用いる場合に設定する所属中心点座標データ
        /// </summary>
        public SIMAElementPoint CenterPoint { get; set; }

        /// <summary>
        /// 法線を用いる場合に座標のオフセット量(ラインの一般座標系で左は負、右は正で指定)
        /// </summary>
        public Distance Offset { get; set; }

    }
}
