/*
 * Abstract base for remote control of an instrument over a BaseBluetooth port. It holds the port,
 * cached angle and distance results, and instrument settings, while derived classes supply
 * Initialize, CheckConnect and distance start and stop. Connect must come first: it swaps in the
 * port, clears cached distance results, and runs Initialize, then CheckConnect, then optionally
 * SynchronizeSettings. Any failure ends in Disconnect, which sets the port back to null. Derived
 * classes write readings into the protected fields and raise events through the On helpers; most
 * settings are guarded by fieldSycObject, a few use Interlocked or plain access. Horizontal angles
 * are reported through an offset that SetHAngle stores and MeasureAngleData adds back.
 */
using System;
using System.Threading;
using System.Diagnostics;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using TsAngleData = ObveDex.Mobile.Communications.TSControl.TMeasureAngleData;
using TsMeasureDistData = ObveDex.Mobile.Communications.TSControl.TMeasureDistData;
using TsTiltCorrType = ObveDex.Mobile.Communications.TSControl.CorrectionTiltValue;
using TsLumiguideSwitch = ObveDex.Mobile.Communications.TSControl.LumiguideSwitch;

namespace ObveDex.Mobile.Communications.TSControlDR
{
    public abstract class TSRemoteBase
    {

        #region メンバフィールド

        private const int DefaultAngleUpdateInterval = 500;
        /// <summary>
        /// Public field that the constructor sets to DefaultResponseOfSetValuesInTS, which answers
        /// true for any DoYouSetData. Callers replace it to decide from the DR and TS pairs
        /// themselves.
        /// </summary>
        public DoYouSetValuesInTSDelegate DoYouSetValuesInTS;

        //各ハードウェアで非公開のフィールド
        private bool targetPrismField;              // ローカル　非公開
        private TsTiltCorrType tiltCorrField;       // ローカル　非公開
        private bool curveAndRefCorrField;          // ローカル　非公開
        protected Temperature temperatureField;
        protected Pressure pressureField;        // ローカル　非公開
        private TsLumiguideSwitch lumiguideSwitchField;  // ローカル　非公開
        private int batteryLevelField;              // ローカル　非公開
        private TSControl.TInstInformation instInformationField; // ローカル　非公開
        private Station stationField;

        private bool RetryConnectField; //　ローカル　非公開
        private bool ChecksumField; //　ローカル　非公開
        private TSControl.TerminalType TerminalField; //　ローカル　非公開

        /// <summary>
        /// Milliseconds that GetHAngle spins waiting for angleGetField; exposed through
        /// BaseTimeout.
        /// </summary>
        protected int baseTimeoutField = 5000;
        private bool baseTurnToStakeout = true;
        private bool baseIsUseHACommandField;


        //同期変数
        protected object fieldSycObject = new object();

        //外部公開に関するフィールド
        protected BaseBluetooth commObjectField;
        protected bool angleUpdateEnabledField = false;
        /// <summary>
        /// Set once a VA value has been stored. GetHAngle waits until this turns true or its
        /// timeout passes, so the reading side must set it.
        /// </summary>
        protected volatile bool angleGetField = false;	// true:VAの値が格納されたことを示す。
        protected int angleUpdateIntervalField = DefaultAngleUpdateInterval;
        protected TsAngleData measureAngleDataField;
        /// <summary>
        /// Difference added to the raw HA in MeasureAngleData. SetHAngle writes it without taking
        /// fieldSycObject.
        /// </summary>
        private Angle haOffsetField;
        protected Angle haOffsetStationField = Angle.DataEmpty;
        protected AngleV0Direction va0DirectionField = AngleV0Direction.Zenith;
        protected TsMeasureDistData measureDistDataField;
        protected TsMeasureDistStatus measureDistStatusField;
        protected Distance prismConstField = 0.0;
        protected TsMsrTargetType targetTypeField = TsMsrTargetType.TARGET_PR;
        protected int averageCountField = 1;

        protected const double EPSILON = 0.000000001;
        protected const int RetrySend = 3;
        protected const int RetryRcv = 3;

