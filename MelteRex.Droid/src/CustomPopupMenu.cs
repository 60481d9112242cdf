/*
 * Builds an Android PopupMenu from a list of SelectItemData. Only entries with text and a Click
 * handler become menu items, and each uses its list index as item id. With exactly one such entry
 * its Click runs at once and no menu appears; with two or more the menu is shown; with none
 * nothing happens. A chosen item is routed back through MenuItemClick to the Click of its entry.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using System.Collections.Generic;
using Context = Android.Content.Context;
namespace MelteRex.Droid
{
    public class CustomPopupMenu
    {
        /// <summary>
        /// An anchor that is not a View leaves View null, and Show then does nothing.
        /// </summary>
        public CustomPopupMenu(Context context, object anchor)
        {
            Initialize();
            Context = context;
            View = anchor as View;
        }

        private void Initialize()
        {
            Context = null;
            View = null;
            ListSelectItemData = new List<SelectItemData>();
        }

        private Context Context { get; set; }
        private View View { get; set; }
        private List<SelectItemData> ListSelectItemData { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="context"></param>
        /// <param name="anchor"></param>
        public CustomPopupMenu(Context context, View anchor)
        {
            Initialize();
            Context = context;
            View = anchor;
        }

        /// <summary>
        /// 表示
        /// </summary>
        public void Show()
        {
            Show(ListSelectItemData);
        }

        /// <summary>
        /// 表示
        /// </summary>
        /// <param name="list"></param>
        public void Show(List<SelectItemData> list)
        {
            if (list != null && Context != null && View != null)
            {
                ListSelectItemData = list;
                var popup = new PopupMenu(Context, View);
                popup.MenuItemClick += MenuItemClick;
                var count = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    var item = list[i];
                    if (!string.IsNullOrEmpty(item.Text) && item.Click != null)
                    {
                        // The list index i is the item id, so skipped entries leave gaps: for [A
                        // without Click, B, C], the menu holds ids 1 and 2.
                        popup.Menu.Add(1, i, 1, item.Text);
                        count++;
                    }
                }
                // Runs directly when exactly one valid item was added to the menu.
                if (count == 1)
                {
                    // メニュー要素が一つしかない場合はボタンクリックにする。
                    var single = ListSelectItemData[popup.Menu.GetItem(0).ItemId];
                    // The single item's id is its list index, so the entry is read from
                    // ListSelectItemData directly; for [A without text, B], B.Click runs.
                    single.Click(single, EventArgs.Empty);
                    return;
                }
                if(count > 1)// メニュー要素が２つ以上の場合
                {
                    popup.Show();
                }
            }
        }

        /// <summary>
        /// メニュークリック時
        /// </summary>
        /// <param name="item"></param>
        private void MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs item)
        {
            try
            {
                if (item != null)
                {
                    // The item id set in Show is passed to Util.Find to get the entry; an
                    // exception from a handler is shown through MesBox.ShowUnexpected.
                    var data = Util.Find<SelectItemData>(ListSelectItemData, item.Item.ItemId);
                    if (data != null && data.Click != null)
                    {
                        data.Click(data, EventArgs.Empty);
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
