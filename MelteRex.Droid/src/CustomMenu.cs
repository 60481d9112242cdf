/*
 * Fills an Android options menu from SelectItemData entries and maps a chosen menu item back to
 * its entry. Each entry's Data is cast to int and used as the menu item id. The same list of
 * entries is kept so that GetOptionsItemSelected can find the entry whose Data equals the clicked
 * item's ItemId. The kept list is reset only when Add runs against a menu that holds no items, so
 * repeated Add calls on a populated menu add to it.
 */
using System.Collections.Generic;
using Android.Views;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// カスタムメニュー。
    /// </summary>
    public class CustomMenu
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        private CustomMenu() { }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="menu"></param>
        public CustomMenu(IMenu menu)
        {
            IMenu = menu;
        }

        /// <summary>
        /// Imenu
        /// </summary>
        private IMenu IMenu { get; set; }

        /// <summary>
        /// 拡張Item。
        /// </summary>
        private List<SelectItemData> ListSelectItemData { get; set; }

        /// <summary>
        /// 指定リストをメニューに追加。
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool Add(List<SelectItemData> list)
        {
            // Properties cannot be passed by ref, so the list and menu are copied into locals and
            // the list is written back afterwards. The menu reference is not written back.
            List<SelectItemData> listSelectItemData = ListSelectItemData;
            IMenu iMenu = IMenu;
            bool result = AddMenu(list, ref listSelectItemData, ref iMenu);

            ListSelectItemData = listSelectItemData;

            return result;
        }

        /// <summary>
        /// Returns false and changes nothing when either the menu or the list is null. An empty
        /// list returns true after possibly clearing the kept list.
        /// </summary>
        private static bool AddMenu(List<SelectItemData> list, ref List<SelectItemData> listSelectItemData, ref IMenu iMenu)
        {
            if ((iMenu != null) &&
                (list != null))
            {
                if (listSelectItemData == null)
                {
                    listSelectItemData = new List<SelectItemData>();
                }
                // The kept list is reset only when the menu holds no items, so lookups cover every
                // item the menu still keeps.
                if (iMenu.Size() == 0)
                {
                    listSelectItemData.Clear();
                }
                // Null entries are kept in the lookup list but are never added to the menu.
                listSelectItemData.AddRange(list);

                for (int i = 0; i < list.Count; i++)
                {
                    SelectItemData selectItemData = list[i];

                    if (selectItemData != null)
                    {
                        // The entry's Data must unbox to int, because it becomes the menu item id.
                        // For example, Data 3 gives a menu item whose ItemId is 3, which the
                        // lookup below matches back to this entry.
                        iMenu.Add(0, (int)selectItemData.Data, 0, selectItemData.Text);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// メニュー項目の返却。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public SelectItemData GetOptionsItemSelected(IMenuItem item)
        {
            return GetOptionsItemSelectedMain(item, ListSelectItemData);
        }

        /// <summary>
        /// メニュー項目の返却(サブ)。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static SelectItemData GetOptionsItemSelectedMain(IMenuItem item, List<SelectItemData> listSelectItemData)
        {
            if ((item != null) &&
                (listSelectItemData != null))
            {
                // When several entries share the same id, Find returns the first one added.
                return listSelectItemData.Find(input => (int)input.Data == item.ItemId);
            }

            // Returns null when nothing has been added yet or when item is null.
            return null;
        }
    }
}