		#endregion


		#region 抽象メソッド

		/// <summary>
		/// 【<c>派生クラスでのみアクセス可能</c>】
		/// 通信ポートの初期化を行います。<br />
		/// 呼び出し側で現在のポートの初期化状態を確認し、初期化済と判断した際には呼び出しを行いません。
		/// </summary>
		/// <returns>
		/// 初期化に成功した場合は<c>true</c>
		/// </returns>

		protected abstract bool Initialize();

		/// <summary>
		/// 【<c>派生クラスでのみアクセス可能</c>】
		/// ポート経由で機器と通信を行い、機器との接続を確認します。<br />
		/// 通信確認の結果が分からない場合は接続成功として扱います。
		/// </summary>
		/// <returns>
		/// 送受信に成功した場合は<c>true</c>
		/// </returns>
		protected abstract bool CheckConnect();

        public abstract bool MeasureStartDist(TsMsrMode msrMode);
        public abstract bool MeasureStopDist();

		#endregion

		#region 公開メソッド

		public TSRemoteBase()
		{
			DoYouSetValuesInTS = DefaultResponseOfSetValuesInTS;

			commObjectField = null;
			angleUpdateEnabledField = false;
			angleUpdateIntervalField = DefaultAngleUpdateInterval;
			measureAngleDataField = new TsAngleData();
            va0DirectionField = AngleV0Direction.Zenith;
			// SD and aveSD start as DataEmpty with both status flags false. Connect and
			// MeasureResetDist restore this same state.
			measureDistDataField = new TsMeasureDistData
			{
				SD = Distance.DataEmpty,
				aveSD = Distance.DataEmpty
			};
			measureDistStatusField = new TsMeasureDistStatus
			{
				Measuring = false,
				HasDistData = false
			};
			prismConstField = 0.0;
			targetTypeField = TsMsrTargetType.TARGET_PR;
			averageCountField = 1;
			targetPrismField = false;
			tiltCorrField = TsTiltCorrType.OFF;
			curveAndRefCorrField = false;
			temperatureField = 20.0;
			pressureField = 1013.0;
			lumiguideSwitchField = TsLumiguideSwitch.OFF;
			batteryLevelField = 0;
			instInformationField = new TSControl.TInstInformation();
			stationField = new Station();
		}

		/// <summary>
		/// 既定の応答です。常にTSへのセットを行うと判定します。
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		private bool DefaultResponseOfSetValuesInTS(DoYouSetData data)
		{
			return true;
		}

		/// <summary>
		/// 【<c>本クラスの利用者が使用を推奨するメソッドです。</c>】<br />
		/// 通信ポートをオープンして、アプリケーションと機器の通信を可能とします。
		/// </summary>
		/// <param name="commObject">
		/// 接続するポートのBaseBluetoothを設定します。<c>
		/// もしポートへの接続が既に行われている場合は、いったんDisconnect()を呼び出し、切断します。</c>
		/// </param>
		/// <returns>
		/// 成功した場合は<c>ture</c>
		/// </returns>
		public bool Connect(BaseBluetooth commObject, bool synchronizeSettings, bool initInstrument, bool mode)
		{
			// Connect only acts when given a port different from the current one. Passing null or
			// the port already held returns true with nothing sent, so a repeated Connect on the
			// same port does nothing.
			if ((commObject != null) && (commObjectField != commObject))
			{
				// いったん切断する
				this.Disconnect();

				// The port is assigned before Initialize so the derived Initialize and
				// CheckConnect can use commObjectField. Each failure path calls Disconnect, which
				// clears it again and leaves IsConnect false.
				commObjectField = commObject;

				// 距離情報を結果を初期状態に戻す
				measureDistDataField.SD = Distance.DataEmpty;
				measureDistDataField.aveSD = Distance.DataEmpty;
				measureDistStatusField.Measuring = false;
				measureDistStatusField.HasDistData = false;

				// HA and VA are zeroed only when settings are synchronized. Otherwise the cached
				// angles carry over across a port change.
				if (synchronizeSettings == true)
				{
					// 角度値を初期状態に戻す
					measureAngleDataField.HA = 0;
					measureAngleDataField.VA = 0;
				}

				// ポート初期化電文送信＋返答待ち
				if (this.Initialize() == false)
				{
					// タイムアウト時には、切断してから、失敗を返す
					Disconnect();
					return false;
				}

				// 通信確認電文送信＋返答待ち
				if (this.CheckConnect() == false)
				{
					// Timeout時には、切断してから、失敗を返す
					Disconnect();
					return false;
				}

				// 切断イベントを受け取るように設定
				commObject.ConnectionChanged += OnConnectionChanged;

				// 観測モード設定 + 有効時に斜距離を取得するための設定
				if (synchronizeSettings == true)
				{
					// The lost-connection handler is already attached at this point, and
					// Disconnect on failure detaches it again. The base SynchronizeSettings always
					// returns true, so only an override can fail here.
					if (!this.SynchronizeSettings(initInstrument, mode))
					{
						// タイムアウト時には、切断してから、失敗を返す
						Disconnect();
						return false;
					}
				}
			}
			return true;
		}

