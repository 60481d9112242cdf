/*
 * Represents a point as north, east and height components, each a Distance that may hold the
 * DataEmpty sentinel for a missing value. The component-wise operators propagate emptiness: a sum,
 * difference or scaled component is empty when any input component is empty. The distance and
 * bearing methods subtract this point from a target and throw ArithmeticException when north or
 * east is missing, while height is optional. Rotate and OffsetToLine build on these operators to
 * place offset points around a station.
 */
using ObveDex.Mobile.Common.Calculation;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// 座標データを表す構造体です。.<br/>
    /// </summary>
    public struct Coordinate
    {
        /// <summary>
        /// 北の値.<br/>
        /// </summary>
        private Distance NValue;

        /// <summary>
        /// 東の値.<br/>
        /// </summary>
        private Distance EValue;

        /// <summary>
        /// 天頂または標高値.<br/>
        /// </summary>
        private Distance ZValue;

        /// <summary>
        /// 2次元座標を初期化します。 .<br/>
        /// </summary>
        /// <param name="n">北</param>
        /// <param name="e">東</param>
        public Coordinate(double n, double e)
        {
            // The 2D constructor marks the height as DataEmpty, so IsExist3D is false and slope
            // distance falls back to the horizontal case. By contrast, new Coordinate() leaves all
            // three components at 0.0, which count as present values.
            NValue = new Distance(n);
            EValue = new Distance(e);
            ZValue = Distance.DataEmpty;
        }

        /// <summary>
        /// 3次元座標を初期化します。 .<br/>
        /// </summary>
        /// <param name="n">北</param>
        /// <param name="e">東</param>
        /// <param name="z">高</param>
        public Coordinate(double n, double e, double z)
        {
            NValue = new Distance(n);
            EValue = new Distance(e);
            ZValue = new Distance(z);
        }

        #region 等価演算

        /// <summary>
        /// このインスタンスと指定したObjectとの値の等価を判断する。ポジションによる座標判断は例外処理とする。<br/>
        /// 浮動小数点値の比較は完全一致が難しいので注意。<br/>
        /// </summary>
        /// <param name="obj">このインスタンスと比較して等価か判断するObject</param>
        /// <returns>trueは等価</returns>
        public override bool Equals(object obj)
        {
            if (obj is Coordinate)
            {
                Coordinate c = (Coordinate)obj;
                // Compares all three components exactly through Distance equality, so points that
                // differ only by rounding error are unequal, and a missing Z matches only another
                // missing Z.
                return NValue == c.NValue
                    && EValue == c.EValue
                    && ZValue == c.ZValue;
            }
            return false;
        }

        /// <summary>
        /// このインスタンスと指定した座標との値の等価を判断する。<br/>
        /// 浮動小数点値の比較は完全一致とする。<br/>
        /// </summary>
        /// <param name="rhs">このインスタンスと比較して等価か判断するObject</param>
        /// <returns>比較の結果、等価であるならtrue</returns>
        public bool Equals(Coordinate rhs)
        {
            return NValue == rhs.NValue
                && EValue == rhs.EValue
                && ZValue == rhs.ZValue;
        }

        /// <summary>
        /// 座標２Ｄの等価を判定する.
        /// </summary>
        /// <param name="coord">座標</param>
        /// <returns>北と東が等しい場合true</returns>
        public bool Equals2D(Coordinate coord)
        {
            // Ignores Z, so a 2D point and a 3D point with the same N and E compare equal here.
            return NValue == coord.NValue
                && EValue == coord.EValue;
        }

        /// <summary>
        /// 二つの座標の２Ｄの等価を判定する.
        /// </summary>
        /// <param name="lhs">座標Ａ</param>
        /// <param name="rhs">座標Ｂ</param>
        /// <returns>北と東が等しい場合true</returns>
        public static bool Equals2D(Coordinate lhs, Coordinate rhs)
        {
            return lhs.NValue == rhs.NValue
                && lhs.EValue == rhs.EValue;
        }

        /// <summary>
        /// 座標Ｚの等価を判定する.
        /// </summary>
        /// <param name="coord">座標</param>
        /// <returns>Ｚが等しい場合true</returns>
        public bool EqualsZ(Coordinate coord)
        {
            return ZValue == coord.ZValue;
        }

        /// <summary>
        /// 二つの座標のＺの等価を判定する.
        /// </summary>
        /// <param name="lhs">座標Ａ</param>
        /// <param name="rhs">座標Ｂ</param>
        /// <returns>Ｚが等しい場合true</returns>
        public static bool EqualsZ(Coordinate lhs, Coordinate rhs)
        {
            return lhs.ZValue == rhs.ZValue;
        }

        /// <summary>
        /// このインスタンスのハッシュコードを返す。 .
        /// </summary>
        /// <remarks>格納データベース保存用の処理がまとまりようがないため、各クラスにて対応とする。</remarks>
        /// <returns>このインスタンスのハッシュコードを表す 32 ビット符号付き整数。</returns>
        public override int GetHashCode()
        {
            // XOR of the component hashes. It stays consistent with Equals because equal
            // components hash equally, though swapping N and E gives the same hash.
            return (NValue.GetHashCode() ^ EValue.GetHashCode() ^ ZValue.GetHashCode());
        }

        #endregion 等価演算

        #region 演算

        //単純加減算メソッド乱立回避

        /// <summary>
        /// 等価演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドと右オペランドが等しい場合はtrue、それ以外の場合はfalse。</returns>
        public static bool operator ==(Coordinate lhs, Coordinate rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// 非等価演算子.
        /// </summary>
        /// <param name="lhs">左オペランド</param>
        /// <param name="rhs">右オペランド</param>
        /// <returns>左オペランドと右オペランドが等しくない場合はtrue、それ以外の場合はfalse。</returns>
        public static bool operator !=(Coordinate lhs, Coordinate rhs)
        {
            return !lhs.Equals(rhs);
        }

        /// <summary>
        /// 指定された２つの座標クラスのインスタンスを加算する.<br/>
        /// </summary>
        /// <param name="lhs">加数</param>
        /// <param name="rhs">被加数</param>
        /// <returns>加算した結果を格納したインスタンス</returns>
        public static Coordinate operator +(Coordinate lhs, Coordinate rhs)
        {
            // Each component is empty when either operand's component is empty. The Distance
            // results reach the double constructor through the implicit conversion, and DataEmpty
            // passes through as its exact double, so emptiness survives. Example: (1,2,empty) +
            // (3,4,5) gives (4,6,empty).
            var newNValue
                = (lhs.NValue.HasValue && rhs.NValue.HasValue)
                                    ? lhs.NValue + rhs.NValue : Distance.DataEmpty;
            var newEValue
                = (lhs.EValue.HasValue && rhs.EValue.HasValue)
                                    ? lhs.EValue + rhs.EValue : Distance.DataEmpty;
            var newZValue
                = (lhs.ZValue.HasValue && rhs.ZValue.HasValue)
                                    ? lhs.ZValue + rhs.ZValue : Distance.DataEmpty;
            return new Coordinate(newNValue, newEValue, newZValue);
        }

        /// <summary>
        /// 指定された２つの座標クラスのインスタンスを減算する.<br/>
        /// </summary>
        /// <param name="lhs">減数</param>
        /// <param name="rhs">被減数</param>
        /// <returns>減算した結果を格納したインスタンス</returns>
        public static Coordinate operator -(Coordinate lhs, Coordinate rhs)
        {
            // Same rule as addition: (5,5,5) - (1,2,empty) gives (4,3,empty).
            var newNValue
                = (lhs.NValue.HasValue && rhs.NValue.HasValue)
                                    ? lhs.NValue - rhs.NValue : Distance.DataEmpty;
            var newEValue
                = (lhs.EValue.HasValue && rhs.EValue.HasValue)
                                    ? lhs.EValue - rhs.EValue : Distance.DataEmpty;
            var newZValue
                = (lhs.ZValue.HasValue && rhs.ZValue.HasValue)
                                    ? lhs.ZValue - rhs.ZValue : Distance.DataEmpty;
            return new Coordinate(newNValue, newEValue, newZValue);
        }

        /// <summary>
        /// 指定された２つの座標クラスのインスタンスを乗算する.<br/>
        /// </summary>
        /// <param name="t">乗数</param>
        /// <param name="lhs">被乗数</param>
        /// <returns>乗算した結果を格納したインスタンス</returns>
        public static Coordinate operator *(Distance t, Coordinate lhs)
        {
            // Scales every present component by t. If t itself is empty, Distance multiplication
            // returns DataEmpty for each component, so the whole result is empty.
            var newNValue
                = (lhs.NValue.HasValue)
                                    ? t * lhs.NValue : Distance.DataEmpty;
            var newEValue
                = (lhs.EValue.HasValue)
                                    ? t * lhs.EValue : Distance.DataEmpty;
            var newZValue
                = (lhs.ZValue.HasValue)
                                    ? t * lhs.ZValue : Distance.DataEmpty;
            return new Coordinate(newNValue, newEValue, newZValue);
        }

        /// <summary>
        /// 指定された２つの座標クラスのインスタンスを乗算する.<br/>
        /// </summary>
        /// <param name="lhs">被乗数</param>
        /// <param name="t">乗数</param>
        /// <returns>乗算した結果を格納したインスタンス</returns>
        public static Coordinate operator *(Coordinate lhs, Distance t)
        {
            return t * lhs;
        }
        #endregion 演算

        #region フィールド
        /// <summary>
        /// 北の値.
        /// </summary>
        public Distance N
        {
            get { return NValue; }
            set { NValue = value; }
        }

        /// <summary>
        /// 東の値.
        /// </summary>
        public Distance E
        {
            get { return EValue; }
            set { EValue = value; }
        }

        /// <summary>
        /// 天頂または標高値.
        /// </summary>
        public Distance Z
        {
            get { return ZValue; }
            set { ZValue = value; }
        }
        #endregion フィールド

        #region 各距離計算
        /// <summary>
        /// 引数の座標を目標として、自分までの斜距離を計算する.<br/>
        /// </summary>
        /// <param name="destnationPoint">目標座標</param>
        /// <returns>斜距離</returns>
        public Distance CalcSlopeDistance(Coordinate destnationPoint)
        {
            // Differences are taken as target minus this point; Distance subtraction returns
            // DataEmpty when either side lacks a component, which is what the checks below detect.
            var diffN = destnationPoint.NValue - NValue;
            var diffE = destnationPoint.EValue - EValue;
            var diffZ = destnationPoint.ZValue - ZValue;

            // A missing N or E on either point throws; a missing Z on either point falls back to
            // the horizontal distance. Example: from (0,0,0) to (3,4,12) the result is
            // sqrt(9+16+144) = 13, and with no Z on either point it is 5.
            if (diffN == Distance.DataEmpty
             || diffE == Distance.DataEmpty)
            {
                throw new System.ArithmeticException();
            }
            else if (diffZ == Distance.DataEmpty)
            {
                return new Distance(
                            System.Math.Sqrt(diffN * diffN + diffE * diffE));
            }
            else
            {
                return new Distance(
                            System.Math.Sqrt(diffN * diffN + diffE * diffE + diffZ * diffZ));
            }
        }

        /// <summary>
        /// 引数の座標を目標として、自分までの水平距離を計算する.<br/>
        /// </summary>
        /// <param name="destnationPoint">目標座標</param>
        /// <returns>水平距離</returns>
        public Distance CalcHorizontalDistance(Coordinate destnationPoint)
        {
            var diffN = destnationPoint.NValue - NValue;
            var diffE = destnationPoint.EValue - EValue;

            // Same checks as CalcSlopeDistance but without the Z term, so the result is never
            // negative.
            if (diffN == Distance.DataEmpty
             || diffE == Distance.DataEmpty)
            {
                throw new System.ArithmeticException();
            }
            else
            {
                return new Distance(
                            System.Math.Sqrt(diffN * diffN + diffE * diffE));
            }
        }

        /// <summary>
        /// 引数の座標を目標として、自分までの高低差を計算する.<br/>
        /// </summary>
        /// <param name="destnationPoint">目標座標</param>
        /// <returns>高低差</returns>
        public Distance CalcVerticalDistance(Coordinate destnationPoint)
        {
            // Signed, positive when the target is higher. When either Z is missing it returns
            // DataEmpty rather than throwing.
            return destnationPoint.ZValue - ZValue;
        }
        #endregion 各距離計算

        #region 各計算
        /// <summary>
        /// 引数の座標を目標として、自分からの方向角計算を行う.<br/>
        /// </summary>
        /// <remarks>数学的座標→LANDマイナス90°の処理を行う。</remarks>
        /// <param name="destnationPoint">目標座標</param>
        /// <returns>方向角</returns>
        public Angle CalcDirectionAngle(Coordinate destnationPoint)
        {
            var diffN = destnationPoint.NValue - NValue;
            var diffE = destnationPoint.EValue - EValue;

            if (diffN == Distance.DataEmpty
             || diffE == Distance.DataEmpty)
            {
                throw new System.ArithmeticException();
            }
            else
            {
                // Atan2 takes east before north, so the angle is measured from north toward east
                // in radians, within -π to π. A target due east gives π/2, due north gives 0 and
                // due west gives -π/2; no normalisation to 0..2π is done here.
                return (Angle)System.Math.Atan2(diffE, diffN);
            }
        }

        /// <summary>
        /// 指定された２つの座標クラスのインスタンスを中心にして、自分のインスタンスを回転する.<br/>
        /// </summary>
        /// <param name="center">回転の中心座標</param>
        /// <param name="angle">回転させたい角度</param>
        /// <returns>回転した結果を格納したインスタンス</returns>
        public Coordinate Rotate(Coordinate center, Angle angle)
        {
            // The offset from the center is held in a default Coordinate whose Z is 0; only its N
            // and E are used.
            Coordinate target = new Coordinate();
            target.N = this.N - center.N;
            target.E = this.E - center.E;

            // Standard rotation by the angle in radians. With center (0,0), point N=1 E=0 and
            // angle π/2, newN = cos·1 - sin·0 = 0 and newE = sin·1 + cos·0 = 1, so positive angles
            // turn north toward east. If either point lacks N or E, the Distance operators yield
            // DataEmpty and that result component is empty.
            double newN = center.N + (Distance)System.Math.Cos((double)angle) * target.N - (Distance)System.Math.Sin((double)angle) * target.E;
            double newE = center.E + (Distance)System.Math.Sin((double)angle) * target.N + (Distance)System.Math.Cos((double)angle) * target.E;

            // Z is copied from this point unchanged, so rotation never alters height.
            return new Coordinate(newN, newE, this.Z);
        }

        /// <summary>
        /// 方位、オフセット角、オフセット距離を与えて、オフセット座標を計算する.<br/>
        /// AZimuthは、恒久的に無回転方位値が入るものとする。<br/>
        /// 更に、補正は行わないため、必ず補正かけた方位値を設定して呼ぶようにすること。<br/>
        /// </summary>
        /// <param name="AZimuth">方向角</param>
        /// <param name="OffsetAngle">オフセット角度</param>
        /// <param name="OffsetDist">オフセット距離</param>
        /// <returns>オフセット座標</returns>
        public Coordinate OffsetToLine(Angle AZimuth, Angle OffsetAngle, Distance OffsetDist)
        {
            //サイドに0.5πを足す。
            Coordinate result = this;
            // The offset distance is first laid along the north axis, added or subtracted
            // depending on whether BasicCalc2D.AzZone cast to int is 0; adding a zero Z keeps an
            // empty height empty.
            if (OffsetDist.HasValue)
            {
                // 測点に対する偏心位置を求める。
                if ((int)BasicCalc2D.AzZone == 0)
                {
                    result = this + new Coordinate(OffsetDist, 0, 0);
                }
                else
                {
                    result = this - new Coordinate(OffsetDist, 0, 0);
                }
            }
            if (OffsetAngle.HasValue)
            {
                // The shifted point is then rotated about this point by AZimuth + OffsetAngle +
                // π/2. Example with this point at (0,0), OffsetDist 5, AzZone 0 and both angles 0:
                // the shift gives (5,0) and the quarter turn moves it to about (0,5). Without an
                // OffsetAngle there is no rotation, and the point stays on the north axis.
                result = result.Rotate(this, AZimuth + OffsetAngle + (Angle)(System.Math.PI / 2));
            }
            return result;
        }

        /// <summary>
        /// 平面直角座標が存在するか判定する.<br/>
        /// </summary>
        /// <returns>XY平面直角座標が存在する場合true</returns>
        public bool IsExist2D()
        {
            // Z is not consulted, so a 3D point also passes.
            return NValue.HasValue && EValue.HasValue;
        }

        /// <summary>
        /// 空間直角座標が存在するか判定する.<br/>
        /// </summary>
        /// <returns>XYZ空間直角座標が存在する場合true</returns>
        public bool IsExist3D()
        {
            return NValue.HasValue && EValue.HasValue && ZValue.HasValue;
        }

        #endregion 各計算
    }
}
