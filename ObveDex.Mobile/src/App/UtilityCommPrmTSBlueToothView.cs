namespace ObveDex.Mobile.App
{
    using ObveDex.Mobile.Common;
    using static ObveDex.Mobile.Communications.TSControl;
    using System;
    using System.Collections.Generic;
    using ObveDex.Mobile.App.Properties;

    /// <summary>
    /// Bluetooth用諸元設定ビュークラス
    /// </summary>
    /// <seealso cref="ObveDex.Mobile.App.BaseReferencePositionView" />
    public class UtilityCommPrmTSBlueToothView : BaseReferencePositionView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UtilityCommPrmTSBlueToothView"/> class.
        /// </summary>
        public UtilityCommPrmTSBlueToothView()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // Controls appear on screen in the order they are added to ViewList, so the add order
            // below is the display order.
            this.ViewList = new List<BaseViewObject>();
            this.ViewTitle = Resources.Communications_Title;
            this.LayoutType = LayoutType.Setting;

            // 通信方法
            this.ViewProtocol = new View_Protocol();
            this.ViewProtocol.TextMain = Resources.Communications_Device;
            // Each change of protocol rebuilds which rows are visible and refills their values
            // from InstPrmIO.
            this.ViewProtocol.SelectedChanged += new EventHandler(this.protocol_SelectedChanged);

            this.ViewList.Add(this.ViewProtocol);

            // トータルステーションへの回転
            this.ViewTurnTo = new ViewBool();
            this.ViewTurnTo.TextMain = Resources.CommunicationsTurntoStakeout_Title;

            this.ViewList.Add(this.ViewTurnTo);

            // 測定（スタック）の最大値、最小値、初期値
            const int StackMaxValue = 60;
            const int StackMinValue = 5;
            const int StackDefaultValue = 2;
            // The spinner is in seconds. GetViewData multiplies by 1000 and SetVisible divides by
            // 1000, because InstPrmIO.Timeout holds milliseconds.
            this.ViewTimeOut = new ViewInt(StackMinValue, StackMaxValue, StackDefaultValue);
            this.ViewTimeOut.TextMain = Resources.CommunicationsTimeout_Title;
            this.ViewTimeOut.UnitString = Resources.CommunicationsTimeout_UnitString;

            this.ViewList.Add(this.ViewTimeOut);

            // ＥＤＭタイプ
            this.ViewEDMType = new View_EDMType();
            this.ViewEDMType.TextMain = Resources.CommunicationsEDMType_Title;

            this.ViewList.Add(this.ViewEDMType);

            // リモートキャッチャ
            this.ViewRemoteCatcher = new ViewBool();
            this.ViewRemoteCatcher.TextMain = Resources.CommunicationsPrm_RemoteCatcher;

            this.ViewList.Add(this.ViewRemoteCatcher);

            // チェックサム
            this.ViewCheckSum = new ViewBool();
            this.ViewCheckSum.TextMain = Resources.CommunicationsPrm_CheckSum;

            this.ViewList.Add(this.ViewCheckSum);

            // ターミネータ
            this.ViewTerminalType = new View_TerminalType();
            this.ViewTerminalType.TextMain = Resources.CommunicationsTerminalType_Title;

            this.ViewList.Add(this.ViewTerminalType);

            // Half Angle送出フラグ
            this.ViewHASend = new ViewBool();
            this.ViewHASend.TextMain = Resources.Communications_HASetting;

            this.ViewList.Add(this.ViewHASend);

            // 空行
            ViewDetail spaceObj = new ViewDetail();
            spaceObj.TextMain = string.Empty;
            spaceObj.ViewControlSize = ViewControlSize.Small;

            // This empty, small row only adds spacing before the help message.
            this.ViewList.Add(spaceObj);

            // ヘルプメッセージ
            this.ViewHelpMessage = new ViewTitle();
            // The help text is left empty here. SetVisible fills it in only for protocols that
            // have a message.
            this.ViewHelpMessage.TextMain = string.Empty;
            this.ViewHelpMessage.ViewControlSize = ViewControlSize.Small;
            this.ViewHelpMessage.BackColor = System.Drawing.Color.LightGray;

            this.ViewList.Add(this.ViewHelpMessage);
        }

        /// <summary>
        /// Called when [initialze view].
        /// </summary>
        public override void OnInitialzeView()
        {
            //設定
            this.InstPrmIO = new InstrumentPrmIO();
            // InstPrmIO is loaded before the protocol is set, because SetVisible reads from it to
            // fill the per-protocol rows.
            this.InstPrmIO.Read();
            this.ViewProtocol.Item = this.InstPrmIO.Protocol;
        }

        /// <summary>
        /// Called when [get view data].
        /// </summary>
        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// Gets or sets the view protocol.
        /// </summary>
        /// <value>
        /// The view protocol.
        /// </value>
        public View_Protocol ViewProtocol { get; private set; }

        /// <summary>
        /// Gets or sets the view turn to.
        /// </summary>
        /// <value>
        /// The view turn to.
        /// </value>
        public ViewBool ViewTurnTo { get; private set; }

        /// <summary>
        /// Gets or sets the view time out.
        /// </summary>
        /// <value>
        /// The view time out.
        /// </value>
        public ViewInt ViewTimeOut { get; private set; }

        /// <summary>
        /// Gets or sets the type of the view edm.
        /// </summary>
        /// <value>
        /// The type of the view edm.
        /// </value>
        public View_EDMType ViewEDMType { get; private set; }

        /// <summary>
        /// Gets or sets the view remote catcher.
        /// </summary>
        /// <value>
        /// The view remote catcher.
        /// </value>
        public ViewBool ViewRemoteCatcher { get; set; }

        /// <summary>
        /// Gets or sets the view check sum.
        /// </summary>
        /// <value>
        /// The view check sum.
        /// </value>
        public ViewBool ViewCheckSum { get; private set; }

        /// <summary>
        /// Gets or sets the type of the view terminal.
        /// </summary>
        /// <value>
        /// The type of the view terminal.
        /// </value>
        public View_TerminalType ViewTerminalType { get; private set; }

        /// <summary>
        /// Gets or sets the view HA send.
        /// </summary>
        /// <value>
        /// The view HA send.
        /// </value>
        public ViewBool ViewHASend { get; private set; }

        /// <summary>
        /// Gets or sets the view help message.
        /// </summary>
        /// <value>
        /// The view help message.
        /// </value>
        public ViewTitle ViewHelpMessage { get; private set; }

        private InstrumentPrmIO InstPrmIO { get; set; }

        /// <summary>
        /// Does the work.
        /// </summary>
        public void DoWork()
        {
            // Bluetooth情報を読み込む
            BTInfoPrmIO btInfoIO = new BTInfoPrmIO();
            // The stored Bluetooth settings are read first so that fields not changed here are
            // written back as they were.
            btInfoIO.Read();

            // Bluetoothを有効にする
            btInfoIO.IsEnableBT = true;
            // Selecting the Bluetooth link turns the radio Bluetooth flag off, so only one of the
            // two is stored as enabled.
            btInfoIO.IsEnableRadioBT = false;

            // Bluetooth情報を書き込む
            btInfoIO.Write();

            // A property cannot be passed by ref. The value goes through a local and is assigned
            // back before Write.
            InstrumentPrmIO instrumentPrmIO = this.InstPrmIO;
            this.GetViewData(ref instrumentPrmIO);
            this.InstPrmIO = instrumentPrmIO;
            this.InstPrmIO.Write();
        }

        /// <summary>
        /// Gets the view data.
        /// </summary>
        /// <param name="prm">The PRM.</param>
        private void GetViewData(ref InstrumentPrmIO prm)
        {
            // プロトコル
            prm.Protocol = this.ViewProtocol.Item;

            // ＴＳへの回転
            if (this.ViewTurnTo.Visible)
            {
                // Only visible rows are copied. Settings for rows the current protocol hides keep
                // their stored values.
                prm.TurnToStakeout = this.ViewTurnTo.Item;
            }

            // ＴＳ応答のタイムアウト
            if (this.ViewTimeOut.Visible)
            {
                // The timeout is converted from seconds to milliseconds, for example 10 becomes
                // 10000.
                prm.Timeout = this.ViewTimeOut.Item * 1000;
            }

            // ＥＤＭタイプ
            if (this.ViewEDMType.Visible)
            {
                prm.TypeEDM = this.ViewEDMType.Item;
            }

            // リモートキャッチャ
            if (this.ViewRemoteCatcher.Visible)
            {
                prm.IsUseRemoteCatcher = this.ViewRemoteCatcher.Item;
            }

            // チェックサム
            if (this.ViewCheckSum.Visible)
            {
                // The checksum is stored as an int, with 1 meaning on and 0 meaning off.
                // SetVisible treats any nonzero value as on.
                prm.Checksum = this.ViewCheckSum.Item ? 1 : 0;
            }

            // ターミネータ
            if (this.ViewTerminalType.Visible)
            {
                prm.EndMark = this.ViewTerminalType.Item;
            }

            // Half Angle送出フラグ
            if (this.ViewHASend.Visible)
            {
                prm.IsUseHACommand = this.ViewHASend.Item;
            }
        }

        /// <summary>
        /// Sets the visible.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <param name="prm">The PRM.</param>
        private void SetVisible(TSProtocolType protocol, InstrumentPrmIO prm)
        {
            // Every row is hidden first so that rows from a previously selected protocol do not
            // stay visible. Because GetViewData saves only visible rows, this also decides which
            // settings a save can change.
            this.SetInVisibleAll();

            // Integer division truncates, so 2500 ms is shown as 2 seconds. A value that is not a
            // whole number of seconds is rounded down on the next save.
            int timeout = prm.Timeout / 1000;

            switch (protocol)
            {
                case TSProtocolType.BellerioDR:
                    this.ViewTimeOut.Visible = true;
                    // The timeout is set on every branch that shows it, so the value always comes
                    // from InstPrmIO and not from the previous protocol.
                    this.ViewTimeOut.Item = timeout;
                    this.ViewEDMType.Visible = true;
                    this.ViewEDMType.Item = prm.TypeEDM;
                    this.ViewHelpMessage.Visible = true;
                    this.ViewHelpMessage.TextMain = Resources.CommunicationsHelpMessage_Bellerio;
                    break;
                case TSProtocolType.Dortator:
                    this.ViewTurnTo.Visible = true;
                    this.ViewTurnTo.Item = prm.TurnToStakeout;
                    this.ViewCheckSum.Visible = true;
                    this.ViewCheckSum.Item = prm.Checksum != 0;
                    this.ViewTimeOut.Visible = true;
                    this.ViewTimeOut.Item = timeout;
                    break;
                case TSProtocolType.Selvatro:
                // Selvatro2 shares the Selvatro rows and help message.
                case TSProtocolType.Selvatro2:
                    this.ViewTurnTo.Visible = true;
                    this.ViewTurnTo.Item = prm.TurnToStakeout;
                    // Selvatro uses its own title for the terminator row, and the Leica branches put
                    // the normal title back. The title has to be set on every branch because the
                    // row object is shared.
                    this.ViewTerminalType.TextMain = Resources.CommunicationsTerminalType_TitleForSelvatro;
                    this.ViewTerminalType.Visible = true;
                    // The choice list must be rebuilt before Item is set, since the terminator
                    // choices differ by protocol. Selvatro offers none or CR+LF.
                    this.ViewTerminalType.AddNoneCRLF();
                    this.ViewTerminalType.Item = prm.EndMark;
                    this.ViewTimeOut.Visible = true;
                    this.ViewTimeOut.Item = timeout;
                    this.ViewHelpMessage.Visible = true;
                    this.ViewHelpMessage.TextMain = Resources.CommunicationsHelpMessage_Selvatro;
                    break;
                case TSProtocolType.Leica:
                    this.ViewTerminalType.TextMain = Resources.CommunicationsTerminalType_Title;
                    this.ViewTerminalType.Visible = true;
                    // Leica offers CR or CR+LF, replacing any list left by a Selvatro selection.
                    this.ViewTerminalType.AddCRCRLF();
                    this.ViewTerminalType.Item = prm.EndMark;
                    this.ViewTimeOut.Visible = true;
                    this.ViewTimeOut.Item = timeout;
                    break;
                case TSProtocolType.Leica2:
                    // Leica2 differs from Leica only in also showing turn-to-stakeout.
                    this.ViewTurnTo.Visible = true;
                    this.ViewTurnTo.Item = prm.TurnToStakeout;
                    this.ViewTerminalType.TextMain = Resources.CommunicationsTerminalType_Title;
                    this.ViewTerminalType.Visible = true;
                    this.ViewTerminalType.AddCRCRLF();
                    this.ViewTerminalType.Item = prm.EndMark;
                    this.ViewTimeOut.Visible = true;
                    this.ViewTimeOut.Item = timeout;
                    break;
                case TSProtocolType.Pentax:
                    this.ViewTimeOut.Visible = true;
                    this.ViewTimeOut.Item = timeout;
                    break;
                case TSProtocolType.Pentax2:
                    this.ViewTimeOut.Visible = true;
                    this.ViewTimeOut.Item = timeout;
                    // Only Pentax2 shows the half-angle send flag. Plain Pentax shows the timeout
                    // alone.
                    this.ViewHASend.Visible = true;
                    this.ViewHASend.Item = prm.IsUseHACommand;
                    this.ViewHelpMessage.Visible = true;
                    this.ViewHelpMessage.TextMain = Resources.CommunicationsHelpMessage_Pentax2;
                    break;
            }
        }

        /// <summary>
        /// Sets the in visible all.
        /// </summary>
        private void SetInVisibleAll()
        {
            this.ViewTimeOut.Visible = false;
            this.ViewEDMType.Visible = false;
            this.ViewRemoteCatcher.Visible = false;
            this.ViewCheckSum.Visible = false;
            this.ViewTurnTo.Visible = false;
            this.ViewHASend.Visible = false;
            this.ViewTerminalType.Visible = false;
            this.ViewHelpMessage.Visible = false;
        }

        /// <summary>
        /// Handles the SelectedChanged event of the Protocol control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void protocol_SelectedChanged(object sender, EventArgs e)
        {
            // Without a sender there is no selected protocol to read, so the row layout is left
            // unchanged.
            if (sender == null)
            {
                return;
            }

            // An error while rebuilding the rows is shown to the user instead of escaping the
            // event handler.
            try
            {
                View_Protocol comboBox = sender as View_Protocol;
                this.SetVisible(comboBox.Item, this.InstPrmIO);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 通信方法
        /// </summary>
        public class View_Protocol : ViewObject
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="View_Protocol"/> class.
            /// </summary>
            public View_Protocol()
            {
                this.Initialize();
            }

            /// <summary>
            /// Initializes the table.
            /// </summary>
            private void Initialize()
            {
                //StackList定義（別メソッドで記載）
                ViewControlType = ViewControlType.Select;
                // Brimeto is always offered. The other brands are listed only when the Output
                // package is present.
                this.StackList.Add(GetSelectItemData(TSProtocolType.Brimeto));
                if (AppPackageTool.CheckPackage(AppPackage.Output) == true)
                {
                    //StackList定義（別メソッドで記載）
                    this.StackList.Add(GetSelectItemData(TSProtocolType.BellerioDR));
                    this.StackList.Add(GetSelectItemData(TSProtocolType.Dortator));
                    this.StackList.Add(GetSelectItemData(TSProtocolType.Selvatro));
                    this.StackList.Add(GetSelectItemData(TSProtocolType.Leica));
                    this.StackList.Add(GetSelectItemData(TSProtocolType.Leica2));
                    this.StackList.Add(GetSelectItemData(TSProtocolType.Pentax));
                    this.StackList.Add(GetSelectItemData(TSProtocolType.Pentax2));
                }
            }

            /// <summary>
            /// TSProtocolTypeのSelectItemData形式のデータを出力
            /// </summary>
            /// <param name="type">この種別のSelectItemDataを出力</param>
            /// <returns>SelectItemData</returns>
            private static SelectItemData GetSelectItemData(TSProtocolType type)
            {
                // Each entry stores the enum value as Data and its display text. Item casts Data
                // back to the enum.
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// Gets or sets the item.
            /// </summary>
            /// <value>
            /// The item.
            /// </value>
            public TSProtocolType Item
            {
                get { return (TSProtocolType)this.SelectItemData.Data; }
                // The display text is derived from the value, so setting Item keeps the text and
                // value in step.
                set { this.SetData(value, ToString(value)); }
            }

            /// <summary>
            /// Converts to string.
            /// </summary>
            /// <returns>A string that represents the current object.</returns>
            public override string ToString()
            {
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// to string.
            /// </summary>
            /// <param name="protocol">The protocol.</param>
            /// <returns>Item string.</returns>
            private static string ToString(TSProtocolType protocol)
            {
                switch (protocol)
                {
                    case TSProtocolType.Brimeto:
                        return Resources.CommunicationsBland_Focus35;

                    case TSProtocolType.BellerioDR:
                        return Resources.CommunicationsBrand_Bellerio;

                    case TSProtocolType.Dortator:
                        return Resources.CommunicationsBrand_DORTATOR;

                    case TSProtocolType.Selvatro:
                        return Resources.CommunicationsBrand_SELVATRO;

                    case TSProtocolType.Leica:
                        return Resources.CommunicationsBrand_LEICA1;

                    case TSProtocolType.Leica2:
                        return Resources.CommunicationsBrand_LEICA2;

                    case TSProtocolType.Pentax:
                        return Resources.CommunicationsBrand_Pentax1;

                    case TSProtocolType.Pentax2:
                        return Resources.CommunicationsBrand_Pentax2;

                    default:
                        // A protocol without a case shows an empty label.
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// ＥＤＭタイプ
        /// </summary>
        public class View_EDMType : ViewObject
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="View_EDMType"/> class.
            /// </summary>
            public View_EDMType()
            {
                this.Initialize();
            }

            /// <summary>
            /// Initializes the table.
            /// </summary>
            private void Initialize()
            {
                //StackList定義（別メソッドで記載）
                ViewControlType = ViewControlType.Select;
                this.StackList.Add(GetSelectItemData(EDMType.NPL));
                this.StackList.Add(GetSelectItemData(EDMType.Venus));
                this.StackList.Add(GetSelectItemData(EDMType.Other));
            }

            /// <summary>
            /// EDMTypeのSelectItemData形式のデータを出力
            /// </summary>
            /// <param name="type">この種別のSelectItemDataを出力</param>
            /// <returns>SelectItemData</returns>
            private static SelectItemData GetSelectItemData(EDMType type)
            {
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// Gets or sets the item.
            /// </summary>
            /// <value>
            /// The item.
            /// </value>
            public EDMType Item
            {
                get { return (EDMType)this.SelectItemData.Data; }
                set { this.SetData(value, ToString(value)); }
            }

            /// <summary>
            /// Converts to string.
            /// </summary>
            /// <returns>A string that represents the current object.</returns>
            public override string ToString()
            {
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// to string.
            /// </summary>
            /// <param name="type">The type.</param>
            /// <returns>Item string.</returns>
            private static string ToString(EDMType type)
            {
                switch (type)
                {
                    case EDMType.NPL:
                        return Resources.CommunicationsEDMType_1;

                    case EDMType.Venus:
                        return Resources.CommunicationsEDMType_2;

                    // DRPlus has no entry of its own in the list and shows the same text as Other.
                    case EDMType.DRPlus:
                    case EDMType.Other:
                        return Resources.CommunicationsEDMType_Other;

                    default:
                        // Any unlisted EDM value is shown with the NPL text.
                        return Resources.CommunicationsEDMType_1;
                }
            }
        }

        /// <summary>
        /// ターミネータ
        /// </summary>
        public class View_TerminalType : ViewObject
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="View_TerminalType"/> class.
            /// </summary>
            public View_TerminalType()
            {
                this.Initialize();
            }

            /// <summary>
            /// Initializes the table.
            /// </summary>
            private void Initialize()
            {
                //StackList定義（別メソッドで記載）
                ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// TerminalTypeのSelectItemData形式のデータを出力
            /// </summary>
            /// <param name="type">この種別のSelectItemDataを出力</param>
            /// <returns>SelectItemData</returns>
            private static SelectItemData GetSelectItemData(TerminalType type)
            {
                return new SelectItemData(type, ToString(type));
            }

            /// <summary>
            /// Gets or sets the item.
            /// </summary>
            /// <value>
            /// The item.
            /// </value>
            public TerminalType Item
            {
                get { return (TerminalType)this.SelectItemData.Data; }
                set { this.SetData(value, ToString(value)); }
            }

            /// <summary>
            /// Converts to string.
            /// </summary>
            /// <returns>A string that represents the current object.</returns>
            public override string ToString()
            {
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// to string.
            /// </summary>
            /// <param name="type">The type.</param>
            /// <returns>Item string.</returns>
            private static string ToString(TerminalType type)
            {
                switch (type)
                {
                    case TerminalType.None:
                        return Resources.CommunicationsTerminalType_NonForSelvatro;

                    case TerminalType.CR:
                        return Resources.CommunicationsTerminalType_CR;

                    case TerminalType.CRLF:
                        return Resources.CommunicationsTerminalType_CRLF;

                    default:
                        // Any unlisted terminator value is shown with the Selvatro "none" text.
                        return Resources.CommunicationsTerminalType_NonForSelvatro;
                }
            }

            /// <summary>
            /// "なし", "CR+LF"の追加設定
            /// </summary>
            public void AddNoneCRLF()
            {
                // The list is cleared first so that repeated protocol changes do not pile up
                // duplicate entries.
                this.StackList.Clear();
                this.StackList.Add(GetSelectItemData(TerminalType.None));
                this.StackList.Add(GetSelectItemData(TerminalType.CRLF));
            }

            /// <summary>
            /// "CR", "CR+LF"の追加設定
            /// </summary>
            public void AddCRCRLF()
            {
                this.StackList.Clear();
                this.StackList.Add(GetSelectItemData(TerminalType.CR));
                this.StackList.Add(GetSelectItemData(TerminalType.CRLF));
            }
        }
    }
}
