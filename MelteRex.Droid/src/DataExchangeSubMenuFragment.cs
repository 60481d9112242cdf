/*
 * Submenu listing export and import. A tapped row is resolved to a ViewDetail through the adapter,
 * and its SelectItemData.Data is cast to MenuItem. Export and Import open their fragments, and
 * other values do nothing.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Views;

namespace MelteRex.Droid
{
    // データ入出力のサブメニューフォーム
    public class DataExchangeSubMenuFragment : BaseFragment
    {
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            return new DataExchangeSubMenuView();
        }

        protected override void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewDetail list = CustomFragmentAdapter.GetItem(sender, e) as ViewDetail;
                // Taps are ignored when the row is not a ViewDetail or the view has not been
                // created.
                if (list != null && Instance != null)
                {
                    // Data is unboxed to MenuItem; a value of another type throws and is reported
                    // by the catch below.
                    switch ((DataExchangeSubMenuView.MenuItem)list.SelectItemData.Data)
                    {
                        case DataExchangeSubMenuView.MenuItem.Export:
                            StartFragment(typeof(DataExchangeExportFragment));
                            break;
                        case DataExchangeSubMenuView.MenuItem.Import:
                            StartFragment(typeof(DataExchangeImportFragment));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
