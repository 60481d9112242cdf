namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// 測距ターゲット of the data-recorder links. TSObject casts TSControl.MsrTarget to it, so the
    /// first three keep that enum's values; the links' other names for a prism or for no prism
    /// stand for the same targets.
    /// </summary>
    public enum TsMsrTargetType
    {
        /// <summary>プリズムターゲット</summary>
        TARGET_PR = 0,
        /// <summary>ノンプリズムターゲット</summary>
        TARGET_DR = 1,
        /// <summary>反射シートターゲット</summary>
        TARGET_RS = 2,
        /// <summary>ミニプリズムターゲット</summary>
        TARGET_PR_MINIPRISM = 3,
        PR = TARGET_PR,
        TARGET_TP = TARGET_PR,
        CubePrism = TARGET_PR,
        TARGET_NONPRISM = TARGET_DR,
        DirectReflection = TARGET_DR,
    }
}
