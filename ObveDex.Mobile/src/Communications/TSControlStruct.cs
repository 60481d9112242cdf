namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// TSControlクラス
    /// </summary>
    /// <remarks>※モータードライブ(MotorDrive)に関する設定(各メソッド、各プロパティ)は取扱説明書を参照してください</remarks>
    public partial class TSControl : BaseControl, ITSControl
    {
    }
}
