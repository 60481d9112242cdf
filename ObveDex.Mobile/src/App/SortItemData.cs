/*
 * Loads and saves the settings that filter and order coordinate lists in a point picker. Most are
 * kept as registry values through RegistryMgr, while the search reference point and range are kept
 * in the job database through JobInfo. A caller reads the per-list flags with ReadSortAttribute,
 * the shared point name, code and range filters with ReadSortType, and the ordering with
 * ReadSortOrder, then saves them with the matching Write methods. Each list kind gets its own
 * registry key from GetRegKey and its own defaults from DefaultValue. After the flags are read, a
 * per-kind rule forces some of them off and sets the Enable flags. CoordSelectModule holds the
 * list kinds and popup menu flags the picker selects by.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.DBManager;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ObveDex.Mobile.App
{
    using System.IO;

    /// <summary>
    /// Holds one set of list filter and order settings: the Read methods fill an instance, and the
    /// Write methods save its properties. A changed property is kept only once its matching Write
    /// method is called.
    /// </summary>
    public class SortItemData
    {
        #region 定数
        /// <summary>
        /// Key for the sort order only; every list kind shares it, unlike the per-kind keys that
        /// GetRegKey builds under Settings.
        /// </summary>
        private const string RegKey = @"Settings\CoordSort";
        private const string RegValueWay = "Way";

        //ソート条件のスター化
        private const string RegValueUseCC = "UseCC";
        private const string RegValueUseSS = "UseSS";
        /// <summary>
        /// The GNSS variants are separate registry values but take their defaults from the same
        /// getters as the plain ones, GetUseSS and GetUseCP.
        /// </summary>
        private const string RegValueUseSSGNSS = "UseSS_GNSS";
        private const string RegValueUseUDF = "UseUDF";
        private const string RegValueUseBM = "UseBM";
        private const string RegValueUseCP = "UseCP";
        private const string RegValueUseCPGNSS = "UseCPGNSS";
        private const string RegValueUseEM = "UseEM";

        /// <summary>
        /// UseStakeoutType is stored under the per-kind key, while PointName, Code, SearchRange and
        /// UseSearchRange are always stored under the AllPoint key, whichever list is open.
        /// </summary>
        private const string RegValueUseStakeoutType = "UseStakeoutType";
        private const string RegValuePointName = "PointName";
        private const string RegValueCode = "Code";
        private const string RegValueSearchRange = "SearchRange";
        /// <summary>
        /// Stored under RegKey beside Way, not under a per-kind key.
        /// </summary>
        private const string RegValueDir = "Direction";
        private const string RegValueUseSearchRange = "UseSearchRange";

        //ソート条件のスター化
        private const string RegValueUseInstrumentCoord = "UseInstrumentCoord";
        /// <summary>
        /// Both live-position flags live under the AllPoint key and are saved only by WriteSortType
        /// when the range filter is on.
        /// </summary>
        private const string RegValueUseCurrentPosition = "UseCurrentPosition";
        #endregion

        /// <summary>
        /// Fallbacks passed to RegistryMgr when reading and writing. The getters give per-kind
        /// defaults for the Use flags; any kind not listed in a switch, including every name after
        /// NoSearch, lands in the default branch and gets true.
        /// </summary>
        private class DefaultValue
        {
            public static readonly string PointName = string.Empty;
            public static readonly string Code = string.Empty;
            /// <summary>
            /// 150.0 is also what ReadSortType falls back to when the job's stored range is below
            /// 1.0.
            /// </summary>
            public static readonly Distance SearchRange = (Distance)150.0;
            public static readonly bool UseSearchRange = false;
            public static readonly Sort_Type SortType = Sort_Type.CoordID;
            public static readonly Sort_Order SortOrder = Sort_Order.New;
            public static readonly Use_StakeoutType UseStakeoutType = Use_StakeoutType.All;

            //ソート条件のスター化
            public static readonly bool UseInstrumentCoord = false;
            public static readonly bool UseCurrentPosition = false;

            /// <summary>
            /// The cases listed above default only name kinds; they return true just as default
            /// does, so only CenterPoint and ControlAndBMPoint get false.
            /// </summary>
            public static bool GetUseCC(CoordSelectModule.Type searchPointType)
            {
                switch (searchPointType)
                {
                    case CoordSelectModule.Type.CenterPoint:            //中心点リスト
                    case CoordSelectModule.Type.ControlAndBMPoint:      //制御点・BM検索
                        return false;
                    case CoordSelectModule.Type.AllPoint:               //全座標リスト
                    case CoordSelectModule.Type.AllPointControl:        //制御点リスト
                    case CoordSelectModule.Type.ExceptionRoadPoint:     //異常路線検索
                    case CoordSelectModule.Type.DeleatablePoint:        //削除可能座標検索
                    case CoordSelectModule.Type.OfficePrint:            //オフィスデータ出力
                    case CoordSelectModule.Type.StakeoutList:           //縦横断データ出力
                    default:
                        return true;
                }
            }

            /// <summary>
            /// Same split as GetUseCC, and also the default for UseSS_GNSS.
            /// </summary>
            public static bool GetUseSS(CoordSelectModule.Type searchPointType)
            {
                switch (searchPointType)
                {
                    case CoordSelectModule.Type.CenterPoint:            //中心点リスト
                    case CoordSelectModule.Type.ControlAndBMPoint:      //制御点・BM検索
                        return false;
                    default:
                        return true;
                }
            }

            public static bool GetUseUDF(CoordSelectModule.Type searchPointType)
            {
                switch (searchPointType)
                {
                    case CoordSelectModule.Type.CenterPoint:            //中心点リスト
                    case CoordSelectModule.Type.ControlAndBMPoint:      //制御点・BM検索
                        return false;
                    default:
                        return true;
                }
            }

            /// <summary>
            /// ControlAndBMPoint is not in the false group here, so BM defaults on for it.
            /// </summary>
            public static bool GetUseBM(CoordSelectModule.Type searchPointType)
            {
                switch (searchPointType)
                {
                    case CoordSelectModule.Type.CenterPoint:            //中心点リスト
                    case CoordSelectModule.Type.ExceptionRoadPoint:     //異常路線検索
                    case CoordSelectModule.Type.DeleatablePoint:        //削除可能座標検索
                        return false;
                    default:
                        return true;
                }
            }

            /// <summary>
            /// Also the default for UseCP_GNSS.
            /// </summary>
            public static bool GetUseCP(CoordSelectModule.Type searchPointType)
            {
                switch (searchPointType)
                {
                    case CoordSelectModule.Type.CenterPoint:            //中心点リスト
                    case CoordSelectModule.Type.DeleatablePoint:        //削除可能座標検索
                        return false;
                    default:
                        return true;
                }
            }

            /// <summary>
            /// EM is the only flag that defaults on for CenterPoint.
            /// </summary>
            public static bool GetUseEM(CoordSelectModule.Type searchPointType)
            {
                switch (searchPointType)
                {
                    case CoordSelectModule.Type.ExceptionRoadPoint:     //異常路線検索
                    case CoordSelectModule.Type.ControlAndBMPoint:      //制御点・BM検索
                    case CoordSelectModule.Type.DeleatablePoint:        //削除可能座標検索
                        return false;
                    default:
                        return true;
                }
            }
        }

        #region プロパティ
        /// <summary>
        /// Use flags say whether each point group is included. ReadSortAttribute sets them from the
        /// registry, and the per-kind rule that runs right after may force them to false.
        /// </summary>
        public bool UseCC { get; set; }
        public bool UseSS { get; set; }
        public bool UseSS_GNSS { get; set; }
        public bool UseUDF { get; set; }
        public bool UseBM { get; set; }
        public bool UseCP { get; set; }
        public bool UseCP_GNSS { get; set; }
        public bool UseEM { get; set; }
        public Use_StakeoutType UseStakeoutType { get; set; }

        /// <summary>
        /// A null or empty PointName or Code turns that filter off, as UsePointName and UseCode
        /// test.
        /// </summary>
        public string PointName { get; set; }
        public string Code { get; set; }
        
        /// <summary>
        /// Reference point for the range filter. ReadSortType sets it from the job's stored
        /// coordinate id or replaces it with the GNSS position or instrument coordinate; when none
        /// applies, it keeps its earlier value.
        /// </summary>
        public SurveyCoordinate SearchRefCoord { get; set; }
        /// <summary>
        /// Read from the registry, then overwritten by the job's stored range whenever a DataCenter
        /// is given.
        /// </summary>
        public Distance SearchRange { get; set; }

        /// <summary>
        /// Set only by ReadSortOrder and saved only by WriteSortOrder.
        /// </summary>
        public Sort_Order SortOrder { get; set; }
        public Sort_Type SortType { get; set; }

        #region スター化対応
        /// <summary>
        /// ReadSortType consults just one of these, picked by whether the connected instrument is
        /// GNSS.
        /// </summary>
        public bool UseInstrumentCoord { get; set; }
        public bool UseCurrentPosition { get; set; }

        /// <summary>
        /// Enable flags say whether the matching Use flag may be changed. They are never read from
        /// or written to the registry; they get values only from the per-kind rule at the end of
        /// ReadSortAttribute and stay false on a new instance until then.
        /// </summary>
        public bool EnableCC { get; set; }
        public bool EnableSS { get; set; }
        public bool EnableSS_GNSS { get; set; }
        public bool EnableUDF { get; set; }
        public bool EnableBM { get; set; }
        public bool EnableCP { get; set; }
        public bool EnableCP_GNSS { get; set; }
        public bool EnableEM { get; set; }
        #endregion

        /// <summary>
        /// 点名による検索機能が設定されているか
        /// </summary>
        public bool UsePointName { get { return !string.IsNullOrEmpty(this.PointName); } }
        /// <summary>
        /// コードによる検索機能が設定されているか
        /// </summary>
        public bool UseCode { get { return !string.IsNullOrEmpty(this.Code); } }
        /// <summary>
        /// 基準局からの検索機能のを設定しているか
        /// </summary>
        public bool UseSearchRange { get; set; }
        #endregion

        #region 並び替え条件を読み込み
        /// <summary>
        /// Fills the point name, code, range and reference point filters. With a DataCenter, the
        /// job's stored reference coordinate and range replace the registry values. After that, the
        /// live GNSS position or instrument coordinate, if chosen and available, replaces the
        /// reference point.
        /// </summary>
        public void ReadSortType(DataCenter dataCenter)
        {
            string regKey = GetRegKey(CoordSelectModule.Type.AllPoint);
            // These registry reads use the AllPoint key no matter which list kind is open, so the
            // filters are shared by all kinds.
            this.PointName = RegistryMgr.GetValue(regKey, RegValuePointName, DefaultValue.PointName);
            this.Code = RegistryMgr.GetValue(regKey, RegValueCode, DefaultValue.Code);
            this.SearchRange = RegistryMgr.GetValue(regKey, RegValueSearchRange, DefaultValue.SearchRange);
            this.UseSearchRange = RegistryMgr.GetValue(regKey, RegValueUseSearchRange, DefaultValue.UseSearchRange);

            //ソート条件のスター化
            this.UseInstrumentCoord = RegistryMgr.GetValue(regKey, RegValueUseInstrumentCoord, DefaultValue.UseInstrumentCoord);
            this.UseCurrentPosition = RegistryMgr.GetValue(regKey, RegValueUseCurrentPosition, DefaultValue.UseCurrentPosition);

            // Without a DataCenter, SearchRange keeps the registry value and SearchRefCoord is
            // left untouched.
            if (dataCenter != null)
            {
                DBConnection connection = dataCenter.DBConnection;
                JobInfo jobInfo = new JobInfo(connection);
                // An id of 0 is skipped, and SearchRefCoord then keeps its previous value.
                if (jobInfo.SearchRefCoordID != 0)
                {
                    DbCoordinate dbCoord = DbCoordinate.SearchDB(connection, jobInfo.SearchRefCoordID);
                    // If the id finds no row, the reference point is left as it was.
                    if (dbCoord != null)
                        this.SearchRefCoord = CoordinateControl.ConvertToSurveyCoordinate(dbCoord);
                }
                // The job's range always replaces the registry one. Example: a stored 0.5 is below
                // 1.0 and becomes the 150.0 default, while 25.0 is kept.
                this.SearchRange = (Distance)jobInfo.SearchRange;
                if ((double)this.SearchRange < 1.0)
                {
                    this.SearchRange = DefaultValue.SearchRange;
                }

                // These overrides run after the database lookup, so the live position wins over
                // the stored reference point. The flag that does not match the connection type is
                // ignored.
                if (ConnectInstrumnetStylePrmIO.IsGNSS)
                {
                    if (this.UseCurrentPosition)
                    {
                        // Without a 2D coordinate in the GNSS position, the earlier reference
                        // point stays.
                        if (dataCenter.GNSSCurrentPosition.Coordinate.IsExist2D())
                        {
                            this.SearchRefCoord = new SurveyCoordinate(dataCenter.GNSSCurrentPosition.Coordinate);
                            // Gives the new coordinate a fixed label as its point name.
                            this.SearchRefCoord.PointName = "現在位置";
                        }
                    }
                }
                else
                {
                    if (this.UseInstrumentCoord)
                    {
                        // Only a finished station setup is used; otherwise the earlier reference
                        // point stays.
                        if (dataCenter.CurrentStation.SetupDone)
                        {
                            this.SearchRefCoord = new SurveyCoordinate(dataCenter.CurrentStation.InstrumentCoordinate);
                            this.SearchRefCoord.PointName = Resources.StationDetail_CoordInstrument;
                        }
                    }
                }
            }
        }
        #endregion

        #region 共通設定を読み込み
        /// <summary>
        /// Reads the per-kind Use flags and stakeout type, then applies the per-kind rule. The rule
        /// must run after the registry read so its forced false values override what was stored,
        /// and it also sets the Enable flags. Example: for CenterPoint a stored UseCC of true is
        /// read, then forced to false with EnableCC false.
        /// </summary>
        public void ReadSortAttribute(CoordSelectModule.Type searchPointType)
        {
            string regKey = GetRegKey(searchPointType);
            this.UseCC = RegistryMgr.GetValue(regKey, RegValueUseCC, DefaultValue.GetUseCC(searchPointType));
            this.UseSS = RegistryMgr.GetValue(regKey, RegValueUseSS, DefaultValue.GetUseSS(searchPointType));
            // UseSS_GNSS falls back to the same default as UseSS.
            this.UseSS_GNSS = RegistryMgr.GetValue(regKey, RegValueUseSSGNSS, DefaultValue.GetUseSS(searchPointType));
            this.UseUDF = RegistryMgr.GetValue(regKey, RegValueUseUDF, DefaultValue.GetUseUDF(searchPointType));
            this.UseBM = RegistryMgr.GetValue(regKey, RegValueUseBM, DefaultValue.GetUseBM(searchPointType));
            this.UseCP = RegistryMgr.GetValue(regKey, RegValueUseCP, DefaultValue.GetUseCP(searchPointType));
            this.UseCP_GNSS = RegistryMgr.GetValue(regKey, RegValueUseCPGNSS, DefaultValue.GetUseCP(searchPointType));
            this.UseEM = RegistryMgr.GetValue(regKey, RegValueUseEM, DefaultValue.GetUseEM(searchPointType));

            this.UseStakeoutType = RegistryMgr.GetValue(regKey, RegValueUseStakeoutType, DefaultValue.UseStakeoutType);

            // In a class, this cannot be passed by ref, so a local copy of the reference is
            // passed; the callee changes the same object.
            SortItemData sortItem = this;
            // The bool result, false only for a null item, is not used here.
            ReadSortItemData(searchPointType, ref sortItem);
        }
        #endregion

        #region 共通設定 レジストリ情報取得
        /// <summary>
        /// Maps a list kind to its registry key under Settings. Kinds with their own key return
        /// early, while AllPoint, DeleatablePoint and every kind without a case break out to the
        /// plain Sort key. Example: OfficePrint gives Settings joined with Sort\OfficePrint, while
        /// Station and DeleatablePoint both get the same key as AllPoint and share its values.
        /// </summary>
        private static string GetRegKey(CoordSelectModule.Type searchPointType)
        {
            string regKey = @"Settings";
            {
                switch (searchPointType)
                {
                    case CoordSelectModule.Type.CenterPoint:        //中心点リスト
                        return Path.Combine(regKey, @"Sort\CenterPoint");

                    case CoordSelectModule.Type.AllPoint:           //全座標リスト
                        break;

                    case CoordSelectModule.Type.AllPointControl:    //制御点リスト
                        return Path.Combine(regKey, @"Sort\ControlJob");

                    case CoordSelectModule.Type.ExceptionRoadPoint: //異常路線検索
                        return Path.Combine(regKey, @"Sort\ExceptionRoadPoint");

                    case CoordSelectModule.Type.ControlAndBMPoint:  //制御点・BM検索
                        return Path.Combine(regKey, @"Sort\ControlAndBMPoint");

                    case CoordSelectModule.Type.DeleatablePoint:    //削除可能座標検索
                        break;

                    case CoordSelectModule.Type.OfficePrint:        //オフィスデータ出力
                        return Path.Combine(regKey, @"Sort\OfficePrint");

                    case CoordSelectModule.Type.StakeoutList:       //縦横断データ出力
                        return Path.Combine(regKey, @"Sort\StakeoutList");
                }
            }
            return Path.Combine(regKey, @"Sort");
        }
        #endregion

        #region ソート条件具合チェック
        /// <summary>
        /// Picks the enable rule for a list kind. Only CenterPoint, ExceptionRoadPoint and
        /// ControlAndBMPoint have their own rule. Every other kind, including AllPointControl,
        /// DeleatablePoint, OfficePrint, StakeoutList and any name after NoSearch, ends at the
        /// AllPoint rule. Returns false only when the item is null.
        /// </summary>
        private static bool ReadSortItemData(CoordSelectModule.Type searchPointType, ref SortItemData sorItem)
        {
            switch (searchPointType)
            {
                case CoordSelectModule.Type.CenterPoint:        //中心点リスト
                    return SetEnable_CenterData(ref sorItem);
                case CoordSelectModule.Type.AllPoint:           //全座標リスト
                    return SetEnable_AllPointData(ref sorItem);
                case CoordSelectModule.Type.AllPointControl:    //制御点リスト
                    break;
                case CoordSelectModule.Type.ExceptionRoadPoint: //異常路線検索
                    return SetEnable_ExceptionRoadPointData(ref sorItem);
                case CoordSelectModule.Type.ControlAndBMPoint:  //制御点・BM検索
                    return SetEnable_ControlAndBMData(ref sorItem);
                case CoordSelectModule.Type.DeleatablePoint:    //削除可能座標検索
                    break;
                case CoordSelectModule.Type.OfficePrint:        //オフィスデータ出力
                    break;
                case CoordSelectModule.Type.StakeoutList:       //縦横断データ出力
                    break;
            }

            // Reached by the kinds that break out of the switch and by any value without a case.
            return SetEnable_AllPointData(ref sorItem);
        }

        /// <summary>
        /// Enables all eight flags and leaves each Use flag as read from the registry.
        /// </summary>
        private static bool SetEnable_AllPointData(ref SortItemData sortItem)
        {
            if (sortItem != null)
            {
                sortItem.EnableBM = true;
                sortItem.EnableCC = true;
                sortItem.EnableCP = true;
                sortItem.EnableCP_GNSS = true;
                sortItem.EnableEM = true;
                sortItem.EnableSS = true;
                sortItem.EnableSS_GNSS = true;
                sortItem.EnableUDF = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Forces BM and EM off and disabled and enables the other six, leaving their Use values as
        /// read.
        /// </summary>
        private static bool SetEnable_ExceptionRoadPointData(ref SortItemData sortItem)
        {
            if (sortItem != null)
            {
                sortItem.UseBM = false;
                sortItem.EnableBM = false;
                sortItem.UseEM = false;
                sortItem.EnableEM = false;
                sortItem.EnableCC = true;
                sortItem.EnableCP = true;
                sortItem.EnableCP_GNSS = true;
                sortItem.EnableSS = true;
                sortItem.EnableSS_GNSS = true;
                sortItem.EnableUDF = true;

                return true;
            }

            return false;
        }
        /// <summary>
        /// Forces every flag except EM off and disabled; EM is enabled and its Use value kept, so
        /// EM is the only Use flag that can end up true.
        /// </summary>
        private static bool SetEnable_CenterData(ref SortItemData sortItem)
        {
            if (sortItem != null)
            {
                sortItem.UseCC = false;
                sortItem.EnableCC = false;
                sortItem.UseCP = false;
                sortItem.EnableCP = false;
                sortItem.UseCP_GNSS = false;
                sortItem.EnableCP_GNSS = false;
                sortItem.UseSS = false;
                sortItem.EnableSS = false;
                sortItem.UseSS_GNSS = false;
                sortItem.EnableSS_GNSS = false;
                sortItem.UseUDF = false;
                sortItem.EnableUDF = false;
                sortItem.UseBM = false;
                sortItem.EnableBM = false;
                sortItem.EnableEM = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Forces CC, SS, SS_GNSS, UDF and EM off and disabled, enables BM and CP, and disables
        /// CP_GNSS without changing UseCP_GNSS.
        /// </summary>
        private static bool SetEnable_ControlAndBMData(ref SortItemData sortItem)
        {
            if (sortItem != null)
            {
                sortItem.UseCC = false;
                sortItem.EnableCC = false;
                sortItem.UseSS = false;
                sortItem.EnableSS = false;
                sortItem.UseSS_GNSS = false;
                sortItem.EnableSS_GNSS = false;
                sortItem.UseUDF = false;
                sortItem.EnableUDF = false;
                sortItem.UseEM = false;
                sortItem.EnableEM = false;
                sortItem.EnableBM = true;
                sortItem.EnableCP = true;
                sortItem.EnableCP_GNSS = false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Forces CP, CP_GNSS, BM and EM off and disabled and enables the other four.
        /// </summary>
        private static bool SetEnable_DeleatablePoint(ref SortItemData sortItem)
        {
            if (sortItem != null)
            {
                sortItem.UseCP = false;
                sortItem.EnableCP = false;
                sortItem.UseCP_GNSS = false;
                sortItem.EnableCP_GNSS = false;
                sortItem.UseBM = false;
                sortItem.EnableBM = false;
                sortItem.UseEM = false;
                sortItem.EnableEM = false;
                sortItem.EnableCC = true;
                sortItem.EnableSS = true;
                sortItem.EnableSS_GNSS = true;
                sortItem.EnableUDF = true;

                return true;
            }

            return false;
        }
        #endregion


        #region ソート順 レジストリ情報取得
        /// <summary>
        /// Reads the sort field and direction from the shared RegKey, so every list kind uses the
        /// same order.
        /// </summary>
        public void ReadSortOrder()
        {
            this.SortType = RegistryMgr.GetValue(RegKey, RegValueWay, DefaultValue.SortType);
            this.SortOrder = RegistryMgr.GetValue(RegKey, RegValueDir, DefaultValue.SortOrder);
        }
        #endregion

        #region 並び替え条件を保存
        /// <summary>
        /// Saves the shared point name, code and range switch under the AllPoint key. The reference
        /// point and range go into the job through JobInfo.AddToDB instead of the registry. That
        /// happens only when the range filter is on, a DataCenter is given and a reference point is
        /// set, and ReadSortType later reads them back from the job.
        /// </summary>
        public void WriteSortType(DataCenter dataCenter)
        {
            string regKey = GetRegKey(CoordSelectModule.Type.AllPoint);
            RegistryMgr.SetValue(regKey, RegValuePointName, this.PointName, DefaultValue.PointName);
            RegistryMgr.SetValue(regKey, RegValueCode, this.Code, DefaultValue.Code);
            RegistryMgr.SetValue(regKey, RegValueUseSearchRange, this.UseSearchRange, DefaultValue.UseSearchRange);
            if (this.UseSearchRange && dataCenter != null)
            {
                if (this.SearchRefCoord != null)
                {
                    JobInfo jobInfo = new ObveDex.Mobile.DBManager.JobInfo();
                    jobInfo.AddToDB(dataCenter.DBConnection, this.SearchRefCoord.CoordID, (double)this.SearchRange);
                    // A reference with a nonzero CoordID clears both live-position flags before
                    // they are saved. The next ReadSortType then keeps the stored point instead of
                    // replacing it with the GNSS or instrument coordinate.
                    if (this.SearchRefCoord.CoordID != 0)
                    {
                        this.UseInstrumentCoord = false;
                        this.UseCurrentPosition = false;
                    }
                }

                //ソート条件のスター化
                RegistryMgr.SetValue(regKey, RegValueUseInstrumentCoord, this.UseInstrumentCoord, DefaultValue.UseInstrumentCoord);
                // Both flags are saved only on this branch; with the range filter off, their
                // stored values stay as they were.
                RegistryMgr.SetValue(regKey, RegValueUseCurrentPosition, this.UseCurrentPosition, DefaultValue.UseCurrentPosition);
            }
        }
        #endregion

        #region 共通設定を保存
        /// <summary>
        /// Saves the per-kind Use flags and stakeout type under the kind's key, each paired with
        /// the same default ReadSortAttribute falls back to. The Enable flags are not saved,
        /// because every read rebuilds them.
        /// </summary>
        public void WriteSortAttribute(CoordSelectModule.Type searchPointType)
        {
            string regKey = GetRegKey(searchPointType);

            RegistryMgr.SetValue(regKey, RegValueUseCC, this.UseCC, DefaultValue.GetUseCC(searchPointType));
            RegistryMgr.SetValue(regKey, RegValueUseSS, this.UseSS, DefaultValue.GetUseSS(searchPointType));
            RegistryMgr.SetValue(regKey, RegValueUseSSGNSS, this.UseSS_GNSS, DefaultValue.GetUseSS(searchPointType));
            RegistryMgr.SetValue(regKey, RegValueUseUDF, this.UseUDF, DefaultValue.GetUseUDF(searchPointType));
            RegistryMgr.SetValue(regKey, RegValueUseBM, this.UseBM, DefaultValue.GetUseBM(searchPointType));
            RegistryMgr.SetValue(regKey, RegValueUseCP, this.UseCP, DefaultValue.GetUseCP(searchPointType));
            RegistryMgr.SetValue(regKey, RegValueUseCPGNSS, this.UseCP_GNSS, DefaultValue.GetUseCP(searchPointType));
            RegistryMgr.SetValue(regKey, RegValueUseEM, this.UseEM, DefaultValue.GetUseEM(searchPointType));

            RegistryMgr.SetValue(regKey, RegValueUseStakeoutType, this.UseStakeoutType, DefaultValue.UseStakeoutType);
        }
        #endregion

        #region ソート順 レジストリ情報書込み
        public void WriteSortOrder()
        {
            RegistryMgr.SetValue(RegKey, RegValueWay, this.SortType, DefaultValue.SortType);
            RegistryMgr.SetValue(RegKey, RegValueDir, this.SortOrder, DefaultValue.SortOrder);
        }
        #endregion

        #region 点名とコード 削除
        /// <summary>
        /// Blanks the point name and code under the given kind's key. ReadSortType reads the
        /// AllPoint key, so only kinds that GetRegKey maps to that key, such as AllPoint or
        /// DeleatablePoint, clear the values it reads.
        /// </summary>
        public static void ClearPointNameAndCodeString(CoordSelectModule.Type searchPointType)
        {
            string regKey = GetRegKey(searchPointType);
            // The empty string is both the value and the default here.
            RegistryMgr.SetValue(regKey, RegValuePointName, string.Empty, string.Empty);
            RegistryMgr.SetValue(regKey, RegValueCode, string.Empty, string.Empty);
        }
        #endregion

        /// <summary>
        /// Writes the AllPoint defaults for the Use flags, point name, code and range under the
        /// AllPoint key. UseStakeoutType, UseSearchRange, the live-position flags, the sort order
        /// and other kinds' keys are not touched.
        /// </summary>
        public static void Clear()
        {
            string regKey = GetRegKey(CoordSelectModule.Type.AllPoint);
            RegistryMgr.SetValue(regKey, RegValueUseCC, DefaultValue.GetUseCC(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseCC(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValueUseSS, DefaultValue.GetUseSS(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseSS(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValueUseSSGNSS, DefaultValue.GetUseSS(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseSS(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValueUseUDF, DefaultValue.GetUseUDF(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseUDF(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValueUseBM, DefaultValue.GetUseBM(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseBM(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValueUseCP, DefaultValue.GetUseCP(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseCP(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValueUseCPGNSS, DefaultValue.GetUseCP(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseCP(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValueUseEM, DefaultValue.GetUseEM(CoordSelectModule.Type.AllPoint), DefaultValue.GetUseEM(CoordSelectModule.Type.AllPoint));
            RegistryMgr.SetValue(regKey, RegValuePointName, DefaultValue.PointName, DefaultValue.PointName);
            RegistryMgr.SetValue(regKey, RegValueCode, DefaultValue.Code, DefaultValue.Code);
            RegistryMgr.SetValue(regKey, RegValueSearchRange, DefaultValue.SearchRange, DefaultValue.SearchRange);
        }
    }

    #region 
    /// <summary>
    /// Groups the list kinds and popup menu flags that the picker code selects by; it has no
    /// members beyond these nested enums.
    /// </summary>
    public class CoordSelectModule
    {
        /// <summary>
        /// Each item is its own bit, so items combine with |. Example: New | Measure is 0x09, and a
        /// single item is tested with a bitwise &amp; against it.
        /// </summary>
        [FlagsAttribute] //通常の機能と合わせる為に1,2,4,8で設定
        public enum PopupMenuItem
        {
            New = 0x01,         // 新規作成
            Select = 0x02,      // 選択
            Stack = 0x04,       // スタック
            Measure = 0x08,     // 測定
        }

        /// <summary>
        /// The values from CenterPoint to NoSearch drive the switches in SortItemData. Any value
        /// without a case there takes the default branches: true from every DefaultValue getter,
        /// the shared Sort key and the all-enabled rule.
        /// </summary>
        public enum Type
        {
            CenterPoint,        //中心点リスト
            AllPoint,           //全座標リスト
            AllPointControl,    //制御点リスト
            ExceptionRoadPoint, //異常路線検索
            ControlAndBMPoint,  //制御点・BM検索
            DeleatablePoint,    //削除可能座標検索
            OfficePrint,        //オフィスデータ出力
            StakeoutList,       //縦横断データ出力
            /// <summary>
            /// NoSearch has no case in any SortItemData switch, so it gets the default branches.
            /// </summary>
            NoSearch,           //OKボタンの表示を変更するためだけに利用
            // The names below are those the station setup views and the Android screens select by;
            // none has a registry key or enable rule of its own.
            Station, ControlAll, ControlSelectCode, SearchTargetPoint, SearchTargetPointFormCtrl,
            BMPoint, ControlPoint, KnownPoint, TemporaryPoint, CalcPoint, DataFilePoint,
            CenterLineSurveyPoint, CenterLine_Orientation, Boundary, GridBaseCorners,
            Pillar, SurveyPoint, SurveyPointHeight, TopoPoint, Coord, Survey, XSection,
            /// <summary>
            /// The two aliases below share values with CenterPoint and NoSearch, so a switch treats
            /// CenterLine exactly as CenterPoint. Because the values are equal, an alias and its
            /// base name cannot both be case labels in one switch.
            /// </summary>
            NONE, NAME, NW, BL, XYH, AEN, INPUT, OFFSETED,
            // The point pickers open the centre-line list for the centre points and the list without search for NoSearch.
            CenterLine = CenterPoint, INTERSECTION = NoSearch,
        }
    }
    #endregion

}
