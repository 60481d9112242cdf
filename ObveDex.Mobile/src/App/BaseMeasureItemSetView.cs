/*
 * Edits one row of the measurement display settings: whether the row is shown, and which three
 * measurement items it displays. The constructor stores the row index, the editable flag and the
 * mode. Initialize then builds the controls, fills their choice lists according to the row, and
 * loads the saved visibility and items for that mode into the controls and into _item1.._item3.
 * The change handlers keep those three fields as the last accepted selection, and they roll back a
 * duplicate choice. The visibility switch is written to the registry as soon as it changes. DoWork
 * re-reads the parameters, writes this row's visibility and items into them, and saves them.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using static ObveDex.Mobile.App.MeasureDataTool;

namespace ObveDex.Mobile.App
{
    public class BaseMeasureItemSetView : BaseView
    {
        #region フィールド


        /// <summary>
        /// Position of the edited row in MeasureItems, which the code expects to be 0 to 3. It also
        /// decides which choice lists are built, and row 3 never gets enabled item selectors.
        /// </summary>
        private int _index;
        private MeasureItemPrmIO _prm;
        /// <summary>
        /// Mode whose parameters are read and written. It is also passed to the registry visibility
        /// calls, and it picks the screen title.
        /// </summary>
        private BaseMeasureItemPrmIO.ModeType _type;
        /// <summary>
        /// When false, the item selectors stay disabled and a grey note is added below them.
        /// </summary>
        private bool _isEditable;
        /// <summary>
        /// Last accepted value of item 1. The handlers compare new choices against these three
        /// fields, restore a control to its field on a duplicate, and DoWork writes the fields
        /// back.
        /// </summary>
        private MeasureViewItemsType _item1;
        private MeasureViewItemsType _item2;
        private MeasureViewItemsType _item3;

        #endregion

        #region プロパティ

        /// <summary>
        /// 表示
        /// </summary>
        public ViewBool ViewONOFF { get; private set; }

        /// <summary>
        /// 項目1
        /// </summary>
        public ViewObject ViewItem1 { get; private set; }

        /// <summary>
        /// 項目2
        /// </summary>
        public ViewObject ViewItem2 { get; private set; }

        /// <summary>
        /// 項目3
        /// </summary>
        public ViewObject ViewItem3 { get; private set; }

        #endregion

        #region メソッド

        /// <summary>
        /// 処理
        /// </summary>
        public bool DoWork()
        {
            // Re-reads so that the other rows keep their currently saved values when the whole set
            // is written back and only this row is replaced.
            _prm.Read(_type);
            if (_prm != null)
            {
                // The row is changed only when exactly four rows exist. With any other count the
                // data is written back as it was read.
                if (_prm.MeasureItems.Count == 4)
                {
                    _prm.MeasureItems[_index].Visible = ViewONOFF.Item;
                    // With fewer than three list items only Visible is updated for this row.
                    if (_prm.MeasureItems[_index].ListItem.Count >= 3)
                    {
                        _prm.MeasureItems[_index].ListItem[0] = _item1;
                        _prm.MeasureItems[_index].ListItem[1] = _item2;
                        _prm.MeasureItems[_index].ListItem[2] = _item3;
                    }
                }
                _prm.Write();
            }
            return true;
        }


        #endregion


        #region コンストラクタ

        public BaseMeasureItemSetView(int index, bool isEditable, BaseMeasureItemPrmIO.ModeType type)
        {
            // ViewList is created before the controls exist, and the controls are added only after
            // Initialize has created them; adding them earlier would put nulls in the list.
            ViewList = new List<BaseViewObject>();
            _index = index;
            _isEditable = isEditable;
            _type = type;
            // _type must already be set at this point, because Initialize reads the parameters for
            // that mode.
            Initialize(index);

            ViewList.Add(ViewONOFF);
            ViewList.Add(ViewItem1);
            ViewList.Add(ViewItem2);
            ViewList.Add(ViewItem3);
            // A read-only screen gets an empty small spacer followed by a grey note, which tells
            // the user to change the items in the basic observation display settings.
            if (!_isEditable)
            {
                var detail = new ViewDetail();
                detail.TextMain = string.Empty;
                detail.ViewControlSize = ViewControlSize.Small;
                ViewList.Add(detail);

                var title = new ViewTitle();
                title.TextMain = "基本観測の表示設定で項目の変更を行います。";
                title.ViewControlSize = ViewControlSize.Small;
                title.BackColor = System.Drawing.Color.LightGray;
                ViewList.Add(title);
            }
            // Normal mode gets the distance-measurement title; every other mode gets the stake-out
            // title.
            switch (type)
            {
                case BaseMeasureItemPrmIO.ModeType.Normal:
                    ViewTitle = "測距表示設定"; break;
                default:
                    ViewTitle = "測設表示設定";
                    break;
            }
        }

        /// <summary>
        /// The choice lists are filled before the stored values are assigned to the controls. _prm
        /// created here is the same object that DoWork reads and writes later.
        /// </summary>
        private void Initialize(int page)
        {
            ViewONOFF = new ViewBool();
            ViewONOFF.TextMain = "表示";
            ViewONOFF.SelectedChanged += OnONOFFChanged;

            ViewItem1 = new ViewObject();
            ViewItem1.ViewControlType = ViewControlType.Select;
            ViewItem1.TextMain = "項目1";
            ViewItem1.SelectedChanged += OnItem1Changed;

            ViewItem2 = new ViewObject();
            ViewItem2.ViewControlType = ViewControlType.Select;
            ViewItem2.TextMain = "項目2";
            ViewItem2.SelectedChanged += OnItem2Changed;

            ViewItem3 = new ViewObject();
            ViewItem3.ViewControlType = ViewControlType.Select;
            ViewItem3.TextMain = "項目3";
            ViewItem3.SelectedChanged += OnItem3Changed;

            SetComboBoxItems(page);


            _prm = new MeasureItemPrmIO();
            _prm.Read(_type);
            // If the count is not four, the three items keep their default enum value and the
            // switch keeps its initial state. Visibility is loaded even when the row has fewer
            // than three items.
            if (_prm.MeasureItems.Count == 4)
            {
                if (_prm.MeasureItems[page].ListItem.Count >= 3)
                {
                    ViewItem1.SelectItemData.Data = _prm.MeasureItems[page].ListItem[0];
                    _item1 = _prm.MeasureItems[page].ListItem[0];
                    ViewItem2.SelectItemData.Data = _prm.MeasureItems[page].ListItem[1];
                    _item2 = _prm.MeasureItems[page].ListItem[1];
                    ViewItem3.SelectItemData.Data = _prm.MeasureItems[page].ListItem[2];
                    _item3 = _prm.MeasureItems[page].ListItem[2];
                }
                ViewONOFF.Item = _prm.MeasureItems[page].Visible;
            }
            LayoutType = LayoutType.Setting;
        }

        #endregion       
        //-------------------------------------------------------------------
        // ローカル関数
        //-------------------------------------------------------------------
        #region publicメソッド

        public override void OnInitialzeView()
        {


        }

        /// <summary>
        /// ビューアイテム1つ1つに対してのコンボボックスの中身を作成します。 
        /// </summary>
        private bool SetComboBoxItems(int page)
        {
            // Row 0 offers VA/HA for items 1 and 2 and HD/VD/SD for item 3. Rows 1 and 2 offer all
            // seven items, and row 3 offers the three coordinate labels. Any other row leaves all
            // lists empty.
            switch (page)
            {
                case 0:
                    SetComboBoxItemsRaw(ViewItem1);
                    SetComboBoxItemsRaw(ViewItem2);
                    SetComboBoxItemsNormal(ViewItem3);
                    break;
                case 1:
                case 2:
                    SetComboBoxItemsAll(ViewItem1);
                    SetComboBoxItemsAll(ViewItem2);
                    SetComboBoxItemsAll(ViewItem3);
                    break;
                case 3:
                    SetComboBoxCoord(ViewItem1);
                    SetComboBoxCoord(ViewItem2);
                    SetComboBoxCoord(ViewItem3);
                    break;
            }
            return true;
        }


        /// <summary>
        /// Adds VA then HA. The rebuild in the item handlers clears the list first so that the
        /// entries are not duplicated.
        /// </summary>
        private bool SetComboBoxItemsRaw(ViewObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.VA, Resources.Items_VA));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.HA, Resources.Items_HA));
            return true;

        }

        private static bool SetComboBoxItemsNormal(ViewObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.HD, Resources.Items_HD));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.VD, Resources.Items_VD));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.SD, Resources.Items_SD));
            return true;

        }

        private static bool SetComboBoxItemsAll(ViewObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.VA, Resources.Items_VA));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.HA, Resources.Items_HA));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.HD, Resources.Items_HD));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.VD, Resources.Items_VD));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.SD, Resources.Items_SD));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.HL, Resources.Items_HL));
            obj.StackList.Add(new SelectItemData(MeasureViewItemsType.VP, Resources.Items_VP));

            return true;
        }

        /// <summary>
        /// Each choice shows the coordinate label text, and its data is the X/Y/Z type derived from
        /// that label.
        /// </summary>
        private bool SetComboBoxCoord(ViewObject obj)
        {
            var resourceCoord = new CoordinateResources();
            string label1 = resourceCoord.GetLabelFirst();
            string label2 = resourceCoord.GetLabelSecond();
            string label3 = resourceCoord.GetLabelThird();

            obj.StackList.Add(new SelectItemData(this.GetLabelCoord(label1), label1));
            obj.StackList.Add(new SelectItemData(this.GetLabelCoord(label2), label2));
            obj.StackList.Add(new SelectItemData(this.GetLabelCoord(label3), label3));

            return true;
        }

        /// <summary>
        /// Matches by equality against the resource strings: the X, dX, N and dN labels map to X,
        /// the Y, dY, E and dE labels to Y, and the Z, dZ, H and dH labels to Z. For example, a
        /// label equal to Resources.CommonCoordinate_E gives Y. An empty or unmatched label gives
        /// None.
        /// </summary>
        private MeasureViewItemsType GetLabelCoord(string label)
        {
            if (string.IsNullOrEmpty(label))
            {
                return MeasureViewItemsType.None;
            }

            if (label == Resources.CommonCoordinate_X || label == Resources.CommonCoordinate_dX ||
                label == Resources.CommonCoordinate_N || label == Resources.CommonCoordinate_dN)
            {
                return MeasureViewItemsType.X;
            }
            else if (label == Resources.CommonCoordinate_Y || label == Resources.CommonCoordinate_dY ||
                label == Resources.CommonCoordinate_E || label == Resources.CommonCoordinate_dE)
            {
                return MeasureViewItemsType.Y;
            }
            else if (label == Resources.CommonCoordinate_Z || label == Resources.CommonCoordinate_dZ ||
                label == Resources.CommonCoordinate_H || label == Resources.CommonCoordinate_dH)
            {
                return MeasureViewItemsType.Z;
            }

            return MeasureViewItemsType.None;
        }

        private void OnItem1Changed(object sender, EventArgs e)
        {
            // On row 0, items 1 and 2 are the two angles, so picking one sets the other. For
            // example, HA in item 1 sets item 2 to VA. Both fields are then stored without a
            // duplicate check.
            if (_index == 0)
            {
                ViewItem2.StackList.Clear();
                SetComboBoxItemsRaw(ViewItem2);

                if ((MeasureViewItemsType)ViewItem1.SelectItemData.Data == MeasureViewItemsType.HA)
                {
                    ViewItem2.SelectItemData.Data = MeasureViewItemsType.VA;
                }
                else if ((MeasureViewItemsType)ViewItem1.SelectItemData.Data == MeasureViewItemsType.VA)
                {
                    ViewItem2.SelectItemData.Data = MeasureViewItemsType.HA;
                }

                _item1 = (MeasureViewItemsType)ViewItem1.SelectItemData.Data;
                _item2 = (MeasureViewItemsType)ViewItem2.SelectItemData.Data;
                return;
            }

            // On other rows a value equal to item 2 or item 3 is rejected. For example, with
            // _item2 = HD, choosing HD here shows the error and restores _item1. The check stops
            // at the first match, so only one message is shown.
            if (!Compare((MeasureViewItemsType)ViewItem1.SelectItemData.Data, _item2) ||
                !Compare((MeasureViewItemsType)ViewItem1.SelectItemData.Data, _item3))
            {
                ViewItem1.SetData(_item1, "");
                return;
            }

            _item1 = (MeasureViewItemsType)ViewItem1.SelectItemData.Data;

        }

        private void OnItem2Changed(object sender, EventArgs e)
        {
            // Mirror of the row 0 rule in OnItem1Changed: the chosen angle in item 2 sets the
            // opposite angle in item 1.
            if (_index == 0)
            {
                ViewItem1.StackList.Clear();
                SetComboBoxItemsRaw(ViewItem1);

                if ((MeasureViewItemsType)ViewItem2.SelectItemData.Data == MeasureViewItemsType.HA)
                {
                    ViewItem1.SelectItemData.Data = MeasureViewItemsType.VA;
                }
                else if ((MeasureViewItemsType)ViewItem2.SelectItemData.Data == MeasureViewItemsType.VA)
                {
                    ViewItem1.SelectItemData.Data = MeasureViewItemsType.HA;
                }

                _item1 = (MeasureViewItemsType)ViewItem1.SelectItemData.Data;
                _item2 = (MeasureViewItemsType)ViewItem2.SelectItemData.Data;
                return;
            }

            if (!Compare((MeasureViewItemsType)ViewItem2.SelectItemData.Data, _item1) ||
                !Compare((MeasureViewItemsType)ViewItem2.SelectItemData.Data, _item3))
            {
                ViewItem2.SetData(_item2, "");
                return;
            }

            _item2 = (MeasureViewItemsType)ViewItem2.SelectItemData.Data;
        }

        private void OnItem3Changed(object sender, EventArgs e)
        {
            // Item 3 has no row 0 special case and is always checked against items 1 and 2.
            if (!Compare((MeasureViewItemsType)ViewItem3.SelectItemData.Data, _item1) ||
                !Compare((MeasureViewItemsType)ViewItem3.SelectItemData.Data, _item2))
            {
                ViewItem3.SetData(_item3, "");
                return;
            }

            _item3 = (MeasureViewItemsType)ViewItem3.SelectItemData.Data;
        }
        private void OnONOFFChanged(object sender, EventArgs e)
        {
            // In Normal mode, switching off any row except row 3 is refused unless another of rows
            // 0 to 2 is still visible. When refused, the switch is turned back on and nothing is
            // saved.
            if (!this.ViewONOFF.Item && this._index != 3 && this._type == BaseMeasureItemPrmIO.ModeType.Normal)
            {
                if (!this.CheckDisplay())
                {
                    MesBox.ShowError("角度距離、距離高低差、勾配、いずれかの表示はONにして下さい。");
                    this.ViewONOFF.Item = true;
                    return;
                }
            }

            // Editable rows 0 to 2 enable their item selectors to match the switch. Row 3, and
            // every row on a read-only screen, keeps them disabled.
            if (this._isEditable)
            {
                if (_index != 3)
                {
                    this.ViewItem1.Enabled = this.ViewONOFF.Item;
                    this.ViewItem2.Enabled = this.ViewONOFF.Item;
                    this.ViewItem3.Enabled = this.ViewONOFF.Item;
                }
                else
                {
                    this.ViewItem1.Enabled = false;
                    this.ViewItem2.Enabled = false;
                    this.ViewItem3.Enabled = false;
                }
            }
            else
            {
                this.ViewItem1.Enabled = false;
                this.ViewItem2.Enabled = false;
                this.ViewItem3.Enabled = false;
            }
            // Visibility is saved here, as soon as it changes, and is not held until DoWork runs.
            BaseMeasureItemPrmIO.SetRegVisible(_index, ViewONOFF.Item, BaseMeasureItemPrmIO.ModeType.Normal, _type);
        }

        /// <summary>
        /// Checks the saved visibility of rows 0 to 2, skipping this row, and returns true at the
        /// first visible one. For example, with _index = 1, row 0 hidden and row 2 visible, it
        /// returns true.
        /// </summary>
        private bool CheckDisplay()
        {
            for (int i = 0; i < 3; i++)
            {
                if (i != _index)
                {
                    if (BaseMeasureItemPrmIO.GetRegVisible(i, BaseMeasureItemPrmIO.ModeType.Normal, _type))
                    {
                        return true;
                    }
                }

            }
            return false;
        }


        /// <summary>
        /// Returns true when the items differ. When they are equal it shows the duplicate error and
        /// returns false.
        /// </summary>
        private bool Compare(MeasureViewItemsType item1, MeasureViewItemsType item2)
        {
            if (item1 == item2)
            {
                MesBox.ShowError("選択項目が重複しています。再度設定して下さい。");
                return false;
            }

            return true;
        }
        #endregion
    }
}
