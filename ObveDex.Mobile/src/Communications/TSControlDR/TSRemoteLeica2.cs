/*
 * Talks to a surveying instrument through text request and reply packets, keeping current angles
 * and slope distances in fields shared with TSRemoteBase. Initialize starts a background thread
 * that polls angles at a fixed interval. MeasureStartDist sets the measuring mode and prism
 * constant, then starts a second thread that triggers distance measurements, retries reads and
 * builds an average. Every exchange goes through SendRecvCommand, which keeps each send and its
 * receive together under sendReceiveLockField and matches replies by a transaction ID cycling from
 * 1 to 7. Each thread stops when its ManualResetEvent is set; EndAllThread stops the measuring
 * thread first, then the poller, and resets both events so either can be started again.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Threading;

using ObveDex.Mobile;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    public class TSRemoteLeica2 : TSRemoteBase
    {
        /// <summary>
        /// Copied into angleUpdateIntervalField; the polling thread waits this many milliseconds
        /// between requests, after a first wait of 1 ms.
        /// </summary>
        private const int UpdateAngInterval = 200;

        /// <summary>
        /// Sent as the first parameter of each ID_TMC_GetSimpleMea read during distance
        /// measurement, giving "500,1".
        /// </summary>
        private const int MsrWaitTime = 500;

        /// <summary>
        /// Number of reads made after each distance trigger before the trigger is sent again.
        /// </summary>
        private const int MsrTrials = 5;

        /// <summary>
        /// Starting value of both baseTimeoutField and TimeoutForReceiveData.
        /// </summary>
        private const int DefaultBaseTimeout = 2000;

        /// <summary>
        /// Join limit in milliseconds for the measuring thread; the angle thread is given 200 ms
        /// more.
        /// </summary>
        private const int ThreadAbortTime = 5000;

        /// <summary>
        /// Null whenever no polling thread is recorded; StartAngleThread checks it, so that path
        /// creates at most one poller.
        /// </summary>
        private Thread anglePollingThreadField = null;

        private Thread measureThreadField = null;

        /// <summary>
        /// Read by the polling thread to skip its request; cleared in the finally block of
        /// MeasureStartDist.
        /// </summary>
        private bool measureStarttingField = false;

        /// <summary>
        /// Readings still needed for the current average; counts down in ProcDistancePacket from
        /// the AverageCount set at start.
        /// </summary>
        private int currentMsrRestField = 0;

        /// <summary>
        /// Stores the base timeout and polling interval in base-class fields before any thread can
        /// start.
        /// </summary>
        public TSRemoteLeica2()
        {
            baseTimeoutField = DefaultBaseTimeout;
            angleUpdateIntervalField = UpdateAngInterval;
        }

        protected override bool Initialize()
        {
            // Ends threads left from an earlier session before the timeout is reset and polling
            // restarts, so the new poller starts with a cleared release event.
            EndAllThread();
            TimeoutForReceiveData = BaseTimeout;
            StartAngleThread();
            return true;
        }

        protected override bool CheckConnect()
        {
            bool status = false;
            // Angle updates are switched off around the null-procedure ping so the polling thread
            // skips its requests; the finally block puts back the earlier setting.
            bool oldAngleUpdateEnabledField = angleUpdateEnabledField;
            try
            {
                angleUpdateEnabledField = false;
                string[] dummy;
                // Succeeds only when a reply arrives and its return code is GRC_OK;
                // SendRecvCommand_TryCatch turns any exception into false.
                if (SendRecvCommand_TryCatch(ID_COM_NullProc, null, out dummy, null, false))
                {
                    status = (GetGRCResult(dummy) == GRC_OK);
                }
            }
            finally
            {
                angleUpdateEnabledField = oldAngleUpdateEnabledField;
            }
            return status;
        }

        public override bool SynchronizeSettings(bool initInstrument, bool mode)
        {
            try
            {
                // Clears earlier distance state, then compares PrismConst with the instrument's
                // constant; differences of EPSILON or less count as equal and need no action.
                MeasureResetDist();
                if (!CommDoMeasure(TMC_MEASURE_PRG.TMC_CLEAR, null, true)) return false;
                if (!MoterFunctionAllOff(null, true)) return false;
                Distance prismConst = PrismConst;
                Distance csPrismConst = CommGetPrismConst();
                if (Math.Abs(prismConst - csPrismConst) > EPSILON)
                {
                    // For a prism type that is not a user type, the instrument's constant is
                    // copied into PrismConst without asking.
                    if (!CommIsUserPrism())
                    {
                        PrismConst = csPrismConst;
                    }
                    else
                    {
                        DoYouSetData dysd = new DoYouSetData();
                        if (Math.Abs(prismConst - csPrismConst) > EPSILON) dysd.SetPrismConst(prismConst, csPrismConst);
                        // For a user prism, the DoYouSetValuesInTS callback decides and its data
                        // is kept in SyncData. Declining returns false. Accepting with
                        // UseDataRecorder, which is forced true when mode is true, writes
                        // PrismConst to the instrument. Accepting without it adopts the
                        // instrument's value.
                        bool ckClick = DoYouSetValuesInTS.Invoke(dysd);
                        SyncData = dysd;
                        if (ckClick)
                        {
                            if (mode) dysd.UseDataRecorder = mode;
                            if (dysd.UseDataRecorder)
                            {
                                if (!CommSetPrismConst(prismConst)) return false;
                            }
                            else
                            {
                                PrismConst = csPrismConst;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
                // Any exception, including InvalidOperationException from the prism-constant
                // reads, makes the sync report false.
                return false;
            }
            return true;
        }

        public override void Release()
        {
            EndAllThread();
        }

        public override bool SetHAngle(Angle ha)
        {
            // An angle without a value is rejected before anything is sent.
            if (!ha.HasValue) return false;
            try
            {
                if (!MoterFunctionAllOff(null, true)) return false;
            }
            catch
            {
                return false;
            }
            lock (fieldSycObject)
            {
                // The station offset is removed before sending, the reverse of ProcAnglePacket,
                // which adds it back to readings. With an offset of 0.5, a requested 2.0 is sent
                // as 1.5, and a later reading of 1.5 is reported as 2.0, each after Normalization.
                if (haOffsetStationField.HasValue) ha = (ha - haOffsetStationField).Normalization();
            }
            ToAngleString(ha);
            string[] retParam;
            int retCode = GRC_UNDEFINED;
            if (SendRecvCommand_TryCatch(ID_TMC_SetOrientation, ToAngleString(ha), out retParam, null, false))
            {
                retCode = GetGRCResult(retParam);
            }
            // GRC_OK, GRC_TMC_NO_FULL_CORRECTION and GRC_TMC_ACCURACY_GUARANTEE count as success;
            // a failed exchange leaves GRC_UNDEFINED, so the method returns false.
            switch (retCode)
            {
                case GRC_OK:
                case GRC_TMC_NO_FULL_CORRECTION:
                    return true;
            }
            return (retCode == GRC_TMC_ACCURACY_GUARANTEE);
        }

        public override bool MeasureStartDist(TsMsrMode msrMode)
        {
            //  前回の測定を停止, 測定値初期化
            MeasureStopDist();
            // Cleared under the field lock because the measuring and polling threads read and
            // write these fields.
            lock (fieldSycObject)
            {
                measureDistDataField.SD = measureDistDataField.aveSD = Distance.DataEmpty;
                measureDistStatusField.HasDistData = false;
            }
            // Both counters start at AverageCount. currentAveCountField stays fixed as the
            // divisor, while currentMsrRestField counts down. An AverageCount of 0 means no
            // averaging: readings continue until the thread is stopped.
            this.currentAveCountField =  this.currentMsrRestField = AverageCount;
            this.currentMsrSumField = 0.0;
            this.currentMsrModeField = msrMode;
            try
            {
                // モータ機能をoff
                if (!MoterFunctionAllOff(null, true)) return false;
                // 測定準備  
                if (TargetType == TsMsrTargetType.TARGET_DR)
                {
                    // TARGET_DR uses EDM_SINGLE_SRANGE whatever msrMode is; otherwise MSR_ACCURATE
                    // selects EDM_SINGLE_STANDARD and any other mode EDM_SINGLE_FAST.
                    measPrgField = EDM_MODE.EDM_SINGLE_SRANGE;
                }
                else
                {
                    measPrgField = (msrMode == TsMsrMode.MSR_ACCURATE) ? EDM_MODE.EDM_SINGLE_STANDARD : EDM_MODE.EDM_SINGLE_FAST;
                }
                // Sent as the enum's integer, for example 3 for EDM_SINGLE_FAST; a non-OK reply
                // ends the start before any thread runs.
                if (!CommSetMeasPrg(measPrgField)) return false; 
                //測距設定
                if (TargetPrism && TargetType != TsMsrTargetType.TARGET_DR)
                {
                    Distance comboxPrismConst = PrismConst;
                    Distance csPrismConst = CommGetPrismConst();
                    // The constant is written only when it differs by more than EPSILON. If the
                    // write fails, PrismConst is refreshed from the instrument and
                    // NotSupportedException is thrown; the handler below passes it on to the
                    // caller instead of returning false.
                    if ((Math.Abs(comboxPrismConst - csPrismConst) > EPSILON) && (!CommSetPrismConst(comboxPrismConst)))
                    {
                        PrismConst = CommGetPrismConst();
                        throw new System.NotSupportedException();
                    }
                }
                // 測距のみを含んだスレッドを立ち上げる
                StartMeasureThread();
            }
            catch (InvalidOperationException)
            {
                // TO切られても何も処理しない
                OnInvalidOperation();
                // InvalidOperationException comes from exchanges made with mode true, such as the
                // prism-constant read or the mode setting; it is reported through
                // OnInvalidOperation and the start fails.
                return false;
            }
            catch(System.NotSupportedException nex)
            {
                throw nex;
            }
            catch
            {
                // Any other failure stops a measuring thread that may already be running and ends
                // a measurement that is in progress.
                MeasureStopDist();
                return false;
            }
            finally
            {
                measureStarttingField = false;
            }
            return true;
        }

        public override bool MeasureStopDist()
        {
            // The measuring thread is joined first so the stop command cannot interleave with its
            // trigger-and-read loop; the stop is sent only when the status says measuring.
            EndDistanceThread();
            // 測定中なら測定停止する
            if (MeasureDistStatus.Measuring)
            {
                // A failed stop is reported through OnInvalidOperation and returns false without
                // raising StopMsr.
                if (!CommDoMeasure(TMC_MEASURE_PRG.TMC_STOP, null, false))
                {
                    OnInvalidOperation();
                    return false;
                }
                OnMsrDistChanged(MsrDistEventType.StopMsr);
            }
            return true;
        }

        public override bool TurnTo(Angle targetHA, Angle targetVA)
        {
            string tmpStrCommand;
            string[] tmpStrRetParams;
            string strHARad;
            string strVARad;

            strHARad = ToAngleString(targetHA);
            strVARad = ToAngleString(targetVA);
            // Positioning parameters are the horizontal angle, the vertical angle and three zero
            // fields, for example "1.5,0.75,0,0,0". With mode false, failures come back as false
            // rather than as exceptions.
            tmpStrCommand = string.Format("{0},{1},{2},{3},{4}", strHARad, strVARad, "0", "0", "0");
            return SendRecvMoterCommand(tmpStrCommand, out tmpStrRetParams, null, false);
        }

        // 角度取得スレッドを開始する
        private void StartAngleThread()
        {
            // Returns at once while a polling thread is recorded, so repeated calls never create a
            // second poller.
            if (anglePollingThreadField != null) return;
            anglePollingThreadField = new Thread(new ThreadStart(PollingAngleDataThread));
            anglePollingThreadField.Start();
        }

        // 測定スレッドを開始する
        private void StartMeasureThread()
        {
            // Returns at once while a measuring thread is recorded; MeasureStartDist clears it
            // first through MeasureStopDist.
            if (measureThreadField != null) return;
            measureThreadField = new Thread(new ThreadStart(WaitDistanceDataThread));
            measureThreadField.Start();
        }
        // 角度取得スレッドを終了させる
        private void EndAngleThread()
        {
            if (anglePollingThreadField != null)
            {
                // Setting the event ends the thread's wait and makes pending SendCommand and
                // ReceiveResponse calls give up. Join waits at most 5200 ms, and the field is
                // cleared even if the thread is still running.
                releaseAngleThreadEventField.Set();
                anglePollingThreadField.Join(ThreadAbortTime + 200);
                anglePollingThreadField = null;
            }
            // Reset runs even when no thread existed, so the loop of a later poller does not exit
            // at once.
            releaseAngleThreadEventField.Reset();
        }

        // 測定スレッドを終了させる
        private void EndDistanceThread()
        {
            if (measureThreadField != null)
            {
                releaseDistanceThreadEventField.Set();
                // Waits at most ThreadAbortTime; the reset below lets the next measuring thread
                // run its loop.
                measureThreadField.Join(ThreadAbortTime);
                measureThreadField = null;
            }
            releaseDistanceThreadEventField.Reset();
        }

        // 全スレッドを終了させる
        private void EndAllThread()
        {
            // The measuring thread is stopped before the poller; both share the same send and
            // receive lock.
            EndDistanceThread();
            EndAngleThread();
        }

        // 角度ポーリングスレッド
        private void PollingAngleDataThread()
        {
            // The first wait of 1 ms sends the first request almost at once; later waits use
            // angleUpdateIntervalField, and the loop ends when releaseAngleThreadEventField is
            // set.
            int waitTime = 1;
            const string strParams = "1";
            while (!releaseAngleThreadEventField.WaitOne(waitTime, false))
            {
                waitTime = angleUpdateIntervalField;
                bool measuring;
                lock (fieldSycObject)
                {
                    measuring = measureDistStatusField.Measuring;
                }
                // 測定中なら角度取得は実行しない
                if (!measureStarttingField && !measuring && angleUpdateEnabledField)
                {
                    // Holding sendReceiveLockField for the whole exchange keeps the measuring
                    // thread and foreground commands from interleaving with this request.
                    lock (sendReceiveLockField)
                    {
                        try
                        {
                            if (commObjectField == null)
                            {
                                throw new System.InvalidOperationException();
                            }
                            string[] retParam;
                            // Passes the release event, so a stop request makes the exchange
                            // return false instead of waiting.
                            if (SendRecvCommand(ID_TMC_GetSimpleMea, strParams, out retParam, releaseAngleThreadEventField, false))
                            {
                                ProcAnglePacket(retParam);
                            }
                        }
                        catch (System.InvalidOperationException)
                        {
                            // A missing connection object or an InvalidOperationException is
                            // reported once and ends polling. Other exceptions, such as a short
                            // reply indexed in ProcAnglePacket, are ignored and polling continues.
                            OnInvalidOperation();
                            break;
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }

        private void WaitDistanceDataThread()
        {
            MsrDistEventType ev;
            // An average count of 0 raises StartAveMsr. Otherwise MSR_ACCURATE raises
            // StartMsrAccurate and any other mode raises StartMsrFast.
            if (currentAveCountField == 0)
            {
                ev = MsrDistEventType.StartAveMsr;
            }
            else
            {
                ev = (currentMsrModeField == TsMsrMode.MSR_ACCURATE) ? MsrDistEventType.StartMsrAccurate : MsrDistEventType.StartMsrFast;
            }

            OnMsrDistChanged(ev);
            // バックグランドスレッドで測距データを取得
            try
            {
                // After the read loop returns, because the average is complete or the release
                // event was set, a stop is sent. It carries the release event, so after a release
                // it is not sent, and StopMsr is raised only when the instrument accepts the stop.
                // Exceptions end the thread silently.
                WaitDistanceData();
                if (CommDoMeasure(TMC_MEASURE_PRG.TMC_STOP, releaseDistanceThreadEventField, false))
                {
                    OnMsrDistChanged(MsrDistEventType.StopMsr);
                }
            }
            catch
            {
            }
        }

        private void WaitDistanceData()
        {
            string strParams = string.Format("{0},{1}", MsrWaitTime, 1);
            while (!releaseDistanceThreadEventField.WaitOne(0, false))
            {
                // 各スレッドとの競合を防ぐ
                lock (sendReceiveLockField)
                {
                    // When DiffMilliseconds(400) returns false, the pass is skipped, which also
                    // releases the lock before the loop checks the release event again.
                    if (!DiffMilliseconds(400)) continue;
                    // Each pass triggers one distance measurement and then reads. The lock is
                    // reentrant, so the nested SendRecvCommand calls on this thread take it again.
                    if (CommDoMeasure(TMC_MEASURE_PRG.TMC_DEF_DIST, releaseDistanceThreadEventField, false))
                    {
                        // N回リトライ
                        int retry = MsrTrials;
                        bool ret = false;
                        do
                        {
                            string[] retParam;
                            if (SendRecvCommand_TryCatch(ID_TMC_GetSimpleMea, strParams, out retParam, releaseAngleThreadEventField, false))
                            {
                                // 距離データを取得できたかどうかを判定
                                ret = ProcDistancePacket(retParam);
                            }
                           
                            // A reply with a distance code ends the retries. Angle-only replies
                            // make ProcDistancePacket return false and the read is tried again, up
                            // to 5 reads in all unless the release event is set.
                            if (ret) break;
                         
                        } while (--retry > 0 && !releaseDistanceThreadEventField.WaitOne(0, false));
                        // Called after every trigger, whether or not a distance arrived.
                        DiffMillisecondsInit();
                        if (ret)
                        {
                            // When averaging, the loop ends once currentMsrRestField reaches 0;
                            // for example, AverageCount 3 needs three successful triggers.
                            // Otherwise TMC_CLEAR clears the instrument's result before the next
                            // trigger.
                            if (currentAveCountField > 0 && currentMsrRestField == 0)
                            {
                                break;
                            }
                            else
                            {
                                CommDoMeasure(TMC_MEASURE_PRG.TMC_CLEAR, releaseDistanceThreadEventField, false);
                            }

                        }
                    }
                }
            }
        }

        private void commObjectField_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Signals receivedDataEventField whenever the serial port reports incoming data.
            receivedDataEventField.Set();
        }

        // データ送信（送信処理のみ。戻り値のチェックなど行わない）
        private bool SendCommand(int commandID, string param, ManualResetEvent release)
        {
            int tid;
            // トランザクションID更新
            lock (fieldSycObject)
            {
                // Transaction IDs cycle from 1 to 7, with 7 wrapping to 1; the start value
                // MAX_TRID makes the first command use 1. ReceiveResponse compares replies with
                // this updated field.
                transactionIdField = (transactionIdField == 7 ? 1 : transactionIdField + 1);
                tid = transactionIdField;
            }

            if (commObjectField != null)
            {
                string strSendData;
                if (string.IsNullOrEmpty(param))
                {
                    // RequestPacket turns command 2108, ID 3 and parameter "1" into
                    // "\n%R1Q,2108,3:1\r\n"; an empty or null parameter leaves nothing after the
                    // colon.
                    strSendData = string.Format(RequestPacket, commandID, tid, string.Empty);
                }
                else
                {
                    strSendData = string.Format(RequestPacket, commandID, tid, param);
                }

                // A set release event stops the write. Without a connection object the send also
                // fails, and callers treat both cases as a failed exchange.
                if (release != null && release.WaitOne(0, false))
                {
                    return false;
                }
                return commObjectField.WriteEx(strSendData);
            }
            else
            {
                return false;
            }
        }

        // データ受信
        private bool ReceiveResponse(out string[] receivedParams, ManualResetEvent release)
        {
            // 返信パケットの受信（パケットが入っていなければ待つ）
            string strResponse;
            string strResponseHeader;
            string strRecievedParam;
            string[] strHeaderParams;
            int commandID;
            int transactionID;
            do
            {
                // Reads replies until one carries the current transaction ID; replies with any
                // other ID are dropped and the next one is read.
                receivedParams = null;
                // 受信前にオブジェクトの状態の変更が起こっても制御を戻す
                if (release != null && release.WaitOne(0, false))
                {
                    return false;
                }


                // ReadLine takes one reply framed by StartOfReply and EndOfReply, limited by
                // TimeoutForReceiveData.
                strResponse = ReadLine(StartOfReply, EndOfReply, TimeoutForReceiveData);
                int idx = strResponse.IndexOf(':');
                // With no ':' or with a colon at position 0 there is no header, so the exchange
                // fails instead of reading on.
                if (idx < 1)
                {
                    return false;
                }
                strResponseHeader = strResponse.Substring(0, idx);
                strRecievedParam = strResponse.Substring(idx + 1).TrimEnd('\r', '\n');

                strHeaderParams = strResponseHeader.Split(',');
                // The header must have exactly three comma fields: the second must parse to
                // ID_COM_NullProc (0) and the third to an integer. Anything else fails the
                // exchange.
                if (strHeaderParams.Length != 3
                    || !TryParse(strHeaderParams[1], out commandID)
                    || commandID != ID_COM_NullProc
                    || !TryParse(strHeaderParams[2], out transactionID))
                {
                    return false;
                }
            } while (transactionID != transactionIdField);
            // The text after the colon is split on commas; for example "0,1.2345,1.5708" gives
            // ["0","1.2345","1.5708"], and the first entry is the return code.
            receivedParams = strRecievedParam.Split(',');

            return true;
        }

        // 戻り値からリターンコードを返す
        private int GetGRCResult(string[] receivedParams)
        {
            // A null or empty array, or a first field that cannot be parsed, yields GRC_UNDEFINED,
            // which every caller treats as failure.
            int result = GRC_UNDEFINED;
            int buffer;

            if (receivedParams != null
                && receivedParams.Length >= 1
                && TryParse(receivedParams[0], out buffer))
            {
                result = buffer;
            }

            return result;
        }

        private bool TryParse(string s, out int i)
        {
            bool ret = false;
            try
            {
                // Input is trimmed and lowercased, and a "0x" prefix selects base 16, so "0x1F"
                // gives 31 and "12" gives 12. Null or bad text makes the conversion throw; the
                // catch returns false with 0.
                string tmp = s.Trim().ToLower();
                int fromBase = (tmp.StartsWith("0x")) ? 16 : 10;
                i = Convert.ToInt32(tmp, fromBase);
                ret = true;
            }
            catch
            {
                i = 0;
            }
            return ret;
        }

        private bool TryParse(string s, out double d)
        {
            bool ret = false;
            try
            {
                // double.Parse uses the current culture's number format; failure, including null
                // input, returns false with 0.0.
                d = double.Parse(s.Trim());
                ret = true;
            }
            catch
            {
                d = 0.0;
            }
            return ret;
        }

        // 受信したパケットからジョブの状態と角度を返す
        private void ProcAnglePacket(string[] receivedParams)
        {
            // Only the four accepted codes update angles; any other code leaves the stored angles
            // untouched. Fields 1 and 2 are the horizontal and vertical angles.
            int grcRes = GetGRCResult(receivedParams);
            switch (grcRes)
            {
                case GRC_OK:
                case GRC_TMC_NO_FULL_CORRECTION:
                case GRC_TMC_ACCURACY_GUARANTEE:
                case GRC_TMC_ANGLE_OK:
                    break;
                default:
                    return;
            }

            Angle ha = ParseAngle(receivedParams[1]);
            Angle va = ParseAngle(receivedParams[2]);
            // 測定が終わったら出力とは関係なく
            // 位置変更通知を出力する
            bool changed = false;
            lock (fieldSycObject)
            {
                // The station offset is added back, the reverse of SetHAngle. Stored angles change
                // and OnAngleChanged fires only when a value differs, while angleGetField is set
                // for every accepted packet; the event is raised after leaving the lock.
                if (haOffsetStationField.HasValue) ha = (ha + haOffsetStationField).Normalization();
                if (measureAngleDataField.HA != ha || measureAngleDataField.VA != va)
                {
                    measureAngleDataField.HA = ha;
                    measureAngleDataField.VA = va;
                    changed = true;
                }
                angleGetField = true;
            }
            if (changed)
            {
                OnAngleChanged();
            }
        }

        // 受信したパケットからジョブの状態、角度および距離を返す
        private bool ProcDistancePacket(string[] receivedParams)
        {
            bool ret = false;
            bool retAnl = false;
            // Distance codes set both flags and read field 3 as the slope distance. Angle-only
            // codes update angles but return false, so WaitDistanceData reads again. Any other
            // code changes nothing.
            switch (GetGRCResult(receivedParams))
            {
                // mea warnningは対象としない
                case GRC_OK:
                case GRC_TMC_NO_FULL_CORRECTION:
                case GRC_TMC_ACCURACY_GUARANTEE:

                    ret = true;
                    retAnl = true;
                    break;
                case GRC_TMC_ANGLE_OK:
                case GRC_TMC_ANGLE_NOT_FULL_CORR:
                case GRC_TMC_ANGLE_NO_ACC_GUARANTY:
                    retAnl = true;
                    break;
            }

            if (retAnl)
            {
                Angle ha = ParseAngle(receivedParams[1]);
                Angle va = ParseAngle(receivedParams[2]);
                Distance dist = (ret) ? ParseDistance(receivedParams[3]) : Distance.DataEmpty;
                bool getDist = false;
                bool getAveDist = false;
                // 測定が終わったら出力とは関係なく
                // 位置変更通知を出力する
                bool changed = false;
                lock (fieldSycObject)
                {
                    if (haOffsetStationField.HasValue) ha = (ha + haOffsetStationField).Normalization();
                    if (measureAngleDataField.HA != ha || measureAngleDataField.VA != va)
                    {
                        measureAngleDataField.HA = ha;
                        measureAngleDataField.VA = va;
                        changed = true;
                    }

                    // ret = false; retAnl = true　距離データ取得失敗
                    // ret = true; retAnl = true　距離データ取得成功
                    if (ret)
                    {
                        // A reading is stored when not averaging, or while readings remain; once
                        // the average is complete, further readings are ignored. With AverageCount
                        // 3 and readings 10.00, 10.02 and 10.01, the remaining count goes 3, 2, 1,
                        // 0, the sum reaches 30.03, and aveSD becomes 10.01.
                        if (currentAveCountField == 0 || currentMsrRestField > 0)
                        {
                            measureDistDataField.HA = ha;
                            measureDistDataField.VA = va;
                            measureDistDataField.SD = dist;
                            measureDistStatusField.HasDistData = true;
                            getDist = true;
                            if (currentAveCountField > 0 && currentMsrRestField > 0)
                            {
                                currentMsrSumField = currentMsrSumField + dist;
                                if (--currentMsrRestField == 0)
                                {
                                    // 回数が満たされた場合に平均値を更新する
                                    measureDistDataField.aveSD = currentMsrSumField / currentAveCountField;
                                    getAveDist = true;
                                }
                            }
                        }
                    }
                }
                // Events are raised after the lock is released, in this order: angle change,
                // single reading, then average.
                if (changed)
                {
                    OnAngleChanged();
                }
                if (getDist)
                {
                    OnMsrDistChanged(MsrDistEventType.GetDistData);
                }
                if (getAveDist)
                {
                    OnMsrDistChanged(MsrDistEventType.GetAveDist);
                }
            }
            return ret;
        }

        // 文字列を角度データに変換
        private Angle ParseAngle(string strAngle)
        {
            double dblAngle;
            // Text that cannot be parsed gives Angle.DataEmpty; a parsed double converts to Angle
            // implicitly.
            if (!TryParse(strAngle, out dblAngle))
            {
                return Angle.DataEmpty;
            }
            return dblAngle;
        }

        // 文字列を距離データに変換
        private Distance ParseDistance(string strDist)
        {
            double dblDist;
            // Text that cannot be parsed gives Distance.DataEmpty, which ProcDistancePacket still
            // stores as the reading.
            if (!TryParse(strDist, out dblDist))
            {
                return Distance.DataEmpty;
            }
            return dblDist;
        }

        // 角度データを文字列に変換
        private string ToAngleString(Angle ang)
        {
            // Formats the value in the general "g" format of the current culture.
            return ((double)ang).ToString("g");
        }
        // 距離データを文字列に変換
        private string ToDistanceString(Distance dist)
        {
            return ((double)dist).ToString("g");
        }

        // プリズム定数取得
        private Distance CommGetPrismConst()
        {
            string[] retParam;
            double result;
            // Runs with mode true, so a failed send or receive throws InvalidOperationException,
            // as do a non-OK code and an unparsable field 1. Rounding to 0.0001 m matches the
            // precision CommSetPrismConst writes.
            if (SendRecvCommand(ID_TMC_GetPrismCorr, null, out retParam, null, true)
                && GetGRCResult(retParam) == GRC_OK
                && TryParse(retParam[1], out result))
            {
                return Distance.Round(result, DistanceUnit.Meter, 0.0001);
            }
            else
            {
                throw new System.InvalidOperationException();
            }
        }

        // ユーザープリズム設定中か取得
        private bool CommIsUserPrism()
        {
            string[] retParam;
            // A non-OK code gives false. A failed exchange, or an OK reply whose type field cannot
            // be parsed, ends in InvalidOperationException.
            if (SendRecvCommand(ID_BAP_GetPrismType, null, out retParam, null, true))
            {
                if (GetGRCResult(retParam) == GRC_OK)
                {
                    int type;
                    if (TryParse(retParam[1], out type))
                    {
                        // User types are USER1 to USER3 (4 to 6) and USER (9) in BAP_PRISMTYPE.
                        return (type == (int)BAP_PRISMTYPE.BAP_PRISM_USER
                            || type == (int)BAP_PRISMTYPE.BAP_PRISM_USER1
                            || type == (int)BAP_PRISMTYPE.BAP_PRISM_USER2
                            || type == (int)BAP_PRISMTYPE.BAP_PRISM_USER3);
                    }
                }
                else
                {
                    return false;
                }
            }
            throw new System.InvalidOperationException();
        }

        // プリズム定数設定
        private bool CommSetPrismConst(Distance psmConst)
        {
            // Rounded to 0.0001 m before formatting, the same precision CommGetPrismConst reads
            // back.
            psmConst = Distance.Round(psmConst, DistanceUnit.Meter, 0.0001);
            string strParams = ToDistanceString(psmConst);
            string[] retParam;
            return SendRecvCommand(ID_TMC_SetPrismCorr, strParams, out retParam, null, true)
                && GetGRCResult(retParam) == GRC_OK;
        }

        // 測定モード設定
        private bool CommSetMeasPrg(EDM_MODE measPrg)
        {
            // The EDM mode is sent as its integer value.
            string strParams = ((int)measPrg).ToString();
            string[] retParam;
            return SendRecvCommand(ID_TMC_SetEdmMode, strParams, out retParam, null, true)
                && GetGRCResult(retParam) == GRC_OK;
        }

        // 測定プログラム実行/停止
        private bool CommDoMeasure(TMC_MEASURE_PRG prg, ManualResetEvent release, bool mode)
        {
            // Parameters are the program number and 1; for example, TMC_CLEAR is sent as "3,1".
            // The call goes through SendRecvCommand_TryCatch, so even with mode true a failed
            // exchange gives false rather than an exception.
            string strParams = string.Format("{0},{1}", (int)prg, 1);
            string[] retParam;
            return SendRecvCommand_TryCatch(ID_TMC_DoMeasure, strParams, out retParam, release, mode)
                && GetGRCResult(retParam) == GRC_OK;
        }

        // TSモータ機能Off
        private bool MoterFunctionAllOff(ManualResetEvent release, bool mode)
        {
            return true;
        }
        // (GetCommanID, SetCommandIDがなくなった場合故障中に近い処理）
        private bool DoMoterOff(int getCommandID, int setCommandID, ManualResetEvent release, bool mode)
        {
            // Reads the state first. GRC_NOT_IMPL counts as success, a field 1 of "0" means
            // already off, and otherwise the set command is sent with "0" and must return GRC_OK.
            bool ret = false;
            string[] retParam;
            if (SendRecvCommand(getCommandID, null, out retParam, release, mode))
            {
                int grc = GetGRCResult(retParam);
                if (grc == GRC_NOT_IMPL)
                {
                    ret = true;
                }
                else if (grc == GRC_OK)
                {
                    if (retParam[1].Trim() == "0")
                    {
                        ret = true;
                    }
                    else if (SendRecvCommand(setCommandID, "0", out retParam, release, mode))
                    {
                        ret = (GetGRCResult(retParam) == GRC_OK);
                    }
                }
            }
            return ret;
        }
        // TSモータ機能On
        private bool MoterFunctionAllOn(ManualResetEvent release, bool mode)
        {
            // Lock, then ATR, are switched on in that order; the first failure stops the sequence
            // and returns false.
            if (!DoMoterOn(ID_AUS_GetUserLockState, ID_AUS_SetUserLockState, release, mode)) return false;
            if (!DoMoterOn(ID_AUS_GetUserAtrState, ID_AUS_SetUserAtrState, release, mode)) return false;
            return true;
        }
        // (GetCommanID, SetCommandIDがなくなった場合故障中に近い処理）
        private bool DoMoterOn(int getCommandID, int setCommandID, ManualResetEvent release, bool mode)
        {
            // Same pattern as DoMoterOff but with "1": only a reported value other than "1"
            // triggers the set command.
            bool ret = false;
            string[] retParam;
            if (SendRecvCommand(getCommandID, null, out retParam, release, mode))
            {
                int grc = GetGRCResult(retParam);
                if (grc == GRC_NOT_IMPL)
                {
                    ret = true;
                }
                else if (grc == GRC_OK)
                {
                    if (retParam[1].Trim() != "1")
                    {
                        if (SendRecvCommand(setCommandID, "1", out retParam, release, mode))
                        {
                            ret = (GetGRCResult(retParam) == GRC_OK);
                        }
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }
        // SendCommandの例外キャッチ付き
        private bool SendRecvCommand_TryCatch(int commandID, string param, out string[] receivedParams, ManualResetEvent release, bool mode)
        {
            // Any exception, including the one thrown when mode is true, is swallowed and reported
            // as false.
            bool ret = false;
            receivedParams = null;
            try
            {
                ret = SendRecvCommand(commandID, param, out receivedParams, release, mode);
            }
            catch
            {
            }
            return ret;
        }

        // データ送受信（失敗時、mode=trueの場合のみ例外を投げる）
        private bool SendRecvCommand(int commandID, string param, out string[] receivedParams, ManualResetEvent release, bool mode)
        {
            bool ret = false;
            // 返り値初期化
            receivedParams = null;

            ret = SendRecvCommand(commandID, param, out receivedParams, release);
            // A failure throws InvalidOperationException only when mode is true; otherwise false
            // is returned.
            ThrowInvalidOperationExxception(ret, mode);
            return ret;
        }

        private bool SendRecvCommand(int commandID, string param, out string[] receivedParams, ManualResetEvent release)
        {
            const int MaxRetry = 3;
            bool ret = false;
            // 返り値初期化
            receivedParams = null;

            // Up to 3 attempts, each a full send and receive under sendReceiveLockField so no
            // other thread can slip a command in between; the lock is released between attempts. A
            // set release event makes every attempt fail at once.
            for (int i = 0; i < MaxRetry; i++)
            {
                // 各スレッド、メインスレッドとの競合を防ぐ
                lock (sendReceiveLockField)
                {
                    // コマンド送信
                    if (SendCommand(commandID, param, release))
                    {
                        // レスポンス受信                    
                        if (ReceiveResponse(out receivedParams, release))
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }

            return ret;

        }

        private void ThrowInvalidOperationExxception(bool success, bool mode)
        {
            if (!success)
            {
                // Does nothing on success or when mode is false.
                if (mode) throw new System.InvalidOperationException();
            }
        }

        private bool SendRecvMoterCommand(string strParams, out string[] receivedParams, ManualResetEvent release, bool mode)
        {
            // Motor functions must switch on first; if they do not, nothing moves and the result
            // is false.
            if (!MoterFunctionAllOn(release, mode))
            {
                receivedParams = null;
                return false;
            }
            // 待ち時間を長くする
            int oldTimeout = TimeoutForReceiveData;
            // The earlier timeout is restored after the positioning command. The result of
            // MoterFunctionAllOff is ignored, so only the positioning outcome decides the return
            // value.
            TimeoutForReceiveData = 10 * 1000;
            bool ret = SendRecvCommand(ID_AUT_MakePositioning, strParams, out receivedParams, release, mode);
            TimeoutForReceiveData = oldTimeout;

            MoterFunctionAllOff(release, mode);

            return ret;
        }

        // タイムアウトを保持
        private int TimeoutForReceiveData = DefaultBaseTimeout;

        /// <summary>
        /// Set by EndAngleThread, and passed as the release argument of polling and read requests
        /// so they give up; reset after each stop.
        /// </summary>
        private ManualResetEvent releaseAngleThreadEventField = new ManualResetEvent(false);

        /// <summary>
        /// Ends WaitDistanceData's loop and aborts its pending trigger and stop exchanges when set.
        /// </summary>
        private ManualResetEvent releaseDistanceThreadEventField = new ManualResetEvent(false);

        /// <summary>
        /// Set by commObjectField_DataReceived.
        /// </summary>
        private AutoResetEvent receivedDataEventField = new AutoResetEvent(false);

        #region 伝送関連

        /// <summary>
        /// Request frame: command ID, then transaction ID, then parameters after the colon. Replies
        /// are read between StartOfReply and EndOfReply.
        /// </summary>
        private const string RequestPacket = "\n%R1Q,{0},{1}:{2}\r\n";
        private const string StartOfReply = "%R1P";
        private const string EndOfReply = "\r\n";
        private const int MIN_TRID = 1;
        /// <summary>
        /// Bounds of the transaction ID cycle used in SendCommand.
        /// </summary>
        private const int MAX_TRID = 7;

        #endregion

        #region コマンドID

        #region 共通ユーザー
        /// <summary>
        /// Command numbers fill field 0 of RequestPacket; ID_COM_NullProc is also the value
        /// ReceiveResponse requires in the reply header.
        /// </summary>
        private const int ID_COM_NullProc = 0;
        private const int ID_TMC_SetOrientation = 2113;
        private const int ID_TMC_GetPrismCorr = 2023;
        private const int ID_TMC_SetPrismCorr = 2024;
        private const int ID_TMC_DoMeasure = 2008;
        private const int ID_TMC_GetAngle5 = 2107;
        private const int ID_TMC_SetEdmMode = 2020;
        private const int ID_BAP_GetPrismType = 17009;
        private const int ID_BAP_SetMeasPrg = 17019;
        private const int ID_TMC_GetSimpleMea = 2108;
        private const int ID_AUS_GetUserLockState = 18008;
        private const int ID_AUS_SetUserLockState = 18007;
        private const int ID_AUS_GetUserAtrState = 18006;
        private const int ID_AUS_SetUserAtrState = 18005;
        private const int ID_AUT_MakePositioning = 9027;
        
        #endregion

        #endregion

        #region リターンコード
        private const int GRC_TMC = 1280;
        private const int GRC_COM = 3072;

        /// <summary>
        /// Return codes compared with field 0 of each reply through GetGRCResult.
        /// </summary>
        private const int GRC_OK = 0;
        private const int GRC_UNDEFINED = 1;
        private const int GRC_NOT_IMPL = 5;

        private const int GRC_TMC_NO_FULL_CORRECTION = 1283;
        private const int GRC_TMC_ACCURACY_GUARANTEE = 1284;
        private const int GRC_TMC_ANGLE_OK = 1285;
        private const int GRC_TMC_ANGLE_NOT_FULL_CORR = 1288;
        private const int GRC_TMC_ANGLE_NO_ACC_GUARANTY = 1289;
        private const int GRC_TMC_ANGLE_ERROR = 1290;
        private const int GRC_TMC_DIST_PPM = 1291;
        private const int GRC_TMC_DIST_ERROR = 1292;
        private const int GRC_TMC_BUSY = 1293;
        private const int GRC_TMC_SIGNAL_ERROR = 1294;
        #endregion


        #region 列挙型以外不要
        /// <summary>
        /// Shared by every send and receive path and by both threads; C# lock is reentrant, so
        /// WaitDistanceData can hold it while calling SendRecvCommand.
        /// </summary>
        private Object sendReceiveLockField = new object();
        private int transactionIdField = MAX_TRID; // 初回に 1 になるように
        private TsMsrMode currentMsrModeField = TsMsrMode.MSR_NORMAL;
        /// <summary>
        /// Divisor for the average and the test for averaging, where 0 means none; set from
        /// AverageCount by MeasureStartDist.
        /// </summary>
        private int currentAveCountField = 1;
        /// <summary>
        /// Running total of readings toward the average; reset to 0 at each start.
        /// </summary>
        private Distance currentMsrSumField = 0.0;

        private EDM_MODE measPrgField = EDM_MODE.EDM_SINGLE_STANDARD;
        #endregion







        private enum TMC_INCLINE_PRG
        {
            TMC_MEA_INC,
            TMC_AUTO_INC,
            TMC_PLANE_INC
        }

        /// <summary>
        /// Sent as integers through CommDoMeasure: TMC_STOP as 0, TMC_DEF_DIST as 1 and TMC_CLEAR
        /// as 3.
        /// </summary>
        private enum TMC_MEASURE_PRG
        {
            TMC_STOP,
            TMC_DEF_DIST,
            TMC_TRK_DIST,
            TMC_CLEAR,
            TMC_SIGNAL,
            TMC_DO_MEASURE = 6,
            TMC_RTRK_DIST = 8,
            TMC_RED_TRK_DIST = 10,
            TMC_FREQUENCY,
        }

        /// <summary>
        /// EDM_SINGLE_STANDARD (2), EDM_SINGLE_FAST (3) and EDM_SINGLE_SRANGE (5) are the values
        /// MeasureStartDist can send.
        /// </summary>
        private enum EDM_MODE
        {
            EDM_SINGLE_STANDARD = 2,
            EDM_SINGLE_FAST,
            EDM_SINGLE_SRANGE = 5,
            EDM_CONT_DYNAMIC = 7,
            EDM_CONT_REFLESS
        }

        /// <summary>
        /// The numeric order matters, because CommIsUserPrism compares the reported integer with
        /// these values.
        /// </summary>
        private enum BAP_PRISMTYPE
        {
            BAP_PRISM_ROUND,
            BAP_PRISM_MINI,
            BAP_PRISM_TAPE,
            BAP_PRISM_360,
            BAP_PRISM_USER1,
            BAP_PRISM_USER2,
            BAP_PRISM_USER3,
            BAP_PRISM_360_MINI,
            BAP_PRISM_MINI_ZERO,
            BAP_PRISM_USER,
            BAP_PRISM_HDS_TAPE,
            BAP_PRISM_GRZ121_ROUND,
            BAP_PRISM_MA_MPR122
        }
        private enum BAP_USER_MEASPRG
        {
            BAP_SINGLE_REF_STANDARD,
            BAP_SINGLE_REF_FAST,
            BAP_SINGLE_RLESS_VISIBLE = 3,
            BAP_CONT_REF_STANDARD,
            BAP_CONT_RLESS_VISIBLE =6
        }

    }
}
