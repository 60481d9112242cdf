/*
 * Loads and saves the job creation parameters through RegistryMgr under one key, with each value
 * under its own entry name, and loads and saves the point prefixes through RoadInfoPrmIO. Read
 * falls back to DefaultValue for the type, scale, flags and style, but for the two paths it falls
 * back to whatever the caller passed in. WriteMapScale updates the map scale entry alone.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    class JobPrm
    {
        public JobPrm()
        {

        }

        #region ジョブ登録パラメータ
        /// <summary>
        /// Read, Write and WriteMapScale all share this key, so changing it means Read no longer
        /// finds values written under the old key.
        /// </summary>
        private const string JobInfoKey = "App\\Data\\JobInfo";

        private const string JobTypeEnt = "JobType";
        private const string JobPathEnt = "JobPath";
        private const string XmlFullPathEnt = "XmlPath";
            
        private const string MapScaleEnt = "MapScale";
        private const string UseProjectionCorrectionEnt = "UseProjectionCorrection";
        private const string UseCRCorrectionEnt = "UseCRCorrection";

        private const string PointDspStyleEnt = "PointDspStyle";

        /// <summary>
        /// ジョブ登録PRM情報
        /// </summary>
        /// <param name="jobType"></param>
        /// <param name="jobPath"></param>
        /// <param name="mapScale"></param>
        /// <param name="useProjectionCorrection"></param>
        /// <param name="useCRCorrection"></param>
        public static void Read(ref JobType jobType, ref string jobPath, ref string xmlFullPath, ref Distance mapScale, 
            ref bool useProjectionCorrection, ref bool useCRCorrection, 
            ref PointDspStyle pointDspStyle, ref PointPrefixInfo pointPrefixInfo)
        {
            // The incoming jobType is ignored and DefaultValue.JobType is the fallback, whereas
            // the two path entries below fall back to the caller's own values.
            jobType = RegistryMgr.GetValue<JobType>(JobInfoKey, JobTypeEnt, DefaultValue.JobType);
            jobPath = RegistryMgr.GetValue<string>(JobInfoKey, JobPathEnt, jobPath);
            xmlFullPath = RegistryMgr.GetValue<string>(JobInfoKey, XmlFullPathEnt, xmlFullPath);

            mapScale = RegistryMgr.GetValue<Distance>(JobInfoKey, MapScaleEnt, DefaultValue.MapScale);
            useProjectionCorrection = RegistryMgr.GetValue<bool>(JobInfoKey, UseProjectionCorrectionEnt, DefaultValue.UseProjectionCorrection);
            useCRCorrection = RegistryMgr.GetValue<bool>(JobInfoKey, UseCRCorrectionEnt, DefaultValue.UseCRCorrection);

            pointDspStyle = RegistryMgr.GetValue<PointDspStyle>(JobInfoKey, PointDspStyleEnt, DefaultValue.PointDspStyle);
            // Prefixes come from RoadInfoPrmIO rather than RegistryMgr, and the result replaces
            // the caller's object.
            pointPrefixInfo = RoadInfoPrmIO.Read();
        }

        /// <summary>
        /// ジョブ登録PRM情報
        /// </summary>
        /// <param name="jobType"></param>
        /// <param name="jobPath"></param>
        /// <param name="mapScale"></param>
        /// <param name="useProjectionCorrection"></param>
        /// <param name="useCRCorrection"></param>
        public static void Write(JobType jobType, string jobPath, string xmlFullPath, Distance mapScale,
            bool useProjectionCorrection, bool useCRCorrection,
            PointDspStyle pointDspStyle, PointPrefixInfo pointPrefixInfo)
        {
            // A default is passed along with the value for these entries, but not for the two
            // paths.
            RegistryMgr.SetValue<JobType>(JobInfoKey, JobTypeEnt, jobType, DefaultValue.JobType);
            RegistryMgr.SetValue<string>(JobInfoKey, JobPathEnt, jobPath);
            RegistryMgr.SetValue<string>(JobInfoKey, XmlFullPathEnt, xmlFullPath);

            RegistryMgr.SetValue<Distance>(JobInfoKey, MapScaleEnt, mapScale, DefaultValue.MapScale);
            RegistryMgr.SetValue<bool>(JobInfoKey, UseProjectionCorrectionEnt, useProjectionCorrection, DefaultValue.UseProjectionCorrection);
            RegistryMgr.SetValue<bool>(JobInfoKey, UseCRCorrectionEnt, useCRCorrection, DefaultValue.UseCRCorrection);

            RegistryMgr.SetValue<PointDspStyle>(JobInfoKey, PointDspStyleEnt, pointDspStyle, DefaultValue.PointDspStyle);
            RoadInfoPrmIO.Write(pointPrefixInfo);
        }

        /// <summary>
        /// ６．０対応 スケールメッセージに表示する縮尺を保存する
        /// </summary>
        /// <param name="mapScale"></param>
        public static void WriteMapScale(Distance mapScale)
        {
            // Unlike Write, this call passes no default value.
            RegistryMgr.SetValue<Distance>(JobInfoKey, MapScaleEnt, mapScale);
        }

        private class DefaultValue
        {
            public static readonly JobType JobType = JobType.Muramasa;
            /// <summary>
            /// The default map scale is a Distance of 1, and UseCRCorrection is the only flag that
            /// defaults to true.
            /// </summary>
            public static readonly Distance MapScale = (Distance)1;
            public static readonly bool UseProjectionCorrection = false;
            public static readonly bool UseCRCorrection = true;

            public static readonly PointDspStyle PointDspStyle = PointDspStyle.NO_AddDist;
        }
        #endregion
    }
}
