/*
 * Holds the feature-restriction passcode in memory and moves it to and from the AuthorizationCode
 * value under AppPackageTool.RegKey_Security through Common.RegistryMgr. A new instance starts
 * with an empty code. Read replaces it with the stored value, and Write stores the current value.
 * The static Write reads first and then overwrites with its argument, so the stored value always
 * ends as the given passcode.
 */
using ObveDex.Mobile.Common;
using System;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 機能制限の認証パスワードの入出力処理クラス
    /// </summary>
    public class AuthCodePrmIO
    {
        /// <summary>
        /// 認証パスワードキーワード
        /// </summary>
        private const String RegAuthorizationCode = "AuthorizationCode";

        /// <summary>
        /// 認証パスワード
        /// </summary>
        public string AuthorizationCode
        {
            get
            {
                return m_AuthorizationCode;
            }
            set
            {
                m_AuthorizationCode = value;
            }
        }

        private string m_AuthorizationCode = string.Empty;

        /// <summary>
        /// パスワードの読み込み
        /// </summary>
        public void Read()
        {
            // When nothing is stored yet, the code becomes an empty string rather than null.
            m_AuthorizationCode = Common.RegistryMgr.GetValue(
                    AppPackageTool.RegKey_Security,
                    RegAuthorizationCode,
                    string.Empty);
        }

        /// <summary>
        /// パスワードの書き込み
        /// </summary>
        public void Write()
        {
            Common.RegistryMgr.SetValue(
                    AppPackageTool.RegKey_Security,
                    RegAuthorizationCode,
                    m_AuthorizationCode);
        }

        /// <summary>
        /// パスワードの書き込み
        /// </summary>
        /// <param name="inputPasscode"></param>
        public static void Write(string inputPasscode)
        {
            AuthCodePrmIO passcodePRM = new AuthCodePrmIO();
            // The value read here is replaced on the next line before it is written back.
            passcodePRM.Read();
            passcodePRM.AuthorizationCode = inputPasscode;
            passcodePRM.Write();
        }
    }
}
