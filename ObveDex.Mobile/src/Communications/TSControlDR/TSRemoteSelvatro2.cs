/*
 * Controls a total station over a serial port using framed text commands. Each outgoing command
 * gets three check digits, ETX and an optional CR or CR LF terminator appended. Each acknowledged
 * exchange is tried up to three times until an ACK frame with matching check digits comes back. A
 * background thread polls angles every angleUpdateIntervalField milliseconds while no distance
 * measurement runs. Distance measurements run on their own thread and repeat a measure request
 * until they are stopped or reach the averaging count. scopedLockField serialises port traffic,
 * fieldSycObject guards the shared measurement data in the base class, and Initialize starts the
 * poller that Release signals and joins.
 */
using System;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using System.IO.Ports;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// Subclass of TSRemoteBase that overrides its connection, settings, measurement and
    /// line-reading hooks for one command protocol. It uses the port object, the measurement
    /// structures and fieldSycObject, all inherited from the base.
    /// </summary>
    public class TSRemoteSelvatro2 : TSRemoteBase
    {
        #region 定数宣言
        // 角度自動監視間隔
        private const int UpdateAngInterval = 500;

        // タイムアウトの基本値
        private const int DefaultBaseTimeout = 2000;

        // ACKのコード
		private const Char ACK_CODE = (Char)0x06;

        // NCKのコード
		private const Char NCK_CODE = (Char)0x15;

        // CRのコード
		private const Char CR_CODE = (Char)0x0D;

        // LFのコード
        private const Char LF_CODE = (Char)0x0A;

        // ETXのコード
        private const Char ETX_CODE = (Char)0x03;

        // モータードライブスタンバイコマンド
        private const string MoterDriveStandbyCmd = "T30";

        // HR45度以内指定コマンド
        private const string SetHRCmd = "ZB4+";

        // 鉛直角直接読み取り指定コマンド
        private const string SetV0H = "ZB60";

        // 天頂0度指定コマンド
        private const string SetV0Z = "ZB61";

        // ターゲット設定コマンド(PR)
        private const string SetTargetPR = "ZBA0";

        // ターゲット設定コマンド(DR)
        private const string SetTargetDR = "ZBA1";

        // プリズム定数取得コマンド
        private const string GetPrismConstCmd = "ZP2";

        // プリズム定数設定コマンド
        private const string SetPrismConstCmd = "ZP1";

        // 距離測定開始コマンド
        private const string MeasureStartDistCmd = "C11";

        // 距離測定終了コマンド
        private const string MeasureStopDistCmd = "N";

        // 角度測定開始コマンド
        private const string MeasureStartAngleCmd = "C31";

        // 角度測定終了コマンド
        private const string MeasureStopAngleCmd = "N";

        // 方向角設定コマンド
        private const string SetHAngleCmd = "ZB1";

        // 普通測定コマンド
        private const string NormalMeasureStartDistCmd = "ZB22";

        // 精密測定コマンド
        private const string AccurateMeasureStartDistCmd = "ZB24";

        #endregion

        #region メンバ変数
        // 測距スレッド
        private Thread measureThreadField;

        // 角度自動更新スレッド
        private Thread anglePollingThreadField;

        // ポートから受信できた事を示すイベント
        private AutoResetEvent receivedDataEventField = new AutoResetEvent(false);

        // 測距をストップするかどうかの判定
        private bool measureStopField = false;

        // 角度自動更新が切断されたイベント
        private AutoResetEvent releaseEventField = new AutoResetEvent(false);

        // 角度自動更新をストップするかどうかの判定
        private bool endAngleUpdateField = false;

        // TS上で天頂角が使用不能になった場合にもtrueで返る(実装済みの?)ので、角度更新されたかをチェックする
        private ManualResetEvent angleDataReadyField = new ManualResetEvent(false);

        // underLockを定義したオブジェクト
        private Object scopedLockField = new Object();

        // 一つ文字を送信するのにかかる時間 (ms単位)
        private int WaitTimeForOneByteRead;
        #endregion

        /// <summary>
        /// These timeouts are in milliseconds and start at the 2000 ms default. Initialize
        /// overwrites them from BaseTimeout, so a later BaseTimeout change only takes effect at the
        /// next Initialize.
        /// </summary>
        private int TimeoutForCmdReceived = DefaultBaseTimeout;
        /// <summary>
        /// Used when reading the Q data frames of angle and distance readings, separately from the
        /// ACK wait.
        /// </summary>
        private int TimeoutForData = DefaultBaseTimeout;
        private int ReadyWaitTime = DefaultBaseTimeout;

        // コンストラクタ
        public TSRemoteSelvatro2()
        {
            // The base timeout and angle poll interval are seeded here so the poller has an
            // interval from its first cycle. The 10 ms per-character wait is recomputed in
            // Initialize only when a port object exists.
            baseTimeoutField = DefaultBaseTimeout;
            angleUpdateIntervalField = UpdateAngInterval;
            this.WaitTimeForOneByteRead = 10;
        }

        // LOGの出力
        private void WriteLog(string text)
        {
        }

        // 初期化処理
        protected override bool Initialize()
        {
            TimeoutForCmdReceived = this.BaseTimeout;
            TimeoutForData = this.BaseTimeout;
            ReadyWaitTime = this.BaseTimeout;

            if (null != commObjectField)
            {
                // The value derived from the port's baud rate becomes the sleep that CheckNextByte
                // uses when no trailing byte has arrived yet.
                this.WaitTimeForOneByteRead = CalcTwoByteSendTime(this.commObjectField.BaudRate);
            }

            // シグナルの初期化
            this.angleDataReadyField.Reset();
            // The release event and stop flag are cleared before the thread starts. A Set left
            // from an earlier Release would otherwise make PollingAngleData break out on its first
            // wait.
            this.releaseEventField.Reset();
            this.endAngleUpdateField = false;

            // 角度自動更新スレッドの開始
            anglePollingThreadField = new Thread(new ThreadStart(this.PollingAngleData));
            // Each Initialize creates a new polling thread. Release joins it and clears the field,
            // so Initialize and Release are expected to alternate.
            anglePollingThreadField.Start();

            return true;
        }

        // 接続チェック
        protected override bool CheckConnect()
        {
            try
            {
                // The standby command doubles as the connection probe. True means an ACK frame
                // with valid check digits arrived within three attempts.
                string mes = CreateSendMessage(MoterDriveStandbyCmd);
                this.WriteLog("TSRemoteSelvatro2::CheckConnect() [Write] Message" + mes);
                // With mode false a missing ACK returns false instead of throwing. Any port
                // exception is swallowed, and the method returns false.
                return this.SendRecvCommand_Lock(mes, false);
            }
            catch
            {
            }
            return false;
        }

        // TSにフィールド変数を反映する
        public override bool SynchronizeSettings(bool initInstrument, bool mode)
        {
            try
            {
                // HR mode, vertical zero direction, target type and prism constant are sent as
                // four separate acknowledged exchanges, in that order.
                this.SetHR();
                this.SetV0Direction(this.va0DirectionField);
                lock (base.fieldSycObject)
                {
                    TsMsrTargetType tType = this.targetTypeField;
                    Distance pConst = this.prismConstField;
                }
                this.SetTargetType(this.targetTypeField);
                this.SetPrismConst(this.prismConstField);
            }
            catch
            {
                // Only exceptions reach this point. Every setter passes mode false, so a command
                // that the instrument does not acknowledge after three tries still lets the method
                // return true.
                return false;
            }
            return true;
        }

        // 機械本体との切断を行う
        public override void Release()
        {
            base.Release();

            // 角度更新を終了にする
            this.endAngleUpdateField = true;
            // The flag and the event are set together. The event wakes a poller blocked in
            // WaitOne, and the flag stops a poller that is mid-cycle when it next checks the loop
            // condition.
            this.releaseEventField.Set();

            // 測距スレッドの終了を待つ
            if (this.measureThreadField != null)
            {
                // Both joins have a time limit. The measurement thread gets 500 ms, and the poller
                // gets one ACK timeout plus one interval, which is 2000 + 500 = 2500 ms with the
                // defaults. A thread still running after that is simply dropped from the field
                // below.
                this.measureThreadField.Join(UpdateAngInterval);
            }

            // 角度更新を切断できるまで、待つ
            if (null != this.anglePollingThreadField)
            {
                this.anglePollingThreadField.Join(TimeoutForCmdReceived + UpdateAngInterval);
            }

            // Clearing the thread fields, the flag and the event leaves the object ready for a
            // later Initialize.
            this.measureThreadField = null;
            this.anglePollingThreadField = null;
            this.endAngleUpdateField = false;
            this.releaseEventField.Reset();
        }

        // 方向角設定
        public override bool SetHAngle(Angle ha)
        {
            try
            {
                lock (base.fieldSycObject)
                {
                    if (this.haOffsetStationField != null)
                    {
                        // Readings add the station offset to HA, so the caller's angle is in that
                        // offset frame. The offset is subtracted here before the angle is sent to
                        // the instrument.
                        ha -= this.haOffsetStationField;
                    }
                }
                // The %d%m%s text is left-padded with zeros to seven characters by FormatZero. For
                // example, 1230 becomes 0001230, and the message is SetHAngleCmd, '+', those
                // digits and 'd'.
                string str = FormatZero(ha.Normalization().ToString("%d%m%s"), 7);

                // String形式で、プラスを付加
                string s = "+";

                string mes = CreateSendMessage(SetHAngleCmd + s + str + "d");
                this.WriteLog("TSRemoteSelvatro2::SetHAngle() [Write] Message = " + mes);
                if (this.SendRecvCommand_Lock(mes, false))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        // 距離測定開始
        public override bool MeasureStartDist(TsMsrMode msrMode)
        {
            // A running measurement is stopped first. MeasureStopDist joins its thread, so the new
            // thread does not overlap the old one.
            if (MeasureDistStatus.Measuring)
            {
                MeasureStopDist();
            }

            lock (base.fieldSycObject)
            {
                // aveSD is cleared so that no average from an earlier run remains visible until
                // MeasureStart publishes a new one.
                base.measureDistDataField.aveSD = Distance.DataEmpty;
            }

            // For prism targets, the target type and prism constant are sent again before every
            // measurement.
            if (TargetPrism)
            {
                this.SetTargetType(this.targetTypeField);
                this.SetPrismConst(this.prismConstField);
            }

            // Rapid mode has no command of its own and runs the normal measurement. Any other mode
            // starts no thread and returns false.
            switch (msrMode)
            {
                case TsMsrMode.MSR_ACCURATE:
                    this.measureThreadField = new Thread(new ThreadStart(this.AccurateMeasureStartDist));
                    this.measureThreadField.Start();
                    break;

                case TsMsrMode.MSR_NORMAL:
                case TsMsrMode.MSR_RAPID:
                    this.measureThreadField = new Thread(new ThreadStart(this.NormalMeasureStartDist));
                    this.measureThreadField.Start();
                    break;
                default:
                    return false;
            }
            return true;
        }

        // 普通測定
        private void NormalMeasureStartDist()
        {
            // Runs on the measurement thread. The start event is raised before the blocking
            // MeasureStart, and StopMsr is raised after it returns, whether the run finished, was
            // stopped or failed.
            string str = CreateSendMessage(NormalMeasureStartDistCmd);
            OnMsrDistChanged(MsrDistEventType.StartNormalMsr);
            MeasureStart(str);
            OnMsrDistChanged(MsrDistEventType.StopMsr);
        }

        // 精密測定
        private void AccurateMeasureStartDist()
        {
            // Same sequence as NormalMeasureStartDist, using the precise-mode command and start
            // event.
            string str = CreateSendMessage(AccurateMeasureStartDistCmd);
            OnMsrDistChanged(MsrDistEventType.StartAccMsr);
            MeasureStart(str);
            OnMsrDistChanged(MsrDistEventType.StopMsr);
        }

        // 測距開始
        private void MeasureStart(string command)
        {
            // Holding scopedLockField for the whole run keeps the poller and other locked
            // exchanges off the port. The nested SendRecvCommand_Lock calls re-enter the same
            // Monitor, which the owning thread is allowed to do.
            lock (this.scopedLockField)
            {
                try
                {
                    lock (this.fieldSycObject)
                    {
                        this.measureStopField = false;
                        this.measureDistStatusField.HasDistData = false;
                    }
                    if (this.commObjectField == null)
                    {
                        // A missing port is reported through OnInvalidOperation by the matching
                        // catch below.
                        throw new InvalidOperationException();
                    }
                    // Stale bytes are discarded so that the next ACK read belongs to this command.
                    this.commObjectField.DiscardInBuffer();
                    if (command == string.Empty)
                    {
                        return;
                    }
                    this.WriteLog("TSRemoteSelvatro2::MeasureStart() [Write] Message = " + command);
                    // The normal or precise mode command must be acknowledged. With mode true, a
                    // failed exchange throws InvalidOperationException, which ends in
                    // OnInvalidOperation.
                    if (!SendRecvCommand_Lock(command, true))
                    {
                        this.WriteLog("TSRemoteSelvatro2::MeasureStart() [Error] Response Error");
                        return;
                    }
                    int i = 0;
                    Distance totalDist = (Distance)0d;
                    // An averageCountField of 0 means measuring continues until measureStopField
                    // is set. Otherwise the loop runs until that many readings succeed. Failed
                    // readings do not count, so an unanswered target keeps the loop going until it
                    // is stopped.
                    while (!this.measureStopField && (base.averageCountField == 0 || i < base.averageCountField))
                    {
                        this.WriteLog("TSRemoteSelvatro2::MeasureStart() [Log] Measure Count = " + i.ToString());
                        if (this.SendMeasureCommand())
                        {
                            i++;
                            // Only successful readings add their SD to the running total, and only
                            // when averaging is on.
                            if (base.averageCountField != 0)
                            {
                                lock (this.fieldSycObject)
                                {
                                    totalDist += base.measureDistDataField.SD;
                                }
                            }
                        }
                    }
                    // An average is published only when the count was reached without a stop. For
                    // example, averageCountField 3 with readings of 10.000, 10.002 and 10.004 m
                    // gives an aveSD of 30.006 / 3 = 10.002 m.
                    if ((!this.measureStopField) && (0 < base.averageCountField))
                    {
                        lock (this.fieldSycObject)
                        {
                            base.measureDistDataField.aveSD = totalDist / (Distance)(double)base.averageCountField;
                        }
                        OnMsrDistChanged(MsrDistEventType.GetAveDist);
                    }
                    return;
                }
                catch (InvalidOperationException)
                {
                    OnInvalidOperation();
                    return;
                }
                catch (TimeoutException)
                {
                    this.WriteLog("TSRemoteSelvatro2::MeasureStart() [TimeoutException]");
                    return;
                }
                catch (Exception ex)
                {
                    this.WriteLog("TSRemoteSelvatro2::MeasureStart() [Exception] Exception Message = " + ex.Message);
                    return;
                }
            }
        }

        // データ測定コマンドの送信
        private bool SendMeasureCommand()
        {
            // Performs one reading. The measure request must be acknowledged, then the thread
            // blocks until the port raises DataReceived. It then reads a Q frame, checks its
            // digits and stores distance and angles from it.
            SerialDataReceivedEventHandler dataReceived = null;
            try
            {
                String command = CreateSendMessage(MeasureStartDistCmd);
                if (!this.SendRecvCommand_Lock(command, true))
                {
                    return false;
                }

                // The handler is attached only after the ACK exchange and detached right after the
                // wait. The finally block detaches it again if an exception skips that step, and
                // removing an absent handler from a .NET event has no effect.
                dataReceived = new SerialDataReceivedEventHandler(this.commObjectField_DataReceived);
                this.commObjectField.DataReceived += dataReceived;
                // WaitOne has no timeout here. It is released only by incoming data or by the Set
                // in MeasureStopDist.
                this.receivedDataEventField.WaitOne();
                this.commObjectField.DataReceived -= dataReceived;

                // A stop request also releases the wait, so the flag tells a stop apart from
                // incoming data before anything is read.
                if (this.measureStopField)
                {
                    return false;
                }
                String endSimbol = SelectEndSymbol();
                String resData = this.ReadLine("Q", endSimbol, this.TimeoutForData);
                this.WriteLog("TSRemoteSelvatro2::SendMeasureCommand() [Read] Message = " + resData);
                if (!this.CheckBCC(resData))
                {
                    return false;
                }

                // The expected layout is Q, a signed distance, 'm', unsigned vertical digits, then
                // signed horizontal digits. For example, Q+001234567m0901020+1234500 gives SD
                // +001234567, VA 0901020 and HA +1234500.
                Match ma = new Regex("[Q](?<SD>[+-][0-9]+)m(?<VA>[0-9]+)(?<HA>[+-][0-9]+)").Match(resData);
                if (ma.Success)
                {
                    String strSD = ma.Groups["SD"].Value;
                    String strVA = ma.Groups["VA"].Value;
                    String strHA = ma.Groups["HA"].Value;
                    lock (base.fieldSycObject)
                    {
                        base.measureDistDataField.SD = this.ConvertToDistance(strSD);
                        base.measureDistDataField.VA = this.ConvertToAngle(strVA);
                        base.measureDistDataField.HA = this.ConvertToAngle(strHA);
                        base.measureDistStatusField.HasDistData = true;
                        // The station offset is added to HA and the result normalised. Copying VA
                        // and HA into the angle data keeps angle readers consistent with the last
                        // distance reading.
                        if (base.haOffsetStationField != null)
                        {
                            Angle angle = base.measureDistDataField.HA + base.haOffsetStationField;
                            base.measureDistDataField.HA = angle.Normalization();
                        }
                        base.measureAngleDataField.VA = base.measureDistDataField.VA;
                        base.measureAngleDataField.HA = base.measureDistDataField.HA;
                    }
                    // Events are raised after the data lock is released.
                    OnAngleChanged();
                    OnMsrDistChanged(MsrDistEventType.GetDistData);
                    return true;
                }
                this.WriteLog("TSRemoteSelvatro2::SendMeasureCommand() [Error] Matching NG");
                return false;
            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException comes from the mode true ACK failure. Returning false
                // lets the measurement loop try again without counting the reading.
                return false;
            }
            catch (TimeoutException)
            {
                this.WriteLog("TSRemoteSelvatro2::SendMeasureCommand() [TimeoutException]");
                return false;
            }
            catch (Exception ex)
            {
                this.WriteLog("TSRemoteSelvatro2::SendMeasureCommand() [Exception] Exception Message = " + ex.Message);
                return false;
            }
            finally
            {
                if (dataReceived != null)
                {
                    this.commObjectField.DataReceived -= dataReceived;
                }
            }
        }

        private void commObjectField_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Runs on the port's event thread. The AutoResetEvent releases one waiter and then
            // resets itself.
            this.receivedDataEventField.Set();
        }

        // 距離測定中止
        public override bool MeasureStopDist()
        {
            // 測定中なら処理する。測定終了のイベントはイベントの末尾で行う
            if (base.MeasureDistStatus.Measuring)
            {
                // 測定処理中断命令発信
                this.measureStopField = true;

                // イベント情報を外部に渡す
                this.receivedDataEventField.Set();

                // スレッドの終了を待つ
                this.measureThreadField.Join();

                // Nコマンド送信
                string mes = CreateSendMessage(MeasureStopDistCmd);
                WriteLog("TSRemoteSelvatro2::MeasureStopDist() [Write] Message" + mes);
                // N is sent only after the measurement thread has ended, so it cannot interleave
                // with a reading exchange. If N is not acknowledged, OnInvalidOperation is raised
                // and the standby command is skipped.
                if (!this.SendRecvCommand_Lock(mes, false))
                {
                    OnInvalidOperation();
                    return false;
                }

                // 停止指定コマンド送信
                mes = CreateSendMessage(MoterDriveStandbyCmd);
                WriteLog("TSRemoteSelvatro2::MeasureStopDist() [Write] Message" + mes);
                // The standby exchange's result is not checked before StopMsr is raised.
                this.SendRecvCommand_Lock(mes, false);
                OnMsrDistChanged(MsrDistEventType.StopMsr);
            }

            return false;
        }

        // ユーザー指定のコマンドの送信
        public override void SendUserCommand(String command)
        {
            // User text gets the same check digits and terminator but no ACK wait. Nothing is sent
            // when no port object exists.
            this.SendCommand(CreateSendMessage(command));
        }

        // データ受信ハンドラの登録
        public void RegistDataReceivedEventHandler(SerialDataReceivedEventHandler hander)
        {
            // Registering under scopedLockField waits for any exchange in progress to finish
            // first.
            lock (this.scopedLockField)
            {
                this.commObjectField.DataReceived += hander;
            }
        }

        // データ受信ハンドラの登録削除
        public void ReleaseDataReceivedEventHander(SerialDataReceivedEventHandler hander)
        {
            lock (this.scopedLockField)
            {
                this.commObjectField.DataReceived -= hander;
            }
        }

        // 角度データの自動更新
        private void PollingAngleData()
        {
            // The first wait is 1 ms so the first poll happens right after the thread starts.
            // Every later wait uses the configured interval.
            int intervalTime = 1;

            // 角度情報更新ループ
            while (this.endAngleUpdateField == false)
            {
                // 切断通知を受け取るまで待つ
                if (this.releaseEventField.WaitOne(intervalTime, false))
                {
                    break;
                }

                bool measuring;
                lock (base.fieldSycObject)
                {
                    // The measuring state is read once under the data lock. Polling is skipped for
                    // this cycle while a distance measurement owns the port.
                    measuring = base.measureDistStatusField.Measuring;
                }

                // 測定中では無いかつ、角度更新が許可されているなら
                if (measuring == false && angleUpdateEnabledField)
                {
                    // ロックする
                    lock (this.scopedLockField)
                    {
                        // ロックした後、ポートが測定中か切断されているかをチェック
                        try
                        {
                            if (null == this.commObjectField)
                            {
                                throw new InvalidOperationException();
                            }
                            // The unlocked SendRecvCommand is used below because scopedLockField
                            // is already held here. Its mode true failure throws into the general
                            // catch, so a missed ACK only skips this cycle.
                            this.commObjectField.DiscardInBuffer();
                            // 受信文字列の初期化
                            string resData = string.Empty;

                            // 角度測定開始命令フォーマットの作成
                            String mes = CreateSendMessage(MeasureStartAngleCmd);

                            // 命令送信
                            // ※どっかでエラーが出たら、例外を吐けば良い
                            if (SendRecvCommand(mes, true))
                            {
                                // 受信データの取得
                                String endSimbol = SelectEndSymbol();
                                resData = this.ReadLine("Q", endSimbol, TimeoutForData);
                                WriteLog("TSRemoteSelvatro2::PollingAngleData() [Read] Message " + resData);

                                // BCCの末尾3文字で正誤を判定
                                if (this.CheckBCC(resData))
                                {
                                    // Angle-only frames have no distance part: Q, unsigned
                                    // vertical digits, then signed horizontal digits, for example
                                    // Q0901020+1234500.
                                    Match m = new Regex("[Q](?<VA>[0-9]+)(?<HA>[+-][0-9]+)").Match(resData);
                                    if (m.Success)
                                    {
                                        String strVA = m.Groups["VA"].Value;
                                        String strHA = m.Groups["HA"].Value;
                                        Angle va = this.ConvertToAngle(strVA);
                                        Angle ha = this.ConvertToAngle(strHA);
                                        bool notify = false;
                                        // notify is set only when VA or HA differs from the stored
                                        // values, so OnAngleChanged fires once per change and
                                        // outside the lock. angleDataReadyField is set after every
                                        // parsed frame, changed or not.
                                        lock (this.fieldSycObject)
                                        {
                                            if (this.haOffsetStationField != null)
                                            {
                                                ha = ha + this.haOffsetStationField;
                                                ha = ha.Normalization();
                                            }
                                            // データの切り替わりを検出したらイベント使用
                                            if (base.measureAngleDataField.VA != va || base.measureAngleDataField.HA != ha)
                                            {
                                                base.measureAngleDataField.VA = va;
                                                base.measureAngleDataField.HA = ha;
                                                notify = true;
                                            }
                                        }

                                        this.angleDataReadyField.Set();

                                        if (notify)
                                        {
                                            OnAngleChanged();
                                        }

                                        angleGetField = true;

                                    }
                                    else
                                    {
                                        this.WriteLog("TSRemoteSelvatro2::PollingAngleData() [Error] Matching NG");
                                    }
                                }
                            }
                        }
                        catch (TimeoutException)
                        {
                            // A timeout or other error is logged. The loop then waits the interval
                            // and tries again.
                            this.WriteLog("TSRemoteSelvatro2::PollingAngleData() [TimeoutException]");
                        }
                        catch (Exception ex)
                        {
                            this.WriteLog("TSRemoteSelvatro2::PollingAngleData() [Exception] Exception Message = " + ex.Message);
                        }
                    }
                }

                // 角度出力間隔に変更
                intervalTime = this.angleUpdateIntervalField;
            }
        }

        // 行の取得
        protected override string ReadLine(String startSymbol, String endSymbol, int timeout)
        {
            // After the base read, one more byte is examined. With no terminator configured, a
            // trailing CR rejects the line, and with CR configured, a trailing LF does. A rejected
            // line comes back empty, which CheckBCC and CheckResponse then fail. With CRLF
            // configured, no extra byte is checked.
            var res = base.ReadLine(startSymbol, endSymbol, timeout);
            if (TerminalEnabled == TSControl.TerminalType.None)
            {
                if (!this.CheckNextByte((Int32)CR_CODE))
                    return string.Empty;
            }
            else if (TerminalEnabled == TSControl.TerminalType.CR)
            {
                if (!this.CheckNextByte((Int32)LF_CODE))
                    return string.Empty;
            }
            return res;
        }

        //　次のコードが引数に一致するかどうかの確認
		private Boolean CheckNextByte(Int32 iNGCode)
        {
            // If nothing is waiting, the method sleeps once for WaitTimeForOneByteRead and looks
            // again. A byte arriving later is not examined. Any byte read here is consumed even
            // when it does not match the given code.
            if (this.commObjectField.BytesToRead != 0)
            {
                // 次のバイトがNGコード(CR)ならエラー
                var readed = this.commObjectField.ReadByte();
                if (readed == iNGCode)
                {
                    return false;
                }
            }
            else
            {
                Thread.Sleep(this.WaitTimeForOneByteRead);
                if (this.commObjectField.BytesToRead != 0)
                {
                    // 次のバイトがNGコードならエラー
                    var readed = this.commObjectField.ReadByte();
                    if (readed == iNGCode)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        // 送信用メッセージの作成
        private String CreateSendMessage(String command)
        {
            string mes = string.Empty;

            // For command N, whose character code is 78, the message is N078 followed by ETX, plus
            // CR or CR LF depending on TerminalEnabled.
            mes = command + this.CreateBCCString(command) + ETX_CODE.ToString();

            if (TerminalEnabled == TSControl.TerminalType.CRLF)
            {
                mes += CR_CODE.ToString() + LF_CODE.ToString();
            }
            else if (TerminalEnabled == TSControl.TerminalType.CR)
            {
                mes += CR_CODE.ToString();
            }

            return mes;
        }

        // BCCのの計算
        private String CreateBCCString(String command)
        {
            byte bbc = 0;
            foreach (Char chac in command.ToCharArray(0, command.Length))
            {
                // XORs the low byte of each character, then formats the result as three decimal
                // digits from 000 to 255. For example, T30 gives 84 XOR 51 = 103, then 103 XOR 48
                // = 87, so the digits are 087.
                bbc = (byte)(((byte)chac) ^ bbc);
            }
            return String.Format("{0:000}", bbc);
        }

        // ACKの送信
        private void SendAck()
        {
            this.SendCommand(CreateSendMessage(ACK_CODE.ToString()));
        }

        // BCCのを確認する
        private bool CheckBCC(String receivedData)
        {
            // 終端記号を調べる
            int indexEndOfMessage = receivedData.IndexOf(ETX_CODE);

            // 終端記号がみつからなかったら以下の計算で補関する
            if (indexEndOfMessage < 0)
            {
                // With no ETX present, the whole string is treated as content and the last three
                // characters are taken as the check digits.
                indexEndOfMessage = receivedData.Length;
            }

            // 終端記号までの文字列を見て4文字より前にいる場合
            if (indexEndOfMessage < 4)
            {
                // At least one content character plus three digits is required. Shorter input,
                // including the empty string, fails.
                return false;
            }

            // 終端記号から3文字の範囲のBCCコードの計算
            string validateCode = receivedData.Substring(indexEndOfMessage - 3, 3);
            // For example, N078 followed by ETX has ETX at index 4. The digits taken are 078, and
            // the XOR of N is also 078, so the check passes.
            string truthCode = this.CreateBCCString(receivedData.Substring(0, indexEndOfMessage - 3));

            // 三文字を比較して判定する
            return (validateCode == truthCode);
        }

        // 要求に対して応答が正しかったかどうかの確認
        private Boolean CheckResponse()
        {
            // A positive reply must equal ACK followed by ACK's own check digits. ACK is 0x06, so
            // the expected text is ACK then 006. Any other result returns false and lets
            // SendRecvCommand retry.
            String endSimbol = this.SelectEndSymbol();
            String resData = this.ReadLine(ACK_CODE.ToString(), endSimbol, this.TimeoutForCmdReceived);
            String resCode = ACK_CODE.ToString() + CreateBCCString(ACK_CODE.ToString());
            if (string.Compare(resData, resCode) == 0)
            {
                this.WriteLog("TSRemoteSelvatro2::CheckResponse() [Success] Response OK");
                return true;
            }
            this.WriteLog("TSRemoteSelvatro2::CheckResponse() [Error] Response Error");
            return false;
        }

        // 終端記号の取得
        private String SelectEndSymbol()
        {
            String endSimbol;

            // The end symbol always starts with ETX and then follows the configured terminator,
            // matching what CreateSendMessage appends.
            if (TerminalEnabled == TSControl.TerminalType.CRLF)
            {
                // データの終端記号を生成(ETX + CR LF)
                endSimbol = ETX_CODE.ToString() + CR_CODE.ToString() + LF_CODE.ToString();
            }
            else if (TerminalEnabled == TSControl.TerminalType.CR)
            {
                 // データの終端記号を生成(ETX + CR)
                endSimbol = ETX_CODE.ToString() + CR_CODE.ToString();
            }
            else
            {
                // データの終端記号を生成(ETX)
                endSimbol = ETX_CODE.ToString();
            }

            return endSimbol;
        }

        // 先頭の不足の0埋め文字列の作成
        private String FormatZero(String s, int len)
        {
            // Strings already at len characters or longer are returned unchanged. A leading minus
            // stays in front, so -1230 with len 7 becomes -001230.
            if( s.Length < len )
            {
                if (s[0] == '-')
                {
                    s = s.Substring(1);
                    s = "-" + "00000000000".Substring(0, len - s.Length - 1) + s;
                }
                else
                {
                    s = "00000000000".Substring(0, len - s.Length) + s;
                }
            }
            return s;
        }

        // 文字列から距離に変換する
        private Distance ConvertToDistance(String value)
        {
            // The first six characters become the whole metres and the rest the decimals. For
            // example, +001234567 becomes +00123.4567 and is parsed in metres.
            return Distance.Parse(value.Substring(0, 6)+"."+value.Substring(6, value.Length-6), DistanceUnit.Meter);
        }

        // 文字列から角度に変換する
        private Angle ConvertToAngle(String value)
        {
            // 文字列から角度に変換する
            if (new Regex("[+-]+").Match(value).Success)
            {
                return Angle.Parse(value.Substring(0, 4)+"-"+value.Substring(4, value.Length-4), AngleUnit.DMS);
            }
            else
            {
                return Angle.Parse(value.Substring(0, 3) + "-" + value.Substring(3, value.Length - 3), AngleUnit.DMS);
            }
        }

        // HR4°5（距離角度）対応の指示
        private void SetHR()
        {
            string mes = CreateSendMessage(SetHRCmd);
            // The result is not checked. With mode false, an unacknowledged command only returns
            // false.
            this.SendRecvCommand_Lock(mes, false);
        }

        // 天頂角の0度位置の指定
        private void SetV0Direction(AngleV0Direction v0dir)
        {
            string mes;
            if (v0dir == AngleV0Direction.Horizontal)
            {
                mes = CreateSendMessage(SetV0H);
            }
            else
            {
                mes =  CreateSendMessage(SetV0Z);
            }
            // Any direction other than Horizontal sends the zenith-zero command.
            this.SendRecvCommand_Lock(mes, false);
        }

        // プリズム定数の設定
        private void SetPrismConst(Distance psmConst)
        {
            // The constant is converted to whole millimetres, with the int cast truncating toward
            // zero. Only values from -98 to 98 are sent, each as a sign and two digits: 7 mm goes
            // out as SetPrismConstCmd+07 and -30 mm as SetPrismConstCmd-30. Out-of-range values
            // send nothing.
            int ps = (int)(double)(psmConst * (Distance)1000d);
            if (-99 < ps && ps < 99)
            {
                String mes;
                if (0 <= ps)
                {
                    mes = CreateSendMessage(SetPrismConstCmd +"+"+ ps.ToString("D2"));
                }
                else
                {
                    mes = CreateSendMessage(SetPrismConstCmd +"-"+ (-ps).ToString("D2"));
                }

                this.SendRecvCommand_Lock(mes, false);
            }
        }

        // プリズム定数の取得
        private Distance GetPrismConst()
        {
            String mes = CreateSendMessage(GetPrismConstCmd);
            for (int i = 0; i < 3; i++)
            {
                lock (this.scopedLockField)
                {
                    if (this.SendRecvCommand(mes, false))
                    {
                        String endSimbol = this.SelectEndSymbol();
                        String resData = this.ReadLine("Q", endSimbol, this.TimeoutForData);
                        if (this.CheckBCC(resData))
                        {
                            int ps = int.Parse(resData.Substring(1, 3));
                            if (-99 < ps && ps < 99)
                            {
                                return (Distance)((double)ps / 1000);
                            }
                        }
                    }
                }
            }
            throw new InvalidOperationException();
        }

        // ターゲットタイプの設定
        private void SetTargetType(TsMsrTargetType target)
        {
            String mes;
            // Any target type other than PR sends the DR command.
            if (target == TsMsrTargetType.PR)
            {
                mes = CreateSendMessage(SetTargetPR);
            }
            else
            {
                mes = CreateSendMessage(SetTargetDR);
            }
            this.SendRecvCommand_Lock(mes, false);
        }

        // 天頂角0度位置の設定
        public override AngleV0Direction VA0Direction
        {
            set
            {
                // Only a real change is sent to the instrument. The send happens after
                // fieldSycObject is released, so the port exchange does not hold the data lock.
                bool changed = false;
                lock (base.fieldSycObject)
                {
                    if (base.va0DirectionField != value)
                    {
                        changed = true;
                        base.va0DirectionField = value;
                    }
                }
                if (changed)
                {
                    this.SetV0Direction(value);
                }
            }
        }

        private bool SendCommand(string command)
        {
            // With no port object, nothing is written and false is returned.
            return (this.commObjectField != null ? this.commObjectField.WriteEx(command) : false);
        }

        private bool SendRecvCommand_TryCatch(string command, bool mode)
        {
            bool flag = false;
            try
            {
                flag = this.SendRecvCommand_Lock(command, mode);
            }
            catch
            {
            }
            return flag;
        }

        /// <summary>
        /// For callers that do not already hold the port lock. The mode check runs after the lock
        /// is released, so any exception is thrown without holding it.
        /// </summary>
        private bool SendRecvCommand_Lock(string command, bool mode)
        {
            var res = false;
            lock (this.scopedLockField)
            {
                res = this.SendRecvCommand(command);
            }
            ThrowInvalidOperationExxception(res, mode);
            return res;
        }

        /// <summary>
        /// Unlocked variant for callers that already hold scopedLockField, such as the poller.
        /// </summary>
        private bool SendRecvCommand(string command, bool mode)
        {
            var res = this.SendRecvCommand(command);
            ThrowInvalidOperationExxception(res, mode);
            return res;
        }

        /// <summary>
        /// Makes at most three send-and-read attempts and stops at the first matching ACK. A write
        /// that fails or gets the wrong reply simply counts as one attempt.
        /// </summary>
        private bool SendRecvCommand(string command)
        {
            bool flag = false;
            for (int i = 0; i < 3; i++)
            {
                if (this.SendCommand(command) && this.CheckResponse())
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        private void ThrowInvalidOperationExxception(bool success, bool mode)
        {
            // mode true turns a failed exchange into InvalidOperationException, which the
            // measurement paths use to abort. mode false leaves the caller to check the returned
            // false.
            if (!success && mode)
            {
                throw new InvalidOperationException();
            }
        }
    }
}
