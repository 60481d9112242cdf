/*
 * Builds the job detail screen as a list of label and value rows that describe one job database.
 * Setting FullPathDB to a new value raises a private event, and its handler looks up the job,
 * clears ViewList and refills it with job rows followed by point-prefix rows. The constructor
 * attaches that handler before it assigns jobLogic.DetailPathDB, so the list is filled while the
 * view is being constructed. The lookup first tries the current connection, then the control
 * connection, and only then opens the file itself as a new connection, which it closes once
 * JobInfo and PointPrefixInfo have been built from it.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class JobDetailView : BaseView
    {
        /// <summary>
        /// Only the FullPathDB setter raises this, and only when the value actually changes; its
        /// one subscriber is attached in the constructor.
        /// </summary>
        private event EventHandler SelectedChanged;

        #region public object
        #region public field
        #region FullPathDB
        public string FullPathDB
        {
            get { return m_FullPathDB; }
            set
            {
                // Assigning the same path again does nothing, so the list is not rebuilt. The
                // comparison is ordinal, so a path that differs only in letter case still counts
                // as a change and triggers a rebuild.
                if (this.m_FullPathDB != value)
                {
                    this.m_FullPathDB = value;
                    // The null check covers any assignment made before a handler has been
                    // attached.
                    if (this.SelectedChanged != null)
                    {
                        this.SelectedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }  string m_FullPathDB = string.Empty;
        #endregion // FullPathDB
        #endregion // public field


        #region public method
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JobDetailView(JobLogic jobLogic, DBConnection currentDBConnection, DBConnection controlDBConnection)
        {
            //==================================================
            // 共通の設定項目
            this.ViewList = new List<BaseViewObject>();
            // Either connection may be null, because GetJobDataMain treats a null connection as
            // not matching. Both connections are stored before FullPathDB is assigned below, since
            // the change handler runs at once and reads them.
            this.CurrentDBConnection = currentDBConnection;
            this.ControlDBConnection = controlDBConnection;

            // The handler is attached before FullPathDB is set so that the first assignment fills
            // ViewList. Because the backing field starts as string.Empty, any non-empty
            // DetailPathDB counts as a change.
            this.SelectedChanged += new EventHandler(JobDetailView_SelectedChanged);
            // A null DetailPathDB still raises the event (null differs from string.Empty), but
            // GetJobData then returns false, so ViewList stays empty. An empty DetailPathDB raises
            // nothing.
            this.FullPathDB = jobLogic.DetailPathDB;
            this.ViewTitle = Properties.Resources.JobManagerTitle_Detail;
            this.LayoutType = LayoutType.Setting;
        }
        #endregion // public method
        #endregion // public object


        #region private object
        #region private method
        private DBConnection CurrentDBConnection { get; set; }
        private DBConnection ControlDBConnection { get; set; }

        /// <summary>
        /// Rebuilds the rows for the current FullPathDB. When no job data can be found, the
        /// existing list is left as it was rather than cleared.
        /// </summary>
        private void JobDetailView_SelectedChanged(object sender, EventArgs e)
        {
            string jobName = string.Empty;
            JobInfo jobInfo = null;
            PointPrefixInfo prifixInfo = null;
            bool isTransCalc = false;

            if (GetJobData(this.FullPathDB, this.CurrentDBConnection, this.ControlDBConnection, out jobName, out jobInfo, out prifixInfo, out isTransCalc))
            {
                // listViewDatail refers to the same list object as ViewList, so clearing it and
                // appending through it updates the view's list in place.
                List<BaseViewObject> listViewDatail = this.ViewList;
                listViewDatail.Clear();

                // Job rows come first and prefix rows follow. SetJobInfo ends with a blank row
                // that separates the two groups.
                SetJobInfo(jobName, jobInfo, isTransCalc, ref listViewDatail);
                SetPrefixInfo(jobInfo, prifixInfo, ref listViewDatail);
            }
        }

        /// <summary>
        /// Resolves jobPath to job data from the first source that matches. It returns false, with
        /// every output left at its reset value, for a null or empty path or when the file cannot
        /// be opened.
        /// </summary>
        private static bool GetJobData(string jobPath, DBConnection currentDBConnection, DBConnection controlDBConnection, out string jobName, out  JobInfo jobInfo, out PointPrefixInfo prifixInfo, out bool isTransCalc)
        {
            // 出力情報を初期化
            jobName = string.Empty;
            jobInfo = null;
            prifixInfo = null;
            isTransCalc = false;

            // A failed GetJobDataMain leaves the ref outputs untouched, so the next source always
            // starts from the reset values.
            if (!string.IsNullOrEmpty(jobPath))
            {
                // 現在のDBを見る
                if (GetJobDataMain(jobPath, currentDBConnection, ref jobName, ref jobInfo, ref prifixInfo, ref isTransCalc))
                {
                    // Reusing a connection that is already open avoids opening the same file a
                    // second time.
                    return true;
                }

                // office指定したDBを見る
                if (GetJobDataMain(jobPath, controlDBConnection, ref jobName, ref jobInfo, ref prifixInfo, ref isTransCalc))
                {
                    return true;
                }

                // 新規にDBをオープンする
                using (DBConnection dbConnection = new DBConnection())
                {
                    // When Open fails, the using block still disposes the connection and the
                    // method falls through to return false.
                    if (dbConnection.Open(jobPath, DBConnection.DataBaseType.SQLight))
                    {
                        // The job name is the opened connection's DBPath without folder or
                        // extension; for example, a path ending in Road1.db gives Road1.
                        jobName = System.IO.Path.GetFileNameWithoutExtension(dbConnection.DBPath);
                        jobInfo = new JobInfo(dbConnection);
                        prifixInfo = new PointPrefixInfo(dbConnection);
                        isTransCalc = GetTransCoordDataIsSettingDone(dbConnection);
                        // Close is called before returning, and the using block then disposes the
                        // connection as well.
                        dbConnection.Close();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Matches a connection to the path by comparing both in lower case, so paths that differ
        /// only in letter case match. On a match it fills all four outputs from that connection and
        /// leaves it open.
        /// </summary>
        private static bool GetJobDataMain(string jobPath, DBConnection dbConnection, ref string jobName, ref JobInfo jobInfo, ref PointPrefixInfo prifixInfo, ref bool isTransCalc)
        {
            // A null connection counts as no match, so callers may pass a connection that is
            // missing.
            if (dbConnection != null
                && dbConnection.DBPath.ToLower() == jobPath.ToLower())
            {
                jobName = System.IO.Path.GetFileNameWithoutExtension(dbConnection.DBPath);
                jobInfo = new JobInfo(dbConnection);
                prifixInfo = new PointPrefixInfo(dbConnection);
                isTransCalc = GetTransCoordDataIsSettingDone(dbConnection);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends the job rows. It adds nothing and returns false when the name is empty, jobInfo
        /// is null or the list is null; its caller ignores the return value.
        /// </summary>
        private static bool SetJobInfo(string jobName, JobInfo jobInfo, bool isTransCalc, ref List<BaseViewObject> listViewDatail)
        {
            if (!string.IsNullOrEmpty(jobName)
                && jobInfo != null
                && listViewDatail != null)
            {
                // ジョブ名
                ListTool.AddList(Properties.Resources.JobManagerDetail_JobName, jobName, ref listViewDatail);

                // ジョブ種類
                JobCreateView.View_JobType viewJobType = new JobCreateView.View_JobType();
                // The job type text comes from JobCreateView.View_JobType's ToString rather than
                // from the enum name.
                viewJobType.Item = jobInfo.JobType;
                ListTool.AddList(Properties.Resources.JobManagerDetail_JobType, viewJobType.ToString(), ref listViewDatail);

                // The schema version row is added only for Muramasa jobs.
                if (jobInfo.JobType == JobType.Muramasa)
                {
                    string schemaName = string.Empty;
                    // The stored number is cast to SchemaVersion. Default and Version200 share one
                    // label, and any value not listed leaves schemaName empty, so the row is still
                    // added but with an empty value.
                    switch ((SchemaVersion)jobInfo.SchemaVersion)
                    {
                        case SchemaVersion.Default:
                        case SchemaVersion.Version200:
                            schemaName = "2.0(国土交通省)";
                            break;

                        case SchemaVersion.Version400:
                            schemaName = "4.0(国土交通省)";
                            break;

                        case SchemaVersion.Version410:
                            schemaName = "4.1(国土交通省)";
                            break;

                        case SchemaVersion.VersionMAFF100:
                            schemaName = "1.0(農林水産省)";
                            break;
                    }
                    // スキーマバージョン
                    ListTool.AddList(Properties.Resources.JobManagerDetail_SchemaVersion, schemaName, ref listViewDatail);
                }

                //-------------------------------------------
                // 平面直角座標系番号
                // 1～19
                //（0：平面直角座標系　未定義）
                if (jobInfo.CoordinateSystemNo >= 1)
                {
                    //-------------------------------------------
                    // 平面直角座標系No
                    ListTool.AddList(Properties.Resources.CommonDetail_CoordinateSystemNo, jobInfo.CoordinateSystemNo.ToString(), ref listViewDatail);

                    //-------------------------------------------
                    // 使用ジオイドモデル
                    ListTool.AddList(Properties.Resources.CommonDetail_GeoidCorrect, System.IO.Path.GetFileNameWithoutExtension(jobInfo.GeoidFilePath), ref listViewDatail);

                    //-------------------------------------------
                    // 座標変換
                    string settingDone = (isTransCalc) ? Properties.Resources.UtilityTransCoord_SettingDone : Properties.Resources.UtilityTransCoord_NoneSetting;
                    // isTransCalc chooses between the set and not-set labels. This row and the two
                    // before it are added only when CoordinateSystemNo is 1 or more, so a job with
                    // 0 shows none of the three.
                    ListTool.AddList(Properties.Resources.UtilityTransCoord_ConvertParameter, settingDone, ref listViewDatail);
                }

                //-------------------------------------------
                // 作成日時
                ListTool.AddList(Properties.Resources.CommonDateTime_Create, jobInfo.JobCreationTime.ToString(), ref listViewDatail);

                //-------------------------------------------
                // 更新日時
                ListTool.AddList(Properties.Resources.CommonDateTime_Update, jobInfo.JobLastAccessTime.ToString(), ref listViewDatail);

                //-------------------------------------------
                // 図面の縮尺
                string dmapScale = jobInfo.MapScale.ToString("f6");
                // Formatted with six fixed decimals in the current culture; for example, a scale
                // of 1 becomes 1.000000.
                ListTool.AddList(Properties.Resources.JobManagerDetail_MapScale, dmapScale, ref listViewDatail);

                //-------------------------------------------
                // 投影補正
                ListTool.AddList(Properties.Resources.JobManagerDetail_ProjectionCorrection, jobInfo.UseProjectionCorrection, ref listViewDatail);

                //-------------------------------------------
                // 縮尺補正
                ListTool.AddList(Properties.Resources.JobManagerDetail_CRCorrection, jobInfo.UseCRCorrection, ref listViewDatail);

                //==========================================
                // ブランク
                ListTool.AddList(string.Empty, string.Empty, ref listViewDatail);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends a heading row with an empty value, then the display style, then seven prefix
        /// rows in a fixed order; nothing is added when either argument is null. Unlike SetJobInfo,
        /// it adds ViewDetail objects directly instead of going through ListTool.AddList, and it
        /// does not check the list for null.
        /// </summary>
        private static bool SetPrefixInfo(JobInfo jobInfo, PointPrefixInfo prifixInfo, ref List<BaseViewObject> listViewDatail)
        {
            if (jobInfo != null
                && prifixInfo != null)
            {
                //==========================================
                // ポイントプレフックス
                var viewPointPrefix = new ViewDetail(Properties.Resources.JobManagerPointPrefix_Title, string.Empty);
                listViewDatail.Add(viewPointPrefix);

                //-------------------------------------------
                // ポイントプレフィックスタイプ
                var view_PointDspStyle = new JobCreatePrefixView.View_PointDspStyle();
                // The display style is read from JobInfo rather than from PointPrefixInfo, which
                // is why this method needs both objects.
                view_PointDspStyle.Item = jobInfo.PointDspStyle;
                var viewPrefixType = new ViewDetail(Properties.Resources.JobManagerPointPrefix_Type, view_PointDspStyle.ToString());
                listViewDatail.Add(viewPrefixType);

                //-------------------------------------------
                // NO
                var viewPrefixNO = new ViewDetail(Properties.Resources.JobManagerPointPrefix_NO, prifixInfo.PrefixNO);
                listViewDatail.Add(viewPrefixNO);

                //-------------------------------------------
                // IP
                var viewPrefixIP = new ViewDetail(Properties.Resources.JobManagerPointPrefix_IP, prifixInfo.PrefixIP);
                listViewDatail.Add(viewPrefixIP);

                //-------------------------------------------
                // BC
                var viewPrefixBC = new ViewDetail(Properties.Resources.JobManagerPointPrefix_BC, prifixInfo.PrefixBC);
                listViewDatail.Add(viewPrefixBC);

                //-------------------------------------------
                // EC
                var viewPrefixEC = new ViewDetail(Properties.Resources.JobManagerPointPrefix_EC, prifixInfo.PrefixEC);
                listViewDatail.Add(viewPrefixEC);

                //-------------------------------------------
                // KA
                var viewPrefixKA = new ViewDetail(Properties.Resources.JobManagerPointPrefix_KA, prifixInfo.PrefixKA);
                listViewDatail.Add(viewPrefixKA);

                //-------------------------------------------
                // KE
                var viewPrefixKE = new ViewDetail(Properties.Resources.JobManagerPointPrefix_KE, prifixInfo.PrefixKE);
                listViewDatail.Add(viewPrefixKE);

                //-------------------------------------------
                // SP
                var viewPrefixSP = new ViewDetail(Properties.Resources.JobManagerPointPrefix_SP, prifixInfo.PrefixSP);
                listViewDatail.Add(viewPrefixSP);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates a new TransCoordData on each call and asks it whether the conversion settings
        /// for that connection are complete; the answer feeds the coordinate conversion row.
        /// </summary>
        private static bool GetTransCoordDataIsSettingDone(DBConnection dbConnection)
        {
            var transCoordData = new TransCoordData();
            return transCoordData.SettingDone(dbConnection);
        }

        /// <summary>
        /// Left empty, since the rows are built through the FullPathDB setter instead.
        /// </summary>
        public override void OnInitialzeView()
        {

        }
        #endregion // private method
        #endregion // private object
    }
}
