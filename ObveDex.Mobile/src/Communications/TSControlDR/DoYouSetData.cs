/*
 * Holds paired instrument settings, one value read from the data recorder side (DR) and one from
 * the TS side, for prism constant, target type, averaging, temperature, pressure and V0 direction.
 * TSRemoteBase's DoYouSetValuesInTSDelegate takes an instance of it. Callers fill the pairs
 * through the Set methods, and each method replaces both sides of a pair together, so the two
 * values of a pair always come from the same call. A pair that is never set keeps the DataEmpty or
 * Unknown value from the constructor, so a decider can tell an unset pair from one that was
 * compared.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// SetCommonicationPort関数を呼び出した際に、TS側へ設定を送信するか否かを行う際に、
    /// 設定するべき変数をまとめたクラスです。
    /// </summary>
    public class DoYouSetData
    {
        #region プロパティ
        /// <summary>
        /// DR0と齟齬があるかどうかの判定を行う場合はtrueを設定する。
        /// </summary>
        public bool UseDataRecorder { get; set; } = true;

        /// <summary>
        /// 加算定数(DRATRの値)。
        /// </summary>
        public Distance PrismConstDR { get; private set; }

        /// <summary>
        /// 加算定数(TSの値)。
        /// </summary>
        public Distance PrismConstTS { get; private set; }

        /// <summary>
        /// 目標物の種類(DRATRの値)。
        /// </summary>
        public MeasureTarget TargetTypeDR { get; private set; }

        /// <summary>
        /// 目標物の種類(TSの値)。
        /// </summary>
        public MeasureTarget TargetTypeTS { get; private set; }

        /// <summary>
        /// 観測回数(DRATRの値)。
        /// </summary>
        public Distance AverageDR { get; private set; }

        /// <summary>
        /// 観測回数(TSの値)。
        /// </summary>
        public Distance AverageTS { get; private set; }

        /// <summary>
        /// 気温度(DRATRの値)。
        /// </summary>
        public Temperature TemperatureDR { get; private set; }

        /// <summary>
        /// 気温度(TSの値)。
        /// </summary>
        public Temperature TemperatureTS { get; private set; }

        /// <summary>
        /// 気圧(DRATRの値)。
        /// </summary>
        public Pressure PressureDR { get; private set; }

        /// <summary>
        /// 気圧(TSの値)。
        /// </summary>
        public Pressure PressureTS { get; private set; }

        /// <summary>
        /// V0方向(DRATRの値)。
        /// </summary>
        public Distance V0DirectionDR { get; private set; }

        /// <summary>
        /// V0方向(TSの値)
        /// </summary>
        public Distance V0DirectionTS { get; private set; }
        #endregion

        #region コンストラクタ
        public DoYouSetData()
        {
            // Every pair starts empty. DataEmpty marks unset Distance, Temperature and Pressure
            // values, and Unknown marks an unset target type.
            this.AverageDR = Distance.DataEmpty;
            this.AverageTS = Distance.DataEmpty;
            this.PrismConstDR = Distance.DataEmpty;
            this.PrismConstTS = Distance.DataEmpty;
            // Unknown can only survive here. SetTargetType goes through ConvertTargetType, which
            // never returns Unknown.
            this.TargetTypeDR = MeasureTarget.Unknown;
            this.TargetTypeTS = MeasureTarget.Unknown;
            this.TemperatureDR = Temperature.DataEmpty;
            this.TemperatureTS = Temperature.DataEmpty;
            this.PressureDR = Pressure.DataEmpty;
            this.PressureTS = Pressure.DataEmpty;
            this.V0DirectionDR = Distance.DataEmpty;
            this.V0DirectionTS = Distance.DataEmpty;
            // The property initializer already sets this to true, so the comparison with the
            // recorder stays on unless a caller turns it off after construction.
            this.UseDataRecorder = true;
        }
        #endregion

        #region AddData（TSControlクラスから除く、判定を行いたいもの）
        /// <summary>
        /// 加算定数を追加します。
        /// </summary>
        /// <param name="inputDR"></param>
        /// <param name="inputTS"></param>
        public void SetPrismConst(Distance inputDR, Distance inputTS)
        {
            // Both constants are stored exactly as passed; no comparison or validation happens in
            // this class.
            this.PrismConstDR = inputDR;
            this.PrismConstTS = inputTS;
        }

        /// <summary>
        /// 測定物の設定を追加します。
        /// </summary>
        /// <param name="targetTypeDR"></param>
        /// <param name="targetTypeTS"></param>
        public void SetTargetType(TsMsrTargetType targetTypeDR, TsMsrTargetType targetTypeTS)
        {
            // Both sides go through the same conversion, so the DR and TS target types are
            // compared as app-side MeasureTarget values rather than as TS enum values.
            this.TargetTypeDR = this.ConvertTargetType(targetTypeDR);
            this.TargetTypeTS = this.ConvertTargetType(targetTypeTS);
        }
        /// <summary>
        /// TS側の列挙型をアプリ側の目標物の種類に変換して返します。
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private ObveDex.Mobile.App.MeasureTarget ConvertTargetType(TsMsrTargetType type)
        {
            // Maps the three TS target kinds one to one onto the app's target kinds.
            switch (type)
            {
                case TsMsrTargetType.TARGET_DR:
                    return ObveDex.Mobile.App.MeasureTarget.DirectReflection; // DR-0TypeのBrimeto型にTS側の列挙型を当てはめる。
                case TsMsrTargetType.TARGET_PR:
                    return ObveDex.Mobile.App.MeasureTarget.Prism; // DR-0TypeのBrimeto型にTS側の列挙型を当てはめる。
                case TsMsrTargetType.TARGET_RS:
                    return ObveDex.Mobile.App.MeasureTarget.RefSheet; // DR-0TypeのBrimeto型にTS側の列挙型を当てはめる。
                // Any value other than the three listed falls back to Prism, the same result as
                // TARGET_PR. An unrecognized TS value therefore cannot be told apart from a prism
                // here.
                default:
                    return ObveDex.Mobile.App.MeasureTarget.Prism;
            }
        }

        /// <summary>
        /// 観測回数を設定します。
        /// </summary>
        /// <param name="averageDR"></param>
        /// <param name="averageTS"></param>
        public void SetAverage(Distance averageDR, Distance averageTS)
        {
            // The averaging counts are kept as Distance values, as passed, with no conversion.
            this.AverageDR = averageDR;
            this.AverageTS = averageTS;
        }

        /// <summary>
        /// 気温度を設定します。
        /// </summary>
        /// <param name="temperatureDR"></param>
        /// <param name="temperatureTS"></param>
        public void SetTemperature(Temperature temperatureDR, Temperature temperatureTS)
        {
            // Both temperatures are replaced together, so a decider always sees a matching pair.
            this.TemperatureDR = temperatureDR;
            this.TemperatureTS = temperatureTS;
        }

        /// <summary>
        /// 気圧を設定します。
        /// </summary>
        /// <param name="pressureDR"></param>
        /// <param name="pressureTS"></param>
        public void SetPressure(Pressure pressureDR, Pressure pressureTS)
        {
            // Both pressures are replaced together, in the same way as the other pairs.
            this.PressureDR = pressureDR;
            this.PressureTS = pressureTS;
        }

        /// <summary>
        /// v0の方向を設定します。
        /// </summary>
        /// <param name="angleV0DirectionDR"></param>
        /// <param name="angleV0DirectionTS"></param>
        public void SetV0Direction(AngleV0Direction angleV0DirectionDR, AngleV0Direction angleV0DirectionTS)
        {
            // The enum's underlying integer is widened to double and stored through Distance's
            // conversion from double. For example, a member whose value is 1 becomes a V0
            // direction of 1.0 on that side.
            this.V0DirectionDR = (double)(int)angleV0DirectionDR;
            this.V0DirectionTS = (double)(int)angleV0DirectionTS;
        }
        #endregion
    }
}
