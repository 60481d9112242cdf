/*
 * Builds the authorization screen. It has a passcode entry field and a read-only field showing the
 * device's MAC address with its colons removed, and each field is followed by a help message.
 * OnInitialzeView fills the passcode from the stored authorization code and fills the address from
 * the device. DoWork first checks that the passcode is non-empty and exactly 20 characters, then
 * asks AuthCheck whether it is valid. It shows a warning and returns false at the first check that
 * fails.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class AuthorizationCheckView : BaseReferencePositionView
    {
        #region Construction
        public AuthorizationCheckView()
        {
            Initialize();
        }
        #endregion

        #region Private Method
        private void Initialize()
        {
            // ViewList is rebuilt here, so the order of the additions below is the order on
            // screen: passcode, its help, an entry with empty texts, serial number, its help.
            this.ViewList = new System.Collections.Generic.List<BaseViewObject>();

            this.ViewTitle = Resources.Authorization_Title;

            this.LayoutType = LayoutType.Normal;

            this.ViewPasscode = new ViewString();
            this.ViewPasscode.TextMain = Resources.Authorization_Passcode;
            this.ViewPasscode.Min = 0;
            this.ViewPasscode.Max = 20;
            this.ViewList.Add(this.ViewPasscode);
            // A property can't be passed by ref, so the list goes through a local that refers to
            // the same list object as ViewList.
            var list = this.ViewList;
            ListTool.AddHelpMessage(Resources.AuthorizationHelpMessage_Passcode, ref list);

            ListTool.AddList(string.Empty, string.Empty, ref list);

            this.ViewMacAddress = new ViewString();
            this.ViewMacAddress.TextMain = Resources.SettingsInstrument_SerialNo;
            // Read-only because its value comes from the device in OnInitialzeView, not from the
            // user.
            this.ViewMacAddress.Editable = false;
            this.ViewList.Add(this.ViewMacAddress);
            list = this.ViewList;
            ListTool.AddHelpMessage(Resources.AuthorizationHelpMessage_SerialNo, ref list);
        }
        #endregion

        #region Public Property
        /// <summary>パスコード</summary>
        public ViewString ViewPasscode { get; private set; }
        /// <summary>シリアル番号（MACアドレス）</summary>
        public ViewString ViewMacAddress { get; private set; }
        #endregion

        #region Public Method
        public override void OnInitialzeView()
        {
            AuthCodePrmIO passcodeManager = new AuthCodePrmIO();
            passcodeManager.Read();

            // An empty or missing stored code leaves the field's current Item as it is instead of
            // clearing it.
            if (!string.IsNullOrEmpty(passcodeManager.AuthorizationCode))
            {
                this.ViewPasscode.Item = passcodeManager.AuthorizationCode;
            }

            // Any colons are dropped, so a colon-separated address shows as one unbroken run of
            // characters.
            this.ViewMacAddress.TextData = Utility.GetMacAddress().Replace(":", "");
        }

        /// <summary>
        /// 認証結果チェック
        /// </summary>
        /// <returns>
        /// 正しい場合：true
        /// 誤ってる場合：false
        /// </returns>
        public bool DoWork()
        {
            string passCode = this.ViewPasscode.Item;

            // Input is validated first, so a blank or wrong-length passcode never reaches
            // AuthCheck. For example, 19 characters shows the input warning and returns false
            // without a lookup.
            if (CheckInputData(passCode))
            {
                if (!AuthCheck.CheckPassCode(passCode))
                {
                    MesBox.ShowWarning(Resources.AuthorizationMessage_WrongPasscode);
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion

        #region Private Method
        private static bool CheckInputData(string passCode)
        {
            // Null or empty input gets the same warning as a code whose length is anything other
            // than 20.
            if (string.IsNullOrEmpty(passCode))
            {
                MesBox.ShowWarning(Resources.AuthorizationMessage_InputPasscode);
                return false;
            }

            if (passCode.Length != 20) //パスコードが２０桁じゃない場合
            {
                MesBox.ShowWarning(Resources.AuthorizationMessage_InputPasscode);
                return false;
            }
            return true;
        }

        public override void OnGetViewData()
        {
        }
        #endregion
    }
}
