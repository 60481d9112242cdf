/*
 * Tracks the connection status and battery state of a sensor object and raises events when either
 * changes. Connection state and type are computed on each read from the sensor and from a flag
 * that derived classes set, and the last known type is kept for use while not connected. The
 * protected UpdateBattery and UpdateBatteryTPSDK take a power-source event or null, store the
 * level, raise BatteryChanged and hand the level to UpdateBatteryStat. That method runs a
 * Normal/Low/Empty state machine over two linked thresholds with a hysteresis of one, and raises
 * BatteryLevelWaning when the state moves; changing a threshold re-runs it.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Java.IO;
using Java.Util;

using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.Power;
using Brimeto.Ssi.DriverCommon;
using Newtonsoft.Json;

namespace ObveDex.Mobile.Communications
{
    public abstract class BaseSensorData
	{
		protected TSControl.TInitializeOrionInfo _CommInfo;
		/// <summary>
		/// When the sensor is present and not Disconnected, false makes ConnectionState report Lost
		/// instead of Connected.
		/// </summary>
		protected bool accessibleField;

		/// <summary>
		/// The base constructor runs before any derived constructor body, so CommandThread is
		/// already started when derived initialisation runs.
		/// </summary>
		public BaseSensorData()
		{
			CommandThread.Start();
		}
		
		/// <summary>
		/// Read anew on every access, so the properties below always use whatever
		/// SensorManagerCommon holds at that moment.
		/// </summary>
		public Brimeto.Ssi.ISensor Sensor
		{
			get
			{
				return SensorManagerCommon.Sensor;
			}
		}

		public Activity Activity { get; set; }

		public TSControl.TConnectionState ConnectionState
        {
			get
            {
				// A null sensor counts as Disconnected; otherwise accessibleField decides between
				// Lost and Connected.
				if(Sensor == null || (Sensor != null && Sensor.ConnectionState ==Brimeto.Ssi.Connection.ConnectionState.Disconnected))
					return TSControl.TConnectionState.Disconnected;
				else if (!accessibleField)
					return TSControl.TConnectionState.Lost;
				else
					return TSControl.TConnectionState.Connected;
			}
		}

		/// <summary>
		/// Cache of the last mapped type, returned unchanged while not Connected, so a sensor that
		/// drops after a Bluetooth link still reports BLUETOOTH until it reconnects.
		/// </summary>
		private TSControl.TConnectionType m_ConnectionType = TSControl.TConnectionType.UNCONNECTED;
		public TSControl.TConnectionType ConnectionType
		{
			get
            {
				if (ConnectionState != TSControl.TConnectionState.Connected)
					return m_ConnectionType;

				Brimeto.Ssi.Connection.ConnectionType type = 
					Brimeto.Ssi.Connection.ConnectionType.Unknown;
				// The call's success flag is ignored; an Unknown or unmapped type falls to the
				// default case and leaves the cached value as it was.
				BaseConstApi.GetConnectionType(Sensor, out type);
				switch (type)
				{
					case Brimeto.Ssi.Connection.ConnectionType.Bluetooth:
						m_ConnectionType = TSControl.TConnectionType.BLUETOOTH;
						break;
					case Brimeto.Ssi.Connection.ConnectionType.Mounted:
						m_ConnectionType = TSControl.TConnectionType.MOUNTED;
						break;
					case Brimeto.Ssi.Connection.ConnectionType.Remote:
						m_ConnectionType = TSControl.TConnectionType.REMOTE;
						break;
					case Brimeto.Ssi.Connection.ConnectionType.Serial:
						m_ConnectionType = TSControl.TConnectionType.SERIAL;
						break;
					case Brimeto.Ssi.Connection.ConnectionType.Usb:
						m_ConnectionType = TSControl.TConnectionType.USB;
						break;
					case Brimeto.Ssi.Connection.ConnectionType.WiFi:
						m_ConnectionType = TSControl.TConnectionType.WIFI;
						break;
					default:
						break;
				}
				return m_ConnectionType;
			}
		}
		
		/// <summary>
		/// Only this class and derived classes can assign it.
		/// </summary>
		public int ConnectError { get; protected set; }


		#region ConnectionEvent

		/// <summary>
		/// æ¥ç¶ãç¶æãå¤åããéã«çºçãã¤ãã³ã
		/// </summary>
		public event ConnectionEventHandler ConnectionChanged;

		/// <summary>
		/// æ¥ç¶ãç¶æãå¤åããéã«çºçãã¤ãã³ããçºçããã
		/// </summary>
		/// <param name="sender">ã¤ãã³ãåä¿¡è/param>
		/// <param name="eventType">æ¥ç¶ãç¶æã®å¤&lt;param>
		protected void OnConnectionChanged(object sender, ConnectionEventType eventType)
		{
			// The sender argument is not used; handlers always receive this instance.
			if (this.ConnectionChanged != null)
			{
				ConnectionEventArgs ce = new ConnectionEventArgs(eventType);
				this.ConnectionChanged(this, ce);
			}
		}

        /// <summary>
        /// Clears all three events so that earlier subscribers stop receiving notifications;
        /// derived classes can override it to clear more.
        /// </summary>
        public virtual void ClearEventHandler()
        {
            this.ConnectionChanged = null;
            this.BatteryChanged = null;
            this.BatteryLevelWaning = null;
        }
		#endregion

		#region BatteryService

		/// <summary>
		/// å¤é¨é»æºãã©ããè¿ãã¾ã
		/// </summary>
		public bool IsExtBattely { get; private set; }

		/// <summary>
		/// åé¨é»æºãæ®éè¡Oæ°
		/// </summary>
		public int IntBattelyLevel { get; private set; }

		/// <summary>
		/// å¤é¨é»æºæ®éè¡Oæ°
		/// </summary>
		public int ExtBattelyLevel { get; private set; }

        /// <summary>
        /// ãããªã¼ã®è­¦åã以ä¸ã®å®¹éã«ãªã£ãããè¡Oæ°ã§è­¦åãè¡ãã
        /// </summary>
        private const int BatteryHysteresisWidth = 1;

        /// <summary>
        /// è¨­å®ãããæ®éè¡Oæ°ã®æå°å¤ã
        /// </summary>
        private const int MinBatteryLowThreshold = MinBatteryEmptyThreshold + BatteryHysteresisWidth;

        /// <summary>
        /// è¨­å®ãããæ®éè¡Oæ°ã®æå¤§å¤ã
        /// </summary>
        private const int MaxBatteryLowThreshold = 90;

        /// <summary>
        /// è¨­å®ãããæ®éè¡Oæ°ã®åæå¤ã
        /// </summary>
        private const int DefaultBatteryLowThreshold = 10;

        /// <summary>
        /// è¨­å®ãããæ®éè¡Oæ°ãæ®éè¡Oæ°ä¸è¶³ã®æå°å¤ã
        /// </summary>
        private const int MinBatteryEmptyThreshold = 1;

        /// <summary>
        /// è¨­å®ãããæ®éè¡Oæ°ãæ®éè¡Oæ°ä¸è¶³ã®æå¤§å¤ã
        /// </summary>
        private const int MaxBatteryEmptyThreshold = MaxBatteryLowThreshold - BatteryHysteresisWidth;
        
        /// <summary>
        /// è¨­å®ãããæ®éè¡Oæ°ãæ®éè¡Oæ°ä¸è¶³ã®åæå¤ã
        /// </summary>
        private const int DefaultBatteryEmptyThreshold = 6;
        
        /// <summary>
        /// æ®éè¡Oæ°ã®è­¦åã表示ããåºæºå¤ã
        /// </summary>
        private int batteryLowThresholdField = DefaultBatteryLowThreshold;
		/// <summary>
		/// æ®éè¡Oæ°ã®è­¦åã表示ããåºæºå¤ãåå¾ã¾ãã¯è¨­å®ãã¾ãã
		/// </summary>
		public int BatteryLowThreshold
        {
			get
            {
				return this.batteryLowThresholdField;
			}
			// Clamps to 2..90 (MinBatteryEmptyThreshold + 1 up to 90), e.g. 95 becomes 90 and 0
			// becomes 2, then pushes the empty threshold below it: setting 5 while Empty is 6
			// makes Empty 4. Because Low is at least 2, Empty stays at 1 or more.
			set
            {
                // è¨­å®ãããå¤ãæ®éè¡Oä¸è¶³å¤ã®ç¯å²å¤ã«ãªã£ã¦ãããç¯å²åã«è£æ­£ãã
                int tempValue = ((value > MaxBatteryLowThreshold) ? MaxBatteryLowThreshold : ((value < MinBatteryLowThreshold) ? MinBatteryLowThreshold : value));

                if (BatteryLowThreshold != tempValue)
                {
                    this.batteryLowThresholdField = tempValue;

                    // æ®éè¡Oä¸è¶³æ®éè¡Oã®è­¦åæ®éè¡Oã¨ãã¹ã¦ã®å¤ããä½ããªã£ã¦ãããã®åºæºå¤ä»¥ä¸ã«ãã
                    if (BatteryEmptyThreshold >= BatteryLowThreshold)
                    {
                        this.batteryEmptyThresholdField = BatteryLowThreshold - 1;
                    }

                    // ãã®ã¿ã¤ãã³ã°ã§æ®éè¡O警åãè¡ããããããªãæ¥ç¶ãããã¦ãã
                    if (BaseConstApi.CheckInstance(this.Sensor))
                    {
                        // The state is re-evaluated against the stored level straight away, so a
                        // new threshold can raise a warning without a fresh reading.
                        this.UpdateBatteryStat();
                    }
                }
			}
		}

        // åºæºå¤ä»¥ä¸ã®ãæã®æ®éè¡Oæ°ãè¡¨ç¤ºããç¯å²ãè¨­å®ãã
        private int batteryEmptyThresholdField = DefaultBatteryEmptyThreshold;
        /// <summary>
        /// æ®éè¡Oæ°ãã¹ã¦ãªã®ç¶æ/警åãè¡ãã
        /// 警åãè¡ãåºæºå¤ã
        /// </summary>
        public int BatteryEmptyThreshold
        {
            get
            {

                return this.batteryEmptyThresholdField;
            }
            // Clamps to 1..89, then raises the low threshold above it: setting 20 while Low is 10
            // makes Low 21. Because Empty is at most 89, Low stays at 90 or less.
            set
            {
                // è¨­å®ãããå¤ãæ®éè¡Oä¸è¶³å¤ã®ç¯å²å¤ã«ãªã£ã¦ãããç¯å²åã«è£æ­£ãã
                int tempValue = ((value > MaxBatteryEmptyThreshold) ? MaxBatteryEmptyThreshold : ((value < MinBatteryEmptyThreshold) ? MinBatteryEmptyThreshold : value));

                if (BatteryEmptyThreshold != tempValue)
                {
                    this.batteryEmptyThresholdField = tempValue;

                    // æ®éè¡Oä¸è¶³ã®è­¦åæ®éè¡Oã¨ãã¹ã¦ã®å¤ããä¸å¤ã«ãªã£ã¦ãããã®åºæºå¤ä»¥ä¸ã«ãã
                    if (BatteryLowThreshold <= BatteryEmptyThreshold)
                    {
                        this.batteryLowThresholdField = BatteryEmptyThreshold + 1;
                    }
                    // ãã®ã¿ã¤ãã³ã°ã§æ®éè¡O警åãè¡ããããããªãæ¥ç¶ãããã¦ãã
                    if (BaseConstApi.CheckInstance(this.Sensor))
                    {
                        this.UpdateBatteryStat();
                    }
                }
            }
        }
		public event EventHandler BatteryChanged;
		private void OnBatteryChanged()
		{
			if (this.BatteryChanged != null)
			{
				this.BatteryChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// æ®éè¡Oã警åãè¡ãæ¡ä»¶ã«ãªã£ããå¤åãããã¨ãã«çºçãã¾ãã
		/// </summary>
		public event BatteryLevelWaningEventHandler BatteryLevelWaning;

		/// <summary>
		/// æ®éè¡O警åã®ç¶æãå¤åãããã¨ãã«åä½ã
		/// </summary>
		/// <param name="type">å¤æ´å¾ã®ç¶æ&lt;/param>
		private void OnBatteryLevelWaning(object sender, BatteryConditionType type)
		{
			if (this.BatteryLevelWaning != null)
			{
				this.BatteryLevelWaning(this, new BatteryWaningEventArgs(type));
			}
		}
		
		/// <summary>
		/// æ®éè¡Oæ°ã®æ´æ°
		/// </summary>
		private int lastBattLevelFiled;
		/// <summary>
		/// Starts as Empty, so the first evaluation can only leave Empty by moving up past Empty+1
		/// or Low+1.
		/// </summary>
		private BatteryConditionType lastBatteryconditionField = BatteryConditionType.Empty;

		/// <summary>
		/// ç¾å¨ã®æ®éé左ãåå¾ãã¾ã
		/// </summary>
		/// <param name="sender">ã¤ãã³ãåä¿¡è/param>
		/// <param name="e">ã¤ãã³ãæ¸¡ãããå¤/param>
		protected void UpdateBattery(object sender, PowerSourceEventArgs e)
		{
			// The sender must be a boxed bool or the cast throws; true forces BatteryChanged and a
			// state re-evaluation even when nothing differs.
			bool isLowTemp = (bool)sender;

			uint level = 0;
			uint inuse = 0;

		    // Up to five tries with a 1-second pause after each zero reading. A failed sensor
		    // query or a non-battery source returns without changing anything. When an event is
		    // given, every try reads the same event.
		    for (int retryCount = 0; retryCount < 5; retryCount++)
		    {
		        if (e == null)
		        {
		            if (!BaseConstApi.GetBatteryInUse(Sensor, out inuse))
		            {
		                return;
		            }
		        }
		        else
		        {
		            inuse = (uint)((e.PowerSource.Name == "Internal") ? 0 : 1);
		        }

		        if (e == null)
		        {
		            if (!BaseConstApi.GetBatteryLevel(Sensor, out level))
		            {
		                return;
		            }
		        }
		        else
		        {
		            var bat = e.PowerSource as IBattery;
		            if (bat != null)
		            {
		                level = (uint)(bat.Level);
		            }
		            else
		            {
		                return;
		            }
		        }

		        if (level != 0)
		        {
		            break;
		        }

		        System.Threading.Thread.Sleep(1000);

		        // After five zero readings from the internal source, the reading is treated as
		        // external at level 1000, which is above every threshold. A zero level from the
		        // external source stays 0.
		        if (retryCount == 4)
		        {
		            if (inuse == 0)
		            {
		                level = 1000;
		                inuse = 1;
		                break;
		            }
		        }
		    }

		    var ext = (inuse != 0);

            bool isChanged = (ext != IsExtBattely)
                || (level != lastBattLevelFiled)
                || isLowTemp;
		    
		    if (isChanged)
			{
				IsExtBattely = ext;
				// Only the level of the source in use is updated; the other keeps its last value.
				if (ext)
				{
					ExtBattelyLevel = (int)level;
				}
				else
				{
					IntBattelyLevel = (int)level;
				}
				OnBatteryChanged();
				
                // A switch of source at the same level raises BatteryChanged but leaves the
                // warning state untouched.
                if (level != lastBattLevelFiled || isLowTemp)
				{
					lastBattLevelFiled = (int)level;
					UpdateBatteryStat();
				}
			}
		}

		protected void UpdateBatteryTPSDK(object sender, PowerSourceEventArgs e)
		{
			bool inuse = false;
			uint level = 0;

		    if (e == null)
		    {
		        // Up to three reads with 500 ms pauses after the first two, so at most about one
		        // second of waiting.
		        for (int i = 0;; i++)
		        {
		            if (!BaseConstApi.GetBatteryLevel(Sensor, out level))
		            {
		                return;
		            }
		            if (i == 2 || level != 0)
		            {
		                break;
		            }
		            System.Threading.Thread.Sleep(500);
		        }

		        // With no event, a nonzero level counts as the internal source in use and zero
		        // counts as external.
		        inuse = (level != 0) ? true : false;
		    }
		    else if (e.PowerSource.Name.StartsWith("Internal"))
		    {
		        var internalbat = e.PowerSource as IBattery;
		        if (internalbat != null)
		        {
		            level = (uint)(internalbat.Level);
		            inuse = true;
		        }
		        else
		        {
		            return;
		        }
		    }
		    else
		    {
		        inuse = false;
		    }

		    if (inuse)
		    {
		        this.IntBattelyLevel = (int)level;
		        this.IsExtBattely = false;
		    }
		    else
		    {
		        // External power is always recorded as level 1000, so the state moves towards
		        // Normal.
		        level = 1000;
		        this.ExtBattelyLevel = (int)level;
		        this.IsExtBattely = true;
		    }

		    // Unlike UpdateBattery, the event and the state re-evaluation happen on every call
		    // whether or not the values changed.
		    this.OnBatteryChanged();

		    this.lastBattLevelFiled = (int)level;
		    this.UpdateBatteryStat();
		}

		/// <summary>
		/// æ®éè¡Oã®æç¶ç¶æãæ´æ°ãã¾ãã
		/// </summary>
		private void UpdateBatteryStat()
        {
            // A move downward happens as soon as the level reaches a threshold, but a move upward
            // needs a level more than one above it. With Low 10 and Empty 6: from Normal, 10 gives
            // Low; from Low, 11 stays Low and 12 gives Normal; from Empty, 7 stays Empty and 8
            // gives Low.
            switch (lastBatteryconditionField)
            {
			case BatteryConditionType.Normal:
                    if (this.lastBattLevelFiled <= BatteryEmptyThreshold)
					{
						this.lastBatteryconditionField = BatteryConditionType.Empty;
						this.OnBatteryLevelWaning(this, this.lastBatteryconditionField);
                    }
                    else if (this.lastBattLevelFiled <= BatteryLowThreshold)
					{
						this.lastBatteryconditionField = BatteryConditionType.Low;
						this.OnBatteryLevelWaning(this, this.lastBatteryconditionField);
					}
					break;
			case BatteryConditionType.Low:
                    if (this.lastBattLevelFiled <= BatteryEmptyThreshold)
					{
						this.lastBatteryconditionField = BatteryConditionType.Empty;
						this.OnBatteryLevelWaning(this, this.lastBatteryconditionField);
                    }
                    else if (this.lastBattLevelFiled > BatteryLowThreshold + BatteryHysteresisWidth)
					{
						this.lastBatteryconditionField = BatteryConditionType.Normal;
						this.OnBatteryLevelWaning(this, this.lastBatteryconditionField);
					}
					break;
			case BatteryConditionType.Empty:
					if (this.lastBattLevelFiled > BatteryLowThreshold + BatteryHysteresisWidth)
					{
						this.lastBatteryconditionField = BatteryConditionType.Normal;
						this.OnBatteryLevelWaning(this, this.lastBatteryconditionField);
                    }
                    else if (this.lastBattLevelFiled > BatteryEmptyThreshold + BatteryHysteresisWidth)
					{
						this.lastBatteryconditionField = BatteryConditionType.Low;
						this.OnBatteryLevelWaning(this, this.lastBatteryconditionField);
                    }
                    else if (this.lastBattLevelFiled < BatteryEmptyThreshold)
					{
						this.OnBatteryLevelWaning(this, this.lastBatteryconditionField);
					}
					break;
            default:
                break;
            }
        }

		#endregion
	}
}
