using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO.Ports;
using ObveDex.Mobile.Common;
using WriteLogDel = System.Action<string>;
using DoYouSetDataDel = System.Func<ObveDex.Mobile.Communications.TSControlDR.DoYouSetData, bool>;

namespace ObveDex.Mobile.Communications.TSControlDR
{
	public class TSRemoteDortator : TSRemoteBase
	{
		// Members
		private const int UpdateAngInterval = 500;		//>角度更新Interval
		private const int DefaultBaseTimeout = 2000;	//>デフォルトのタイムアウト
		private const int TimeoutForDistData = 60000;	//>距離データ受信最大待ち時間
		private const int TimeoutForAngleData = 2000;	//>角度データ受信最大待ち時間
		private const int TimeoutForReadLine = 500;		//>コマンド間の間隔

		// Data control character code definition.
		// 制御コード定義。
		private const char ACK_CODE = '\u0006';			// Acknowledge.
		private const char NAK_CODE = '\u0015';			// Negative Acknowledge.

		// Dortator remote control commandphrase.
		// ソキアリモコンコマンド文字列定義。
		// GetInstrumentParamCmd: Get instrument parameter.
		// GetInstrumentParamCmd: 器械機種情報取得。
		private const string GetInstrumentParamCmd = @"A";
		// GetMeasureParamCmd: Get measurement parameter.
		// GetMeasureParamCmd: 測定条件情報取得。
		private const string GetMeasureParamCmd = @"B";
		// SetMeasureParamCmd: Set measurement parameter.
		// SetMeasureParamCmd: 測定条件情報設定。
		private const string SetMeasureParamCmd = @"/B";
		// GetTargetCmd: Get target type.
		// GetTargetCmd: ターゲット情報取得。
		private const string GetTargetCmd = @"C";
		// SetTargetCmd: Set target type.
		// SetTargetCmd: ターゲット情報設定。
		private const string SetTargetCmd = @"/C";
		// MeasureStartAngleCmd: Measurement start angle.
		// MeasureStartAngleCmd: 角度測定開始
		private const char MeasureStartAngleCmd = '\x00';
		// MeasureStartDistCmd: Distance measurement start.
		// MeasureStartDistCmd: 距離測定開始
		private const char MeasureStartDistCmd = '\x11';
		// MeasureStopDistCmd: Distance measurement stop.
		// MeasureStopDistCmd: 距離測定停止
		private const char MeasureStopDistCmd = '\x12';
		// SetHAngleCmd: Angle, angle value set.
		// SetHAngleCmd: 角度, 角度値設定。
		private const string SetHAngleCmd = @"/Dc";
		// MeasureTrackingCmd: Accurate measurement, start of distance measurements.
		// MeasureTrackingCmd: 精密測定、追跡距離測定開始。
		private const string MeasureTrackingCmd = @"Xe";
		// MeasureNormalCmd: Normal measurement, start of distance measurements.
		// MeasureNormalCmd: 普通測定、追跡距離測定開始。
		private const string MeasureNormalCmd = @"Xd";
		// MeasureAccurateCmd: Precision measurement, the distance measurement start.
		// MeasureAccurateCmd: 精密測定、距離測定開始。
		private const string MeasureAccurateCmd = @"Xb";
		// RotateCmd: Rotation command.
		// RotateCmd: 自動視準コマンド。
		private const string RotateCmd = @"*DHA";
		// Thread.
		// スレッド。
		private Thread anglePollingThreadField;

		private Thread measureThreadField;

		// STOP flag.
		// 停止フラグ。
		private bool measureStopField = false;

		// End update angle.
		// 角度更新終了。
		// true: finish communicate thread. false: in communicate.
		// true: 通信スレッド終了。false: 通信中。
		private bool endAngleUpdateField = false;
		private const int ReadyWaitTime = 2000;
		private Thread m_RemoteCommand;
		private int currentMsrRestField;
		// AutoResetEvent for the response wait
		// 応答待ち用AutoResetEvent
		private AutoResetEvent receivedDataEventField = new AutoResetEvent(false);
		private AutoResetEvent releaseEventField = new AutoResetEvent(false);

		// Scoped lock
		// スコープロック
		private Object scopedLockField = new Object();

		// Define Event.
		// イベントの定義。

		// For meter measurement termination.
		// 電波到着観測終了用。
		private ManualResetEvent angleDataReadyField = new ManualResetEvent(false);

		private bool InstrumentModel = true;
		//非操作リモート
		private AutoResetEvent m_RemoteCommandEvent = new AutoResetEvent(false);
		// Release distance measurement thread.
		// 距離測定スレッドの開放
		private ManualResetEvent releaseDistanceThreadEventField = new ManualResetEvent(false);
		private int currentAveCountField = 1;
		private Distance currentMsrSumField = 0.0;
		// Timeout for synchronized close thread.
		// ThreadタイムアウトのSynchronized close。
		private const int ThreadAbortTime = 2000;
		//コマンド中はリモートコマンド受信を行わない
		private bool m_RemoteCommandBlock = false;
		//リモートコマンド存在
		private bool m_RemoteMeasureStart = false;

		// Timeouts.
		// タイムアウト。
		private int TimeoutForResponse = DefaultBaseTimeout;

		private int TimeoutForData = DefaultBaseTimeout;

		private int TimeoutForTargetType = DefaultBaseTimeout;


		// Constructor.
		// コンストラクタ。
		public TSRemoteDortator()
		{
			baseTimeoutField = DefaultBaseTimeout;
			angleUpdateIntervalField = UpdateAngInterval;
		}

		private void WriteLog(string text)
		{
		}

		//初期化
		protected override bool Initialize()
		{
			TimeoutForResponse = BaseTimeout;
			TimeoutForData = BaseTimeout;

			angleDataReadyField.Reset();
			releaseEventField.Reset();

			// Set the end command.
			// 終了指示のセット。
			endAngleUpdateField = false;

			// Angle polling starts first; EndDistanceThread then clears any leftover release
			// signal so a later measurement thread is not stopped at once.
			anglePollingThreadField = new Thread(PollingAngleData);
			anglePollingThreadField.Start();
			EndDistanceThread();


			// The remote-command thread subscribes to commObjectField at start, so the port must
			// already be open when Initialize runs.
			m_RemoteCommand = new Thread(RemoteCacherCommandReceived);
			m_RemoteCommand.Start();

			return true;
		}

		// Check properly connection.
		// 正しく接続されているかの判定を行う。
		protected override bool CheckConnect()
		{
			// The instrument-info query is retried only once, and only when RetryConnect is set.
			return GetInstrumentInfo() || (RetryConnect && GetInstrumentInfo());
		}

