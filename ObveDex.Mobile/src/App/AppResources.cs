/*
 * Formats surveying values (distances, areas, angles, latitude and longitude) as display strings,
 * and converts raw instrument angles into the orientation chosen in the settings. Most formatting
 * overloads take the unit and rounding step from ConstantData and leave the rounding itself to
 * RoundEx, so changing those settings changes the output of every caller. The angle conversions
 * either take the 0° or vertical reference as an argument or read it from AnglePrmIO on each call.
 * ToStringHA and ToStringVA chain that read, the conversion and the formatting. ConvertHD gets a
 * horizontal distance by passing a raw observation through a neutral Station.
 */
using System;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// アプリケーション共通リソース。
    /// </summary>
    public partial class AppResources : Properties.Resources
    {
        #region メソッド
        #region 文字列変換

        /// <summary>
        /// Dist型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="addUnit">単位追加有無。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Distance input, bool addUnit)
        {
            // Uses the configured distance unit and the default coordinate rounding step; the
            // caller decides only whether the unit suffix is added.
            return RoundEx.ToString(input, ConstantData.DistanceUnit, ConstantData.DistanceCoordinateRound, addUnit);
        }

        /// <summary>
        /// Dist型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Distance input)
        {
            // Same result as the two-argument overload called with addUnit true.
            return RoundEx.ToString(input, ConstantData.DistanceUnit, ConstantData.DistanceCoordinateRound, true);
        }

        /// <summary>
        /// Dist型をキリ指定、単位『有り』で丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="keta">キリ値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Distance input, double keta)
        {
            // keta replaces the default rounding step, while the configured unit and its suffix
            // are kept.
            return RoundEx.ToString(input, ConstantData.DistanceUnit, keta, true);
        }

        /// <summary>
        /// Dist型をキリ指定で丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="keta">キリ値。</param>
        /// <param name="addUnit">単位追加有無。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Distance input, double keta, bool addUnit)
        {
            // Both the rounding step and the suffix come from the caller; only the unit comes from
            // ConstantData.
            return RoundEx.ToString(input, ConstantData.DistanceUnit, keta, addUnit);
        }

        /// <summary>
        /// Dist型をキリ指定で丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="addUnit">単位追加有無。</param>
        /// <param name="unitString">単位文字列。</param>
        /// <param name="round">キリ値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Distance input, bool addUnit, string unitString, double round)
        {
            // True when unitString has text. Together with round > 0 it picks one of the four
            // formatting paths below.
            var isUnitEmpty = !string.IsNullOrEmpty(unitString);
            var isRoundAvailable = round > 0;

            // Without a unit, unitString is ignored. A positive round is applied with
            // DistanceUnit.Meter; otherwise the default rounding is used. For example, round 0
            // falls back to ToString(input, false).
            if (!addUnit)
            {
                return (isRoundAvailable)
                    ? RoundEx.ToString(input, DistanceUnit.Meter, round, false)
                    : ToString(input, addUnit);
            }

            // With addUnit true but no unit string, the paths split the same way. The fallback
            // keeps the configured unit suffix, but a positive round still gives a bare number
            // with no suffix.
            if (!isUnitEmpty)
            {
                return (isRoundAvailable)
                    ? RoundEx.ToString(input, DistanceUnit.Meter, round, false)
                    : ToString(input, addUnit);
            }
            // From here on a unit string is present. When round is not positive, the number uses
            // the configured rounding and the custom unit is added after a space, so "12.34" with
            // "ft" gives "12.34 ft".
            if (!isRoundAvailable)
            {
                var str = ToString(input, false);
                // An empty formatted value is returned as it is, so a unit is never shown on its
                // own.
                return (str == string.Empty) ? str : string.Format("{0} {1}", str, unitString);
            }

            // Positive round with a unit string: the number is rounded with Meter at that step and
            // the custom unit is added, again only when the result is not empty.
            var str2 = RoundEx.ToString(input, DistanceUnit.Meter, round, false);
            return (str2 == string.Empty) ? str2 : string.Format("{0} {1}", str2, unitString);
        }

        /// <summary>
        /// Dist型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToStringAbs(Distance input)
        {
            // Takes the magnitude through Math.Abs, casts it back to Distance, and formats it with
            // the configured unit and suffix, so −3.2 is shown the same as 3.2.
            return ToString((Distance)Math.Abs(input));
        }

        /// <summary>
        /// Dist型を面積文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToStringArea(Distance input)
        {
            return ToStringArea(input, true);
        }

        /// <summary>
        /// Dist型を面積文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="addUnit">単位追加有無。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToStringArea(Distance input, bool addUnit)
        {
            // The value is an area. For the two foot units the length conversion runs twice, so
            // its per-length factor is squared, as an area needs: a factor k per call gives k² in
            // total (k = 3 turns 2 into 18). Meter and any other unit leave the value unchanged.
            switch (ConstantData.DistanceUnit)
            {
                case DistanceUnit.UFeet:
                    input = input.ToUFeet();
                    input = input.ToUFeet();
                    break;
                case DistanceUnit.IFeet:
                    input = input.ToIFeet();
                    input = input.ToIFeet();
                    break;
            }

            // The conversion is already done above and the area suffix is chosen below, so
            // formatting uses DistanceUnit.Meter with no unit.
            string str = RoundEx.ToString(input, DistanceUnit.Meter, ConstantData.DistanceCoordinateRound, false);
            if (addUnit)
            {
                // Only the three listed units get a suffix; UFeet and IFeet differ only in the
                // letter case of the suffix. Other units return the bare number, and an empty
                // number still gets the suffix.
                switch (ConstantData.DistanceUnit)
                {
                    case DistanceUnit.Meter:
                        str += "㎡";
                        break;
                    case DistanceUnit.UFeet:
                        str += " sqF";
                        break;
                    case DistanceUnit.IFeet:
                        str += " sqf";
                        break;
                }
            }

            return str;
        }

        /// <summary>
        /// Angle型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Angle input)
        {
            // Uses the configured angle rounding step.
            return ToString(input, ConstantData.AngleRound);
        }

        /// <summary>
        /// Angle型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="angleRound">角度文字列左へ何桁表示するか。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToString(Angle input, double angleRound)
        {
            // Always adds the unit, using the configured angle unit together with the caller's
            // step.
            return RoundEx.ToString(input, ConstantData.AngleUnit, angleRound, true);
        }

        /// <summary>
        /// Angle型を丸め文字列で表示。
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <param name="addUnit">単位追加有無。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToStringLatLon(Angle input, bool addUnit)
        {
            // With a unit this calls RoundEx.ToStringLatLonView, otherwise RoundEx.ToStringLatLon.
            // Neither path passes the configured angle rounding.
            if (addUnit)
            {
                return RoundEx.ToStringLatLonView(input);
            }

            return RoundEx.ToStringLatLon(input);
        }

        #endregion 文字列変換

        #region 文字列変換(角度最大値用)

        /// <summary>
        /// Angle型を丸め文字列で表示。
        /// 何かしらの角度表示計算を行った場合の最大角度を取る。
        /// （たとえば、下位桁数指定時には、MAXで10秒が来ることもあるので、秒対応にする）
        /// </summary>
        /// <param name="input">表示する値。</param>
        /// <returns>丸め文字列値。</returns>
        public static string ToStringAngleMax(Angle input)
        {
            // The step starts at 1 and only Gon and Mil replace it. DMS and Degree set 1
            // explicitly, and any other unit keeps the initial 1. The step goes to ToString(Angle,
            // double), which adds the unit.
            var angleRound = 1d;
            switch (ConstantData.AngleUnit)
            {
                case AngleUnit.DMS:
                case AngleUnit.Degree:
                    // 60の繰り上がりがあるので、秒で見る、秒読み設定は 10秒なので見れる。
                    angleRound = 1;
                    break;
                case AngleUnit.Gon:
                    angleRound = 0.0002;
                    break;
                case AngleUnit.Mil:
                    angleRound = 0.005;
                    break;

            }

            return ToString(input, angleRound);
        }

        #endregion 文字列変換(角度最大値用)

        #region 角度変換

        /// <summary>
        /// HAを「設定」を参照して変換。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <param name="bsAngle">BS角度。</param>
        /// <returns>変換後の値</returns>
        public static Angle ConvertHA(Angle input, Angle bsAngle)
        {
            // Reads the stored angle settings on every call, then delegates to the overload that
            // takes the 0° direction as an argument.
            var io = new AnglePrmIO();

            io.Read();
            return ConvertHA(input, io.H0Direction, bsAngle);
        }

        /// <summary>
        /// HAを「設定」を参照して変換。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <param name="angleH0">0°基準方向設定。</param>
        /// <param name="bsAngle">BS角度。</param>
        /// <returns>変換後の値</returns>
        public static Angle ConvertHA(Angle input, AngleH0Direction angleH0, Angle bsAngle)
        {
            // North leaves the input unchanged. BackSight subtracts the back-sight angle and
            // normalizes the result: in degrees for readability, 30 − 90 = −60, which
            // Angle.Normalization brings back into range. An empty back-sight angle, or any other
            // direction value, returns the input unchanged.
            switch (angleH0)
            {
                case AngleH0Direction.North:
                    // 変換は不要なので、そのまま。
                    break;

                case AngleH0Direction.BackSight:
                    // INPUT - BSが
                    // 元々がマイナスになった場合、元データーに 360を加えて補正する。
                    if (bsAngle != Angle.DataEmpty)
                    {
                        return Angle.Normalization(input - bsAngle);
                    }
                    // BS角度が不明な場合なので、変換しない。
                    break;
            }

            return input;
        }

        /// <summary>
        /// HLを「設定」を参照して変換。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <param name="bsAngle">BS角度。</param>
        /// <returns>変換後の値</returns>
        public static Angle ConvertHL(Angle input, Angle bsAngle)
        {
            // 機械の角度設定を取得
            var io = new AnglePrmIO();

            // Same settings read as ConvertHA, followed by the explicit overload.
            io.Read();
            return ConvertHL(input, io.H0Direction, bsAngle);
        }

        /// <summary>
        /// HLを「設定」を参照して変換。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <param name="angleH0">0°基準方向設定。</param>
        /// <param name="bsAngle">BS角度。</param>
        /// <returns>変換後の値</returns>
        public static Angle ConvertHL(Angle input, AngleH0Direction angleH0, Angle bsAngle)
        {
            // Reverses the direction of rotation first (2π − input, so π/2 becomes 3π/2). This
            // happens before the switch, so every path returns the reversed angle.
            Angle hl = (2 * Math.PI) - (1 * input);
            switch (angleH0)
            {
                case AngleH0Direction.North:
                    // 必要ないので、そのまま返す
                    break;
                // With a back-sight angle, the reversed angle is offset by it and normalized.
                // Without one, the reversed value is returned unnormalized, so an input of 0 comes
                // back as 2π.
                case AngleH0Direction.BackSight:
                    // BS角度が有る時。
                    if (bsAngle != Distance.DataEmpty)
                    {
                        return Angle.Normalization(hl + bsAngle);
                    }
                    break;
            }

            return hl;
        }

        /// <summary>
        /// VAを「設定」を参照して変換。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <returns>変換後の値</returns>
        public static Angle ConvertVA(Angle input)
        {
            // 機械の角度設定を取得
            var io = new AnglePrmIO();

            // Reads the stored vertical reference on every call before converting.
            io.Read();
            return ConvertVA(input, io.V0Direction);
        }

        /// <summary>
        /// VAを「設定」を参照して変換。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <param name="angleV0">90°基準設定。</param>
        /// <returns>変換後の値</returns>
        public static Angle ConvertVA(Angle input, AngleV0Direction angleV0)
        {
            switch (angleV0)
            {
                // Horizontal computes 2π − input + π/2 and then normalizes it. For example, π/2
                // gives 2π, and π/4 gives 9π/4 before Normalization reduces it.
                case AngleV0Direction.Horizontal:
                    input = (2 * Math.PI) - input + (Math.PI / 2);
                    input = input.Normalization();
                    break;

                // Compass maps each quarter separately. [0, π/2) and [π/2, π) both give π/2 −
                // input (π/6 → π/3, 3π/4 → −π/4). [π, 3π/2) and [3π/2, 2π) both give input − 3π/2
                // (5π/4 → −π/4, 7π/4 → π/4). Values outside 0..2π pass through unchanged.
                case AngleV0Direction.Compass:
                    if (0 <= input && input < (Math.PI / 2))
                    {
                        input -= (Math.PI / 2);
                        input = -1 * input;
                    }
                    else if ((Math.PI / 2) <= input && input < Math.PI)
                    {
                        input -= (Math.PI / 2);
                        input = -1 * input;
                    }
                    else if (Math.PI <= input && input < ((3.0 / 2.0) * Math.PI))
                    {
                        input -= ((3.0 / 2.0) * Math.PI);
                    }
                    else if (((3.0 / 2.0) * Math.PI) <= input && input < (2 * Math.PI))
                    {
                        input -= ((3.0 / 2.0) * Math.PI);
                    }

                    break;
                // Zenith, like any value not listed, returns the input as it is.
                case AngleV0Direction.Zenith:
                    // 必要ないので、そのまま返す
                    break;
            }

            return input;
        }

        #endregion 角度変換

        #region 角度文字列変換

        /// <summary>
        /// HAを「設定」を参照して変換、文字列変換まで実施。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <param name="bsAngle">BS角度。</param>
        /// <returns>変換後の値</returns>
        public static string ToStringHA(Angle input, Angle bsAngle)
        {
            // 機械の角度設定を取得
            var io = new AnglePrmIO();

            // Each call builds and reads a new AnglePrmIO, so the 0° direction stored at call time
            // decides the conversion. The output always uses the configured angle unit and step,
            // with the suffix.
            io.Read();

            input = ConvertHA(input, io.H0Direction, bsAngle);
            return RoundEx.ToString(input, ConstantData.AngleUnit, ConstantData.AngleRound, true);
        }

        /// <summary>
        /// VAを「設定」を参照して変換、文字列変換まで実施。
        /// </summary>
        /// <param name="input">変換前の値。</param>
        /// <returns>変換後の値</returns>
        public static string ToStringVA(Angle input)
        {
            // 機械の角度設定を取得
            var io = new AnglePrmIO();

            io.Read();

            // VA is converted with the stored vertical reference and then formatted the same way
            // as ToStringHA.
            input = ConvertVA(input, io.V0Direction);
            return RoundEx.ToString(input, ConstantData.AngleUnit, ConstantData.AngleRound, true);
        }

        #endregion 角度文字列変換

        #region 距離計算

        /// <summary>
        /// VA、SDからHDを求める。
        /// </summary>
        /// <param name="tsRawData">TS生観測値。</param>
        /// <returns>水平距離。SDが取得できない場合は Distance.DataEmpty。</returns>
        public static Distance ConvertHD(TSRawData tsRawData)
        {
            // Builds a station with a zero back-sight angle, an origin coordinate and zero
            // instrument height, so the result depends only on the raw observation.
            var sta = new Station();
            sta.SetBackSightAngle(0);
            sta.SetInstrumentCoordinate(new Coordinate(0, 0, 0));
            sta.SetInstrumentHeight(0);

            // An empty slope distance returns DataEmpty at once, without asking the station.
            if (tsRawData.SlopeDistance != Distance.DataEmpty)
            {
                return sta.GetTargetHorizontalDistance(tsRawData);
            }

            return Distance.DataEmpty;
        }

        /// <summary>
        /// VA、SD、TcからHDを求める。
        /// </summary>
        /// <param name="tsRaw">生観測値データベースクラス。</param>
        /// <returns>水平距離。SDが取得できない場合は Distance.DataEmpty。</returns>
        public static Distance ConvertHD(DBManager.DbTSRawData tsRaw)
        {
            var data = new TSRawData();
            // Copies HA, VA, SD and Ht from the database row into a TSRawData, so the overload
            // above does the calculation.
            data.SetData(tsRaw.HA, tsRaw.VA, tsRaw.SD, tsRaw.Ht);

            return ConvertHD(data);
        }

        #endregion 距離計算
        #endregion メソッド
    }
}
