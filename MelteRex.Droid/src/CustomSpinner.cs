/*
 * Binds an Android Spinner to a list of SelectItemData entries and mirrors the user's choice into
 * a BaseViewObject. The constructor picks a large or small row layout from the view object's
 * control size and wires SpinnerItemSelected before attaching the adapter. Focusable is cleared as
 * a marker, so the first selection event the spinner raises on its own is skipped. Later
 * selections update both the held entry and ViewObject.SelectItemData. For coordinate views, they
 * also refill the adapter from the view's StackList. ItemSelected is raised only when the chosen
 * entry differs from the one held before.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class CustomSpinner
    {
        /// <summary>
        /// 選択変更後に起動するハンドラ。
        /// </summary>
        public EventHandler ItemSelected;
        private SelectItemData m_SelectItemData;
        public CustomSpinner(Activity context, Spinner spiner, BaseViewObject viewObject, List<SelectItemData> items)
        {
            // Initialize runs first so that ListSelectItemData exists even when Activity is null.
            Initialize();
            Activity = context;
            Spinner = spiner;
            ViewObject = viewObject;

            // With a null activity the spinner is left untouched and Adapter stays null, so the
            // colour setters and SelectItemData lookups do nothing.
            if (Activity != null)
            {
                if(viewObject.ViewControlSize ==  ViewControlSize.ControlSizeLarge)
                {
                    Adapter = new CustomSelectAdapter(Activity, Resource.Layout.list_dropdown_item, items);
                }
                else
                {
                    Adapter = new CustomSelectAdapter(Activity, Resource.Layout.list_dropdown_item_s, items);
                }
                Spinner.Focusable = false;  //初段を抑止

                // The handler is attached before the adapter, so it also receives the initial
                // selection that attaching the adapter produces. The Focusable marker above makes
                // sure that first event is ignored.
                Spinner.ItemSelected += SpinnerItemSelected;
                Spinner.Adapter = Adapter;
            }
        }

        private void Initialize()
        {
            Activity = null;
            Spinner = null;

            ListSelectItemData = new List<SelectItemData>();
        }

        /// <summary>
        /// Activity
        /// </summary>
        private Activity Activity { get; set; }

        /// <summary>
        /// Spinner。
        /// </summary>
        private Spinner Spinner {get; set;}

        /// <summary>
        /// 拡張Adapter
        /// </summary>
        private CustomSelectAdapter Adapter {get; set;}

        private BaseViewObject ViewObject { get; set; }

        /// <summary>
        /// 拡張Item。
        /// </summary>
        private List<SelectItemData> ListSelectItemData { get; set; }

        /// <summary>
        /// Indexを選択する。
        /// </summary>
        /// <param name="index"></param>
        public void SetSelection(int index)
        {
            // 見た目がチラつくので、ItemCreateの時にスピナーが同じでかつスピナー選択していたら
            // 再描画しないようにした。ViewLoadではスピナーを使用しない中ではスピナーでかつ選択していたら
            // 処理を行わないので、問題ないと思う。
            if (Spinner != null && Spinner.SelectedItemPosition != index)
            {
                Spinner.SetSelection(index);
            }
        }

        /// <summary>
        /// Titile。
        /// </summary>
        public string Title 
        {
            set
            {
                // With no spinner, setting the title does nothing and reading it returns an empty
                // string.
                if (Spinner != null)
                {
                    Spinner.Prompt = value;
                }
            }
            get
            {
                if (Spinner == null)
                {
                    return string.Empty;
                }

                return Spinner.Prompt;
            }
        }

        /// <summary>
        /// Spinnerの背景色。
        /// </summary>
        public Color BackgroundColorSpinner
        {
            set
            {
                if (Spinner != null)
                {
                    Spinner.SetBackgroundColor(value);
                }
            }
        }

        /// <summary>
        /// 選択項目の背景色。
        /// </summary>
        public Color BackgroundColorItems
        {
            set
            {
                if (Adapter != null)
                {
                    Adapter.BackgroundColor = value;
                }
            }
        }

        /// <summary>
        /// 選択項目の文字色。
        /// </summary>
        public Color ForegroundColorItems
        {
            set
            {
                if (Adapter != null)
                {
                    Adapter.ForegroundColor = value;
                }
            }
        }

        public SelectItemData SelectItemData
        {
            get
            {
                return m_SelectItemData;
            }
            // The value is stored even if no matching row exists. In that case the spinner's
            // current position is left unchanged.
            set
            {
                m_SelectItemData = value;

                int index = FindIndex(Adapter, value);
                if (0 <= index)
                {
                    // Selecting a different row here also fires SpinnerItemSelected, which stores
                    // the entry read from the spinner.
                    Spinner.SetSelection(index);
                }
            }
        }

        /// <summary>
        /// Rows are matched on the string form of Data, so different objects with equal ToString
        /// results count as the same item. For example, int 5 and string "5" match. The first match
        /// wins, and -1 is returned for a null adapter, null value, null Data or no match.
        /// </summary>
        private static int FindIndex(CustomSelectAdapter adapter, SelectItemData value)
        {
            if ((adapter != null) && (value != null))
            {
                for (int i = 0; i < adapter.Count; i++)
                {
                    SelectItemData data = adapter.GetItem(i);

                    if ((data != null) && 
                        (data.Data != null) && 
                        (value.Data != null) && 
                        (data.Data.ToString() == value.Data.ToString()))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        private void SpinnerItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Any exception from the selection path is shown through MesBox.ShowUnexpected instead
            // of reaching the Android event loop.
            try
            {
                //初段の選択をキャンセル
                if (!Spinner.Focusable)
                {
                    // The first event only restores Focusable. From then on every selection goes
                    // through the else branch.
                    Spinner.Focusable = true;
                }
                else
                {
                    SelectItemData WkItem = GetSelectItemData(sender, e);
                    
                    if (WkItem != null)
                    {
                        // This is computed before the held entry is overwritten, so choosing the
                        // entry already held updates state but does not raise ItemSelected.
                        bool isChanged = (m_SelectItemData != WkItem);

                        m_SelectItemData = WkItem;
                        ViewObject.SelectItemData = WkItem;

                        ViewSurveyCoordinate viewSurveyCoordinate;
                        SurveyCoordinate surveyCoordinate;
                        // This only succeeds for coordinate-type view objects whose chosen entry
                        // carries a SurveyCoordinate.
                        if (Convert(ViewObject, WkItem, out viewSurveyCoordinate, out surveyCoordinate))
                        {
                            // The view object is updated from the chosen coordinate, and the
                            // spinner's rows are then replaced with the view's StackList. Clear
                            // must come before AddAll or the old rows would remain.
                            viewSurveyCoordinate.SetData(surveyCoordinate);

                            Adapter.Clear();
                            Adapter.AddAll(viewSurveyCoordinate.StackList);
                        }

                        if ((ItemSelected != null) && isChanged)
                        {
                            ItemSelected(ViewObject, EventArgs.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Returns null when the sender is not a Spinner, when there is no item at the reported
        /// position, or when the item does not wrap a SelectItemData.
        /// </summary>
        private static SelectItemData GetSelectItemData(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spin = sender as Spinner;
            if (spin != null)
            {
                //androidのオブジェクトを変換  
                Java.Lang.Object item = spin.GetItemAtPosition(e.Position);
                if (item != null)
                {
                    // The adapter's items come back as Java objects, so the managed SelectItemData
                    // is recovered through ObjectTypeHelper.Cast.
                    SelectItemData data = ObjectTypeHelper.Cast<SelectItemData>(item);
                    //指定のオブジェクトの場合  
                    if (data != null)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Both out values are cleared first, so on a false result the caller always gets nulls.
        /// </summary>
        private static bool Convert(BaseViewObject viewObject, SelectItemData item, out ViewSurveyCoordinate viewSurveyCoordinate, out SurveyCoordinate surveyCoordinate)
        {
            viewSurveyCoordinate = null;
            surveyCoordinate = null;

            if ((viewObject != null) &&
                (item != null) &&
                (viewObject.ViewControlType == ObveDex.Mobile.Common.ViewControlType.Coordinate))
            {
                viewSurveyCoordinate = viewObject as ViewSurveyCoordinate;
                if (viewSurveyCoordinate != null)
                {
                    surveyCoordinate = item.Data as SurveyCoordinate;
                    if (surveyCoordinate != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
