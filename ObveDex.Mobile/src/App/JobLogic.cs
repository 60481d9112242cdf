/*
 * Holds the state of the job management flow and passes it to the screens it creates. The Get...
 * methods build new views and hand them the shared JobInfo, PointPrefixInfo, paths and DataCenter,
 * and the creation screens write their choices back through the Set... methods into those same
 * objects. SetDBConnection resets DataCenter for an opened job, loads JobInfo and the prefixes
 * from the database, and subscribes to coordinate list events. Its handlers build, draw and delete
 * CAD entities through DataCenter.RoadCadControl, which OnCreateCadLayer replaces with a new
 * instance each time it runs.
 */
using System;
using System.IO;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ロジッククラス
    /// </summary>
    public class JobLogic
    {
        /// <summary>
        /// Connection of the currently open job. SetJobCreateView replaces it only when it is given
        /// a non-null connection.
        /// </summary>
        internal DBConnection DBConnection { get; set; }
        /// <summary>
        /// Folder passed to the create and select screens; it starts as the app folder returned by
        /// GetFolderPath.
        /// </summary>
        private string JobPath { get; set; }
        private string XmlPath { get; set; }
        private string XmlFileName { get; set; }

        /// <summary>
        /// The views created below receive this same object, so their edits are seen here.
        /// SetDBConnection swaps in a new object read from the database.
        /// </summary>
        private JobInfo JobInfo { get; set; }
        private PointPrefixInfo PointPrefixInfo { get; set; }
        /// <summary>
        /// Display style chosen during job creation. It is stored apart from JobInfo.PointDspStyle
        /// and is what JobCreatePrefixView receives.
        /// </summary>
        private PointDspStyle PointDspStyle { get; set; }

        public XmlImportParam XmlImportParam { get; set; }

        /// <summary>
        /// When external storage exists, returns appAddPath under its root and creates that folder
        /// if needed; for example, root R and appAddPath A give R/A. Otherwise it returns A under
        /// MyDocuments only if that folder already exists, and MyDocuments itself if not.
        /// </summary>
        public static string GetFolderPath(string appAddPath)
        {
            string returnPath;

            var storagePath = Android.OS.Environment.ExternalStorageDirectory;
            if (storagePath != null
                && System.IO.Directory.Exists(storagePath.Path))
            {
                var externalFolderPath = System.IO.Path.Combine(storagePath.Path, appAddPath);
                if (!System.IO.Directory.Exists(externalFolderPath))
                {
                    System.IO.Directory.CreateDirectory(externalFolderPath);
                }
                returnPath = externalFolderPath;
            }
            else
            {
                // This fallback never creates the folder, so a caller may receive the documents
                // folder itself.
                string exeFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                string internalFolderPath = System.IO.Path.Combine(exeFolderPath, appAddPath);
                if (System.IO.Directory.Exists(internalFolderPath))
                {
                    returnPath = internalFolderPath;
                }
                else
                {
                    returnPath = exeFolderPath;
                }
            }
            return returnPath;
        }

        public static string GetSchemaFolderPath()
        {
            return Utility.GetAssertFolder();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JobLogic()
        {
            // FullPathDB starts empty, while DetailPathDB stays null until JobSelectView or
            // another caller assigns it.
            JobPath = string.Empty;
            XmlPath = string.Empty;
            XmlFileName = string.Empty;
            FullPathDB = string.Empty;

            JobInfo = new JobInfo();
            // Each JobLogic owns its own DataCenter, which the view getters either pass on or read
            // connections from.
            DataCenter = new DataCenter();
            PointPrefixInfo = new PointPrefixInfo();

            var initJobPath = JobLogic.GetFolderPath(ConstantData.AppPath);

            var initXmlPath = JobLogic.GetFolderPath(ConstantData.AppPath);

            JobPath = initJobPath;
            // If initXmlPath exists as a directory it is used as is; otherwise its parent
            // directory is taken. XmlFileName is set only when the path names an existing file.
            XmlPath = (System.IO.Directory.Exists(initXmlPath)) ? initXmlPath : System.IO.Path.GetDirectoryName(initXmlPath);
            XmlFileName = (System.IO.File.Exists(initXmlPath)) ? System.IO.Path.GetFileName(initXmlPath) : string.Empty;
        }

        public JobCreateView GetJobCreateView()
        {
            // Reloads the saved parameters on every call, overwriting the map scale, correction
            // flags, display style and prefixes, so the create screen opens with the last stored
            // values.
            InitializeJobPrm();
            return new JobCreateView(this, JobPath, XmlPath, XmlFileName, JobInfo, PointPrefixInfo);
        }

        private void InitializeJobPrm()
        {
            // Fallback values; JobPrm.Read assigns every ref argument, including the prefix
            // object.
            JobType type = JobType.Muramasa;
            Distance mapScale = Distance.DataEmpty;
            bool useProjectionCorrection = false;
            bool useCRCorrection = false;
            PointDspStyle pointDspStyle = PointDspStyle.NO_AddDist;
            PointPrefixInfo pointPrefixInfo = this.PointPrefixInfo;
            string jobPath = string.Empty;
            string xmlFullPath = string.Empty;

            JobPrm.Read(ref type, ref jobPath, ref xmlFullPath, ref mapScale, ref useProjectionCorrection, ref useCRCorrection, ref pointDspStyle, ref pointPrefixInfo);
            this.PointPrefixInfo = pointPrefixInfo;

            // The saved job type is applied only when the FormControl package check passes;
            // otherwise JobInfo keeps its current type.
            if (AppPackageTool.CheckPackage(AppPackage.FormControl))
            {
                JobInfo.JobType = type;
            }

            // JobInfo stores the scale as a double, so the Distance is cast; GetJobCreatePrmView
            // casts it back.
            JobInfo.MapScale = (double)mapScale;
            JobInfo.UseProjectionCorrection = useProjectionCorrection;
            JobInfo.UseCRCorrection = useCRCorrection;
            PointDspStyle = pointDspStyle;
        }

        /// <summary>
        /// ジョブ登録XML取込画面クラスを取得する
        /// </summary>
        /// <returns></returns>
        internal JobXmlImportView GetJobXmlImportView()
        {
            // FullPathDB is empty until SetJobCreateView assigns it.
            return new JobXmlImportView(this, this.FullPathDB, JobInfo, PointPrefixInfo);
        }

        /// <summary>
        /// ジョブ登録PRM画面クラスを取得する
        /// </summary>
        /// <returns></returns>
        public JobCreatePrmView GetJobCreatePrmView()
        {
            return new JobCreatePrmView(this, (Distance)JobInfo.MapScale, JobInfo.UseProjectionCorrection, JobInfo.UseCRCorrection);
        }

        /// <summary>
        /// ジョブ登録プレフィックス画面クラスを取得する
        /// </summary>
        /// <returns></returns>
        public JobCreatePrefixView GetJobCreatePrefixView()
        {
            return new JobCreatePrefixView(this, PointDspStyle);
        }

        /// <summary>
        /// 縦断画面クラスを取得する
        /// </summary>
        /// <returns></returns>
        public JobCreateScaleView GetJobCreateScaleView()
        {
            // XmlImportParam has no default, so this passes null unless a caller has set the
            // public property.
            return new JobCreateScaleView(this.XmlImportParam);
        }

        /// <summary>
        /// ジョブ詳細画面クラスを取得する
        /// </summary>
        /// <returns></returns>
        public JobDetailView GetJobDetailView()
        {
            // The control connection is null when DataCenter or its ControlJobDBConnection is
            // missing, and JobDetailView treats a null connection as not matching. That view reads
            // DetailPathDB, not FullPathDB.
            var controlDBConnection = JobLogic.GetControlJobDBConnection(DataCenter);
            return new JobDetailView(this, this.DBConnection, controlDBConnection);
        }

        private static DBConnection GetControlJobDBConnection(DataCenter dataCenter)
        {
            if (dataCenter != null
                && dataCenter.ControlJobDBConnection != null)
            {
                return dataCenter.ControlJobDBConnection;
            }
            return null;
        }

        /// <summary>
        /// ジョブ更新画面クラスを取得する
        /// </summary>
        /// <returns></returns>
        public JobSelectView GetJobSelectView()
        {
            // JobView
            return new JobSelectView(this, JobPath, this.DBConnection, this.DataCenter.ControlJobDBConnection);
        }

        /// <summary>
        /// GetJobEditView
        /// </summary>
        /// <returns></returns>
        public JobEditView GetJobEditView()
        {
            // JobView
            return new JobEditView(this);
        }

        /// <summary>
        /// GetJobDeleteView
        /// </summary>
        /// <returns></returns>
        public JobDeleteView GetJobDeleteView()
        {
            // JobView
            return new JobDeleteView(this);
        }

        /// <summary>
        /// Holds the screen created by CreateRoadSelectView so the RoadSelectView property can
        /// return it; it is null until that method is first called.
        /// </summary>
        private RoadSelectView m_RoadSelectView;

        public RoadSelectView CreateRoadSelectView()
        {
            // Each call creates a new screen and replaces the one stored before.
            m_RoadSelectView = new RoadSelectView(this, this.DataCenter);
            return m_RoadSelectView;
        }

        public RoadSelectView RoadSelectView
        {
            get { return m_RoadSelectView; }
        }

        /// <summary>
        /// 道路を選択する
        /// </summary>
        /// <returns></returns>
        public RoadSelectDetailView GetRoadSelectDetailView()
        {
            // Passes only DataCenter's database connection to the detail screen.
            var dataCenter = this.DataCenter.DBConnection;
            return new RoadSelectDetailView(dataCenter);
        }

        /// <summary>
        /// 断面形状選択画面
        /// </summary>
        /// <returns></returns>
        public XSectTypeSelectView GetXSectTypeSelectView()
        {
            return new XSectTypeSelectView(this, this.DataCenter);
        }

        /// <summary>
        /// ロジックホリゾンタルデータ
        /// </summary>
        public DbHorizontal Horizontal { get; set; }

        /// <summary>
        /// roadPlanData
        /// </summary>
        public RoadPlanData RoadPlanData { get; set; }


        /// <summary>
        /// 道路状況設定画面
        /// </summary>
        /// <returns></returns>
        public RoadPlanSubMenuView GetRoadPlanSubMenuView()
        {
            // 共通クラス Roadplandata
            this.RoadPlanData = new RoadPlanData(this.DataCenter);
            // Each time the sub menu is opened, a new RoadPlanData replaces the previous one,
            // while the view itself receives only DataCenter.
            return new RoadPlanSubMenuView(this.DataCenter);
        }

        #region dataCenter
        /// <summary>
        /// データセンタ
        /// </summary>
        public DataCenter DataCenter { get; set; }
        #endregion dataCenter

        /// <summary>
        /// ファイルフルパス
        /// </summary>
        public string FullPathDB { get; internal set; }

        /// <summary>
        /// The job whose detail is shown (JobSelectView.SetJobFullPath); the open job stays FullPathDB.
        /// </summary>
        public string DetailPathDB { get; internal set; }

        #region メソッド
        /// <summary>
        /// Clears every coordinate list and reinitialises them from DataCenter's connection and
        /// horizontal data; a null DataCenter is ignored. SetDBConnection performs the same two
        /// steps.
        /// </summary>
        public static void InitializeCoordinateControlList(DataCenter dataCenter)
        {
            // 座標情報リスト
            if (dataCenter != null)
            {
                dataCenter.CoordinateControlList.ClearAllCoordinateList();

                // 各座標リストに同じ平面直線情報が入ります
                // 各座標リスト内にある水平を使用する場合は、setJobItem時にGetHorizontalし座標リストに内包した物を
                // 明示的に渡してください
                dataCenter.CoordinateControlList.InitialCoordinate(dataCenter.DBConnection, dataCenter.Horizontal, true);
            }
        }

        /// <summary>
        /// Dbのコネクションを用意して各種機能クラスを初期化する
        /// </summary>
        /// <param name="dbConnection"></param>
        internal void SetDBConnection(DBConnection dbConnection)
        {
            // 画面表示に使用するコレクションや変数を初期化
            this.DataCenter.Clear();

            #region JobInfo＆点名ルール
            // JobInfo is replaced by a new object read from the connection, so views created
            // before this call keep the old object.
            var jobInfo = new JobInfo(dbConnection);
            JobInfo = jobInfo;

            // 水平取得は、データアクセス内部に依存しているので
            // ここでは明示的に初期化するにとどまる
            // データアクセス使用時に Dataccess側で使用するので
            // データセンタ内にDbHorizontal使用のタイミングでよしなに生成
            Horizontal = null;

            // The current station starts over as a new Station for each opened job.
            this.DataCenter.CurrentStation = new Station();

            #region point prefix data
            // A null connection gives an empty PointPrefixInfo instead of an exception.
            PointPrefixInfo = GetPointPrefixInfoFromDB(dbConnection);

            #endregion done point prefix data

            #region Set DataCenter.JobItem
            // SetJobItem takes the newly built JobInfo and prefixes, so it must come after both
            // are assigned.
            this.DataCenter.SetJobItem(dbConnection, JobInfo, PointPrefixInfo);
            #endregion done Set DataCenter.JobItem

            #region Initial CoordinateControlList
            // 座標情報リストをクリアする
            this.DataCenter.CoordinateControlList.ClearAllCoordinateList();

            // CADコントロールに平面線形を通知する
            this.DataCenter.CoordinateControlList.OnCreateCadLayer -= new System.EventHandler(this.OnCreateCadLayer);
            this.DataCenter.CoordinateControlList.OnCreateCadLayer += new System.EventHandler(this.OnCreateCadLayer);
            // Handlers from an earlier call are detached before being attached, so calling this
            // again on the same DataCenter does not add them twice.
            this.DataCenter.CoordinateControlList.OnDrawCadControl -= new CoordinateControlList.CadDrawEventHandler(this.OnDrawCoordinate);
            this.DataCenter.CoordinateControlList.OnDrawCadControl += new CoordinateControlList.CadDrawEventHandler(this.OnDrawCoordinate);

            // 座標情報削除イベント連携
            this.DataCenter.CoordinateControlList.OnDeleteCoordinate -= new CoordinateControlList.CadDeleteEventHandler(this.OnDeleteCoordinate);
            // Detaching before attaching keeps this handler to a single subscription when the
            // method is called again.
            this.DataCenter.CoordinateControlList.OnDeleteCoordinate += new CoordinateControlList.CadDeleteEventHandler(this.OnDeleteCoordinate);

            // 各座標リストに同じ平面直線情報が入ります
            // 各座標リスト内にある水平を使用する場合は、setJobItem時にGetHorizontalし座標リストに内包した物を
            // 明示的に渡してください
            this.DataCenter.CoordinateControlList.InitialCoordinate(this.DataCenter.DBConnection, this.DataCenter.Horizontal, true);
            #endregion done Initial CoordinateControlList
            #endregion done JobInfo＆点名ルール

            // ジョブ内点名表示方法をセットする
            this.DataCenter.PointDspStyle = this.JobInfo.PointDspStyle;
        }
        #endregion メソッド

        #region 複雑メソッド

        #region ポイント名プレフィックス
        /// <summary>
        /// 点名プレフィックスを取得する
        /// </summary>
        /// <returns></returns>
        private static PointPrefixInfo GetPointPrefixInfoFromDB(DBConnection dbConnection)
        {
            // Returns a non-null PointPrefixInfo in both branches.
            if (dbConnection != null)
            {
                return new PointPrefixInfo(dbConnection);
            }
            return new PointPrefixInfo();
        }
        #endregion ポイント名プレフィックス

        #region CAD制御
        /// <summary>
        /// CADレイヤ−を作成する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCreateCadLayer(object sender, EventArgs e)
        {
            try
            {
                // Each layer creation builds a new RoadCadControl, replacing any earlier one,
                // before clearing road data and setting up coordinate layers.
                this.DataCenter.RoadCadControl = new RoadCadControl();

                // 平面図作成時に起動される
                this.DataCenter.RoadCadControl.ClearRoadData(this.DataCenter);

                this.DataCenter.RoadCadControl.InitializeCoordinateLayer(this.DataCenter);

                // 表示レイヤのチェック状態を取得する
                var sortItemData = new SortItemData();
                // Layer check states read here decide which map entities are made visible.
                sortItemData.ReadSortType(this.DataCenter);

                // 表示するエンティティを決める
                this.DataCenter.SetVisibleMapEntitiy(sortItemData);
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user and then swallowed, so the raising list goes
                // on running.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 座標をCAD上に描画する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private CadEntity OnDrawCoordinate(object sender, CoordinateControlList.CadDrawEventArgs e)
        {
            // Returns null when drawing throws, including when RoadCadControl has not been created
            // yet; the error is shown first.
            CadEntity retEntity = null;
            try
            {
                retEntity = this.DataCenter.RoadCadControl.DrawCoordinate(sender, e);
                return retEntity;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            return retEntity;
        }

        /// <summary>
        /// 座標を削除する
        /// </summary>
        /// <param name="entity"></param>
        private void OnDeleteCoordinate(CadEntity entity)
        {
            try
            {
                // Errors from deleting the entity are shown and swallowed in the same way as in
                // the draw handler.
                this.DataCenter.RoadCadControl.DeleteEntity(entity);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion CAD制御

        /// <summary>
        /// ＤＢ連結から呼び出された
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="dbPath"></param>
        /// <param name="jobPath"></param>
        /// <param name="jobType"></param>
        /// <param name="xmlPath"></param>
        internal void SetJobCreateView(DBConnection dbConnection, string dbPath, string jobPath, JobType jobType, string xmlPath)
        {
            // DBコネクションをセットする
            if (dbConnection != null)
            {
                // A null connection keeps the previous DBConnection, while the paths and job
                // fields below are still overwritten.
                this.DBConnection = dbConnection;
            }

            // ジョブパス
            this.FullPathDB = dbPath;
            this.JobPath = jobPath;

            #region ジョブポイントインフォ
            // ジョブ種類
            JobInfo.JobType = jobType;

            // XMLファイル名
            JobInfo.XmlPath = xmlPath;
            #endregion ジョブポイントインフォ

            #region JobItem
            if (dbConnection != null)
            {
                // ここでJobItemも再度セットしないと、画面遷移時にテーブルが初期化されてしまう
                this.DataCenter.SetJobItem(this.DBConnection, JobInfo, this.PointPrefixInfo);
            }
            #endregion JobItem
        }

        /// <summary>
        /// ＤＢ連結から呼び出された
        /// </summary>
        /// <param name="mapScale"></param>
        /// <param name="useProjectionCorrection"></param>
        /// <param name="useCRCorrection"></param>
        internal void SetJobCreatePrmView(Distance mapScale, bool useProjectionCorrection, bool useCRCorrection)
        {
            // Stores the parameter screen's values in the shared JobInfo only; nothing is written
            // to saved settings here.
            JobInfo.MapScale = (double)mapScale;
            JobInfo.UseProjectionCorrection = useProjectionCorrection;
            JobInfo.UseCRCorrection = useCRCorrection;
        }

        /// <summary>
        /// ＤＢ連結から呼び出された
        /// </summary>
        /// <param name="pointDspStyle"></param>
        /// <param name="prefixNO"></param>
        /// <param name="prefixIP"></param>
        /// <param name="prefixBC"></param>
        /// <param name="prefixEC"></param>
        /// <param name="prefixKA"></param>
        /// <param name="prefixKE"></param>
        /// <param name="prefixSP"></param>
        internal void SetJobCreatePrefixView(PointDspStyle pointDspStyle, string prefixNO, string prefixIP, string prefixBC, string prefixEC, string prefixKA, string prefixKE, string prefixSP)
        {
            // ポイント表示方法
            this.PointDspStyle = pointDspStyle;
            // The style is kept both in this.PointDspStyle and in JobInfo, so the prefix view and
            // the job data agree.
            JobInfo.PointDspStyle = pointDspStyle;
            string prefixStaUse;


            // For CumulativeDist the NO prefix is fixed to K and prefixNO is ignored. The IP, BC
            // and EC assignments are identical in both branches.
            if (pointDspStyle == PointDspStyle.CumulativeDist)
            {
                // NO prefix
                prefixStaUse = "K";
                PointPrefixInfo.PrefixNO = prefixStaUse; // "K";
                // IP prefix
                PointPrefixInfo.PrefixIP = prefixIP;
                // BC prefix
                PointPrefixInfo.PrefixBC = prefixBC;
                // EC prefix
                PointPrefixInfo.PrefixEC = prefixEC;
            }
            else
            {
                // NO prefix
                PointPrefixInfo.PrefixNO = prefixNO;
                // IP prefix
                PointPrefixInfo.PrefixIP = prefixIP;
                // BC prefix
                PointPrefixInfo.PrefixBC = prefixBC;
                // EC prefix
                PointPrefixInfo.PrefixEC = prefixEC;
            }

            // KA　プレフィックス・・・横断の追加　C
            PointPrefixInfo.PrefixKA = prefixKA;

            // KE　プレフィックス・・・横断の連番　E
            PointPrefixInfo.PrefixKE = prefixKE;

            // SP　プレフィックス・・・モバイルツールで" SP"　S
            PointPrefixInfo.PrefixSP = prefixSP;
        }
        #endregion 複雑メソッド
    }
}
