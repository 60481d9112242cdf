/*
 * Shows the registration codes defined in the XML code list file as a submenu. OnInitialzeView
 * asks CodeListPrmIO for the file path and clears ViewList. If the file exists and its root
 * element is codeList, it walks the file recursively, flattening nested group elements and adding
 * one menu item per code element in document order. A missing file or a different root element
 * leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;
using System.IO;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ユーティリティ_登録コード
    /// </summary>
    public class UtilityRegCodeView : BaseView
    {
        #region ----- コンストラクタ -----

        #region --- UtilityRegCodeView
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UtilityRegCodeView()
        {
            Initialize();
        }
        #endregion

        #region --- Initialize
        /// <summary>
        /// 初期設定処理
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Resources.MainMenu_Utility_RegCode;
            LayoutType = LayoutType.SubMenu;
        }
        #endregion

        #endregion

        #region ----- メソッド -----

        #region --- OnInitialzeView
        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            // ViewList is passed to AddMenuItem, which clears it first, so calling OnInitialzeView
            // again rebuilds the items rather than appending duplicates.
            List<BaseViewObject> list = ViewList;
            AddMenuItem(ref list);
        }
        #endregion

        #region --- AddMenuItem
        /// <summary>
        /// メニュー取得
        /// </summary>
        /// <param name="list">リストView</param>
        private static void AddMenuItem(ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // 登録コード定義ファイルを取得する。
                CodeListPrmIO prmIO = new CodeListPrmIO();
                prmIO.Read();

                list.Clear();

                // 登録コード定義ファイルのロード.
                LoadCodeFile(prmIO.FullPath, ref list);
            }
        }
        #endregion

        #region --- LoadCodeFile
        /// <summary>
        /// 登録コード定義ファイルをロード
        /// </summary>
        /// <param name="codeFilePath"></param>
        /// <param name="list"></param>
        private static void LoadCodeFile(string codeFilePath, ref List<BaseViewObject> list)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no XmlResolver, Load does not fetch external resources such as external DTDs or
            // entities referenced by the file. Malformed XML makes Load throw, and nothing here
            // catches it.
            xmlDoc.XmlResolver = null;
            if (File.Exists(codeFilePath) == true)
            {
                xmlDoc.Load(codeFilePath);
                XmlNode rootNode = xmlDoc.DocumentElement;

                if (rootNode.Name == RootNodeTagName)
                {
                    RecursiveShowToViewList(rootNode, ref list);
                }
            }
        }
        #endregion

        #region --- RecursiveShowToViewList
        /// <summary>
        /// 登録コード定義ファイルを再帰的に表示.
        /// </summary>
        /// <param name="parentXmlNode"></param>
        /// <param name="list"></param>
        private static void RecursiveShowToViewList(XmlNode parentXmlNode, ref List<BaseViewObject> list)
        {
            foreach (XmlNode xmlNode in parentXmlNode.ChildNodes)
            {
                switch (xmlNode.Name)
                {
                    // Groups only nest codes: a group adds no item of its own, and its children
                    // join the same flat list. Child nodes with names other than group and code
                    // are ignored.
                    case "group":
                        RecursiveShowToViewList(xmlNode, ref list);
                        break;
                    case "code":
                        // int.Parse throws on text that is not an integer. For a code element with
                        // text 12 and remark Fence, the item text is 12 Fence and its value is 12.
                        // Without a remark attribute, GetAttribute returns an empty string, so the
                        // text is 12 followed by a space.
                        int codeId = int.Parse(((XmlElement)xmlNode).InnerText);
                        String remark = ((XmlElement)xmlNode).GetAttribute("remark");
                        ListTool.AddMenuItem(0, codeId + " " + remark, codeId, ref list);
                        break;
                }
            }
        }
        #endregion

        #endregion

        #region ----- メンバ変数 ----

        /// <summary>
        /// 登録コード定義ファイルルートノード名
        /// </summary>
        private const string RootNodeTagName = "codeList";

        #endregion
    }
}
