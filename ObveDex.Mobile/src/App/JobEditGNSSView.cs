/*
 * Edits a job's GNSS settings: the plane rectangular coordinate system zone and the geoid
 * correction file. Initialize fills the zone field from the GNSS parameter file, falling back to
 * CoordinateManager when that zone is below 1, and OnInitialzeView lists .asc files in the
 * download folder and assigns the configured geoid path. DoWork writes both chosen values to the
 * current JobInfo, saves them to the database and hands the job back to DataCenter.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Communications;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 事業編集GNSS画面
    /// </summary>
    public class JobEditGNSSView : BaseView
    {
        /// <summary>
        /// 事業編集GNSS画面
        /// </summary>
        public JobEditGNSSView(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
            Initialize();
        }

        /// <summary>
        /// Initialize Component
        /// </summary>
        private void Initialize()
        {
            // Base
            ViewList = new List<BaseViewObject>();

            // 基本設定
            ViewTitle = Properties.Resources.JobManagerTitle_Edit;
            LayoutType = Common.LayoutType.Normal;

            // 平面直角座標系番号
            GNSSPrmIO iReadConfig = new GNSSPrmIO();
            iReadConfig.Read();
            int numCoords = iReadConfig.Zone;
            // A zone below 1 from the parameter file is not used; the zone then comes from
            // CoordinateManager after InitLocation.
            if (numCoords < 1)
            {
                CoordinateManager environment = CoordinateManager.GetInstance();
                environment.InitLocation();
                numCoords = environment.GetZoneNumber();
            }
            ViewZone = new View_Zone(numCoords);
            ViewZone.TextMain = Properties.Resources.CommonDetail_CoordinateSystemNo;
            ViewList.Add(ViewZone);

            // GEOID補正ファイル
            ViewGeoidFullPath = new ViewFile();
            ViewGeoidFullPath.TextMain = Properties.Resources.CommonDetail_GeoidCorrect;
            ViewList.Add(ViewGeoidFullPath);

        }

        /// <summary>
        /// DataCenter
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// : Display Plane Right Angle Coordinate System Number : Setup。
        /// </summary>
        public View_Zone ViewZone { get; private set; }

        ///<summary>: GEOID correction file: input。</summary>
        public ViewFile ViewGeoidFullPath { get; private set; }

        /// <summary>
        /// Method to call when initializing
        /// </summary>
        public override void OnInitialzeView()
        {
            GNSSPrmIO iReadConfig = new GNSSPrmIO();
            iReadConfig.Read();
            // The .asc file list is loaded before the configured geoid path is assigned as the
            // field's value.
            ViewGeoidFullPath.GetFiles(ConstantData.AppDownloadPath, "*.asc");
            ViewGeoidFullPath.Item = iReadConfig.Geoid;
        }

        /// <summary>
        ///  Enter（DB Registering）
        /// </summary>
        public bool DoWork()
        {
            // Without a current JobInfo nothing is saved and false is returned.
            JobInfo jobInfo = this.DataCenter.JobInfo;
            if (jobInfo != null)
            {
                jobInfo.CoordinateSystemNo = this.ViewZone.Item;
                jobInfo.GeoidFilePath = this.ViewGeoidFullPath.Item;
                // The in-memory job is updated, saved with the same two values, then passed to
                // SetJobInfo so DataCenter holds the edited job.
                jobInfo.AddToDB(this.DataCenter.DBConnection, this.ViewZone.Item, this.ViewGeoidFullPath.Item);
                this.DataCenter.SetJobInfo(jobInfo);
                return true;
            }
            return false;
        }
    }
}
