/*
 * Lets the user pick a file. GetFiles rebuilds StackList with a blank entry first, then the files
 * in one directory whose extensions match a '|'-separated list, newest first. Each entry holds the
 * full path as Data and the file name without extension as text. Item is that path, shown without
 * folder or extension. Every GetFiles call clears the selection back to the empty string, whether
 * it succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// ファイルを表現するクラスです。
    /// </summary>
    public class ViewFile : ViewObject
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewFile()
        {
            // Sets an empty path and the Select control type.
            this.Initalize();
        }

        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        private void Initalize()
        {
            this.Item = string.Empty;
            this.ViewControlType = ViewControlType.Select;
        }

        /// <summary>
        /// データ
        /// </summary>
        public string Item
        {
            get { return (string)this.SelectItemData.Data; }
            // Only the display text is shortened; for example "/logs/run1.csv" shows as "run1"
            // while Data keeps the full path. An empty value shows as empty.
            set { this.SetData(value, Path.GetFileNameWithoutExtension(value)); }
        }

        /// <summary>
        /// ファイル名を読み込みます。
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="extention">拡張子リスト（"|"区切り）</param>
        /// <returns>成功した場合は true。それ以外は false。</returns>
        public bool GetFiles(string path, string extention)
        {
            // Clearing first keeps repeated calls from piling up entries.
            this.StackList.Clear();
            // The blank entry is added before any check, so StackList always holds at least this
            // choice, even when false is returned.
            SelectItemData def = new SelectItemData((object)string.Empty, string.Empty);
            this.StackList.Add(def);

            // A null or empty path or extension list, or a missing directory, leaves only the
            // blank entry and returns false.
            if (false == string.IsNullOrEmpty(path) &&
                false == string.IsNullOrEmpty(extention) && Directory.Exists(path))
            {
                // GetFileInfos returns null when the directory holds no files at all. It returns
                // an empty list when files exist but none match, and that case still returns true.
                List<FileInfo> list = GetFileInfos(path, extention);
                if (null != list)
                {
                    foreach (FileInfo item in list)
                    {
                        string fileName = Path.GetFileNameWithoutExtension(item.FullName);
                        SelectItemData selectItemData
                            = new SelectItemData((object)item.FullName, fileName);
                        this.StackList.Add(selectItemData);
                    }
                    // Resets the selection after a refresh so no file stays chosen from the
                    // previous listing.
                    this.Item = string.Empty;

                    return true;
                }
            }

            // The failure path also clears Item, which raises SelectedChanged.
            this.Item = string.Empty;
            return false;
        }

        /// <summary>
        /// ファイルインフォリストを取得します。
        /// </summary>
        /// <param name="path">
        /// パス
        /// </param>
        /// <param name="extention">
        /// 拡張子リスト（"|"区切り）
        /// </param>
        /// <returns>
        /// ファイルインフォリスト
        /// </returns>
        private static List<FileInfo> GetFileInfos(string path, string extention)
        {
            if (false == string.IsNullOrEmpty(path)
                && false == string.IsNullOrEmpty(extention))
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (null != di)
                {
                    // Reads only the top-level files of the directory; subdirectories are not
                    // searched.
                    FileInfo[] files = di.GetFiles();
                    // An empty directory falls through to the null return instead of an empty
                    // list.
                    if (0 < files.Length)
                    {
                        List<FileInfo> list = new List<FileInfo>();

                        List<string> extentions = GetExtensions(extention);
                        if (null != extentions)
                        {
                            // Extensions are the outer loop. A file is added once for each
                            // matching entry, so a repeated extension such as "*.csv|*.csv" lists
                            // each file twice.
                            foreach (string item in extentions)
                            {
                                foreach (FileInfo item2 in files)
                                {
                                    // Files without an extension never match and are skipped.
                                    string extName = Path.GetExtension(item2.Name);
                                    if (false == string.IsNullOrEmpty(extName))
                                    {
                                        // The compare ignores case, so ".CSV" on disk matches a
                                        // ".csv" pattern.
                                        if (0 == string.Compare(item, extName, true))
                                        {
                                            list.Add(item2);
                                        }
                                    }
                                }

                            }
                        }

                        // 新しい順
                        list.Sort((x, y) => (y.LastWriteTime).CompareTo(x.LastWriteTime));

                        // The comparer compares y to x, so LastWriteTime sorts descending and the
                        // most recently written file comes first.
                        return list;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 拡張子リストを取得します。
        /// </summary>
        /// <param name="input">
        /// 入力文字列
        /// </param>
        /// <returns>
        /// 拡張子リスト
        /// </returns>
        private static List<string> GetExtensions(string input)
        {
            List<string> list = null;
            if (false == string.IsNullOrEmpty(input))
            {
                // StringSplitOptions.None keeps empty pieces. For example "*.csv||*.txt" yields
                // "*.csv", "" and "*.txt", and the empty one becomes an extension that matches
                // nothing.
                string[] values = input.Split('|',
                    System.StringSplitOptions.None);

                for (int i = 0; i < values.Length; i++)
                {
                    // Split always returns at least one piece, so a non-empty input always
                    // produces a list.
                    if (null == list) { list = new List<string>(); }

                    string addInput = values[i];
                    // Trims surrounding spaces so " *.txt" is handled like "*.txt".
                    addInput = addInput.TrimStart();
                    addInput = addInput.TrimEnd();
                    // Keeps only the part from the last dot. "*.csv" or ".csv" becomes ".csv", but
                    // a bare "csv" becomes "" and matches no file.
                    addInput = Path.GetExtension(addInput);
                    list.Add(addInput);
                }
            }
            return list;
        }

    }
}
