/*
 * Edits the point name, code, note and either the target height or the antenna height of one
 * stored survey point. The constructor builds five rows, and Initialize(int, int, int, int) fills
 * them from the database. A positive basic measure point ID takes priority; otherwise a TS raw
 * record and then a GNSS raw record are read through their coordinate. Whichever record is found
 * sets IsGNSS and decides which height row is visible. DoWork later uses the same stored IDs and
 * the same priority to choose the update path. Before it writes, DoWork rejects an empty name and
 * any name already used by another coordinate.
 */
namespace ObveDex.Mobile.App
{
    using System;
    using ObveDex.Mobile;
    using ObveDex.Mobile.Common;
    using ObveDex.Mobile.DBManager;

    /// <summary>
    /// 基本測量の編集ビュー
    /// </summary>
    public class DataEditBasicMeasureEditView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataEditBasicMeasureEditView" /> class.
        /// </summary>
        private DataEditBasicMeasureEditView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataEditBasicMeasureEditView" /> class.
        /// </summary>
        /// <param name="dataCenter">The data center.</param>
        public DataEditBasicMeasureEditView(DataCenter dataCenter)
        {
            // Kept for the database reads in Initialize(int, int, int, int) and for the writes in
            // DoWork. Initialize() below only builds the rows and does not use it.
            this.DataCenter = dataCenter;
            this.Initialize();
        }

        #region プロパティ

        /// <summary>
        /// 視準高ビュー
        /// </summary>
        public ViewDistance ViewHeightTarget
        {
            get;
            private set;
        }

        /// <summary>
        /// アンテナ高ビュー
        /// </summary>
        public ViewDistance ViewHeightAntenna
        {
            get;
            private set;
        }

        /// <summary>
        /// 点名ビュー
        /// </summary>
        public ViewString ViewPointName
        {
            get;
            private set;
        }

        /// <summary>
        /// 属性ビュー
        /// </summary>
        public ViewString ViewCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 備考ビュー
        /// </summary>
        public ViewString ViewMemo
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// Gets or sets the data center.
        /// データセンタを取得または設定します。
        /// </summary>
        /// <value>データセンタ</value>
        private DataCenter DataCenter
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Rows are appended to ViewList in this order: point name, target height, antenna
            // height, code, memo. Both height rows start at zero; the loading methods later hide
            // one of them.
            this.ViewList = new System.Collections.Generic.List<BaseViewObject>();

            this.ViewTitle = Properties.Resources.DataEditBasicMsr_DataEdit;
            this.LayoutType = LayoutType.Normal;

            this.ViewPointName = new ViewString();
            {
                this.ViewPointName.TextMain = Properties.Resources.CommonDetail_PointName;
                this.ViewPointName.Item = string.Empty;

                this.ViewList.Add(this.ViewPointName);
            }

            this.ViewHeightTarget = new ViewDistance();
            {
                this.ViewHeightTarget.TextMain = Properties.Resources.CommonHeight_Target;
                this.ViewHeightTarget.Item = (Distance)0d;

                this.ViewList.Add(this.ViewHeightTarget);
            }

            // 対空標高の入力（GNSS観測時）
            this.ViewHeightAntenna = new ViewDistance();
            {
                this.ViewHeightAntenna.TextMain = Properties.Resources.CommonGNSS_AntennaHeight;
                this.ViewHeightAntenna.Item = (Distance)0d;

                this.ViewList.Add(this.ViewHeightAntenna);
            }

            this.ViewCode = new ViewString();
            {
                this.ViewCode.TextMain = Properties.Resources.CommonDetail_Attribute;
                // Only the code row gets the "more" image as its item menu icon.
                this.ViewCode.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
                this.ViewCode.Item = string.Empty;

                this.ViewList.Add(this.ViewCode);
            }

