namespace ObveDex.Mobile.Communications
{
    /// <summary>TSControlインターフェース: what TSControl implements in its "ITSControl" region.</summary>
    public interface ITSControl
    {
        /// <summary>現在の水平角を取得します</summary>
        ObveDex.Mobile.Common.Angle GetHAngle();
    }
}
