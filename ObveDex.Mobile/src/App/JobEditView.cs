/*
 * Renames a job's database file and its log file in place. CheckInputData reuses the delete check
 * to refuse a path that matches the open job DB or the open control-job DB, and GetFullPath builds
 * the target path in the same folder. DoWork sends the DataCenter's connection and log writer
 * through ChangeJobName into ChangeJobNameMain by ref, then stores them back on the DataCenter. If
 * the job being renamed is open, it is closed before the move and reopened afterwards: at the new
 * path on success, or at the old path if moving the DB throws.
 */
using System;
using System.IO;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Renames a job DB file and its log file, reopening the DB and log writer under the new name
    /// if the job was open.
    /// </summary>
    public class JobEditView : BaseView
    {
        #region コンストラクタ
        internal JobEditView(JobLogic jobLogic)
        {
            this.JobLogic = jobLogic;
            this.ViewTitle = Resources.CommonMenuItem_JobRename;
        }
        #endregion

        #region プロパティ
        private JobLogic JobLogic { get; set; }
        #endregion

        #region メソッド

        #region メソッド - パブリック
        /// <summary>
        /// 変更が行えるかチェックを行う
        /// </summary>
        /// <param name="jobSelect">チェックを行うジョブ選択データ</param>
        /// <returns>変更出来る場合はTrue</returns>
        public bool CheckInputData(JobSelectView.View_JobSelect jobSelect)
        {
            // Returns false and shows the rename-specific warning when the path matches an open
            // DB; an empty path also returns false, with no message.
            return JobDeleteView.CheckMain(this.JobLogic.DataCenter, jobSelect.FileInfo.FullName, Resources.JobManagerMessage_NotPermitChangeNameOfSelectJob);
        }

        /// <summary>
        /// 変更処理を行う
        /// </summary>
        /// <param name="jobSelect">変更したいジョブ選択データ</param>
        /// <param name="newPath">変更後のパス</param>
        /// <returns>変更した場合はTrue</returns>
        public bool DoWork(JobSelectView.View_JobSelect jobSelect, string newPath)
        {
            // A null selection or an empty new path returns false without touching any file or
            // connection.
            if ((jobSelect != null) && (!string.IsNullOrEmpty(newPath)))
            {
                var dataCenter = this.JobLogic.DataCenter;
                return ChangeJobName(ref dataCenter, jobSelect.FileInfo.FullName, newPath);
            }

            return false;
        }

        /// <summary>
        /// ジョブ名を変更する
        /// </summary>
        /// <param name="dataCenter">DB</param>
        /// <param name="orgPath">変更前のパス</param>
        /// <param name="newPath">変更後のパス</param>
        /// <returns></returns>
        private static bool ChangeJobName(ref DataCenter dataCenter, string orgPath, string newPath)
        {
            if (!string.IsNullOrEmpty(orgPath) && !string.IsNullOrEmpty(newPath))
            {
                // The comparison ignores case, so "A.db" and "a.DB" count as the same name; this
                // returns success without moving anything.
                if ((orgPath.ToUpper()) == (newPath.ToUpper()))
                {
                    return true;
                }
                else if (File.Exists(newPath))
                {
                    // エラーメッセージ
                    MesBox.ShowWarning(Resources.JobManagerMessage_AlreadyJobChange);
                    // An existing file at the target path stops the rename before any connection
                    // is closed, so File.Move is never asked to overwrite.
                    return false;
                }
                else
                {
                    // The connection and log writer are passed by ref, so any close or reopen
                    // inside ChangeJobNameMain is assigned into these locals.
                    var dbConnection = dataCenter.DBConnection;
                    var logWriter = dataCenter.LogWriter;
                    var result = ChangeJobNameMain(orgPath, newPath, ref dbConnection, ref logWriter);
                    // Writing back is needed because ChangeJobNameMain may have closed and
                    // replaced these objects; without it, DataCenter would keep the closed ones.
                    dataCenter.DBConnection = dbConnection;
                    dataCenter.LogWriter = logWriter;
                    return result;
                }
            }

            return false;
        }

        /// <summary>
        /// ジョブ名を変更する処理の実体
        /// </summary>
        /// <param name="orgPath">変更前のパス</param>
        /// <param name="newPath">変更後のパス</param>
        /// <param name="dbConnection">ジョブのDB</param>
        /// <param name="logWriter">ログファイル</param>
        /// <returns></returns>
        private static bool ChangeJobNameMain(string orgPath, string newPath, ref DBConnection dbConnection, ref LogWriter logWriter)
        {
            if (!string.IsNullOrEmpty(orgPath) && !string.IsNullOrEmpty(newPath))
            {
                // 使用しているデータベースを閉じる必要がある
                bool isCommonOpen = false; // 現在開いているDBか

                // Only an open connection whose path matches, ignoring case, is closed. A closed
                // or different DB is left alone and is not reopened later.
                if (IsOpenJob(dbConnection, orgPath))
                {
                    JobSelectView.CloseDBConnection(ref dbConnection);
                    JobSelectView.CloseLogWriter(ref logWriter);
                    isCommonOpen = true; // 開いていたので後で開き直す
                }

                try
                {
                    // 旧ファイルを新パスに変更
                    if (File.Exists(orgPath))
                    {
                        // If the original file is missing, nothing is moved, yet the method
                        // carries on and still returns true.
                        File.Move(orgPath, newPath);
                    }
                }
                catch
                {
                    // When the DB move throws, the job is reopened at its original path with its
                    // original log, restoring the state from before the call.
                    if (isCommonOpen)
                    {
                        // 閉じている場合は開く
                        dbConnection = JobSelectView.OpenDBConnection(orgPath);
                        var orgLogFilePath = string.Empty;
                        JobSelectView.ChangeExtention(orgPath, "log", ref orgLogFilePath); // ログ
                        logWriter = LogWriter.Create(orgLogFilePath);
                    }
                    MesBox.ShowError(Resources.JobManagerMessage_FailChangeJobName);
                    return false;
                }

                string orgFullPath = string.Empty;
                // The log path comes from ChangeExtention with "log". If either call returns
                // false, the log rename is skipped and the DB rename still stands.
                if (JobSelectView.ChangeExtention(orgPath, "log", ref orgFullPath))
                {
                    string newFullPath = string.Empty;
                    if (JobSelectView.ChangeExtention(newPath, "log", ref newFullPath))
                    {
                        // ログファイル(.log)が存在しない場合がある(USBメモリ作業の場合)
                        try
                        {
                            if (File.Exists(orgFullPath))
                            {
                                // The log file is moved only when it exists. Any failure here is
                                // swallowed, because the DB has already been renamed.
                                File.Move(orgFullPath, newFullPath);
                            }
                        }
                        catch
                        {
                            // ログファイルの移動に失敗しても続行する
                        }
                    }
                }
                // The DB is reopened at the new path only after both moves, so the log writer is
                // created on the renamed log file.
                if (isCommonOpen)
                {
                    // もう一度閉じている場合は開く
                    dbConnection = JobSelectView.OpenDBConnection(newPath);
                    // The return value of ChangeExtention is ignored, so logFilePath stays empty
                    // if the derivation fails.
                    var logFilePath = string.Empty;
                    JobSelectView.ChangeExtention(newPath, "log", ref logFilePath); // ログ
                    logWriter = LogWriter.Create(logFilePath);
                }

                // Returns true even when the log file was missing or could not be moved.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 開いているジョブと一致するか調べる
        /// </summary>
        /// <param name="dbConnection">使用データベース</param>
        /// <param name="orgPath">チェックするパス</param>
        /// <returns>一致する場合はTrue</returns>
        private static bool IsOpenJob(DBConnection dbConnection, string orgPath)
        {
            // Requires IsOpen, so a connection object that still names the file but is closed does
            // not count as the open job.
            if (dbConnection != null && !string.IsNullOrEmpty(orgPath) && dbConnection.IsOpen && dbConnection.DBPath.ToUpper() == orgPath.ToUpper())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 新規フルパスを取得する
        /// </summary>
        /// <param name="jobSelect">ジョブ選択データ</param>
        /// <param name="newName">ジョブ名</param>
        /// <returns>新規フルパス</returns>
        public string GetFullPath(JobSelectView.View_JobSelect jobSelect, string newName)
        {
            if (jobSelect != null && jobSelect.FileInfo != null && !string.IsNullOrEmpty(newName))
            {
                var parent = Path.GetDirectoryName(jobSelect.FileInfo.FullName);
                // For a selected file D:\Jobs\Old.x and newName "New", Path.Combine gives
                // D:\Jobs\New, and the extension from resources is appended to that.
                parent = string.Format("{0}{1}", Path.Combine(parent, newName), Resources.CommonExpand_Sqlite);
                return parent;
            }
            // An empty string signals a null selection, missing FileInfo or empty name. DoWork
            // treats that as a rejected path.
            return string.Empty;
        }
        #endregion

        #region メソッド  - BaseView
        /// <summary>
        /// Nothing needs setting up when the view is initialised.
        /// </summary>
        public override void OnInitialzeView()
        {

        }
        #endregion
        #endregion
    }
}
