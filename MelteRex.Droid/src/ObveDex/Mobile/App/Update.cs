/*
 * Checks a server for newer releases and fetches their files. CheckLicenseMangerVersion downloads
 * an XML program list to the personal folder, parses it into ProgramInfo entries and deletes the
 * file. It keeps the entry named by AppManagerName when that entry is newer than the installed
 * copy, or when no copy is installed. CheckProgVersion reuses the parsed list to compare this
 * app's own version, so it can only give true after that check has run. DownloadLicenseManager
 * saves the kept entry's tool, document and install files and queues the installable ones, and
 * InstallAppManager hands each queued APK to the system installer. Failures are mostly swallowed
 * and reported as null, false or an empty path rather than thrown.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Java.IO;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.Diagnostics;
using Environment = System.Environment;
using File = System.IO.File;
using Path = System.IO.Path;
using Stream = System.IO.Stream;
using MemoryStream = System.IO.MemoryStream;
using Activity = Android.App.Activity;

namespace ObveDex.Mobile.App
{
    public class Update
    {
        /// <summary>
        /// This program name is looked up both in the server list and among the installed apps.
        /// </summary>
        private static readonly string AppManagerName = "License Manager";
        /// <summary>
        /// The downloaded list is saved under this name in the personal folder and deleted right
        /// after parsing.
        /// </summary>
        private static readonly string PROGRAMINFOFILE = "ProgramInformation.xml";
        private static readonly string ProgramInfoUrl = "http://www.update-server.example/support/download/melterex/ver/ProgramInformation.xml";
        /// <summary>
        /// Holds every program entry from the last parsed list. CheckProgVersion reads it, so it
        /// stays empty until CheckLicenseMangerVersion has run.
        /// </summary>
        private System.Collections.Generic.List<ProgramInfo> m_Programlist;
        /// <summary>
        /// The entry chosen for download. It stays null unless the check finds a newer or
        /// not-yet-installed release, and DownloadLicenseManager does nothing without it.
        /// </summary>
        private ProgramInfo m_info;
        /// <summary>
        /// Files that were downloaded and are waiting to be installed. This class only ever adds to
        /// this list.
        /// </summary>
        private System.Collections.Generic.List<Fileinfo> m_installList;

        public System.Collections.Generic.List<Fileinfo> InstallList { get => m_installList; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Update()
        {
            this.m_Programlist = new System.Collections.Generic.List<ProgramInfo>();
            this.m_installList = new System.Collections.Generic.List<Fileinfo>();
        }

        /// <summary>
        /// インストーラ情報を取得する
        /// </summary>
        /// <returns></returns>
        public async Task<bool?> CheckLicenseMangerVersion()
        {
            try
            {
                // Three results are possible: null when offline or when the list could not be
                // downloaded, false when there is no usable entry or no newer version, and true
                // when m_info holds a release to fetch. Any exception along the way gives false.
                if (!IsNetworkConnected()) return null;

                //サーバからProgramInformation.xml_を取得し保存する
                string filepath = await Task.Run(() => { return Download(ProgramInfoUrl, Environment.GetFolderPath(Environment.SpecialFolder.Personal), PROGRAMINFOFILE); });
                // Download returns an empty path on any failure.
                if (filepath == string.Empty) return null;

                //ProgramInformation.xml_を開く
                m_Programlist = GetProgramList(filepath);
                // The file is deleted right after parsing, so only the parsed list remains.
                System.IO.File.Delete(filepath);
                if (m_Programlist.Count == 0) return false;

                //取得する公開データのバージョンを確認
                ProgramInfo info = ProgramInfo.GetProgramInfo(m_Programlist, AppManagerName);
                if (info == null) return false;

                // An empty installed version means the program is not on the device, so the server
                // entry is taken as is. Otherwise the entry is kept only when CompareProgVer gives
                // 1, meaning the server version is newer. Equal, older or differently shaped
                // versions give false.
                string cilVer = Utility.GetAppVersion(AppManagerName);
                if (cilVer != string.Empty)
                {
                    if (CompareProgVer(info.Version, cilVer) != 1)
                    {
                        return false;
                    }
                    m_info = info;
                }
                else
                {
                    m_info = info;
                }
            }
            catch { return false; }


            return true;
        }

        /// <summary>
        /// プログラムのバージョンチェック
        /// </summary>
        /// <returns></returns>
        /// <remarks>true:バージョンアップあり false:バージョンアップなし</remarks>
        public bool CheckProgVersion()
        {
            // Uses the list filled by CheckLicenseMangerVersion, so that method must run first. A
            // null list gives false.
            if (m_Programlist == null) return false;

            if (m_Programlist.Count != 0)
            {
                //取得する公開データのバージョンを確認
                ProgramInfo program = ProgramInfo.GetProgramInfo(m_Programlist, Utility.GetProgramName());
                if (program == null) return false;

                // Gives true only when the server version of this app is strictly newer than
                // Utility.GetVersion, and an empty local version gives false. For example, server
                // 2.1.0 against local 2.0.9 is equal at the first part and larger at the second,
                // so the result is true.
                string verPgm = Utility.GetVersion();
                if (verPgm != string.Empty)
                {
                    if (CompareProgVer(program.Version, verPgm) == 1)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// License Managerをダウンロードする
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DownloadLicenseManager()
        {
            // Requires the entry chosen by CheckLicenseMangerVersion and a live network.
            if (m_info == null) return false;

            if (!IsNetworkConnected()) return false;

            //ツールをダウンロードする
            foreach (Fileinfo item in m_info.ToolList)
            {
                // A tool is fetched only when it is not already present at its save path. It is
                // queued for install only when the download returned a path.
                if (File.Exists(Path.Combine(item.savePath, item.name)) == false)
                {
                    var filePath = await Task.Run(() => { return Download(item.dowloadURL, item.savePath, item.name); });
                    if (filePath != string.Empty)
                    {
                        m_installList.Add(item);
                    }
                }
            }

            //マニュアルをダウンロードする
            foreach (Fileinfo item in m_info.DocumentList)
            {
                // Documents are always downloaded, overwriting any old copy, but they are never
                // queued for install.
                var filepath = await Task.Run(() => { return Download(item.dowloadURL, item.savePath, item.name); });
            }

            //インストールファイルをダウンロードする
            foreach (Fileinfo item in m_info.InstallList)
            {
                // Install files are always downloaded and are queued when the download succeeds.
                string filePath = await Task.Run(() => { return Download(item.dowloadURL, item.savePath, item.name); });
                if (filePath != string.Empty)
                {
                    m_installList.Add(item);
                }
            }

            // Returns true even when some downloads failed; InstallList shows which files actually
            // arrived.
            return true;
        }

        /// <summary>
        /// ネットワークの接続状態
        /// </summary>
        /// <returns></returns>
        public bool IsNetworkConnected()
        {
            // The device counts as connected only when an active network exists and reports
            // IsConnected.
            ConnectivityManager connect = (ConnectivityManager)Android.App.Application.Context.GetSystemService("connectivity");
            if (connect.ActiveNetworkInfo != null && connect.ActiveNetworkInfo.IsConnected)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 外部アプリ起動(License Manager)
        /// </summary>
        public void StartLicenseManager()
        {
            StartLicenseManger();

        }

        /// <summary>
        /// 外部アプリ起動(License Manager)
        /// </summary>
        public static void StartLicenseManger()
        {
            try
            {
                // GetLaunchIntentForPackage gives null when the package is not installed. The
                // resulting failure, like any other here, is swallowed.
                Intent intent = Android.App.Application.Context.PackageManager.GetLaunchIntentForPackage("jp.co.obvedex.LicenseManager");
                Android.App.Application.Context.StartActivity(intent);
            }
            catch { }
        }

        /// <summary>
        /// License Managerのインストーラを起動
        /// </summary>
        /// <param name="activity"></param>
        public bool InstallAppManager(Android.App.Activity activity)
        {
            // Starts the installer for each queued file in turn. True only means an activity was
            // given, not that any install started.
            if (activity == null) return false;
            foreach (Fileinfo item in m_installList)
            {
                InstallApk(activity, Path.Combine(item.savePath, item.name));
            }
            return true;
        }

        /// <summary>
        /// アプリ(apkファイル)インストール起動
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="path"></param>
        public static void InstallApk(Activity activity, string path)
        {
            if (activity == null || String.IsNullOrEmpty(path))
            {
                return;
            }

            if (!File.Exists(path))
            {
                return;
            }

            try
            {
                Intent intent;
                Android.Net.Uri apkUri = null;

                // The FileProvider authority must be this package name plus .fileprovider. The
                // read grant lets the installer open the content URI. Before API 24, a plain file
                // URI is opened with ActionView instead.
                if ((int)(Build.VERSION.SdkInt) >= (int)(BuildVersionCodes.N))
                {
                    //Android7.0以降ではFromFile使えない代わりに、FileProvider 
                    intent = new Intent(Intent.ActionInstallPackage);
                    apkUri = FileProvider.GetUriForFile(activity, activity.PackageName + ".fileprovider", new Java.IO.File(path));
                    intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                }
                else
                {
                    intent = new Intent(Intent.ActionView);
                    apkUri = Android.Net.Uri.FromFile(new Java.IO.File(path));
                }

                // The package-archive MIME type routes the intent to the system installer.
                intent.SetDataAndType(apkUri, "application/vnd.android.package-archive");
                activity.StartActivity(intent);
            }
            catch (System.Exception) { }
        }



        /// <summary>
        /// ファイルダウンロードを行う
        /// </summary>
        /// <param name="uri">ダウンロード対象URI</param>
        /// <param name="directory">保存先パス</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>成功時：対象ファイルパス/失敗時：string.Empty</returns>
        private async Task<string> Download(string uri, string directory, string fileName)
        {
            string downloadFileName = string.Empty;
            WebResponse response = null;
            Stream stram = null;

            // A blank URI, folder or file name returns the empty path without sending any request.
            if (string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(directory) || string.IsNullOrEmpty(fileName)) return downloadFileName;
            try
            {
                // ファイルのダウンロード
                WebRequest request = WebRequest.Create(uri);
                response = await request.GetResponseAsync();

                // ストリームを取得
                stram = response.GetResponseStream();

                //ファイル作成
                downloadFileName = MakeFile(stram, directory, fileName);

                //解放
                response.Dispose();
                // The response and the stream are disposed on both the success path and the
                // failure path.
                stram.Dispose();
            }
            catch
            {
                response?.Dispose();
                stram?.Dispose();
                return string.Empty;
            }

            // ファイルのインストールサービスに通知
            if (downloadFileName != string.Empty)
            {
                // Only a file that was actually written is passed to Utility.ScanFile.
                Utility.ScanFile(downloadFileName);
            }
            return downloadFileName;
        }

        /// <summary>
        /// Parses the program list XML. Each /ProgramInformation/Program element with attributes
        /// becomes a ProgramInfo named by its Name attribute, holding its Version text and its
        /// Install, Document and Tool file entries. Any exception, such as a missing Name attribute
        /// or an unreadable file, makes the whole result null rather than a partial list.
        /// </summary>
        public System.Collections.Generic.List<ProgramInfo> GetProgramList(string xmlFilePath)
        {
            if (string.IsNullOrEmpty(xmlFilePath)) { return null; }
            System.Collections.Generic.List<ProgramInfo> programList = new System.Collections.Generic.List<ProgramInfo>();
            try
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver set, external entities and DTDs are not fetched while the file
                // loads.
                xml.XmlResolver = null;
                xml.Load(xmlFilePath);
                XmlNodeList programNodeList = xml.SelectNodes("/ProgramInformation/Program");
                foreach (XmlNode programNode in programNodeList)
                {
                    ProgramInfo item = new ProgramInfo();
                    if (programNode.Attributes != null)
                    {
                        item.Name = programNode.Attributes["Name"].Value;
                        for (int index = 0; index < programNode.ChildNodes.Count; index++)
                        {
                            XmlNode node = programNode.ChildNodes[index];
                            Fileinfo fileinfo = new Fileinfo();
                            switch (node.Name)
                            {
                                case "Version":
                                    // An empty Version element is skipped and the default empty
                                    // version is kept. The continue here moves on to the next
                                    // child node.
                                    if (string.IsNullOrEmpty(node.InnerText)) { continue; }
                                    item.Version = node.InnerText;
                                    break;
                                case "Install":
                                    fileinfo = GetFileinfo(node);
                                    // A file entry is kept only when its name differs from the
                                    // empty string.
                                    if (fileinfo.name != string.Empty)
                                    {
                                        item.InstallList.Add(fileinfo);
                                    }
                                    break;
                                case "Document":
                                    fileinfo = GetFileinfo(node);
                                    if (fileinfo.name != string.Empty)
                                    {
                                        item.DocumentList.Add(fileinfo);
                                    }
                                    break;
                                case "Tool":
                                    fileinfo = GetFileinfo(node);
                                    if (fileinfo.name != string.Empty)
                                    {
                                        item.ToolList.Add(fileinfo);
                                    }
                                    break;
                            }

                        }
                        // Programs are appended in document order, and GetProgramInfo later
                        // returns the first one with a matching name.
                        programList.Add(item);

                    }
                }
            }
            catch
            {
                return null;
            }

            return programList;
        }

        /// <summary>
        /// Builds one file entry from the node's Name attribute and its DownloadURL and SavePath
        /// child texts. Empty texts leave those fields untouched, and a null node gives a fresh
        /// empty entry.
        /// </summary>
        private Fileinfo GetFileinfo(XmlNode node)
        {
            Fileinfo res = new Fileinfo();
            if (node == null) { return res; }
            if (node.Attributes != null) { res.name = node.Attributes["Name"].Value; }
            for (int index = 0; index < node.ChildNodes.Count; index++)
            {
                XmlNode childNode = node.ChildNodes[index];
                switch (childNode.Name)
                {
                    case "DownloadURL":
                        if (string.IsNullOrEmpty(childNode.InnerText)) { continue; }
                        res.dowloadURL = childNode.InnerText;
                        break;
                    case "SavePath":
                        if (!string.IsNullOrEmpty(childNode.InnerText))
                        {
                            res.savePath = childNode.InnerText;
                        }
                        break;
                }


            }
            return res;
        }

        /// <summary>
        /// ダウンロードしたストリームからファイルを作成する
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="directory"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string MakeFile(Stream stream, string directory, string fileName)
        {
            // Blank arguments give null. A failure while creating the folder or writing the file
            // gives string.Empty.
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(directory)) { return null; }
            string res = string.Empty;
            try
            {
                if (!System.IO.Directory.Exists(directory))
                {
                    // フォルダがない場合は作成する
                    System.IO.Directory.CreateDirectory(directory);
                }

                // The whole download is buffered in memory and then written in one call, replacing
                // any existing file.
                string path = Path.Combine(directory, fileName);
                var data = ReadBinaryData(stream);
                System.IO.File.WriteAllBytes(path, data);

                res = path;
            }
            catch { return res; }
            return res;
        }

        public static byte[] ReadBinaryData(Stream st)
        {
            // Copies in 32 KB chunks (32 * 1024 = 32768 bytes) until Read returns 0 or less. The
            // stream itself is left open for the caller to dispose.
            var buffer = new byte[32 * 1024];
            using (var ms = new MemoryStream())
            {
                while (true)
                {
                    var read = st.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                        break;
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 二つのバージョンを比較する
        /// </summary>
        /// <param name="serVer">サーバ側の配布予定のバージョン</param>
        /// <param name="cilVer">アプリにすでに入っているバージョン</param>
        /// <returns></returns>
        /// <remarks>エラーは-1・アプリ側が古い時は1・アプリ側が新しい時は2・アプリとサーバ側バージョンが同じ場合は0/番台が変わる時は只エラーを返す</remarks>
        private int CompareProgVer(string serVer, string cilVer)
        {
            // Returns -1 for an empty server version or for a different number of dot-separated
            // parts, as with "1.2" against "1.2.0". Returns 1 for an empty local version.
            // Otherwise parts are compared left to right as integers and the first differing part
            // decides: server "1.2.10" against local "1.2.3" gives 1 at the third part, and all
            // parts equal gives 0. A non-numeric part makes int.Parse throw.
            if (string.IsNullOrEmpty(serVer)) { return -1; }
            if (string.IsNullOrEmpty(cilVer)) { return 1; } // そのアプリがなければ1を返す
            string[] serVerSplit = serVer.Split('.');
            string[] cilVerSplit = cilVer.Split('.');
            if (serVerSplit.Length != cilVerSplit.Length) { return -1; }
            for (int index = 0; index < serVerSplit.Length; index++)
            {
                if (int.Parse(cilVerSplit[index]) > int.Parse(serVerSplit[index])) { return 2; }
                if (int.Parse(cilVerSplit[index]) < int.Parse(serVerSplit[index])) { return 1; }
            }
            return 0;
        }
    }


    /// <summary>
    /// Holds one Program entry from the list: its name, its version text and three file lists. The
    /// lists are created empty so that parsing can add to them.
    /// </summary>
    public class ProgramInfo
    {
        private string m_Name = string.Empty;
        private string m_Version = string.Empty;
        private System.Collections.Generic.List<Fileinfo> m_InstallList;
        private System.Collections.Generic.List<Fileinfo> m_DocumentList;
        private System.Collections.Generic.List<Fileinfo> m_ToolList;


        public string Name { get => m_Name; set => m_Name = value; }
        public string Version { get => m_Version; set => m_Version = value; }
        public System.Collections.Generic.List<Fileinfo> InstallList { get => m_InstallList; set => m_InstallList = value; }
        public System.Collections.Generic.List<Fileinfo> DocumentList { get => m_DocumentList; set => m_DocumentList = value; }
        public System.Collections.Generic.List<Fileinfo> ToolList { get => m_ToolList; set => m_ToolList = value; }

        public ProgramInfo()
        {
            m_InstallList = new System.Collections.Generic.List<Fileinfo>();
            m_DocumentList = new System.Collections.Generic.List<Fileinfo>();
            m_ToolList = new System.Collections.Generic.List<Fileinfo>();
        }

        /// <summary>
        /// 指定のプログラム情報クラスを取得する。
        /// </summary>
        /// <returns></returns>
        public static ProgramInfo GetProgramInfo(System.Collections.Generic.List<ProgramInfo> list, string programName)
        {
            // Returns the first entry whose Name equals programName exactly, with case
            // significant. Returns null for a null list, an empty name or no match.
            if (list == null || string.IsNullOrEmpty(programName)) return null;
            foreach (ProgramInfo item in list)
            {
                if (item.Name == programName) { return item; }
            }
            return null;
        }
    }
}
