/*
 * Lets the user name a custom road-plan cross-section in a RoadPlanXSectionInputNameView. The view
 * is created first, then set up from the ID in the incoming parcel, and the OK button is shown at
 * start. A popup on a list item can open a section-select screen, which gets the copy section's
 * ID; a result carrying that ID back applies the chosen section. OK recalculates the section, and
 * OnDoWork saves it to GlobalData before opening the map screen. Each handler catches its own
 * exceptions and shows them through MesBox.ShowUnexpected.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using MelteRex.Droid;


namespace MelteRex.Droid
{
    /// <summary>
    /// 任意断面入力(断面名称)
    /// </summary>
    public class RoadPlanXSectionInputNameFragment : BaseXSectionUserSelectFragment
    {
        // コンテンツ取得
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The returned view becomes Instance. Every handler below casts Instance back to
            // RoadPlanXSectionInputNameView and skips its work when that cast gives null.
            return new RoadPlanXSectionInputNameView(dataCenter);
        }

        // 引継ぎデータ取得
        protected override void OnGetParcelableData()
        {
            try
            {
                // Reads the parcel through the Ex variant; ID 0 without a parcel.
                ParcelableData = GetParcelableExtraEx();

                int id = ParcelableData != null ? ParcelableData.ID : 0;

                RoadPlanXSectionInputNameView content = Instance as RoadPlanXSectionInputNameView;
                if (content != null)
                {
                    // InitialzeView runs only when Instance really is the expected view. Otherwise
                    // the incoming ID, for example 5 from a parcel or 0 with none, is dropped
                    // without an error.
                    content.InitialzeView(id);
                }
            }
            catch (System.Exception ex)
            {
                // The exception stops here and is only shown to the user, so the caller sees a
                // normal return.
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnStart()
        {
            try
            {
                // 基底クラス呼出し
                base.OnStart();

                // This is set after base.OnStart, so it is the value left in place when start
                // finishes.
                VisibleButtonOK = true;
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //--------------------------------------------------

        // リストビューアイテムメニュー
        protected override void OnListView_ItemMenuClick(object sender, System.EventArgs e)
        {
            try
            {
                // リストビュー項目取得
                ViewObject item = CustomFragmentAdapter.GetItem(ListView, sender) as ViewObject;

                RoadPlanXSectionInputNameView content = Instance as RoadPlanXSectionInputNameView;

                // The popup is filled for the tapped item before the base handler runs. Neither
                // step happens when the row has no ViewObject or the view is missing.
                if ((item != null) && (content != null))
                {
                    // ポップアップメニュー表示
                    content.SetPopupMenu(item);

                    // 基底クラス呼出し
                    base.OnListView_ItemMenuClick(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //--------------------------------------------------

        // ポップアップメニューが選択されたときのイベント
        protected override void OnPopupMenu_ItemClick(object sender, System.EventArgs e)
        {
            try
            {
                // Starts as Open, but the switch runs only when GetMenuItem reports success.
                RoadPlanXSectionInputNameView.PopupMenuItem menuItem = RoadPlanXSectionInputNameView.PopupMenuItem.SelectCoord;
                // GetMenuItem writes the chosen item through the ref argument. When it returns
                // false, no action runs, and any item other than the two cases below falls through
                // the switch.
                if (SelectItemData.GetMenuItem(sender, ref menuItem))
                {
                    switch (menuItem)
                    {
                        // 断面を開く
                        case RoadPlanXSectionInputNameView.PopupMenuItem.SelectCoord:
                            // Both actions get this fragment as sender and empty args, not the
                            // popup's own sender.
                            ItemMenuClick_Select(this, System.EventArgs.Empty);
                            break;

                        // 断面の選択
                        case RoadPlanXSectionInputNameView.PopupMenuItem.SelectXSection:
                            ItemMenuClick_SelectXSection(this, System.EventArgs.Empty);
                            break;
                    }
                }

            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //--------------------------------------------------

        // 断面の選択
        private void ItemMenuClick_SelectXSection(object sender, System.EventArgs e)
        {
            try
            {
                ParcelableData entData = new ParcelableData();
                RoadPlanXSectionInputNameView content = Instance as RoadPlanXSectionInputNameView;
                if (content != null)
                {
                    // Sends the copy section's ID so the returning result can be matched.
                    entData.ID = content.ViewCopyXSectionName.ID;

                    // The answer is handled in OnActivityResult below, where this ID is compared
                    // to pick out the result.
                    StartFragmentEx(typeof(CommonXSectionSelectTabFragment), entData);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        //--------------------------------------------------

        // 任意断面選択からの戻り処理
        public override void OnActivityResult(ResultData data)
        {
            try
            {
                ParcelableData result = GetResultExtraEx(data);

                RoadPlanXSectionInputNameView content = Instance as RoadPlanXSectionInputNameView;
                // With no result parcel or no view, nothing happens, not even the base handler.
                if ((result != null) && (content != null))
                {
                    // A result with the copy section's ID applies the chosen section and redraws;
                    // any other goes to the base handler.
                    if (result.ID == content.ViewCopyXSectionName.ID)
                    {
                        // result.Index picks the section. Invalidate then redraws, so the new
                        // section shows at once.
                        content.SetXSection(result.Index);
                        Invalidate();
                    }
                    else
                    {
                        base.OnActivityResult(data);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }


        protected override void OnButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                // The base OK handling runs first. CalcUserXSection runs only if that base call
                // did not throw.
                base.OnButtonOKClick(sender, e);

                // OK only recalculates; saving and opening the map happen in OnDoWork.
                CalcUserXSection();
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnDoWork(object sender, System.EventArgs e)
        {
            try
            {
                RoadPlanXSectionInputNameView content = Instance as RoadPlanXSectionInputNameView;
                // DoWork must return true before anything is stored. A false result leaves
                // GlobalData unchanged and no new screen opens.
                if ((content != null) && content.DoWork())
                {
                    // Stores the user cross-section in GlobalData for the map screen.
                    GlobalData.SelectData.XSection = content.UserXSection;
                    ParcelableData parcel = new ParcelableData();
                    // The map screen receives the build form ID, not the section ID.
                    parcel.ID = content.BuildFormID;
                    // GlobalData.SelectData.XSection is assigned before this call, so the section
                    // is already stored when the map fragment is started.
                    StartFragmentEx(typeof(RoadPlanXSectionInputMapFragment), parcel);
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
