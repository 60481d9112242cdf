namespace ObveDex.Mobile.Communications
{
    /// <summary>接続状態が変化したときのイベントハンドラ</summary>
    public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);

    /// <summary>測距状態が変化したときのイベントハンドラ</summary>
    public delegate void MsrDistEventHandler(object sender, MsrDistEventArgs e);

    /// <summary>測定条件が変化したときのイベントハンドラ</summary>
    public delegate void MsrConditionEventHandler(object sender, MsrConditionEventArgs e);

    /// <summary>補正条件が変化したときのイベントハンドラ</summary>
    public delegate void CorrConditionEventHandler(object sender, CorrConditionEventArgs e);

    /// <summary>バッテリー残量が低下または回復したときのイベントハンドラ</summary>
    public delegate void BatteryLevelWaningEventHandler(object sender, BatteryWaningEventArgs e);

    /// <summary>受信データがあったときのイベントハンドラ (the links' DataReceived)</summary>
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);
}
