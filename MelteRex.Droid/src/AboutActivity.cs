/*
 * Runs the version screen. AboutActivity only hosts AboutFragment, which shows the version, build
 * and package label, opens the rights screen, and holds an update check and a log upload. Log
 * upload runs in a fixed order: download a management XML to learn the FTP host and CGI template,
 * zip the existing error logs, then upload over FTP with retries. The zip and the downloaded XML
 * are deleted afterwards. _URL and _CGI start from built-in defaults set in Init and are
 * overwritten only when the XML yields both values. DoFTP and UploadFile share the _FTP client,
 * which is rebuilt for every attempt.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Java.Net;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    /// <summary>
    /// Activity whose only job is to host AboutFragment; any exception during creation is shown
    /// through MesBox instead of escaping OnCreate.
    /// </summary>
    [Activity]
    public class AboutActivity : BaseActivity
    {
        /// <summary>
        /// Fixed title, the same text OnCreateView puts on the action bar.
        /// </summary>
        public override string ApplicationTitle
        {
            get
            {
                return "バージョン";
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                base.OnCreate(bundle);
                StartFragment(bundle, typeof(AboutFragment));
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }

    /// <summary>
    /// Fragment behind the version screen. The m_ view fields are looked up in OnStart and disposed
    /// in OnDestroy, so they are only valid between those two calls.
    /// </summary>
    public class AboutFragment : BaseDependOnOSFragment
    {
        /// <summary>
        /// リトライ件数 
        /// </summary>
        private readonly int _RetryCount = 2;

        View m_View;
        TextView m_TextVersion;
        TextView m_TextBuild;
        TextView m_TextPakege;
        Button m_ButtonUpdate;
        Button m_ButtonLicense;
        /// <summary>
        /// Created fresh on each update-button click and read later by the UI-thread callback in
        /// DoUpdate.
        /// </summary>
        Update m_Update;

        /// <summary>
        /// プロパティ：FTPアップロード
        /// </summary>
        ObveDex.Mobile.Communications.FTP _FTP { get; set; }
        /// <summary>
        /// プロパティ：サーバURL
        /// </summary>
        string _URL { get; set; }
        /// <summary>
        /// プロパティ：サーバCGI
        /// </summary>
        string _CGI { get; set; }

        /// <summary>
        /// Start
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // 画面を縦向きに固定
                Activity.RequestedOrientation = ScreenOrientation.Portrait;
                // The layout is inflated without attaching it to container; if inflation yields
                // null, the base class view is used so the later steps and OnStart still have a
                // view.
                m_View = inflater.Inflate(Resource.Layout.About, container, false);
                if (m_View == null)
                {
                    m_View = base.OnCreateView(inflater, container, savedInstanceState);
                }
                ((AppCompatActivity)Activity).SupportActionBar.Title = "バージョン";
                // Builds the menu data from OptionMenu and asks the activity to rebuild its
                // options menu so it matches this fragment.
                OptionMenuDatas = GetOptionMenuDatas(OptionMenu());
                if (Activity != null)
                {
                    Activity.InvalidateOptionsMenu();
                }
                // Init must run before any upload so that _URL and _CGI already hold their
                // defaults if the XML lookup fails.
                Init();
                return m_View;
            }
            catch (System.Exception ex)
            {
                // On failure the error is shown and null is returned, so the fragment ends up with
                // no view.
                MesBox.ShowUnexpected(ex);
            }
            return null;
        }

        /// <summary>
        /// OnStart
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            // Views are found through m_View, so OnCreateView must have produced a view before
            // OnStart runs.
            m_TextVersion = m_View.FindViewById<TextView>(Resource.Id.text_version);
            m_TextBuild = m_View.FindViewById<TextView>(Resource.Id.text_build);
            string version = string.Empty;
            string build = string.Empty;
            // GetVersion fills both strings by ref; when it returns false, the two text views keep
            // whatever text the layout gives them.
            if (Utility.GetVersion(ref version, ref build))
            {
                m_TextVersion.Text = "バージョン：" + version;
                m_TextBuild.Text = "ビルド：" + build;
            }

            m_TextPakege = m_View.FindViewById<TextView>(Resource.Id.text_pakage);
            m_TextPakege.Text = ShowPackageName();

            m_ButtonUpdate = m_View.FindViewById<Button>(Resource.Id.btn_update);
            m_ButtonUpdate.Click += OnUpdate_Click;
            // The click handler is attached, but the button starts disabled, so OnUpdate_Click
            // runs only once something enables it.
            m_ButtonUpdate.Enabled = false;
            m_ButtonLicense = m_View.FindViewById<Button>(Resource.Id.btn_license);
            m_ButtonLicense.Click += OnLicenseClick;
        }

        /// <summary>
        /// 利用権情報イベントハンドラ
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void OnLicenseClick(object sender, System.EventArgs e)
        {
            // Bool = true marks the rights screen as opened from here as an option, so
            // AuthorizationCheckFragment keeps the back key and menu (see its OnStart).
            ParcelableData parcelableData = new ParcelableData();
            parcelableData.Bool = true;
            StartFragment(typeof(AuthorizationCheckFragment), parcelableData);
        }
        /// <summary>
        /// Each click creates a new Update and a new progress dialog, then hands DoUpdate to the
        /// dialog as its work. DoUpdate must dismiss the dialog on every path.
        /// </summary>
        void OnUpdate_Click(object sender, System.EventArgs e)
        {
            try
            {
                m_Update = new Update();

                Progress = new CustomProgressDialog(Activity);
                Progress.Message = "アップデート確認中...";
                Progress.Show(new System.Threading.ThreadStart(DoUpdate));
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// アップデート
        /// </summary>
        private void DoUpdate()
        {
            try
            {
                // With the fragment detached there is no activity to show dialogs on, so the
                // progress dialog is just closed.
                if (Activity != null)
                {
                    // The check and all message boxes run in an async lambda on the UI thread,
                    // because Android views and dialogs may only be touched there.
                    Activity.RunOnUiThread(async () =>
                    {
                        try
                        {
                            // The result is a nullable bool. Null means the check could not be
                            // made and is shown as a request to connect to the internet. True
                            // means the manager tool has an update. False goes on to check this
                            // program's own version.
                            var ret = await m_Update.CheckLicenseMangerVersion();
                            if (ret == null)
                            {
                                await MesBox.ShowErrorAsync("インターネットに接続してください。");
                            }
                            else if (ret.Value)
                            {
                                // If the user declines, or DownloadLicenseManager returns false,
                                // control falls through to the Dismiss after the branches.
                                if (await MesBox.ShowQuestionAsync("管理ツールのアップデートがあります。更新しますか？"))
                                {
                                    if (await m_Update.DownloadLicenseManager())
                                    {
                                        await MesBox.ShowOKAsync("管理ツールのインストール完了後、管理ツールからLANDRiV Proを更新して下さい。");
                                        // The manager tool's installer is started only after the
                                        // user acknowledges the message; the module is then
                                        // closed.
                                        m_Update.InstallAppManager(Activity);
                                        FinishModule();
                                    }
                                }
                            }
                            else
                            {
                                // CheckProgVersion is synchronous. True launches the manager tool
                                // and closes the module; false only tells the user the latest
                                // version is installed.
                                if (m_Update.CheckProgVersion())
                                {
                                    await MesBox.ShowOKAsync("LANDRiV Proのアップデートがあります。" + System.Environment.NewLine + "管理ツールを起動します。");
                                    m_Update.StartLicenseManager();
                                    FinishModule();
                                }
                                else
                                {
                                    await MesBox.ShowOKAsync("最新バージョンがインストールされています。");
                                }
                            }
                            // Dismiss sits after all branches, so every outcome, including a
                            // declined prompt, closes the progress dialog.
                            Progress.Dismiss();
                        }
                        catch (System.Exception ex)
                        {
                            Progress.Dismiss();
                            MesBox.ShowUnexpected(ex);
                        }
                    });
                }
                else
                {
                    Progress.Dismiss();
                }
            }
            catch (System.Exception ex)
            {
                // This outer catch covers failures while posting to the UI thread; exceptions
                // inside the lambda are handled by its own catch.
                Progress.Dismiss();
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// パッケージ名を表示します。
        /// </summary>
        string ShowPackageName()
        {
            // Default label, kept whenever GlobalData.Package matches none of the cases below.
            var pacName = "基本パッケージ";

            // Codes come in pairs that share one label; for example 1 and 5 give one label and 8
            // and 12 another. Any unlisted value, including 0, keeps the default. Labels that
            // contain Environment.NewLine wrap onto two lines in the package text view.
            switch (GlobalData.Package)
            {
                case 1:
                case 5:
                    pacName = "TS基本パッケージ";
                    break;
                case 2:
                case 6:
                    pacName = "出来形パッケージ";
                    break;
                case 3:
                case 7:
                    pacName = "出来形＋TS基本パッケージ ";
                    break;
                case 9:
                case 13:
                    pacName = "GNSS＋TS基本パッケージ";
                    break;
                case 11:
                case 15:
                    pacName = "出来形＋GNSS" + System.Environment.NewLine + "＋TS基本パッケージ";
                    break;
                case 139:
                case 143:
                    pacName = "出来形＋GNSS" + System.Environment.NewLine + "＋R12i＋TS基本パッケージ";
                    break;
                case 75:
                case 79:
                    pacName = "出来形＋GNSS+帳票" + System.Environment.NewLine + "＋TS基本パッケージ";
                    break;
                case 203:
                case 207:
                    pacName = "出来形＋GNSS+帳票" + System.Environment.NewLine + "＋R12i+TS基本パッケージ";
                    break;
                case 19:
                case 23:
                    pacName = "出来形＋外部出力" + System.Environment.NewLine + "＋TS基本パッケージ";
                    break;
                case 27:
                case 31:
                    pacName = "出来形＋GNSS＋外部出力" + System.Environment.NewLine + "＋TS基本パッケージ";
                    break;
                case 155:
                case 159:
                    pacName = "出来形＋GNSS＋R12i" + System.Environment.NewLine + "＋外部出力+TS基本パッケージ";
                    break;
                case 91:
                case 95:
                    pacName = "出来形＋GNSS＋帳票" + System.Environment.NewLine + "＋外部出力＋TS基本パッケージ";
                    break;
                case 219:
                case 223:
                    pacName = "出来形＋GNSS＋帳票" + System.Environment.NewLine + "＋R12i+外部出力＋TS基本パッケージ";
                    break;
                case 8:
                case 12:
                    pacName = "GNSS基本パッケージ";
                    break;
                case 136:
                case 140:
                    pacName = "GNSS基本パッケージ+R12i";
                    break;
                case 72:
                case 76:
                    pacName = "GNSS基本パッケージ+帳票";
                    break;
                case 200:
                case 204:
                    pacName = "GNSS基本パッケージ+帳票" + System.Environment.NewLine + "+R12i";
                    break;
                case 10:
                case 14:
                    pacName = "出来形+GNSS基本パッケージ";
                    break;
                case 138:
                case 142:
                    pacName = "出来形+GNSS基本パッケージ" + System.Environment.NewLine + "+R12i";
                    break;
                case 74:
                case 78:
                    pacName = "出来形+GNSS基本パッケージ" + System.Environment.NewLine + "+帳票";
                    break;
                case 202:
                case 206:
                    pacName = "出来形+GNSS基本パッケージ" + System.Environment.NewLine + "+帳票+R12i";
                    break;
                case 24:
                case 28:
                    pacName = "外部出力＋GNSS基本パッケージ";
                    break;
                case 152:
                case 156:
                    pacName = "外部出力＋GNSS基本パッケージ" + System.Environment.NewLine + "+R12i";
                    break;
                case 88:
                case 92:
                    pacName = "外部出力＋GNSS基本パッケージ+帳票";
                    break;
                case 216:
                case 220:
                    pacName = "外部出力＋GNSS基本パッケージ" + System.Environment.NewLine + " +帳票+R12i";
                    break;
                case 26:
                case 30:
                    pacName = "出来形+外部出力" + System.Environment.NewLine + "+GNSS基本パッケージ";
                    break;
                case 154:
                case 158:
                    pacName = "出来形+外部出力" + System.Environment.NewLine + "+GNSS基本パッケージ+R12i";
                    break;
                case 90:
                case 94:
                    pacName = "出来形+外部出力" + System.Environment.NewLine + "+GNSS基本パッケージ+帳票";
                    break;
                case 218:
                case 222:
                    pacName = "出来形+外部出力" + System.Environment.NewLine + "+GNSS基本パッケージ+帳票+R12i";
                    break;
            }
            // Always returns a non-null label, so OnStart can assign it straight to the text view.
            return pacName;
        }

        /// <summary>
        /// Each view wrapper from OnStart is disposed and its field nulled, so fields that OnStart
        /// never set are skipped and a second call does nothing. The portrait lock from
        /// OnCreateView is then released before the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            if (m_TextVersion != null)
            {
                m_TextVersion.Dispose();
                m_TextVersion = null;
            }
            if (m_TextBuild != null)
            {
                m_TextBuild.Dispose();
                m_TextBuild = null;
            }
            if (m_TextPakege != null)
            {
                m_TextPakege.Dispose();
                m_TextPakege = null;
            }
            if (m_ButtonUpdate != null)
            {
                m_ButtonUpdate.Dispose();
                m_ButtonUpdate = null;
            }
            if (m_ButtonLicense != null)
            {
                m_ButtonLicense.Dispose();
                m_ButtonLicense = null;
            }
            Activity.RequestedOrientation = ScreenOrientation.Unspecified;
            base.OnDestroy();
        }

        /// <summary>
        /// オプションメニューリストを取得します。
        /// </summary>
        /// <returns>リスト</returns>
        public List<SelectItemData> OptionMenu()
        {
            // Returns an empty list, so GetOptionMenuDatas in OnCreateView gets no entries to
            // build.
            return new List<SelectItemData>();
        }

        /// <summary>
        /// オプションメニューからの呼び出しメニューの情報を更新します。
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);
                // menuItem is preset and is only used when GetMenuItem succeeds in reading the
                // selected item from sender.
                OptionMenuItem menuItem = OptionMenuItem.LogUpload;
                if (SelectItemData.GetMenuItem<OptionMenuItem>(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        case OptionMenuItem.LogUpload:
                            // Same pattern as the update check: a new progress dialog is given
                            // DoLogUpload as its work, and the finally block in DoLogUpload
                            // dismisses and clears it.
                            Progress = new CustomProgressDialog(Activity);
                            Progress.Message = AppResources.CommonMessage_ProgressDoing;
                            Progress.Show(new System.Threading.ThreadStart(DoLogUpload));
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Loads the built-in host and CGI template; SetFTPInfo may replace both later.
        /// </summary>
        private void Init()
        {
            _URL = _BASEURL;
            _CGI = _BASECGIURL;
        }

        /// <summary>
        /// ログファイルアップロード
        /// </summary>
        private async void DoLogUpload()
        {
            try
            {
                // Checked first so that nothing is downloaded or zipped without a connection; this
                // early return still passes through finally, which closes the dialog.
                if (!NetworkUtility.IsConnectedToInternet())
                {
                    await MesBox.ShowErrorAsync("インターネットに接続してください。");
                    return;
                }

                // Refreshes _URL and _CGI from the management XML; when that fails, the Init
                // defaults stay in place and the upload goes ahead with them.
                SetFTPInfo();

                // An empty result means either that no error log exists or that zipping failed.
                string path = MakeZip();

                if(string.IsNullOrEmpty(path))
                {
                    await MesBox.ShowErrorAsync("アップロードするログファイルが存在しません。");
                    return;
                }

                int count = 0;

                // count holds the failures after the first one. With _RetryCount 2: the first
                // failure moves count from 0 to 1, the second from 1 to 2, and the third finds
                // count equal to 2, so the zip is deleted and an error is shown. On success,
                // UploadFile has already deleted the zip.
                while(!DoFTP(path))
                {
                    if(count == _RetryCount)
                    {
                        DeleteFile(path);
                        await MesBox.ShowErrorAsync("ログファイルのアップロードに失敗しました。もう一度お試しください。");
                        return;
                    }
                    count++;
                }

                await MesBox.ShowOKAsync("ログファイルのアップロードが完了しました。");
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
            finally
            {
                // The downloaded management XML is removed on every path. The dialog is dismissed
                // and set to null so the next action creates its own.
                DeleteFile(_MANAGEFILE);
                Progress.Dismiss();
                Progress = null;
            }
        }

        /// <summary>
        /// ログファイルアップロード用ファイル取得処理＆XML解析処理
        /// </summary>
        /// <returns>正常:true 異常:false</returns>
        private bool SetFTPInfo()
        {
            // The management XML is fetched with the Basic-auth account into _MANAGEFILE; on a
            // failed download, the fields stay unchanged and false is returned.
            if (!NetworkUtility.MakeFileByHttpGetResponse(_MANAGEURL, _AUTHUSER, _AUTHPASS, true, _MANAGEFILE))
            {
                return false;
            }

            string url = null;
            string cgi = null;

            // The fields are overwritten only when both a URL and a CGI were found, so a partial
            // XML never mixes one new value with one default.
            bool ret = XmlTool.GetSiteInfo(_MANAGEFILE, ref url, ref cgi);
            if (ret == true)
            {
                _URL = url;
                _CGI = cgi;
            }

            return ret;
        }

        /// <summary>
        /// FTPアップロード「別スレッドから呼ばれる」
        /// </summary>
        /// <returns>FTP処理成否「True：成功」「False：失敗」</returns>
        private bool DoFTP(string path)
        {
            if(string.IsNullOrEmpty(path))
            {
                return false;
            }

            try
            {
                // A new client is built for every attempt, so each retry opens a fresh connection
                // to the current _URL and _PORT.
                if (_FTP != null)
                {
                    _FTP = null;
                }
                _FTP = new ObveDex.Mobile.Communications.FTP(_URL);
                _FTP.Port = _PORT;
                _FTP.ConnectionTimeout = 10000;
                // The steps must succeed in order: login, change to the logfiles directory, then
                // upload. The first failure returns false so DoLogUpload can retry.
                if (!_FTP.Connect(_USER, _PASS))
                {
                    return false;
                }
                if (!_FTP.ChangeDirectory("logfiles"))
                {
                    return false;
                }
                if (!UploadFile(path))
                {
                    return false;
                }

                return true;
            }
            finally
            {
                // Disconnect runs after every attempt that got past the path check, whether it
                // succeeded or failed, including a failed Connect.
                _FTP.Disconnect();
            }
        }

        /// <summary>
        /// CGI起動処理
        /// </summary>
        /// <returns>CGI処理成否「True：成功」「False：失敗」</returns>
        private bool DoCGI(string path)
        {
            if(string.IsNullOrEmpty(path))
            {
                return false;
            }

            // Fills the CGI template's three placeholders in order with a fixed type string, the
            // MAC address with its colons removed and the zip's file name, then sends it as an
            // HTTP GET with the Basic-auth account.
            return NetworkUtility.HttpSendGetMethod(string.Format(_CGI, "MelteRex", Utility.GetMacAddress().Replace(":", ""), Path.GetFileName(path)), _AUTHUSER, _AUTHPASS, true);
        }

        /// <summary>
        /// ファイルアップロード
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>ファイルアップロード成否「True：成功」「False：失敗」</returns>
        private bool UploadFile(string path)
        {
            try
            {
                // A missing file counts as a failed attempt.
                if (!File.Exists(path))
                {
                    return false;
                }

                bool ret = false;

                // The stream is opened and closed here; SendFile receives the full local path as
                // its second argument.
                using (FileStream isInput = File.OpenRead(path))
                {
                    ret = _FTP.SendFile(isInput, path);
                    isInput.Close();
                }

                // The zip is deleted only after a successful send, so a failed attempt leaves it
                // in place for the next retry.
                if (ret)
                {
                    DeleteFile(path);
                }

                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="path"></param>
        private void DeleteFile(string path)
        {
            // Null, empty or missing paths are ignored, so callers such as the finally block in
            // DoLogUpload can call this without checking first.
            if(string.IsNullOrEmpty(path))
            {
                return;
            }
            if(File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// ファイルを圧縮する(自分以外のエラーログファイルを圧縮する)
        /// </summary>
        /// <returns>圧縮したファイルパス</returns>
        private string MakeZip()
        {
            try
            {
                // The name is a fixed prefix, the MAC address with its colons removed and a
                // timestamp laid out as yyyy_MMdd_HHmmss, ending in .zip, inside the app download
                // folder.
                string path = string.Format("{0}_{1}_", "MelteRex", Utility.GetMacAddress().Replace(":", ""));
                var dt = System.DateTime.Now;
                path += string.Format("{0}_{1}{2}_{3}{4}{5}", dt.Year.ToString("0000"), dt.Month.ToString("00"), dt.Day.ToString("00"), dt.Hour.ToString("00"), dt.Minute.ToString("00"), dt.Second.ToString("00")) + ".zip";
                path = Path.Combine(ConstantData.AppDownloadPath, path);

                bool isEntry = false;
                // Update mode opens the archive if the file exists and creates it otherwise.
                using (var archive = global::System.IO.Compression.ZipFile.Open(path, global::System.IO.Compression.ZipArchiveMode.Update))
                {
                    // Only the two fixed error log files are candidates; each one that exists is
                    // stored under its bare file name.
                    foreach (string errorLogPath in _ErrorTextList)
                    {
                        if (File.Exists(errorLogPath))
                        {
                            global::System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(archive, errorLogPath, Path.GetFileName(errorLogPath), global::System.IO.Compression.CompressionLevel.Optimal);
                            isEntry = true;
                        }

                    }
                }
                // With no entries, the empty archive is removed and an empty string is returned,
                // which DoLogUpload reports as no log file to upload.
                if (!isEntry)
                {
                    DeleteFile(path);
                    return string.Empty;
                }
                return path;
            }
            catch (Exception ex)
            {
                // A zipping error is shown here and also turned into an empty result, so the
                // caller then reports that there is no log file.
                MesBox.ShowUnexpected(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// オプションメニュー
        /// </summary>
        enum OptionMenuItem
        {
            /// <summary>
            /// The only entry OnOptionsItemSelected handles.
            /// </summary>
            LogUpload
        }

        /// <summary>
        /// Default FTP host, used until SetFTPInfo reads one from the management XML.
        /// </summary>
        private static readonly string _BASEURL = "logs.example";
        /// <summary>
        /// Port set on every new FTP client in DoFTP.
        /// </summary>
        private static readonly int _PORT = 10021;
        private static readonly string _USER = "<ftp-user>";              // サーバーアカウント
        private static readonly string _PASS = "<ftp-password>";              // サーバーパスワード
        private static readonly string _AUTHUSER = "<auth-user>";              // ＢＡＳＩＣ認証アカウント
        private static readonly string _AUTHPASS = "<auth-password>";              // ＢＡＳＩＣ認証パスワード

        /// <summary>
        /// Format template with three placeholders, filled in order by DoCGI; SetFTPInfo may
        /// replace it with the CGI value from the XML.
        /// </summary>
        private static readonly string _BASECGIURL = "http://logs.example/cgi-bin3/sendmailx.cgi?TYPE={0}&SN={1}&NAME={2}";

        private static readonly string _MANAGEURL = "http://logs.example/support/logfiles/manage.xml";
        /// <summary>
        /// Local copy of the management XML, written by SetFTPInfo and deleted in the finally block
        /// of DoLogUpload.
        /// </summary>
        private static readonly string _MANAGEFILE = Path.Combine(ConstantData.AppDownloadPath, "manage.xml");
        /// <summary>
        /// The only files MakeZip collects; files missing from disk are skipped.
        /// </summary>
        private static readonly string[] _ErrorTextList = new string[] { Path.Combine(ConstantData.AppDownloadPath, "error.txt"), Path.Combine(ConstantData.AppDownloadPath, "error1.txt") };

        /// <summary>
        /// XML解析(XMLファイル内のファイル情報取得処理)
        /// </summary>
        internal class XmlTool
        {
            /// <summary>
            /// FTPサイトのURLとCGIを取得する
            /// </summary>
            /// <param name="xmlFilePath">Xmlファイルパス</param>
            /// <param name="url">URL</param>
            /// <param name="cgi">CGI</param>
            /// <returns>結果</returns>
            public static bool GetSiteInfo(string xmlFilePath, ref string url, ref string cgi)
            {
                // An empty path returns false and leaves url and cgi untouched; otherwise both are
                // reset to null first, so the caller never gets back values left over from before.
                if(string.IsNullOrEmpty(xmlFilePath))
                {
                    return false;
                }

                url = null;
                cgi = null;

                try
                {
                    System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                    // With no resolver, the loader fetches no external DTDs or entities that the
                    // downloaded file might reference.
                    xd.XmlResolver = null;
                    xd.Load(xmlFilePath);
                    string protocol = string.Empty;
                    // Only Site elements directly under the SiteInformation root are read.
                    System.Xml.XmlNodeList sites = xd.SelectNodes("/SiteInformation/Site");

                    foreach (System.Xml.XmlNode xNode in sites)
                    {
                        //XMLから値を取得
                        if (xNode.Attributes != null)
                        {
                            // Only sites whose Protocol attribute is exactly FTP count; all other
                            // sites are skipped.
                            protocol = xNode.Attributes["Protocol"].Value;
                            if(protocol != "FTP")
                            continue;

                            // Non-empty URL and CGI children are taken. A later child or a later
                            // FTP site overwrites earlier values, so the last non-empty one wins.
                            // The continue statements inside the switch move on to the next child.
                            for (int i = 0; i < xNode.ChildNodes.Count; i++)
                            {
                                System.Xml.XmlNode elementNode = xNode.ChildNodes[i];

                                switch (elementNode.Name)
                                {
                                    case "URL":
                                        if (string.IsNullOrEmpty(elementNode.InnerText))
                                        {
                                            continue;
                                        }
                                        url = elementNode.InnerText;
                                        break;
                                    case "CGI":
                                        if (string.IsNullOrEmpty(elementNode.InnerText))
                                        {
                                            continue;
                                        }
                                        cgi = elementNode.InnerText;
                                        break;
                                    default:
                                        continue;
                                }
                            }
                        }
                    }
                }
                catch (System.Xml.XmlException)
                {
                    // A malformed file is reported as failure.
                    return false;
                }

                // Both values are required; an FTP site with a URL but no CGI yields false.
                if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(cgi))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