		public override bool SynchronizeSettings(bool initInstrument, bool mode)
		{
			Distance targetPrismConst = GetPrismConst();

			if (!targetPrismConst.HasValue)
			{
				return false;
			}

			TsMsrTargetType targetType = GetTargetType();

			if (targetType == (TsMsrTargetType)(-1))
			{
				return false;
			}

			if (initInstrument == true)
			{
				InstrumentModel = true;
			}

			Distance appPrismConst = PrismConst;
			TsMsrTargetType appTargetType = TargetType;

			// The prism constant is compared within EPSILON to ignore float rounding from the
			// millimetre-to-metre conversion.
			if (Math.Abs(appPrismConst - targetPrismConst) > EPSILON ||
				appTargetType != targetType)
			{
				DoYouSetData data = new DoYouSetData();

				if (Math.Abs(appPrismConst - targetPrismConst) > EPSILON)
				{
					data.SetPrismConst(appPrismConst, targetPrismConst);
				}

				if (appTargetType != targetType)
				{
					data.SetTargetType(appTargetType, targetType);
				}

				if (DoYouSetValuesInTS(data))
				{
					SyncData = data;
					// If you switch maintains the interface and the TS that came out in the
					//   case of synchronous mode (use data recorder disabled) of.
					// synchronous mode(use data recorder disabled)の場合出し、
					//   TSとインターフェースを維持する為の切り替え。
					if (mode)
					{
						// Synchronous mode forces the instrument to take the app's values whatever
						// the user chose in the prompt.
						data.UseDataRecorder = mode;
					}
					if (data.UseDataRecorder)
					{
						if (Math.Abs(appPrismConst - targetPrismConst) > EPSILON)
						{
							if (!SetPrismConst()) return false;
						}
						if (appTargetType != targetType)
						{
							if (!SetTargetType(appTargetType)) return false;
						}
					}
					// Exchange the synchronized initially set value.
					// 同期時初期セットした値を入れ替える。
					else
					{
						// Otherwise the app takes the instrument's values so both ends agree.
						PrismConst = targetPrismConst;
						TargetType = targetType;
					}
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		// Release the resources.
		// リソースを解放する。
		public override void Release()
		{
			base.Release();

			// Stopping the flag and the release event together ends polling both at the loop check
			// and during its interval wait.
			endAngleUpdateField = true;
			releaseEventField.Set();

			if (measureThreadField != null)
			{
				measureThreadField.Join(TimeoutForReadLine);
			}
			if (anglePollingThreadField != null)
			{
				// Polling can be in the middle of an angle read, so it gets the read timeout on
				// top of the thread join time.
				anglePollingThreadField.Join(ThreadAbortTime + TimeoutForReadLine);
			}
			if (m_RemoteCommand != null)
			{
				Thread remoteCommand = m_RemoteCommand;
				m_RemoteCommand = null;
				m_RemoteCommandEvent.Set();
				remoteCommand.Join(TimeoutForReadLine);
			}
			EndDistanceThread();

			measureThreadField = null;
			anglePollingThreadField = null;
			endAngleUpdateField = false;

			releaseEventField.Reset();
		}

		// Set the horizontal angle.
		// 水平角をセットする
		public override bool SetHAngle(Angle ha)
		{
			try
			{
				lock (fieldSycObject)
				{
					if (haOffsetStationField.HasValue)
					{
						// The station offset is removed before sending so the instrument holds the
						// raw angle; polling adds it back when reading.
						ha = (ha - haOffsetStationField).Normalization();
					}
				}

				lock (scopedLockField)
				{
					DiscardInBuffer();

					// Sent as degrees.minutes seconds after the "/Dc" command and a space.
					string strCmd = ha.ToString("%d.%m%s");
					string spBlank = " ";
					string sendData = CreateSendMessage(SetHAngleCmd + spBlank + strCmd);

					if (SendRecvACKCommand(sendData, false))
					{
						return true;
					}
				}
			}
			catch (TimeoutException)
			{
				WriteLog("TSRemoteDortator::SetHAngle() [TimeoutException].");
			}
			catch (Exception ex)
			{
				WriteLog("TSRemoteDortator::SetHAngle() [Exception] Exception Message = " + ex.Message);
			}
			return false;
		}

		// The distance measurement is initiated.
		// 距離測定を開始する。
		public override bool MeasureStartDist(TsMsrMode msrMode)
		{
			// When you are currently measuring distance, the measurement in order ended.
			// 現在距離測定中の場合、測定を終了を指示する。
			if (MeasureDistStatus.Measuring)
			{
				MeasureStopDist();
			}

			lock (fieldSycObject)
			{
				measureDistDataField.aveSD = Distance.DataEmpty;
			}

			if (TargetPrism)
			{
				// Set the prism constant.
				// プリズム定数セット。
				if (!SetPrismConst())
				{
					return false;
				}

				// Set the target type.
				// ターゲット種類セット。
				if (!SetTargetType(TargetType))
				{
					return false;
				}
			}

			// Set the end command.
			// 終了指示のセット。
			EndDistanceThread();
			MeasureStart(msrMode);

			return true;
		}

		// Stop the distance measurement.
		// 距離測定を停止する。
		public override bool MeasureStopDist()
		{
			if (MeasureDistStatus.Measuring)
			{
				// Set the end command
				// 終了指示のセット
				measureStopField = true;
				releaseDistanceThreadEventField.Set();
				if (receivedDataEventField != null)
				{
					receivedDataEventField.Set();
				}

				if (measureThreadField != null)
				{
					// This Join has no timeout.
					measureThreadField.Join();
				}

				EndDistanceThread();

				// Set the STOP of distance measurement.
				// 距離測定の停止のセット。
				string sendData = CreateSendMessage(MeasureStopDistCmd.ToString());

				if (SendCommand(sendData))
				{
					OnMsrDistChanged(MsrDistEventType.StopMsr);
					return true;
				}
				else
				{
					OnInvalidOperation();
				}
				return false;
			}

			return true;
		}

		// To send commands defined by the user.
		// ユーザーが定義するコマンドを送信する。
		public override void SendUserCommand(string command)
		{
			SendCommand(CreateSendMessage(command));
		}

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

		#region private

		// Get the angle data.
		// 角度データの取得
		private void PollingAngleData()
		{
			while (!endAngleUpdateField)
			{
				// Angle acquisition is finished.
				// 角度取得を開始する。
				if (releaseEventField.WaitOne(angleUpdateIntervalField, false))
				{
					break;
				}

				bool isMeasuring;
				lock (fieldSycObject)
				{
					isMeasuring = measureDistStatusField.Measuring;
				}

				// In during distance measurement, the parses are refrained.
				// Therefore, the acquisition of the angle data from the remote control is disabled.
				// Also, if you are using Tracking,command to keep, not to go disappeared.
				// 距離測定の間は以下の理由で遠慮しています。
				// 他からのコマンド要求がリモコンから角度データの取得を不可にするから
				// また、Trackingを使っている時は、追跡コマンドが行っても消えないように。

				if (!isMeasuring && angleUpdateEnabledField)
				{
					lock (scopedLockField)
					{
						try
						{
							if (commObjectField == null)
								throw new InvalidOperationException();

							// Discard the serial buffer.
							// シリアル通信データのバッファを破棄する。
							DiscardInBuffer();

							// Create a data to be sent.
							// 送信データをつくる。
							string sendData = CreateSendMessage(MeasureStartAngleCmd.ToString());
							// Send the command, the acquisition of the angle data
							// , it receives the data.
							// 送信コマンド、角度データの取得をおこない、
							// データを受信する。
							string recvData = SendRecvCommand(sendData, false, TimeoutForAngleData);
							// Processing if it has received the data.
							// データを受信していたら処理をおこなう。
							if (recvData != string.Empty)
							{
								PollingAngleDataMain(recvData);
							}
						}
						catch (TimeoutException)
						{
							WriteLog("TSRemoteDortator::PollingAngleData() [TimeoutException]");
						}
						catch (Exception ex)
						{
							WriteLog("TSRemoteDortator::PollingAngleData() [Exception] Exception Message = " + ex.Message);
						}
					}
				}
			}
		}

		// Determine the validity of the received data.
		//  The value does not match with the checksum does not perform processing determines that the
		//    value when out of range. Processing for screen refresh is performed when both values ​​are
		//    actually changed.
		// 受信したデーターに対して有効性の判定を行う。
		// 値がチェックサムに一致しない場合は処理を実行しない
		// また、値が範囲外の場合只今計測しますが使えないと判定する。
		// 実際に両方の値が変更された時のみ画面更新の為の処理を行う。

		private void PollingAngleDataMain(string receivedData)
		{
			// Get the regular expression pattern.
			// 正規表現パターンの取得
			Regex ReProPattern = new Regex(@"(?<SD>[^\s]*)[\s](?<VA>[^\s]*)[\s](?<HA>[^\s]*)([\s]?(?<ChkSum>.{2}))?");

			// Data analysis
			// データ解析
			Match match = ReProPattern.Match(receivedData);

			// If the match succeeds with the protocol
			// プロトコルとマッチしたら処理をおこなう
			if (match.Success)
			{
				// Set the vertical angle.
				// 鉛直角をセットする。
				string strVA = match.Groups["VA"].Value;
				// Set the horizontal angle.
				// 水平角をセットする。
				string strHA = match.Groups["HA"].Value;
				// Set the SlopeDistance.
				// 斜距離をセットする。
				string strSD = match.Groups["SD"].Value;

				// Set the checksum.
				// チェックサムをセットする。
				string checkSum = match.Groups["ChkSum"].Value;

				// Convert to angle variables.
				// 変数をAngle型に変換する。
				Angle VA = ConvertToAngle(strVA);
				Angle HA = ConvertToAngle(strHA);

				// Checksum in case it does not match, it does not perform processing to determine the value.
				// チェックサムが一致しない場合、当該値を判定する処理を実行しない。
				if (!CheckCkS(strVA, strHA, strSD, checkSum))
				{
					return;
				}

				bool changed = false;
				lock (fieldSycObject)
				{
					if (haOffsetStationField.HasValue)
					{
						// The station offset is added and the angle normalised so displayed angles
						// are relative to the station.
						HA = (HA + haOffsetStationField).Normalization();
					}

					if (measureAngleDataField.VA != VA || measureAngleDataField.HA != HA)
					{
						measureAngleDataField.VA = VA;
						measureAngleDataField.HA = HA;
						changed = true;
					}
				}
				// Set for every parsed reading, even an unchanged one, so waiters learn fresh data
				// exists.
				angleDataReadyField.Set();

				if (changed)
				{
					OnAngleChanged();
				}
				angleGetField = true;
			}
			else
			{
				WriteLog("TSRemoteDortator::PollingAngleData() [Error] Matching NG");
			}
		}

		// Check the value of the vertical angle, horizontal angle, books measurable and the checksum.
		// 鉛直角、水平角、取扱い測定可および斜線距離の値をチェックサムで値のチェックを行う。
		private bool CheckCkS(string vaString, string haString, string sdString, string chkSum)
		{
			bool result = true;

			if (ChecksumEnabled)
			{
				// The checksum covers the fields in wire order (distance, vertical, horizontal),
				// each followed by a space, not in the order the parameters are passed.
				string checkSumData = sdString + " " + vaString + " " + haString + " ";
				if (chkSum == string.Empty || CalcCkS(checkSumData) != chkSum)
				{
					result = false;
				}
			}
			else
			{
				// With checksums off, a reply that still carries a checksum field is rejected
				// rather than ignored, so both ends must agree on the setting.
				if (chkSum != string.Empty)
				{
					result = false;
				}
			}
			return result;
		}

		// For distance measurement.
		// 距離測定のためのMainロジック
		private void MeasureStart(TsMsrMode msrMode)
		{
			lock ( scopedLockField )
			{
				try
				{
					// There is no response even if you specify the measure value output pitch,
					//   we try shorter timeout.
					// 測定値出力間隔を指定しても応答がないので、
					//   タイムアウトを短くして試してみる。
					TimeoutForResponse = 1000;

					lock (fieldSycObject)
					{
						measureDistStatusField.HasDistData = false;
						measureStopField = false;
						// You will be able to count the average and around stored value.
						// 何回で平均にするか、周囲での値のカウントができるようになります。
						currentAveCountField = AverageCount;
						currentMsrRestField = 0;
						currentMsrSumField = 0.0;
					}

					if (commObjectField == null)
						throw new InvalidOperationException();

					// Discard the serial buffer.
					// シリアル通信データのバッファを破棄する。
					DiscardInBuffer();

					// Compose measurement command.
					// 測定コマンドを作成する。
					string msrCmd = string.Empty;
					if (msrMode == TsMsrMode.MSR_ACCURATE)
					{
						msrCmd = MeasureAccurateCmd;
					}
					else if (msrMode == TsMsrMode.MSR_NORMAL)
					{
						msrCmd = MeasureNormalCmd;
					}
					else if (msrMode == TsMsrMode.MSR_TRACING)
					{
						msrCmd = MeasureTrackingCmd;
					}

					string sendData = CreateSendMessage(msrCmd);

					// CreateSendMessage always appends a line ending, so this is true even when no
					// mode matched and the command is empty.
					if (sendData != string.Empty)
					{
						// Execution of the measurement command is started.
						// 測定コマンドを実行して、測定を開始する。
						if (!SendRecvACKCommand(sendData, true))
						{
							return;
						}

						sendData = CreateSendMessage(MeasureStartDistCmd.ToString());

						if (!SendCommand(sendData))
						{
							return;
						}

						// Both flags stay set while the measurement thread runs, keeping the
						// remote-command thread idle; every failure path below clears them again.
						RemoteMeasureStart = true;
						RemoteCommandBlock = true;

						// Start the distance measurement thread.
						// 距離測定スレッドを開始する。
						StartMeasureThread();

						// currentAveCountField is copied from AverageCount, while the thread loop
						// compares against averageCountField.
						if (currentAveCountField == 0)
						{
							OnMsrDistChanged(MsrDistEventType.StartTrackingMsr);
						}
						else
						{
							OnMsrDistChanged((msrMode == TsMsrMode.MSR_ACCURATE) ? MsrDistEventType.StartAccurateMsr : MsrDistEventType.StartNormalMsr);
						}
					}
				}
				catch (InvalidOperationException)
				{
					RemoteCommandBlock = false;
					RemoteMeasureStart = false;
					OnInvalidOperation();
				}
				catch (TimeoutException)
				{
					RemoteCommandBlock = false;
					RemoteMeasureStart = false;
					WriteLog("TSRemoteDortator::MeasureStart() [TimeoutException]");
				}
				catch (Exception ex)
				{
					RemoteCommandBlock = false;
					RemoteMeasureStart = false;
					OnInvalidOperation();
					WriteLog("TSRemoteDortator::MeasureStart() [Exception] Exception Messge = " + ex.Message);
				}
				finally
				{
					TimeoutForResponse = DefaultBaseTimeout;
				}
			}
		}

		// Send the distance measurement command.
		// 距離測定コマンドの送信
		private bool SendMeasureCommand(int timeoutForData)
		{
			// So as not to leave the auto-release in erroneous usage or, only exclusively subscribed while in use.
			// 誤ったUsageで自動開放を残すことの無いよう、使用中の時のみ排他購読する。
			SerialDataReceivedEventHandler dataReceivedEx = null;
			try
			{
				// Make the command to start distance measurement.
				// 距離測定開始コマンドを作る。
				string sendData = CreateSendMessage(MeasureStartDistCmd.ToString());

				// Send the command to start distance measurement.
				// 距離測定開始コマンドを送信する。
				if (!SendCommand(sendData))
				{
					return false;
				}

				// Subscription to the receipt of data.
				// データ受信の為の購読。

				dataReceivedEx = new SerialDataReceivedEventHandler(commObjectField_DataReceived);
				commObjectField.DataReceived += dataReceivedEx;

				// Waits for receipt of distance measurement value.
				// 距離測定値の受信待ちを行う。
				receivedDataEventField.WaitOne();

				// Unsubscribe the event.
				// イベント購読を解除する。
				commObjectField.DataReceived -= dataReceivedEx;

				// If you receive the distance measurement stop command or distance measurement end allocation.
				// 距離測定停止コマンド、または距離測定終了の配信を受けた場合はループを抜ける。
				if (measureStopField)
				{
					return false;
				}

				string recvData = ReadLine(null, "\r\n", TimeoutForReadLine);
				if (recvData != string.Empty)
				{
					recvData = CheckRemoteData(recvData);
					return SetMeasureDataMain(recvData);
				}
			}
			catch (TimeoutException)
			{
				WriteLog("TSRemoteDortator::SendMeasureCommand() [TimeoutException].");
				List<byte> bytes = new List<byte>();
				// After a timeout the unread bytes are drained and logged so they do not corrupt
				// the next reply.
				while (commObjectField.BytesToRead > 0)
				{
					bytes.Add((byte)commObjectField.ReadByte());
				}
				string dummy = Encoding.ASCII.GetString(bytes.ToArray(), 0, bytes.Count);
				WriteLog("TSRemoteDortator::SendMeasureCommand() [Read] Message = " + dummy);
			}
			catch (Exception ex)
			{
				WriteLog("TSRemoteDortator::SendMeasureCommand() [Exception] Exception Message = " + ex.Message);
			}
			finally
			{
				if (dataReceivedEx != null)
				{
					commObjectField.DataReceived -= dataReceivedEx;
				}
			}
			return false;
		}

		// Receives the response, including measurements distance measurement.
		// 距離測定を含め、応答を受信する。
		// return true: received. false: unreceived.
		// return true: 受信完了。 false: 受信失敗。
		private bool SetMeasureDataMain(string receivedData)
		{
			// Get the regular expression pattern.
			// 正規表現パターンの取得
			Regex ReProPattern = new Regex(@"(?<SD>[0-9|E]{4,})[\s](?<VA>[0-9|E]{4,})[\s](?<HA>[0-9|E]{4,})([\s]?(?<ChkSum>.{2}))?");

			// Data analysis
			// データ解析
			Match match = ReProPattern.Match(receivedData);

			// If the match succeeds with the protocol
			// プロトコルとマッチしたら処理をおこなう
			if (match.Success)
			{
				// Set the SlopeDistance.
				// 斜距離をセットする。
				string strSD = match.Groups["SD"].Value;
				// Set the vertical angle.
				// 鉛直角をセットする。
				string strVA = match.Groups["VA"].Value;
				// Set the horizontal angle.
				// 水平角をセットする。
				string strHA = match.Groups["HA"].Value;
				// Set the checksum.
				// チェックサムをセットする。
				string checkSum = match.Groups["ChkSum"].Value;

				// Checksum in case it does not match, does not return to the result value.
				// チェックサムが一致しない場合、結果値を返さない。
				if (!CheckCkS(strVA, strHA, strSD, checkSum))
				{
					return false;
				}

				// Update the distance acquisition.
				// 距離取得の更新。
				lock (fieldSycObject)
				{
					measureDistDataField.SD = ConvertToDistance(strSD);
					measureDistDataField.VA = ConvertToAngle(strVA);
					measureDistDataField.HA = ConvertToAngle(strHA);
					measureDistStatusField.HasDistData = true;

					if (haOffsetStationField.HasValue)
					{
						Angle temp = measureDistDataField.HA + haOffsetStationField;
						measureDistDataField.HA = temp.Normalization();
					}

					measureAngleDataField.VA = measureDistDataField.VA;
					measureAngleDataField.HA = measureDistDataField.HA;
				}

				OnAngleChanged();
				OnMsrDistChanged(MsrDistEventType.GetDistData);

				return true;
			}
			else
			{
				WriteLog("TSRemoteDortator::SendMeasureCommand() [Error] Matching NG");
			}
			return false;
		}

		// The reception of the response returns.
		// 応答の受信を返す。
		private void commObjectField_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			receivedDataEventField.Set();
		}

		// In the case of presence data remote, to perform the other command processing.
		// 非操作データがある場合は、他のコマンド処理を行う。
		private string CheckRemoteData(string receivedData)
		{
			// Remote-command lines in the middle of measurement data are skipped by reading the
			// next line until a non-remote line, or an empty string on timeout, is left.
			while (RemoteDataMain(receivedData))
			{
				// In the case of data remote
				// 非操作データの場合
				receivedData = ReadLine(null, "\r\n", TimeoutForReadLine);
			}
			return receivedData;
		}

		// Start the distance measurement thread.
		// 距離測定スレッドを開始する。
		private void StartMeasureThread()
		{
			if (measureThreadField == null)
			{
				measureThreadField = new Thread(WaitDistanceDataThread);
				measureThreadField.Start();
			}
		}

		// The reception of the response returns.
		// 応答の受信を返す。
		private void WaitDistanceDataThread()
		{
			// So as not to leave the auto-release in erroneous usage or, only exclusively subscribed while in use.
			// 誤ったUsageで自動開放を残すことの無いよう、使用中の時のみ排他購読する。
			SerialDataReceivedEventHandler dataReceivedEx = null;
			try
			{
				lock (scopedLockField)
				{
					// Subscription to the receipt of data.
					// データ受信の為の購読。
					dataReceivedEx = new SerialDataReceivedEventHandler(commObjectField_DataReceived);
					commObjectField.DataReceived += dataReceivedEx;
				}

				WaitDistanceData();

				// Stop
				// 停止
				SendCommand(CreateSendMessage(MeasureStopDistCmd.ToString()));

				// Reset to the state where the STOP is complete.
				// 停止が完了状態にリセット。
				RemoteCommandBlock = false;
				RemoteMeasureStart = false;
			}
			finally
			{
				// Unsubscribe the event.
				// イベント購読を解除する。
				if (dataReceivedEx != null)
				{
					commObjectField.DataReceived -= dataReceivedEx;
				}

				// The stop event is raised even if subscribing or waiting throws.
				OnMsrDistChanged(MsrDistEventType.StopMsr);
			}
		}

		// Distance measurement value waiting for event reception processing.
		// 距離測定値待ちイベント受信処理。
		private void WaitDistanceData()
		{
			// The loop checks the release event without blocking and wakes every 200 ms from the
			// data event, so EndDistanceThread stops it within about one interval plus a read.
			while (!releaseDistanceThreadEventField.WaitOne(0, false))
			{
				// Waits for receipt of distance measurement value.
				// 距離測定値の受信待ちを行う。
				if (receivedDataEventField.WaitOne(200, false))
				{
					lock (scopedLockField)
					{
						try
						{
							string recvData = ReadLine(null, "\r\n", TimeoutForReadLine);
							if (recvData != string.Empty)
							{
								// Check if the remote data.
								// 非操作のデータかをチェック。
								recvData = CheckRemoteData(recvData);

								// Lines less than 400 ms after the last accepted one are skipped
								// and the next received line is used instead.
								if (!DiffMilliseconds(400))
								{
									// 時刻差が短い場合は、次の受信データに期待
									continue;
								}

								if (SetMeasureDataMain(recvData))
								{
									DiffMillisecondsInit();
									currentMsrRestField++;

									// With an average count of zero the readings are not summed
									// and the loop never breaks on a count, giving continuous
									// tracking until stopped.
									if (averageCountField != 0)
									{
										lock (fieldSycObject)
										{
											currentMsrSumField += measureDistDataField.SD;
										}
									}

									// When the specified number of measurements is reached, the average distance is calculated.
									// 計測距離が規定回数計測された場合、距離平均値算出をする。
									if (currentMsrRestField >= averageCountField && averageCountField != 0)
									{
										if (averageCountField > 0)
										{
											lock (fieldSycObject)
											{
												// The average is the plain mean of the last
												// averageCountField slope distances; three readings
												// 10.002, 10.004 and 10.003 m give 10.003 m.
												measureDistDataField.aveSD = currentMsrSumField / (double)averageCountField;
											}
											OnMsrDistChanged(MsrDistEventType.GetAveDist);
										}

										lock (fieldSycObject)
										{
											measureDistStatusField.HasDistData = true;
										}
										break;
									}
								}
								else
								{
									// Finish ? to the end measurement command allocation.
									// 終了か?を判断。
									if (measureStopField)
									{
										// Exit the loop if you receive an allocation measurement termination command from TS panel.
										// TS側のパネルから測定終了コマンドの配送を受けた場合はループを抜ける
										break;
									}
								}
							}
						}
						catch
						{
							// Continue receiving events.
							// 受信を継続する。
						}
					}
				}
			}
		}

		// Distance measurement thread end
		// 距離測定スレッド終了
		private void EndDistanceThread()
		{
			if (measureThreadField != null)
			{
				// The release event stays set until the thread is joined, then is reset so the
				// next measurement thread starts clean.
				releaseDistanceThreadEventField.Set();
				measureThreadField.Join(ThreadAbortTime);
				measureThreadField = null;
			}
			releaseDistanceThreadEventField.Reset();
		}

		private bool RemoteCommandBlock
		{
			set { m_RemoteCommandBlock = value; }
			get { return m_RemoteCommandBlock ; }
		}

		private bool RemoteMeasureStart
		{
			set { m_RemoteMeasureStart = value; }
			get { return m_RemoteMeasureStart; }
		}

		/// <summary>
		///  Waiting method for non operational
		///  ;
		///  非操作待ちメソッド
		/// </summary>
		private void RemoteCacherCommandReceived()
		{
			SerialDataReceivedEventHandler dataReceivedEx = null;
			dataReceivedEx = new SerialDataReceivedEventHandler(commObjectField_DataReceivedEx);
			commObjectField.DataReceived += dataReceivedEx;
			// The loop ends once Release clears or Initialize replaces m_RemoteCommand; Release only
			// waits a bounded time for this thread to join.
			while (m_RemoteCommand == Thread.CurrentThread)
			{
				m_RemoteCommandEvent.WaitOne();
				if (m_RemoteCommand != Thread.CurrentThread)
				{
					break;
				}
				// While a command is in progress the incoming line belongs to that command, so it
				// is left unread here.
				if ( ! RemoteCommandBlock)
				{
					string delByte = "\r\n";

					string recvData = ReadLine(null, delByte, TimeoutForReadLine);
					if (recvData != string.Empty)
					{
						if (RemoteDataMain(recvData))
						{
							// Setting RemoteMeasureStart stops further wake-ups until the
							// measurement thread clears it on exit.
							RemoteMeasureStart = true;
							OnRemoteCommandReceived(recvData);
						}
					}
				}
			}
			if (commObjectField != null)
			{
				commObjectField.DataReceived -= dataReceivedEx;
			}
		}

		private void commObjectField_DataReceivedEx(object sender, SerialDataReceivedEventArgs e)
		{
			// Data-received events wake the remote-command thread only while no measurement has
			// been started; otherwise the measurement thread owns the incoming lines.
			if (!RemoteMeasureStart)
				m_RemoteCommandEvent.Set();
		}

		// Determine whether the data is received is a non-operational.
		// Otherwise, in the case of non-operational it does not execute processing by the pointer to the caller.
		// 受信したデーターが非操作かを判定する。
		// 非操作でない場合は、呼出し時にポインタによる処理を実行しない。
		// 非操作でない場合は、false戻り値でエラー判定になる。
		private bool RemoteDataMain(string receivedData)
		{
			// "*RCA" is the only line treated as a command sent from the instrument; anything else
			// is measurement or reply data.
			if (receivedData == @"*RCA")
			{
				return true;
			}
			return false;
		}

		// Create a message to be sent.
		// 送信用メッセージを作成する。
		private string CreateSendMessage(string command)
		{
			string sendMessage = command;
			if (ChecksumEnabled)
			{
				// Only commands starting with "*" or matching "/" plus an uppercase letter get a
				// checksum; plain query letters and control characters are sent without one.
				Regex ReProPattern = new Regex(@"/[A-Z][a-z]?");

				// Include a check sum if the command starts with "*".
				// 「*」から始まるコマンドはチェックサムを入れる
				if (command[0] == '*')
				{
					// The checksum is computed over a leading comma plus the command, and that
					// comma is also inserted before the checksum in the message.
					sendMessage = sendMessage + "," + CalcCkS("," + command);
				}
					// Include a check sum if it starts with "/" and a command character.
				// 「/」とコマンド文字から始まるときはチェックサムを入れる
				else if ((ReProPattern.Match(command)).Success)
				{
					sendMessage = sendMessage + "," + CalcCkS("," + command);
				}
			}

			// Add a line feed code.
			// 改行符号を追加する。
			return sendMessage + "\r\n";
		}

		// Send ACK.
		// ACKを送信する。
		private void SendAck()
		{
			SendCommand(CreateSendMessage(ACK_CODE.ToString()));
		}

		// It confirms 1 byte checksum results in 2 figure decimals.
		// チェックサムを1バイトで求め,結果を2桁の16進数で表す。
		public static string CalcCkS(string value)
		{
			byte cks;
			int sum = 0;

			// Each char is cast to a byte, so only the low eight bits of each character count
			// toward the sum.
			foreach (byte bt in value)
			{
				sum += bt;
			}

			// Only the low byte of the sum is kept and formatted as two uppercase hex digits; for
			// "AB" the sum 65 + 66 = 131 gives "83".
			cks = (byte)sum;
			return string.Format("{0:X2}", cks);
		}

		// Determine the validity of the measurement.
		// measureable値の正当性を判定する
		private bool CheckMeasureData(string GroupID, string MsrValue)
		{
			Regex RePattern = new Regex(@"E[0-9]{3}");

			if ((RePattern.Match(MsrValue)).Success)
			{
				WriteLog("TSRemoteDortator::CheckMeasureData() [Error data] Message = " + GroupID + MsrValue);
				return false;
			}

			return true;
		}

		// Convert to a distance object from a string.
		// 文字列から距離オブジェクトへ変を行う。
		private Distance ConvertToDistance(string value)
		{
			// The first four characters are the whole-metre part; a dot is inserted before the
			// rest so "00123456" parses as 0012.3456 m. Input shorter than four characters throws,
			// which the callers catch and log.
			string temp = value.Substring(0, 4) + "." + value.Substring(4);

			return Distance.Parse(temp, DistanceUnit.Meter);
		}

		// Convert to an angle object from a string.
		// 文字列から角度オブジェクトへ変を行う。
		private Angle ConvertToAngle(string value)
		{
			// Get a numeric value.
			// 数値を取得する。
			string temp = value.Substring(0, 3) + "-" + value.Substring(3, value.Length - 3);
			return Angle.Parse(temp, AngleUnit.DMS);
		}

		// Information acquisition instrument model.
		// 器械機種情報を取得する。
		private bool GetInstrumentInfo()
		{
			lock (scopedLockField)
			{
				try
				{
					TimeoutForData = BaseTimeout;

					// Discard the buffer.
					// バッファを破棄する。
					DiscardInBuffer();

					measureStopField = false;

					string sendData = CreateSendMessage(GetInstrumentParamCmd);
					string recvData = SendRecvCommand(sendData, false, TimeoutForData);

					//>recvDataチェックとrevData捕捉処理
					recvData = checkRecvData(recvData);
					if (recvData == null)
						return false;

					// Model information to get the regular expression pattern.
					// 器械機種情報取得用の正規表現パターン。
					Regex ReProPatternGetInsInfo =
						new Regex(@"A[\s][^,]*,[^,]*,[0-9]{4},[0-9]{4}(,(?<ChkSum>.{2}))?");

					// Perform regular expression comparison.
					// 正規表現比較を行う。
					Match match = ReProPatternGetInsInfo.Match(recvData);

					if (match.Success)
					{
						// Set the checksum.
						// チェックサムをセットする。
						string checkSum = match.Groups["ChkSum"].Value;

						// Check the checksum.
						// チェックサムを確認する。
						if (ChecksumEnabled)
						{
							// The checksum is taken over everything but the last two characters,
							// i.e. the reply without its two-digit checksum, including the
							// separating comma.
							string dataForCkS = recvData.Substring(0, recvData.Length - 2);
							if (checkSum != string.Empty && CalcCkS(dataForCkS) == checkSum)
							{
								return true;
							}
						}
						else
						{
							if (checkSum == string.Empty)
							{
								return true;
							}
						}
					}
					else
					{
						WriteLog("TSRemoteDortator::GetInstrumentInfo() [Error] Matching NG");
					}
				}
				catch (TimeoutException)
				{
					WriteLog("TSRemoteDortator::GetInstrumentInfo() [TimeoutException]");
				}
				catch (Exception ex)
				{
					WriteLog("TSRemoteDortator::GetInstrumentInfo() [Exception] Exception Message = " + ex.Message);
				}
			}
			return false;
		}

		// 受信データから先頭のゴミを除去する
		private string checkRecvData(string recvData)
		{
			if (string.IsNullOrEmpty(recvData))
				return null;

			// The index is found in the encoded bytes but used on the string, which matches only
			// while every preceding character encodes to one byte.
			byte[] revBytes = Encoding.GetEncoding("shift_jis").GetBytes(recvData);
			for (int i = 0; i < revBytes.Length; i++)
			{
				// Byte 65 is 'A', the echo that starts the instrument-info reply; everything
				// before the first one is dropped. With no 'A' the reply counts as absent.
				if (revBytes[i] == 65)
					return recvData.Substring(i);
			}
			return null;
		}

		// Get the prism constant.
		// プリズム定数を取得する。
		private Distance GetPrismConst()
		{
			Distance result = Distance.DataEmpty;

			lock (scopedLockField)
			{
				try
				{
					// Discard the buffer.
					// バッファを破棄する。
					DiscardInBuffer();

					measureStopField = false;

					string sendData = CreateSendMessage(GetMeasureParamCmd);
					string recvData = SendRecvCommand(sendData, false, TimeoutForData);

					Regex ReProPatternGetTargetGonstInfo =
						new Regex(@"B [0-9],[0-9],[0-9],(?<PrismConst>-?[0-9]{1,2}),[0-9],[0-9],[0-9],[0-9],[0-9],[0-9],0,0(,(?<ChkSum>.{2}))?");
					// Use regular expressions to determine.
					// 正規表現で判定する。
					Match match = ReProPatternGetTargetGonstInfo.Match(recvData);

					// If you receive the appropriate data.
					// There is no need to take an integer division by comparing the unit to the meter unit distance.
					// 正当なデータ受信の場合。
					// 距離の単位をメートル単位に合わせる為の整数除算を行う分には問題が無い。
					if (match.Success)
					{
						string prismConstant = match.Groups["PrismConst"].Value;

						// If CheckSum are valid.
						// CheckSum 有効の場合。
						if (ChecksumEnabled)
						{
							string dataForCkS = recvData.Substring(0, recvData.Length - 2);
							string checkSum = match.Groups["ChkSum"].Value;									// CheckSum
							if (checkSum == string.Empty || CalcCkS(dataForCkS) != checkSum)
							{
								return Distance.DataEmpty;
							}
						}
						// If you do not check CheckSum.
						// CheckSum 無効の場合。
						else
						{
							if (match.Groups["ChkSum"].Value != string.Empty)
							{
								return Distance.DataEmpty;
							}
						}

						// The instrument reports the prism constant in millimetres as a one- or
						// two-digit signed integer; dividing by 1000 gives metres, so "-30"
						// becomes -0.030 m.
						result = Distance.Parse(prismConstant, DistanceUnit.Meter) / 1000.0;
					}
					else
					{
						WriteLog("TSRemoteDortator::GetPrismConst() [Error] Matching NG");
					}
				}
				catch (TimeoutException)
				{
					WriteLog("TSRemoteDortator::GetPrismConst() [TimeoutException]");
				}
				catch (Exception ex)
				{
					WriteLog("TSRemoteDortator::GetPrismConst() [Exception] Exception Message = " + ex.Message);
				}
			}
			return result;
		}

		// Set the prism constant.
		// プリズム定数をセットする。
		private bool SetPrismConst()
		{
			lock (scopedLockField)
			{
				try
				{
					// Discard the buffer.
					// バッファを破棄する。
					DiscardInBuffer();

					Distance targetConst = PrismConst;
					const string defParameter = @" ,,,";

					// Only the fourth field carries the constant, converted back to millimetres;
					// the empty fields are left for the instrument to keep unchanged.
					string sendData = "" + SetMeasureParamCmd + defParameter + (targetConst * 1000.0).ToString() + ",,,,,,,,";
					string ssendData = CreateSendMessage(sendData);
					return SendRecvACKCommand(ssendData, false);
				}
				catch (TimeoutException)
				{
					WriteLog("TSRemoteDortator::SetPrismConst() [TimeoutException]");

					return false;
				}
				catch (Exception ex)
				{
					WriteLog("TSRemoteDortator::SetPrismConst() [Exception] Exception Message = " + ex.Message);
				}
				return false;
			}
		}

		// Get the target type.
		// ターゲット種類を取得する。
		private TsMsrTargetType GetTargetType()
		{
			TsMsrTargetType result = TsMsrTargetType.TARGET_PR;

			lock (scopedLockField)
			{
				try
				{
					// Discard the buffer.
					// バッファを破棄する。
					DiscardInBuffer();

					string sendData = CreateSendMessage(GetTargetCmd);
				    // Receive the response.
                    string recvData = SendRecvCommand(sendData, false, TimeoutForTargetType);

					// Use regular expressions to determine.
					// 正規表現で判定する。
					Regex ReProPatternGetTarget = new Regex(@"C (?<TargetType>[0-9])(,(?<ChkSum>.{2}))?");
					Match match = ReProPatternGetTarget.Match(recvData);

					if (match.Success)
					{
						// If CheckSum are valid.
						// CheckSum 有効の場合。
						if (ChecksumEnabled)
						{
							string dataForCkS = recvData.Substring(0, recvData.Length - 2);
							// CheckSum
							string checkSum = match.Groups["ChkSum"].Value;

							if (checkSum == string.Empty || CalcCkS(dataForCkS) != checkSum)
							{
								// -1 is the failure marker that SynchronizeSettings tests for; a
								// failed match instead returns the default prism type.
								return (TsMsrTargetType)(-1);
							}
						}
						// If you do not check CheckSum.
						// CheckSum 無効の場合。
						else
						{
							if (match.Groups["ChkSum"].Value != string.Empty)
							{
								return (TsMsrTargetType)(-1);
							}
						}

						string target = match.Groups["TargetType"].Value;

						// "2" maps to mini prism, "0" to prism, and any other digit to non-prism.
						result = (target == "2" ? TsMsrTargetType.TARGET_PR_MINIPRISM : (target == "0" ? TsMsrTargetType.TARGET_PR : TsMsrTargetType.TARGET_NONPRISM));
					}
					else
					{
						WriteLog("TSRemoteDortator::GetTargetType() [Error] Matching NG");

						// A target reply that cannot be parsed marks the instrument as lacking
						// target commands, after which SetTargetType skips sending and reports
						// success.
						InstrumentModel = false;
					}
				}
				catch (Exception ex)
				{
					WriteLog("TSRemoteDortator::SetPrismConst() [Exception] Exception Message = " + ex.Message);

					InstrumentModel = false;
				}
			}
			return result;
		}

		// Set the target type.
		// ターゲット種類をセットする。
		private bool SetTargetType(TsMsrTargetType targetType)
		{
			// InstrumentModel is cleared by GetTargetType on an unreadable reply and set again
			// only when SynchronizeSettings is called with initInstrument.
			if (!InstrumentModel)
			{
				return true;
			}

			lock (scopedLockField)
			{
				try
				{
					// Discard the buffer.
					// バッファを破棄する。
					DiscardInBuffer();

					// Prism is sent as "0" and non-prism as "1", the codes GetTargetType reads back
					// as those types; every other type is sent as "2".
					string target = (targetType == TsMsrTargetType.TARGET_PR ? "0" : (targetType == TsMsrTargetType.TARGET_NONPRISM ? "1" : "2"));
					string sendData = SetTargetCmd + " " + target;

					string ssendData = CreateSendMessage(sendData);
					return SendRecvACKCommand(ssendData, false);
				}
				// For error processing that does not correspond to the command
				// コマンド非対応の場合のエラー処理
				catch
				{
				}
			}
			// Any failure here, including a missing ACK, is treated as success so an instrument
			// that does not support the command does not abort measurement.
			return true;
		}

		// 狙い方向に巡回する。(Virtual Method in TSRemoteBase)
		public override bool TurnTo(Angle targetHA, Angle targetVA)
		{
			// Angle polling is paused during rotation so its commands do not interleave with the
			// rotate reply, and is restored to its earlier state afterwards.
			bool boolAngleOffBackAfter =  AngleUpdateEnabled;
			if (boolAngleOffBackAfter )
			{
				AngleUpdateEnabled = false;		//非操作コマンドは使えない。

				// Read the pending response line.
				// 残っている応答を読み捨てる。
				ReadLine(null, "\r\n", DefaultBaseTimeout);
			}

			bool boolCmdRet = TurnToMain(targetHA, targetVA);

			AngleUpdateEnabled = boolAngleOffBackAfter;

			return boolCmdRet;
		}

		private bool TurnToMain(Angle targetHA, Angle targetVA)
		{
			string HASec = ToString(targetHA );
			string VASec = ToString(targetVA );

			// The rotation command is sent with horizontal and vertical targets in DDDMMSS form,
			// the vertical part introduced by "VA".
			string sendData = CreateSendMessage(RotateCmd + HASec + "VA" + VASec);

			if (SendRecvACKCommand(sendData, false))
			{
				// Wait for the end of the rotation.
				// 回転完了の応答を待つ。
				string rotateData = ReadLine(null, "\r\n", 20000);
				// time out: 20 sec.
				// タイムアウト20秒
				if (rotateData != "OK")
					return false;

				return true;
			}

			return false;
		}

		private string ToString(Angle input)
		{
			// Produces DDDMMSS with degrees zero-padded to three digits. Minutes and seconds come
			// from the Angle formatter as strings, so "00" padding does not apply to them.
			return string.Format("{0:000}{1:00}{2:00}", (int)input.ToDegree(), input.ToString(@"%m"), input.ToString(@"%s"));
		}

		protected override string ReadLine(string startSymbol, string endSymbol, int timeout)
		{
			string recvData = string.Empty;
			try
			{
				recvData = base.ReadLine(startSymbol, endSymbol, timeout);
				// A timed-out first read that still leaves bytes in the buffer is retried once
				// before giving up.
				if (recvData == string.Empty && commObjectField.BytesToRead != 0)
				{
					recvData = base.ReadLine(startSymbol, endSymbol, timeout);
				}
			}
			catch
			{
				recvData = string.Empty;
			}
			return recvData;
		}

		#region FunctionsDependency.cs
		// Send commands
		// コマンドを送信する
		private bool SendCommand(string command)
		{
			if (commObjectField != null)
			{
				// Discard the serial buffer.
				// シリアル通信データのバッファを破棄する。
				DiscardInBuffer();

				// Every send blocks the remote-command thread; the block is lifted only after an
				// ACK or a reply line is read, or when the measurement thread ends.
				RemoteCommandBlock = true;

				return commObjectField.WriteEx(command);
			}
			return false;
		}

		// Sends a command to receive an ACK.
		// コマンドを送信しACK受信を行う。
		private bool SendRecvACKCommand(string command, bool mode)
		{
			bool success = false;

			try
			{
				// Measurement start tries once and throws on failure, so MeasureStart's catch can
				// reset state; other commands try three times and just return false.
				int retrySend = mode ? 1 : 3;
				success = SendRecvACKCommand(command, retrySend);
			}
			catch
			{
			}

			ThrowInvalidOperationExxception(success, mode);

			return success;
		}

		// Send the command to receive the ACK.
		// ACK受信をおこなうコマンドの送信。
		private bool SendRecvACKCommand(string command, int retrySend)
		{
			bool success = false;

			// Send the command.
			// コマンドを送信する。
			for (int i = 0; i < retrySend; i++)
			{
				// Send the acquisition of the data.
				// データの取得コマンドを送信する。
				if (SendCommand(command))
				{
					try
					{
						// Check the response.
						// 応答を確認する。
						if (ReadByte(TimeoutForResponse) == ACK_CODE)
						{
							RemoteCommandBlock = false;
							success = true;
							break;
						}
						else
						{
							// A non-ACK byte is usually a stale angle reply; waiting and then
							// flushing keeps the next ReadLine from returning that leftover
							// instead of the expected line.
							Thread.Sleep(TimeoutForReadLine);
							// There may be a delay left due to the value of the angle.
							// これを入れてないと、角度の値が残っていて、次の tr.ReadLine ( delByte ) が 空を返す。
							DiscardInBuffer();
						}
					}
					catch (TimeoutException)
					{
						DiscardInBuffer();
					}
				}
			}
			return success;
		}

		private void ThrowInvalidOperationExxception(bool success, bool mode)
		{
			if (!success)
			{
				if (mode)
				{
					throw new InvalidOperationException();
				}
			}
		}

		// Send a command and receive the response.
		// コマンドを送信し応答を受信する
		private string SendRecvCommand(string command, bool mode, int timeOut)
		{
			string recvData = string.Empty;

			try
			{
				recvData = SendRecvCommandMain(command, mode, timeOut);
			}
			catch 
			{
			}

			// An empty reply counts as failure, and with mode true this throws
			// InvalidOperationException.
			bool valid = recvData != string.Empty ? true : false;
			ThrowInvalidOperationExxception(valid, mode);

			return recvData;
		}

		// Send a command described by the user.
		// ユーザーが記述するコマンドを送信する。
		private string SendRecvCommandMain(string command, bool mode, int timeOut)
		{
			// Command transmission retry up to three times.
			// 3回を区切りにコマンド送信をリトライ。
			for (int i = 0; i < 3; i++)
			{
				// Send a command.
				// コマンドを送信する。
				if (SendCommand(command))
				{
					// Receives the response.
					// 応答を受信する。
					string recvData = ReadLine(null, "\r\n", timeOut);

					// Use remote control for commands can be accepted.
					// リモコン用コマンドを受け付けるようにする。
					RemoteCommandBlock = false;

					// Return received data.
					// 受信データを返す。
					return recvData;
				}
			}
			return string.Empty;
		}

		// Discards the port buffer.
		// ポートバッファを破棄する。
		private void DiscardInBuffer()
		{
			if (commObjectField != null)
			{
				try
				{
					commObjectField.DiscardInBuffer();
					// Bytes that arrive after the discard are drained one at a time, each with the
					// response timeout.
					if (commObjectField.BytesToRead != 0)
					{
						int count = commObjectField.BytesToRead;
						for (int i = 0; i < count; i++)
						{
							ReadByte(TimeoutForResponse);
						}
					}
				}
				catch
				{
				}
			}
		}
		#endregion
		#endregion
	}
}
