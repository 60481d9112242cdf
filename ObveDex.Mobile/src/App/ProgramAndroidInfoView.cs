/*
 * Shows a program-information screen with a single detail row: the application version as the main
 * text and the sensor manager's TPSDK version as the sub text. The constructor sets the title and
 * layout and then calls Initialize, which gathers the version through Utility.GetVersion and wraps
 * the values in ProgramInfo. ProgramInfo prefixes each value with a label, so the row shows
 * labelled strings. OnInitialzeView does nothing, so the row is built once per instance.
 */
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class ProgramAndroidInfoView : BaseView
    {
        #region Construction
        public ProgramAndroidInfoView()
        {
            this.ViewTitle = "プログラム情報";

            this.LayoutType = LayoutType.Normal;
            Initialize();
        }
        #endregion

        #region private Method
        private void Initialize()
        {
            // S:プログラム情報
            this.ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewDetail viewDetail = null;

            string ver = string.Empty;
            string verDate = string.Empty;
            Utility.GetVersion(ref ver, ref verDate);
            // Field initializers run before the constructor body, so _AndroidVersion and
            // _ReleaseNow already hold their values when Initialize is called from the
            // constructor.
            ProgramInfo pi = new ProgramInfo(ver, this._AndroidVersion, Communications.SensorManagerCommon.SDKVersion, this._ReleaseNow);
            viewDetail = new ViewDetail();
            // The getter returns the labelled form, so TextMain is "Version:" followed by the
            // value from GetVersion. If that value stays empty, it reads just "Version:".
            viewDetail.TextMain = pi.Version;
            // Formatting with "{0}" yields the labelled TPSDK text unchanged; only Version and
            // TPSDK reach the screen.
            viewDetail.TextSub = string.Format("{0}", pi.TPSDK);
            viewDetail.ViewControlType = ViewControlType.ListView;
            this.ViewList.Add(viewDetail);
            // E:プログラム情報
        }

        private readonly ProgramInfo[] _ProgramInfoList = new ProgramInfo[]
        {
            new ProgramInfo("1.0.0", "4.0.3.214", "2.0.22.10032", "2016/6/10"),
            new ProgramInfo("1.1.0", "4.0.3.214", "2.0.22.10032", "2016/9/21"),
            new ProgramInfo("1.2.0", "4.0.3.214", "2.0.22.10032", "2016/12/9"),
            new ProgramInfo("1.3.0", "4.1.2.18", "2.0.138.13020", "2017/1/27"),
            new ProgramInfo("1.4.0", "4.2.2.11", "2.0.138.13020", "2017/3/31"),
            new ProgramInfo("1.4.1", "4.2.2.11", "2.0.138.13020", "2017/4/28"),
            new ProgramInfo("1.5.0", "4.2.2.11", "2.0.179.14103", "2017/6/29"),
            new ProgramInfo("1.5.1", "4.2.2.11", "2.0.179.14103", "2017/8/4"),
            new ProgramInfo("1.5.2", "4.5.0.486", "2.0.185.14666", "2017/10/20")
        };

        private readonly string _AndroidVersion = "4.5.0.486";

        private readonly string _ReleaseNow = "2017/12/21";

        /// <summary>
        /// Holds four display strings. Each setter prepends its label and each getter returns the
        /// labelled text.
        /// </summary>
        private class ProgramInfo
        {
            private string _version = string.Empty;
            private string _android = string.Empty;
            private string _tpsdk = string.Empty;
            private string _release = string.Empty;

            public string Version
            {
                get { return this._version; }
                // The label is added on every assignment, so assigning a getter's result back
                // doubles it, for example "Version:Version:".
                set { this._version = "Version:" + value; }
            }
            public string Android
            {
                get { return this._android; }
                set { this._android = "Xamarin Android:" + value; }
            }
            public string TPSDK
            {
                get { return this._tpsdk; }
                set { this._tpsdk = "TPSDK:" + value; }
            }
            public string Release
            {
                get { return this._release; }
                set { this._release = "Release:" + value; }
            }

            /// <summary>
            /// release defaults to empty, which still stores "Release:".
            /// </summary>
            public ProgramInfo(string ver, string android, string tpsdk, string release = "")
            {
                this.Version = ver;
                this.Android = android;
                this.TPSDK = tpsdk;
                this.Release = release;
            }
        }
        #endregion

        #region Public Method
        public override void OnInitialzeView()
        {
        }
        #endregion
    }
}
