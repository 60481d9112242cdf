/*
 * Three battery charge levels, from normal through low to empty.
 */
namespace ObveDex.Mobile.Communications
{
    /// <summary>バッテリー残量状態</summary>
    public enum BatteryConditionType
    {
        Normal,
        Low,
        Empty,
    }
}