            this.ViewMemo = new ViewString();
            {
                this.ViewMemo.TextMain = Properties.Resources.CommonDetail_Note;
                this.ViewMemo.Item = string.Empty;

                this.ViewList.Add(this.ViewMemo);
            }
        }

        /// <summary>
        /// Gets or sets the Station ID.
        /// 局ＩＤを取得または設定します。
        /// </summary>
        /// <value>局ＩＤ</value>
        private int StationID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the basic measure point ID.
        /// 基本測量点ＩＤを取得または設定します。
        /// この値は、基本測量点を編集する場合にセットされている場合があります。
        /// </summary>
        /// <value>基本測量点ＩＤ</value>
        private int BasicMsrPntID
        {
            get;
            set;
        }

        /// <summary>
        /// 移動局観測データＩＤを取得または設定します
        /// </summary>
        /// <value>移動局観測データＩＤ</value>
        private int TSRawDataID
        {
            get;
            set;
        }

        /// <summary>
        /// GNSS受信機観測データＩＤを取得または設定します
        /// </summary>
        /// <value>GNSS受信機観測データＩＤ</value>
        private int GNSSRawDataID
        {
            get;
            set;
        }

        /// <summary>
        /// GNSSで観測されたものかを取得または設定します
        /// </summary>
        /// <value>GNSSで観測されたものか</value>
        private bool IsGNSS
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes the specified stationID.
        /// 各プロパティを初期化。
        /// </summary>
        /// <param name="stationID">局ＩＤ</param>
        /// <param name="basicMsrPntID">基本測量点ＩＤ</param>
        /// <param name="tsRawID">移動局観測データＩＤ</param>
        /// <param name="gnssRawID">GNSS観測データＩＤ</param>
        /// <returns>処理ができたかどうか</returns>
        public bool Initialize(int stationID, int basicMsrPntID, int tsRawID, int gnssRawID)
        {
            // The IDs are stored before loading because DoWork reads them again to choose between
            // the basic measure update and the raw data update.
            this.StationID = stationID;
            this.BasicMsrPntID = basicMsrPntID;
            this.TSRawDataID = tsRawID;
            this.GNSSRawDataID = gnssRawID;

            // メンバーの状態に応じて、初期化をする。
            if (basicMsrPntID > 0)
            {
                // When basicMsrPntID is positive, tsRawID and gnssRawID are stored but not used
                // for loading.
                return this.Initialize_BasicMeasure(basicMsrPntID);
            }
            else
            {
                return this.Initialize_OtherMeasure(tsRawID, gnssRawID);
            }
        }

        /// <summary>
        /// Initializes the basic measure.
        /// 基本測量点からを初期化。
        /// </summary>
        /// <param name="basicMsrPntID">基本測量点ＩＤ</param>
        /// <returns>処理ができたかどうか</returns>
        private bool Initialize_BasicMeasure(int basicMsrPntID)
        {
            // 初期化
            var pointName = string.Empty;
            // These start empty, so if BasicMeasureControl.GetRawData does not assign them, the
            // rows are cleared to empty strings.
            var pointCode = string.Empty;
            var note = string.Empty;
            DbTSRawData tsRawData = null;
            DbGPSRawData gnssRawData = null;

            // 基本測量からの場合
            BasicMeasureControl.GetRawData(this.DataCenter, basicMsrPntID, ref pointName, ref pointCode, ref note, ref tsRawData, ref gnssRawData);

            // 各Viewに書く
            this.ViewPointName.Item = pointName;
            this.ViewCode.Item = pointCode;
            this.ViewMemo.Item = note;

            // GNSSか全周期測量かで表示を切り替える
            if (tsRawData != null)
            {
                // When both records come back, the TS record wins and the GNSS branch is skipped.
                // The target height row is shown only when Ht is not Distance.DataEmpty. If
                // neither record is returned, IsGNSS keeps its current value and both height rows
                // keep their current visibility.
                this.IsGNSS = false;
                this.ViewHeightTarget.Item = tsRawData.Ht;
                this.ViewHeightTarget.Visible = tsRawData.Ht != Distance.DataEmpty;
                this.ViewHeightAntenna.Visible = false;
            }
            else if (gnssRawData != null)
            {
                // Only the target row is hidden here. The antenna row's visibility is left as it
                // already was.
                this.IsGNSS = true;
                this.ViewHeightAntenna.Item = gnssRawData.AntennaHeight;
                this.ViewHeightTarget.Visible = false;
            }

            // Returns true whether or not any record was found.
            return true;
        }

        /// <summary>
        /// Initializes the other measure.
        /// 観測データから初期化。
        /// </summary>
        /// <param name="tsRawDataID">移動局観測データＩＤ</param>
        /// <param name="gnssRawDataID">GNSS観測データＩＤ</param>
        /// <returns>処理ができたかどうか</returns>
        private bool Initialize_OtherMeasure(int tsRawDataID, int gnssRawDataID)
        {
            // 初期化
            var pointName = string.Empty;
            var pointCode = string.Empty;
            var note = string.Empty;

            // The TS raw ID is checked first, so the GNSS ID is used only when tsRawDataID is zero
            // or negative.
            if (tsRawDataID > 0)
            {
                // データビューから
                DbTSRawData tsRawData = null;
                // The overload is chosen by the type of the last ref argument, here DbTSRawData.
                // Even when it returns false because the coordinate is missing, tsRawData may
                // already hold the raw record, and the name, code and note stay empty.
                GetRawData(this.DataCenter, tsRawDataID, ref pointName, ref pointCode, ref note, ref tsRawData);

                // 各Viewに書く
                this.ViewPointName.Item = pointName;
                this.ViewCode.Item = pointCode;
                this.ViewMemo.Item = note;

                // Totalを表示する
                if (tsRawData != null)
                {
                    this.IsGNSS = false;
                    this.ViewHeightTarget.Item = tsRawData.Ht;
                    // Same visibility rule as the basic measure path: an empty target height hides
                    // the row, and the antenna row is always hidden for TS data.
                    this.ViewHeightTarget.Visible = tsRawData.Ht != Distance.DataEmpty;
                    this.ViewHeightAntenna.Visible = false;
                }
            }
            else if (gnssRawDataID > 0)
            {
                // データビューから
                DbGPSRawData gnssRawData = null;
                GetRawData(this.DataCenter, gnssRawDataID, ref pointName, ref pointCode, ref note, ref gnssRawData);

                // 各Viewに書く
                this.ViewPointName.Item = pointName;
                this.ViewCode.Item = pointCode;
                this.ViewMemo.Item = note;

                // GNSS{を表示する}
                if (gnssRawData != null)
                {
                    // IsGNSS is set only when the GNSS record was found. DoWork passes this flag
                    // to UpdateToDB_OtherMeasure, which uses it to choose between the TS and GNSS
                    // writes.
                    this.IsGNSS = true;
                    this.ViewHeightTarget.Visible = false;
                    this.ViewHeightAntenna.Item = gnssRawData.AntennaHeight;
                }
            }

            // Always true, even when both IDs are zero or negative and nothing was loaded.
            return true;
        }

        /// <summary>
        /// 観測データから、座標情報と最小の情報を取得する。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="tsRawDataID">移動局観測データテーブルID</param>
        /// <param name="pointName">点名</param>
        /// <param name="pointCode">コード</param>
        /// <param name="note">備考</param>
        /// <param name="tsRawData">移動局観測データ</param>
        /// <returns>取得できたかどうか</returns>
        private static bool GetRawData(DataCenter dataCenter, int tsRawDataID, ref string pointName, ref string pointCode, ref string note, ref DbTSRawData tsRawData)
        {
            // With a null data center, no connection, or an ID of zero or less, nothing is
            // assigned and false is returned.
            if ((dataCenter != null) && (dataCenter.DBConnection != null) && (tsRawDataID > 0))
            {
                // tsRawData is overwritten here even when the later coordinate lookup fails, so
                // the caller can still read Ht.
                tsRawData = DbTSRawData.SearchDB(dataCenter.DBConnection, tsRawDataID);

                if (tsRawData != null)
                {
                    // 座標値を取得
                    if (tsRawData.CoordID != null)
                    {
                        // CoordID is nullable. The name, code and note are copied only when the
                        // raw record points to a coordinate and that coordinate is found, and only
                        // then is true returned.
                        var coordinate = CoordinateControl.SearchCoordinateByID(dataCenter, tsRawData.CoordID.Value);

                        if (coordinate != null)
                        {
                            pointName = coordinate.PointName;
                            pointCode = coordinate.PointCode;
                            note = coordinate.Note;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 観測データから、座標情報と最小の情報を取得する。
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="gnssRawDataID">GNSS受信機観測データテーブルID</param>
        /// <param name="pointName">点名</param>
        /// <param name="pointCode">コード</param>
        /// <param name="note">備考</param>
        /// <param name="gnssRawData">GNSS受信機観測データ</param>
        /// <returns>取得できたかどうか</returns>
        private static bool GetRawData(DataCenter dataCenter, int gnssRawDataID, ref string pointName, ref string pointCode, ref string note, ref DbGPSRawData gnssRawData)
        {
            if ((dataCenter != null) && (dataCenter.DBConnection != null) && (gnssRawDataID > 0))
            {
                // Mirrors the TS overload: gnssRawData is assigned from the search even when no
                // coordinate follows.
                gnssRawData = DbGPSRawData.SearchDB(dataCenter.DBConnection, gnssRawDataID);

                if (gnssRawData != null)
                {
                    // 座標値を取得
                    if (gnssRawData.CoordID != null)
                    {
                        var coordinate = CoordinateControl.SearchCoordinateByID(dataCenter, gnssRawData.CoordID.Value);

                        if (coordinate != null)
                        {
                            // The name, code and note come from the coordinate row, not from the
                            // GNSS record itself.
                            pointName = coordinate.PointName;
                            pointCode = coordinate.PointCode;
                            note = coordinate.Note;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// ビューが初期化された時に呼ばれるメソッド
        /// アクティビティ、ファンクションの初期化を行う。
        /// </summary>
        public override void OnInitialzeView()
        {
            // ユーザ設定取得
            var prm = new InportExportPrmIO();
            // User settings are read again every time the view is initialized. DspCode then
            // decides whether the code row is shown.
            prm.Read();

            this.ViewCode.Visible = prm.DspCode;
        }

        /// <summary>
        /// データを編集する
        /// </summary>
        /// <returns>
        /// 編集の成否
        /// </returns>
        public bool DoWork()
        {
            // CheckPointName shows its own warning for a null or empty name, and DoWork then
            // returns false without touching the database.
            if (CheckPointName(this.ViewPointName.Item)) 
            {
                // 基本測量からの場合
                if (this.BasicMsrPntID > 0)
                {
                    // Uses the same priority as Initialize: a positive BasicMsrPntID always takes
                    // this path, and both height values are passed so the callee can pick one by
                    // IsGNSS.
                    return UpdateToDB_BasicMeasure(this.DataCenter, this.BasicMsrPntID, this.IsGNSS, this.ViewPointName.Item, this.ViewHeightTarget.Item, this.ViewHeightAntenna.Item, this.ViewCode.Item, this.ViewMemo.Item);
                }
                
                // Both raw IDs are passed on, but the callee picks TS or GNSS from IsGNSS, not
                // from which ID is positive.
                if (this.TSRawDataID > 0 || this.GNSSRawDataID > 0)
                {
                    // データビュー、スタックアウトからの場合
                    return UpdateToDB_OtherMeasure(this.DataCenter, this.TSRawDataID, this.GNSSRawDataID, this.IsGNSS, this.ViewPointName.Item, this.ViewHeightTarget.Item, this.ViewHeightAntenna.Item, this.ViewCode.Item, this.ViewMemo.Item);
                }
            }
            // Reached when the name is empty, or when all three IDs are zero or negative.
            return false;
        }

        /// <summary>
        /// 指定された基本測量点テーブルIDのレコードを元に、座標と観測データを変更する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="basicMsrPntID">EDMデータテーブルＩＤ</param>
        /// <param name="isGNSS">GNSS観測データかどうか</param>
        /// <param name="pointName">点名</param>
        /// <param name="targetHeight">視準高</param>
        /// <param name="antennaHeight">アンテナ高站</param>
        /// <param name="code">コード</param>
        /// <param name="note">備考</param>
        /// <returns>Transaction結果。</returns>
        private static bool UpdateToDB_BasicMeasure(DataCenter dataCenter, int basicMsrPntID, bool isGNSS, string pointName, Distance targetHeight, Distance antennaHeight, string code, string note)
        {
            try
            {
                int crdID = 0;
                // The duplicate-name check runs only when the basic measure point includes a
                // coordinate; crdID is that coordinate's ID.
                if (BasicMeasureControl.CheckIncludeCoordinate(dataCenter, basicMsrPntID, out crdID))
                {
                    // 座標を含む場合で、同名の座標値が存在した場合
                    SurveyCoordinate qCrd = CoordinateControl.SearchCoordinateByID(dataCenter, crdID);
                    // The new name is set on the coordinate object that was just fetched, so the
                    // duplicate check compares the edited name rather than the stored one.
                    qCrd.PointName = pointName;

                    if (!CheckSameNameNotExist(dataCenter, qCrd))
                    {
                        return false;
                    }
                }

                // 基本測量点のデータ更新
                if (isGNSS)
                {
                    // Only the antenna height is written for GNSS data; targetHeight is ignored
                    // here, and antennaHeight is ignored on the TS branch.
                    BasicMeasureControl.UpdateToDB_BasicMeasurePntGNSS(dataCenter, basicMsrPntID, pointName, antennaHeight, code, note);
                }
                else
                {
                    BasicMeasureControl.UpdateToDB_BasicMeasurePntTS(dataCenter, basicMsrPntID, pointName, targetHeight, code, note);
                }

                return true;
            }
            catch (DCException dcEx)
            {
                // A DCException is shown as a warning with its message. Any other exception goes
                // to the unexpected-error dialog. Both cases fall through to return false.
                MesBox.ShowWarning(dcEx.Message);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            return false;
        }

        /// <summary>
        /// 指定され観測データテーブルIDのレコードを元に、座標と観測データを変更する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="tsRawDataID">移動局観測データテーブルＩＤ</param>
        /// <param name="gnssRawDataID">GNSS受信機ＥＤＭデータテーブルＩＤ</param>
        /// <param name="isGNSS">GNSS観測データかどうか</param>
        /// <param name="pointName">点名</param>
        /// <param name="targetHeight">視準点高</param>
        /// <param name="antennaHeight">対空標高</param>
        /// <param name="code">コード</param>
        /// <param name="note">備考</param>
        /// <returns>Transaction結果。</returns>
        private static bool UpdateToDB_OtherMeasure(DataCenter dataCenter, int tsRawDataID, int gnssRawDataID, bool isGNSS, string pointName, Distance targetHeight, Distance antennaHeight, string code, string note)
        {
            try
            {
                // GNSSで行うときと、全周期のときと分ける
                if (!isGNSS)
                {
                    // tsRawDataID is used only on this branch and gnssRawDataID only on the other.
                    return UpdateToDB_OtherMeasureTS(dataCenter, tsRawDataID, pointName, targetHeight, code, note);
                }
                else
                {
                    return UpdateToDB_OtherMeasureGNSS(dataCenter, gnssRawDataID, pointName, antennaHeight, code, note);
                }
            }
            catch (DCException dcEx)
            {
                MesBox.ShowWarning(dcEx.Message);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }

            return false;
        }

        /// <summary>
        /// 指定された移動局観測データテーブルIDのレコードを元に、座標と観測データを変更する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="tsRawDataID">移動局観測データテーブルＩＤ</param>
        /// <param name="pointName">点名</param>
        /// <param name="targetHeight">視準高</param>
        /// <param name="code">コード</param>
        /// <param name="note">備考</param>
        /// <returns>Transaction結果。</returns>
        private static bool UpdateToDB_OtherMeasureTS(DataCenter dataCenter, int tsRawDataID, string pointName, Distance targetHeight, string code, string note)
        {
            // When no coordinate matches the raw data ID, nothing is written and false is returned
            // without any message.
            var qCrd = CoordinateControl.SearchCoordinateByTSRawDataID(dataCenter, tsRawDataID);
            if (qCrd != null)
            {
                // The edited name goes onto the fetched coordinate so that CheckSameNameNotExist
                // tests the new name.
                qCrd.PointName = pointName;

                if (!CheckSameNameNotExist(dataCenter, qCrd))
                {
                    return false;
                }

                // Written only after the duplicate-name check passes.
                BasicMeasureControl.UpdateToDB_OtherMeasureTS(dataCenter, tsRawDataID, pointName, targetHeight, code, note);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 指定されたGNSS受信機観測データテーブルIDのレコードを元に、座標と観測データを変更する
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="gnssRawDataID">GNSS受信機ＥＤＭデータテーブルＩＤ</param>
        /// <param name="pointName">点名</param>
        /// <param name="antennaHeight">対空標高</param>
        /// <param name="code">コード</param>
        /// <param name="note">備考</param>
        /// <returns>Transaction結果。</returns>
        private static bool UpdateToDB_OtherMeasureGNSS(DataCenter dataCenter, int gnssRawDataID, string pointName, Distance antennaHeight, string code, string note)
        {
            // Same flow as the TS method, but the coordinate is looked up by GNSS raw data ID and
            // the antenna height is written.
            var qCrd = CoordinateControl.SearchCoordinateByGNSSRawDataID(dataCenter, gnssRawDataID);
            if (qCrd != null)
            {
                qCrd.PointName = pointName;

                if (!CheckSameNameNotExist(dataCenter, qCrd))
                {
                    return false;
                }

                BasicMeasureControl.UpdateToDB_OtherMeasureGNSS(dataCenter, gnssRawDataID, pointName, antennaHeight, code, note);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 入力内容のチェックを行う。
        /// </summary>
        /// <param name="pointName">名前</param>
        /// <returns>処理ができたかどうか</returns>
        private static bool CheckPointName(string pointName)
        {
            // 入力内容の確認
            if (string.IsNullOrEmpty(pointName))
            {
                // 点名を入力して下さい。
                MesBox.ShowWarning(Properties.Resources.CommonMessage_InputPointName);
                // Only null and the empty string are rejected; a name made only of spaces passes.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 同名をチェック
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <param name="coordinate">座標</param>
        /// <returns>処理ができたかどうか</returns>
        private static bool CheckSameNameNotExist(DataCenter dataCenter, SurveyCoordinate coordinate)
        {
            // This instance is replaced by the out argument of the following call.
            SurveyCoordinate dummy = new SurveyCoordinate();
            if (CoordinateControl.CheckExistSameNameCoordinateByInput(dataCenter, coordinate, out dummy))
            {
                // A coordinate with the same name counts as a clash only when it is a different
                // coordinate. For example, saving a point with its own unchanged name finds its
                // own CoordID and passes.
                if (dummy.CoordID == coordinate.CoordID)
                {
                    return true;
                }

                // Shown only for a different coordinate with the same name, after which the save
                // is refused.
                MesBox.ShowWarning(Properties.Resources.DataEditFormCtrlMessage_SameName);
                return false;
            }

            return true;
        }
    }
}
