/*
 * Decides whether a job's database file may be deleted and, after the user confirms, deletes it
 * together with its log file. CheckMain refuses a path that matches the main job database or the
 * open control-job database, comparing paths case-insensitively and showing a warning. DeleteMain
 * asks for confirmation and closes the connection, road data and log writer tied to the file. It
 * then copies the files through JobBackup and removes them. Compare supplies the case-insensitive
 * path match used during deletion.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class JobDeleteView : BaseView
    {
        #region コンストラクタ
        internal JobDeleteView(JobLogic jobLogic)
        {
            this.JobLogic = jobLogic;
        }
        #endregion

        #region プロパティ
        private JobLogic JobLogic { get; set; }
        #endregion

        #region メソッド

        #region メソッド - パブリック

        /// <summary>
        /// 削除チェックを行う
        /// </summary>
        /// <param name="jobSelect">チェック対象のデータ</param>
        /// <returns></returns>
        public bool CheckInputData(JobSelectView.View_JobSelect jobSelect)
        {
            // jobSelect and its FileInfo must not be null; the path is checked against the
            // DataCenter held by the job logic.
            return CheckMain(this.JobLogic.DataCenter, jobSelect.FileInfo.FullName, Resources.JobManagerMessage_NotPermitDeleteOfSelectJob);
        }

        /// <summary>
        /// 削除チェックを行う
        /// </summary>
        /// <param name="dataCenter">DB</param>
        /// <param name="fullPath">チェック対象のパス</param>
        /// <returns></returns>
        internal static bool CheckMain(DataCenter dataCenter, string fullPath, string message)
        {
            // A null or empty path returns false without showing any message, unlike the refusals
            // below.
            if (!string.IsNullOrEmpty(fullPath))
            {
                // Both sides are upper-cased, so for example c:\jobs\a.db and C:\JOBS\A.DB count
                // as the same file.
                fullPath = fullPath.ToUpper();

                // The main job database is refused whenever its connection object exists, open or
                // not; the control-job database below is refused only while IsOpen is true.
                if (dataCenter != null && dataCenter.DBConnection != null)
                {
                    var dbPath = dataCenter.DBConnection.DBPath;
                    dbPath = dbPath.ToUpper();

                    if (fullPath == dbPath)
                    {
                        // エラーメッセージ
                        MesBox.ShowWarning(message);
                        // 開いている場合は削除不可
                        return false;
                    }
                }

                // This check reads dataCenter with the same null test used above.
                if (dataCenter != null && dataCenter.ControlJobDBConnection != null && dataCenter.ControlJobDBConnection.IsOpen)
                {
                    var dbPath = dataCenter.ControlJobDBConnection.DBPath;
                    dbPath = dbPath.ToUpper();

                    if (fullPath == dbPath)
                    {
                        // エラーメッセージ
                        MesBox.ShowWarning(message);
                        // 開いている場合は削除不可
                        return false;
                    }
                }

                // Reaching here means neither database uses the path, so deletion may go ahead.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 削除処理を行う
        /// </summary>
        /// <param name="selectedJob">削除したいジョブ</param>
        /// <returns>削除した場合はTrue</returns>
        public async Task<bool> DoWork(JobSelectView.View_JobSelect selectedJob)
        {
            if (await DeleteMain(this.JobLogic.DataCenter, selectedJob))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 削除処理の実体
        /// </summary>
        /// <param name="dataCenter">DB</param>
        /// <param name="selectedJob">削除したいジョブ</param>
        /// <returns></returns>
        private static async Task<bool> DeleteMain(DataCenter dataCenter, JobSelectView.View_JobSelect selectedJob)
        {
            if (dataCenter != null && selectedJob != null && selectedJob.FileInfo != null)
            {
                string fullPath = selectedJob.FileInfo.FullName; // 削除対象ファイル
                var dbConnection = dataCenter.DBConnection; // ジョブの使用データベースを指す
                // Whether the file is the current job is decided before the question is shown,
                // while the connection still refers to it.
                bool currentJob = false;        // 現在のジョブか

                if (Compare(dbConnection, fullPath)) // DBファイルを調べる
                {
                    currentJob = true;          // 現在のジョブとする
                }

                // 「ジョブを削除します。\nよろしいですか?」
                if (await MesBox.ShowQuestionAsync(string.Format(Resources.CommonMessage_DeleteConfirm, Resources.JobManagerDetail_JobName, Path.GetFileNameWithoutExtension(fullPath))))
                {
                    if (currentJob)
                    {
                        // 使用しているデータベースを閉じる必要がある
                        JobSelectView.CloseDBConnection(ref dbConnection);
                        JobSelectView.CloseRoad(ref dataCenter);

                        var logWriter = dataCenter.LogWriter;
                        JobSelectView.CloseLogWriter(ref logWriter);

                        dataCenter.CoordinateControlList.ClearAllCoordinateList();
                    }

                    var dbControlJob = dataCenter.ControlJobDBConnection;
                    // The control-job connection is closed whenever its path matches, without the
                    // IsOpen test that CheckMain applies.
                    if (Compare(dbControlJob, fullPath))
                    {
                        JobSelectView.CloseDBConnection(ref dbControlJob);
                    }

                    // ジョブ削除に備えてバックアップを作る
                    JobBackup.MemoryCheck();
                    JobBackup.FileCopy(fullPath);
                    Utility.DeleteFile(fullPath);
                    File.Delete(fullPath); // ファイル削除
                    var logFilePath = selectedJob.LogFilePath; // ログファイルのパス
                    if (File.Exists(logFilePath))
                    {
                        // ジョブ削除に備えてバックアップを作る
                        JobBackup.FileCopy(logFilePath);
                        Utility.DeleteFile(logFilePath);
                        File.Delete(logFilePath); // ログファイル削除
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// DBファイルのパスで比較する
        /// </summary>
        /// <param name="dbConnection">比較対象のDBファイル</param>
        /// <param name="fullPath">比較するパス</param>
        /// <returns>一致の場合はTrue</returns>
        private static bool Compare(DBConnection dbConnection, string fullPath)
        {
            // Returns false for a null connection or an empty path; otherwise both paths are
            // upper-cased and compared, so letter case is ignored.
            return ((dbConnection != null) && (!string.IsNullOrEmpty(fullPath)) && (dbConnection.DBPath.ToUpper() == fullPath.ToUpper()));
        }
        #endregion

        #region メソッド  - BaseView

        /// <summary>
        /// Nothing needs preparing for this view; checking and deleting are done by the methods
        /// above.
        /// </summary>
        public override void OnInitialzeView()
        {

        }
        #endregion
        #endregion
    }
}
