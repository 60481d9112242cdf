/*
 * Keeps copies of files in a "backup" folder under the app registry path and trims that folder
 * when it grows too large. FileCopy copies a single file into the folder under its own file name.
 * MemoryCheck then calls MemoryCheckMain repeatedly. Each pass measures the folder with
 * GetDirectorySize and, while the total is at or above 100MB, deletes the least recently accessed
 * files. The folder path and size limit are static and shared by all three paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class JobBackup
    {
        /// <summary>
        /// Every backup lands directly in this one folder, so two sources with the same file name
        /// share a single backup slot.
        /// </summary>
        readonly static string _backupPath = Path.Combine(ConstantData.AppRegistryPath, "backup");


        /// <summary>
        /// 100 * 1024 * 1024 = 104,857,600 bytes, compared with the summed length of the files in
        /// the backup folder.
        /// </summary>
        readonly static long _maxMemory = 100 * 1024 * 1024;  //100MB

        /// <summary>
        /// Returns true only when the copy and the following Utility.ScanFile call both complete;
        /// any exception is reported to the user and yields false.
        /// </summary>
        public static bool FileCopy(String srcFilePath)
        {

            if (string.IsNullOrEmpty(srcFilePath)){
                return false;
            }


            try
            {
                // バックアップ用ディレクトリが存在しない場合、生成
                if (!Directory.Exists(_backupPath))
                {
                    Directory.CreateDirectory(_backupPath);
                }

                // A path ending in a directory separator has no file name part, so there is
                // nothing to name the backup after.
                string backupName = Path.GetFileName(srcFilePath);
                if (string.IsNullOrEmpty(backupName))
                {
                    return false;
                }

                backupName = Path.Combine(_backupPath, backupName);
                // Overwrite is enabled, so copying a file whose name already exists in the folder
                // replaces the earlier backup.
                File.Copy(srcFilePath, backupName, true);

                Utility.ScanFile(backupName);

                return true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
            return false;

        }


        /// <summary>
        /// バックアップフォルダがMaxMemoryを超えていたら、古いファイルから削除する。
        /// </summary>
        public static void MemoryCheck()
        {
            // MemoryCheckMain returns false only after deleting two files, so the loop re-measures
            // the folder until a pass finds it under the limit, deletes a single file, or hits an
            // exception.
            while (true)
            {
                if (MemoryCheckMain())
                { break; }
            }

        }


        /// <summary>
        /// Returns true to stop the caller's loop and false to ask for another pass.
        /// </summary>
        static bool MemoryCheckMain()
        {
            try
            {
                List<FileInfo> fileList = new List<FileInfo>();
                if (GetDirectorySize(ref fileList) >= _maxMemory)
                {
                    // Ascending ticks put the least recently accessed file first, so indexes 0 and
                    // 1 are the ones removed.
                    fileList = fileList.OrderBy(x => x.LastAccessTime.Ticks).ToList();
                    if (fileList.Count == 1)
                    {
                        // ファイル削除
                        Utility.DeleteFile(fileList[0].FullName);
                        File.Delete(fileList[0].FullName);
                        // With one file left, removing it empties the folder, so no further pass
                        // is needed.
                        return true;
                    }
                    else if (fileList.Count >= 2)
                    {
                        // 古いファイルを2つまで削除する。

                        Utility.DeleteFile(fileList[0].FullName);
                        File.Delete(fileList[0].FullName);

                        Utility.DeleteFile(fileList[1].FullName);
                        File.Delete(fileList[1].FullName);

                        return false;
                    }


                }

                return true;
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }

            return true;
        }

        /// <summary>
        /// Replaces the caller's list with the folder's top-level files, without subfolders, and
        /// returns their total length in bytes. If the folder does not exist, it returns 0 and
        /// leaves the list as passed in.
        /// </summary>
        public static long GetDirectorySize(ref List<FileInfo> fileList)
        {
            if (!Directory.Exists(_backupPath))
            {
                return 0;
            }

            // ディレクトリ情報を取得
            DirectoryInfo di = new DirectoryInfo(_backupPath);

            // ファイルサイズを初期化
            long size = 0;
            fileList = di.GetFiles().ToList();
            foreach (FileInfo fi in fileList)
            {
                size += fi.Length;
            }


            return size;
        }

    }
}
