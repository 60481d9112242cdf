/*
 * Drives the LockAndGo settings screen, which has one on/off toggle. OnInitialzeView loads the
 * toggle through LockAndGoPrmIO, and DoWork saves it. LockAndGoPrmIO keeps the flag through
 * RegistryMgr under Settings\LockAndGo, value Enable, with false as the default.
 */
using System.Collections.Generic;

using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 画面情報クラス
    /// </summary>
    public class AppSettLockAndGoView : BaseView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSettLockAndGoView()
        {
            Initialize();
        }

        /// <summary>
        /// イニシャライズ
        /// </summary>
        private void Initialize()
        {
            // Only the title and the single toggle are set up here; no LayoutType is assigned in
            // this view.
            ViewList = new List<BaseViewObject>();
            ViewTitle = ObveDex.Mobile.App.Properties.Resources.AppSettTitle_LockAndGO;

            ViewEnable = new ViewBool();
            ViewEnable.TextMain = ObveDex.Mobile.App.Properties.Resources.AppSettLockAndGO_InitializeWay;
            ViewEnable.IsGoneIcon = true;
            ViewList.Add(ViewEnable);
        }

        public ViewBool ViewEnable { get; private set; }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public override void OnInitialzeView()
        {
            // If nothing is stored, Read gives false from DefaultValue.Enable.
            LockAndGoPrmIO lockAndGoIO = new LockAndGoPrmIO();
            lockAndGoIO.Read();

            // ファイルのデータを画面項目へ
            ViewEnable.Item = lockAndGoIO.Enable;
        }

        /// <summary>
        /// ファイルへの保存処理
        /// </summary>
        /// <returns></returns>
        public bool DoWork()
        {
            LockAndGoPrmIO lockAndGoIO = new LockAndGoPrmIO();
            // Read loads the stored state before the toggle's value replaces Enable.
            lockAndGoIO.Read();

            // 画面項目のデータをファイルへ

            lockAndGoIO.Enable = ViewEnable.Item;

            lockAndGoIO.Write();

            // DoWork returns true on every path that reaches here.
            return true;
        }
    }

    #region IO

    /// <summary>
    /// LockAndGo画面IO
    /// </summary>
    public class LockAndGoPrmIO
    {
        /// <summary>
        /// 情報キー
        /// </summary>
        private const string m_Key = @"Settings\LockAndGo";
        /// <summary>
        /// LockAndGoの有効無効
        /// </summary>
        private const string m_RegEnable = "Enable";

        /// <summary>
        /// LockAndGoの有効無効
        /// </summary>
        public bool Enable { get; set; }


        /// <summary>
        /// 読み込み
        /// </summary>
        public void Read()
        {
            Enable = RegistryMgr.GetValue<bool>(m_Key, m_RegEnable, DefaultValue.Enable);
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public void Write()
        {
            // Write passes only the key, the value name and the flag; the default is used only on
            // Read.
            RegistryMgr.SetValue<bool>(m_Key, m_RegEnable, Enable);
        }

        /// <summary>
        /// デフォルト値
        /// </summary>
        private class DefaultValue
        {
            /// <summary>
            /// LockAndGoの有効無効
            /// </summary>
            public static readonly bool Enable = false;

        }
    }
    #endregion
}
