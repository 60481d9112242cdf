/*
 * Names five correction-condition changes, numbered 0 to 4 in declaration order; TiltCorrSwitch
 * adds no sixth value, since it shares 0.
 */
namespace ObveDex.Mobile.Communications
{
    /// <summary>補正条件変更イベント種別</summary>
    public enum CorrConditionEventType
    {
        CorrectionTiltChanged,
        CorrectionAxisChanged,
        CorrectionMeteorologicalChanged,
        TemperatureChanged,
        PressureChanged,
        /// <summary>傾斜補正スイッチの変更(CorrectionTiltChanged)</summary>
        TiltCorrSwitch = CorrectionTiltChanged,
    }
}
