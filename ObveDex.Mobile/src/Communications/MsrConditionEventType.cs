/*
 * Names five measurement-condition changes, numbered 0 (TargetTypeChanged) to 4
 * (HAngleOffsetChanged) in declaration order.
 */
namespace ObveDex.Mobile.Communications
{
    /// <summary>測定条件変更イベント種別</summary>
    public enum MsrConditionEventType
    {
        TargetTypeChanged,
        PrismConstChanged,
        AverageCountChanged,
        VAngle0DirectionChanged,
        HAngleOffsetChanged,
    }
}
