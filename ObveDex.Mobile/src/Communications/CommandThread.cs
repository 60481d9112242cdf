/*
 * Runs queued sensor commands one at a time on a single background thread, so callers on other
 * threads hand work over and wait on per-command events instead of calling the device themselves.
 * A caller fills a CommandItem with a set or get function, and SetCommand or GetCommand appends it
 * under a lock to the shared static ListData, signals CommandThread's event and then waits on the
 * item's own events until the thread runs or cancels it. The thread takes items from the head of
 * that list and keeps two kinds of state across wake-ups: an open Begin–End group and an ongoing
 * measurement. Set commands that arrive inside a group are postponed or dropped. BaseConstApi
 * supplies the open-connection check both sides rely on, plus battery and property queries, two of
 * which go through the command thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using ObveDex.Mobile.Common;
using Brimeto.Ssi;

namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// Static owner of the worker thread and its wake-up event. Start must have run before commands
    /// are queued, because CommandItem.Start only signals the event when it exists; otherwise the
    /// item stays queued and a waiting caller runs into its timeout.
    /// </summary>
    internal static class CommandThread
    {
        /// <summary>スレッド</summary>
        private static Thread m_Thread;

        /// <summary>スレッド実行のフラグ</summary>
        private static bool m_ThreadStop;

        /// <summary>コネクション変化</summary>
        public static EventHandler<Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs> ConnectionChange;

        /// <summary>オートリセット</summary>
        private static AutoResetEvent m_AutoResetEvent;

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public static void Start()
        {
            // Cleared before the thread is created so that a restart after Abort does not see the
            // old stop request and leave its loop at once.
            m_ThreadStop = false;
            // The event is created lazily and reused across restarts; Abort closes it and nulls
            // the property, so after an Abort this creates a fresh one.
            if (AutoResetEvent == null)
            {
                AutoResetEvent = new AutoResetEvent(false);
            }

            // Reset drops any signal left on a reused event, so the loop's first WaitOne blocks
            // until a command is actually queued.
            AutoResetEvent.Reset();
            // At most one worker is created by this method; a second Start while it runs only
            // refreshes the flag and the event. CommandThreadMain's finally block nulls m_Thread
            // when the loop ends, which lets the next Start create a new thread.
            if (m_Thread == null)
            {
                // メインスレッド
                m_Thread = new Thread(CommandThreadMain);
                // As a background thread it does not keep the process alive while it waits for
                // commands.
                m_Thread.IsBackground = true;
                m_Thread.Priority = ThreadPriority.AboveNormal;
                m_Thread.Start();
            }
        }

        /// <summary>
        /// Aborts this instance.
        /// </summary>
        public static void Abort()
        {
            // The shared queue is emptied first, so the thread, once woken below, finds nothing to
            // run, and callers still waiting on queued items run into their timeouts.
            CommandItem.ListData.Clear();
            m_ThreadStop = true;
            if (m_Thread != null)
            {
                // スレッド停止: the runtime has no Thread.Abort, so the thread is woken to see the
                // stop flag and given a moment to end before its event is closed.
                Thread thread = m_Thread;
                AutoResetEvent?.Set();
                // Join waits at most SetTimeOut, 1000 ms; after that m_Thread is cleared whether
                // or not the thread has ended, for example when a device call is still running.
                thread.Join(CommandItem.SetTimeOut);
                m_Thread = null;
            }

            if (AutoResetEvent != null)
            {
                // Closing and nulling the event makes the next Start create a new one, and until
                // then CommandItem.Start returns false because there is nothing to signal.
                AutoResetEvent.Close();
                AutoResetEvent = null;
            }
        }

        /// <summary>
        /// メイン処理
        /// </summary>
        private static void CommandThreadMain()
        {
            try
            {
                // The device is captured once per thread run: the total-station sensor if
                // SensorDataTS holds one, otherwise the GNSS one. A sensor connected later is only
                // used after the thread is stopped and started again.
                ISensor sensor = SensorDataTS.GetInstance().Sensor;
                if (sensor == null)
                {
                    sensor = SensorDataGNSS.GetInstance().Sensor;
                }

                // These four locals carry state between wake-ups and are passed by ref. nextID is
                // the CommandID of the open Begin–End group, or None when no group is open.
                // listDelay holds set commands postponed during a group. beginEndFlag marks an
                // open group, and beginMeasureFlag marks a measurement started by MeasureStart and
                // not yet cancelled.
                CommandItem.ID nextID = CommandItem.ID.None;
                List<CommandItem> listDelay = new List<CommandItem>();
                bool beginEndFlag = false;
                bool beginMeasureFlag = false;
                // m_ThreadStop is set by Abort and by the connection-loss paths in DoInThread and
                // DoInThread_Normal. It is tested only after a full pass, so the pass in progress
                // always finishes first.
                while (!m_ThreadStop)
                {
                    // Blocks until a caller queues a command or the thread signals itself to
                    // continue. Outside a group a pass handles one item; inside a group it handles
                    // a snapshot of the whole queue. The thread then sleeps again.
                    AutoResetEvent.WaitOne();
                    AutoResetEvent.Reset();

                    // メイン処理
                    List<CommandItem> list = CommandItem.ListData;
                    // ListData is read on every pass, so a list assigned through the ListData
                    // setter is picked up. The same instance is shared with callers that append to
                    // it under CommandItem.lockObject. The boolean result of DoInThread is not
                    // used here.
                    DoInThread(sensor, ref list, ref listDelay, ref nextID, ref beginEndFlag, ref beginMeasureFlag);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // スレッドがＡｂｏｒｔした時は何もしない
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // スレッドの終
                if (m_Thread != null)
                {
                    // Clearing the reference after any exit, including one through the catch
                    // blocks that swallow every exception, lets the next Start create a new
                    // worker; Abort also nulls it, so either side may do it first.
                    m_Thread = null;
                }
            }
        }

        /// <summary>
        /// スレッド内で動作させる
        /// </summary>
        /// <param name="sensor">デバイス名</param>
        /// <param name="list">処理のリスト</param>
        /// <param name="listDelay">指定の処理を遅延させる場合の処理のリスト</param>
        /// <param name="nextID">Nextで動作させる項目</param>
        /// <param name="beginEndFlag">測定操作 Begin～Endのフラグ</param>
        /// <param name="beginMeasureFlag">測定中のフラグ</param>
        /// <returns>true if [do in thread] [the specified sensor]; otherwise, false.</returns>
        private static bool DoInThread(ISensor sensor, ref List<CommandItem> list, ref List<CommandItem> listDelay, ref CommandItem.ID nextID, ref bool beginEndFlag, ref bool beginMeasureFlag)
        {
            // Nothing is processed while the captured sensor is not open. The queued items stay in
            // the list and their callers wait until they time out. The method returns false in
            // that case and on the failure paths below, and true after a normal pass.
            if (BaseConstApi.CheckInstance(sensor) && list != null)
            {
                WriteLineFunctions("遅延:", listDelay);
                WriteLineFunctions("配列:", list);

                // Inside a Begin–End group the pass walks the queue from its head: each handled
                // item is removed, so the next one moves to index 0. count is taken once, so items
                // appended during the pass wait for the next wake-up. Example with nextID Turn and
                // a queue of [get item, Set Flip, End Turn, Set X]: the get item runs, Flip is
                // postponed, the End runs and closes the group, and X is left queued.
                if (beginEndFlag)
                {
                    // Begin～Endの場合
                    int index = 0;
                    for (int i = 0, count = list.Count; i < count; i++)
                    {
                        // GetCommandItem returns null once the list has shrunk below index, for
                        // example after another thread cleared ListData; such iterations do
                        // nothing.
                        CommandItem data = CommandItem.GetCommandItem(index, list);
                        if (data != null)
                        {
                            if (data.OnGetFunction != null)
                            {
                                // Get系の場合
                                if (data.CommandID == nextID)
                                {
                                    // A get item carrying the group's own ID is not sent.
                                    // Cancelling releases its waiter, who then gets the default
                                    // value because no result was stored. Get items with other IDs
                                    // run normally during a group.
                                    data.CancelInThread();
                                }
                                else
                                {
                                    // A failed get counts as fatal only when the connection is no
                                    // longer open; while it stays open the item is simply removed
                                    // below.
                                    if (data.DoInThread() == false)
                                    {
                                        //ログインキャンセル等通信切断
                                        if (BaseConstApi.Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Open)
                                        {
                                            // This connection-loss path is repeated in the End
                                            // branch and in DoInThread_Normal. It drops the whole
                                            // queue and tells the loop to stop, and listeners get
                                            // a Failed state with a null sender. The 1 ms sleep
                                            // gives up the time slice before returning.
                                            CommandItem.ListData.Clear();
                                            m_ThreadStop = true;
                                            if (ConnectionChange != null)
                                            {
                                                ConnectionChange(null, new Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs(null, Brimeto.Ssi.Connection.ConnectionState.Failed));
                                            }
                                            System.Threading.Thread.Sleep(1);
                                            return false;
                                        }
                                    }
                                }
                                // Handled get items leave the head of the list whether they ran or
                                // were cancelled.
                                CommandItem.RemoveList(index, ref list);
                            }
                            else if (data.OnSetFunction != null)
                            {
                                // Only an End whose ID matches the open group closes it. An End
                                // with another ID is cancelled like any other set item and may be
                                // postponed by IsAddDelayList.
                                if (data.CommandAttribute == CommandItem.Attribute.End && data.CommandID == nextID)
                                {
                                    // 前の情報が必要な場合
                                    bool flag = data.DoInThread();
                                    // Same connection-loss handling as for get items, applied here
                                    // to the closing End.
                                    if (flag == false && BaseConstApi.Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Open)
                                    {
                                        //ログインキャンセル等通信切断
                                        CommandItem.ListData.Clear();
                                        m_ThreadStop = true;
                                        if (ConnectionChange != null)
                                        {
                                            ConnectionChange(null, new Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs(null, Brimeto.Ssi.Connection.ConnectionState.Failed));
                                        }
                                        System.Threading.Thread.Sleep(1);
                                        return false;
                                    }
                                    // The group closes even when the End failed while still
                                    // connected, so later set items are no longer cancelled.
                                    CommandItem.RemoveList(index, ref list);
                                    beginEndFlag = false;
                                    nextID = CommandItem.ID.None;
                                    // Because the group is already closed, a StartSurvey End that
                                    // fails while connected clears the queue, reports state Open
                                    // and returns. The self-signal gives one more wake-up, which
                                    // finds the queue empty.
                                    if (!flag && data.CommandID == CommandItem.ID.StartSurvey)
                                    {
                                        //観測開始時にtrmファイルのオープンに失敗した場合
                                        CommandItem.ListData.Clear();
                                        AutoResetEvent.Set();
                                        if (ConnectionChange != null)
                                        {
                                            // コネクション変更
                                            ConnectionChange(null, new Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs(null, Brimeto.Ssi.Connection.ConnectionState.Open));
                                        }
                                        return false;
                                    }
                                    // Both branches signal and break in the same way. The
                                    // self-signal makes the next pass, now outside the group, run
                                    // the postponed listDelay items even when the queue is empty.
                                    if (list.Count == 0)
                                    {
                                        AutoResetEvent.Set();
                                        break;
                                    }
                                    // The items that came after the End are left for the next
                                    // wake-up, now outside the group.
                                    AutoResetEvent.Set();
                                    break;
                                }
                                else
                                {
                                    // キャンセル要求
                                    data.CancelInThread();
                                    // The item is cancelled before it is postponed, so its
                                    // caller's SetCommand returns true right away, and the same
                                    // item later runs from listDelay with no one waiting on it.
                                    // Example with nextID Turn: a Reticle item is kept and a
                                    // JoystickStart item is discarded.
                                    if (IsAddDelayList(data, nextID))
                                    {
                                        // 遅延処理に組み込み
                                        listDelay.Add(data);
                                        WriteLineDelay("遅延登録", data);
                                    }
                                    else
                                    {
                                        // 遅延処理は除く
                                        WriteLineDelay("破棄処理", data);
                                    }
                                    // Postponed or discarded, the item leaves the queue now, and
                                    // only listDelay keeps a reference to it.
                                    CommandItem.RemoveList(index, ref list);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // 遅延処理
                    int index = 0;
                    // Outside a group, postponed items come first, one from listDelay per pass.
                    // The queue is only touched when this call returns false: when listDelay is
                    // empty, or when its item failed on StartSurvey or lost the connection. A
                    // postponed Begin item opens a new group through beginEndFlag.
                    if (DoInThread_Normal(index, ref listDelay, ref beginEndFlag, ref nextID, ref beginMeasureFlag))
                    {
                        if (listDelay.Count > 0 || list.Count > 0)
                        {
                            // The thread signals itself again because a wake-up has been consumed
                            // and more postponed or queued work remains.
                            AutoResetEvent.Set();  //続けて遅延処理があれば
                        }
                        return true;
                    }

                    // 通常処理
                    if (DoInThread_Normal(index, ref list, ref beginEndFlag, ref nextID, ref beginMeasureFlag))
                    {
                        // One queued item is handled per wake-up, and the self-signal keeps the
                        // loop draining the queue without another caller having to signal it.
                        if (list.Count > 0)
                        {
                            AutoResetEvent.Set();  //続けて通常処理があれば
                        }
                        return true;
                    }
                }
                // Reached when both calls returned false, for example when both lists were empty;
                // the loop then waits for the next signal.
                return true;
            }
            return false;
        }

        /// <summary>
        /// つ通常処理のDoInThread
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="list">The list.</param>
        /// <param name="beginEndFlag">測定操作 Begin～Endのフラグ</param>
        /// <param name="nextID">Nextで動作させる項目</param>
        /// <param name="beginMeasureFlag">測定開始のフラグ</param>
        /// <returns>true if [do in thread normal] [the specified index]; otherwise, false.</returns>
        private static bool DoInThread_Normal(int index, ref List<CommandItem> list, ref bool beginEndFlag, ref CommandItem.ID nextID, ref bool beginMeasureFlag)
        {
            // Handles exactly one item, the one at index, which is always 0 when called from
            // DoInThread. Group and measurement state are recorded before the item runs. Returns
            // true when the item was removed, and false when the list was empty or a StartSurvey
            // or connection failure ended the pass.
            CommandItem data = CommandItem.GetCommandItem(index, list);
            bool updateDisplayflag = false;
            if (data != null)
            {
                // デバイスが存在する場合
                if (data.OnSetFunction != null)
                {
                    // A Begin item opens a group keyed by its own CommandID. The Begin itself
                    // still runs below, and if it fails the flag is cleared again, so the group
                    // never takes effect.
                    if (data.CommandAttribute == CommandItem.Attribute.Begin)
                    {
                        // Begin～Endの始めが来た場合
                        beginEndFlag = true;
                        nextID = data.CommandID;
                    }
                    // The measurement checks require Attribute.Normal, so a MeasureStart or
                    // MeasureCancel sent as Begin or End does not change beginMeasureFlag.
                    if (data.OnSetFunction != null
                    && data.CommandAttribute == CommandItem.Attribute.Normal
                    && data.CommandID == CommandItem.ID.MeasureStart)
                    {
                        // 測定開始が来た場合
                        beginMeasureFlag = true;
                    }
                    if (data.OnSetFunction != null
                    && data.CommandAttribute == CommandItem.Attribute.Normal
                    && data.CommandID == CommandItem.ID.MeasureCancel)
                    {
                        // 測定キャンセルが来た場合
                        beginMeasureFlag = false;
                    }

                    // 測定中＆スティックモデイルの情報取得はキャンセルする
                    if (data.OnSetFunction != null
                    && data.CommandAttribute == CommandItem.Attribute.Normal
                    && data.CommandID == CommandItem.ID.UpdateDisplay
                    && beginMeasureFlag)
                    {
                        // While measuring, a Normal UpdateDisplay set item is not sent.
                        // DoInThread(false) skips OnSetFunction but still signals completion, so
                        // the caller sees success, and updateDisplayflag stops the call below from
                        // running the item.
                        updateDisplayflag = true;
                        data.DoInThread(false);
                    }
                }
                // A failed item that is not StartSurvey and whose connection is still open is
                // removed like a successful one, without a retry.
                if (!updateDisplayflag && !data.DoInThread())
                {
                    if (data.CommandAttribute == CommandItem.Attribute.Begin)
                    {
                        //Begin時の処理に失敗したらフラグを折る
                        beginEndFlag = false;
                    }
                    // The item is not removed here, but list.Clear() empties whichever list was
                    // passed in, listDelay or the queue, and ListData is cleared as well. State
                    // Open is reported rather than Failed, and m_ThreadStop stays false, so the
                    // thread keeps running.
                    if (data.CommandID == CommandItem.ID.StartSurvey)
                    {
                        //観測開始時にtrmファイルのオープンに失敗した場合
                        list.Clear();
                        CommandItem.ListData.Clear();
                        AutoResetEvent.Set();
                        if (ConnectionChange != null)
                        {
                            // コネクション変更
                            ConnectionChange(null, new Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs(null, Brimeto.Ssi.Connection.ConnectionState.Open));
                        }
                        return false;
                    }

                    // The connection state comes from BaseConstApi.Sensor, not from the sensor the
                    // thread captured.
                    if (BaseConstApi.Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Open)
                    {
                        // ログインキャンセル等通信切断
                        CommandItem.ListData.Clear();
                        m_ThreadStop = true;
                        if (ConnectionChange != null)
                        {
                            ConnectionChange(null, new Brimeto.Ssi.Connection.ConnectionStateChangedEventArgs(null, Brimeto.Ssi.Connection.ConnectionState.Failed));
                        }
                        System.Threading.Thread.Sleep(1);
                        return false;
                    }
                }
                // Successful items and tolerated failures leave the list here.
                CommandItem.RemoveList(index, ref list);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 遅延処理への登録に値するか判断する
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="nextID">The next identifier.</param>
        /// <returns>遅延してもいいのならtrue, 遅延は除く false</returns>
        private static bool IsAddDelayList(CommandItem data, CommandItem.ID nextID)
        {
            // Decides what happens to a set item cancelled inside a group: true puts it in
            // listDelay to run after the End, false discards it. Items without a set function are
            // never postponed. Example with nextID Turn: Reticle, StartPositioning and Flip are
            // kept, while JoystickStart, JoystickStop and TrackingStart are dropped. Another Turn
            // item is also dropped because it matches the open group.
            if (data != null && data.OnSetFunction != null)
            {
                if (data.CommandID == CommandItem.ID.JoystickStart
                || data.CommandID == CommandItem.ID.JoystickStop)
                {
                    // ジョイステックの場合false
                    return false;
                }
                else if (data.CommandID == CommandItem.ID.Reticle)
                {
                    // ジョイステックで移動したレティクルの戻し位置などはtrueを返す
                    return true;
                }
                else if (data.CommandID == CommandItem.ID.TrackingStart)
                {
                    // トラッキングスタートの場合false
                    return false;
                }
                else if (data.CommandID == CommandItem.ID.StartPositioning)
                {
                    // ポジショニング開始の場合はtrueを返す
                    return true;
                }
                else
                {
                    return !(data.CommandID == nextID);
                }
            }
            return false;
        }

        private static bool WriteLineFunctions(string input, List<CommandItem> list)
        {
            return false;
        }

        private static bool WriteLineDelay(string input, CommandItem data)
        {
            return false;
        }

        /// <summary>
        /// Public handle to the worker's wake-up event. CommandItem.Start signals it to announce
        /// queued work, the worker signals itself to continue, and Abort closes it and sets it to
        /// null.
        /// </summary>
        public static AutoResetEvent AutoResetEvent
        {
            get { return m_AutoResetEvent; }
            set { m_AutoResetEvent = value; }
        }
    }
    /// <summary>
    /// A single queued request together with its three events, plus static members holding the
    /// shared queue that every request passes through. An instance is set up with SetFunction or
    /// GetFunction and submitted with SetCommand or GetCommand. The worker then calls DoInThread or
    /// CancelInThread on it and removes it from the queue.
    /// </summary>
    internal class CommandItem
    {
        /// <summary>
        /// 待ち時間
        /// </summary>
        public static readonly int SetTimeOut = 1000;

        /// <summary>
        /// Serializes the appends made by callers in AddList and AddRangeList with the worker's
        /// removals in RemoveList on the shared queue.
        /// </summary>
        internal static readonly object lockObject = new object();

        /// <summary>
        /// Command属性
        /// </summary>
        public enum Attribute
        {
            /// <summary>標準</summary>
            Normal = 0,

            /// <summary>開始</summary>
            Begin = 1,

            /// <summary>終了</summary>
            End = 2
        }

        /// <summary>
        /// Commandの種類
        /// </summary>
        public enum ID
        {
            /// <summary>設定なし</summary>
            None,
            /// <summary>ターン</summary>
            Turn,
            /// <summary>フリップ</summary>
            Flip,
            /// <summary>ジョイスティック始動</summary>
            JoystickStart,
            /// <summary>ジョイスティック停止</summary>
            JoystickStop,
            /// <summary>目標を探す</summary>
            Search,
            /// <summary>追尾開始</summary>
            TrackingStart,
            /// <summary>追尾停止</summary>
            TrackingStop,
            /// <summary>追尾キャンセル</summary>
            TrackingCancel,
            /// <summary>レティクル</summary>
            Reticle,
            /// <summary>測定開始</summary>
            MeasureStart,
            /// <summary>測定停止</summary>
            MeasureStop,
            /// <summary>測定キャンセル</summary>
            MeasureCancel,
            /// <summary>表示更新</summary>
            UpdateDisplay,
            /// <summary>表示更新(前後反転時)</summary>
            Face2Update,
            /// <summary>ターゲット一覧</summary>
            Target,
            /// <summary>同時観測リクエスト（GNSSからTSへ）</summary>
            StartRTKBaseSurvey,
            /// <summary>トータルステーションからの観測開始合図</summary>
            StartSurvey,
            /// <summary>トータルステーションからの観測終了合図</summary>
            EndSurvey,
            /// <summary>GNSS位置決め開始</summary>
            StartPositioning,
            /// <summary>GNSS位置決め停止</summary>
            StopPositioning,
            /// <summary>GNSS衛星マスク設定</summary>
            SetSatelliteMask,
            /// <summary>GNSS衛星情報ストリーミング</summary>
            StartSatelliteStreaming,
            /// <summary>GNSS衛星情報ストリーミング終了</summary>
            StopSatelliteStreaming,
            /// <summary>TS/国土GNSSリセット</summary>
            SetReset,
            /// <summary>傾斜計キャリブレーション開始</summary>
            StartCalibration,
            /// <summary>傾斜計キャリブレーション確定</summary>
            ConfirmCalibration,
            /// <summary>傾斜計キャリブレーション失敗</summary>
            CancelCalibration,
            /// <summary>GNSS傾斜計情報ストリーミング開始</summary>
            StartStreamingTiltValues,
            /// <summary>GNSS傾斜計情報ストリーミング終了</summary>
            StopStreamingTiltValues,
            /// <summary>IMU傾斜計情報ストリーミング開始</summary>
            StartStreamingImuData,
            /// <summary>IMU傾斜計情報ストリーミング終了</summary>
            StopStreamingImuData,
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandItem()
        {
            // All three events start unsignaled. AutoResetEvent reports that the worker finished
            // or cancelled the item, and AutoResetEventForGet reports that a get result is ready.
            // AutoResetEventBlock is signaled at the start of every run, every cancel and every
            // wait.
            AutoResetEvent = new AutoResetEvent(false);
            AutoResetEventForGet = new AutoResetEvent(false);
            AutoResetEventBlock = new AutoResetEvent(false);
        }

        /// <summary>コマンド属性</summary>
        private Attribute m_CommandAttribute = (Attribute)(-1);

        /// <summary>
        /// 設定の処理
        /// </summary>
        /// <typeparam name="T">パラメータ型</typeparam>
        /// <param name="sensor">デバイス</param>
        /// <param name="input">パラメータ</param>
        /// <param name="function">実行内容</param>
        public void SetFunction<T>(ISensor sensor, T input, Func<CommandItem, bool> function)
        {
            // SetCommand checks that the sensor stored here is open, while the worker only checks
            // the sensor it captured before running the item. Once OnSetFunction is assigned this
            // is a set item. DoInThread and the worker test it before OnGetFunction, so an item
            // with both functions is handled as a set.
            Sensor = sensor;
            ObjectInput = input;
            OnSetFunction = function;
        }

        /// <summary>
        /// 取得の処理
        /// </summary>
        /// <param name="sensor">デバイス</param>
        /// <param name="function">実行内容</param>
        public void GetFunction(ISensor sensor, Func<CommandItem, object> function)
        {
            // This overload stores no input, so GetInput returns the caller's default for such an
            // item unless an earlier call stored one.
            Sensor = sensor;
            OnGetFunction = function;
        }

        /// <summary>
        /// 取得の処理
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sensor">デバイス</param>
        /// <param name="input">パラメータ</param>
        /// <param name="function">実行内容</param>
        public void GetFunction<T>(ISensor sensor, T input, Func<CommandItem, object> function)
        {
            Sensor = sensor;
            ObjectInput = input;
            OnGetFunction = function;
        }

        /// <summary>
        /// この項目をスレッド上で行う
        /// </summary>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool DoInThread()
        {
            // Runs with mode true, so the set or get function is actually called.
            return DoInThread(true);
        }

        /// <summary>
        /// この項目をスレッド上で行う
        /// </summary>
        /// <param name="mode">Set時もGet系の情報も取得する場合true、不定期に行うGet系の情報取得はfalse</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool DoInThread(bool mode)
        {
            // Runs the item's function on the calling thread, which is the worker, and then
            // signals completion. The single-pass for loop exists so that each branch can break
            // past the other one. With mode false neither function is called: a set item keeps
            // result true, and a get item only signals AutoResetEventForGet, without storing a new
            // result.
            AutoResetEventBlock.Set();
            bool result = true;
            for (int i = 0; i < 1; ++i)
            {
                try
                {
                    if (OnSetFunction != null)
                    {
                        if (mode)
                        {
                            result = OnSetFunction(this);
                        }
                        break;
                    }
                    if (OnGetFunction != null)
                    {
                        if (mode)
                        {
                            ObjectResult = OnGetFunction(this);
                        }
                        // AutoResetEventForGet is signaled only after ObjectResult has been
                        // stored, which is what lets GetCommand read the result as soon as
                        // WaitOneForGet returns.
                        if (AutoResetEventForGet != null)
                        {
                            AutoResetEventForGet.Set();
                        }
                        break;
                    }
                }
                catch (Brimeto.Ssi.NotConnectedException notConnectEx)
                {
                    // For the library exceptions handled from here down to SensorException, the
                    // message is shown and result keeps its value, which is still true when
                    // OnSetFunction threw before returning. For a get item AutoResetEventForGet is
                    // not signaled, so GetCommand times out and returns its default.
                    MesBox.ShowUnexpected(notConnectEx); //今はさせてはいけない接続が切れた状態での動作
                }
                catch (Brimeto.Ssi.SensorBusyException sensorBusyEx)
                {
                    MesBox.ShowUnexpected(sensorBusyEx); // GNSS位置決め開始がセンサービジーエラーった場合(ストリーム中の場合)
                }
                catch (Brimeto.Ssi.OperationNotSupportedException notSupportedEx)
                {
                    MesBox.ShowUnexpected(notSupportedEx); //サポートしていない機能を指定された場合に発生するエラー
                }
                catch (Brimeto.Ssi.OperationTimeoutException timeOutEx)
                {
                    MesBox.ShowUnexpected(timeOutEx); //GNSSから衛星ストリーミング再設定で発生する事がある, ただし未だ発生した事がない
                }
                catch (Brimeto.Ssi.DriverException drvEx)
                {
                    MesBox.ShowUnexpected(drvEx);
                }
                catch (Brimeto.Ssi.SensorException sensorEx)
                {
                    MesBox.ShowUnexpected(sensorEx);
                }
                catch (Brimeto.Ssi.SsiException ssiEx)
                {
                    // An SsiException not handled by the clauses above returns false at once,
                    // before the completion signal below, so a SetCommand waiter for this item
                    // runs into its timeout.
                    MesBox.ShowUnexpected(ssiEx);
                    return false;
                }
                catch (System.Exception ex)
                {
                    // Any other exception makes the result false, and the completion signal below
                    // is still given.
                    MesBox.ShowUnexpected(ex);
                    WhenException();
                    result = false;
                }
            }
            // Completion is signaled on every path except the SsiException return, releasing the
            // caller blocked in WaitOne.
            if (AutoResetEvent != null)
            {
                AutoResetEvent.Set();
            }
            return result;
        }

        private static bool WhenException()
        {
            return true;
        }

        /// <summary>
        /// この項目のスレッド上の動作を取り消す
        /// </summary>
        public void CancelInThread()
        {
            // Releases everyone waiting on this item without running it. A get waiter wakes with
            // ObjectResult unset and falls back to its default value, and a set waiter gets true
            // from SetCommand. The worker uses this for items it skips inside a Begin–End group.
            AutoResetEventBlock.Set();
            try
            {
                if (this.OnGetFunction != null && AutoResetEventForGet != null)
                {
                    AutoResetEventForGet.Set();
                }
            }
            catch (System.Exception)
            {
                WhenException();
            }
            if (this.AutoResetEvent != null)
            {
                this.AutoResetEvent.Set();
            }
        }

        /// <summary>
        /// set系の情報を送信
        /// </summary>
        /// <param name="type">コマンドの属性</param>
        /// <param name="commandID">要求項目</param>
        /// <param name="millisecondsTimeout">スレッドのタイムアウト時間</param>
        /// <param name="waitOne">trueならスレッド終了まで待機する、falseは待機しない</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool SetCommand(Attribute type, CommandItem.ID commandID, int millisecondsTimeout, bool waitOne)
        {
            // Attribute and ID are set before the item becomes visible in the queue, because the
            // worker reads them as soon as it wakes.
            this.CommandAttribute = type;
            this.CommandID = commandID;
            // Nothing is queued when the item's Sensor is missing or not open; the method then
            // returns false without waiting.
            if (BaseConstApi.CheckInstance(Sensor) && AddList(this, ref m_ListData))
            {
                // The result of Start is ignored. If CommandThread has no event, the item stays
                // queued, and a waiting call times out after millisecondsTimeout.
                Start();
                if (waitOne)
                {
                    // A timeout also clears the whole shared queue (see the static WaitOne),
                    // dropping other callers' requests too. With waitOne false the method returns
                    // true as soon as the item is queued.
                    if (!this.WaitOne(millisecondsTimeout))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// コマンドスレッド呼び出し
        /// </summary>
        /// <param name="data">追加するコマンド</param>
        /// <param name="listData">既にスレッドが保有しているコマンド</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        private static bool AddList(CommandItem data, ref List<CommandItem> listData)
        {
            // Creating the list when it is null keeps the shared field usable after ListData has
            // been set to null. The append happens under lockObject so it does not interleave with
            // the worker's removals.
            if (listData == null)
            {
                listData = new List<CommandItem>();
            }
            if (data != null)
            {
                lock (lockObject)
                {
                    listData.Add(data);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        private bool Start()
        {
            // Only signals the worker and does not create a thread, so CommandThread.Start must
            // already have run.
            if (CommandThread.AutoResetEvent != null)
            {
                CommandThread.AutoResetEvent.Set();
                return true;
            }
            return false;
        }

        /// <summary>
        /// WaitHandle.WaitOne（指定した時間 Signaled 状態を待機し、派生クラスが System.Threading.WaitHandle からシグナルを受け取る場合は true、受け取らない場合は false）
        /// </summary>
        /// <param name="millisecondsTimeout">true の場合は無限に待機します。</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        private bool WaitOne(int millisecondsTimeout)
        {
            AutoResetEvent autoResetEvent = this.AutoResetEvent;
            AutoResetEvent autoResetEventBlock = this.AutoResetEventBlock;
            return WaitOne(millisecondsTimeout, ref autoResetEvent, ref autoResetEventBlock, string.Empty);
        }

        /// <summary>
        /// WaitHandle.WaitOne（指定した時間 Signaled 状態を待機し、派生クラスが System.Threading.WaitHandle からシグナルを受け取る場合は true、受け取らない場合は false）
        /// </summary>
        /// <param name="millisecondsTimeout">true の場合は無限に待機します。</param>
        /// <param name="autoResetEvent">オートリセット変数</param>
        /// <param name="autoResetEventBlock">オートリセットブロック変数</param>
        /// <param name="data">エラー時にログに記載する詳細情報</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        private static bool WaitOne(int millisecondsTimeout, ref AutoResetEvent autoResetEvent, ref AutoResetEvent autoResetEventBlock, string data)
        {
            autoResetEventBlock.Set();
            if (autoResetEvent != null)
            {
                // Waits up to millisecondsTimeout ms, with exitContext false. On timeout the
                // entire ListData is cleared, not only this item. Example: a SetCommand using the
                // 1000 ms default whose item sits behind a slow command drops its own command and
                // every other pending one after one second.
                if (!autoResetEvent.WaitOne(millisecondsTimeout, false))
                {
                    autoResetEvent.Reset();
                    ListData.Clear();
                    return false;
                }
                // Reset after a successful wait also clears any signal that arrived in the
                // meantime, such as a second Set when a postponed item runs after having been
                // cancelled.
                autoResetEvent.Reset();
                return true;
            }
            return false;
        }

        /// <summary>
        /// set系の情報を送信し、終了まで待つ
        /// </summary>
        /// <param name="type">コマンドの属性</param>
        /// <param name="commandID">要求項目</param>
        /// <param name="millisecondsTimeout">スレッドのタイムアウト時間</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool SetCommand(Attribute type, CommandItem.ID commandID, int millisecondsTimeout)
        {
            return SetCommand(type, commandID, millisecondsTimeout, true);
        }

        /// <summary>
        /// set系の情報を送信し、終了まで待つ
        /// 標準の時間で返す
        /// </summary>
        /// <param name="type">コマンドの属性</param>
        /// <param name="commandID">要求項目</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool SetCommand(Attribute type, CommandItem.ID commandID)
        {
            // Uses SetTimeOut, 1000 ms, and waits for completion.
            return SetCommand(type, commandID, SetTimeOut);
        }

        /// <summary>
        /// set系の情報を送信し、終了まで待つ
        /// 通常の情報を送信する
        /// </summary>
        /// <param name="millisecondsTimeout">スレッドのタイムアウト時間</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool SetCommand(int millisecondsTimeout)
        {
            // Sends the item as Normal with ID None, so none of the worker's ID-based group or
            // measurement checks match it.
            return SetCommand(Attribute.Normal, ID.None, millisecondsTimeout);
        }

        /// <summary>
        /// set系の情報を送信し、終了まで待つ
        /// 通常の情報を送信する
        /// 標準の時間で返す
        /// </summary>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool SetCommand()
        {
            return SetCommand(Attribute.Normal, ID.None);
        }

        /// <summary>
        /// set系の情報を送信し、終了まで待つ
        /// 通常の情報を送信する
        /// 標準の時間で返す
        /// </summary>
        /// <param name="waitOne">trueならスレッド終了まで待機する、falseは待機しない</param>
        public bool SetCommand(Attribute type, CommandItem.ID commandID, bool waitOne)
        {
            // Like the four-argument overload, but with the timeout fixed at SetTimeOut.
            return SetCommand(type, commandID, SetTimeOut, waitOne);
        }

        /// <summary>
        /// 新規追加機能（リフレクタ連続観測用メソッド）
        /// set系の情報を送信し、終了まで待つ
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="millisecondsTimeout">スレッドのタイムアウト時間</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        public bool SetCommand(List<CommandItem> list, int millisecondsTimeout, bool waitOne)
        {
            // Queues a batch with AddRangeList and waits on this instance's own completion event.
            // It therefore returns true once the worker has run or cancelled this instance, which
            // must be in the batch or already queued. The batch items keep their earlier attribute
            // and ID; the defaults are an attribute matching no named member and ID None.
            if (BaseConstApi.CheckInstance(Sensor))
            {
                AddRangeList(list, ref m_ListData);
                Start();
                if (waitOne)
                {
                    if (!this.WaitOne(millisecondsTimeout))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 新規追加機能（リフレクタ連続観測用メソッド）
        /// リストの要素を繋げる
        /// </summary>
        /// <param name="list">The list.</param> 
        /// <param name="listData">既にスレッドが保有しているコマンド</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        private static bool AddRangeList(List<CommandItem> list, ref List<CommandItem> listData)
        {
            if (listData == null)
            {
                listData = new List<CommandItem>();
            }
            // A null batch adds nothing and returns false, while an empty one still returns true.
            if (list != null)
            {
                lock (lockObject)
                {
                    listData.AddRange(list);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// get系の情報を送信し、終了まで待つ
        /// </summary>
        /// <typeparam name="TResult">返り値の型</typeparam>
        /// <param name="type">コマンドの属性</param>
        /// <param name="commandID">要求項目</param>
        /// <param name="defaultValue">異常時に返す値</param>
        /// <returns>返り値の型</returns>
        public TResult GetCommand<TResult>(Attribute type, CommandItem.ID commandID, TResult defaultValue)
        {
            // Waits in two steps, each fixed at 1000 ms whatever SetTimeOut is: first on
            // AutoResetEventForGet, signaled once ObjectResult is stored, then on the completion
            // event. If the second wait times out, the result already read is discarded and
            // defaultValue is returned.
            this.CommandAttribute = type;
            this.CommandID = commandID;
            // Example: GetBatteryLevel on a sensor that is not open fails this check and returns
            // defaultValue 0 without queueing anything.
            if (BaseConstApi.CheckInstance(Sensor) && AddList(this, ref m_ListData))
            {
                Start();
                if (WaitOneForGet(1000))
                {
                    // The unboxing cast in GetResult needs the exact boxed type, so the boxed uint
                    // from GetBatteryInUseInThread can only be read as uint; asking for int throws
                    // InvalidCastException.
                    TResult result = GetResult<TResult>(defaultValue);
                    if (!this.WaitOne(1000))
                    {
                        return defaultValue;
                    }
                    return result;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// WaitHandle.WaitOne（指定した時間 Signaled 状態を待機し、派生クラスが System.Threading.WaitHandle からシグナルを受け取る場合は true、受け取らない場合は false）
        /// </summary>
        /// <param name="millisecondsTimeout">true の場合は無限に待機します。</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> otherwise.</returns>
        private bool WaitOneForGet(int millisecondsTimeout)
        {
            // The same static wait as WaitOne, but on the event that reports a stored get result;
            // a timeout here clears the shared queue in the same way.
            AutoResetEvent autoResetEvent = this.AutoResetEventForGet;
            AutoResetEvent autoResetEventBlock = this.AutoResetEventBlock;
            return WaitOne(millisecondsTimeout, ref autoResetEvent, ref autoResetEventBlock, string.Empty);
        }

        /// <summary>
        /// get系の情報を送信し、終了まで待つ
        /// </summary>
        /// <typeparam name="TResult">返り値の型</typeparam>
        /// <param name="defaultValue">異常時に返す値</param>
        /// <returns>返り値の型</returns>
        public TResult GetCommand<TResult>(TResult defaultValue)
        {
            // Sends the item as Normal with ID None and returns defaultValue on any failure or
            // timeout.
            return GetCommand(Attribute.Normal, ID.None, defaultValue);
        }

        /// <summary>
        /// この項目の引数（オブジェクト）を返す
        /// </summary>
        /// <typeparam name="TResult">返り値の型</typeparam>
        /// <param name="defaultValue">対象が存在しない際に返す値</param>
        public TResult GetInput<TResult>(TResult defaultValue)
        {
            // A null input gives defaultValue; otherwise the stored object must cast to TResult,
            // or the cast throws.
            if (ObjectInput == null)
            {
                return defaultValue;
            }
            return (TResult)ObjectInput;
        }

        /// <summary>
        /// この項目の処理結果を返す
        /// </summary>
        /// <typeparam name="TResult">返り値の型</typeparam>
        /// <param name="defaultValue">処理失敗時に返す値</param>
        public TResult GetResult<TResult>(TResult defaultValue)
        {
            // A get function that returned null, a cancelled item and an item that never ran all
            // yield defaultValue.
            if (ObjectResult == null)
            {
                return defaultValue;
            }
            return (TResult)ObjectResult;
        }

        /// <summary>
        /// この項目の処理結果を設定する
        /// </summary>
        /// <typeparam name="TResult">返り値の型</typeparam>
        /// <param name="value">設定値</param>
        public void SetResult<TResult>(TResult value)
        {
            // Only replaces an existing result; on an item with no stored non-null result the call
            // has no effect.
            if (ObjectResult != null)
            {
                ObjectResult = value;
            }
        }

        /// <summary>
        /// 要求の削除
        /// </summary>
        /// <param name="index">要求リストの数</param>
        /// <param name="list">削除する要素が入った配列</param>
        /// <returns>検索出来た場合 true, それ以外 false</returns>
        public static bool RemoveList(int index, ref List<CommandItem> list)
        {
            // Out-of-range indexes, including any index on an empty list, return false without
            // touching the list.
            if (list != null && 0 <= index && index < list.Count)
            {
                lock (lockObject)
                {
                    list.RemoveAt(index);
                }
                return true;
            }
            return false;
        }

        /// <summary>対象デバイス</summary>
        public ISensor Sensor { get; set; }

        /// <summary>未処理の例外</summary>
        public Exception Exception { get; set; }

        /// <summary>Get取得やSet設定の共通パラメータ</summary>
        private object ObjectInput { get; set; }

        /// <summary>Get取得関数の出力結果</summary>
        private object ObjectResult { get; set; }

        /// <summary>処理スレッドの動作停止用イベント</summary>
        private AutoResetEvent AutoResetEventBlock { get; set; }

        /// <summary>処理スレッド終了通知用イベント</summary>
        private AutoResetEvent AutoResetEvent { get; set; }

        /// <summary>処理スレッド終了通知用イベント</summary>
        private AutoResetEvent AutoResetEventForGet { get; set; }

        /// <summary>GET関数オブジェクト</summary>
        public Func<CommandItem, object> OnGetFunction;

        /// <summary>SET関数オブジェクト</summary>
        public Func<CommandItem, bool> OnSetFunction;

        /// <summary>
        /// コマンドの属性
        /// </summary>
        public CommandItem.Attribute CommandAttribute
        {
            get { return m_CommandAttribute; }
            set { m_CommandAttribute = value; }
        }

        /// <summary>コマンド</summary>
        private CommandItem.ID m_CommandID;

        /// <summary>コマンドID</summary>
        public CommandItem.ID CommandID
        {
            get { return m_CommandID; }
            set { m_CommandID = value; }
        }

        /// <summary>Commandの内容</summary>
        private static List<CommandItem> m_ListData = new List<CommandItem>();

        /// <summary>
        /// Commandの内容
        /// </summary>
        public static List<CommandItem> ListData
        {
            // One static queue shared by every CommandItem and read by CommandThread on each pass.
            // Callers append to it, the worker removes from index 0, and Abort, the failure paths
            // and wait timeouts clear it.
            get { return m_ListData; }
            set { m_ListData = value; }
        }

        /// <summary>
        /// この項目を取得する
        /// </summary>
        /// <param name="index">詳細の要求</param>
        /// <param name="list">詳細の要求のリスト</param>
        /// <returns>該当がある場合は、CommandItem、ない場合はnull</returns>
        public static CommandItem GetCommandItem(int index, List<CommandItem> list)
        {
            // An out-of-range index gives null instead of throwing, which the worker relies on
            // when the list shrinks during a pass.
            if (list != null && 0 <= index && index < list.Count)
            {
                return list[index];
            }
            return null;
        }
    }

     /// <summary>
     /// Static helpers over ISensor. CheckInstance gates both queueing and processing of commands.
     /// The battery getters run through the command thread, while the name, model, serial, firmware
     /// and antenna getters query the sensor on the caller's thread.
     /// </summary>
     public abstract class BaseConstApi
    {
          #region 定数・変数

        /// <summary>シンクオブジェクト</summary>
        protected static object _syncObject = new object();

        /// <summary>終了判定</summary>
        protected static bool _isEnd = false;

        /// <summary>実行結果</summary>
        protected static bool _result = false;

        /// <summary>通信情報 </summary>
        protected static TSControl.TInitializeOrionInfo _CommInfo;

        /// <summary>接続異常時のエラー内容</summary>
        protected static ConnectError m_Error = ConnectError.None;

        /// <summary>通信エラー</summary>
        public enum ConnectError
        {
            /// <summary>エラー無し</summary>
            None,
            /// <summary>接続失敗</summary>
            Fail,
            /// <summary>電池残量低下</summary>
            BatteryLow,
            /// <summary>エラー無し(None)</summary>
            NONE = None,
            /// <summary>
            /// The aliases share the values of None and Fail, so comparing against either name
            /// gives the same result, and a switch cannot list an alias and its original as
            /// separate cases.
            /// </summary>
            noError = None,
            /// <summary>接続失敗(Fail)</summary>
            connectionError = Fail
        }

        /// <summary>キャリブレーション失敗で送出するイベント</summary>
        public static EventHandler OnCalibrationFailed = null;

        #endregion 定数・変数

        #region プロパティ

        /// <summary>
        /// Tempuraが内部で保持しているSensorを取得する
        /// </summary>
        internal static ISensor Sensor
        {
            get
            {
                // The worker's connection-loss checks read ConnectionState from this sensor rather
                // than from the one it captured when it started.
                return SensorManagerCommon.Sensor;
            }
        }

        #endregion プロパティ

        #region メソッド

        /// <summary>
        /// TS,GNSSのインスタンスがあるかどうかの判定
        /// </summary>
        /// <param name="sensor">チェックするデバイス</param>
        /// <returns>インスタンスがあればtrue</returns>
        public static bool CheckInstance(ISensor sensor)
        {
            // Both checks must pass; any state other than Open makes the sensor count as
            // unavailable.
            if (sensor != null)
            {
                if (sensor.ConnectionState == Brimeto.Ssi.Connection.ConnectionState.Open)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 通信手段を取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <param name="connectionType">通信手段</param>
        /// <returns>取得に成功した場合、true</returns>
        public static bool GetConnectionType(ISensor sensor, out Brimeto.Ssi.Connection.ConnectionType connectionType)
        {
            // The out value is first set to a cast of -1, so it holds a defined value even when
            // the method returns false.
            connectionType = (Brimeto.Ssi.Connection.ConnectionType)(-1);
            if (CheckInstance(sensor))
            {
                connectionType = sensor.ConnectionSettings.ConnectionType;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 使用電源を取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <param name="batteryId">使用中の電源(ID)</param>
        /// <returns></returns>
        public static bool GetBatteryInUse(ISensor sensor, out uint batteryId)
        {
            // The query runs on the command thread. batteryId is 0 when the sensor is not open or
            // a wait times out, and the method returns true in every case, so a 0 caused by a
            // failure looks the same as a 0 from the battery branch.
            CommandItem commandItem = new CommandItem();
            commandItem.GetFunction(sensor, GetBatteryInUseInThread);
            batteryId = commandItem.GetCommand<uint>(0u);
            return true;
        }

        /// <summary>
        /// スレッド上で使用電源を返す
        /// </summary>
        /// <param name="data">情報用変数</param>
        /// <returns>使用電源のID</returns>
        private static object GetBatteryInUseInThread(CommandItem data)
        {
            if (data != null)
            {
                // The uint returned is boxed into object, which is why GetCommand must be called
                // with uint.
                return GetBatteryInUseMain(data.Sensor);
            }
            return null;
        }

        /// <summary>
        /// 使用電源を返す
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <returns>使用電源のID</returns>
        private static uint GetBatteryInUseMain(ISensor sensor)
        {
            // The external-power check runs after the internal-battery one and overrides it, so
            // with both sources in a known state the result is 1. The result is also 0 when
            // neither source is known, the power interface is missing or the sensor is not open.
            // Only the first source of each kind is examined.
            uint result = 0;
            if (CheckInstance(sensor))
            {
                Brimeto.Ssi.Interfaces.Power.ISsiPower power = sensor.GetInterface<Brimeto.Ssi.Interfaces.Power.ISsiPower>();
                if (power != null)
                {
                    System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Power.IInternalBattery> internalBattery = power.GetPowerSources<Brimeto.Ssi.Interfaces.Power.IInternalBattery>();
                    if (internalBattery != null && internalBattery.Count() > 0)
                    {
                        if (internalBattery.ElementAt(0).State != Brimeto.Ssi.Interfaces.Power.BatteryState.Unknown)
                        {
                            //0 uiBatteryForTs
                            result = 0;
                        }
                    }

                    System.Collections.Generic.IEnumerable<Brimeto.Ssi.Interfaces.Power.IExternalPower> externalPower = power.GetPowerSources<Brimeto.Ssi.Interfaces.Power.IExternalPower>();
                    if (externalPower != null && externalPower.Count() > 0)
                    {
                        if (externalPower.ElementAt(0).State != Brimeto.Ssi.Interfaces.Power.ExternalPowerState.Unknown)
                        {
                            //1 uiDcVoltageForTs
                            result = 1;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 使用電源の残量を取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <param name="level">使用電源の残量</param>
        /// <returns>取得に成功した場合、true</returns>
        public static bool GetBatteryLevel(ISensor sensor, out uint level)
        {
            // Same pattern as GetBatteryInUse: level is 0 on any failure, and the method still
            // returns true.
            CommandItem commandItem = new CommandItem();
            commandItem.GetFunction(sensor, GetBatteryLevelInThread);
            level = commandItem.GetCommand<uint>(0u);
            return true;
        }

        /// <summary>
        /// スレッド上で使用電源の残量を返す
        /// </summary>
        /// <param name="data">情報用変数</param>
        /// <returns>使用電源の残量</returns>
        private static object GetBatteryLevelInThread(CommandItem data)
        {
            if (data != null)
            {
                return GetBatteryLevelMain(data.Sensor);
            }
            return null;
        }

        /// <summary>
        /// 使用電源の残量を返す
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <returns>使用電源の残量</returns>
        private static uint GetBatteryLevelMain(ISensor sensor)
        {
            uint result = 0;
            if (CheckInstance(sensor))
            {
                Brimeto.Ssi.Interfaces.Power.ISsiPower power = sensor.GetInterface<Brimeto.Ssi.Interfaces.Power.ISsiPower>();
                if (power != null)
                {
                    // A null CurrentPowerSource fails the is test and lands in the else branch, so
                    // it is reported the same way as external power.
                    if (power.CurrentPowerSource is Brimeto.Ssi.Interfaces.Power.IInternalBattery)
                    {
                        Brimeto.Ssi.Interfaces.Power.IBattery internalBattery = (Brimeto.Ssi.Interfaces.Power.IBattery)power.CurrentPowerSource;
                        if (internalBattery != null)
                        {
                            result = (uint)internalBattery.Level;
                        }
                    }
                    else
                    {
                        //外部電源による给電の場合、Level取得できず
                       result = 1000; //100%扱い用 ダミー値
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 機器名を取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <returns>機器名、取得失敗時は空欄</returns>
        public static string GetInstrumentName(ISensor sensor)
        {
            // Runs on the caller's thread without using the command queue; the shared GetProperty
            // returns an empty string when the sensor is not open or the property is missing.
            return GetProperty<Brimeto.Ssi.Interfaces.SensorProperties.ISensorNameProperty, string>(sensor, Brimeto.Ssi.Interfaces.SensorProperties.SensorPropertyType.Name);
        }

        /// <summary>
        /// 機器の機種を取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <returns>機器の機種、取得失敗時は空欄</returns>
        public static string GetInstrumentModel(ISensor sensor)
        {
            return GetProperty<Brimeto.Ssi.Interfaces.SensorProperties.ISensorModelProperty, string>(sensor, Brimeto.Ssi.Interfaces.SensorProperties.SensorPropertyType.Model);
        }

        /// <summary>
        /// プロパティ値を取得する
        /// </summary>
        /// <typeparam name="TSensorProperty"></typeparam>
        /// <typeparam name="T"></typeparam>
        /// <param name="sensor"></param>
        /// <param name="propertyType"></param>
        /// <returns>プロパティ値を取得失敗時は空欄</returns>
        private static string GetProperty<TSensorProperty, T>(ISensor sensor, Brimeto.Ssi.Interfaces.SensorProperties.SensorPropertyType<TSensorProperty> propertyType)
             where TSensorProperty : class, Brimeto.Ssi.Interfaces.SensorProperties.ISensorProperty<T>
        {
            // Formats the value with ToString, which for string properties returns the value
            // itself.
            return GetProperty<TSensorProperty, T>(sensor, propertyType, (d) => d.ToString());
        }

        /// <summary>
        /// プロパティ値を取得する
        /// </summary>
        /// <typeparam name="TSensorProperty"></typeparam>
        /// <typeparam name="T"></typeparam>
        /// <param name="sensor"></param>
        /// <param name="propertyType"></param>
        /// <returns>プロパティ値を取得失敗時は空欄</returns>
        private static string GetProperty<TSensorProperty, T>(ISensor sensor, Brimeto.Ssi.Interfaces.SensorProperties.SensorPropertyType<TSensorProperty> propertyType, Func<T, string> toStringDelegate)
             where TSensorProperty : class, Brimeto.Ssi.Interfaces.SensorProperties.ISensorProperty<T>
        {
            if (CheckInstance(sensor))
            {
                Brimeto.Ssi.Interfaces.SensorProperties.ISsiSensorProperties sensorProperties =
                  sensor.GetInterface<Brimeto.Ssi.Interfaces.SensorProperties.ISsiSensorProperties>();
                if (sensorProperties != null)
                {
                    // The property type object selects which property is read, and the class
                    // constraint lets a missing property come back as null, which is mapped to an
                    // empty string below.
                    TSensorProperty sensorNameProperty = sensorProperties.GetProperty<TSensorProperty>(propertyType);
                    if (sensorNameProperty != null)
                    {
                        return toStringDelegate(sensorNameProperty.Value);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 機器の製造番号を取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <returns>機器の製造番号、取得失敗時は空欄</returns>
        public static string GetSerialNumber(ISensor sensor)
        {
            return GetProperty<Brimeto.Ssi.Interfaces.SensorProperties.ISensorSerialNumberProperty, string>(sensor, Brimeto.Ssi.Interfaces.SensorProperties.SensorPropertyType.SerialNumber);
        }

        /// <summary>
        /// 機器のファームバージョンを取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <returns>機器のファームバージョン、取得失敗時は空欄</returns>
        public static string GetFirmware(ISensor sensor)
        {
            // Unlike GetProperty, this does not check that the sensor is open before calling
            // GetInterface on it.
            Brimeto.Ssi.Interfaces.SensorProperties.ISsiSensorProperties sensorProperties = sensor.GetInterface<Brimeto.Ssi.Interfaces.SensorProperties.ISsiSensorProperties>();
            if (sensorProperties != null)
            {
                Brimeto.Ssi.Interfaces.SensorProperties.ISensorFirmwareProperty version = sensorProperties.GetProperty<Brimeto.Ssi.Interfaces.SensorProperties.ISensorFirmwareProperty>(Brimeto.Ssi.Interfaces.SensorProperties.SensorPropertyType.Firmware);
                if (version == null)
                {
                    return string.Empty;
                }
                return version.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// アンテナのIDを取得する
        /// </summary>
        /// <param name="sensor">調べるデバイス</param>
        /// <returns>アンテナのID、取得失敗時は0</returns>
        public static int GetAntennaID(ISensor sensor)
        {
            // Only the internal antenna is read; a missing interface or antenna gives 0. The
            // explicit cast throws InvalidCastException if the returned antenna does not implement
            // IAntennaInternal.
            Brimeto.Ssi.Interfaces.Gnss.Antenna.ISsiAntenna antenna = sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.Antenna.ISsiAntenna>();
            if (antenna != null)
            {
                Brimeto.Ssi.Interfaces.Gnss.Antenna.IAntenna internalAntenna = antenna.GetAntenna(Brimeto.Ssi.Interfaces.Gnss.Antenna.AntennaType.Internal);
                if (internalAntenna == null)
                {
                    return 0;
                }
                return ((Brimeto.Ssi.Interfaces.Gnss.Antenna.IAntennaInternal)internalAntenna).ID;
            }
            return 0;
        }

        #endregion メソッド
     }
}
