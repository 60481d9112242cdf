/*
 * Drives a total station over a serial link using a framed, checksummed ASCII protocol, turning
 * the base class's settings, angle and distance operations into command and acknowledgement
 * exchanges. Each command goes out through SendCommand and waits in CheckResponse, with
 * GetAnserData reading any data reply, while callers hold scopedLockField so the angle poller, the
 * distance waiter and foreground calls never interleave on the port. A background poller requests
 * angle packets at the update interval while no distance measurement is starting or running.
 * MeasureStartDist sends its setup commands and then starts a second thread that wakes on
 * DataReceived and folds distance packets into a running average. Measured and configured values
 * live in base-class fields guarded by fieldSycObject; Initialize stops any old threads and starts
 * the poller, and Release stops both threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications.TSControlDR {
    /// <summary>
    /// Driver for Bellerio total stations using framed packets of the form SOH, sender, receiver, STX,
    /// command, ETX, BCC, EOT, CR, LF. All port traffic is serialized through scopedLockField.
    /// Shared measurement state is guarded by fieldSycObject.
    /// </summary>
    public class TSRemoteBellerio : TSRemoteBase {
        /// <summary>
        /// Default angle poll period in milliseconds. WaitDistanceData also uses it as its wait for
        /// the data-received signal, so the measure thread rechecks its release event at least this
        /// often.
        /// </summary>
        const int UpdateAngInterval = 200;
        const int DefaultBaseTimeout = 2000;
        /// <summary>
        /// Join timeout in milliseconds used when stopping worker threads; the angle poller gets
        /// 200 ms more.
        /// </summary>
        const int ThreadAbortTime = 2000;

        private Thread anglePollingThreadField = null;
        private Thread measureThreadField = null;
        private ManualResetEvent releaseAngleThreadEventField = new ManualResetEvent(false);
        private ManualResetEvent releaseDistanceThreadEventField = new ManualResetEvent(false);
        /// <summary>
        /// Set by the serial DataReceived handler while a measure thread runs. Because it is
        /// auto-reset, each successful wait consumes one signal.
        /// </summary>
        private AutoResetEvent receivedDataEventField = new AutoResetEvent(false);
        /// <summary>
        /// True while MeasureStartDist sends its setup commands. The poller reads it inside
        /// scopedLockField and skips its cycle while it is set.
        /// </summary>
        private bool measureStarttingField = false;
        /// <summary>
        /// Remaining distance packets in average mode. It works with currentAveCountField, the
        /// requested count where zero means every packet is stored without averaging, and
        /// currentMsrSumField, the running SD sum.
        /// </summary>
        private int currentMsrRestField = 0;
        private int currentAveCountField = 1;
        private Distance currentMsrSumField = 0.0;
        /// <summary>
        /// Port lock. Monitor reentrancy lets helpers that take it be called from code that already
        /// holds it.
        /// </summary>
        private object scopedLockField = new object();
        /// <summary>
        /// Ack timeout in milliseconds, passed to ReadLine by CheckResponse and by the default
        /// GetAnserData. MeasureStartDist changes it temporarily.
        /// </summary>
        private int TimeoutForReceiveAck = DefaultBaseTimeout;
        private int TimeoutForReceiveData = DefaultBaseTimeout;

        #region some info for Bellerio DR Buletooth protocol

        /// <summary>
        /// Smallest received string accepted as a data packet: SOH, sender, receiver, STX, at least
        /// one command byte, ETX, BCC and EOT.
        /// </summary>
        const int MinCommandLen = 8;
        // Bellerio DR bluetooth protocol : Begin packet code
        const byte SOH = 0x01; const byte STX = 0x02; const byte ETX = 0x03; const byte EOT = 0x04;
        const byte CR = 0x0D; const byte LF = 0x0A;
        const byte ACK = 0x06; const byte NACK = 0x15;
        // Bellerio DR bluetooth protocol : Index of packet components
        const int IndexOfSOH = 0; const int IndexOfSender = 1; const int IndexOfReceiver = 2; const int IndexOfSTX = 3;
        /// <summary>
        /// In an acknowledgement packet the ACK or NACK byte takes the slot that STX takes in a
        /// data packet, hence the shared index 3. The BCC follows directly at index 4.
        /// </summary>
        const int IndexOfACKNACK = 3; const int IndexOfAcksBCC = 4;
        const int IndexOfCommand = 4;
        /// <summary>
        /// Every outgoing command starts with these four bytes, carrying 'R' as sender and 'T' as
        /// receiver. Replies are accepted only when their receiver byte is 'R'.
        /// </summary>
        static readonly byte[] PrefixBytes = { SOH, (byte)'R', (byte)'T', STX };
        /// <summary>
        /// The zero is a BCC placeholder that SendCommand overwrites. It sits fourth from the end,
        /// ahead of EOT, CR and LF.
        /// </summary>
        static readonly byte[] PostfixBytes = { ETX, 0, EOT, CR, LF };
        static readonly string strSOH;
        static readonly string strCRLF;

        /// <summary>
        /// Builds the one-character and two-character strings that ReadLine uses as the start and
        /// end delimiters of each received packet.
        /// </summary>
        static TSRemoteBellerio()
        {
            byte[] buf = { SOH };
            byte[] crlf = { CR, LF };
            strSOH = System.Text.Encoding.ASCII.GetString(buf, 0, buf.Length);
            strCRLF = System.Text.Encoding.ASCII.GetString(crlf, 0, crlf.Length);
        }
        #endregion some info for Bellerio DR Buletooth protocol

        /// <summary>
        /// The 2000 ms base timeout and the 200 ms angle interval go into base fields before any
        /// connection exists.
        /// </summary>
        public TSRemoteBellerio() {
            baseTimeoutField = DefaultBaseTimeout;
            angleUpdateIntervalField = UpdateAngInterval;
        }

        /// <summary>
        /// Stops any threads from a previous session first, so the poller started below is the only
        /// one. Copying BaseTimeout here makes the timeouts follow whatever base value applies at
        /// connect time.
        /// </summary>
        protected override bool Initialize() {
            EndAllThread();

            TimeoutForReceiveAck = BaseTimeout; TimeoutForReceiveData = BaseTimeout;

            // Start thread for polling - angles and angle lock state.
            StartAngleThread();
            return true;
        }

        /// <summary>
        /// The connection test is a single "$AVE" exchange. It succeeds only if the instrument
        /// acknowledges within three attempts; failures and exceptions both yield false.
        /// </summary>
        protected override bool CheckConnect() {
            return SendRecvCommand_TryCatch("$AVE", false);
        }

        #region some info for TM-3.3 or TM-550
        private bool InstrumentModel = true;            //true...TM-3.3, false...TM-550
        #endregion some info for TM-3.3 or TM-550

        /// <summary>
        /// With mode true, pushes the cached target type, prism constant, average count and weather
        /// to the instrument; the vertical-angle origin is not sent on this path. With mode false,
        /// reads the instrument's settings and, on any difference, consults DoYouSetValuesInTS:
        /// UseDataRecorder writes the app's values to the instrument, otherwise the instrument's
        /// values replace the cached fields. Returns false when that call returns false or when any
        /// exchange throws.
        /// </summary>
        public override bool SynchronizeSettings(bool initInstrument, bool mode) {
            AngleV0Direction langVA0Direction;
            Distance ldoubleConst;
            TsMsrTargetType lTargetType;
            int lAverageCount;
            Temperature ldouTemperature;
            Pressure inTPressure;

            try {
                // Get associated members in lock
                lock(fieldSycObject) {
                    langVA0Direction = this.va0DirectionField;
                    ldoubleConst = this.prismConstField;
                    lTargetType = this.targetTypeField;
                    lAverageCount = this.averageCountField;
                    ldouTemperature = this.temperatureField;
                    inTPressure = this.pressureField;
                }

                if(initInstrument) {
                    // Resetting the flag makes CommGetTargetType query "?TGT" again. A timeout or
                    // failed exchange there sets it back to false.
                    InstrumentModel = true;
                }
                // Check or update settings data
                if(mode) {                // to TS
                    CommSetTargetType(lTargetType);

                    CommSetPrismConst(ldoubleConst);

                    CommSetAveCount(lAverageCount);

                    CommSetTmpPress(ldouTemperature, inTPressure);
                }else {                     // from TS
                    // The CND reply is a fixed-width ASCII record whose bytes 9 to 12 are checked
                    // and rewritten in place. A reply shorter than 17 characters throws, and that
                    // ends up as a false return.
                    string cnd = this.CommGetCND();
                    byte[] buf = System.Text.Encoding.ASCII.GetBytes(cnd);
                    if(buf[9] != '2' || buf[10] != 'M' || buf[11] != 'D' || buf[12] != 'V') { 
                        buf[9] = (byte)'2'; buf[10] = (byte)'M'; buf[11] = (byte)'D'; buf[12] = (byte)'V';
                        cnd = System.Text.Encoding.ASCII.GetString(buf, 0, buf.Length);
                        this.CommSetCND(cnd);
                    }
                    // Byte 16 of the CND record holds the vertical-zero origin. 'H' maps to
                    // Horizontal and any other byte to Zenith.
                    AngleV0Direction Tga0VADir = (buf[16] == (byte)'H') ? AngleV0Direction.Horizontal : AngleV0Direction.Zenith;
                    // Each of these reads runs in its own scopedLockField section. Each one throws
                    // InvalidOperationException after three failed reads, and the outer catch
                    // turns that into false.
                    Distance doPrismConst = CommGetPrismConst();
                    TsMsrTargetType iMsrPrismType = CommGetTargetType();
                    int iAveCnt = CommGetAveCount();
                    Temperature dmTmp; Pressure dmPress;
                    CommGetTmpPress(out dmTmp, out dmPress);

                    // The EPSILON tolerance applies to the prism constant, temperature and
                    // pressure. The enums and the average count must match exactly.
                    if( (langVA0Direction != Tga0VADir) || 
                        (Math.Abs(ldoubleConst - doPrismConst) > EPSILON) ||
                        (lTargetType != iMsrPrismType) ||
                        (lAverageCount != iAveCnt) ||
                        (Math.Abs(ldouTemperature - dmTmp) > EPSILON) ||
                        (Math.Abs(inTPressure - dmPress) > EPSILON) ) {

                        //Constraint
                        DoYouSetData doData = new DoYouSetData();
                        // DoYouSetData collects only the pairs that differ, with the app value
                        // first and the instrument value second.
                        if(langVA0Direction != Tga0VADir) {
                            doData.SetV0Direction( langVA0Direction, Tga0VADir);
                        }
                        if(Math.Abs(ldoubleConst - doPrismConst) > EPSILON) {
                            doData.SetPrismConst( ldoubleConst, doPrismConst);
                        }
                        if(lTargetType != iMsrPrismType) {
                            doData.SetTargetType( lTargetType, iMsrPrismType);
                        }
                        if(lAverageCount != iAveCnt) {
                            // The average counts go into DoYouSetData as Distance values because
                            // SetAverage takes that type.
                            doData.SetAverage( (Distance)lAverageCount, (Distance)iAveCnt);
                        }
                        if(Math.Abs(ldouTemperature - dmTmp) > EPSILON) {
                            doData.SetTemperature( ldouTemperature, dmTmp);
                        }
                        if(Math.Abs(inTPressure - dmPress) > EPSILON) {
                            doData.SetPressure( inTPressure, dmPress);
                        }
                        bool WillUSetData = DoYouSetValuesInTS( doData);
                        // The result is stored in SyncData whatever the decision is, so the
                        // recorded differences stay available afterwards.
                        this.SyncData = doData;
                        if(WillUSetData) {
                            // On write-back, the vertical origin rewrites byte 16 of the CND
                            // record already read above: Horizontal becomes 'H' and every other
                            // direction becomes 'V'. Temperature and pressure share one command,
                            // so a difference in either resends both.
                            if(doData.UseDataRecorder) {
                                if(langVA0Direction != Tga0VADir) {
                                    buf[16] = (langVA0Direction == AngleV0Direction.Horizontal) ? (byte)'H' : (byte)'V';
                                    cnd = System.Text.Encoding.ASCII.GetString(buf, 0, buf.Length);
                                    this.CommSetCND(cnd);
                                }
                                if(lTargetType != iMsrPrismType) {
                                    CommSetTargetType(lTargetType);
                                }
                                if(Math.Abs(ldoubleConst - doPrismConst) > EPSILON) {
                                    CommSetPrismConst(ldoubleConst);
                                }
                                if(lAverageCount != iAveCnt) {
                                    CommSetAveCount(lAverageCount);
                                }
                                if((Math.Abs(ldouTemperature - dmTmp) > EPSILON)
                                    || (Math.Abs(inTPressure - dmPress) > EPSILON)) {
                                    CommSetTmpPress(ldouTemperature, inTPressure);
                                }
                            }else {
                                // Adopting the instrument's values overwrites all six fields,
                                // including the ones that already matched.
                                lock(fieldSycObject) {
                                    this.va0DirectionField = Tga0VADir;
                                    this.prismConstField = doPrismConst;
                                    this.targetTypeField = iMsrPrismType;
                                    this.averageCountField = iAveCnt;
                                    this.temperatureField = dmTmp;
                                    this.pressureField = dmPress;
                                }
                            }
                        }else {
                            return false;
                        }
                    }
                }
            }catch {
                // Any exception from the exchanges ends up here and gives false, including parse
                // errors and out-of-range indexing on short replies.
                return false;
            }
            return true;
        }

        public override void Release() {
            EndAllThread();
        }

        /// <summary>
        /// Only the setter is overridden. The instrument is written only when the value actually
        /// changes, and the write happens outside fieldSycObject. A failed exchange throws
        /// InvalidOperationException out of the setter after the field has already been updated.
        /// </summary>
        public override AngleV0Direction VA0Direction {
            set {
                bool iChanged = false;

                lock(fieldSycObject) {
                    if(this.va0DirectionField != value) {
                        iChanged = true;
                        this.va0DirectionField = value;
                    }
                }
                if(iChanged)
                    CommSetV0Direction(value);
            }
        }

        /// <summary>
        /// ProcAnglePacket adds the station offset to every HA it reads, and removing it here
        /// mirrors that, so an angle that is set reads back unchanged.
        /// </summary>
        public override bool SetHAngle(Angle ha) {
            //task HA offset for station azimuth
            lock(fieldSycObject) {
                if(this.haOffsetStationField.HasValue) { //feature offset
                    ha = (ha - this.haOffsetStationField).Normalization();
                }
            }

            string  sSetAngleCmd;
            // The angle goes out as a seven-character, zero-padded DMS string, with no
            // vertical-origin conversion.
            sSetAngleCmd = "!HAN" + ToAngleString(ha, AngleUnit.DMS, 7, false);
            return this.SendRecvCommand_TryCatch(sSetAngleCmd, false);
        }

        /// <summary>
        /// Stops any previous measure thread, clears the distance data and sends the setup
        /// commands. It then starts the waiter thread and raises the start event. No thread is
        /// started when a setup command fails.
        /// </summary>
        public override bool MeasureStartDist(TsMsrMode msrMode) {
            EndDistanceThread();

            // Clear old SD data.
            lock (fieldSycObject) {
                this.measureDistDataField.SD = this.measureDistDataField.aveSD = Distance.DataEmpty;
                this.measureDistStatusField.HasDistData = false;
            }

            // Setup next measure args.
            currentMsrRestField = currentAveCountField = this.AverageCount;
            currentMsrSumField = 0.0;

            // Start Measure
            {
                List<string> sCmds = new List<string>();
                if(this.TargetPrism) {
                    // Uses the same prism-constant encoding as CommSetPrismConst.
                    int lPrismConst = (int)(PrismConst * 1000);
                    sCmds.Add((lPrismConst < 0) ? ("!PSM-" + (-lPrismConst).ToString("D3")) : "!PSM0" + lPrismConst.ToString("D3"));
                    // The target type command is sent only while InstrumentModel is true, matching
                    // CommSetTargetType.
                    if(InstrumentModel) {
                        sCmds.Add((TargetType == TsMsrTargetType.TARGET_DR) ? "!TGTN" :
                            (TargetType == TsMsrTargetType.TARGET_RS) ? "!TGTR" :
                            "!TGTP");
                    }
                }
                // The count is sent as two digits, so 3 becomes "!AVE03".
                sCmds.Add("!AVE" + currentAveCountField.ToString("D2"));
                sCmds.Add("$DNX");
                sCmds.Add(((msrMode == TsMsrMode.MSR_ACCURATE) ? "$MSR" : "$TRK"));

                try {
                    // The flag is set before the lock is taken, so a poller that grabs the lock
                    // first still sees it and skips its request.
                    measureStarttingField = true;
                    // Holding the port lock for the whole sequence keeps poller traffic out.
                    // StartMeasureThread runs inside it, so the new thread's first lock blocks
                    // until the start event below has been raised.
                    lock(scopedLockField) {
                        // Extend response timeout for measure command.
                        TimeoutForReceiveAck = 1000;
                        foreach(string sCmd in sCmds) {
                            if(!SendRecvCommand(sCmd, true)) {
                                return false;
                            }
                        }

                        StartMeasureThread();

                        // A count of zero reports tracking even when accurate mode was requested.
                        this.OnMsrDistChanged((currentAveCountField == 0) ? MsrDistEventType.StartTrackingMsr :
                            (msrMode == TsMsrMode.MSR_ACCURATE) ? MsrDistEventType.StartAccurateMsr :
                            MsrDistEventType.StartTrackingMsr);
                    }
                } catch(InvalidOperationException) {
                    // Communication failures are reported through OnInvalidOperation. Other
                    // exceptions instead try to stop the instrument's measurement.
                    OnInvalidOperation();
                    return false;
                } catch {
                    this.MeasureStopDist();
                    return false;
                } finally {
                    // This runs on every exit path, including the early return, so the flag never
                    // stays set and keep the poller idle.
                    measureStarttingField = false;

                    TimeoutForReceiveAck = DefaultBaseTimeout;
                }
            }
            return true;
        }

        /// <summary>
        /// "$AVE" is the stop command. The measure thread is ended only after the instrument
        /// acknowledges it; otherwise the thread keeps running and false is returned.
        /// </summary>
        public override bool MeasureStopDist() {
            // Stop measure.
            if(!SendRecvCommand_TryCatch("$AVE", false)) {
                if(this.MeasureDistStatus.Measuring) {
                    // Communication error or etc..
                    OnInvalidOperation();
                }
                return false;
            }
            EndDistanceThread();

            // Delete last status message.
            if(this.MeasureDistStatus.Measuring) {
                this.OnMsrDistChanged(MsrDistEventType.StopMsr);
            }
            return true;
        }

        /// <summary>
        /// Clears the distance data even when the stop exchange failed, and always returns true.
        /// </summary>
        public override bool MeasureResetDist() {
            this.MeasureStopDist();

            // Clear SD data.
            lock(fieldSycObject) {
                this.measureDistDataField.SD = this.measureDistDataField.aveSD = Distance.DataEmpty;
                this.measureDistStatusField.HasDistData = false;
            }
            return true;
        }

        /// <summary>
        /// The cached count changes before the instrument is written. If the write fails, the cache
        /// and the instrument differ and false is returned.
        /// </summary>
        public override bool SetAverageCount(int Count) {
            try {
                lock(fieldSycObject) {
                    this.averageCountField = Count;
                }

                // update instrument setting
                CommSetAveCount(Count);
            }catch {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the station, the target and the target height in that order. The first exchange
        /// that fails throws, which skips the rest and yields false. Each command is prefixed with
        /// '*'.
        /// </summary>
        public override bool StakeoutStartDist(ObveDex.Mobile.Common.Coordinate instCoord, ObveDex.Mobile.Common.Distance instHeight,
            ObveDex.Mobile.Common.Coordinate targetCoord, ObveDex.Mobile.Common.Distance targetHeight) {

            try {
                this.CommSetInst(instCoord, instHeight);
                this.CommSetTarget(targetCoord);
                this.CommSetTargetHeight(targetHeight);
            }catch {
                return false;
            }
            return true;
        }

        public override bool StakeoutStopDist() {
            // The pause runs whether or not the "$HAN" exchange succeeded.
            bool rtn = SendRecvCommand_TryCatch("$HAN", false);
            Thread.Sleep(500);

            return rtn;
        }

        #region other methods

        /// <summary>
        /// Does nothing while a poller reference exists; EndAngleThread clears that reference.
        /// </summary>
        private void StartAngleThread() {
            if(anglePollingThreadField != null)
                return;
            anglePollingThreadField = new Thread(PollingAngleDataThread);
            anglePollingThreadField.Start();
        }

        private void StartMeasureThread() {
            if(measureThreadField != null)
                return;
            measureThreadField = new Thread(WaitDistanceDataThread);
            measureThreadField.Start();
        }

        /// <summary>
        /// Signals the poller, then waits a little longer than ThreadAbortTime for it to exit. The
        /// event is reset so the next poller starts unsignalled.
        /// </summary>
        private void EndAngleThread() {

            if(anglePollingThreadField != null) {

                releaseAngleThreadEventField.Set();
                anglePollingThreadField.Join(ThreadAbortTime + 200);
                anglePollingThreadField = null;
            }
            releaseAngleThreadEventField.Reset();
        }

        /// <summary>
        /// Follows the same pattern as EndAngleThread with a 2000 ms join. The reference is cleared
        /// whether or not Join returned true, and the reset makes a new waiter start unsignalled.
        /// </summary>
        private void EndDistanceThread() {

            if(measureThreadField != null) {

                releaseDistanceThreadEventField.Set();
                measureThreadField.Join(ThreadAbortTime);
                measureThreadField = null;
            }
            releaseDistanceThreadEventField.Reset();
        }

        private void EndAllThread() {
            EndDistanceThread();
            EndAngleThread();
        }

        /// <summary>
        /// Waits the interval on the release event, so setting the event ends the loop at once
        /// instead of after a full period. The interval is reread each cycle, so a change takes
        /// effect on the next wait.
        /// </summary>
        private void PollingAngleDataThread() {

            int iWaitInterval = angleUpdateIntervalField;
            while(!releaseAngleThreadEventField.WaitOne(iWaitInterval, false)) {
                iWaitInterval = angleUpdateIntervalField;
                try {
                    lock(scopedLockField) {
                        bool iMeasureDistStatus;
                        lock(fieldSycObject) {
                            iMeasureDistStatus = measureDistStatusField.Measuring;
                        }
                        // Skips the request while angle updates are disabled, or while a
                        // measurement is starting or running, because the measure thread reads the
                        // incoming packets then.
                        if(!measureStarttingField && !iMeasureDistStatus && angleUpdateEnabledField) {

                            if(commObjectField == null)
                                throw new InvalidOperationException();

                            // Fix response from Bellerio TSs that sometimes can't directly move to measure state.
                            SendCommand("$REC");

                            // CheckResponse gets the release event so a shutdown request breaks
                            // its read loop. Angle packets that arrive before the acknowledgement
                            // are processed there as well.
                            if(CheckResponse(releaseAngleThreadEventField) == true) {
                                string packetString;

                                if(GetAnserData(out packetString, releaseAngleThreadEventField) == true) {
                                    // Only " PN" replies carry angles; other replies are dropped.
                                    if(packetString.Substring(0, 3) == " PN") {
                                        ProcAnglePacket(packetString);
                                    }
                                }

                                // Send using receiving data.
                                if(!InstrumentModel)
                                    SendAckNack(ACK);
                            }
                        }
                    }
                } catch(InvalidOperationException) {
                    // Communication error or etc..
                    OnInvalidOperation();
                    // An InvalidOperationException, including the one thrown when the port object
                    // is missing, ends the poller for good after notifying. Other exceptions are
                    // swallowed and the next cycle runs.
                    break;
                } catch {
                    // Otherwise
                }
            }

        }

        /// <summary>
        /// Subscribes to DataReceived under the port lock and runs the wait loop. On exit it always
        /// unsubscribes and raises StopMsr, whether the loop ended by release, by a finished
        /// average or by an exception.
        /// </summary>
        private void WaitDistanceDataThread() {
            SerialDataReceivedEventHandler lSerialWaitHandle = null;
            try {
                lock(scopedLockField) {
                    lSerialWaitHandle = new SerialDataReceivedEventHandler(commObjectField_DataReceived);
                    commObjectField.DataReceived += lSerialWaitHandle;
                }
                WaitDistanceData();
            } finally {
                if(lSerialWaitHandle != null) {
                    commObjectField.DataReceived -= lSerialWaitHandle;
                }
                // Set stop message
                this.OnMsrDistChanged(MsrDistEventType.StopMsr);
            }
        }

        /// <summary>
        /// Checks the release event without blocking, then waits up to 200 ms for a data-received
        /// signal. Each signal leads to one packet read, with a 500 ms timeout, under the port
        /// lock.
        /// </summary>
        private void WaitDistanceData() {

            while(!releaseDistanceThreadEventField.WaitOne(0, false)) {
                // Wait data.
                if(receivedDataEventField.WaitOne(UpdateAngInterval, false)) {
                    lock(scopedLockField) {
                        try {
                            string packetString;
                            if(GetAnserData(out packetString, releaseDistanceThreadEventField, 500) == true) {
                                // Angle packets can arrive between distance packets. They update
                                // HA and VA without counting toward the average.
                                if(packetString.Substring(0, 3) == " PN") {
                                    ProcAnglePacket(packetString);
                                    continue;
                                }
                                if(packetString.Substring(0, 3) != " SD") {
                                    continue;
                                }
                                ProcDistancePacket(packetString);
                                // In average mode, ProcDistancePacket has just brought the
                                // remaining count to zero, so the thread ends. Continuous mode,
                                // with a count of zero, keeps running until released.
                                if(currentAveCountField > 0 && currentMsrRestField == 0) {
                                    break;  // Leave from wait loop for Average style measure command.
                                }
                            } else if(!releaseDistanceThreadEventField.WaitOne(0, false)) {
                                // A read that fails while the thread is still wanted is answered
                                // with NACK.
                                SendAckNack(NACK);
                            }
                        } catch {
                            // An exception ends the loop only when no measurement is flagged;
                            // otherwise the next signal tries again.
                            if(!measureDistStatusField.Measuring) break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread and only sets the event, so parsing stays on the
        /// measure thread under the port lock.
        /// </summary>
        private void commObjectField_DataReceived(object sender, SerialDataReceivedEventArgs e) {
            receivedDataEventField.Set();
        }

        /// <summary>
        /// The helpers treat the received string as ending at EOT, so ETX, BCC and EOT are its last
        /// three bytes; for a 12-byte string they sit at indices 9, 10 and 11.
        /// </summary>
        private int IndexOfETX(int len) { return len - 3; }
        private int IndexOfBCC(int len) { return len - 2; }
        private int IndexOfEOT(int len) { return len - 1; }

        /// <summary>
        /// Sums the bytes from start up to but not including end, wrapping at 256, then maps the
        /// result into 0x20..0x5F. For an ACK packet, 'R' + 'T' + 0x06 = 172; 172 % 64 = 44; 44 +
        /// 32 = 76, so the BCC byte is 'L'.
        /// </summary>
        private byte CalcBcc(byte[] buf, int start, int end) {
            byte lByte = 0;
            for(int i = start; i < end; i++) {
                lByte += buf[i]; // Bellerio's spec. is summaly.
            }
            return (byte)((lByte % 0x40) + 0x20);
        }

        /// <summary>
        /// Sends a bare acknowledgement, SOH 'R' 'T' code BCC EOT CR LF, without STX/ETX framing.
        /// The code replaces the placeholder at index 3, and the BCC covers bytes 1 to 3. Unlike
        /// SendCommand it calls Write, so no result is reported.
        /// </summary>
        private void SendAckNack(byte code) {

            byte[] SendPacket = { 
                                        SOH, (byte)'R', (byte)'T', ACK,
                                        0, 
                                        EOT, 
                                        CR, LF
                                    };
            SendPacket[IndexOfSTX] = code;
            SendPacket[IndexOfAcksBCC] = CalcBcc(SendPacket, IndexOfSOH + 1, IndexOfAcksBCC);

            commObjectField.Write(System.Text.Encoding.ASCII.GetString(SendPacket, 0, SendPacket.Length));
        }

        private bool SendCommand(string command) {
            return SendCommand(System.Text.Encoding.ASCII.GetBytes(command));
        }

        /// <summary>
        /// Frames the command and fills the BCC at length minus 4, covering sender through ETX. For
        /// "$AVE" the array has 13 bytes, SOH R T STX $ A V E ETX BCC EOT CR LF, with the BCC at
        /// index 9 summed over indices 1 to 8. Returns false when the port object is missing or
        /// WriteEx reports failure.
        /// </summary>
        private bool SendCommand(byte[] command) {
            List<byte> sendPacket = new List<byte>(PrefixBytes.Length + command.Length + PostfixBytes.Length);
            sendPacket.AddRange(PrefixBytes);
            sendPacket.AddRange(command);
            sendPacket.AddRange(PostfixBytes);
            byte[] sendArray = sendPacket.ToArray();

            sendArray[sendArray.Length - 4] = CalcBcc(sendArray, IndexOfSOH + 1, sendArray.Length - 4);

            if(commObjectField == null || commObjectField.WriteEx(System.Text.Encoding.ASCII.GetString(sendArray, 0, sendArray.Length)) == false)
                return false;
            return true;
        }

        /// <summary>
        /// Reads packets until an ACK or NACK addressed to 'R' arrives, and returns true only for
        /// ACK. Valid " PN" data packets seen meanwhile are processed as angles; anything else is
        /// ignored. With release null, the loop ends only by a return or by an exception from
        /// ReadLine.
        /// </summary>
        private bool CheckResponse(ManualResetEvent release) {

            do {
                string str = ReadLine(strSOH, strCRLF, TimeoutForReceiveAck);
                byte[] buf = System.Text.Encoding.ASCII.GetBytes(str);
                if(buf.Length >= 4 && buf[IndexOfReceiver] == (byte)'R') {
                    if(buf[IndexOfACKNACK] == ACK || buf[IndexOfACKNACK] == NACK) {
                        return (buf[IndexOfACKNACK] == ACK) ? true : false;
                    }
                    if(buf.Length >= MinCommandLen && (buf[IndexOfSTX] == STX)) {
                        byte bcc = this.CalcBcc(buf, IndexOfSOH + 1, IndexOfBCC(buf.Length));
                        if(buf[IndexOfBCC(buf.Length)] == bcc
                            && System.Text.Encoding.ASCII.GetString(buf, IndexOfCommand, 3) == " PN") {
                            this.ProcAnglePacket(System.Text.Encoding.ASCII.GetString(buf, IndexOfCommand, IndexOfETX(buf.Length) - IndexOfCommand));
                        }
                    }
                }
            } while(release == null || !release.WaitOne(0, false));
            return false;
        }

        private bool GetAnserData(out string dataPacket, ManualResetEvent release) {
            return GetAnserData(out dataPacket, release, TimeoutForReceiveAck);
        }

        /// <summary>
        /// Makes up to three reads, and the first well-formed data packet decides the result. A
        /// matching BCC returns the text from the command byte up to ETX; a mismatch returns false
        /// at once without retrying. A read that doesn't fit, such as a stray ACK, uses up one try,
        /// unless release is already set, in which case the method returns at once.
        /// </summary>
        private bool GetAnserData(out string dataPacket, ManualResetEvent release, int timeout) {

            dataPacket = null;

            for(int retryCount = 0; retryCount < 3; retryCount++) {
                string str = ReadLine(strSOH, strCRLF, timeout);
                byte[] buf = System.Text.Encoding.ASCII.GetBytes(str);
                if(buf.Length >= MinCommandLen && buf[IndexOfReceiver] == (byte)'R' && (buf[IndexOfSTX] == STX)) {
                    byte bcc = this.CalcBcc(buf, IndexOfSOH + 1, IndexOfBCC(buf.Length));
                    if(buf[IndexOfBCC(buf.Length)] == bcc) {
                        dataPacket = System.Text.Encoding.ASCII.GetString(buf, IndexOfCommand, IndexOfETX(buf.Length) - IndexOfCommand);
                        return true;
                    } else {
                        dataPacket = null;
                        return false;
                    }
                } else if(release != null && release.WaitOne(0, false)) {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// The angle fields sit at fixed offsets in the packet text: HA at 28 and VA at 41, nine
        /// characters each. The station offset is added to HA. angleGetField is set on every packet
        /// even when nothing changed, while OnAngleChanged fires only on a change, after the lock
        /// is released.
        /// </summary>
        private void ProcAnglePacket(string cmd) {
            string s = cmd.Substring(4 + 24, 9);

            Angle dHA = this.ParseAngle(s, AngleUnit.DMS, false);

            string s1 = cmd.Substring(4 + 37, 9);

            Angle dVA = this.ParseAngle(s1, AngleUnit.DMS, true);
            bool iChanged = false;

            lock(fieldSycObject) {
                //task HA offset for station azimuth
                if(this.haOffsetStationField.HasValue) { //feature offset
                    dHA = (dHA + this.haOffsetStationField).Normalization();
                }

                if((this.measureAngleDataField.HA != dHA) || (this.measureAngleDataField.VA != dVA)) {
                    this.measureAngleDataField.HA = dHA;
                    this.measureAngleDataField.VA = dVA;
                    iChanged = true;
                }

                this.angleGetField = true;
            }
            if(iChanged)
                this.OnAngleChanged();
        }

        /// <summary>
        /// SD is read at offset 4, HA at 17 and VA at 30, nine characters each. With AverageCount 3
        /// and SDs 10.001, 10.003 and 10.002, the rest count goes 3, 2, 1, 0 and the sum reaches
        /// 30.006. aveSD then becomes 10.002, and GetAveDist is raised after GetDistData.
        /// </summary>
        private void ProcDistancePacket(string cmd) {
            Distance dSD = ParseDistance(cmd.Substring(4, 9), DistanceUnit.Meter);

            string s = cmd.Substring(4 + 13, 9);

            Angle dHA = this.ParseAngle(s, AngleUnit.DMS, false);

            string s0 = cmd.Substring(4 + 26, 9);
            Angle dVA = this.ParseAngle(s0, AngleUnit.DMS, true);
            bool iSuccess = false;
            bool iFinish = false;
            bool iAngeChanged = false;

            lock(fieldSycObject) {
                //task HA offset for station azimuth

                if(this.haOffsetStationField.HasValue) { //feature offset
                    dHA = (dHA + this.haOffsetStationField).Normalization();
                }

                if((this.measureAngleDataField.HA != dHA) || (this.measureAngleDataField.VA != dVA)) {
                    this.measureAngleDataField.HA = dHA;
                    this.measureAngleDataField.VA = dVA;
                    iAngeChanged = true;
                }

                // Once the rest count reaches zero in average mode, later packets still update the
                // angles but leave the distance data untouched.
                if( (currentAveCountField == 0) || (currentMsrRestField > 0)) {
                    this.measureDistDataField.HA = dHA;
                    this.measureDistDataField.VA = dVA;
                    this.measureDistDataField.SD = dSD;
                    this.measureDistStatusField.HasDistData = true;
                    iSuccess = true;

                    if(currentAveCountField > 0 && currentMsrRestField > 0) {
                        currentMsrSumField += dSD;
                        if(--currentMsrRestField == 0) {
                            measureDistDataField.aveSD = currentMsrSumField / (double)currentAveCountField;
                            iFinish = true;
                        }
                    }
                }
            }

            // Events are raised after fieldSycObject is released, in the order angle, distance,
            // average.
            if(iAngeChanged)
                this.OnAngleChanged();

            if(iSuccess)
                this.OnMsrDistChanged(MsrDistEventType.GetDistData);

            if(iFinish)
                this.OnMsrDistChanged(MsrDistEventType.GetAveDist);
        } //end

        // convertVAOrigin = true if Angle value is vertical angle
        private Angle ParseAngle(string strAngle, AngleUnit unit, bool convertVAOrigin) {
            // Accepts 7 to 9 characters after trimming and inserts a decimal point: after four
            // characters when longer than 7, otherwise after three, and one place later for Mil.
            // "1234530" becomes "123.4530" and "12345300" becomes "1234.5300". A parse failure
            // returns DataEmpty rather than throwing.
            strAngle = strAngle.Trim();
            Angle ret = Angle.DataEmpty;
            if(strAngle.Length < 7 || strAngle.Length > 9) {
                return Angle.DataEmpty;
            }
            int iPos = (strAngle.Length > 7 ? 4 : 3);
            if(unit == AngleUnit.Mil) iPos++;
            strAngle = strAngle.Insert(iPos, ".");
            try {
                ret = Angle.Parse(strAngle, unit);
            } catch {
                ret = Angle.DataEmpty;
            }
            // Vertical angles are re-based for VA0Direction. Horizontal gives π/2 minus the value,
            // so 80° becomes 10°. Compass gives π/2 minus values up to π and subtracts 3π/2 from
            // larger ones, so 270° becomes 0°. Any other direction leaves the value unchanged, and
            // empty values skip the conversion.
            if(ret.HasValue && convertVAOrigin) {
                ret = ret.Normalization();
                switch(VA0Direction) {
                    case AngleV0Direction.Horizontal:
                        ret = (Angle)(System.Math.PI / 2) - ret;
                        ret = ret.Normalization();

                        break;
                    case AngleV0Direction.Compass:
                        ret = ((double)ret <= System.Math.PI) ? (Angle)(System.Math.PI / 2) - ret : ret - (Angle)(3.0 / 2 * System.Math.PI);
                        break;
                }
            }
            return ret;
        } //end

        /// <summary>
        /// Accepts trimmed lengths of 6, 7, 9 or 12. It inserts a point four places from the end
        /// when unit compares equal to zero, otherwise three places from the end, so "0123456" with
        /// four places becomes "012.3456". Any other length, or a parse failure, gives DataEmpty.
        /// </summary>
        private static Distance ParseDistance(string strDist, DistanceUnit unit) {
            strDist = strDist.Trim();
            Distance ret = Distance.DataEmpty;
            if(strDist.Length != 6 && strDist.Length != 7 && strDist.Length != 9 && strDist.Length != 12) {
                return ret;
            }
            int iPos = strDist.Length - ((unit == 0) ? 4 : 3);
            strDist = strDist.Insert(iPos, ".");
            try {
                ret = Distance.Parse(strDist.Trim(), unit);
            } catch {
                ret = Distance.DataEmpty;
            }
            return ret;
        } //end ParseDistance

        /// <summary>
        /// Left-pads with zeros to len and keeps a leading minus in front: at length 7, "-123"
        /// becomes "-000123" and "4530" becomes "0004530". Strings already len characters or longer
        /// are returned unchanged.
        /// </summary>
        private string FormatZero(string s, int len) {   // pad with zeros, keeping a leading minus sign
            if(s.Length <= len) {
                if(s.Length < len) {
                    if(s[0] == '-') {
                        s = s.Substring(1);
                        s = "-" + ("000000000000000".Substring(0, len - s.Length - 1)) + s;
                    } else {
                        s = ("000000000000000".Substring(0, len - s.Length)) + s;
                    }
                }
            }
            return s;
        }  //end FormatZero

        /// <summary>
        /// Reverses ParseAngle's vertical re-basing when convertVAOrigin is set, then formats by
        /// unit and zero-pads to len. For Gon and Mil, the formatted text loses the single
        /// character just before its last four or five (Gon) or three or four (Mil) characters. The
        /// longer form is used when len is 9 or more.
        /// </summary>
        private string ToAngleString(Angle ang, AngleUnit unit, int len, bool convertVAOrigin) {

            if(convertVAOrigin) {
                ang = ang.Normalization();
                switch(VA0Direction) {
                    case AngleV0Direction.Horizontal:
                        ang = ((Angle)((System.Math.PI) / 2) - ang).Normalization();
                        break;
                    case AngleV0Direction.Compass:
                        ang = ((double)ang <= System.Math.PI) ? ((Angle)(System.Math.PI / 2) - ang) : (ang - (Angle)(3.0 / 2 * System.Math.PI));
                        break;
                }
            }

            string transt;
            switch(unit) {
                case AngleUnit.Gon:
                    if(len < 9) {
                        transt = ang.ToString("G4");
                        transt = transt.Substring(0, transt.Length - 5) + transt.Substring(transt.Length - 4, 4);
                    } else {
                        transt = ang.ToString("G5");
                        transt = transt.Substring(0, transt.Length - 6) + transt.Substring(transt.Length - 5, 5);
                    }
                    break;

                case AngleUnit.Mil:
                    if(len < 9) {
                        transt = ang.ToString("M3");
                        transt = transt.Substring(0, transt.Length - 4) + transt.Substring(transt.Length - 3, 3);
                    } else {
                        transt = ang.ToString("M4");
                        transt = transt.Substring(0, transt.Length - 5) + transt.Substring(transt.Length - 4, 4);
                    }
                    break;
                case AngleUnit.DMS:
                default:
                    // DMS uses the "%d%m%s" pattern and adds "%u" from length 9 up.
                    transt = (len < 9) ? ang.ToString("%d%m%s") : ang.ToString("%d%m%s%u");
                    break;
            }
            return this.FormatZero(transt, len);
        } //end

        /// <summary>
        /// Scales to ten-thousandths and truncates. For negatives the digit count drops by one so
        /// the minus sign keeps the width: 1.5 at 7 digits gives "0015000" and -1.5 gives
        /// "-015000".
        /// </summary>
        private string ToDistanceString(Distance dist, int digit) {
            long iVal = (long)(double)(dist * 10000);
            digit = (iVal >= 0) ? digit : digit - 1;
            return iVal.ToString("D" + digit.ToString());
        } //end

        /// <summary>
        /// Query pattern shared by the CommGet methods. "?PSM" must be acknowledged, otherwise it
        /// throws, and then replies are read under the port lock. Angle packets and unrelated
        /// replies are skipped without using up a retry. Only failed reads count, each answered
        /// with NACK, and three of them throw InvalidOperationException. While InstrumentModel is
        /// false, every received packet is acknowledged.
        /// </summary>
        private Distance CommGetPrismConst() {
            lock(scopedLockField) {
                SendRecvCommand("?PSM", true);
                string packetString;
                int retryCount = 3;
                while(retryCount > 0) {
                    if(GetAnserData(out packetString, null)) {
                        if(!InstrumentModel)
                            SendAckNack(ACK);
                        if(packetString.Substring(0, 3) == " PN") {
                            this.ProcAnglePacket(packetString);
                            continue;
                        }
                        if(packetString.Substring(0, 3) != "PSM") {
                            continue;
                        }
                        // Four characters from offset 4 hold the constant in thousandths: "0030"
                        // gives 0.030 and "-030" gives -0.030.
                        return int.Parse(packetString.Substring(4, 4)) / 1000.0;
                    } else {
                        this.SendAckNack(NACK);
                        retryCount--;
                    }
                }
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// With InstrumentModel false, the cached type is returned without a query. A timeout or
        /// failed exchange while querying sets InstrumentModel to false, so later calls and measure
        /// setup leave the target type alone until SynchronizeSettings resets the flag.
        /// </summary>
        private TsMsrTargetType CommGetTargetType() {
            lock(scopedLockField) {
                if(!InstrumentModel) {
                    return targetTypeField;
                }
                try {
                    SendRecvCommand("?TGT", true);
                    string packetString;
                    int retryCount = 3;
                    while(retryCount > 0) {
                        if(GetAnserData(out packetString, null)) {
                            if(packetString.Substring(0, 3) == " PN") {
                                this.ProcAnglePacket(packetString);
                                continue;
                            }
                            if(packetString.Substring(0, 3) != "TGT") {
                                continue;
                            }
                            // 'N' maps to TARGET_DR, 'R' to TARGET_RS and any other character to
                            // TARGET_TP, the reverse of the encoding in CommSetTargetType.
                            return packetString[4] == 'N' ? TsMsrTargetType.TARGET_DR :
                                packetString[4] == 'R' ? TsMsrTargetType.TARGET_RS :
                                TsMsrTargetType.TARGET_TP;
                        } else {
                            this.SendAckNack(NACK);
                            retryCount--;
                        }
                    }
                } catch(TimeoutException) {
                    InstrumentModel = false;
                    return targetTypeField;
                } catch(InvalidOperationException) {
                    InstrumentModel = false;
                    return targetTypeField;
                }
            }
            throw new InvalidOperationException();
        }

        private int CommGetAveCount() {
            lock(scopedLockField) {

                SendRecvCommand("?AVE", true);
                string packetString;
                int retryCount = 3;
                while(retryCount > 0) {
                    if(GetAnserData(out packetString, null)) {
                        if(!InstrumentModel)
                            SendAckNack(ACK);
                        if(packetString.Substring(0, 3) == " PN") {
                            this.ProcAnglePacket(packetString);
                            continue;
                        }
                        if(packetString.Substring(0, 3) != " AV") {
                            continue;
                        }
                        // The average count is read from two digits at offset 5 of an " AV" reply.
                        return int.Parse(packetString.Substring(5, 2));
                    } else {
                        this.SendAckNack(NACK);
                        retryCount--;
                    }
                }
            }
            throw new InvalidOperationException();
        }

        private void CommGetTmpPress(out Temperature tmp, out Pressure press) {
            lock(scopedLockField) {
                SendRecvCommand("?T-P", true);
                string packetString;
                int retryCount = 3;
                while(retryCount > 0) {
                    if(GetAnserData(out packetString, null)) {
                        if(!InstrumentModel)
                            SendAckNack(ACK);
                        if(packetString.Substring(0, 3) == " PN") {
                            this.ProcAnglePacket(packetString);
                            continue;
                        }
                        if(packetString.Substring(0, 3) != "TMP") {
                            continue;
                        }
                        // Temperature is three characters from offset 4 and pressure four
                        // characters from offset 11 of a "TMP" reply.
                        tmp = double.Parse(packetString.Substring(4, 3));
                        press = double.Parse(packetString.Substring(11, 4));
                        return;
                    } else {
                        this.SendAckNack(NACK);
                        retryCount--;
                    }
                }
            }
            throw new InvalidOperationException();
        }

        private string CommGetCND() {
            lock(scopedLockField) {
                SendRecvCommand("?CND", true);
                string packetString;
                int retryCount = 3;
                while(retryCount > 0) {
                    if(GetAnserData(out packetString, null)) {
                        if(!InstrumentModel)
                            SendAckNack(ACK);
                        if(packetString.Substring(0, 3) == " PN") {
                            this.ProcAnglePacket(packetString);
                            continue;
                        }
                        if(packetString.Substring(0, 3) != "CND") {
                            continue;
                        }
                        // Returns the record after the "CND" tag and the character that follows
                        // it. CommSetCND sends it back after "!CND", so bytes changed in place
                        // leave the rest of the record intact.
                        return packetString.Substring(4);
                    } else {
                        this.SendAckNack(NACK);
                        retryCount--;
                    }
                }
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Truncates to thousandths. Non-negative values get a '0' in the sign slot and negatives a
        /// '-', so 0.030 gives "!PSM0030" and -0.030 gives "!PSM-030".
        /// </summary>
        private void CommSetPrismConst(Distance psmConst) {
            string buf;
            int PsmConst = (int)(psmConst * 1000);
            if(PsmConst >= 0) {
                buf = "!PSM" + "0" + PsmConst.ToString("D3");
            } else {
                buf = "!PSM" + "-" + (-PsmConst).ToString("D3");
            }

            SendRecvCommand_Lock(buf, true);
        }

        /// <summary>
        /// Does nothing while InstrumentModel is false.
        /// </summary>
        private void CommSetTargetType(TsMsrTargetType targetType) {
            if(!InstrumentModel) {
                return;
            }
            string buf = (targetType == TsMsrTargetType.TARGET_RS) ? "!TGTR" :
                (targetType == TsMsrTargetType.TARGET_DR) ? "!TGTN" :
                "!TGTP";
            SendRecvCommand_Lock(buf, true);
        }

        private void CommSetAveCount(int ave) {
            string buf;
            buf = "!AVE" + ave.ToString("D2");

            SendRecvCommand_Lock(buf, true);
        }

        /// <summary>
        /// The sign slot is '0' or '-', followed by the truncated two-digit temperature, a space
        /// and the four-digit pressure. 15.7 and 1013.2 give "!T-P015 1013", and -5 and 1013 give
        /// "!T-P-05 1013".
        /// </summary>
        private void CommSetTmpPress(Temperature tmp, Pressure press) {
            string pm = "0";
            if(tmp < 0) {
                pm = "-";
                tmp = -tmp;
            }
            string buf = "!T-P" + pm + ((int)tmp).ToString("D2") + " " + ((int)press).ToString("D4");

            SendRecvCommand_Lock(buf, true);
        }

        /// <summary>
        /// Reads the CND record, changes only byte 16, and writes it back: 'H' for Horizontal and
        /// 'V' for every other direction. The read and the write take the port lock separately, so
        /// poller traffic can fall between them.
        /// </summary>
        private void CommSetV0Direction(AngleV0Direction v0dir) {
            string oCND_buf = this.CommGetCND();
            byte[] buf = System.Text.Encoding.ASCII.GetBytes(oCND_buf);
            buf[16] = (v0dir == AngleV0Direction.Horizontal) ? (byte)'H' : (byte)'V';
            oCND_buf = System.Text.Encoding.ASCII.GetString(buf, 0, buf.Length);

            this.CommSetCND(oCND_buf);
        }

        private void CommSetCND(string cnd) {
            string buf = "!CND" + cnd;
            SendRecvCommand_Lock(buf, true);
        }

        /// <summary>
        /// The height gets 7 digits and each coordinate 12, all in ten-thousandths, separated by
        /// spaces in the order N, E, Z.
        /// </summary>
        private void CommSetInst(Coordinate instCoord, Distance instHeight) {
            string lPara;
            lPara = "!BSE" + this.ToDistanceString(instHeight, 7) +
                " " + this.ToDistanceString(instCoord.N, 12) +
                " " + this.ToDistanceString(instCoord.E, 12) +
                " " + this.ToDistanceString(instCoord.Z, 12);

            SendRecvCommand_Lock("*" + lPara, true);
        }

        private void CommSetTarget(Coordinate targetCoord) {
            string lPara;
            lPara = "!SOC" +
                this.ToDistanceString(targetCoord.N, 12) +
                " " + this.ToDistanceString(targetCoord.E, 12) +
                " " + this.ToDistanceString(targetCoord.Z, 12);

            SendRecvCommand_Lock("*" + lPara, true);
        }

        private void CommSetTargetHeight(Distance targetHeight) {
            string lPara;
            lPara = "!H-T" + this.ToDistanceString(targetHeight, 7);

            SendRecvCommand_Lock("*" + lPara, true);
        }

        /// <summary>
        /// The outermost wrapper: a locked exchange in which any exception is swallowed into false.
        /// </summary>
        private bool SendRecvCommand_TryCatch(string command, bool mode) {
            bool success = false;
            try {
                success = SendRecvCommand_Lock(command, mode);
            } catch {
            }
            return success;
        }

        /// <summary>
        /// The locked variant, for callers not already holding scopedLockField. With mode true, a
        /// failure throws InvalidOperationException after the lock is released.
        /// </summary>
        private bool SendRecvCommand_Lock(string command, bool mode) {
            bool success = false;
            lock(scopedLockField) {
                success = this.SendRecvCommand(command);
            }
            this.ThrowInvalidOperationExxception(success, mode);
            return success;
        }

        /// <summary>
        /// The unlocked variant, for callers that already hold scopedLockField.
        /// </summary>
        private bool SendRecvCommand(string command, bool mode) {
            bool success = false;
            success = this.SendRecvCommand(command);
            this.ThrowInvalidOperationExxception(success, mode);
            return success;
        }

        /// <summary>
        /// Makes up to three attempts, each sending the full frame and waiting for ACK or NACK; a
        /// NACK or a send failure leads to the next attempt. An exception from CheckResponse
        /// propagates out of the retry loop.
        /// </summary>
        private bool SendRecvCommand(string command) {
            bool success = false;
            for(int retryCount = 0; retryCount < 3; retryCount++) {
                if(this.SendCommand(command) && this.CheckResponse(null)) {
                    success = true;
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// mode chooses between throwing and returning normally when success is false.
        /// </summary>
        private void ThrowInvalidOperationExxception(bool success, bool mode) {
            if(!success) {
                if(mode) {
                    throw new InvalidOperationException();
                }
            }
        }

        #endregion other methods
    }
}
