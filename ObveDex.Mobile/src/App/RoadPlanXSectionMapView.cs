/*
 * Draws one cross-section on a CAD control of the XSection type, with a top row for its name.
 * GetData and DrawElement pick their source the same way: UserXSection when IsUserXSection is set,
 * otherwise the entry at the list index in RoadPlanXSectionData. GetData only sets the name text.
 * The drawing comes from OnCadControlDrawBase, which passes the view's Index to DrawElement and
 * shows any exception in a message box. Entity selection and layer deletion do nothing here. The
 * second class only sets a title and a fixed three-item popup menu for picking a user
 * cross-section.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// クラス
    /// </summary>
    public class RoadPlanXSectionMapView : BaseDetailMapView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">管理PJ</param>
        /// <param name="data">ロジックデータ</param>

        public RoadPlanXSectionMapView(DataCenter dataCenter, BaseLogicData data) : base(dataCenter, data, CadControl.Type.XSection)
        {
            // The CAD type chosen in the base call fixes which control draws this view.
            ViewTitle = Properties.Resources.RoadManagerMap_XSection;
            // The name value starts empty; GetData later writes the name through ViewTopitemName.
            AddTopItem(Properties.Resources.RoadManagerXSection_Name,  string.Empty );
        }

        #region IView member

        /// <summary>
        /// データ取得
        /// データリストを取得したら、リストビューに描画する分の要素を取得して、呼出し元に返却します。
        /// </summary>
        /// <param name="data">[IN]ロジックデータ</param>
        /// <param name="index">[IN]リストビュー描画位置</param>
        /// <param name="viewList">[OUT]描画用データリスト</param>
        /// <returns>true:取得成功, false:取得失敗</returns>
        protected override bool GetData(BaseLogicData data, int index, ref List<BaseViewObject> viewList)
        {
            // データ取得
            RoadPlanXSectionData data0 = RoadPlanXSectionData.GetInstance(data);
            // A null from GetInstance ends in false without touching the name row.
            if (data0 != null)
            {
                // 表示用のユーザ横断図か
                if (IsUserXSection)
                {
                    // In user mode true is returned even when UserXSection is null; the name row
                    // then keeps its earlier text.
                    if (UserXSection != null)
                    {
                        ViewTopitemName.TextData = UserXSection.Name;
                    }
                    return true;
                }
                else
                {
                    // List mode reads the name from the entry's XSection rather than from the
                    // entry itself.
                    XSectionData xSectionData = Util.Find(data0.XSectionList, index);
                    if (xSectionData != null)
                    {
                        // 呼出し元から、返却用のリストデータがnullでないかを確認する。
                        if (viewList != null)
                        {
                            // The name is set only when viewList is non-null, although viewList
                            // itself is never filled here.
                            ViewTopitemName.TextData = xSectionData.XSection.Name;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion IView member

        #region ICadControlEvent member

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="cadcontrol">【IN】入力対象CAD</param>
        public override void OnCadControlDrawBase(CadControl cadcontrol)
        {
            try
            {
                // A control of any other type is passed over without drawing.
                XSectionCadControl roadCadControl = cadcontrol as XSectionCadControl;
                if (roadCadControl != null)
                {
                    // 道路縦横断図表示
                    DrawElement(this.DataCenter, Index, ref roadCadControl);
                }
            }
            catch (Exception ex)
            {
                // The exception goes to a message box instead of leaving the draw callback.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// 道路横断図表示
        /// ・道路横断座標のデータを描画。
        /// </summary>
        /// <param name="dataCenter">【IN】PJ管理</param>
        /// <param name="index">【IN】描画インデックス</param>
        /// <param name="roadCadControl">【IN/OUT】道路縦横断図CAD</param>
        public bool DrawElement(DataCenter dataCenter, int index, ref XSectionCadControl roadCadControl)
        {
            // データ取得
            RoadPlanXSectionData data0 = LogicData as RoadPlanXSectionData;
            // All three inputs must be present; here data0 comes from casting LogicData, while
            // GetData uses GetInstance.
            if (dataCenter != null && roadCadControl != null && data0 != null)
            {   
                // 表示用のユーザ横断図か
                if (IsUserXSection)
                {
                    if (UserXSection != null)
                    {
                        // The user cross-section is drawn directly, without a lookup by index.
                        roadCadControl.SetupData(UserXSection);      
                    }
                }
                else
                {
                    XSectionData xSectionData = Util.Find( data0.XSectionList, index );
                    if (xSectionData != null)
                    {
                        // Nothing is drawn when the index has no entry.
                        roadCadControl.SetupData(xSectionData.XSection);
                    }
                }
                // True once the inputs are valid, even if nothing was drawn, e.g. an index past
                // the list's end.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 選択要素決定
        /// ・選択候補の決定を行います。
        /// </summary>
        /// <param name="entList">[IN]候補エンティティ</param>
        /// <param name="me">[IN]クリック情報</param>
        /// <param name="func">[IN]ビュー離脱イベント</param>
        public override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me, EventHandler func)
        {
            // Taps on CAD entities have no effect in this view.
            ;   // なし
        }

        /// <summary>
        /// レイヤー削除
        /// ・なし
        /// </summary>
        public override void OnDeleteLayer( CadControl roadControl )
        {
        }

        #endregion ICadControlEvent member

        #region プロパティ

        /// <summary>表示用のユーザ横断図か</summary>
        public bool IsUserXSection{ get; set; }
        /// <summary>表示用のユーザ横断図</summary>
        public XSection UserXSection { get; set; }
          #endregion プロパティ

    }

    /// <summary>画面：道路入力
    /// </summary>
    public class RoadPlanUserXSectionSelectView : BaseXSectionUserSelectView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">管理PJ</param>
        public RoadPlanUserXSectionSelectView(DataCenter dataCenter)
            : base(dataCenter)
        {
            // The title is the same resource that the cross-section list view uses.
            ViewTitle = Properties.Resources.RoadPlanSubMenu_XSectionData;
        }

        #region ポップアップメニュー

        /// <summary>ポップアップメニュー</summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                // A fixed list is built on each read: Select, then Detail, then Map, with no
                // condition attached to any item.
                List<SelectItemData> items = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_ElementCoordSelect, PopupMenuItem.Select, ref items);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref items);
                SelectItemData.AddMenuItem(Properties.Resources.RoadManagerMap_XSection, PopupMenuItem.Map, ref items);
                return items;
            }
        }

        /// <summary>ポップアップメニューで選択した時のForm</summary>
        public enum PopupMenuItem : int
        {
            /// <summary>この構成要素線形入力へ</summary>
            Select,
            /// <summary>Manual Measurement</summary>
            Measure,
            /// <summary>詳細表示</summary>
            Detail,
            /// <summary>図面</summary>
            Map,
        };

        #endregion ポップアップメニュー
    }
}
