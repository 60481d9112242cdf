/*
 * Stores the location of the registration code list file as one full path under the
 * Settings\CodeList registry key and splits it into folder and file name for callers. Read accepts
 * the stored path only if it is non-empty and the file exists at that moment. Otherwise it falls
 * back to CodeList.xml in the folder returned by Utility.GetAssertFolder. Write rebuilds FullPath
 * from Path and FileName before storing it, so callers change those two and then call Write.
 */
using ObveDex.Mobile.Common;
using System.IO;

namespace ObveDex.Mobile.App
{
    public class CodeListPrmIO
    {
        #region ----- メソッド -----
        
        #region --- Read
        /// <summary>
        /// レジストリから初期化。
        /// </summary>
        public void Read()
        {
            string fullPath = RegistryMgr.GetValue<string>(CodeListReg, FullPathReg, string.Empty);
            if (fullPath == string.Empty)
            {
                // 既定値設定.
                SetDefaultPrm();

                return;
            }

            // 存在チェック
            FileInfo fi = new FileInfo(fullPath);
            // FileInfo normalises the stored text, and the three properties are all taken from it.
            // For example, a stored path ending in data\A.xml gives FileName A.xml and a Path
            // ending in data.
            if (fi.Exists)
            {
                FullPath = fi.FullName;
                Path = fi.DirectoryName;
                FileName = fi.Name;
            }
            else
            {
                SetDefaultPrm();
            }
        }
        #endregion

        #region --- SetDefaultPrm
        /// <summary>
        /// デフォルト設定.
        /// </summary>
        private void SetDefaultPrm()
        {
            Path = Utility.GetAssertFolder();
            FileName = "CodeList.xml";
            FullPath = System.IO.Path.Combine(Path, FileName);
        }
        #endregion

        #region --- Write
        /// <summary>
        /// レジストリに書き込み。
        /// </summary>
        public void Write()
        {
            // FullPath has a private setter, so this recomputation is the only way a caller's
            // changes to Path or FileName reach the stored value.
            FullPath = System.IO.Path.Combine(Path, FileName);

            RegistryMgr.SetValue<string>(CodeListReg, FullPathReg, FullPath);
        }
        #endregion

        #endregion

        #region ----- プロパティ -----

        #region --- FullPath
        /// <summary>
        /// フルパス
        /// </summary>
        public string FullPath
        {
            get;
            private set;
        }
        #endregion

        #region --- FileName
        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName
        {
            get;
            set;
        }
        #endregion

        #region --- Path
        /// <summary>
        /// パス
        /// </summary>
        public string Path
        {
            get;
            set;
        }
        #endregion

        #endregion

        #region ----- メンバ変数 -----

        /// <summary>
        /// レジストリ関連.
        /// </summary>
        private const string CodeListReg = @"Settings\CodeList";
        private const string FullPathReg = "FullPath";

        #endregion
    }
}
