/*
 * Drives a surveying instrument over a serial link with a framed protocol: each command is
 * followed by a three-digit XOR check value and an end-of-text byte, optionally CR LF, and the
 * instrument acknowledges it with ACK plus that byte's own check value. Initialize starts two
 * threads: an angle poller that switches the instrument to angle mode, triggers a reading and
 * parses the vertical and horizontal angles, and a remote listener that wakes on serial data and
 * reports a "*RCA" line. MeasureStartDist adds a third thread that repeats single distance
 * readings and averages them. The threads share one port, so many exchanges run under
 * scopedLockField, while fieldSycObject guards the shared angle and distance records. Flags such
 * as measureStopField, endAngleUpdateField, RemoteCommandBlock and RemoteMeasureStart coordinate
 * the threads, and Release stops them with time-limited joins.
 */
using System;
using System.Threading;
using System.Text.RegularExpressions;
using System.IO.Ports;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// Initialize has to run after the port object exists, because it starts the polling and
    /// listener threads that use that port.
    /// </summary>
    public class TSRemoteSelvatro : TSRemoteBase
	{
		/// <summary>
		/// Used as the idle polling period, as the per-reading wait for the first reply byte in
		/// MeasureStart, and as the temporary one-second command timeout in SetTargetType.
		/// </summary>
		private const int UpdateAngInterval = 1000;	//距離測定停止中の角度取得間隔[ms]

		/// <summary>
		/// Seeds baseTimeoutField and the command and data timeouts. MeasureStart's finally block
		/// also resets TimeoutForCmdReceived to this value.
		/// </summary>
		private const int DefaultBaseTimeout = 2000;	//基準タイムアウト [ms]
		

		/// <summary>
		/// Limits the wait for an angle reply in the poller and for the echo line TurnTo discards.
		/// It is also part of the join budget in Release.
		/// </summary>
		private const int TimeoutForAngleData = 3000;	//角度値受信 [ms]
		private const int TimeoutForCoarseData = 4000;	//粗測距値受信
		private const int TimeoutForFineData = 8000;	//精密測距値受信
		/// <summary>
		/// Per-line read limit for the remote listener, and the join limit for the measurement and
		/// listener threads in Release.
		/// </summary>
		private const int TimeoutForReadLine = 500;	// タイムアウト読み取り

		//---制御コード -----------------------------------
		private const char ACK_CODE = '\x06';	//受信完了		Acknowledge
		private const char NCK_CODE = '\x15';	//受信失敗		Not -Acknowledge
		private const char CR_CODE = '\x0D';	//コマンド終了	Carriage Return
		private const char LF_CODE = '\x0A';	//行送り		Line Feed
		/// <summary>
		/// Ends every framed message before the optional CR LF, and is the first character of each
		/// reply end symbol.
		/// </summary>
		private const char EXT_CODE = '\x03';	//データ終了	Text End
		//------------------------------------------------

		//プリズム定数測定獲得コマンド　PMRiii(cr I~F用)
		private const string GetPrismConstCmd = "PMR";
		//プリズム定数設定コマンド		　PMSd+iiiii(cr In用)
		private const string SetPrismConstCmd = "PMS";

		//距離測定ターゲット種別設定コマンド  ZB0:反射プリズムターゲット ZB1:DRタ-ゲット
		private const string SetTargetPrCmd = "ZB0";
		/// <summary>
		/// Sent when the target type is TARGET_DR; any other type sends the prism command ZB0.
		/// </summary>
		private const string SetTargetDrCmd = "ZB1";

		//距離測定開始／停止コマンド　
		//距離測定　C:開始	N:停止
		private const string MeasureStartDistCmd = "C";
		/// <summary>
		/// SetHAngle sends this once before setting the angle; the set command is only tried if it
		/// is acknowledged.
		/// </summary>
		private const string MeasureStopDistCmd = "N";
		//斜距離明示方法　Z10:V角H角、SD 表示 ※V:天頂角
		private const string MeasureVHModeCmd = "Z10";

		//水平回転コマンド　H角絶対設定							//"+dddmmmss.dl"
		private const string SetHAngleCmd = "J";

		//測定距離値獲得コマンド
		//通常測定：Z32、高速測定：Z33、高精度測定：Z34

		//通常測定	ZZ+SD±iiiiiiii.iVV+ZZZ.ZZHZZ±ZZZ.ZZ  (？%cr I~F用)
		private const string NormalMeasureStartDistCmd = "Z32";
		//高精度測定	ZZ＋SD±iiiiiii.i mMM+999<（？）TS00(cr) ※S:スタディング差をなしで出力
		private const string AccurateMeasureStartDistCmd = "Z34";


		//モータ駆動コマンド	水平回転－モータ駆動－直接入力
		//							TDA　時計回り：+　反時計回り：－
		//			水平回転－モータ駆動－レバー入力
		//							TFA
		private const string RotateCmd = "TFA";
		/// <summary>
		/// Both thread references are cleared in Release; the measurement thread is replaced each
		/// time MeasureStartDist starts a mode.
		/// </summary>
		private Thread anglePollingThreadField = null;
        private Thread measureThreadField = null;

        //------------------------
        //---------DR------------
        //------------------------
        private int TimeoutForCmdReceived = DefaultBaseTimeout;	//コマンド受信タイムアウト定数 [ms]
        /// <summary>
        /// Limits the full read of a distance reply after data starts arriving. It is separate from
        /// the timeoutForData argument, which only bounds the wait for the first byte.
        /// </summary>
        private int TimeoutForData = DefaultBaseTimeout;		//測定データ受信タイムアウト定数 [ms]

        /// <summary>
        /// Set by commObjectField_DataReceived when bytes arrive, and by MeasureStopDist to cut
        /// short the wait in SendMeasureCommand.
        /// </summary>
        private AutoResetEvent receivedDataEventField = new AutoResetEvent(false);
        /// <summary>
        /// Release sets this so the poller's timed wait returns true and its loop ends; it is reset
        /// once the joins finish.
        /// </summary>
        private AutoResetEvent releaseEventField = new AutoResetEvent(false);
        /// <summary>
        /// Serializes port exchanges so the poller, measurement, turn and listener code do not
        /// interleave commands and replies on the same line.
        /// </summary>
        private object scopedLockField = new object();
        /// <summary>
        /// Cleared when MeasureStart begins and set by MeasureStopDist. The measurement loop reads
        /// it without a lock between readings.
        /// </summary>
        private bool measureStopField = false;
        private bool endAngleUpdateField = false;
        /// <summary>
        /// Set after every parsed angle reply. CheckConnect resets it and then waits on it to prove
        /// the instrument answered.
        /// </summary>
        private ManualResetEvent angleDataReadyField = new ManualResetEvent(false);

        /// <summary>
        /// Sleep in CheckNextByte before it checks a second time for a byte. Initialize recomputes
        /// it from the baud rate.
        /// </summary>
        private int WaitTimeForOneByteRead = 10;    //1バイト読込完了までの待ち時間
        /// <summary>
        /// CheckConnect's limit for the wait on a fresh angle reply.
        /// </summary>
        private int ReadyWaitTime = DefaultBaseTimeout;

        /// <summary>
        /// Gates SetTargetType. It is cleared when a target-type exchange throws, and set again
        /// only by SynchronizeSettings with initInstrument true.
        /// </summary>
        private bool InstrumentModel = true;

        /// <summary>
        /// The listener loop runs only while this field still refers to the running thread, so
        /// clearing it in Release also ends the loop.
        /// </summary>
        private Thread m_RemoteCommand = null;
        private AutoResetEvent m_RemoteCommandEvent = new AutoResetEvent(false);
        /// <summary>
        /// Backing fields for RemoteCommandBlock and RemoteMeasureStart, which the listener and its
        /// data-received handler read to decide whether to act.
        /// </summary>
        private bool m_RemoteCommandBlock = false;
        private bool m_RemoteMeasureStart = false;

        /// <summary>
        /// Only sets the base timeout and the polling interval; the timeouts that depend on them
        /// are derived later in Initialize.
        /// </summary>
        public TSRemoteSelvatro() : base()
		{
            //定数宣言
            this.baseTimeoutField = DefaultBaseTimeout;
            this.angleUpdateIntervalField = UpdateAngInterval;
        }

        private void WriteLog(string text)
        {
   
        }

        /// <summary>
        /// Derives the working timeouts from BaseTimeout, resets the events, and starts the angle
        /// poller and the remote listener. It returns true without waiting for either thread to
        /// make contact.
        /// </summary>
        protected override bool Initialize()
        {
          
            //DR1 T isの基本コマンド応答時間is最大で1秒ですが、再送信処理を２回まで行えるよう
            //準備待ち時間は１サイクル分として２秒。
            //測定中止コマンドも基本コマンドであることが判明したため
            //コマンド受信タイムアウトも２秒にします 20161212

            //コマンド受信タイムアウト定数
            this.TimeoutForCmdReceived = this.BaseTimeout;


            //測定データ受信タイムアウト定数
            this.TimeoutForData = this.BaseTimeout;  //距離測定用測定が３回目で成功している例を確認したため２秒に戻す 20170714
            
            //DR3 OKプラス対応
            //機器準備待ち時間  DR1+ の場合は4000 DR3の場合は2000を設定して構わない
            ReadyWaitTime = this.BaseTimeout;

            //1バイト受信完了までの待ち時間
            if (this.commObjectField != null)
            {
                // Two-byte send time at the current baud rate, used as the per-byte wait; it is
                // left at 10 ms when no port object exists.
                this.WaitTimeForOneByteRead = CalcTwoByteSendTime(this.commObjectField.BaudRate) ;
            }
     
            //イベント変数初期化
            this.angleDataReadyField.Reset();
            // These events may still be set from an earlier Release; without the resets a new
            // poller or listener could exit at its first wait.
            this.releaseEventField.Reset();
            this.m_RemoteCommandEvent.Reset();
            this.endAngleUpdateField = false;

            //ポーリングスレッド開始
            this.anglePollingThreadField = new Thread(this.PollingAngleData);
            this.anglePollingThreadField.Start();

            this.m_RemoteCommand = new Thread(this.RemoteCacherCommandReceived);
            // The listener subscribes to commObjectField.DataReceived as soon as it runs, so the
            // port object needs to exist by then.
            this.m_RemoteCommand.Start();

            return true;  //Plus1対応
		}

        /// <summary>
        /// Proves the instrument is responding by forcing angle polling on and waiting up to
        /// ReadyWaitTime for the poller to parse a fresh angle reply. It returns false on timeout
        /// or on any exception.
        /// </summary>
        protected override bool CheckConnect()
        {
            //アップデートチェック一時停止処理
            bool tempUpdateEnabled = this.angleUpdateEnabledField;

            bool result = false;
            try
            {
                // The poller skips its exchange while updates are disabled, so this forces one
                // poll even if the caller had them off.
                this.angleUpdateEnabledField = true;
                // Resetting first means only a reply parsed after this point counts.
                this.angleDataReadyField.Reset();
                result = this.angleDataReadyField.WaitOne(this.ReadyWaitTime, false);
            }
            catch
            {
                return false;
            }
            finally
            {
                // Restores the caller's setting on every path, including the early false return.
                this.angleUpdateEnabledField = tempUpdateEnabled;
            }
            return result;
        }


		//--- 設定の同期タスク ----
		public override bool SynchronizeSettings(bool initInstrument, bool mode)
		{
			// A true initInstrument re-enables target-type commands after an earlier exchange
			// exception switched them off.
			if(initInstrument == true)
            {
                this.InstrumentModel = true;
			}
			this.SetTargetType(this.TargetType);
			return true;
		}

		//--- 通信機能の終了 ---
		public override void Release()
		{
			// The base part is released first; the steps below stop the three threads.
			base.Release();

			//end pollingthread
			this.endAngleUpdateField = true;
			// Wakes the poller's timed wait at once instead of letting it run out its interval.
			this.releaseEventField.Set();
			// The listener waits on this event with no limit, so it needs a signal to see
			// endAngleUpdateField and exit.
			this.m_RemoteCommandEvent.Set();

			//join measure thread
			if(this.measureThreadField != null)
            {
                // All joins have limits, so Release cannot hang on a stuck thread. The polling
                // thread gets time for two commands and an angle reply, since it may be in the
                // middle of an exchange.
                this.measureThreadField.Join(TimeoutForReadLine);
            }

			//join angle polling thread
            if(this.anglePollingThreadField != null)
            {
                // At the default timeouts this allows 2000 * 2 + 3000 + 500 = 7500 ms.
                this.anglePollingThreadField.Join(TimeoutForCmdReceived * 2 + TimeoutForAngleData + TimeoutForReadLine);
            }
			
            if(this.m_RemoteCommand != null)
            {
                this.m_RemoteCommand.Join(TimeoutForReadLine);
            }

			//release
			this.measureThreadField = null;
			// Clearing m_RemoteCommand makes the listener's loop condition false if it is still
			// running after its join limit.
			this.anglePollingThreadField = null;
			this.m_RemoteCommand = null;
			// Reset so a later Initialize starts threads that do not see the old stop request.
			this.endAngleUpdateField = false;
			this.releaseEventField.Reset();
		}


		//--- 水平角設定 ---
		public override bool SetHAngle(Angle ha)
		{
			//平板の初期設定値を反映
			lock(this.fieldSycObject)
			{
				// The station offset is removed before sending, because PollingAngleDataMain adds
				// it back to instrument readings. For example, a requested 50° with a 10° offset
				// sends 40°.
				if (this.haOffsetStationField != null)
				{
					ha = (ha - (double)this.haOffsetStationField).Normalization();
				}
			}

            //角度値設定（dddmmss）
			string stationDegree = ha.ToString("%d%m%s");
			//プラスマイナス記号付加
			string signCode = "+";   //0以上なので改定されています
			//topconの場合30秒単位の丸め処理は不要

			//コマンド送信メッセージ生成	(水平角絶対設定)
			string message = this.CreateSendMessage(SetHAngleCmd + signCode + stationDegree + 'd');

			// With mode false, SendRecvCommand tries each send up to three times and reports
			// failure without throwing.
			try
			{
				//限られた3回の状態作成の機会を得るために３回のリトライを行います
				//コマンド送信メッセージ生成
				string cmd1 = this.CreateSendMessage(MeasureStopDistCmd);
				//コマンド送受信（1回）測定中止コマンドが失敗するとスタンスアウトごと失敗します
				bool successWithOne;
				// The stop command is sent once (up to three sends inside) under the port lock
				// before any angle is written.
				lock(this.scopedLockField)
				{
					successWithOne = this.SendRecvCommand(cmd1, false);
				}
				// Up to three outer tries, each with up to three sends, so the set command can go
				// out as many as nine times before false is returned.
				if(successWithOne == true)
				{
					//コマンド送受信（３回）
					for (int i = 0; i < 3; i++)
					{
						lock (this.scopedLockField)
						{
							if (this.SendRecvCommand(message, false))
							{
								return true;
							}
						}
					}
				}
			}
			catch
            {
            }

			// Reached when the stop command was not acknowledged, when every set try failed, or
			// when an exception was swallowed.
			return false;
		}


		//--- 距離計測の開始 ---	Plus
		public override bool MeasureStartDist(TsMsrMode msrMode)
		{
			//距離計測中なら停止(通常測定「Z32」は1回単独起動しても測定データ戻りがない、また平均回数1でも停止するとデータが戻りません）
			if(this.MeasureDistStatus.Measuring == true)
			{
				// MeasureStopDist joins the old measurement thread, so the new thread below never
				// runs alongside it.
				this.MeasureStopDist();
			}

			//aveSDはカップリングした（正式にGETされる）際のみ値を代入する。
			//したがって現在の測定が始まる際はDataEmptyを入れておく。
			lock(this.fieldSycObject)
			{
				// aveSD stays DataEmpty until a full average completes. Readers can therefore tell
				// a fresh average from the previous one.
				this.measureDistDataField.aveSD = Distance.DataEmpty;
			}

			//ターゲット設定(３回試行)
			if(this.TargetPrism == true)
			{
				// The prism-constant step has no effect here; only the target type below is sent
				// to the instrument.
				this.SetPrismConst();

				//ターゲットモード設定(３回試行)
				this.SetTargetType(this.TargetType);
			}

            //測定開始スレッド
            switch (msrMode)
            {
                // Normal and back-track modes both use the Z32 normal measurement.
                case TsMsrMode.MSR_NORMAL:
                case TsMsrMode.MSR_BACK_TRACK:
                    this.measureThreadField = new Thread(this.NormalMeasureStartDist);
                    this.measureThreadField.Start();
                    break;
                case TsMsrMode.MSR_ACCURATE:
                    this.measureThreadField = new Thread(this.AccurateMeasureStartDist);
                    this.measureThreadField.Start();
                    break;
                default:
                    // Other modes start no thread, although aveSD has already been cleared and the
                    // target type sent.
                    return false;
            }
			// True only means a measurement thread was started, not that any reading succeeded.
			return true;
		}


		//--- 通常測定 ---
		private void NormalMeasureStartDist()
		{
			// The start and stop events bracket MeasureStart. StopMsr is raised even when
			// MeasureStart fails, because it catches its own exceptions.
			string message = this.CreateSendMessage(NormalMeasureStartDistCmd);
			this.OnMsrDistChanged(MsrDistEventType.StartNormalMsr);
			// UpdateAngInterval becomes the per-reading wait for the first reply byte, 1000 ms.
			this.MeasureStart(message, UpdateAngInterval);
			this.OnMsrDistChanged(MsrDistEventType.StopMsr);
		}


		//--- 精密測定 ---
		private void AccurateMeasureStartDist()
		{
			// Same flow as the normal measurement, but it sends Z34 and raises StartAccMsr.
			string message = this.CreateSendMessage(AccurateMeasureStartDistCmd);
			this.OnMsrDistChanged(MsrDistEventType.StartAccMsr);
			this.MeasureStart(message, UpdateAngInterval);
			this.OnMsrDistChanged(MsrDistEventType.StopMsr);
		}


		//--- 距離計測の停止 ---
		public override bool MeasureStopDist()
		{
			//測定中でなければ正常終了
			if(this.MeasureDistStatus.Measuring == false)
			{
				// With nothing measuring, it returns without sending any command.
				return true;
			}

			// The measurement loop checks this flag before each reading and after each wait, and
			// skips the average once it is set.
			this.measureStopField = true;

			if(this.receivedDataEventField != null)
			{
				// Wakes SendMeasureCommand if it is waiting for reply bytes, so the stop takes
				// effect without running out the data timeout.
				this.receivedDataEventField.Set();
			}

			if(this.measureThreadField != null)
			{
				// Waits with no time limit until the measurement thread has exited, so the Z10
				// below does not collide with a reading in progress.
				this.measureThreadField.Join();
			}

			bool success = false;

			//天頂角・水平角モード（cr：準備完了による中止コマンド送信）
			string message = this.CreateSendMessage(MeasureVHModeCmd);
			// Z10 returns the instrument to angle mode. The TryCatch wrapper turns a failed
			// exchange into false instead of an exception.
			if (this.SendRecvCommand_TryCatch(message, false) == true)
			{
				success = true;
				this.OnMsrDistChanged(MsrDistEventType.StopMsr);
			}
			else
			{
				// Failure to restore angle mode is reported as an invalid operation, and StopMsr
				// is not raised.
				this.OnInvalidOperation();
			}

			return success;
		}


        //--- 外部からのリモートコマンド送信 ---
        public override void SendUserCommand(string command)
        {
            // The command is framed but no acknowledgment is awaited. SendCommand still sets
            // RemoteCommandBlock, which stays set until a later exchange clears it.
            this.SendCommand(this.CreateSendMessage(command));
        }

        /// <summary>
        /// The handler is added under the port lock so it does not change while an exchange holds
        /// that lock.
        /// </summary>
        public void RegistDataReceivedEventHandler(SerialDataReceivedEventHandler hander)
        {
            lock (scopedLockField)
            {
                this.commObjectField.DataReceived += hander;
            }
        }

        public void ReleaseDataReceivedEventHander(SerialDataReceivedEventHandler hander)
        {
            lock (scopedLockField)
            {
                this.commObjectField.DataReceived -= hander;
            }
        }

        //--- 角度計測(スレッド) ---
        private void PollingAngleData()
		{
			// The first wait is 1 ms so the first poll runs almost at once; later waits use
			// angleUpdateIntervalField.
			int interval = 1;

			while (this.endAngleUpdateField == false)
			{
				// A true result means Release signalled, so the loop ends even if
				// endAngleUpdateField has not been read yet.
				if(this.releaseEventField.WaitOne(interval, false) == true)
                {
                    break;
				}

				//計測中は処理を抜ける
				bool measuringField;
				lock(this.fieldSycObject)
				{
					measuringField = this.measureDistStatusField.Measuring;
				}
				// While a distance measurement runs, the measurement thread updates the angles
				// itself, so polling is skipped to keep the port free.
				if(measuringField == true || this.angleUpdateEnabledField == false)
                {
                    interval = this.angleUpdateIntervalField;
                    continue;
				}

				lock(this.scopedLockField)
				{
					try
					{
						if(this.commObjectField == null)
						{
							// This is caught by the general handler below, logged, and the loop
							// tries again after the interval.
							throw new InvalidOperationException();
						}

						//受信バッファクリア
						this.commObjectField.DiscardInBuffer();

                        //plus1対応　天頂角・水平角モードにする
                        //角度取得モード
                        string measureVHMsg = CreateSendMessage(MeasureVHModeCmd);
						// Each poll switches to angle mode (Z10) and then starts a reading (C);
						// the reply carries the distance as well, but only the angles are parsed.
						if (this.SendRecvCommand_TryCatch(measureVHMsg, false) == true)
						{
							//plus1対応　コマンド「C」開始　データは座標で帰ってきますが、角度のみを処理することとする
							string measureAngleCmd = this.CreateSendMessage(MeasureStartDistCmd);
							if (this.SendRecvCommand_TryCatch(measureAngleCmd, false) == true)
							{
								//データ待ち受信
								string receivedData = this.RecvDataACKCommand(TimeoutForAngleData);
								// 受信データが取れた場合のみ値をセット
								if(receivedData != string.Empty)
								{
									//データ取得
									this.PollingAngleDataMain(receivedData);
								}
							}
						}
					}
					catch(TimeoutException)
					{
						// A timeout ends the polling thread. Angles are then no longer polled
						// until Initialize starts a new thread.
						this.WriteLog("TSRemoteSelvatro::PollingAngleData() [TimeoutException]");
						//スレッドを抜ける
						break;
					}
					catch(Exception ex)
					{
						this.WriteLog("TSRemoteSelvatro::PollingAngleData() [Exception] Exception Message = " + ex.Message);
					}
				}
				// Also reached after a logged general exception, so failures are retried at the
				// normal interval.
				interval = this.angleUpdateIntervalField;
			}
		}


		//--- 角度を取得 ---
		private void PollingAngleDataMain(string receivedData)
		{
			//正規表現（ABメッセージ検索用
			Regex receivedDataRegex = new Regex("[<'](?<VA>[0-9]+)(?<HA>[+-][0-9]+)");
			// Looks for '<' or an apostrophe followed by an unsigned vertical digit run and a
			// signed horizontal digit run. For example, "<0901520+1234500" gives VA "0901520" and
			// HA "+1234500".
			Match receivedDataMatch = receivedDataRegex.Match(receivedData);
			if(receivedDataMatch.Success)
			{
				string getVa = receivedDataMatch.Groups["VA"].Value;
				string getHa = receivedDataMatch.Groups["HA"].Value;

				// ConvertToAngle splits these into "090-1520" and "+123-4500" before parsing them
				// as DMS.
				Angle va = this.ConvertToAngle(getVa);
				Angle ha = this.ConvertToAngle(getHa);

				bool changedField = false;
				//lock fields
				lock(this.fieldSycObject)
				{
					if(this.haOffsetStationField != null)
					{
						// The station offset is added back here, the inverse of the subtraction in
						// SetHAngle.
						ha = (ha + (double)this.haOffsetStationField).Normalization();
					}
					//「>Hz値+-Z角値"cr lf」
					//null不可
					if(this.measureAngleDataField.VA != va || this.measureAngleDataField.HA != ha)
					{
						this.measureAngleDataField.VA = va;
						this.measureAngleDataField.HA = ha;

						// The change flag is set only when a value differs, so OnAngleChanged is
						// not raised for identical readings.
						changedField = true;
					}
				}

                //70-OK+対応
                this.angleDataReadyField.Set();

                // The event is raised outside fieldSycObject, so handlers can read the angle data
                // without blocking the poller.
                if (changedField == true)
                {
                    this.OnAngleChanged();
                }

                 // Marks that at least one angle reply has been parsed.
                 this.angleGetField = true;
				return;
			}

			// Without a match, angleDataReadyField is not set, so a waiting CheckConnect keeps
			// waiting.
			WriteLog("TSRemoteSelvatro::PollingAngleData() [Error] Matching NG");
		}


		//--- 距離計測（スレッド） ---
     
        private void MeasureStart(string command, int timeoutForData)
        {
            // Sends the start command once and then collects readings until a stop request arrives
            // or averageCountField readings have succeeded; a count of 0 means no limit and no
            // average. Any failure is caught here and clears the remote flags.
            try
            {
                lock (fieldSycObject)
                {
                    this.measureStopField = false;
                    // Cleared at the start so HasDistData only reflects readings from this run.
                    this.measureDistStatusField.HasDistData = false;
                }

                //受信バッファクリア
                if (this.commObjectField == null)
                {
                    throw new InvalidOperationException();
                }

                // Stale bytes from an earlier exchange would otherwise be read as part of the
                // first reply.
                this.commObjectField.DiscardInBuffer();

                if (command != string.Empty)
                {
                    // While this is true, commObjectField_DataReceivedEx does not wake the
                    // listener, which keeps it off the port during the measurement.
                    this.RemoteMeasureStart = true;
                    //測定開始コマンド送信
                    this.WriteLog("TSRemoteSelvatro::MeasureStart() [Write] Message = " + command);
                    // With mode true there is a single send, and a missing ACK throws
                    // InvalidOperationException, which is handled below.
                    if (this.SendRecvCommand(command, true) == true)
                    {
                        // sendCount counts only successful readings; failed readings do not
                        // advance it, so the loop retries until it reaches the count or is
                        // stopped.
                        int sendCount = 0;
                        Distance add = (Distance)0;

                        //結果用スレッド
                        while ((this.measureStopField == false) &&
                        ((this.averageCountField == 0) || (sendCount < this.averageCountField)))
                        {

                            this.WriteLog("TSRemoteSelvatro::MeasureStart() [Log] Measure Count = " + sendCount.ToString());
                            //送信間隔処理
                            if (DiffMilliseconds(400))
                            {
                                //SOKKIAは2回測定しているのでサイズ通信速度の半分にしました
                                //10個の２Kバイトが１０秒で通信完了することを確認
                                //40ms間隔で0.2秒間隔の２バイトが送信でき、合理的 20161212
                                if (SendMeasureCommand(timeoutForData))
                                {
                                    // The interval clock restarts only after a successful reading.
                                    DiffMillisecondsInit();

                                    sendCount++;

                                    //平均を求めながら処理
                                    if (this.averageCountField != 0)
                                    {
                                        lock (fieldSycObject)
                                        {
                                            // Sums each reading for the average. For example,
                                            // 10.001, 10.003 and 10.002 m give 30.006 m.
                                            add += this.measureDistDataField.SD;
                                        }
                                    }
                                }
                            }
                        }

                        // 平均は括弧内を先に処理する（距離計算必須）
                        if (!this.measureStopField && this.averageCountField > 0)
                        {
                            lock (fieldSycObject)
                            {
                                // Continuing the example, 30.006 / 3 gives an aveSD of 10.002 m.
                                this.measureDistDataField.aveSD = add / (Distance)this.averageCountField;
                            }
                            // Skipped when the run was stopped, so aveSD stays DataEmpty after an
                            // interrupted average.
                            this.OnMsrDistChanged(MsrDistEventType.GetAveDist);
                        }
                    }
                }
            }
            catch(InvalidOperationException)
            {
                // Every failure path clears both flags so the listener can run again.
                RemoteCommandBlock = false;
                RemoteMeasureStart = false;
                this.OnInvalidOperation();
            }
            catch(TimeoutException)
            {
                RemoteCommandBlock = false;
                RemoteMeasureStart = false;
                this.WriteLog("TSRemoteDortator::MeasureStart() [TimeoutException]");
            }
            catch(Exception ex)
            {
                RemoteCommandBlock = false;
                RemoteMeasureStart = false;
                this.WriteLog("TSRemoteDortator::MeasureStart() [Exception] Exception Messge = " + ex.Message);
            }
            finally
            {
                //コマンドタイムアウト
                this.TimeoutForCmdReceived = DefaultBaseTimeout;   //結果を見てリトライ処理を行っているため、こちらは２秒でよい
                // Runs on every exit, so remote wakeups resume once the measurement thread ends.
                RemoteMeasureStart = false;
            }
        }


        //--- １回分の計測を行う ---
        private bool SendMeasureCommand(int timeoutForData)
        {
            // Takes one distance reading: it sends C, waits up to timeoutForData for the first
            // reply byte, then reads the whole reply and parses it. Any failure or a stop request
            // yields false.
            SerialDataReceivedEventHandler dataReceivedEvent = null;
            try
            {
                //距離計測コマンド
                string message = CreateSendMessage(MeasureStartDistCmd);
                // mode true means one send; a missing ACK throws and is caught below as false.
                if (!this.SendRecvCommand(message, true))
                {
                    return false;
                }
                // The handler is attached only after the ACK, so the wait below is released by the
                // reply data or by MeasureStopDist.
                dataReceivedEvent = new SerialDataReceivedEventHandler(commObjectField_DataReceived);
                //受信イベントをフックする            
                this.commObjectField.DataReceived += dataReceivedEvent;
                //受信待ちに入る
                bool received = receivedDataEventField.WaitOne(timeoutForData, false);
                //受信イベント解除
                this.commObjectField.DataReceived -= dataReceivedEvent;

                // A stop request also sets the event, so the flag is checked before any reply is
                // read.
                if (measureStopField || !received)
                {
                    return false;
                }
                
                //受信データ読込み topconは応答バグがある　９２回測定してD001行送信が１回	20161212

                string receivedData = this.RecvDataACKCommand(this.TimeoutForData);

                // 受信データが取れた場合のみ値をセット
                if(receivedData != string.Empty)
                {
                    // True only when the reply matches the distance pattern.
                    return SetMeasureDataMain(receivedData);
                }

                return false;
            }
            catch (InvalidOperationException)
            {
                // コマンド送受信
                return false;
            }
            catch(TimeoutException)
            {
                this.WriteLog("TSRemoteSelvatro::SendMeasureCommand() [TimeoutException]");
                return false;
            }
            catch(Exception ex)
            {
                this.WriteLog("TSRemoteSelvatro::SendMeasureCommand() [Exception] Exception Message = " + ex.Message);
                return false;
            }
            finally
            {
                // Runs on every exit path, including exceptions, so the handler is not left
                // attached to the port.
                if (dataReceivedEvent != null)
                {
                    //受信イベント解除
                    this.commObjectField.DataReceived -= dataReceivedEvent;
                }
            }
        }


        //--- 測定値を取得 ---
        private bool SetMeasureDataMain(string receivedData)
        {
            //正規表現（distancematch）
            Regex receivedDataRegex = new Regex(@"[?(](?<SD>[+-][0-9]+)m(?<VA>[0-9]+)(?<HA>[+-][0-9]+)");

            // Looks for '?' or '(' followed by a signed distance digit run, 'm', an unsigned
            // vertical run and a signed horizontal run.
            Match receivedDataMatch = receivedDataRegex.Match(receivedData);
            if(receivedDataMatch.Success)
            {
                // ConvertToDistance puts the decimal point after the first six characters, so
                // "+012345678" becomes "+01234.5678" m.
                string getSd = receivedDataMatch.Groups["SD"].Value;
                string getVa = receivedDataMatch.Groups["VA"].Value;
                string getHa = receivedDataMatch.Groups["HA"].Value;

                //lock fields
                lock(this.fieldSycObject)
                {
                    //原資料対応
                    this.measureDistDataField.SD = this.ConvertToDistance(getSd);
                    this.measureDistDataField.VA = this.ConvertToAngle(getVa);
                    this.measureDistDataField.HA = this.ConvertToAngle(getHa);

                    // Set together with the three values under one lock, so readers do not see the
                    // flag without the matching data.
                    this.measureDistStatusField.HasDistData = true;

                    // Like the poller, the horizontal angle is shifted by the station offset.
                    if(this.haOffsetStationField != null)
                    {
                        Angle ha = this.measureDistDataField.HA + (double)this.haOffsetStationField;
                        this.measureDistDataField.HA = ha.Normalization();
                    }

                    // The angle record is refreshed from each distance reading, because the poller
                    // is idle during a measurement.
                    this.measureAngleDataField.VA = this.measureDistDataField.VA;
                    this.measureAngleDataField.HA = this.measureDistDataField.HA;
                }

                //角度変更もお知らせ
                this.OnAngleChanged();  //「+-1」対応
                // The event carrying the new distance is raised outside the lock and after the
                // angle-change event.
                this.OnMsrDistChanged(MsrDistEventType.GetDistData);

                return true;
            }

            WriteLog("TSRemoteSelvatro::SendMeasureCommand() [Error] Matching NG");
            return false;
        }


        //--- comobject DataRecieved event ---
        private void commObjectField_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Releases the wait in SendMeasureCommand when any bytes arrive.
            this.receivedDataEventField.Set();
        }


        //--- リモートコマンド受信処理 ---
        private bool RemoteCommandBlock
        {
            // Set by each SendCommand and cleared when an ACK is confirmed or a data reply has
            // been handled. While it is set, the listener skips its read so it does not take a
            // reply meant for the command in flight.
            get { return m_RemoteCommandBlock; }
            set { m_RemoteCommandBlock = value; }
        }

        private bool RemoteMeasureStart
        {
            // True during MeasureStart and after a remote trigger. While it is set, the
            // data-received handler does not wake the listener.
            get { return m_RemoteMeasureStart; }
            set { m_RemoteMeasureStart = value; }
        }

        /// <summary>
        /// Listener thread: each time it is woken it reads up to two lines and raises
        /// OnRemoteCommandReceived for an exact "*RCA" line. It ends when Release signals or
        /// replaces the thread reference.
        /// </summary>
        private void RemoteCacherCommandReceived()
        {
            //受信イベント
            SerialDataReceivedEventHandler dataReceivedEvent = null;
            dataReceivedEvent = new SerialDataReceivedEventHandler(commObjectField_DataReceivedEx);
            // Subscribed for the thread's whole lifetime and removed after the loop ends.
            this.commObjectField.DataReceived += dataReceivedEvent;


            // The loop ends once Release clears or replaces this thread; it waits on the event between lines.
            while (this.m_RemoteCommand == Thread.CurrentThread)
            {
                // Waits with no limit; only commObjectField_DataReceivedEx or Release can wake it.
                m_RemoteCommandEvent.WaitOne();
                if (this.endAngleUpdateField || this.m_RemoteCommand != Thread.CurrentThread)
                {
                    break;
                }
                if (RemoteCommandBlock)
                {
                    //データ受信イベントでリモートブロックとなった場合は以下の受信を行わない
                    continue;
                }

                //リモートデータ読み込み
                string endSymbol = "\r\n";
                // Each read waits up to 500 ms, so one wakeup can hold the port lock for about a
                // second when nothing arrives.
                string receivedString;
                lock (this.scopedLockField)
                {
                    receivedString = this.ReadLine(null, endSymbol, TimeoutForReadLine);
                    // A second read covers a line whose bytes were still arriving when the first
                    // read ended.
                    if(receivedString == string.Empty)
                    {
                        //再度行う
                        receivedString = this.ReadLine(null, endSymbol, TimeoutForReadLine);
                    }
                }

                //リモートデータ処理
                if (receivedString != string.Empty)
                {
                    // Only lines that pass RemoteDataMain are reported; any other line read here
                    // is dropped.
                    if (this.RemoteDataMain(receivedString) == true)
                    {
                        // RemoteMeasureStart stays true after a trigger. This stops further remote
                        // reads until MeasureStart finishes and clears it.
                        RemoteMeasureStart = true;
                        //リモート発信イベント処理
                        this.OnRemoteCommandReceived(receivedString);
                    }
                }
            }

            // The handler is only removed while the port object still exists.
            if (this.commObjectField != null)
            {
                this.commObjectField.DataReceived -= dataReceivedEvent;
            }
        }


        //--- comobject DataRecieved event ---
        private void commObjectField_DataReceivedEx(object sender, SerialDataReceivedEventArgs e)
        {
            //アプリ発信以外の処理中でないこと
            if ((!RemoteMeasureStart && !angleUpdateEnabledField))
            {
                // Wakes the listener only when no measurement is running and angle polling is
                // disabled; with polling on, incoming data does not wake it.
                m_RemoteCommandEvent.Set();
            }
        }

        private bool RemoteDataMain(string receivedData)
        {
            // Only the exact string "*RCA" counts as a remote trigger.
            if (receivedData != "*RCA") //レーザポインタ測定 + 自動視準
            {
                return false;
            }

            return true;
        }


        //--- 変異判定で特殊処理 ---
        protected override string ReadLine(string startSymbol, string endSymbol, int timeout)
        {
            // Converts any exception from the base read into an empty string, so callers test for
            // empty instead of catching.
            string result = string.Empty;

            try
            {
                result = base.ReadLine(startSymbol, endSymbol, timeout);
            }
            catch
            {
                result = string.Empty;
            }

            return result;
        }


        //--- 受信バイトチェック ---
        private bool CheckNextByte(int iNGCode)
        {
            // Consumes at most one byte. It returns false only if that byte equals iNGCode; no
            // byte, even after one short wait, counts as true.
            if(this.commObjectField.BytesToRead != 0)
            {
                if(this.commObjectField.ReadByte() == iNGCode)
                {
                    return false;
                }
            }
            else
            {
                //スリープ
                Thread.Sleep(this.WaitTimeForOneByteRead);

                if (this.commObjectField.BytesToRead != 0 )
                {
                    if (this.commObjectField.ReadByte() == iNGCode ) { return false; }
                }
            }
            return true;
        }


		//--- 送信文字列生成 ---
		private string CreateSendMessage(string command)
		{
			// Frame layout is command, check value, end-of-text, then CR LF when enabled. For
			// example, "N" (0x4E = 78) becomes "N078" followed by ETX.
			string message = command + this.CreateBCCString(command) + EXT_CODE.ToString();

			//末尾が<CR><LF>出力の場合
			if(this.TerminalEnabled == TSControl.TerminalType.CRLF)
			{
				// The same terminal setting also chooses the reply end symbol in SelectEndSymbol.
				message += CR_CODE.ToString() + LF_CODE.ToString();
			}

			return message;
		}


		//--- BCCの作成 ---
		private string CreateBCCString(string command)
		{
			//bcc計算原理：以前発信されるメッセージのすべてのバイト単位のXORを行う
			byte bcc = 0;

			//コマンドごとのbcc
			foreach(char b in command.ToCharArray())
			{
				// Only the low byte of each character is used. For example, "ZB1" gives 0x5A ^
				// 0x42 = 0x18, then 0x18 ^ 0x31 = 0x29 = 41.
				bcc = (byte)((byte)b ^ bcc);
			}

			// Written as three decimal digits with leading zeros, from 000 to 255, so 41 becomes
			// "041".
			return string.Format("{0:000}", (int)bcc);
		}


		//--- ACK送信 ---
		private void SendAck()
		{
			// The ACK is framed like a command: the ACK byte, "006", and ETX.
			this.SendCommand(this.CreateSendMessage(ACK_CODE.ToString()));
		}


		//--- コマンド受信確認 ---
		private bool CheckResponse()
		{
			// The parameterless form uses the exception-swallowing read.
			return this.CheckResponse(true);
		}


		private bool CheckResponse(bool mode)
		{
			// A command counts as accepted when the reply begins with ACK followed by its check
			// value "006"; anything after that is ignored.
			string endSymbol = this.SelectEndSymbol();
			string receivedData = string.Empty;

			//受信データ取得
			if(mode == true)
			{
				// mode true uses the overriding ReadLine, which returns empty instead of throwing.
				receivedData = this.ReadLine(ACK_CODE.ToString(), endSymbol, this.TimeoutForCmdReceived);
			}
			else
			{
				// mode false calls the base read directly, so its exceptions reach the caller.
				// This is how SetTargetType learns to set InstrumentModel to false.
				receivedData = base.ReadLine(ACK_CODE.ToString(), endSymbol, this.TimeoutForCmdReceived);
			}

			//コマンド受信ＯＫ（ACK受信
			string response = ACK_CODE.ToString() + this.CreateBCCString(ACK_CODE.ToString());

			//先頭にバイナリ文字列が入る可能性
			if(receivedData.StartsWith(response) == true)
			{
				this.WriteLog("TSRemoteSelvatro::CheckResponse() [Success] Response OK");
				return true;
			}
			this.WriteLog("TSRemoteSelvatro::CheckResponse() [Error] Response Error");
			return false;
		}


		//--- 終端記号を選択 ---
		private string SelectEndSymbol()
		{
			string endSymbol;

			//末尾が<CR><LF>出力の場合
			if(this.TerminalEnabled == TSControl.TerminalType.CRLF)
			{
				// ETX plus CR LF when the terminal is CRLF, otherwise ETX alone.
				endSymbol = EXT_CODE.ToString() + CR_CODE.ToString() + LF_CODE.ToString();
			}
			else
			{
				endSymbol = EXT_CODE.ToString();
			}

			return endSymbol;
		}


		//--- 受信値を距離に変換 ---
		private Distance ConvertToDistance(string value)
		{
			// The decimal point is placed after the first six characters, for example "+012345678"
			// becomes "+01234.5678".
			return Distance.Parse(value.Substring(0, 6) + "." + value.Substring(6, value.Length - 6), DistanceUnit.Meter);
		}


		//--- 受信値を角度に変換 ---
		private Angle ConvertToAngle(string value)
		{
			// A sign anywhere in the value selects the signed layout. "+1234500" becomes
			// "+123-4500" and "0901520" becomes "090-1520", with the dash separating degrees from
			// the rest.
			if(new Regex("[+-]+").Match(value).Success == true)
			{
				//符号付き（+dddmmss）
				return Angle.Parse(value.Substring(0, 4) + "-" + value.Substring(4, value.Length - 4), AngleUnit.DMS);
			}
			else
			{
				//符号なし（dddmmss）
				return Angle.Parse(value.Substring(0, 3) + "-" + value.Substring(3, value.Length - 3), AngleUnit.DMS);
			}
		}


		//--- プリズム定数設定 ---
		private void SetPrismConst()
		{
			//Topconにはプリズム定数は存在しないため何もしません
		}


		//--- ターゲット種別設定 ---
		private void SetTargetType(TsMsrTargetType targetType)
		{
            //原資料対応　ZB0Nが失敗するケースが頻発するため、失敗したら終了する
            if (!this.InstrumentModel)
            {
                // Once an exchange has thrown, target-type commands are skipped until
                // SynchronizeSettings is called with initInstrument true.
                return;
            }

            // Any target type other than TARGET_DR selects the prism command.
            string message = CreateSendMessage(targetType == TsMsrTargetType.TARGET_DR ? SetTargetDrCmd : SetTargetPrCmd);

			//原資料の考えでコマンドタイムアウトの値を変更する
			int tempTimeout = this.TimeoutForCmdReceived;
			// Each try gets at most one second, so three silent tries cost about three seconds
			// instead of six.
			this.TimeoutForCmdReceived = UpdateAngInterval; //最大1秒

			//3回試行する
			try
			{
				//コマンド送受信
				for (int i = 0; i < 3; i++)
				{
					lock (this.scopedLockField)
					{
						// One send per try, with mode false, so a read exception leaves the loop
						// and lands in the catch below.
						if(this.SendRecvCommandMain(message, false, 1))
						{
							break;
						}
					}
				}
			}
			catch
			{
                // Only an exception clears this; three unanswered tries leave it true.
                this.InstrumentModel = false;
			}

			//コマンドタイムアウト値元に戻す
			this.TimeoutForCmdReceived = tempTimeout;
		}


		//--- 視準開始（モータ駆動）========================
		//水平回転
		//--- mode ---
		public override bool TurnTo(Angle targetHA, Angle targetVA)
		{
			// Angle polling is paused during the turn, and the caller's setting is restored
			// afterwards whatever the result.
			bool tempFlag = this.AngleUpdateEnabled;

			if(tempFlag == true)
			{
				//角度モード停止
				this.AngleUpdateEnabled = false;

				//エコー受信する可能性があるので見送る（失敗に影響しない）
				this.ReadLine(null, "\r\n", TimeoutForAngleData);
			}

			//モータ回転
			bool turned;
			lock (this.scopedLockField)
			{
				// The turn command and its up-to-20-second reply wait run entirely under the port
				// lock.
				turned = this.TurnToMain(targetHA, targetVA);
			}

			//角度モードを元に戻す
			this.AngleUpdateEnabled = tempFlag;

			return turned;
		}


		//--- 回転コマンド送信 ---
		private bool TurnToMain(Angle targetHA, Angle targetVA)
		{
			// Both angles are sent as a sign, three degree digits, then minutes and seconds. The
			// vertical angle comes first in the TFA message.
			string strHA = this.ToString(targetHA);
			string strVA = this.ToString(targetVA);

			//selvatro
			string Message = CreateSendMessage(RotateCmd + strVA + strHA + 'd');

			// One send under the port lock; a failed exchange returns false instead of throwing.
			if(SendRecvCommand_TryCatch(Message, false) == true)
			{
				//TMS予備角１	角度オーバ/2	180度回転(一時停止/起動)/3	回転完了
				//20秒 = 20000 [ms]
				string receivedData = this.RecvDataACKCommand(20000);

				//selvatro
				int result = this.GetTurnResult(receivedData);

				switch (result)
				{
				// Only a result of 0 counts as a completed turn. Every other value, including -1
				// for an unparsed reply, returns false.
				case 0:
					return true;
				case 1:
					//角度オーバ
					break;
				default:
					if(0x8003 <= result && result <= 0x8004)
					{
						//180度回転（一時停止/起動）
						break;
					}
					break;
				}
				return false;
			}

			return false;
		}


		//--- 角度を文字列に変換 ---
		private string ToString(Angle input)
		{
			// The sign comes from the value; the degrees are truncated to a whole number and
			// padded to three digits.
			return ((double)input >= 0.0 ? "+" : "-") + string.Format("{0:000}{1:00}{2:00}", (int)input.ToDegree(), input.ToString("%m"), input.ToString("%s"));
		}


		//--- ターゲット回転戻りを処理 ---
		private int GetTurnResult(string receivedData)
		{
			//Selvatro
			Regex receivedDataRegex = new Regex("[TMS](?<DATA>[0-9]{4})");

			// Looks for one of 'T', 'M' or 'S' followed by four digits. The digits are read as
			// hex, so "0003" gives 3 and "8003" gives 0x8003.
			Match receivedDataMatch = receivedDataRegex.Match(receivedData);
			if(receivedDataMatch.Success)
			{
				string getTms = receivedDataMatch.Groups["DATA"].Value;
				//16進数として解釈して返します
				return Convert.ToInt32(getTms, 16);
			}

			// -1 when no code is found, including when the reply was empty.
			return -1;
		}

		//--- コマンド送信 ---
		private bool SendCommand(string command)
		{
			// RemoteCommandBlock is raised before writing, so the listener stays off the port
			// until the exchange clears it.
			if(this.commObjectField != null)
			{
				RemoteCommandBlock = true;

				// The result is the port wrapper's write result; false also when no port object
				// exists.
				return this.commObjectField.WriteEx(command);
			}

			return false;
		}


		//--- コマンド送受信 ---
		private bool SendRecvCommand_TryCatch(string command, bool mode)
		{
			// Any exception, including the InvalidOperationException thrown for mode true, becomes
			// false.
			bool success = false;

			try
			{
				success = this.SendRecvCommand_Lock(command, mode);
			}
			catch
			{
			}

			return success;
		}



		//--- ロック付きコマンド送受信 ---
		private bool SendRecvCommand_Lock(string command, bool mode)
		{
			bool success = false;

			lock(this.scopedLockField)
			{
				// One send with the exception-swallowing read, under the port lock. The throw for
				// mode true happens after the lock is released.
				success = this.SendRecvCommandMain(command, true, 1);
			}

			this.ThrowInvalidOperationException(success, mode);

			return success;
		}
		//--- コマンド送受信 ---
		private bool SendRecvCommand(string command, bool mode)
		{
			// Takes no lock itself; SetHAngle wraps it in scopedLockField, while the measurement
			// path calls it without the lock.
			bool success = false;
			//モードによってはセンドコマンドの送信回数を変更		DR3は可能なため
			int retrySend = (mode == true) ? 1 : 3;

			// Responses are read with the exception-swallowing ReadLine, so failure shows up as
			// false rather than a read exception.
			success = this.SendRecvCommandMain(command, true, retrySend);

			this.ThrowInvalidOperationException(success, mode);

			return success;
		}


		//--- コマンド送受信（メイン） ---
		private bool SendRecvCommandMain(string command, bool mode, int retrySend)
		{
			bool success = false;

			// Stops at the first acknowledged send. With retrySend 3 and an ACK on the second try,
			// two sends are made.
			for(int i = 0; i < retrySend; i++)
			{
				if(this.SendCommand(command) && this.CheckResponse(mode))
				{
					//remote command block off
					RemoteCommandBlock = false;
					success = true;
					break;
				}
			}

			return success;
		}


		//--- 例外処理（無効操作） ---
		private void ThrowInvalidOperationException(bool success, bool mode)
		{
			// Throws only when the exchange failed and the caller asked for mode true.
			if(success == false)
			{
				if(mode == true)
				{
					throw new InvalidOperationException();
				}
			}
		}


        //--- ACK送信、タイムアウトまでデータ受信介し送信を行う ---
        private string RecvDataACKCommand(int timeOut)
        {
            // Reads one framed reply up to timeOut and acknowledges it even when nothing arrived.
            // It returns the reply or an empty string, never null.
            try
            {
                string endSymbol = SelectEndSymbol();
                string receivedData = this.ReadLine(null, endSymbol, timeOut);
                SendAck();

                // The short pause lets a repeated reply arrive before the buffer is checked.
                Thread.Sleep(100);
                // Leftover bytes are cleared through DiscardInBuffer, which sends a second ACK
                // before clearing the buffer.
                if (this.commObjectField.BytesToRead != 0)
                {
                    //データ送信ほとんどのケースでデータ受信が複数回変える原因はACKがうまく伝わっていないケースが最初の１回目だったため
                    //ただ二回目のデータは無意味なので削除する
                    //明朝根拠なしですが、+-１角閉問題の対応としてもかなり効果が出ていたのですのでこのまま行きます。
                    //20170810追記ここを明朝した根拠が分かりました。
                    //pep送信直後にデータがとれないケースがありACKでタイムアウトさせている
                    //１回目の読み取りが２回目１秒後に来ている場合があり、１回目の読み取りが失敗してることが判明
                    //この形式を適用してみる。
                    DiscardInBuffer();
                }
                // Clears the block set by SendAck, so the listener can act again.
                RemoteCommandBlock = false;
                if(string.IsNullOrEmpty(receivedData))
                {
                    return string.Empty;
                }
                return receivedData;
            }
            catch (Exception)
            {
                //remote command block off
                DiscardInBuffer();
                // Any failure during the read or ACK becomes an empty reply, after the buffer has
                // been cleared.
                return string.Empty;
            }
        }


		//--- 受信バッファクリア ---
		private void DiscardInBuffer()
		{
			// Sends an ACK, waits 300 ms for any further reply bytes, then clears the input
			// buffer. Failures are ignored.
			try
			{
				//送受信処理
				SendAck();
				Thread.Sleep(300);
				//受信バッファクリア
				this.commObjectField.DiscardInBuffer();
			}
			catch{}
		}
	}
}