		void OnConnectionChanged(object sender, ConnectionEventArgs e)
		{
			// Only ConnectionLost leads to Disconnect, which calls Release and drops the port;
			// other event types are ignored.
			if (e == null) return;
			if (e.EventType == ConnectionEventType.ConnectionLost)
			{
				this.Disconnect();
			}
		}

		/// <summary>
		/// 【<c>本クラスの利用者が使用を推奨するメソッドです。</c>】<br />
		/// 通信ポートをクローズします。<br />
		/// 機器側への切断コマンドの送信後、機器側からの応答を
		/// 一定時間待ってから、ポートのクローズを行います。<br />
		/// </summary>
		public void Disconnect()
		{
			// Does nothing when no port is held. Release runs first, while commObjectField is
			// still set, so derived cleanup can still reach the port. The handler is then
			// unhooked, the port closed and cleared, and the calling thread blocks for 100 ms.
			if (commObjectField != null)
			{
				Release();
				commObjectField.ConnectionChanged -= OnConnectionChanged;
				commObjectField.Disconnect();
				commObjectField = null;
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// 通信確認のみを行います。
		/// </summary>
		/// <param name="commObject"></param>
		/// <returns></returns>
		public bool CheckSerialPort(BaseBluetooth commObject)
		{
			// Returns false for a null port. A different port is connected only for the check and
			// is always disconnected afterwards, so any previously held port is dropped as well.
			// The held port is instead checked in place and stays connected. WriteRetry is set
			// back to true afterwards whatever it was before.
			bool ret = false;
			if (commObject != null)
			{
				if (commObjectField != commObject)
				{
					this.Disconnect();
					commObjectField = commObject;

					// ポート初期化電文送信＋返答待ち
					if (this.Initialize() == true)
					{
						commObjectField.WriteRetry = false;

						// 通信確認電文送信＋返答待ち
						if (this.CheckConnect() == true)
						{
							ret = true;
						}

						commObjectField.WriteRetry = true;
						this.Disconnect();
					}
					else
					{
						this.Disconnect();
					}
				}
				else
				{
					// すでに接続済の場合は、そのまま返答チェック
					commObjectField.WriteRetry = false;
					if (this.CheckConnect() == true)
					{
						ret = true;
					}
					commObjectField.WriteRetry = true;
				}
			}

			return ret;
		}

		/// <summary>
		/// 指定した機器側と現在のインスタンスが保持している設定値を同期化します。<br />
		/// 以下の項目は必ず同期化する項目です。<br />
		/// ・観測モード<br />
		/// ・斜距離取得（派生クラスの通信頻度を落とすために使用）
		/// </summary>
		public virtual bool SynchronizeSettings(bool initInstrument, bool mode)
		{
			// The base does no I/O. Connect treats a false return from an override as failure and
			// disconnects.
			return true;
		}

		/// <summary>
		/// 他のコールバックがなかった時点でのメモリリークを防止する。
		/// またはインスタンスを完全に破棄する前に呼び出される。
		/// </summary>
		public virtual void Release()
		{
		}

		#endregion

		#region イベント

		//大文字小文字で区別されるので、注意

		public event EventHandler InvalidOperation;

		public event EventHandler AngleChanged;

		public event MsrDistEventHandler MsrDistChanged;

		public event EventHandler BatteryChanged;

		public event EventHandler RemoteCommandReceived;

		public event ConnectionEventHandler ConnectionChanged
		{
			add
			{
				// Handlers are forwarded to whichever port is current; with no port they are
				// silently discarded. They stay on the port object they were added to, so after
				// Connect switches ports they must be added again.
				if (commObjectField == null) return;
				commObjectField.ConnectionChanged += value;
			}
			remove
			{
				if (commObjectField == null) return;
				commObjectField.ConnectionChanged -= value;
			}
		}

		/// <summary>
		/// 本クラスの派生クラスが通信ポートの無効な操作（ハードウェア側から電源が来ないetc）を発見したことを通知する。
		/// 本クラスの利用者が行うべき対応は、「光波電源がOFFになったことをユーザーに知らせて、もし両方がONになったら、
		/// SetCommunicationPortメソッドを再度呼び出すように指示する。
		/// </summary>
		protected void OnInvalidOperation()
		{
			if (InvalidOperation != null)
			{
				InvalidOperation(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 本クラスの派生クラスが水平角を取得し終わったことを知らせる。
		/// 本クラスの派生クラスが水平角を取得した際には、発行するイベントはほぼ同一となるため、
		/// 基底クラスで発生させる。おそらく派生クラス用の引数は多分必要ないため、このメソッドの引数は取らない。
		/// </summary>
		protected void OnAngleChanged()
		{
			if (AngleChanged != null)
			{
				AngleChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 本クラスの派生クラスが距離測定を開始して、測定を終了したことを得たタイミングで発生させる。
		/// 本クラスの派生クラスが距離測定を取得した結果には種類がそれなりにあり、発行すべきイベントも複数種類存在するので、
		/// それに合わせ、このメソッドの引数にイベントの種類を受け取り、基底クラスで発生させる。
		/// </summary>
		/// <param name="eventBit"></param>
		protected void OnMsrDistChanged(MsrDistEventType eventBit)
		{
			// The Measuring flag is updated only when at least one MsrDistChanged handler is
			// attached. Event types other than the start and stop cases, such as ResetMsr, leave
			// it untouched. The lock covers only the flag; handlers run outside it.
			if (MsrDistChanged != null)
			{
				// 距離測定開始フラグ/停止フラグを反映する
				lock (fieldSycObject)
				{
					switch (eventBit)
					{
						// 測定開始をセット
						case MsrDistEventType.StartMsrForFast:
						case MsrDistEventType.StartMsrForFine:
						case MsrDistEventType.StartMsrForTracking:
							measureDistStatusField.Measuring = true;
							break;
						// 測定停止をセット
						case MsrDistEventType.StopMsr:
							measureDistStatusField.Measuring = false;
							break;
					}
				}

				MsrDistEventArgs args = new MsrDistEventArgs(eventBit);
				MsrDistChanged(this, args);
			}
		}

		protected void OnBatteryChanged()
		{
			if (BatteryChanged != null)
			{
				BatteryChanged(this, EventArgs.Empty);
			}
		}

		protected void OnRemoteCommandReceived(string receivedData)
		{
			if (RemoteCommandReceived != null)
			{
				// The sender argument is the received text, not this instance, so handlers read
				// the data by casting sender to string.
				RemoteCommandReceived(receivedData, EventArgs.Empty);
			}
		}

		#endregion

		#region プロパティ

		public virtual bool AngleUpdateEnabled
		{
			get { return angleUpdateEnabledField; }
			set { angleUpdateEnabledField = value; }
		}

		public virtual int AngleUpdateInterval
		{
			get { return angleUpdateIntervalField; }
			// The write goes through Interlocked.Exchange while the getter reads the field
			// plainly.
			set { Interlocked.Exchange(ref angleUpdateIntervalField, value); }
		}

		public virtual Angle HAOffsetStation
		{
			get { return haOffsetStationField; }
			set { haOffsetStationField = value; }
		}

		public virtual TsAngleData MeasureAngleData
		{
			get
			{
				TsAngleData retData;
				bool is2PX;
				// The cached angles and CanSetHAValue are read together under one lock; the offset
				// is applied after the lock is released. Example: raw HA 30 with an offset of 60
				// returns 90. When CanSetHAValue is true, the raw HA is returned unchanged.
				lock (fieldSycObject)
				{
					retData = measureAngleDataField;
					is2PX = instInformationField.CanSetHAValue;
				}

				if (!is2PX)
				{
					retData.HA = Angle.Normalization(retData.HA + haOffsetField);
				}

				return retData;
			}
		}

		public virtual AngleV0Direction VA0Direction
		{
			get { lock (fieldSycObject) { return va0DirectionField; } }
			set { lock (fieldSycObject) { va0DirectionField = value; } }
		}

		public virtual TsMeasureDistData MeasureDistData
		{
			get { lock (fieldSycObject) { return measureDistDataField; } }
		}

		public virtual TsMeasureDistStatus MeasureDistStatus
		{
			get { lock (fieldSycObject) { return measureDistStatusField; } }
		}

		public virtual Distance PrismConst
		{
			get { lock (fieldSycObject) { return prismConstField; } }
			set { lock (fieldSycObject) { prismConstField = value; } }
		}

		public virtual TsMsrTargetType TargetType
		{
			get { lock (fieldSycObject) { return targetTypeField; } }
			set { lock (fieldSycObject) { targetTypeField = value; } }
		}

		public virtual int AverageCount
		{
			get { return averageCountField; }
			set { Interlocked.Exchange(ref averageCountField, value); }
		}

		public virtual bool TargetPrism
		{
			get { lock (fieldSycObject) { return targetPrismField; } }
			set { lock (fieldSycObject) { targetPrismField = value; } }
		}

		public virtual TsTiltCorrType CorrectionTilt
		{
			get { lock (fieldSycObject) { return tiltCorrField; } }
			set { lock (fieldSycObject) { tiltCorrField = value; } }
		}

		public virtual bool CorrectionCurveAndRef
		{
			get { return curveAndRefCorrField; }
			set { curveAndRefCorrField = value; }
		}

		public virtual Temperature Temperature
		{
			get { lock (fieldSycObject) { return temperatureField; } }
			set { lock (fieldSycObject) { temperatureField = value; } }
		}

		public virtual Pressure Pressure
		{
			get { lock (fieldSycObject) { return pressureField; } }
			set { lock (fieldSycObject) { pressureField = value; } }
		}

		public virtual TsLumiguideSwitch Lumiguide
		{
			get { lock (fieldSycObject) { return lumiguideSwitchField; } }
			set { lock (fieldSycObject) { lumiguideSwitchField = value; } }
		}

		public virtual int BatteryInfo
		{
			get { return batteryLevelField; }
		}

		public virtual TSControl.TInstInformation InstInformation
		{
			get { lock (fieldSycObject) { return instInformationField; } }
			set { lock (fieldSycObject) { instInformationField = value; } }
		}

		public DoYouSetData SyncData { get; set; }

		/// <summary>
		/// SetCommonicationPortが呼び出されているかどうか。
		/// </summary>
		public bool IsConnect
		{
			get
			{
				// True from the moment Connect or CheckSerialPort assigns a port until Disconnect
				// clears it. No message is sent to the device to check this.
				if (commObjectField != null)
					return true;
				return false;
			}
		}

		public virtual bool RetryConnect
		{
			get { lock (fieldSycObject) { return RetryConnectField; } }
			set { lock (fieldSycObject) { RetryConnectField = value; } }
		}

		public virtual bool ChecksumEnabled
		{
			get { lock (fieldSycObject) { return ChecksumField; } }
			set { lock (fieldSycObject) { ChecksumField = value; } }
		}

		public virtual TSControl.TerminalType TerminalEnabled
		{
			get { lock (fieldSycObject) { return TerminalField; } }
			set { lock (fieldSycObject) { TerminalField = value; } }
		}

		public virtual int BaseTimeout
		{
			get { return baseTimeoutField; }
			set { baseTimeoutField = value; }
		}

		public virtual bool IsUseHACommand
		{
			get { return baseIsUseHACommandField; }
			set { baseIsUseHACommandField = value; }
		}

		public virtual bool TurnToStakeout
		{
			get { return baseTurnToStakeout; }
			set { baseTurnToStakeout = value; }
		}

		public virtual Station Station
		{
			get { lock (fieldSycObject) { return stationField; } }
			set { lock (fieldSycObject) { stationField = value; } }
		}
		#endregion

		#region デリゲート

		public delegate bool DoYouSetValuesInTSDelegate(DoYouSetData data);

		#endregion

		#region オーバーロード

		/// <summary>
		/// 【<c>本クラスの利用者が使用を推奨するメソッドです。</c>】<br />
		/// 水平角を設定します。
		/// </summary>
		/// <param name="ha">角度値</param>
		public virtual bool SetHAngle(Angle ha)
		{
			Angle horizontalAngle;

			// currentHAの更新前の値を取得する
			lock (fieldSycObject)
			{
				// The raw HA is read under the lock, and the new offset becomes Normalization(ha
				// minus raw). Example: raw 30 and requested 90 give an offset of 60, so
				// MeasureAngleData then reports 90. AngleChanged is raised and true is always
				// returned.
				horizontalAngle = this.measureAngleDataField.HA;
			}
			// 補正にはTS画面表示角度を使用してオフセットを設定する。
			this.haOffsetField = Angle.Normalization(ha - horizontalAngle);

			// 角度が変更したイベント
			OnAngleChanged();

			return true;
		}

		/// <summary>
		/// Waits on the calling thread until another thread sets angleGetField, for at most
		/// baseTimeoutField; on a timeout the cached angle stays as it was. The previous update
		/// flag is restored afterwards.
		/// </summary>
		public virtual void GetHAngle()
		{
			// The update flag is forced to true only for the duration of the wait. angleGetField
			// is cleared before waiting so that a reading stored earlier cannot end the wait at
			// once. SpinUntil's result is discarded, so the caller cannot tell a timeout from
			// success.
			bool prevValue = angleUpdateEnabledField;
			angleUpdateEnabledField = true;
			angleGetField = false;
			SpinWait.SpinUntil(() => angleGetField, baseTimeoutField);
			angleUpdateEnabledField = prevValue;
		}

		public virtual bool SetHAngleTest(Angle ha)
		{
			return true;
		}

		/// <summary>
		/// 【<c>本クラスの利用者が使用を推奨するメソッドです。</c>】<br />
		/// 距離測定を終了して、距離測定の結果を初期化します。<br />
		/// これにより、MeasureDistDataフィールドの中身は「無効値」が設定されます。
		/// </summary>
		/// <returns>
		/// 距離測定の停止に失敗した場合は<c>false</c>を返します。
		/// </returns>
		public virtual bool MeasureResetDist()
		{
			// Stopping must succeed first. On failure the cached distance data and flags stay as
			// they were and no event is raised. The ResetMsr event afterwards does not change
			// Measuring.
			if (this.MeasureStopDist() == false)
			{
				return false;
			}

			lock (fieldSycObject)
			{
				measureDistDataField.aveSD = Distance.DataEmpty;
				measureDistDataField.SD = Distance.DataEmpty;
				measureDistStatusField.HasDistData = false;
			}
			// 結果表示をもとに戻す
			this.OnMsrDistChanged(MsrDistEventType.ResetMsr);

			return true;
		}

		/// <summary>
		/// 観測回数を設定します。
		/// オーパスでは、観測モードを変更する際に、必ず、観測のみ回数を設定する必要があるため、
		/// あらゆる観測モード（観測のみ以外も）対応したメソッドとして作成しました。
		/// </summary>
		/// <param name="Count"></param>
		/// <returns></returns>
		public virtual bool SetAverageCount(int Count)
		{
			// A plain write, unlike the AverageCount setter's Interlocked.Exchange; the base
			// always returns true.
			averageCountField = Count;
			return true;
		}

		public void RotateHAngle(Angle rotateAngle)
		{
			// The target is raw HA plus rotateAngle, so the offset SetHAngle computes is
			// Normalization(rotateAngle), replacing any earlier offset. Example: raw 30 and rotate
			// 10 call SetHAngle(40), which gives offset 10 and a reported angle of 40.
			Angle horizontalAngle;
			lock (fieldSycObject)
			{
				horizontalAngle = this.measureAngleDataField.HA;
			}
			this.SetHAngle(Angle.Normalization(horizontalAngle + rotateAngle));
		}

		#endregion

		#region 追加メソッド


		/// <summary>
		/// dm-50 アンドロイド版 追加メソッド<br />
		/// インスツルメント情報のSetter<br />
		/// snは抽出されるのにnameがjsがほしいなと思って
		/// </summary>
		/// <param name="serialNumber"></param>
		public void SetSerialNumber(string serialNumber)
		{
			// Each of these setters changes one member of instInformationField under
			// fieldSycObject, the same lock the InstInformation property uses.
			lock (fieldSycObject)
			{
				instInformationField.Serial = serialNumber;
			}
		}

		/// <summary>
		/// dm-50 アンドロイド版 追加メソッド<br />
		/// インスツルメント情報のSetter<br />
		/// snは抽出されるのにnameがjsがほしいなと思って
		/// </summary>
		/// <param name="modelName"></param>
		public void SetModelName(string modelName)
		{
			lock (fieldSycObject)
			{
				instInformationField.Name = modelName;
			}
		}
		/// <summary>
		/// dm-50 アンドロイド版 追加メソッド<br />
		/// インスツルメント情報のSetter<br />
		/// snは抽出されるのにnameがjsがほしいなと思って
		/// </summary>
		/// <param name="measureMode"></param>
		public void SetMeasureMode(TSControl.SelectableMsrModeBit measureMode)
		{
			lock (fieldSycObject)
			{
				instInformationField.SelectableMsrMode = measureMode;
			}
		}
		/// <summary>
		/// dm-50 アンドロイド版 追加メソッド<br />
		/// インスツルメント情報のSetter<br />
		/// snは抽出されるのにnameがjsがほしいなと思って
		/// </summary>
		/// <param name="edmTarget"></param>
		public void SetEDMTarget(TSControl.SelectableEDMTargetBit edmTarget)
		{
			lock (fieldSycObject)
			{
				instInformationField.SelectableEDMTarget = edmTarget;
			}
		}
		/// <summary>
		/// dm-50 アンドロイド版 追加メソッド<br />
		/// JPグレードのセット
		/// </summary>
		/// <param name="jpGrade"></param>
		public void SetJPGrade(TSControl.JPGradeType jpGrade)
		{
			lock (fieldSycObject)
			{
				instInformationField.JPGrade = jpGrade;
			}
		}

		#endregion


		#region 仮想メソッド
		/// <summary>
		/// 仮想メソッドです。<br />
		/// 作成部局発注時は以下のような<br />
		/// 座標、機械高、目標座標、目標高という引数になっていました。<br />
		/// 変数の名前については現在参考記載C#を参考にして変更しています。<br />
		/// </summary>
		/// <param name="instCoord"></param>
		/// <param name="instHeight"></param>
		/// <param name="targetCoord"></param>
		/// <param name="targetHeight"></param>
		/// <returns></returns>
		public virtual bool StakeoutStartDist(Coordinate instCoord, Distance instHeight, Coordinate targetCoord, Distance targetHeight)
		{
			// The base stakeout and TurnTo methods send nothing and report success.
			return true;
		}

		public virtual bool StakeoutStopDist()
		{
			return true;
		}

		public virtual bool TurnTo(Angle targetHA, Angle targetVA)
		{
			return true;
		}

		public virtual void SendUserCommand(string command)
		{
			// Appends CR LF to the command. A connected port is required, since commObjectField is
			// used directly here.
			commObjectField.Write(command + "\r\n");
		}

		protected virtual string ReadLine(string startSymbol, string endSymbol, int timeout)
		{
			string currentNewLine = commObjectField.NewLine;
			int currentTimeout = commObjectField.ReadTimeout;

			// Each port ReadLine then ends at endSymbol. The finally block puts back the previous
			// NewLine and ReadTimeout even when an exception is thrown.
			commObjectField.NewLine = endSymbol;
			commObjectField.ReadTimeout = timeout;

			try
			{
				Stopwatch sw = new Stopwatch();
				sw.Start();
				// A timeout of -1 removes the time limit. Lines without startSymbol are discarded
				// and reading continues. Otherwise the text from the last occurrence of
				// startSymbol is returned; for example, "$" in "ab$1$2" yields "$2".
				while (sw.ElapsedMilliseconds < timeout || timeout == -1)
				{
					string readLine = commObjectField.ReadLine();
					// With a null startSymbol, the first line read is returned as is.
					if (startSymbol == null) return readLine;
					int pos = readLine.LastIndexOf(startSymbol);
					if (pos >= 0) return readLine.Substring(pos, readLine.Length - pos);
				}
				// Running past the timeout throws TimeoutException. That exception, and any
				// TimeoutException from the port reads, reaches callers as
				// InvalidOperationException.
				throw new TimeoutException();
			}
			catch (TimeoutException)
			{
				throw new InvalidOperationException();
			}
			finally
			{
				commObjectField.NewLine = currentNewLine;
				commObjectField.ReadTimeout = currentTimeout;
			}
		}

		protected int ReadByte(int timeout)
		{
			int currentTimeout = commObjectField.ReadTimeout;

			commObjectField.ReadTimeout = timeout;

			try
			{
				// Returns whatever the port's ReadByte returns within the given timeout, then
				// restores the previous timeout.
				return commObjectField.ReadByte();
			}
			finally
			{
				commObjectField.ReadTimeout = currentTimeout;
			}
		}

		/// <summary>
		/// 2文字(2バイト)を送信するのに必要な時間を取得する
		/// </summary>
		/// <param name="baudRate"></param>
		/// <returns></returns>
		protected int CalcTwoByteSendTime(int baudRate)
		{
			// Milliseconds for 8 bits at the given rate, rounded to nearest. 9600 gives 0.83 plus
			// 0.5, which truncates to 1 and returns 2. 2400 gives 3 and returns 6. 19200 rounds to
			// 0 and returns 1, not 0.
			int oneByteSendTime = (int)((1000.0 / (double)baudRate * 8.0) + 0.5);
			if (oneByteSendTime == 0)
			{
				return 1;
			}
			return (oneByteSendTime * 2);
		}

		/// <summary>
		/// Static, so a single start tick is shared by every instance and every derived class.
		/// </summary>
		private static int m_StartTick;

		/// <summary>
		/// 差分時間を求める
		/// </summary>
		/// <returns></returns>
		protected static bool DiffMilliseconds(int mSeconds)
		{
			// Zero means not started: the first call records the current tick and returns true.
			// Later calls return true and restart the count once mSeconds have passed. Example:
			// started at 1000 and asked for 500, a call at 1300 returns false and one at 1600
			// returns true and restarts from 1600.
			if (m_StartTick == 0)
			{
				m_StartTick = Environment.TickCount;
				return true;
			}
			else
			{
				int ticksNow = Environment.TickCount;
				int diff = ticksNow - m_StartTick;
				if (mSeconds <= diff)
				{
					m_StartTick = ticksNow;
					return true;
				}
			}
			return false;
		}

		protected static void DiffMillisecondsInit()
		{
			// Restarts the count, so the next DiffMilliseconds measures from now instead of
			// returning true at once.
			m_StartTick = Environment.TickCount;
		}
		#endregion
	}
}
