/*
 * Collects the name and options for adding or editing a road cross-section: a copy-from toggle
 * with a read-only source-name row, and a link toggle. InitialzeView records the target
 * BuildFormID, loads the saved toggle states through XSectionNamePrmIO, and hides the copy rows
 * when no cross-sections exist or when an existing one is being edited. SetPopupMenu picks which
 * menu the PopupMenu property builds, and SetXSection stores the chosen copy source. DoWork
 * rejects a cumulative distance that another stored cross-section already uses, then either copies
 * composed points and build form from the source or strips sloped points, and sets the link flag.
 * InitialzeView must run before DoWork, because DoWork relies on the BuildFormID it sets.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    //==================================================================
    //! 道路線型計画　横断図表　横断名入力ビュークラス
    /*!
    *  （説　明）横断名入力ビューのクラス
    *
    *  （概　要）横断名入力ビューのクラス。
    */
    //==================================================================
    public class RoadPlanXSectionInputNameView : BaseXSectionUserSelectView
    {
        //==================================================================
        //! POPUP MENUの割出し
        /*!
        *  （機　能）POPUP MENUの割出し
        *  @param なし
        *  @return POPUP MENU
        *  @exception なし
        *  （処理概要）
        *      ①POPUP MENUの割出し
        */
        //==================================================================
        #region POPUP MENUの割出し
        private PopupMenuItem m_PopupMenuItem;

        /// <summary>
        /// Each value names both the menu that PopupMenu builds and the value carried by that
        /// menu's single item.
        /// </summary>
        public enum PopupMenuItem
        {
            SelectCoord,
            SelectXSection
        }
        #endregion

        #region 横断形状ファイルを新規作成する際の設定
        /// <summary>
        /// Only builds the rows; InitialzeView must be called afterwards to load saved or existing
        /// values.
        /// </summary>
        public RoadPlanXSectionInputNameView(DataCenter dataCenter) : base(dataCenter)
        {
            this.Initialize();
        }

        private void Initialize()
        {
            this.ViewTitle = Resources.RoadPlanXSection_Title;
            this.LayoutType = LayoutType.Setting;

            // Name
            this.ViewXSectionName.TextMain = Resources.CommonRoad_XSectionName;

            // Copy X-Section Information
            this.ViewCopyXSection = new ViewBool();
            // The handler only reacts to the toggle being turned off; turning it on does not
            // choose a source.
            this.ViewCopyXSection.TextMain = Resources.RoadPlanXSection_CopyXSection;
            this.ViewCopyXSection.SelectedChanged += viewCopyXSection_SelectedChanged;
            this.ViewList.Add(this.ViewCopyXSection);

            // Copy X-Section Name
            this.ViewCopyXSectionName = new ViewString();
            this.ViewCopyXSectionName.TextMain = Resources.RoadPlanXSection_CopyXSectionName;
            // Stays empty until SetXSection fills it; being read-only, it is filled through the
            // item menu rather than by typing.
            this.ViewCopyXSectionName.Item = string.Empty;
            this.ViewCopyXSectionName.ReadOnly = true;
            this.ViewCopyXSectionName.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            this.ViewList.Add(this.ViewCopyXSectionName);

            // Connect X-Section Information
            this.ViewConnectXSection = new ViewBool();
            this.ViewConnectXSection.TextMain = Resources.RoadPlanXSection_ConnectXSection;
            this.ViewList.Add(this.ViewConnectXSection);
        }

        /// <summary>
        /// Clearing both the shown name and XSectionCopy means a later re-enable starts with no
        /// source, so DoWork warns instead of copying a stale one.
        /// </summary>
        private void viewCopyXSection_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.ViewCopyXSection.Item)
                {
                    this.ViewCopyXSectionName.Item = string.Empty;
                    this.XSectionCopy = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of escaping the event handler.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Set by SetXSection; null means no source has been chosen, which CopyXSection reports
        /// with a warning.
        /// </summary>
        private XSection XSectionCopy { get; set; }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> listMenu = new List<SelectItemData>();

                // m_PopupMenuItem is set by SetPopupMenu; before any call it holds SelectCoord,
                // the enum's zero value.
                switch (this.m_PopupMenuItem)
                {
                    case PopupMenuItem.SelectCoord:
                        // 座標選択
                        SelectItemData.AddMenuItem<PopupMenuItem>(
                            Resources.CommonMenuItem_ElementCoordSelect,
                            PopupMenuItem.SelectCoord,
                            ref listMenu);
                        break;

                    case PopupMenuItem.SelectXSection:
                        // With the copy toggle off this case returns an empty list, so no source
                        // can be picked.
                        if (this.ViewCopyXSection.Item)
                        {
                            // 横断形状選択
                            SelectItemData.AddMenuItem<PopupMenuItem>(
                                Resources.RoadManagerXSection_Select,
                                PopupMenuItem.SelectXSection,
                                ref listMenu);
                        }
                        break;
                }

                return listMenu;
            }
        }

        public ViewBool ViewCopyXSection { get; private set; }

        public ViewString ViewCopyXSectionName { get; protected set; }

        public ViewBool ViewConnectXSection { get; private set; }

        public int BuildFormID { get; set; }

        /// <summary>
        /// buildFormID 0 means a new cross-section; any other value is treated as editing that
        /// build form.
        /// </summary>
        public void InitialzeView(int buildFormID)
        {
            this.BuildFormID = buildFormID;

            XSectionNamePrmIO prmIO = new XSectionNamePrmIO();
            // Read falls back to the defaults (both true) for values not yet stored.
            prmIO.Read();

            // コピー指定
            this.ViewCopyXSection.Item = prmIO.IsCopyXSection;

            // 連動指定
            this.ViewConnectXSection.Item = prmIO.IsConnectXSection;

            // 横断図一覧が0件の時は、コピー指定のチェックボックスは非表示
            if (this.DataCenter.RoadCadControl.XSectionDataAll.Count == 0)
            {
                // Forcing the toggle off also keeps DoWork out of its copy branch, since there is
                // nothing to copy from.
                this.ViewCopyXSection.Item = false;
                this.ViewCopyXSection.Visible = false;

                // コピー元横断名のUI非表示
                this.ViewCopyXSectionName.Visible = false;
            }

            // 修正
            if (buildFormID != 0)
            {
                // 横断図情報の取得
                XSection xSection = XSectionControlEx.GetXSection(this.DataCenter, buildFormID);
                // If the build form is not found, the rows keep the saved toggle values and the
                // copy rows stay as set above.
                if (xSection != null)
                {
                    // 横断名
                    this.ViewXSectionName.Item = xSection.Name;

                    this.ViewCopyXSection.Visible = false;
                    this.ViewCopyXSectionName.Visible = false;

                    // 連動指定
                    bool linkStatus = false;
                    // The return value is ignored; when BuildForm is null the method leaves
                    // linkStatus at the false set just above.
                    GetXSectionLinkStatus(xSection.BuildForm, ref linkStatus);
                    this.ViewConnectXSection.Item = linkStatus;
                }
            }
        }

        /// <summary>
        /// Linked means no build form carries FixedFlg; for example, two entries where only the
        /// second has the flag give linkStatus false. Returns false only for a null list, leaving
        /// linkStatus untouched.
        /// </summary>
        private static bool GetXSectionLinkStatus(List<DbBuildForm> buildForms, ref bool linkStatus)
        {
            if (buildForms == null)
            {
                return false;
            }

            for (int i = 0; i < buildForms.Count; i++)
            {
                if (((buildForms[i].Attributes & (int)XSectionData.XSectionAttribute.FixedFlg) != 0))
                {
                    linkStatus = false;
                    return true;
                }
            }

            linkStatus = true;

            return true;
        }

        public void SetPopupMenu(ViewObject instance)
        {
            // Reference comparison: the name row gets the coordinate menu, and every other row,
            // including the copy-name row, gets the cross-section menu.
            if (instance == this.ViewXSectionName)
            {
                this.m_PopupMenuItem = PopupMenuItem.SelectCoord;
            }
            else
            {
                this.m_PopupMenuItem = PopupMenuItem.SelectXSection;
            }
        }

        public void SetXSection(int index)
        {
            // If no entry matches, XSectionCopy becomes null but the name row keeps whatever it
            // showed before.
            this.XSectionCopy = GetXSection(this.DataCenter, index);

            if (this.XSectionCopy != null)
            {
                this.ViewCopyXSectionName.SetData(this.XSectionCopy, this.XSectionCopy.Name);
            }
        }

        private static XSection GetXSection(DataCenter dataCenter, int index)
        {
            if ((dataCenter != null) && (dataCenter.RoadCadControl != null))
            {
                // The list entry only supplies a BuildFormID; the full cross-section is then
                // loaded through XSectionControlEx.
                XSectionData XSectionData = Util.Find(dataCenter.RoadCadControl.XSectionDataAll, index);
                if (XSectionData != null)
                {
                    return XSectionControlEx.GetXSection(dataCenter, XSectionData.XSection.BuildFormID);
                }
            }

            return null;
        }

        public bool DoWork()
        {
            // The section is changed in place through ref parameters and then written back to
            // UserXSection.
            XSection xSection = this.UserXSection;

            // A positive BuildFormID takes the edit path; zero takes the add path.
            if (this.BuildFormID > 0)
            {
                // 修正
                XSection xSectionOrg = XSectionControlEx.GetXSection(this.DataCenter, this.BuildFormID);

                // If the original cannot be loaded, IsExsitXSectionEdit returns false, so the
                // check passes and the edit proceeds.
                if (CheckExsitXSectionEdit(this.DataCenter, xSection, xSectionOrg))
                {
                    SetXSectionBuildForm(ref xSection, this.ViewConnectXSection.Item);

                    this.UserXSection = xSection;

                    // The edit path returns without writing the toggle settings to the registry.
                    return true;
                }
            }
            else if (CheckExsitXSectionAdd(this.DataCenter, xSection))
            {
                if (this.ViewCopyXSection.Item)
                {
                    // A failed copy, including a missing source, aborts without saving the
                    // preferences.
                    if (!CopyXSection(this.XSectionCopy, ref xSection))
                    {
                        return false;
                    }
                }
                else
                {
                    // Without a copy, points whose SlopeType is not None are removed from the
                    // section the user entered.
                    if (!RemoveComposedPoint(ref xSection))
                    {
                        return false;
                    }
                }

                SetXSectionBuildForm(ref xSection, this.ViewConnectXSection.Item);

                XSectionNamePrmIO prmIO = new XSectionNamePrmIO();
                prmIO.Read();

                // コピー指定
                if (this.DataCenter.RoadCadControl.XSectionDataAll.Count != 0)
                {
                    prmIO.IsCopyXSection = this.ViewCopyXSection.Item;
                }

                // 連動指定
                prmIO.IsConnectXSection = this.ViewConnectXSection.Item;

                // Write runs only after a successful add.
                prmIO.Write();

                return true;
            }

            // Reached when the duplicate-distance warning was shown, whether adding or editing.
            return false;
        }

        private static bool CheckExsitXSectionAdd(DataCenter dataCenter, XSection xSection)
        {
            // 追加時のみ判定を行う。
            if (IsExsitXSectionAdd(dataCenter, xSection))
            {
                MesBox.ShowWarning(Resources.RoadPlanXSectionMessage_SameCumulativeDistExistsHere);
                return false;
            }

            return true;
        }

        private static bool IsExsitXSectionAdd(DataCenter dataCenter, XSection xSection)
        {
            if ((dataCenter != null) && (xSection != null))
            {
                List<DbXSectionFormData> listData = XSectionDataEditDB.GetListDbXSectionFormData(dataCenter);
                // Every stored form record is compared, so a match with any existing cross-section
                // blocks the add.
                return IsOnXSectionFormData(xSection.CumulativDist, listData);
            }

            return false;
        }

        private static bool IsOnXSectionFormData(Distance cumulativeDist, List<DbXSectionFormData> listData)
        {
            // An empty distance or a null list never counts as a duplicate.
            if ((cumulativeDist != Distance.DataEmpty) && (listData != null))
            {
                foreach (DbXSectionFormData item in listData)
                {
                    // A Compare result of 0 counts as the same distance, so values that RoundCalc
                    // treats as equal conflict even if not bit-identical.
                    if (RoundCalc.Compare(item.CumulativeDist, cumulativeDist) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool CopyXSection(XSection xSectionCopy, ref XSection xSection)
        {
            if (xSectionCopy == null)
            {
                MesBox.ShowWarning(Resources.RoadPlanXSectionMessage_InputRefXSection);
                return false;
            }

            // 構成点情報はコピーしない
            Distance cumulativeDist = xSection.CumulativDist;
            // ClearXSection resets the whole target, including its distance, which is why the
            // distance is saved above and restored below.
            if (!XSectionEditTool.ClearXSection(ref xSection))
            {
                return false;
            }

            // 測点CHは復元
            xSection.CumulativDist = cumulativeDist;

            // 構成点情報をコピー
            if (!XSectionEditTool.CopyComposedPoints(xSectionCopy, ref xSection))
            {
                return false;
            }

            // 求めた中心点座標の高さ
            Distance centerHeightGet = xSectionCopy.CenterCoordinate.Z;

            // 保存する中心点座標の高さ
            Distance centerHeightSave = xSection.CenterCoordinate.Z;

            // 座標がとれない場合(データなしの場合)は、オフセット処理をしない
            if ((centerHeightGet != Distance.DataEmpty) && (centerHeightSave != Distance.DataEmpty))
            {
                // For example, a source center height of 12.0 and a target center height of 10.0
                // give an offset of 2.0, and every copied point height is lowered by 2.0.
                Distance centerOffset = centerHeightGet - centerHeightSave;

                // コピーした形状の高さにオフセット
                if (xSection.ComposedPoints != null)
                {
                    // 中心の高さにオフセット
                    foreach (ComposedPoint item in xSection.ComposedPoints)
                    {
                        item.Height -= centerOffset;
                    }
                }
            }

            // ビルドフォーム情報をコピー
            if (!XSectionEditTool.CopyBuildForm(xSectionCopy, ref xSection))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///  構成点データのうち、勾配点/厚さ点を除いた構成点のみを抽出する
        /// </summary>
        /// <param name="xSection"></param>
        private static bool RemoveComposedPoint(ref XSection xSection)
        {
            if (xSection != null)
            {
                // 削除予定リスト
                List<ComposedPoint> removeList = new List<ComposedPoint>();

                // 勾配点/厚さ点を抽出
                foreach (ComposedPoint item in xSection.ComposedPoints)
                {
                    // Points are gathered first and removed in a second loop, because removing
                    // from ComposedPoints while enumerating it would throw.
                    if (item.SlopeType != SlopeType.None)
                    {
                        removeList.Add(item);
                    }
                }

                // 削除予定リストに対してチェックし、データを削除
                foreach (ComposedPoint item in removeList)
                {
                    // Matches by reference; the bounds check skips items that FindIndex no longer
                    // finds.
                    int index = xSection.ComposedPoints.FindIndex(delegate(ComposedPoint input) { return input == item; });
                    if ((0 <= index) && (index < xSection.ComposedPoints.Count))
                    {
                        xSection.ComposedPoints.RemoveAt(index);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 横断図情報の連動指定の設定
        /// </summary>
        /// <param name="xSection">横断図情報</param>
        /// <param name="link">true 連動 false 非連動</param>
        private static bool SetXSectionBuildForm(ref XSection xSection, bool link)
        {
            // Returns false only when xSection is null; otherwise the flag is always applied.
            if (xSection != null)
            {
                // ビルドフォームの作成
                if (xSection.BuildForm == null)
                {
                    xSection.BuildForm = new List<DbBuildForm>();
                }

                // ビルドフォームの最低1件を確保
                if (xSection.BuildForm.Count == 0)
                {
                    // At least one entry is guaranteed so the flag always has somewhere to go;
                    // only the first entry is changed, while GetXSectionLinkStatus scans every
                    // entry.
                    xSection.BuildForm.Add(new DbBuildForm());
                }

                if (xSection.BuildForm.Count >= 1)
                {
                    if (!link)
                    {
                        // Unlinked sets FixedFlg with OR; linked clears it with AND NOT, leaving
                        // the other attribute bits as they were.
                        xSection.BuildForm[0].Attributes |= (int)XSectionData.XSectionAttribute.FixedFlg;
                    }
                    else
                    {
                        xSection.BuildForm[0].Attributes &= ~((int)XSectionData.XSectionAttribute.FixedFlg);
                    }
                }

                return true;
            }

            return false;
        }

        private static bool CheckExsitXSectionEdit(DataCenter dataCenter, XSection xSection, XSection xSectionOrg)
        {
            // 修正
            if (IsExsitXSectionEdit(dataCenter, xSection, xSectionOrg))
            {
                MesBox.ShowWarning(Resources.RoadPlanXSectionMessage_SameCumulativeDistExistsHere);
                return false;
            }

            return true;
        }

        private static bool IsExsitXSectionEdit(DataCenter dataCenter, XSection xSection, XSection xSectionOrg)
        {
            if ((dataCenter != null) &&
                (xSection != null) &&
                (xSectionOrg != null))
            {
                // 測点の変化がない時
                if (RoundCalc.Compare(xSectionOrg.CumulativDist, xSection.CumulativDist) == 0)
                {
                    return false;
                }

                // A changed distance is checked against every stored record, the same as an add.
                return IsExsitXSectionAdd(dataCenter, xSection);
            }

            return false;
        }
        #endregion

        #region ユーティリティクラス
        /// <summary>
        /// 横断名入力のパラメータ管理
        /// </summary>
        private class XSectionNamePrmIO
        {
            #region 定数
            /// <summary>
            /// データベースのキー値
            /// </summary>
            private const string keyName = "App\\XSectionData";

            /// <summary>
            /// These defaults are used by the constructor and whenever the registry has no stored
            /// value.
            /// </summary>
            private class DefaultValue
            {
                /// <summary>
                /// コピー指定のデフォルト値
                /// </summary>
                public static readonly bool IsCopyXSection = true;

                /// <summary>
                /// 連動指定のデフォルト値
                /// </summary>
                public static readonly bool IsConnectXSection = true;
            }
            #endregion

            #region プロパティ
            /// <summary>
            /// コピー指定のプロパティ
            /// </summary>
            public bool IsCopyXSection { get; set; }

            /// <summary>
            /// 連動指定のプロパティ
            /// </summary>
            public bool IsConnectXSection { get; set; }
            #endregion

            #region コンストラクタ
            public XSectionNamePrmIO()
            {
                this.IsCopyXSection = DefaultValue.IsCopyXSection;
                this.IsConnectXSection = DefaultValue.IsConnectXSection;
            }
            #endregion

            #region パブリックメソッド
            /// <summary>
            /// コピー元横断のパラメータを読み込む。
            /// </summary>
            public void Read()
            {
                // Each value is read separately, so a missing key falls back to its own default.
                this.IsCopyXSection = RegistryMgr.GetValue<bool>(keyName, "IsCopyXSection", DefaultValue.IsCopyXSection);
                this.IsConnectXSection = RegistryMgr.GetValue<bool>(keyName, "IsConnectXSection", DefaultValue.IsConnectXSection);
            }

            /// <summary>
            /// コピー元横断のパラメータを出力する。
            /// </summary>
            public void Write()
            {
                // Both values are written on every call, even if only one changed.
                RegistryMgr.SetValue<bool>(keyName, "IsCopyXSection", this.IsCopyXSection, DefaultValue.IsCopyXSection);
                RegistryMgr.SetValue<bool>(keyName, "IsConnectXSection", this.IsConnectXSection, DefaultValue.IsConnectXSection);
            }
            #endregion
        }
        #endregion
    }
}
