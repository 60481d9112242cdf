/*
 * Shows a read-only detail list for one form control record: the constructor creates an empty
 * list, and Initialize fills it from a FormCtrlView built on the given data.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;
using res = ObveDex.Mobile.App.Properties.Resources;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 出来形管理 - 詳細確認入力
    /// </summary>
    public class DataEditFormCtrlDetailView : BaseView
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataEditFormCtrlDetailView()
        {
            this.ViewList = new List<BaseViewObject>();

            this.LayoutType = LayoutType.Normal;
            this.ViewTitle = res.DataEditSubMenu_FormControl;
        }
        #endregion

        #region Method

        public bool Initialize(FormCtrlData formCtrlData)
        {
            FormCtrlView view = new FormCtrlView(formCtrlData);

            // Rows are added only when FormCtrlView initializes successfully; otherwise the list
            // is left as it was and false is returned.
            if (view.Initialize())
            {
                List<BaseViewObject> list = this.ViewList;

                view.AddListForDataEdit(ref list);

                this.ViewList = list;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing; the list is built by Initialize instead.
        /// </summary>
        public override void OnInitialzeView()
        {

        }
        #endregion 
    }
}
