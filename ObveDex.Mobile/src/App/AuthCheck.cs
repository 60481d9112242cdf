/*
 * Decides whether restricted features are unlocked. CheckPassCode decodes an entered passcode with
 * Encript and accepts it only when two checks pass: the decoded serial must equal the last six
 * characters of the device MAC address, and the decoded version must equal AuthorizationVersion.
 * On success it stores the decoded package number in the registry, then stores the passcode
 * through AuthCodePrmIO. UpdateRegistry writes and resets AppPackageTool only when the package
 * changes.
 */
using System;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 機能制限の認証バージョンと
    /// 制限するかどうかを判定する集合クラス
    /// </summary>
    public static class AuthCheck
    {
        /// <summary>
        /// 認証方法バージョン
        /// 要件説明書に記載された認証方法に該当
        /// </summary>
        private const int AuthorizationVersion = 10;//重要!!!運用上のバージョンは上げない
        public static bool CheckPassword()
        {
            // The returned code is discarded, so this call has no effect on the result, which is
            // always true.
            GetDefaultAuthCode();
            return true;
        }

        /// <summary>
        /// パスワードに対して、ＩＤの取得、ＩＤ削除要求、ＩＤ登録要求を選択
        /// </summary>
        /// <param name="inputPasscode"></param>
        public static bool CheckPassCode(string inputPasscode)
        {
            Encript objEncript = new Encript();

            string serialString = string.Empty;
            int programID = new int();
            int programVersion = new int();

            // The bool result is not checked; if the text is not a number, the outputs keep their
            // initial values and the comparison below decides.
            objEncript.ReverseFromPassCode(inputPasscode, ref serialString, ref programID, ref programVersion);

            // Both the serial and the version must match; a passcode issued for another device or
            // another version returns false and writes nothing.
            if ((serialString == SerialNumber) &&
                (programVersion == AuthorizationVersion))
            {
                //パッケージの設定
                UpdateRegistry(programID);

                //パスコードの登録
                AuthCodePrmIO passcodePRM = new AuthCodePrmIO();
                passcodePRM.AuthorizationCode = inputPasscode;
                passcodePRM.Write();

                return true;
            }
            return false;
        }

        /// <summary>
        /// 製品シリアルに対応した製品コード(１０項目)を返却する 
        /// (TSC-3へのODM OEM用)
        /// </summary>
        /// <returns>規定外なら””</returns>
        public static string GetDefaultAuthCode()
        {
            return string.Empty;
        }

        /// <summary>
        /// レジストリへ書き込み
        /// </summary>
        /// <param name="newPackage"></param>
        public static void UpdateRegistry(int newPackage)
        {
            // Skipping equal values avoids a needless registry write and app reset.
            if ((int)AppPackageTool.Package != newPackage)
            {
                Common.RegistryMgr.SetValue(AppPackageTool.RegKey_Security, "Package", newPackage);

                //再起動だとアプリが多重起動することがるので
                AppPackageTool.Reset();
            }
        }

        /// <summary>
        /// MACアドレスの取得
        /// （6 characters of Mac address）
        /// </summary>
        private static string SerialNumber
        {
            get
            {
                // Colons are removed and, when at least six characters remain, only the last six
                // are compared; for example, twelve hex digits give their final six.
                string serialStr = Utility.GetMacAddress();
                serialStr = serialStr.Replace(":", "");
                string macAddStr = serialStr.ToUpper();

                if (serialStr.Length >= 6)
                {
                    macAddStr = serialStr.Substring(serialStr.Length - 6);
                }

                return macAddStr;
            }
        }
    }
}
