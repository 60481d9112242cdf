/*
 * Builds the local SyncFileInfo lists that BTCommand sends in reply to directory and file
 * requests. GetLocalJobLists reads one level of subfolders straight from the file system, while
 * GetLocalFiles hands the path to LocalDevice.
 */
using System.Collections.Generic;
using GARTEBEX.DataExchange.Models;
using System.IO;
using System.Linq;

namespace GARTEBEX.DataExchange.Devices
{
    public class BTHelper
    {
		/// <summary>
		/// //ローカルのサブディレクトリを取得　（フラットのみ）
		/// </summary>
        public static List<SyncFileInfo> GetLocalJobLists(string rootPath)
        {
            var ret = new List<SyncFileInfo>();
            if (!string.IsNullOrEmpty(rootPath))
            {
                // A missing root gives an empty list, the same as a null or empty one, rather than
                // an error.
                if (!Directory.Exists(rootPath))
                    return ret;

                var rootDir = new DirectoryInfo(rootPath);
                // Only immediate subfolders are read; nested folders and files are not included.
                var dirList = rootDir.GetDirectories(); //フォルダのみ

                foreach (var dir in dirList)
                {
                    // Only the name, write time and directory flags are filled; Size and the path
                    // fields keep their defaults.
                    var pro = new SyncFileInfo();
                    pro.FileName = dir.Name;
                    pro.ModifiedOnLocal = dir.LastWriteTime;
                    pro.IsDirectory = true;
                    pro.IsRemoteFile = false;
                    ret.Add(pro);
                }
            }

            return ret;
        }

        /// <summary>
        /// フォルダからファイル一覧取得
        /// </summary>
        public static List<SyncFileInfo> GetLocalFiles(string rootPath)
        {
            var ret = new List<SyncFileInfo>();
            if (string.IsNullOrEmpty(rootPath))
                return ret;

            var device = new LocalDevice(rootPath);

            // Copies whatever LocalDevice.GetFiles yields into a new list.
            ret = device.GetFiles().ToList();

            return ret;
        }
    }
}
