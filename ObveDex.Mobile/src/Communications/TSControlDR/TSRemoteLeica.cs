/*
 * Drives a surveying instrument over a serial link with line-based text commands, ended by CR or
 * CR+LF. It reads and writes the prism constant, sets the horizontal angle, and reads angles and
 * slope distance. Initialize starts a background thread that polls angles while no distance
 * measurement runs, and CheckConnect judges the link by whether that thread gets a reply.
 * MeasureStartDist runs a separate measurement thread that repeats distance requests, optionally
 * averaging them, until stopped. Command exchanges go through SendRecvCommand with three attempts,
 * and shared measurement data is guarded by fieldSycObject.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.Communications.TSControlDR
{
    public class TSRemoteLeica : TSRemoteBase
    {
        enum Unit
        {
            EN_UNIT_METER = 0,
            EN_UNIT_FEET = 1,
            EN_UNIT_GON = 2,
            EN_UNIT_DEG_10 = 3,
            EN_UNIT_DEG_60 = 4,
            EN_UNIT_MIL = 5,
            EN_UNIT_METER_10 = 6,
            EN_UNIT_FEET_10 = 7,
            EN_UNIT_METER_100 = 8
        }

        /// <summary>
        /// Default polling interval in milliseconds; Release also uses it to bound how long it
        /// waits for the measurement thread.
        /// </summary>
        private const int UpdateAngInterval = 500;
        private const int DefaultBaseTimeout = 2000;
        private const int TimeoutForAngleData = 2000;
        /// <summary>
        /// ReceiveResponse accepts a reply only if the whole line equals this string, so write
        /// commands succeed only on this exact acknowledgement.
        /// </summary>
        private static string SuccessResponse = "?";

        private static string GetPrismConstCmd = "GET/I/WI58";
        /// <summary>
        /// Prefix only: SetPrismConst appends a sign, eight digits and a trailing space.
        /// </summary>
        private static string SetPrismConstCmd = "PUT/58..16";
        /// <summary>
        /// Its reply is parsed by RegexSlopeDistance, which expects fields 31, 21 and 22 in one
        /// line, so a single exchange yields distance and both angles.
        /// </summary>
        private static string MeasureStartDistCmd = "GET/M/WI31/WI21/WI22";
        private static string GetMeasureDistCmd = "GET/I/WI31";
        private static string MeasureStartAngleCmd = "GET/M/WI21/WI22";
        private static string GetMeasureAngleCmd = "GET/I/WI21/WI22";
        /// <summary>
        /// Prefix only: SetHAngle appends "+", the zero-padded angle digits and a trailing space.
        /// </summary>
        private static string SetHAngleCmd = "PUT/21..04";
        /// <summary>
        /// Used only for prism targets in normal mode; non-prism targets use MeasureAccurateCmdNP
        /// in both modes.
        /// </summary>
        private static string MeasureNormalCmd = "SET/161/1";
        private static string MeasureAccurateCmd = "SET/161/0";
        private static string MeasureAccurateCmdNP = "SET/161/7";
        private static string SetDistanceUnitCmd = "SET/41/0";
        private static string SetAngleUnitCmd = "SET/40/2";

        private const char CR_CODE = '\r';
        private const char LF_CODE = '\n';

        /// <summary>
        /// The polling loop runs only while this field still refers to the running thread, so
        /// clearing or replacing it ends an older polling thread on its next pass.
        /// </summary>
        private Thread anglePollingThreadField = null;
        private Thread measureThreadField = null;
        /// <summary>
        /// Set by MeasureStopDist or by a failed setup command; the measurement loop and
        /// SendRecvMeasureCommand check it after every wake-up.
        /// </summary>
        private bool measureStopField = false;
        private bool endAngleUpdateField = false;

        private const int ReadyWaitTime = 2000;
        /// <summary>
        /// Auto-reset, so each Set releases one wait in SendRecvMeasureCommand; it is set by the
        /// DataReceived handler and also by stop paths to free a thread waiting without a timeout.
        /// </summary>
        private AutoResetEvent receivedDataEventField = new AutoResetEvent(false);
        /// <summary>
        /// Lets Release end the polling thread's interval wait at once instead of after a full
        /// interval.
        /// </summary>
        private AutoResetEvent releaseEventField = new AutoResetEvent(false);

        #region Variables
        private int TimeoutForCmdReceived = DefaultBaseTimeout;
        private int TimeoutForResponse = DefaultBaseTimeout;
        /// <summary>
        /// Milliseconds ReadLine sleeps before looking for a trailing LF; the constructor sets 10,
        /// and Initialize replaces it with a value derived from the baud rate.
        /// </summary>
        private int WaitTimeForOneByteRead = 0;

        /// <summary>
        /// Held by the polling thread for a whole command/reply cycle and by ReceiveResponse around
        /// each read, so a measurement reply cannot be read in the middle of a polling exchange.
        /// </summary>
        private object scopedLockField = new object();

        /// <summary>
        /// Manual-reset: the polling thread sets it after each parsed angle reply, and CheckConnect
        /// resets it and waits on it.
        /// </summary>
        private ManualResetEvent angleDataReadyField = new ManualResetEvent(false);
        #endregion

        public TSRemoteLeica()
        {
            baseTimeoutField = DefaultBaseTimeout;
            angleUpdateIntervalField = TSRemoteLeica.UpdateAngInterval;
            WaitTimeForOneByteRead = 10;
        }

        void WriteLog(String text) {
        }

        protected override bool Initialize()
        {
            // Timeouts are copied here rather than in the constructor so a BaseTimeout changed
            // before initialization takes effect.
            TimeoutForCmdReceived = BaseTimeout;
            TimeoutForResponse = BaseTimeout;
            WaitTimeForOneByteRead = CalcTwoByteSendTime(commObjectField.BaudRate);
            // Both events are reset before the thread starts, so a signal left over from an
            // earlier session cannot satisfy CheckConnect or end the new thread at once.
            angleDataReadyField.Reset();
            releaseEventField.Reset();

            // Must be false before Start, or the new polling loop would exit on its first check.
            endAngleUpdateField = false;
            anglePollingThreadField = new Thread(new ThreadStart(PollingAngleData));
            anglePollingThreadField.Start();
            return true;
        }

        protected override bool CheckConnect()
        {
            // Angle updates are forced on only for this check; the finally block restores the
            // caller's setting even on exception.
            bool orignAngleUpdate = angleUpdateEnabledField;
            bool connectedFlag = false;

            try
            {
                angleUpdateEnabledField = true;
                angleDataReadyField.Reset();
                // Succeeds only if the polling thread parses an angle reply within 2000 ms; since
                // it first waits up to angleUpdateIntervalField (500 ms by default), the reply
                // itself must arrive in the remaining time.
                connectedFlag = angleDataReadyField.WaitOne(TimeoutForAngleData, false);
            }
            catch
            {
                return false;
            }
            finally
            {
                angleUpdateEnabledField = orignAngleUpdate;
            }

            return connectedFlag;
        }

        public override bool SynchronizeSettings(bool initInstrument, bool mode)
        {
            // A failed read returns false at once, with no prompt and no write.
            Distance sysPrismConst = GetPrismConst();
            if (!sysPrismConst.HasValue)
            {
                return false;
            }

            // When the two values differ by more than EPSILON, the user is asked through
            // DoYouSetValuesInTS. If accepted with UseDataRecorder (forced true when mode is
            // true), the local value is written to the instrument. If accepted without it, the
            // instrument value is adopted locally. A refusal returns false.
            Distance guiPrismConst = PrismConst;

            if (Math.Abs((double)(guiPrismConst - sysPrismConst)) > EPSILON)
            {
                DoYouSetData syncData = new DoYouSetData();
                if (Math.Abs((double)(guiPrismConst - sysPrismConst)) > EPSILON)
                {
                    syncData.SetPrismConst(guiPrismConst, sysPrismConst);	// データ同期中、XMLファイルの値はguiPrismConstになるので、sysPrismConstを使う
                }

                bool res = DoYouSetValuesInTS(syncData);
                // SyncData keeps the prompt data even when the user refuses.
                SyncData = syncData;
                if (res)
                {
                    if (mode)
                    {
                        syncData.UseDataRecorder = mode;
                    }
                    if (syncData.UseDataRecorder)
                    {
                        if (!SetPrismConst())
                        {
                            return false;
                        }
                    }
                    else
                    {
                        PrismConst = sysPrismConst;
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        private Distance GetPrismConst()
        {
            Distance sysPrismConst = Distance.DataEmpty;
            this.measureStopField = false;
            string command = TSRemoteLeica.GetPrismConstCmd;
            // mode is false, so a failed exchange yields null rather than an exception; the null
            // is turned into an empty string before matching.
            string recvData = SendRecvCommand(command, null, false);

            // Expects "58." and two characters, then 0 or 6, then a signed digit run captured as
            // PrismConst.
            Regex regex = new Regex(@"58\..{2}[06](?<PrismConst>[+-][0-9]+)");
            Match match = regex.Match(recvData ?? string.Empty);
            if (match.Success)
            {
                // The digits are read as meters and divided by 10000: "+00000300" gives 300 /
                // 10000 = 0.03 m, the inverse of the scaling in SetPrismConst.
                sysPrismConst = Distance.Parse(match.Groups["PrismConst"].Value, DistanceUnit.Meter) / 10000.0;
            }
            else
            {
                WriteLog("TSRemoteLeica::GetPrismConst() [Error] Matching NG");
            }

            return sysPrismConst;
        }

        public override void Release()
        {
            base.Release();

            // The flag stops the polling loop and the event cuts short its interval wait, so the
            // joins below usually return quickly.
            this.endAngleUpdateField = true;
            this.releaseEventField.Set();
            if (measureThreadField != null)
            {
                measureThreadField.Join(TSRemoteLeica.UpdateAngInterval);
            }
            if (anglePollingThreadField != null)
            {
                // The polling thread gets longer than the measurement thread because a cycle can
                // be blocked in a reply read for up to a base timeout.
                anglePollingThreadField.Join(TSRemoteLeica.DefaultBaseTimeout + TSRemoteLeica.UpdateAngInterval);
            }
            // Fields are cleared even if a join timed out; a polling thread still running then
            // fails its identity check and exits on its next pass.
            this.measureThreadField = null;
            this.anglePollingThreadField = null;
            // Flag and event are reset so a later Initialize can start a fresh polling thread.
            this.endAngleUpdateField = false;
            this.releaseEventField.Reset();
        }

        public override bool SetHAngle(Angle ha)
        {
            lock (fieldSycObject)
            {
                if (this.haOffsetStationField.HasValue)
                {
                    // The station offset is removed before sending because polling and measurement
                    // add it back to every angle read from the instrument.
                    ha = (ha - this.haOffsetStationField).Normalization();
                }
            }

            string cmdStr = ha.ToString("%d%m%s%u");

            // Leading zeros are added until the text is 8 or 16 characters; a 7-character result
            // gets one "0" in front.
            while (cmdStr.Length != 8 && cmdStr.Length != 16)
            {
                cmdStr = "0" + cmdStr;
            }
            string command = string.Format("{0}+{1} ", SetHAngleCmd, cmdStr);

            // Success means a reply equal to SuccessResponse was received; mode is false, so
            // failure returns false instead of throwing.
            return !string.IsNullOrEmpty(SendRecvCommand(command, SuccessResponse, false));
        }

        public override bool MeasureStartDist(TsMsrMode msrMode)
        {
            if (MeasureDistStatus.Measuring)
            {
                // A running measurement is stopped and its thread joined before a new one starts,
                // so two measurement threads never share the port.
                MeasureStopDist();
            }

            lock (fieldSycObject)
            {
                // The old average is cleared so a stopped or unaveraged run cannot report a
                // previous result.
                measureDistDataField.aveSD = Distance.DataEmpty;
            }
            if (TargetPrism)
            {
                // With a prism target the prism constant is written first; if that fails, no
                // thread starts.
                if (!SetPrismConst())
                {
                    return false;
                }
            }

            switch (msrMode)
            {
                case TsMsrMode.MSR_ACCURATE:
                    this.measureThreadField = new Thread(new ThreadStart(AccurateMeasureStart));
                    this.measureThreadField.Start();
                    break;

                // Phase-lock and RL modes both use the normal measurement sequence.
                case TsMsrMode.MSR_PHASE_LOCK:
                case TsMsrMode.MSR_RL:
                    this.measureThreadField = new Thread(new ThreadStart(NormalMeasureStart));
                    this.measureThreadField.Start();
                    break;

                default:
                    return false;
            }
            // True means the thread was started, not that a distance was measured; results arrive
            // through OnMsrDistChanged events.
            return true;
        }

        private void NormalMeasureStart()
        {
            string command = (TargetType == TsMsrTargetType.TARGET_PR) ? TSRemoteLeica.MeasureNormalCmd : TSRemoteLeica.MeasureAccurateCmdNP;
            int timeoutForData = TimeoutForCmdReceived;

            // StartNormalMsr and StopMsr bracket the blocking MeasureStart, so StopMsr is raised
            // however the measurement ends.
            OnMsrDistChanged(MsrDistEventType.StartNormalMsr);
            MeasureStart(command, timeoutForData);
            OnMsrDistChanged(MsrDistEventType.StopMsr);
        }

        private void AccurateMeasureStart()
        {
            string command = (TargetType == TsMsrTargetType.TARGET_PR) ? TSRemoteLeica.MeasureAccurateCmd : TSRemoteLeica.MeasureAccurateCmdNP;
            int timeoutForData = TimeoutForCmdReceived;

            OnMsrDistChanged(MsrDistEventType.StartAccMsr);
            MeasureStart(command, timeoutForData);
            OnMsrDistChanged(MsrDistEventType.StopMsr);
        }

        private void MeasureStart(string command, int timeoutForData)
        {
            try {
                lock (fieldSycObject)
                {
                    measureDistStatusField.HasDistData = false;
                    // The stop flag is cleared here, on the measurement thread, so a stop from an
                    // earlier run does not end this one at once.
                    measureStopField = false;
                }

                commObjectField.DiscardInBuffer();
                // mode is true here, so if the setup command gets no acknowledgement in three
                // attempts an InvalidOperationException is raised and handled below.
                if (!string.IsNullOrEmpty(command) && !string.IsNullOrEmpty(SendRecvCommand(command, SuccessResponse, true)))
                {	// B019.ベリファイ結果を確認する
                    int count = 0;
                    Distance totalSD = (Distance)0.0;
                    // An averageCountField of 0 repeats until stopped; a positive count ends after
                    // that many successful readings.
                    while (!this.measureStopField && (this.averageCountField == 0 || count < this.averageCountField))
                    {	// 回数指定は1以上、無限は0。
                        WriteLog("TSRemoteLeica::MeasureStart() [Log] Measure Count = " + count.ToString());
                        // A reading is requested only when DiffMilliseconds(400) returns true, and
                        // DiffMillisecondsInit is called after each success; failed readings do
                        // not add to count.
                        if (DiffMilliseconds(400) && SendRecvMeasureCommand(timeoutForData))
                        {
                            DiffMillisecondsInit();
                            count++;
                            if (this.averageCountField != 0)
                            {
                                lock (fieldSycObject)
                                {
                                    // Distances are summed only when averaging, under the lock,
                                    // because the shared SD field is written inside
                                    // SendRecvMeasureCommand.
                                    totalSD += this.measureDistDataField.SD;
                                }
                            }
                        }
                    }
                    if (!this.measureStopField && this.averageCountField > 0)
                    {	// 指定回数終了時に平均値を計算する。
                        lock (fieldSycObject)
                        {
                            // The average is taken only if the run was not stopped. With a count
                            // of 3 and readings 10.001, 10.003 and 10.002 m, 30.006 / 3 gives
                            // 10.002 m.
                            this.measureDistDataField.aveSD = totalSD / (double)this.averageCountField;
                        }
                        OnMsrDistChanged(MsrDistEventType.GetAveDist);
                    }
                    lock (fieldSycObject)
                    {
                        measureDistStatusField.HasDistData = true;
                    }
                }
            }	// B020.ベリファイ結果を他の例外と切り離す
            catch (InvalidOperationException)
            {	// B017.初期化
                // The stop flag and the event release any thread waiting in
                // SendRecvMeasureCommand, and Measuring is cleared before listeners are told.
                this.measureStopField = true;
                this.receivedDataEventField.Set();
                this.measureDistStatusField.Measuring = false;
                OnInvalidOperation();	// B018.InvalidOperationExceptionが発生した場合、通知
            }
            catch (TimeoutException)
            {
                WriteLog("TSRemoteLeica::MeasureStart() [TimeoutException]");
            }
            catch (Exception e)
            {
                WriteLog("TSRemoteLeica::MeasureStart() [Exception] Exception Message = " + e.Message);
            }
        }

        private bool SendRecvMeasureCommand(int timeoutForData)
        {
            SerialDataReceivedEventHandler readEventHandler = new SerialDataReceivedEventHandler(commObjectField_DataReceived);

            try
            {
                // The handler is attached before writing, so a reply that arrives just after Write
                // still signals the event.
                this.commObjectField.DataReceived += readEventHandler;

                // SEND
                string sendData = CreateSendMessage(TSRemoteLeica.MeasureStartDistCmd);

                WriteLog("TSRemoteLeica::MeasureStartDist() [Write] Message = " + sendData);
                this.commObjectField.Write(sendData);

                // WAIT
                this.receivedDataEventField.WaitOne();

                // RECV
                this.commObjectField.DataReceived -= readEventHandler;
                // A wake-up from a stop request is not a reply, so nothing is read.
                if (this.measureStopField)
                {
                    return false;
                }

                string endSymbol = SelectEndSymbol();
                string receiveDta = ReadLine(null, endSymbol, timeoutForData);	// timeout期間内に連続して受信できない場合がある 

                WriteLog("TSRemoteLeica::MeasureStartDist() [Read] Message = " + receiveDta);

                Match match = TSRemoteLeica.RegexSlopeDistance(receiveDta);
                // Null means ReadLine returned nothing; an unmatched line falls through to the log
                // and false below.
                if (match == null)
                {
                    return false;
                }
                if (match.Success)
                {
                    string sd = match.Groups["SD"].Value;
                    string va = match.Groups["VA"].Value;
                    string ha = match.Groups["HA"].Value;

                    lock (fieldSycObject)
                    {
                        this.measureDistDataField.SD = ConvertToDistance(sd);
                        this.measureDistDataField.VA = ConvertToAngle(va);
                        this.measureDistDataField.HA = ConvertToAngle(ha);
                        this.measureDistStatusField.HasDistData = true;
                        // The station offset is added and normalized so the reported HA matches
                        // the value written by SetHAngle.
                        if (this.haOffsetStationField.HasValue)
                        {
                            Angle tempHA = this.measureDistDataField.HA + this.haOffsetStationField;
                            this.measureDistDataField.HA = tempHA.Normalization();
                        }
                        // Angle data is mirrored from the distance reply, so angle listeners see
                        // the same values while polling is paused during measurement.
                        this.measureAngleDataField.VA = this.measureDistDataField.VA;
                        this.measureAngleDataField.HA = this.measureDistDataField.HA;
                    }

                    // Events are raised after the lock is released, so handlers may read the
                    // shared fields without blocking this thread.
                    OnAngleChanged();
                    OnMsrDistChanged(MsrDistEventType.GetDistData);
                    return true;
                }
                WriteLog("TSRemoteLeica::SendMesureCommand() [Error] Matching NG");
                return false;
            }
            catch (TimeoutException)
            {
                WriteLog("TSRemoteLeica::MeasureStartDist() [TimeoutException]");
                return false;
            }
            catch (Exception e)
            {
                WriteLog("TSRemoteLeica::MeasureStartDist() [Exception] Exception Message =" + e.Message);
                return false;
            }
            finally
            {
                // Detaches again for the paths that leave before the detach above, such as an
                // exception during Write.
                this.commObjectField.DataReceived -= readEventHandler;
            }
        }

        private Distance ConvertToDistance(String value)
        {
            // The digits are read as meters and divided by 1000, so "+00012345" becomes 12.345 m.
            return Distance.Parse(value, DistanceUnit.Meter) / 1000.0;
        }

        private Angle ConvertToAngle(String value)
        {
            // A "-" is inserted before the last five characters and the result is parsed as DMS,
            // so "+12345678" becomes "+123-45678". Text shorter than five characters makes
            // Substring throw, and callers catch that as a general exception.
            return Angle.Parse(value.Substring(0, value.Length - 5) + "-" + value.Substring(value.Length - 5, 5), AngleUnit.DMS);
        }

        private static Match RegexSlopeDistance(string receivedData)
        {
            // Returns null for null or empty input so the caller can tell no reply apart from an
            // unmatched one.
            if (!string.IsNullOrEmpty(receivedData))
            {
                // Fields 31, 21 and 22 must appear in that order, separated by single spaces; each
                // angle field needs "4" as its third character after the dot.
                return new Regex(@"31\.\.[0-9][0,6](?<SD>[+-][0-9]+) 21\.[0-9]{2}4(?<HA>[+-][0-9]+) 22\.[0-9]{2}4(?<VA>[+-][0-9]+)").Match(receivedData);
            }
            return null;
        }

        private bool SetPrismConst()
        {
            Distance prismConst;
            lock (fieldSycObject)
            {
                // Scaled by 1000 and then by 10 below, so 0.03 m becomes 300 and the instrument's
                // value matches what GetPrismConst divides by 10000.
                prismConst = this.prismConstField * 1000.0;
            }

            // Only non-negative values get an explicit "+"; negative values rely on the minus sign
            // produced by formatting.
            string sign = ((double)prismConst < 0.0) ? "" : "+";
            string cmdStr = string.Format("{0:00000000}", prismConst * 10.0);
            string command = string.Format("{0}{1}{2} ", TSRemoteLeica.SetPrismConstCmd, sign, cmdStr);
            WriteLog("TSRemoteLeica::SetPrismConst [Write] Message = " + command);

            return !string.IsNullOrEmpty(SendRecvCommand(command, SuccessResponse, false));
        }

        public override bool MeasureStopDist()
        {
            // Does nothing unless a measurement is marked as running, and returns true either way.
            if (MeasureDistStatus.Measuring)
            {
                this.measureStopField = true;

                if (this.receivedDataEventField != null)
                {
                    // The flag is set first so that SendRecvMeasureCommand, once woken, sees the
                    // stop and returns without reading.
                    this.receivedDataEventField.Set();
                }

                if (this.measureThreadField != null)
                {
                    // Waits without a timeout until the measurement thread ends; calling this on
                    // that thread itself would block forever.
                    this.measureThreadField.Join();
                }
                this.measureDistStatusField.Measuring = false;
                OnMsrDistChanged(MsrDistEventType.StopMsr);
            }
            return true;
        }

        public override void SendUserCommand(string command)
        {
            string recvData = string.Empty;

            // Pending input is discarded first; no reply is read, so any answer stays in the
            // buffer for whoever reads next.
            this.commObjectField.DiscardInBuffer();
            WriteLog("TSRemoteLeica::SendUserCommand() [Write] Message = " + CreateSendMessage(command));
            this.commObjectField.Write(CreateSendMessage(command));
        }

        protected override String ReadLine(string startSymbol, string endSymbol, int timeout)
        {
            string buf = base.ReadLine(startSymbol, endSymbol, timeout);

            // With CR-only termination, the instrument may still send an LF after the line. One
            // byte is checked at once, or after waiting about one character time. Reading an LF
            // returns an empty string, which makes ReceiveResponse fail and the command be
            // retried. A different byte read here is consumed and not returned.
            if (TerminalEnabled == TSControl.TerminalType.CR)
            {
                if (commObjectField.BytesToRead != 0)
                {
                    if (commObjectField.ReadByte() == (int)LF_CODE)
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(WaitTimeForOneByteRead);
                    if (commObjectField.BytesToRead != 0 && commObjectField.ReadByte() == (int)LF_CODE)
                    {
                        return string.Empty;
                    }
                }
            }
            return buf;
        }

        private void PollingAngleData()
        {
            while (!endAngleUpdateField && anglePollingThreadField == Thread.CurrentThread)
            {
                // Each cycle waits one interval; Release setting releaseEventField ends the loop
                // at once.
                if (releaseEventField.WaitOne(angleUpdateIntervalField, false))
                {
                    break;
                }
                bool measureDistFlag;
                lock (fieldSycObject)
                {
                    measureDistFlag = measureDistStatusField.Measuring;
                }

                // Polling pauses during a distance measurement so its commands do not mix with
                // measurement replies on the port.
                if (!measureDistFlag && angleUpdateEnabledField)
                {
                    lock (scopedLockField)
                    {
                        try
                        {
                            commObjectField.DiscardInBuffer();

                            string recvData = SendRecvCommand(TSRemoteLeica.MeasureStartAngleCmd, null, false);	// GET/M/WI21/WI22
                            Regex regex = new Regex(@"21\.[0-9]{2}[34](?<HA>[+-][0-9]+) 22\.[0-9]{2}[34](?<VA>[+-][0-9]+)");
                            // A null reply from a failed exchange makes Match throw
                            // ArgumentNullException, which is caught and logged below.
                            Match match = regex.Match(recvData);
                            if (match.Success)
                            {
                                string va = match.Groups["VA"].Value;
                                string ha = match.Groups["HA"].Value;
                                Angle v = ConvertToAngle(va);
                                Angle h = ConvertToAngle(ha);
                                bool isChanged = false;

                                lock (fieldSycObject)
                                {
                                    if (this.haOffsetStationField.HasValue)
                                    {
                                        h = (h + this.haOffsetStationField).Normalization();
                                    }
                                    // Values are compared after the offset is applied, so
                                    // OnAngleChanged fires only when the reported angles change.
                                    isChanged = this.measureAngleDataField.VA != v || this.measureAngleDataField.HA != h;
                                    if (isChanged)
                                    {
                                        this.measureAngleDataField.VA = v;
                                        this.measureAngleDataField.HA = h;
                                    }
                                }
                                // Set on every parsed reply, changed or not, because CheckConnect
                                // waits for this signal as proof of a live link.
                                angleDataReadyField.Set();

                                if (isChanged)
                                {
                                    OnAngleChanged();
                                }
                                angleGetField = true;
                            }
                            else
                            {
                                WriteLog("TSRemoteLeica::PollingAngleData() [Error] Matching NG");
                            }
                        }
                        catch (TimeoutException)
                        {
                            WriteLog("TSRemoteLeica::PollingAngleDat() [TimeoutException]");
                        }
                        catch (Exception e)
                        {
                            WriteLog("TSRemoteLeica::PollingAngleData() [Exception] Exception Message = " + e.Message);
                        }
                    }
                }
            }
        }

        private void commObjectField_DataReceived(Object sender, SerialDataReceivedEventArgs e)
        {
            // Only signals; the waiting thread reads the data itself with ReadLine.
            if (this.receivedDataEventField != null)
            {
                this.receivedDataEventField.Set();
            }
        }

        private String SendRecvCommand(string command, string startSymbol, bool mode)
        {
            string recvData = null;
            bool result = false;

            try
            {
                // Any exception during the exchange is swallowed and counted as failure, so only
                // the mode check below can raise one.
                result = SendRecvCommandMain(command, startSymbol, out recvData);
            }
            catch
            {
            }

            ThrowInvalidOperationExxception(result, mode);
            // May be null or may hold the last line read even when result is false, so callers
            // that test only for non-empty text also accept a non-matching line.
            return recvData;
        }

        private bool SendRecvCommandMain(string command, string startSymbol, out string recvData)
        {
            bool result = false;
            recvData = null;

            // Up to three attempts, each resending the command and stopping at the first accepted
            // reply.
            for (int retry = 0; retry < 3; retry++)
            {
                if (SendCommand(command) && ReceiveResponse(startSymbol, out recvData))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        private bool ReceiveResponse(String startSymbol, out string recvData)
        {

            string endSymbol = SelectEndSymbol();

            lock (scopedLockField)
            {
                recvData = ReadLine(startSymbol, endSymbol, TimeoutForResponse);
            }
            WriteLog("TSRemoteLeica::CheckResponse() [Read] Message = " + recvData);

            // With no expected symbol any non-empty line is accepted; otherwise the line must
            // equal startSymbol exactly.
            if (startSymbol == null)
            {
                return !string.IsNullOrEmpty(recvData);
            }
            else
            {
                return (string.Compare(recvData, startSymbol) == 0);
            }
        }

        private void ThrowInvalidOperationExxception(bool success, bool mode)
        {
            // Throws only for callers that asked for it with mode true; others get the failure
            // through the return value.
            if (!success && mode)
            {	// B007.接続OKに失敗した場合 
                throw new InvalidOperationException();
            }
        }

        private bool SendCommand(String command)
        {
            string sendData = CreateSendMessage(command);

            // Returns false only when there is no comm object; write errors propagate to the
            // caller.
            if (commObjectField != null)
            {
                commObjectField.Write(sendData);
                return true;
            }
            return false;
        }

        private string CreateSendMessage(String command)
        {
            string endSymbol = SelectEndSymbol();
            // The same terminator is used for reading replies, so sending and receiving follow one
            // TerminalEnabled setting.
            return string.Concat(command, endSymbol);
        }

        private string SelectEndSymbol()
        {
            // CR alone, or CR followed by LF when TerminalEnabled is CRLF.
            string endSymbol = CR_CODE.ToString();
            if (TerminalEnabled == TSControl.TerminalType.CRLF)
            {
                endSymbol += LF_CODE.ToString();
            }

            return endSymbol;
        }
    }
}
