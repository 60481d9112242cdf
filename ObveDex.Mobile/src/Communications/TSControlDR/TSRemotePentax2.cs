/*
 * A variant of the Pentax driver that reads distances from the type-2 data query and sets the
 * horizontal angle with its own command format. The inherited MeasureStart loop calls the
 * overridden SendMessageCommand. That method sends "b", waits for incoming data, reads the line
 * that starts with "HHD", and passes it to this class's SetMeasureDataMain. SetMeasureDataMain
 * turns horizontal and vertical distances into a slope distance and a zenith angle through
 * GetMsrData, stores them, and then confirms the end of data.
 */
using ObveDex.Mobile.Common;
using System;
using System.IO.Ports;
using System.Text.RegularExpressions;
using TsMeasureDistData = ObveDex.Mobile.Communications.TSControl.TMeasureDistData;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// TSPentax2クラス
    /// </summary>
    public class TSRemotePentax2 : TSRemotePentax
    {
        #region [Attribute Definition]

        /// <summary>
        /// Angle-set sub-commands that RequestChangeMode sends after the "p" prefix. "=1" replaces
        /// the base class's "60" for a nonzero angle.
        /// </summary>
        private const string GetType2dataCmd = "b";
        private const string Set0AngleCmd = "=0";
        private const string SetAngleCmd = "=1";
        private const Char CR_CODE = (Char)0x0D;
        private const Char LF_CODE = (Char)0x0A;

        #endregion

        #region [Constructor]
        public TSRemotePentax2()
            : base()
        {
        }
        #endregion

        #region [Public Method]
        public override bool SetHAngle(Angle ha)
        {
            // When the HA command is disabled, nothing is sent and success is reported, so callers
            // go on as if the angle had been set.
            if (IsUseHACommand == false)        // SLIMコマンドの場合、何もしない
            {
                return true;
            }
            else
            {
                return SetHAngleMain(ha);
            }
        }

        /// <summary>
        /// Offset removal, rounding and the zero-angle shortcut work as in the base class, but the
        /// angle goes out as "DDD.MMSS" followed by CR LF.
        /// </summary>
        private bool SetHAngleMain(Angle ha)
        {
            lock (fieldSycObject)
            {
                if (haOffsetStationField.HasValue)
                {
                    ha = (ha - haOffsetStationField).Normalization();
                }
            }
            ha = RoundCalc.Round(ha);       // 角度調整に設定する座標値が0.0001°単位に丸める（全計測系共通）
            // After rounding to 0.0001°, an exactly zero angle needs only the zero-set mode
            // command, and no angle data follows.
            if (ha == 0)
            {
                // Set0度
                return RequestChangeMode(Set0AngleCmd);
            }
            else
            {
                if (!RequestChangeMode(SetAngleCmd))
                {
                    return false;
                }
                // Degrees are padded to three digits and followed by minutes and seconds with no
                // separator. For example, 12° starts as "012.".
                string strHa = string.Format("{0:000}.{1}{2}", (int)ha.ToDegree(),
                ha.ToString("%m"), ha.ToString("%s"));
                string command = strHa + CR_CODE + LF_CODE;

                // Unlike the base class, the angle is sent right after the mode change with a
                // single send-and-ack. There is no mode-control or foreground step and no pause,
                // and the reply must end in "i".
                return SendRecvCommand(command, ResponseSuccess);
            }
        }

        /// <summary>
        /// Behaves the same as SetHAngle, including the early success when the HA command is
        /// disabled.
        /// </summary>
        public override bool SetHAngleTest(Angle ha)
        {
            if (IsUseHACommand == false)        // SLIMコマンドの場合、何もしない
            {
                return true;
            }
            else
            {
                return SetHAngleMain(ha);
            }
        }

        #endregion

        #region [Private Method]
        /// <summary>
        /// 測定データ取得コマンドを送信(バックグランドでレーザーを照射する）
        /// </summary>
        /// <returns></returns>
        protected override bool SendMessageCommand(int timeoutForData)
        {
            SerialDataReceivedEventHandler eventHandlerID = null;

            try
            {
                if (!SendCommand(GetType2dataCmd))       // 問合せを出力  
                {
                    // This exception is caught by the general catch below, so a failed send is
                    // logged and returns false.
                    IndexOutOfRangeException e = new IndexOutOfRangeException();
                    throw e;
                }

                eventHandlerID = new SerialDataReceivedEventHandler(commObjectField_DataReceived);
                commObjectField.DataReceived += eventHandlerID;

                // There is no timeout here. Only a DataReceived event or MeasureStopDist setting
                // this event ends the wait.
                receivedDataEventField.WaitOne(); // 受信待ち
                commObjectField.DataReceived -= eventHandlerID;

                // When a stop request caused the wake-up, the reply is left unread and the reading
                // counts as failed in MeasureStart.
                if (measureStopField)
                {
                    return false;
                }

                // The line is read starting at "HHD", which skips any bytes before the data
                // record.
                string recvValue = ReadLine("HHD", "\r\n", TimeoutForGetDataCmd);
                this.WriteLog("TSRemotePentax::MeasureStart() [Read] Message = " + recvValue);
                if (recvValue != string.Empty)
                {
                    // This calls this class's private SetMeasureDataMain, not the base class's,
                    // because the base method is private.
                    return SetMeasureDataMain(recvValue);
                }
                else
                {
                    return false;
                }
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
                // Removing a handler that was never added, or is null, leaves the event unchanged,
                // so this also holds when sending failed.
                commObjectField.DataReceived -= eventHandlerID;
            }
        }


        /// <summary>
        /// GetMsrData - 測定データ(Type 2)の取得
        /// </summary>
        /// <param name="receivedType2Data"></param>
        /// <param name="msrData"></param>
        /// <returns></returns>
        private bool GetMsrData(out TsMeasureDistData msrData, string receivedType2Data)
        {
            // 変数初期化
            msrData = new TsMeasureDistData();

            // Horizontal distance allows only an optional "+", while vertical distance may carry
            // either sign, so targets below the instrument parse.
            Regex rx = new Regex(@"HHD (?<HHD>[+-][0-9]{4}\.[0-9]{2}\.[0-9]{2})" +
                                 @"HOM (?<HOM>[+]?[0-9]{4,5}\.[0-9]{2,3})" +
                                 @"VEM (?<VEM>[+-]?[0-9]{4,5}\.[0-9]{2,3})");
            Match match = rx.Match(receivedType2Data);
            if (match.Success)
            {
                string strFirHD = match.Groups["HHD"].Value;     // 符号付きというような仕様はない
                string strSecHD = match.Groups["HOM"].Value;
                string strVed = match.Groups["VEM"].Value;

                msrData.HA = Angle.Parse(strFirHD, AngleUnit.DMS);
                Distance htDist = Distance.Parse(strSecHD, DistanceUnit.Meter);
                Distance veDist = Distance.Parse(strVed, DistanceUnit.Meter);

                // The station offset is added back here, so the HA stored by SetMeasureDataMain is
                // already in station terms.
                if (haOffsetStationField.HasValue)
                {
                    Angle tempHA = msrData.HA + haOffsetStationField;
                    msrData.HA = tempHA.Normalization();
                }

                // With zero horizontal distance the target is straight up or down: VA is 0 for a
                // positive vertical distance and π for a negative one.
                if (htDist == 0)
                {
                    msrData.SD = Math.Abs(veDist);
                    msrData.VA = veDist < 0 ? Math.PI : 0;
                }
                else
                {
                    // Slope distance is the hypotenuse and VA is the zenith angle. Example:
                    // horizontal 3 and vertical 4 give SD 5 and VA = π/2 − atan2(4, 3) ≈ 0.6435
                    // rad.
                    msrData.SD = (Distance)Math.Sqrt(htDist * htDist + veDist * veDist);
                    // Atan2 keeps the correct quadrant for negative vertical distances. For
                    // horizontal 3 and vertical −4, VA ≈ π/2 + 0.9273 ≈ 2.498 rad.
                    msrData.VA = Angle.Normalization((Angle)(Math.PI / 2 - Math.Atan2(veDist, htDist)));        // [-π,π]
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// SetMeasureDataMain - データの正式版
        /// </summary>
        /// <param name="receivedData"></param>
        /// <returns></returns>
        private bool SetMeasureDataMain(string receivedData)
        {
            TsMeasureDistData data;
            if (GetMsrData(out data, receivedData))
            {
                lock (fieldSycObject)
                {
                    measureDistDataField.SD = data.SD;
                    measureDistStatusField.HasDistData = true;    // 距離測定成功
                    // The distance data and the angle data get the same HA and VA, because angle
                    // polling is paused during measurement.
                    measureAngleDataField.HA = measureDistDataField.HA = data.HA;         // HA->angleDataField
                    measureAngleDataField.VA = measureDistDataField.VA = data.VA;         // VA->angleDataField
                }

                OnAngleChanged();
                OnMsrDistChanged(MsrDistEventType.GetDistData);

                // The reading counts as successful only if the end-of-data command "h" is
                // acknowledged.
                return SetEndMeasure();
            }
            return false;
        }
        #endregion
    }
}
