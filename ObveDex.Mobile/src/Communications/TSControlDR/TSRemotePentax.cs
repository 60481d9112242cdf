/*
 * Drives a total station over a serial link with short text commands, keeping angles, distances
 * and atmospheric/prism settings in step with the shared state held in the base class. A
 * background thread polls horizontal and vertical angles every interval, and a separate thread per
 * distance measurement requests slope-distance data and can average several shots. Settings such
 * as the horizontal angle and the temperature, pressure and prism constant are written by first
 * switching the instrument's mode and then sending a data payload. Every serial exchange is
 * serialized by scopedLockField, while fieldSycObject guards the measured values that other
 * threads read. Initialize must run before polling starts, and Release stops both threads.
 */
using System;
using System.IO.Ports;
using System.Text.RegularExpressions;
using ObveDex.Mobile.Common;
using System.Linq;
using System.Threading;


namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// TSRemotePentaxクラス
    /// </summary>
    public class TSRemotePentax : TSRemoteBase
    {
        #region [Attribute Definition]
        /// <summary>
        /// Besides pacing angle polls, this value also caps Release's wait for the measure thread
        /// and sets the pause in SendDataCommand.
        /// </summary>
        private const int UpdateAngInterval = 500;     // 角度取得のポーリング間隔[ms]
        /// <summary>
        /// Applied as the base timeout in the constructor and restored as the request timeout after
        /// each measurement run.
        /// </summary>
        private const int DefaultBaseTimeout = 2000;     // TSへの問い合わせコマンド処理の初期値[ms]

        /// <summary>
        /// Single-character commands as used below: "a" fetches measured data, "e" fetches angles,
        /// "f" fetches temperature/pressure/prism settings, "h" ends a measurement, "l" is mode
        /// control, "p" prefixes a mode-change request and "q" requests the switch before a data
        /// payload.
        /// </summary>
        private const string GetType1dataCmd = "a";
        private const string GetType5dataCmd = "e";
        private const string GetType6dataCmd = "f";
        protected const string EndDataCmd = "h";
        private const string ModeControlCmd = "l";
        private const string ChangeModeRequestCmd = "p";
        private const string RequestCmd = "q";
        private const string NormalMeasureStartDistCmd = "?0";
        private const string AccrateMeasureStartDistCmd = "?0";
        private const string SetPrsmCmd = "20";
        private const string SetAngleCmd = "60";
        private const string Set0AngleCmd = "=0";
        private const string SetAverageCountCmd = ";0";
        private const string InputModeCmd = ";0";          // モード制御
        private const string ConstMeasureModeCmd = ">4";         // 測定モード

        /// <summary>
        /// SendRecvCommand compares only the last character of a reply line against these codes:
        /// "m" acknowledges mode control and "q", and "i" acknowledges mode changes, data payloads
        /// and the end command.
        /// </summary>
        protected const string ResponseCode = "m";
        protected const string ResponseSuccess = "i";
        /// <summary>
        /// ASCII ETX, appended to every data payload (angle set and prism/atmosphere set).
        /// </summary>
        protected const Char EXT_CODE = (Char)0x03;

        /// <summary>
        /// Started by Initialize and stopped by Release through endAngleUpdateField and
        /// releaseEventField.
        /// </summary>
        private Thread anglePollingThreadField = null;     // 角度ポーリングスレッド
        /// <summary>
        /// Read by the measure loop and by SendMessageCommand after its wait; set by
        /// MeasureStopDist and cleared at the start of each MeasureStart.
        /// </summary>
        protected bool measureStopField = false;           // 測定中止要求時はTRUE, 距離データ取得時はFALSE
        private bool endAngleUpdateField = false;          // TRUE: 角度取得スレッド終了要求
        private Thread measureThreadField = null;          // 測定スレッド
        #endregion

        #region [Constructor]
        public TSRemotePentax()
        {
            base.baseTimeoutField = DefaultBaseTimeout;
            base.angleUpdateIntervalField = UpdateAngInterval;
        }
        #endregion


        /// <summary>
        /// Auto-reset, so each Set releases one wait in SendMessageCommand; it is set by the serial
        /// DataReceived handler or by MeasureStopDist to abort the wait.
        /// </summary>
        protected AutoResetEvent receivedDataEventField = new AutoResetEvent(false);

        /// <summary>
        /// Signalled by Release so the polling thread leaves its interval wait at once instead of
        /// sleeping out the interval.
        /// </summary>
        private AutoResetEvent releaseEventField = new AutoResetEvent(false);

        /// <summary>
        /// MeasureStart temporarily lowers the request timeout to 1000 ms and resets it in its
        /// finally block.
        /// </summary>
        protected int TimeoutForRequestCmd = DefaultBaseTimeout;    // 各種設定系コマンド送信時の応答待ち受けタイムアウト値[ms]
        protected int TimeoutForGetDataCmd = DefaultBaseTimeout;    // データ取得コマンド送信時の応答待ち受けタイムアウト値[ms]

        /// <summary>
        /// Held for every command/response exchange so the polling thread, the measure thread and
        /// setting calls never interleave bytes on the port; nested acquisition by the same thread
        /// is allowed by C# lock.
        /// </summary>
        private Object scopedLockField = new Object();

        /// <summary>
        /// Manual-reset event set by every successfully parsed angle reply; CheckConnect resets it
        /// first so that only a fresh reply counts.
        /// </summary>
        private ManualResetEvent angleDataReadyField = new ManualResetEvent(false);

        /// <summary>
        /// Maximum time CheckConnect waits for the polling thread to deliver an angle.
        /// </summary>
        const int ReadyWaitTime = 2000;


        #region [Public Method]
        #region デバッグ用 Write Log

        protected void WriteLog(string text)
        {

        }
        #endregion

        /// <summary>
        /// Resets both events and the stop flag before starting a new polling thread, so a previous
        /// Release cannot leave the new thread pre-signalled; always returns true.
        /// </summary>
        protected override bool Initialize()
        {
            // ペンタックスの場合、送信後応答が遅い
            TimeoutForRequestCmd = base.BaseTimeout;                   // ここで送信するコマンドは、TS側で１秒はかかる
            TimeoutForGetDataCmd = base.BaseTimeout;                   // データを取り出す
            angleDataReadyField.Reset();
            releaseEventField.Reset();                                // リリース要求要求イベントをリセット
            endAngleUpdateField = false;

            // 角度取得スレッドを起動する
            anglePollingThreadField = new Thread(this.PollingAngleData);
            anglePollingThreadField.Start();

            return true;
        }


        /// <summary>
        /// Checks the link indirectly: forces angle polling on, then waits up to ReadyWaitTime for
        /// the polling thread to parse a reply, so the result depends on that thread running.
        /// </summary>
        protected override bool CheckConnect()
        {
            // The caller's angle-update setting is restored in finally whatever the outcome.
            bool   bAngleCheckMode = angleUpdateEnabledField;
            bool   returnValue = false;

            try
            {
                angleUpdateEnabledField = true;
                angleDataReadyField.Reset();
                returnValue = angleDataReadyField.WaitOne(ReadyWaitTime, false);
            }
            catch
            {
                return false;
            }
            finally
            {
                angleUpdateEnabledField = bAngleCheckMode;
            }

            return returnValue;
        }


        /// <summary>
        /// ペンタックスの同期は親クラスであるTSRemoteBaseに移動
        /// </summary>
        /// <param name="initInstrument"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool SynchronizeSettings(bool initInstrument, bool mode)
        {
            // For the Pentax2 protocol no comparison is made and the settings count as
            // synchronized.
            if (this.InstInformation.Protocol == TSControl.TSProtocolType.Pentax2)
            {
                return true;
            }

            // The values start empty; if GetPrismConst fails they stay empty and the check below
            // returns false.
            Temperature tempInTs = Temperature.DataEmpty;
            Pressure pressInTs = Pressure.DataEmpty;
            Distance prismInTs = Distance.DataEmpty;

            // 現在のTSに格納されているプリズム定数情報を取得する            
            GetPrismConst(ref tempInTs, ref pressInTs, ref prismInTs);

            if (tempInTs.HasValue == false || pressInTs.HasValue == false || prismInTs.HasValue == false)
            {
                return false;
            }

            bool changed = false;
            // Each of the three values is compared through RoundCalc, so differences below its
            // rounding do not count as a change.
            if (RoundCalc.Compare(this.PrismConst, prismInTs) != 0)
            {
                changed = true;
            }

            if (RoundCalc.Compare(this.Pressure, pressInTs) != 0)
            {
                changed = true;
            }

            if (RoundCalc.Compare(this.Temperature, tempInTs) != 0)
            {
                changed = true;
            }

            if (changed)
            {
                // Only the values that differ are recorded, each as local value and instrument
                // value, for DoYouSetValuesInTS to decide on.
                DoYouSetData syncDataForRecorder = new DoYouSetData();

                if (RoundCalc.Compare(this.PrismConst, prismInTs) != 0)
                {
                    syncDataForRecorder.SetPrismConst(this.PrismConst, prismInTs);
                }

                if (RoundCalc.Compare(this.Temperature, tempInTs) != 0)
                {
                    syncDataForRecorder.SetTemperature(this.Temperature, tempInTs);
                }

                if (RoundCalc.Compare(this.Pressure, pressInTs) != 0)
                {
                    syncDataForRecorder.SetPressure(this.Pressure, pressInTs);
                }

                // A false status means neither side's values are accepted, and the method reports
                // failure; SyncData is stored in either case.
                bool status = DoYouSetValuesInTS(syncDataForRecorder);

                this.SyncData = syncDataForRecorder;

                if (status)             // データを使用する場合
                {
                    // When mode is true, writing the local values to the instrument is forced
                    // regardless of the decision made above.
                    if (mode)                           // AppDR.SurveyON(false)モードの場合
                    {
                        syncDataForRecorder.UseDataRecorder = mode;
                    }

                    if (syncDataForRecorder.UseDataRecorder)            // 取り込んだデータをTSに設定する場合
                    {
                        // Writes this object's temperature, pressure and prism constant to the
                        // instrument through the mode-change and data sequence.
                        if (!SetPrismConst())
                        {
                            // 失敗した場合、外部面に通知する
                            return false;
                        }
                    }
                    else                                                 // 取り込んだデータはTSに設定しない
                    {
                        // Otherwise the instrument's values are adopted locally, so both sides
                        // agree without writing to the instrument.
                        this.PrismConst = prismInTs;
                        this.Temperature = tempInTs;
                        this.Pressure = pressInTs;
                    }
                }
                else                                                    // データを使用しない場合
                {
                    // 失敗した場合、外部面に通知する
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stops the threads with bounded waits and then clears the stop flag and release event so
        /// that a later Initialize starts clean.
        /// </summary>
        public override void Release()
        {
            base.Release();

            endAngleUpdateField = true;

            // Wakes the polling thread from its interval wait so it sees the stop request
            // immediately.
            this.releaseEventField?.Set();     // 角度取得スレッドに通知

            // スレッド終了待ち        
            if (measureThreadField != null)
            {
                measureThreadField.Join(UpdateAngInterval);
                measureThreadField = null;
            }

            // スレッド終了待ち        
            if (anglePollingThreadField != null)
            {
                // Allows time for one in-flight reply to time out plus one polling interval before
                // giving up on the polling thread.
                anglePollingThreadField.Join(TimeoutForRequestCmd + UpdateAngInterval);
                anglePollingThreadField = null;
            }

            endAngleUpdateField = false;
            releaseEventField.Reset();
        }

        /// <summary>
        /// Converts the requested angle from station coordinates to instrument coordinates by
        /// removing the station offset, then sends either the zero-set command or a set-angle
        /// command followed by a DMS payload.
        /// </summary>
        public override bool SetHAngle(Angle ha)
        {
            lock (fieldSycObject)
            {
                if (haOffsetStationField.HasValue)
                {
                    // Inverse of the offset added in PollingAngleDataMain and SetMeasureDataMain,
                    // so a value read back matches the requested one.
                    ha = (ha - haOffsetStationField).Normalization();
                }
            }
            ha = RoundCalc.Round(ha);       // 角度調整に設定する座標値が0.0001°単位に丸める（全計測系共通）
            // Zero has its own command ("p=0") and needs no data payload.
            if (ha == 0)
            {
                // Set0度
                // =0
                return RequestChangeMode(Set0AngleCmd);
            }
            else lock (scopedLockField)
            {
                // The lock is held across the mode change and the payload so the polling thread
                // cannot send its query in between.
                if (!RequestChangeMode(SetAngleCmd))
                {
                    return false;
                }
                // WP-9000用、degをDMSにして、送信を行う
                // 0000.M.SSで送信する
                string setValue = string.Format("{0:0000}.{1}.{2}", (int)ha.ToDegree(),
                    ha.ToString("%m"), ha.ToString("%s"));
                // The payload starts with whole degrees padded to four digits, then minutes and
                // seconds as Angle.ToString renders "%m" and "%s"; 12 degrees gives "HHD +0012."
                // followed by those parts and ETX.
                string command = "HHD +" + setValue + EXT_CODE.ToString();

                return SendDataCommand(command);
            }
        }

        /// <summary>
        /// Stops any running measurement, clears the previous average, pushes the prism settings if
        /// a prism target is used, then starts a worker thread; returns as soon as the thread
        /// starts, and results arrive through events.
        /// </summary>
        public override bool MeasureStartDist(TsMsrMode msrMode)
        {
            if (this.MeasureDistStatus.Measuring == true)       // 測距中なら終わる
            {
                MeasureStopDist();
            }

            lock (fieldSycObject)
            {
                // Cleared first so listeners never see an average left over from an earlier run.
                this.measureDistDataField.aveSD = Distance.DataEmpty;
            }

            // 測定結果にプリズム定数はないので、プリズムに変更されていなければ、送らない
            if (TargetPrism == true && SetPrismConst() == false)
            {
                return false;                       // プリズム定数を設定できなければ終了する
            }

            // Rough and normal use the same worker; any other mode starts nothing and returns
            // false.
            switch (msrMode)
            {
                case TsMsrMode.MSR_ACCURATE:        // 高精度計測

                    measureThreadField = new Thread(AccurateMeasureStartDist);
                    measureThreadField.Start();

                    break;

                case TsMsrMode.MSR_ROUGH:           // 簡易計測
                case TsMsrMode.MSR_NORMAL:          // 通常計測

                    measureThreadField = new Thread(NormalMeasureStartDist);
                    measureThreadField.Start();

                    break;

                default:

                    return false;
            }

            return true;
        }

        /// <summary>
        /// Raises the start and stop events around one blocking measure run; the two wrappers
        /// differ only in the start event type they raise.
        /// </summary>
        private void NormalMeasureStartDist()
        {
            OnMsrDistChanged(MsrDistEventType.StartNormalMsr);

            MeasureStart(NormalMeasureStartDistCmd);     // 通常観測モードで計測を開始する

            OnMsrDistChanged(MsrDistEventType.StopMsr);
        }

        private void AccurateMeasureStartDist()
        {
            OnMsrDistChanged(MsrDistEventType.StartAccMsr);

            MeasureStart(AccrateMeasureStartDistCmd);    // 高精度観測モードで計測を開始する

            OnMsrDistChanged(MsrDistEventType.StopMsr);
        }

        /// <summary>
        /// Sets the stop flag, then signals the receive event so a measure thread blocked in
        /// SendMessageCommand wakes and returns, and waits for it without a timeout.
        /// </summary>
        public override bool MeasureStopDist()
        {
            if (this.MeasureDistStatus.Measuring)       // 距離測定中であれば通知する -> 角度取得時はEventをリセットしておく
            {
                this.measureStopField = true;           // 測定中止要求

                receivedDataEventField?.Set();

                if (measureThreadField != null)
                {
                    measureThreadField.Join();
                }

                OnMsrDistChanged(MsrDistEventType.StopMsr);     // 終了することを知らせる
            }

            return true;
        }

        /// <summary>
        /// Pending input is discarded first so the next read sees only the reply to this command.
        /// </summary>
        public override void SendUserCommand(string command)
        {
            commObjectField.DiscardInBuffer();

            SendCommand(command);
        }

        /// <summary>
        /// Changes to the handler list are made under the serial lock so they cannot overlap a
        /// command exchange.
        /// </summary>
        public void RegistDataReceivedEventHandler(SerialDataReceivedEventHandler hander)
        {
            lock (scopedLockField)
            {
                commObjectField.DataReceived += hander;
            }
        }
        public void ReleaseDataReceivedEventHander(SerialDataReceivedEventHandler hander)
        {
            lock (scopedLockField)
            {
                commObjectField.DataReceived -= hander;
            }
        }
        #endregion


        #region [Private Method]
        /// <summary>
        /// Runs until Release: waits one interval (or returns early on the release event), then,
        /// unless a distance measurement is running or angle updates are disabled, sends the angle
        /// query and parses the reply; errors are swallowed so polling continues.
        /// </summary>
        private void PollingAngleData()
        {
            while (endAngleUpdateField == false)
            {
                if (releaseEventField.WaitOne(angleUpdateIntervalField, false) == true)
                {
                    break;
                }

                bool getAngle;                              // "true":角度データを取得する
                lock (fieldSycObject)
                {
                    // Skipping polls while measuring leaves the port to the measure thread, which
                    // holds scopedLockField anyway.
                    getAngle = !measureDistStatusField.Measuring;
                }

                if (getAngle && angleUpdateEnabledField)
                {
                    lock (scopedLockField)
                    {
                        try
                        {
                            if (commObjectField == null)
                            {
                                InvalidOperationException e = new InvalidOperationException();
                                throw e;
                            }

                            // Stale bytes are dropped so ReadLine only sees the reply to this
                            // query.
                            commObjectField.DiscardInBuffer();

                            this.WriteLog("TSRemotePentax::PollingAngleData() [Write] Message = " + GetType5dataCmd);
                            commObjectField.Write(GetType5dataCmd);       // 問合せを出力    

                            // Reads from the "HHD" marker up to CRLF within the data timeout; an
                            // empty result is ignored.
                            string recvValue = ReadLine("HHD", "\r\n", TimeoutForGetDataCmd);

                            if (recvValue != string.Empty)
                            {
                                PollingAngleDataMain(recvValue);
                            }

                            continue;
                        }
                        catch (TimeoutException)
                        {
                            this.WriteLog("TSRemotePentax::PollingAngleData() [TimeoutException]");
                            continue;
                        }
                        catch (Exception ex)
                        {
                            this.WriteLog("TSRemotePentax::PollingAngleData() [Exception] Exception Message = " + ex.Message);
                            continue;
                        }
                    }
                }
            }
        }

        private void PollingAngleDataMain(string receivedData)
        {
            // HA and VA must follow each other with no separator, e.g. "HHD +0123.45.06VVD
            // +0089.59.30", each parsed as signed DMS.
            Regex rx = new Regex(@"HHD (?<HA>[+-][0-9]{4}\.[0-9]{2}\.[0-9]{2})" +
                                 @"VVD (?<VA>[+-][0-9]{4}\.[0-9]{2}\.[0-9]{2})");

            Match match = rx.Match(receivedData);
            if (match.Success)
            {
                string strHa = match.Groups["HA"].Value;
                string strVa = match.Groups["VA"].Value;

                Angle ha = Angle.Parse(strHa, AngleUnit.DMS);
                Angle va = Angle.Parse(strVa, AngleUnit.DMS);

                bool update = false;        // 角度メッセージ送信フラグ（TRUEで送信）
                lock (fieldSycObject)
                {
                    if (haOffsetStationField.HasValue)
                    {
                        // The station offset is added to bring the instrument reading into station
                        // coordinates.
                        ha = (ha + haOffsetStationField).Normalization();
                    }

                    // The stored angles and the change event are updated only when a value
                    // differs, but the ready event is set for every valid reply.
                    if (measureAngleDataField.VA != va || measureAngleDataField.HA != ha)     // 角度が前回と変わっていれば
                    {
                        measureAngleDataField.VA = va;
                        measureAngleDataField.HA = ha;

                        update = true;
                    }
                }

                angleDataReadyField.Set();

                if (update)
                {
                    OnAngleChanged();
                }

                angleGetField = true;
            }
            else
            {
                this.WriteLog("TSRemotePentax::PollingAngleData() [Error] Matching NG");
            }
        }

        /// <summary>
        /// Runs on the measure thread and holds the serial lock for the whole run. With
        /// averageCountField 0 it measures until stopped; otherwise it counts successful shots up
        /// to that number, retrying failed ones, and publishes the mean.
        /// </summary>
        private void MeasureStart(string command)
        {
            lock (scopedLockField)
            {
                try
                {
                    // Lowered for the duration of the run and reset in finally.
                    TimeoutForRequestCmd = 1000;
                    int measureCount = 0;
                    Distance totalSd = 0;

                    // 計測データクリア
                    lock (fieldSycObject)
                    {
                        measureDistStatusField.HasDistData = false;
                        measureStopField = false;
                    }

                    if (commObjectField == null)
                    {
                        InvalidOperationException e = new InvalidOperationException();
                        throw e;
                    }

                    commObjectField.DiscardInBuffer();

                    // The stop flag is checked before each shot, and a shot aborted by
                    // MeasureStopDist returns false, so the loop ends without counting it.
                    while (measureStopField == false && (averageCountField == 0 || measureCount < averageCountField))
                    {
                        this.WriteLog("TSPentax::MeasureStart() [Log] Measure Count = " + measureCount);

                        // TS側が処理できなかった時のためにインターバルを作る。EDM仕様上400msとなる。
                        if (!DiffMilliseconds(400)) continue;

                        // Only shots that return true count toward the average, and the 400 ms
                        // interval restarts from each success.
                        if (SendMessageCommand(-1))
                        {
                            DiffMillisecondsInit();
                            measureCount++;

                            if (averageCountField != 0)
                            {
                                lock (fieldSycObject)
                                {
                                    // Adds the slope distance SetMeasureDataMain just stored
                                    // during the successful shot.
                                    totalSd += measureDistDataField.SD;
                                }
                            }
                        }
                    }

                    // 計測中止された場合、AVG､AVGNをクリアする
                    if (measureStopField == false && averageCountField > 0)
                    {

                        // Example: averageCountField 3 with shots 10.001, 10.003 and 10.002 m
                        // gives a total of 30.006 and an average of 10.002 m; a stopped run
                        // publishes no average.
                        lock (fieldSycObject)
                        {
                            measureDistDataField.aveSD = totalSd / averageCountField;
                        }

                        OnMsrDistChanged(MsrDistEventType.GetAveDist);
                    }
                }
                catch (InvalidOperationException)
                {
                    OnInvalidOperation();
                }
                catch (System.IO.IOException)
                {
                    OnInvalidOperation();
                }
                catch (TimeoutException)
                {
                    this.WriteLog("TSRemotePentax::MeasureStart() [TimeoutException]");
                }
                catch (Exception ex)
                {
                    OnInvalidOperation();
                    this.WriteLog("TSRemotePentax::MeasureStart() [Exception] Exception Message = " + ex.Message);
                }
                finally
                {
                    TimeoutForRequestCmd = DefaultBaseTimeout;
                }
            }
        }

        /// <summary>
        /// Parses one measurement reply, stores distance and angles under fieldSycObject, raises
        /// the angle and distance events, then sends the end command; the result is the end
        /// command's acknowledgment, so data may be published even when false is returned.
        /// </summary>
        private bool SetMeasureDataMain(string receivedData)
        {
            // The three fields must be adjacent, e.g. "HHD +0123.45.06VVD +0089.59.30SLM
            // 0012.345"; SLM allows an optional sign, 4–5 integer digits and 2–3 decimals, read as
            // metres.
            Regex rx = new Regex(@"HHD (?<HHD>[+-][0-9]{4}\.[0-9]{2}\.[0-9]{2})" +
                                 @"VVD (?<VVD>[+-][0-9]{4}\.[0-9]{2}\.[0-9]{2})" +
                                 @"SLM (?<SLM>[+-]?[0-9]{4,5}\.[0-9]{2,3})");

            Match match = rx.Match(receivedData);
            if (match.Success)
            {
                string strFirHD = match.Groups["HHD"].Value;
                string strSecVD = match.Groups["VVD"].Value;
                string strThiSD = match.Groups["SLM"].Value;

                lock (fieldSycObject)
                {
                    {
                        measureDistDataField.SD = Distance.Parse(strThiSD, DistanceUnit.Meter);
                        measureDistDataField.HA = Angle.Parse(strFirHD, AngleUnit.DMS);
                        measureDistDataField.VA = Angle.Parse(strSecVD, AngleUnit.DMS);

                        measureDistStatusField.HasDistData = true;    // 距離測定成功

                        if (haOffsetStationField.HasValue)
                        {
                            // The station offset is applied after HasDistData is set, inside the
                            // same lock, so readers never see the raw HA.
                            Angle tempHA = measureDistDataField.HA + haOffsetStationField;
                            measureDistDataField.HA = tempHA.Normalization();
                        }

                        // The measured angles also replace the polled angle data, keeping both
                        // views consistent.
                        measureAngleDataField.HA = measureDistDataField.HA;         // HA->angleDataField
                        measureAngleDataField.VA = measureDistDataField.VA;         // VA->angleDataField
                    }
                }

                OnAngleChanged();

                OnMsrDistChanged(MsrDistEventType.GetDistData);

                return SetEndMeasure();
            }
            else
            {
                this.WriteLog("TSRemotePentax::MeasureStart() [Error] Matching NG");

                return false;
            }
        }

        /// <summary>
        /// Wakes the wait in SendMessageCommand when serial data arrives.
        /// </summary>
        protected void commObjectField_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // データ受信イベント発生
            receivedDataEventField.Set();
        }

        /// <summary>
        /// Sends the data query, blocks with no timeout until either data arrives or a stop is
        /// requested, then reads and parses the reply; every failure path returns false rather than
        /// throwing.
        /// </summary>
        protected virtual bool SendMessageCommand(int timeoutForData)
        {
            SerialDataReceivedEventHandler eventHandlerID = null;

            try
            {
                if (!SendCommand(GetType1dataCmd))       // 問合せを出力  
                {
                    InvalidOperationException e = new InvalidOperationException();
                    throw e;
                }

                eventHandlerID = new SerialDataReceivedEventHandler(commObjectField_DataReceived);
                commObjectField.DataReceived += eventHandlerID;

                // This wait has no timeout; only incoming data or MeasureStopDist releases it.
                receivedDataEventField.WaitOne(); // 受信待ち
                commObjectField.DataReceived -= eventHandlerID;

                // Set by MeasureStopDist before it signals, so an aborted wait is reported as a
                // failed shot.
                if (measureStopField)
                {
                    return false;
                }

                string recvValue = ReadLine("HHD", "\r\n", TimeoutForGetDataCmd);

                if (recvValue != string.Empty)
                {
                    return SetMeasureDataMain(recvValue);
                }
                else
                {
                    return false;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (TimeoutException)
            {
                this.WriteLog("TSRemotePentax::MeasureStart() [TimeoutException]");

                return false;
            }
            catch (Exception ex)
            {
                this.WriteLog("TSRemotePentax::MeasureStart() [Exception] Exception Message = " + ex.Message);

                return false;
            }
            finally
            {
                if (eventHandlerID != null)
                {
                    // The handler is detached here as well so it is also removed when an exception
                    // skips the earlier removal.
                    commObjectField.DataReceived -= eventHandlerID;
                }
            }
        }


        /// <summary>
        /// プリズム定数を設定する
        /// </summary>
        /// <returns></returns>
        private bool SetPrismConst()
        {
            // Switches the instrument to prism-constant mode and sends the temperature, pressure
            // and prism payload; exceptions are logged and reported as false.
            bool returnValue = false;

            lock (scopedLockField)
            {
                try
                {
                    if (!RequestChangeMode(SetPrsmCmd))
                    {
                        return false;
                    }

                    // 設定データ作成
                    string sendValue = CreatePrismContCommand();

                    return SendDataCommand(sendValue);
                }
                catch (TimeoutException)
                {
                    this.WriteLog("TSRemotePentax::SetPrismConst() [TimeoutException]");
                }
                catch (Exception ex)
                {
                    this.WriteLog("TSRemotePentax::SetPrismConst() [Exception] Exception Message = " + ex.Message);
                }
            }

            return returnValue;
        }


        /// <summary>
        /// Builds "TEC", "PRB" and "PSM" fields with no separators, values truncated to integers,
        /// followed by ETX.
        /// </summary>
        private string CreatePrismContCommand()
        {
            string retValue = string.Empty;

            string format = "TEC {0}{1:000}";
            // Flag adds "+" only for non-negative values because the integer format supplies "-"
            // itself: 23.7 °C gives "TEC +023" and -5.2 °C gives "TEC -005".
            string temp = string.Format(format, Flag((int)(double)this.temperatureField), (int)(double)this.temperatureField);

            format = "PRB {0:0000}";
            // Example: 1013.2 gives "PRB 1013".
            string press = string.Format(format, (int)(double)this.pressureField);

            format = "PSM {0}{1:00}";
            // Scaled by 1000, the inverse of the division in GetPrismConstMain; a scaled value of
            // -30 gives "PSM -30" and 0 gives "PSM +00".
            Distance prism = this.prismConstField * 1000;
            string pc = string.Format(format, Flag((int)(double)prism), (int)(double)prism);

            retValue = temp + press + pc;

            // とりあえず、EXT_CODEは毎回付けておきます
            retValue = retValue + EXT_CODE.ToString();

            return retValue;
        }


        private string Flag(int input)
        {
            if (input < 0)
                return string.Empty;
            else
                return "+";
        }



        /// <summary>
        /// Sends the settings query and reads a line from the "TEC" marker; on timeout or any
        /// exception it returns false and leaves the ref arguments unchanged.
        /// </summary>
        private bool GetPrismConst(ref Temperature temp, ref Pressure pres, ref Distance prism)
        {
            bool returnValue = false;

            lock (scopedLockField)
            {
                try
                {
                    commObjectField.DiscardInBuffer();

                    if (SendCommand(GetType6dataCmd))
                    {
                        string recvValue = ReadLine("TEC", "\r\n", TimeoutForRequestCmd);

                        returnValue = this.GetPrismConstMain(recvValue, ref temp, ref pres, ref prism);
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (TimeoutException)
                {
                    this.WriteLog("TSRemotePentax::GetPrismConst() [TimeoutException]");
                    // タイムアウトした場合はあきらめる
                }
                catch (Exception ex)
                {
                    this.WriteLog("TSRemotePentax::GetPrismConst() [Exception] Exception Message = " + ex.Message);
                    // 異常が発生した場合はあきらめる
                }

                return returnValue;
            }
        }

        private bool GetPrismConstMain(string receivedData, ref Temperature temp, ref Pressure pres, ref Distance prism)
        {
            // The reply must carry TEC, PRB, PPM, PSM and AIM fields in that order with no
            // separators; the PPM value is matched but not used.
            Regex rx = new Regex("TEC (?<TEC>[+-][0-9]{2,3})+" +
                                 "PRB (?<PRB>[0-9]{4})+" +
                                 "PPM [+-][0-9]+" +
                                 "PSM (?<PSM>[+-][0-9]{2})" +
                                 "AIM .{3}");
            Match match = rx.Match(receivedData);
            if (match.Success)
            {
                Temperature temp1 = Temperature.Parse(match.Groups["TEC"].Value, TemperatureUnit.Celsius);
                Pressure pres1 = Pressure.Parse(match.Groups["PRB"].Value, PressureUnit.HechtPascal);
                // PSM is read as a whole number and divided by 1000, so "-30" becomes -0.030 m.
                Distance prism1 = Distance.Parse(match.Groups["PSM"].Value, DistanceUnit.Meter) / 1000;

                temp = temp1;
                pres = pres1;
                prism = prism1;

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A null port counts as a failed send instead of throwing.
        /// </summary>
        protected bool SendCommand(string command)
        {
            if (commObjectField != null)
            {
                return commObjectField.WriteEx(command);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same as the overload below but takes the serial lock for the exchange; with mode true a
        /// failed exchange throws InvalidOperationException.
        /// </summary>
        private bool SendRecvCommand_Lock(string command, bool mode)
        {
            bool result = false;

            lock (scopedLockField)
            {
                result = SendRecvCommand(command);
            }

            ThrowInvalidOperationExxception(result, mode);
            return result;
        }

        private bool SendRecvCommand(string command, bool mode)
        {
            bool result = false;

            result = SendRecvCommand(command);
            ThrowInvalidOperationExxception(result, mode);

            return result;
        }

        private bool SendRecvCommand(string command)
        {
            return SendRecvCommand(command, ResponseSuccess);

        }

        /// <summary>
        /// Sends the command, reads one CRLF-terminated line with the request timeout, and succeeds
        /// only if the line's last character equals retCode.
        /// </summary>
        protected bool SendRecvCommand(string command, string retCode)
        {
            if (SendCommand(command))                        // 送信電文に対してレスポンスを待つ
            {
                string recvValue = ReadLine(null, "\r\n", TimeoutForRequestCmd);
                recvValue = recvValue.Substring(recvValue.Length - 1, 1);

                if (string.Compare(retCode, recvValue) == 0)    // 正常終了
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        private void ThrowInvalidOperationExxception(bool success, bool mode)
        {
            if (success == false)
            {
                if (mode)
                {
                    InvalidOperationException e = new InvalidOperationException();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Sends "h" and requires the reply, read from the "i" marker, to end in "i".
        /// </summary>
        protected bool SetEndMeasure()
        {
            if (SendCommand(EndDataCmd) == false)
            {
                return false;
            }

            string recvValue = ReadLine(ResponseSuccess, "\r\n", TimeoutForRequestCmd);
            recvValue = recvValue.Substring(recvValue.Length - 1, 1);

            if (ResponseSuccess.CompareTo(recvValue) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two-step handshake under the serial lock: "l" must end in "m", then "p" plus the mode
        /// code (e.g. "p20" for prism, "p60" for angle, "p=0" for zero angle) must end in "i"; any
        /// exception is reported as false.
        /// </summary>
        protected bool RequestChangeMode(string command)
        {
            lock (scopedLockField)
            {
                try
                {
                    // Clears leftover bytes so the handshake replies are not confused with stale
                    // polling data.
                    commObjectField.DiscardInBuffer();

                    // モードコントロール（センサーのモードオンリモート）を送ります。
                    if (SendRecvCommand(ModeControlCmd, ResponseCode) == false)
                    {
                        return false;
                    }

                    if (SendRecvCommand(ChangeModeRequestCmd + command, ResponseSuccess) == false)
                    {
                        return false;
                    }
                    return true;
                }
                catch (TimeoutException)
                {
                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Takes no lock itself; both callers hold scopedLockField. Sends "l" and "q", each of
        /// which must end in "m", before the payload, which must end in "i".
        /// </summary>
        private bool SendDataCommand(string command)
        {
            if (SendRecvCommand(ModeControlCmd, ResponseCode) == false)     // モードコントロールを送ります。
            {
                return false;
            }

            if (SendRecvCommand(RequestCmd, ResponseCode) == false)         // バックグラウンドからフォアグランドへの移行する
            {
                return false;
            }

            // The pause between the switch request and the payload follows the original comment
            // about waiting for the switch from the angle polling thread; removing it risks the
            // payload being sent too early.
            Thread.Sleep(UpdateAngInterval); // 角度ポーリングスレッドと処理切り替えを待つ

            return SendRecvCommand(command, ResponseSuccess);
        }
        #endregion
    }
}
