/*
 * Builds the coordinate-transformation settings screen and saves it back. Initialize creates an
 * enable toggle bound to TransCoordData.Enable, then SetInfoView appends the dependent views: a
 * height-use toggle, a note, horizontal and vertical tolerance fields loaded from TransCoordPrmIO,
 * a blank spacer and a status line. Each dependent view starts visible only when the stored Enable
 * is true. Flipping the toggle re-syncs that visibility and raises OnSettingChanged. DoWork copies
 * the toggles into TransCoordData and the database, and writes the two tolerances to the
 * TransCoordPrmIO store; turning the feature off also clears the transform settings.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class CoordTransCoordSelectSettingView : BaseReferencePositionView
    {
        #region CONST

        /// <summary>
        /// A single option-menu entry; CopyControlJob is an alias with the same underlying value,
        /// so the two names compare equal.
        /// </summary>
        public enum OptionMenuItem
        {
            /// <summary>
            /// 変換パラメータコピー
            /// </summary>
            ControlJob,
            CopyControlJob = ControlJob,
        }

        #endregion

        #region コンストラクタ

        public CoordTransCoordSelectSettingView(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;

            // Must be assigned before Initialize, which reads Enable, Is3DCalc and IsSettingDone
            // from this object.
            this.TransCoordData = dataCenter.TransCoordData;
            Initialize();
        }

        #endregion

        #region 初期化

        private void Initialize()
        {
            // リスト作成
            this.ViewList = new List<BaseViewObject>();

            // タイトルの初期化
            this.ViewTitle = Properties.Resources.UtilityTransCoord_Title;

            #region 変換パラメータ設定

            this.ViewEnable = new ViewBool();
            this.ViewEnable.TextMain = Properties.Resources.UtilityTransCoord_Enable;
            // The handler checks each dependent view for null, so if it fires before SetInfoView
            // has created them it only updates the views that already exist.
            this.ViewEnable.SelectedChanged += new EventHandler(this.OnSettingSelectedChanged);
            this.ViewEnable.IsGoneIcon = true;
            this.ViewEnable.Item = this.TransCoordData.Enable;
            this.ViewList.Add(this.ViewEnable);

            #endregion

            // Runs after ViewEnable is added, so the toggle always comes first in ViewList and the
            // dependent views follow in creation order.
            SetInfoView(TransCoordData.Enable);
        }
        #endregion

        #region プロパティ

        DataCenter DataCenter { get; set; }

        public ObveDex.Mobile.DBManager.TransCoordData TransCoordData { get; private set; }

        public ObveDex.Mobile.Common.ViewBool ViewEnable { get; private set; }

        public ObveDex.Mobile.Common.ViewBool ViewIs3DCalc { get; private set; }


        public ObveDex.Mobile.Common.ViewDetail ViewNewLine { get; private set; }

        public ObveDex.Mobile.Common.ViewDetail ViewInfo { get; private set; }

        public ObveDex.Mobile.Common.ViewTitle ViewHelpMessage { get; private set; }

        public ObveDex.Mobile.Common.ViewTitle ViewDiff { get; private set; }

        public ObveDex.Mobile.Common.ViewInt ViewHorizontal { get; private set; }

        public ObveDex.Mobile.Common.ViewInt ViewVertical { get; private set; }


        #endregion
        #region BaseViewObject

        public override void OnInitialzeView()
        {
        }
        #endregion
       
        #region Public()

        /// <summary>
        /// Save order: Enable first, then the reset when disabled, then Is3DCalc, then the database
        /// write, then the registry tolerances. Exceptions from these calls are not caught here.
        /// </summary>
        public bool DoWork()
        {
            #region 保存
            this.TransCoordData.Enable = this.ViewEnable.Item;

            // When the feature is turned off, the shared TransCoord settings are cleared and
            // IsSettingDone is reset, so GetInfoStr will report "not set" afterwards.
            if (this.TransCoordData.Enable == false)
            {
                // 全項目のExclude
                Common.TransCoord.GetInstance().ClearTransSetting();
                //変換パラメータ設定
                TransCoordData.IsSettingDone = false;
            }
            //3Dで標高も使用して計算
            TransCoordData.Is3DCalc = ViewIs3DCalc.Item;

            // 変換パラメータ設定
            this.TransCoordData.InsetToDB(this.DataCenter, false);

            // The tolerances go to the registry-backed TransCoordPrmIO store, not to the database,
            // so InsetToDB above does not persist them.
            TransCoordPrmIO prm = new TransCoordPrmIO();
            prm.Read();
            prm.SDDiff = ViewHorizontal.Item;
            prm.HDiff = ViewVertical.Item;
            prm.Write();
            #endregion
            // Always true; a failure shows up only as an exception.
            return true;
        }

        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// 情報View更新
        /// </summary>
        public void UpdateInfoView()
        {
            // ViewInfo is null until SetInfoView has run, hence the check below.
            string str = GetInfoStr();
            if (ViewInfo != null)
            {
                ViewInfo.TextData = str;
            }
        }
        /// <summary>
        /// オプションメニューデータ
        /// </summary>
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                var ret = new List<SelectItemData>();

                // The menu label is a literal string rather than a resource, and it is tied to
                // OptionMenuItem.ControlJob.
                SelectItemData.AddMenuItem(
                    "変換パラメータコピー",
                    OptionMenuItem.ControlJob, ref ret);

                return ret;
            }
        }

        #endregion

        #region Private()
        /// <summary>
        /// 情報View作成
        /// </summary>
        private void SetInfoView(bool enable)
        {
            // Cleared first so that UpdateInfoView does nothing until the new ViewInfo is created
            // at the end of this method.
            this.ViewInfo = null;

            var prm = new TransCoordPrmIO();
            // Read once here to seed both tolerance fields with the stored values, or the defaults
            // 10 and 50 when nothing is stored.
            prm.Read();

            #region 標高を使用
            ViewIs3DCalc = new Common.ViewBool();
            ViewIs3DCalc.TextMain = Properties.Resources.UtilityTransCoord_H_Enable;
            ViewIs3DCalc.Item = this.TransCoordData.Is3DCalc;
            ViewIs3DCalc.Visible = enable;
            ViewList.Add(ViewIs3DCalc);
            #endregion

            #region 標高を使用の注意書き
            ViewHelpMessage = new Common.ViewTitle();
            ViewHelpMessage.TextMain = Properties.Resources.UtilityTransCoord_H_Enable_Mes;
            ViewHelpMessage.ViewControlSize = Common.ViewControlSize.Small;
            ViewHelpMessage.BackColor = System.Drawing.Color.LightGray;
            ViewHelpMessage.Visible = enable;
            ViewList.Add(ViewHelpMessage);
            #endregion

            #region 水平差

            ViewDiff = new Common.ViewTitle();
            ViewDiff.ViewControlSize = Common.ViewControlSize.Small;
            ViewDiff.TextMain = Properties.Resources.AppSettStakeout_DiffHelp;
            ViewDiff.IsGoneIcon = true;
            ViewDiff.Visible = enable;
            ViewList.Add(ViewDiff);

            ViewHorizontal = new Common.ViewInt();
            ViewHorizontal.ViewControlSize = Common.ViewControlSize.Small;
            ViewHorizontal.TextMain = Properties.Resources.UtilityTransCoord_SDDiff;
            // The tolerances range from 0 to 1000 mm. A value of 0 turns off the pink residual
            // highlight in CoordTransPointConvertSettingView, because SetViewColor returns early
            // when the limit is 0.
            ViewHorizontal.Min = 0;
            ViewHorizontal.Max = 1000;
            ViewHorizontal.UnitString = "mm";
            ViewHorizontal.Visible = enable;
            ViewHorizontal.Item = prm.SDDiff;
            ViewList.Add(ViewHorizontal);

            #endregion



            #region 垂直差
            ViewVertical = new Common.ViewInt();
            ViewVertical.ViewControlSize = Common.ViewControlSize.Small;
            ViewVertical.TextMain = Properties.Resources.UtilityTransCoord_HDiff;
            ViewVertical.Min = 0;
            ViewVertical.Max = 1000;
            ViewVertical.UnitString = "mm";
            ViewVertical.Visible = enable;
            ViewVertical.Item = prm.HDiff;
            ViewList.Add(ViewVertical);
            #endregion

            #region 改行用
            // Uses empty title and text, so it only adds a blank row before the status line.
            ViewNewLine = new Common.ViewDetail(string.Empty, string.Empty);
            ViewNewLine.Visible = enable;
            ViewList.Add(ViewNewLine);
            #endregion

            #region 変換パラメータ表示
            ViewInfo = new Common.ViewDetail(Properties.Resources.UtilityTransCoord_ConvertParameter,
                GetInfoStr());
            ViewInfo.ViewControlSize = Common.ViewControlSize.Small;
            ViewInfo.Visible = enable;
            this.ViewList.Add(ViewInfo);
            #endregion
        }

        /// <summary>
        /// 情報文字列
        /// </summary>
        private string GetInfoStr()
        {
            // Defaults to the "not set" text and switches only when IsSettingDone is exactly true.
            string str = Properties.Resources.UtilityTransCoord_NoneSetting;

            if (TransCoordData.IsSettingDone == true)
            {
                str = Properties.Resources.UtilityTransCoord_SettingDone;
            }
            return str;
        }
        #endregion

        #region イベント

        /// <summary>
        /// A public delegate field rather than an event. It is invoked with a null sender.
        /// </summary>
        public EventHandler OnSettingChanged;

        /// <summary>
        /// Makes all seven dependent views visible or hidden to match the enable toggle, refreshes
        /// the status text, and then notifies listeners. Only visibility changes here; nothing is
        /// saved until DoWork.
        /// </summary>
        void OnSettingSelectedChanged(object sender, EventArgs e)
        {
            if (ViewIs3DCalc != null)
            {
                ViewIs3DCalc.Visible = ViewEnable.Item;
            }

            if (ViewHelpMessage != null)
            {
                ViewHelpMessage.Visible = ViewEnable.Item;
            }

            if (ViewNewLine != null)
            {
                ViewNewLine.Visible = ViewEnable.Item;
            }

            if (ViewInfo != null)
            {
                ViewInfo.Visible = ViewEnable.Item;
                // Recomputed from TransCoordData.IsSettingDone so the status text matches the
                // current flag whenever the toggle is flipped.
                ViewInfo.TextData = GetInfoStr();
            }

            if (ViewDiff != null)
            {
                ViewDiff.Visible = ViewEnable.Item;
            }

            if (ViewHorizontal != null)
            {
                ViewHorizontal.Visible = ViewEnable.Item;
            }

            if (ViewVertical != null)
            {
                ViewVertical.Visible = ViewEnable.Item;
            }

            if (this.OnSettingChanged != null)
            {
                this.OnSettingChanged(null, new EventArgs());
            }
        }
        #endregion
    }
}
