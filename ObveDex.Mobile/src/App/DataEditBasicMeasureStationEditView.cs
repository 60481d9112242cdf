/*
 * Loads one station's name and instrument height into two editable rows and writes edits back to
 * the database. Construct with a DataCenter, call Initialize(stationID) to fill the rows and
 * remember the ID, then call DoWork to save. DoWork stops at an empty name. Otherwise it always
 * saves the name, and it saves a changed height only after the user agrees to a prompt. When the
 * station's ID matches the DataCenter's current station, that in-memory station is updated to
 * match either change.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 基本測量編集（観測編集）
    /// </summary>
    public class DataEditBasicMeasureStationEditView : BaseView
    {
        #region Private Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        private DataEditBasicMeasureStationEditView()
            : base()
        {
        }

        #endregion Private Constructor

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DataEditBasicMeasureStationEditView(DataCenter dataCenter)
            : base()
        {
            //初期化処理
            Initialize();

            // Stored for the later Initialize(int) and DoWork calls, which pass it into the static
            // helpers.
            this.DataCenter = dataCenter;
            ViewStationName.TextMain = Properties.Resources.CommonDetail_PointName;
            // The empty name and zero height are placeholders shown until Initialize(int)
            // succeeds. A failed load leaves them as they are.
            ViewStationName.Item = string.Empty;
            // ViewList follows the order of these Add calls: name row first, height row second.
            ViewList.Add(ViewStationName);

            ViewHeightInstrument.TextMain = Properties.Resources.StationDetail_HeightInstrument;
            ViewHeightInstrument.Item = (Common.Distance)0d;
            ViewList.Add(ViewHeightInstrument);

            ViewTitle = Properties.Resources.DataEditBasicMsr_StationEdit;
            LayoutType = LayoutType.Normal;
        }
        #endregion Constructor

        #region Property
        // 2018_01_12 基本測量の鏡高更新対応
        /// <summary>
        /// データセンター
        /// </summary>
        private DataCenter DataCenter { get; set; }

        #endregion property

        #region Private Method

        /// <summary>
        /// Creates ViewList and both rows, so it must run before the constructor touches
        /// ViewStationName or ViewHeightInstrument. The private parameterless constructor skips it.
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewStationName = new Common.ViewString();
            ViewHeightInstrument = new Common.ViewDistance();
        }
        #endregion Private Method

        #region Private Property
        /// <summary>
        /// 測点ID
        /// </summary>
        private int StationID { get; set; }

        #endregion Private Property

        #region Public Method

        /// <summary>
        /// 初期化
        /// </summary>
        public bool Initialize(int stationID)
        {
            var stationName = string.Empty;
            // These locals take loaded values only when InitializeMain returns true. Otherwise
            // they are discarded.
            var instrumentHeight = Distance.DataEmpty;

            // On false, StationID and both rows keep their previous values, so DoWork would still
            // use the old ID (0 if no load ever succeeded).
            if (InitializeMain(this.DataCenter, stationID, ref stationName, ref instrumentHeight))
            {
                //取得したデータの格納
                StationID = stationID;
                ViewStationName.Item = stationName;
                ViewHeightInstrument.Item = instrumentHeight;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public async System.Threading.Tasks.Task<bool> DoWork()
        {
            // Because of the &&, UpdateToDB runs only when the name check passes. A null or empty
            // name shows a warning and returns false without touching the database. A name of only
            // spaces passes the check.
            return CheckPointName(this.ViewStationName.Item)
                && await UpdateToDB(this.DataCenter, this.StationID, this.ViewStationName.Item, this.ViewHeightInstrument.Item);
        }

        public ViewString ViewStationName { get; private set; }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Returns false without a lookup when dataCenter is null or stationID is zero or negative,
        /// e.g. stationID 0. Otherwise it returns true only if SearchDB finds the station.
        /// </summary>
        private static bool InitializeMain(DataCenter dataCenter, int stationID, ref string stationName, ref Distance instrumentHeight)
        {
			// 2018_01_12 基本測量の鏡高更新対応
            if (dataCenter != null
                && stationID > 0)
            {
                var station = StationControl.SearchDB(dataCenter, stationID);
                if (station != null)
                {
                    // The name shown for editing is the station's InstrumentName.
                    stationName = station.InstrumentName;
                    instrumentHeight = station.InstrumentHeight;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 測点名チェック
        /// </summary>
        private static bool CheckPointName(string pointName)
        {
            if (string.IsNullOrEmpty(pointName))
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_InputPointName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 測点更新
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="stationID">測点ID</param>
        /// <param name="stationName">測点名</param>
        /// <param name="instrumentHeight">器械高</param>
        /// <returns>更新したときtrue</returns>
        private static async System.Threading.Tasks.Task<bool>  UpdateToDB(DataCenter dataCenter, int stationID, string stationName, Distance instrumentHeight)
        {
            try
            {
                // The stored record is read again so its current height can be compared with the
                // edited one. If no record is found, nothing is written and the method returns
                // false.
                var station = StationControl.SearchDB(dataCenter, stationID);
                if (station != null)
                {
                    // The name is written on every save, even when it has not changed.
                    StationControl.UpdateToDB_Station(dataCenter, stationID, stationName);

                    //カレント局の名前を取得しなおす。
                    if (stationID == dataCenter.CurrentStation.StationID
                        && stationName != dataCenter.CurrentStation.InstrumentName)
                    {
                        // Only the in-memory current station is adjusted, and only when this is
                        // that station and its name actually differs.
                        dataCenter.CurrentStation.SetInstrumentName(stationName);
                    }

                    // 2018_01_12 基本測量の鏡高更新対応 start
                    if (RoundCalc.Compare(instrumentHeight, station.InstrumentHeight) != 0)
                    {
                        // If the user declines, the stored height stays unchanged, but the method
                        // still returns true because the name was already written.
                        if (await MesBox.ShowQuestionAsync(ObveDex.Mobile.App.Properties.Resources.DataEditBasicMsrMessage_ChangeInstrumentHeight))
                        {
                            StationControl.UpdataToDB_InstrumentHeight(dataCenter, stationID, instrumentHeight);

                            // Keeps the in-memory current station's height equal to the value just
                            // stored.
                            if (dataCenter.CurrentStation.StationID == stationID)
                            {
                                dataCenter.CurrentStation.SetInstrumentHeight(instrumentHeight);
                            }
                        }
                    }

                    // 2018_01_12 基本測量の鏡高更新対応 end

                    return true;
                }
            }
            catch (DCException exp)
            {
                // Data-layer errors show their own message as a warning, and any other exception
                // goes to ShowUnexpected. Both paths return false.
                MesBox.ShowWarning(exp.Message);
            }
            catch (Exception exp)
            {
                MesBox.ShowUnexpected(exp);
            }

            return false;
        }

        #endregion Private Method

        /// <summary>
        /// Viewを初期化
        /// </summary>
        public override void OnInitialzeView()
        {
        }

        public ViewDistance ViewHeightInstrument { get; private set; }
    }
}
