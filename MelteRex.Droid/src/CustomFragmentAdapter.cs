/*
 * Adapts a list of view-model rows to an Android ListView, hiding rows whose Visible flag is false
 * and building one cell per row type. GetView maps a visible position to an underlying index
 * through the hidden-position list. It then inflates a layout chosen by ViewControlType and
 * ViewControlSize, fills a ViewHolder with that layout's widgets, and pushes the row's text,
 * images, enabled state and layout weights into them. Clicks, switch toggles and spinner
 * selections are routed back to the row object, to the owning fragment or to public event fields.
 * After a change that can alter row visibility, the hidden positions are recomputed and the list
 * is redrawn on the UI thread.
 */
namespace MelteRex.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading.Tasks;

    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Views;
    using Android.Webkit;
    using Android.Widget;
    using Java.Lang;
    using ObveDex.Mobile.Cad;
    using ObveDex.Mobile.Common;
    using Application = Android.App.Application;
    using Color = Android.Graphics.Color;
    using View = Android.Views.View;

    public class CustomFragmentAdapter : BaseAdapter<BaseViewObject>
    {
        /// <summary>
        /// Passed to the fragment's ReinitializeControls after a switch toggle whose row has
        /// SelectedChanged subscribers; it is skipped when null.
        /// </summary>
        private readonly BaseView _ParentView;

        #region Fields

        /// <summary>
        /// Raised by imageRightClick with the clicked right-hand image view as sender, and only
        /// when that view resolves to a row through the ListView property.
        /// </summary>
        public EventHandler ImageRightClick;

        public EventHandler TextDataClick;

        public EventHandler CadControlInitialize;

        /// <summary>
        /// Raised by cadControl_EntitySelected with the entity list and mouse arguments it
        /// receives, when a handler is attached.
        /// </summary>
        public CadControlEntitySelectedHandler CadControlEntitySelected;

        /// <summary>
        /// Raised by cadControl_EntityClicked in the same way as CadControlEntitySelected.
        /// </summary>
        public CadControlEntitySelectedHandler CadControlEntityClicked;

        /// <summary>
        /// Raised by cadControl_Paint, passing its sender and arguments through unchanged.
        /// </summary>
        public EventHandler CadControlPaint;

        #endregion

        #region Constructors

        /// <summary>
        /// The fragment's Activity is cast to BaseActivity, so an activity of another type throws
        /// InvalidCastException here. The inflater is taken from that activity, and the initial
        /// rows and hidden positions are set up through AddRange.
        /// </summary>
        public CustomFragmentAdapter(BaseDependOnOSFragment fragment, List<BaseViewObject> list, BaseView parent)
        {
            this.Fragment = fragment;

            this.Activity = (BaseActivity)fragment.Activity;

            this.Inflater = LayoutInflater.From(this.Activity);

            this.AddRange(list);

            _ParentView = parent;
        }

        #endregion

        #region properties

        private BaseActivity Activity { get; set; }

        private BaseDependOnOSFragment Fragment { get; set; }

        /// <summary>
        /// Set by the owner after construction. The click and switch handlers resolve the tapped
        /// widget to its row through this list. If it is null, they resolve nothing and raise no
        /// events.
        /// </summary>
        public ListView ListView { get; set; }

        private LayoutInflater Inflater { get; set; }

        private List<BaseViewObject> ListData { get; set; }

        /// <summary>
        /// Underlying indices of invisible rows in ascending order. Count and GetIndex depend on
        /// this order to turn visible positions into underlying ones.
        /// </summary>
        private List<int> ListHiddenPosition { get; set; }

        #endregion

        #region Actions

        /// <summary>
        /// Rebuilds the hidden-position list in place from each row's Visible flag, scanning from
        /// index 0 upward so the indices come out ascending. Null rows are treated as visible. A
        /// null row list returns false and leaves the existing positions unchanged. The ref
        /// parameter only matters when the list is null and has to be created.
        /// </summary>
        private static bool SetHiddenPosition(List<BaseViewObject> list, ref List<int> listHiddenPosition)
        {
            if (list != null)
            {
                if (listHiddenPosition == null)
                {
                    listHiddenPosition = new List<int>();
                }

                listHiddenPosition.Clear();

                for (int i = 0; i < list.Count; i++)
                {
                    BaseViewObject viewObject = list[i];

                    if (viewObject != null)
                    {
                        if (viewObject.Visible == false)
                        {
                            listHiddenPosition.Add(i);
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the previously held list object itself and then adopts the passed list by
        /// reference, so a caller still holding the old list sees it emptied. A null list leaves
        /// ListData null, and Count then reports 0.
        /// </summary>
        public void AddRange(List<BaseViewObject> list)
        {
            if (this.ListData != null)
            {
                this.ListData.Clear();
            }

            this.ListData = list;

            // The field is made non-null first, so SetHiddenPosition fills that same list object
            // through the local copy rather than replacing it.
            if (this.ListHiddenPosition == null)
            {
                this.ListHiddenPosition = new List<int>();
            }

            List<int> listHiddenPosition = this.ListHiddenPosition;

            SetHiddenPosition(list, ref listHiddenPosition);
        }

        /// <summary>
        /// Posts NotifyDataSetChanged to the UI thread so it is safe to call from dialog or
        /// background callbacks. When Activity is null, it does nothing.
        /// </summary>
        public void Invalidate()
        {
            if (Activity != null)
            {
                this.Activity.RunOnUiThread(
                    () =>
                        {
                            this.NotifyDataSetChanged();

                            return;
                        });
            }
        }

        /// <summary>
        /// Builds a row cell in three passes. The first inflates a layout for the row's type and
        /// size, the second creates the ViewHolder and wires widget handlers, and the third copies
        /// the row's data into the widgets. Each listed type inflates a new cell rather than
        /// reusing the recycled view. A row whose type is not listed, or a null row, returns the
        /// recycled view unchanged.
        /// </summary>
        public override View GetView(int position, View view, ViewGroup parent)
        {
            ViewHolder viewHolder = new ViewHolder();

            // The list asks for visible positions. Hidden rows are skipped, so with hidden [1,3],
            // visible position 2 maps to underlying index 4.
            position = GetIndex(position, this.ListHiddenPosition);

            BaseViewObject itemData = this.GetItemAtPosition(position);

            if (itemData != null)
            {
                switch (itemData.ViewControlType)
                {
                    // Double-size rows use the vertical variants of the layouts. For Bool rows the
                    // split is on Triple instead, and Edit and Measure pick between a plain string
                    // cell and a string cell with an image.
                    case ViewControlType.Title:
                        {
                            if (itemData.ViewControlSize == ViewControlSize.Double)
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_vertical, parent, false);
                            }
                            else
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_horizontal, parent, false);
                            }
                        } 
                        break;

                    case ViewControlType.CheckBox:
                        {
                            view = this.Inflater.Inflate(Resource.Layout.cell_checkbox, parent, false);
                        } 
                        break;

                    case ViewControlType.Progress:
                    case ViewControlType.Menu:
                        {
                            view = this.Inflater.Inflate(Resource.Layout.cellitem_topflabel, parent, false);
                        } 
                        break;

                    case ViewControlType.ListView:
                        {
                            if (itemData.ViewControlSize == ViewControlSize.Double)
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_string_spinner_vertical, parent, false);
                            }
                            else
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_string_spinner, parent, false);
                            }
                        } 
                        break;

                    case ViewControlType.Detail:
                        {
                            if (itemData.ViewControlSize == ViewControlSize.Double)
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_select_vertical, parent, false);
                            }
                            else
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_select, parent, false);
                            }
                        } 
                        break;

                    case ViewControlType.Bool:
                        {
                            if (itemData.ViewControlSize == ViewControlSize.Triple)
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_switch_triple, parent, false);
                            }
                            else
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_switch, parent, false);
                            }
                        } 
                        break;

                    case ViewControlType.Select:
                    case ViewControlType.Coordinate:
                        {
                            if (itemData.ViewControlSize == ViewControlSize.Double)
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_spinner_vertical, parent, false);
                            }
                            else
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_spinner, parent, false);
                            }
                        }  
                        break;

                    case ViewControlType.Edit:
                    case ViewControlType.Measure:
                        {
                            if (itemData.ViewControlSize == ViewControlSize.Double)
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_string, parent, false);
                            }
                            else
                            {
                                view = this.Inflater.Inflate(Resource.Layout.cell_item_string_image, parent, false);
                            }
                        }
                        break;

                    case ViewControlType.TextViewImageList:
                        {
                            view = this.Inflater.Inflate(Resource.Layout.cell_imagelist, parent, false);
                        }
                        break;

                    case ViewControlType.WebView:
                        {
                            view = this.Inflater.Inflate(Resource.Layout.cell_webview, parent, false);
                        }
                        break;

                    case ViewControlType.Cad:
                        {
                            view = this.Inflater.Inflate(Resource.Layout.cell_item_cad, parent, false);
                        }
                        break;
                }

                switch (itemData.ViewControlType)
                {
                    case ViewControlType.Title:    SetViewHolderInstance(ref view, ref viewHolder);        break;
                    case ViewControlType.CheckBox:    SetViewHolderInstance(ref view, ref viewHolder);        break;
                    case ViewControlType.Progress:
                    case ViewControlType.Menu:      SetViewHolderInstance(ref view, ref viewHolder);        break;
                    case ViewControlType.ListView: SetViewHolderInstance(ref view, ref viewHolder);    break;
                    case ViewControlType.Detail: SetViewHolderInstance(ref view, ref viewHolder); break;

                    // The switch's initial state is set before CheckedChange is subscribed, so
                    // filling the cell does not fire switch_CheckedChange. Data must hold a boxed
                    // bool, or the unboxing cast throws.
                    case ViewControlType.Bool:
                    {
                        SetViewHolderInstance(ref view, ref viewHolder);

                            viewHolder.Switch = (Switch)view.FindViewById(Resource.Id.widget_switch);

                        viewHolder.Switch.Checked = (bool)itemData.SelectItemData.Data;
                        viewHolder.Switch.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(this.switch_CheckedChange);

                        view.Tag = viewHolder;
                    } break;

                    case ViewControlType.Coordinate: 
                    // The row must be a ViewObject, because StackList and SelectItemData are read
                    // through the as-cast without a null check. The CustomSpinner wraps the
                    // inflated spinner and raises spinnerItemSelected.
                    case ViewControlType.Select:
                    {
                        SetViewHolderInstance(ref view, ref viewHolder);

                        ViewObject itemStringSelect = itemData as ViewObject;

                            viewHolder.Spinner = (Spinner)view.FindViewById(Resource.Id.widget_spinner);
                        viewHolder.CustomSpinner = new CustomSpinner(this.Activity, viewHolder.Spinner, itemData, itemStringSelect.StackList);
                        viewHolder.CustomSpinner.ItemSelected += new EventHandler(this.spinnerItemSelected);
                        viewHolder.CustomSpinner.SelectItemData = itemStringSelect.SelectItemData;

                        if (itemStringSelect.StackList != null)
                        {
                            // The stored selection is matched by value equality on Data, so
                            // separately boxed equal values also match. When nothing matches, no
                            // selection is applied.
                            int index = itemStringSelect.StackList.FindIndex(inputData => object.Equals(inputData.Data, itemStringSelect.SelectItemData.Data));

                            if (index >= 0)
                            {
                                viewHolder.CustomSpinner.SetSelection(index);
                            }
                        }

                        view.Tag = viewHolder;
                    } break;

                    case ViewControlType.Edit:
                    case ViewControlType.Measure:             SetViewHolderInstance(ref view, ref viewHolder); break;
                    case ViewControlType.TextViewImageList:    SetViewHolderInstance(ref view, ref viewHolder); break;
                    case ViewControlType.WebView:              SetViewHolderInstance(ref view, ref viewHolder); break;
                    case ViewControlType.Cad:                  SetViewHolderInstance(ref view, ref viewHolder); break;
                }
            }

            // Fills the widgets. For Select and Coordinate, SetViewControl must run before
            // SetSpinner, because the spinner title is copied from TextMain's text. SetWeight runs
            // last so that weights apply to whichever text and spinner widgets this layout has.
            if (view != null && itemData != null)
            {
                switch (itemData.ViewControlType)
                {
                    case ViewControlType.Title:
                    {
                        SetViewControl(itemData, viewHolder);
                            SetBackColor(itemData, ref view);
                        } break;

                    case ViewControlType.CheckBox:
                    {
                        SetViewControl(itemData, viewHolder);
                        } break;

                    case ViewControlType.ListView:
                    case ViewControlType.Progress:
                    case ViewControlType.Menu:
                    {
                        SetViewControl(itemData, viewHolder);
                        SetLeftImage(itemData, viewHolder);
                            // Menu, Progress and ListView rows show ImageItemMenu in the
                            // right-hand image and collapse that image when there is none.
                            SetImageItemMenu(itemData, viewHolder);
                        SetBackColor(itemData, ref view);
                        } break;

                    case ViewControlType.Detail:
                    {
                        SetViewControl(itemData, viewHolder);
                            SetBackColor(itemData, ref view);
                        } break;

                    case ViewControlType.Bool:
                        {
                            SetViewControl(itemData, viewHolder);
                        SetLeftImage(itemData, viewHolder);
                            SetBackColor(itemData, ref view);
                        } break;

                    case ViewControlType.Select:
                    case ViewControlType.Coordinate:
                    {
                        SetViewControl(itemData, viewHolder);
                        SetSpinner(itemData as ViewObject, viewHolder);
                            SetImageItemMenu(itemData, viewHolder); 
                            SetLeftImage(itemData, viewHolder);
                    } break;

                    case ViewControlType.Edit:
                    case ViewControlType.Measure:
                    {
                        SetViewControl(itemData, viewHolder);
                        SetImageItemMenu(itemData as ViewObject, viewHolder);
                    } break;

                    case ViewControlType.TextViewImageList:
                    {
                        SetImageList(itemData, viewHolder);
                    } break;

                    case ViewControlType.WebView: 
                            SetViewControl(itemData, viewHolder);   
                        break;

                    case ViewControlType.Cad: 
                            SetViewControl(itemData, viewHolder);   
                        break;
                }

                SetWeight(itemData, viewHolder);
            }

            return view;
        }

        /// <summary>
        /// Looks up every known widget id in the inflated cell, so a layout that lacks an id leaves
        /// that holder field null. Each setter checks for null before use. The text widgets get the
        /// textview_color colour list. Data-text and right-image clicks go to textDataClick and
        /// imageRightClick on every newly built cell. The holder is stored in the view's Tag.
        /// </summary>
        private bool SetViewHolderInstance(ref View view, ref ViewHolder viewHolder)
        {
            if (view != null && viewHolder != null)
            {
                viewHolder.TextMain = (TextView)view.FindViewById(Resource.Id.textview_main);
                if (viewHolder.TextMain != null)
                {
                    viewHolder.TextMain.SetTextColor(Android.Support.V4.Content.ContextCompat.GetColorStateList(Application.Context, Resource.Color.textview_color));
                }

                viewHolder.TextSub = (TextView)view.FindViewById(Resource.Id.textview_sub);
                if (viewHolder.TextSub != null)
                {
                    viewHolder.TextSub.SetTextColor(Android.Support.V4.Content.ContextCompat.GetColorStateList(Application.Context, Resource.Color.textview_color));
                }

                viewHolder.TextData = (TextView)view.FindViewById(Resource.Id.textview_data);
                if (viewHolder.TextData != null)
                {
                    viewHolder.TextData.SetTextColor(Android.Support.V4.Content.ContextCompat.GetColorStateList(Application.Context, Resource.Color.textview_color));
                    viewHolder.TextData.Click += textDataClick;
                }

                viewHolder.ImageLeft = (ImageView)view.FindViewById(Resource.Id.imageview_left);
                viewHolder.ImageCenter = (ImageView)view.FindViewById(Resource.Id.imageview_center);
                viewHolder.ImageRight = (ImageView)view.FindViewById(Resource.Id.imageview_right);
                if (viewHolder.ImageRight != null)
                {
                    viewHolder.ImageRight.Click += imageRightClick;
                }

                viewHolder.Spinner = (Spinner)view.FindViewById(Resource.Id.widget_spinner);

                viewHolder.Progressbar = (ProgressBar)view.FindViewById(Resource.Id.progressBar);

                viewHolder.WebView = (WebView)view.FindViewById(Resource.Id.web_view);
                if (viewHolder.WebView != null)
                {
                    // Lets the user pinch-zoom web content shown in a cell.
                    viewHolder.WebView.Settings.BuiltInZoomControls = true;
                }

                view.Tag = viewHolder;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the row's Image in the left image view. IsGoneIcon decides whether a missing image
        /// collapses the view or keeps its space.
        /// </summary>
        private static bool SetLeftImage(BaseViewObject viewObjext, ViewHolder viewHolder)
        {
            if (viewObjext != null && viewHolder.ImageLeft != null)
            {
                ImageView imageView = viewHolder.ImageLeft;

                return SetImage(viewObjext.Image, viewObjext.IsGoneIcon, ref imageView);
            }
            return false;
        }

        /// <summary>
        /// Applies animated or static image lists to the left, center and right image views. An
        /// empty list is passed as null, so that image is hidden according to its IsGone flag. It
        /// stops at the first position that reports failure.
        /// </summary>
        private bool SetImageList(BaseViewObject viewObjext, ViewHolder viewHolder)
        {
            List<Drawable> iconList = null;

            if (viewObjext != null && viewHolder.ImageLeft != null)
            {
                ImageView imageView = viewHolder.ImageLeft;

                iconList = viewObjext.ImageLeftList.Count == 0 ? null : viewObjext.ImageLeftList;

                if (SetImageList(iconList, viewObjext.IsGoneImageLeftList, imageView, viewObjext.ImageLeftAnmationSpan) == false)
                {
                    return false;
                }
            }

            if (viewHolder.ImageCenter != null)
            {
                ImageView imageView = viewHolder.ImageCenter;

                iconList = viewObjext.ImageCenterList.Count == 0 ? null : viewObjext.ImageCenterList;

                if (SetImageList(iconList, viewObjext.IsGoneImageCenterList, imageView, viewObjext.ImageCenterAnmationSpan) == false)
                {
                    return false;
                }
            }

            if (viewHolder.ImageRight != null)
            {
                ImageView imageView = viewHolder.ImageRight;

                iconList = viewObjext.ImageRightList.Count == 0 ? null : viewObjext.ImageRightList;

                if (SetImageList(iconList, viewObjext.IsGoneImageRightList, imageView, viewObjext.ImageRightAnmationSpan) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Always passes true for the collapse flag, so a row without ImageItemMenu frees the
        /// right-hand image's space instead of leaving a blank area.
        /// </summary>
        private static bool SetImageItemMenu(BaseViewObject viewObjext, ViewHolder viewHolder)
        {
            if (viewObjext != null && viewHolder.ImageRight != null)
            {
                ImageView imageView = viewHolder.ImageRight;

                return SetImage(viewObjext.ImageItemMenu, true, ref imageView);
            }
            return false;
        }

        /// <summary>
        /// Copies a row's data into whichever widgets the holder found. ReadOnly overrides Enabled
        /// for the data text and the switch: a read-only row stays disabled even when Enabled is
        /// true. Returns false only when the holder or the row is null.
        /// </summary>
        private static bool SetViewControl(BaseViewObject viewObjext, ViewHolder viewHolder)
        {
            if (viewHolder != null && viewObjext != null)
            {
                if (viewHolder.TextMain != null)
                {
                    viewHolder.TextMain.Text = viewObjext.TextMain;

                    viewHolder.TextMain.Enabled = viewObjext.Enabled;
                }

                if (viewHolder.TextData != null)
                {
                    viewHolder.TextData.Text = viewObjext.TextData;

                    if (viewObjext.ReadOnly)
                    {
                        viewHolder.TextData.Enabled = false;
                    }
                    else
                    {
                        viewHolder.TextData.Enabled = viewObjext.Enabled;
                    }

                    if (viewObjext.IsPassword)
                    {
                        // Marks the input as password text, so Android masks the characters in the
                        // data field.
                        viewHolder.TextData.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
                    }
                }

                if (viewHolder.Switch != null)
                {
                    // The Bool precondition from GetView holds here for any layout that contains
                    // widget_switch.
                    viewHolder.Switch.Checked = (bool)viewObjext.SelectItemData.Data;

                    if (viewObjext.ReadOnly)
                    {
                        viewHolder.Switch.Enabled = false;
                    }
                    else
                    {
                        viewHolder.Switch.Enabled = viewObjext.Enabled;
                    }
                }

                if (viewHolder.TextSub != null)
                {
                    TextView textSub = viewHolder.TextSub;

                    // A Detail row backed by a ViewDetail shows its sub text only in triple-column
                    // mode, even when the text is empty. Every other row hides the sub text when
                    // it is empty.
                    if (viewObjext.ViewControlType == ViewControlType.Detail && viewObjext is ViewDetail)
                    {
                        textSub.Visibility = (viewObjext as ViewDetail).TripleColumn ? ViewStates.Visible : ViewStates.Gone;
                        textSub.Text = viewObjext.TextSub;
                    }
                    else
                    {
                        SetTextSub(viewObjext.TextSub, ref textSub);
                    }

                    viewHolder.TextSub.Enabled = viewObjext.Enabled;
                }

                if (viewHolder.ImageRight != null)
                {
                    viewHolder.ImageRight.Enabled = viewObjext.Enabled;
                }

                if (viewHolder.Progressbar != null)
                {
                    // Invisible rather than Gone, so the cell keeps the same width whether the
                    // progress bar shows or not.
                    viewHolder.Progressbar.Visibility = viewObjext.ProgressEnabled ? ViewStates.Visible : ViewStates.Invisible;
                }

                if (viewHolder.WebView != null)
                {
                    viewHolder.WebView.LoadUrl("file://" + viewObjext.LoadUri);
                }

                return true;
            }

            return false;
        }

        private static bool SetViewDetail(BaseViewObject viewObjext, ViewHolder viewHolder)
        {
            if (viewHolder != null && viewObjext != null)
            {
                if (viewHolder.TextMain != null)
                {
                    viewHolder.TextMain.Text = viewObjext.TextMain;

                    viewHolder.TextMain.Enabled = viewObjext.Enabled;
                }

                if (viewHolder.TextData != null)
                {
                    viewHolder.TextData.Text = viewObjext.TextData;

                    if (viewObjext.ReadOnly)
                    {
                        viewHolder.TextData.Enabled = false;
                    }
                    else
                    {
                        viewHolder.TextData.Enabled = viewObjext.Enabled;
                    }
                }

                if (viewHolder.TextSub != null)
                {
                    TextView textSub = viewHolder.TextSub;

                    SetTextSub(viewObjext.TextSub, ref textSub);

                    viewHolder.TextSub.Enabled = viewObjext.Enabled;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only Detail rows, and Edit or Select rows of Double size, get custom column weights.
        /// Every other type keeps the weights defined in its layout.
        /// </summary>
        private static bool SetWeight(BaseViewObject viewObjext, ViewHolder viewHolder)
        {
            if (viewHolder != null && viewObjext != null)
            {
                switch (viewObjext.ViewControlType)
                {
                    case ViewControlType.Detail:
                        SetWeightMain(viewObjext, viewHolder);
                        break;

                    case ViewControlType.Edit:
                    case ViewControlType.Select:
                        if (viewObjext.ViewControlSize == ViewControlSize.Double)
                        {
                            SetWeightMain(viewObjext, viewHolder);
                        }
                        break;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the layout weights of the text widgets and the spinner from the row. Only widgets
        /// inside a LinearLayout are changed. The spinner takes TextDataWeight because it occupies
        /// the data column. Assigning LayoutParameters again applies the new weight.
        /// </summary>
        private static bool SetWeightMain(BaseViewObject viewObjext, ViewHolder viewHolder)
        {
            if (viewHolder != null && viewObjext != null)
            {
                if (viewHolder.TextMain != null)
                {
                    LinearLayout.LayoutParams lpTemp = viewHolder.TextMain.LayoutParameters as LinearLayout.LayoutParams;
                    if (lpTemp != null)
                    {
                        lpTemp.Weight = viewObjext.TextMainWeight;

                        viewHolder.TextMain.LayoutParameters = lpTemp;
                    }
                }

                if (viewHolder.TextSub != null)
                {
                    LinearLayout.LayoutParams lpTemp = viewHolder.TextSub.LayoutParameters as LinearLayout.LayoutParams;
                    if (lpTemp != null)
                    {
                        lpTemp.Weight = viewObjext.TextSubWeight;

                        viewHolder.TextSub.LayoutParameters = lpTemp;
                    }
                }

                if (viewHolder.TextData != null)
                {
                    LinearLayout.LayoutParams lpTemp = viewHolder.TextData.LayoutParameters as LinearLayout.LayoutParams;
                    if (lpTemp != null)
                    {
                        lpTemp.Weight = viewObjext.TextDataWeight;

                        viewHolder.TextData.LayoutParameters = lpTemp;
                    }
                }

                if (viewHolder.Spinner != null)
                {
                    LinearLayout.LayoutParams lpTemp = viewHolder.Spinner.LayoutParameters as LinearLayout.LayoutParams;
                    if (lpTemp != null)
                    {
                        lpTemp.Weight = viewObjext.TextDataWeight;

                        viewHolder.Spinner.LayoutParameters = lpTemp;
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Leaves the layout's background when BackColor is Color.Empty. Otherwise only the red,
        /// green and blue channels are used, so the background is opaque even if BackColor has
        /// alpha. It also sets the whole cell's enabled state.
        /// </summary>
        private static bool SetBackColor(BaseViewObject viewObjext, ref View view)
        {
            if (viewObjext != null)
            {
                if (viewObjext.BackColor != System.Drawing.Color.Empty)
                {
                    view.SetBackgroundColor(new Color(viewObjext.BackColor.R, viewObjext.BackColor.G, viewObjext.BackColor.B));
                }

                view.Enabled = viewObjext.Enabled;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Relies on GetView having run SetViewControl first, so TextMain already holds the title
        /// text. It assumes a layout that produced a CustomSpinner also contains textview_main.
        /// </summary>
        private static bool SetSpinner(ViewObject viewObject, ViewHolder viewHolder)
        {
            if (viewHolder != null && viewObject != null)
            {
                if (viewHolder.CustomSpinner != null)
                {
                    viewHolder.CustomSpinner.Title = viewHolder.TextMain.Text;
                }

                if (viewHolder.Spinner != null)
                {
                    viewHolder.Spinner.Enabled = viewObject.Enabled;
                }

                return true;
            }
            return false;
        }

        #endregion

        #region SetImage

        /// <summary>
        /// A null icon hides the image: Gone removes it from the layout and Invisible keeps its
        /// space. Otherwise the image is bounded to at most 40 by 40 pixels, scaled to fit inside
        /// without cropping.
        /// </summary>
        private static bool SetImage(Drawable icon, bool isGon, ref ImageView imageView)
        {
            if (imageView != null)
            {
                if (icon == null)
                {
                    imageView.Visibility = isGon ? ViewStates.Gone : ViewStates.Invisible;
                }
                else
                {
                    imageView.SetAdjustViewBounds(true);
                    imageView.SetMaxWidth(40);
                    imageView.SetMaxHeight(40);
                    imageView.SetScaleType(ImageView.ScaleType.CenterInside);
                    imageView.SetImageDrawable(icon);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// A single drawable is shown as a static image. Two or more are cycled on a timer, with
        /// animationSpan as the milliseconds per frame; values of 0 or less become 1 ms.
        /// </summary>
        private bool SetImageList(List<Drawable> iconList, bool isGon, ImageView imageView, int animationSpan)
        {
            if (imageView != null)
            {
                if (iconList == null)
                {
                    imageView.Visibility = isGon ? ViewStates.Gone : ViewStates.Invisible;
                }
                else
                {
                    imageView.SetAdjustViewBounds(true);
                    imageView.SetMaxWidth(40);
                    imageView.SetMaxHeight(40);
                    imageView.SetScaleType(ImageView.ScaleType.CenterInside);

                    if (iconList.Count == 1)
                    {
                        imageView.SetImageDrawable(iconList[0]);
                    }
                    else
                    {
                        int span = animationSpan <= 0 ? 1 : animationSpan;
                        
                        // The loop runs on the UI thread while the image view is attached. The
                        // awaits inside yield between frames, so the image cycles without
                        // blocking the UI thread. It ends on detach and starts again on reattach.
                        int generation = 0;

                        // Each attach takes a new generation number and each detach bumps it. For
                        // example, attach gives 1 and the loop runs; detach gives 2 and that loop
                        // exits after its current delay; reattach gives 3 and starts a new loop.
                        imageView.ViewDetachedFromWindow += (sender, args) => generation++;
                        imageView.ViewAttachedToWindow += async (sender, args) =>
                        {
                            int current = ++generation;

                            while (current == generation)
                            {
                                for (int i = 0; i < iconList.Count && current == generation; i++)
                                {
                                    imageView.SetImageDrawable(iconList[i]);
                                    await Task.Delay(span);
                                }
                            }
                        };
                    }
                }

                return true;
            }

            return false;
        }
        #endregion

        #region SetText

        /// <summary>
        /// Shows the view only when the text has content and assigns the text either way. Returns
        /// false only when the view is null.
        /// </summary>
        static bool SetTextSub(string textSub, ref TextView textView)
        {
            if (textView != null)
            {
                if (string.IsNullOrEmpty(textSub))
                {
                    textView.Visibility = ViewStates.Gone;
                }
                else
                {
                    textView.Visibility = ViewStates.Visible;
                }

                textView.Text = textSub;

                return true;
            }
            return false;
        }

        private System.Type GetType(int position)
        {
            BaseViewObject main = this.GetItemAtPosition(position);

            if (main != null)
            {
                return main.GetType();
            }
            return typeof(int);
        }
        #endregion

        #region GetItem
        /// <summary>
        /// Takes an underlying index, not a visible position, so callers map the position through
        /// GetIndex first.
        /// </summary>
        private BaseViewObject GetItemAtPosition(int position)
        {
            return Util.Find<BaseViewObject>(this.ListData, position);
        }
        /// <summary>
        /// Walks the ascending hidden indices and moves the position past each one at or before it.
        /// With hidden [0,2] and position 1: 0 gives 2, then 2 gives 3, so the result is index 3.
        /// With no hidden rows, or a null list, the position is returned unchanged.
        /// </summary>
        static int GetIndex(int position, List<int> listHiddenPosition)
        {
            if (listHiddenPosition != null)
            {
                foreach (var j in listHiddenPosition)
                {
                    if (j <= position)
                    {
                        position++;
                    }
                }

                return position;
            }

            return position;
        }

        private static bool IsTypeBool(BaseViewObject viewObject)
        {
            return viewObject != null && viewObject.SelectItemData.Data.GetType() == typeof(bool);
        }

        /// <summary>
        /// The number of visible rows: total rows minus hidden ones. For example, 10 rows with 3
        /// hidden gives 7.
        /// </summary>
        public override int Count
        {
            get
            {
                if (this.ListData == null)
                {
                    return 0;
                }

                return this.ListData.Count - this.ListHiddenPosition.Count;
            }
        }

        /// <summary>
        /// Maps the visible position to the underlying row, the same way GetView does.
        /// </summary>
        public override BaseViewObject this[int position]
        {
            get
            {
                position = GetIndex(position, this.ListHiddenPosition);

                return Util.Find<BaseViewObject>(this.ListData, position);
            }
        }

        /// <summary>
        /// The visible position serves as the id, so ids change when rows are hidden or shown.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Title rows are reported as disabled, so the ListView treats them as non-selectable
        /// headers.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            position = GetIndex(position, this.ListHiddenPosition);

            BaseViewObject main = this.GetItemAtPosition(position);

            if (main.ViewControlType == ViewControlType.Title)
            {
                return false;
            }
            return true;
        }

        public static BaseViewObject GetItem(ListView listView, object sender)
        {
            View view = sender as View;

            return GetItem(listView, view);
        }

        /// <summary>
        /// GetPositionForView also resolves a descendant widget of a cell, such as its image or
        /// text, to that cell's position. It returns a negative value when the view is not in the
        /// list, and that case yields null. The item is then read back through the ListView's own
        /// GetItemAtPosition.
        /// </summary>
        public static BaseViewObject GetItem(ListView listView, View view)
        {
            if (listView != null)
            {
                int index = listView.GetPositionForView(view);

                if (0 <= index)
                {
                    var item = listView.GetItemAtPosition(index);
                    if (item != null)
                    {
                        return ObjectTypeHelper.Cast<BaseViewObject>(item);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For ItemClick events, the row comes from the event's position. Any sender other than a
        /// ListView gives null.
        /// </summary>
        public static BaseViewObject GetItem(object sender, AdapterView.ItemClickEventArgs e)
        {
            ListView listView = sender as ListView;

            if (listView != null)
            {
                var item = listView.GetItemAtPosition(e.Position);
                if (item != null)
                {
                    return ObjectTypeHelper.Cast<BaseViewObject>(item);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when the list or the sender is null, and otherwise whatever
        /// GetPositionForView reports for the view.
        /// </summary>
        public static int GetItemIndex(ListView listView, object sender)
        {
            if (listView != null && sender != null)
            {
                View view = sender as View;

                return listView.GetPositionForView(view);
            }
            return -1;
        }
        #endregion

        #region Event

        /// <summary>
        /// Raises ImageRightClick only when the clicked image resolves to a row. The event gets the
        /// image view as sender and empty arguments, so subscribers have to resolve the row again
        /// themselves.
        /// </summary>
        void imageRightClick(object sender, System.EventArgs e)
        {
            View view = sender as View;

            if (view != null)
            {
                BaseViewObject itemData = GetItem(this.ListView, view);

                if (itemData != null)
                {
                    if (this.ImageRightClick != null)
                    {
                        this.ImageRightClick(sender, System.EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog only for Edit rows marked Editable. The dialog's value type is the
        /// runtime type of SelectItemData.Data, so Data must be non-null here.
        /// </summary>
        void textDataClick(object sender, System.EventArgs e)
        {
            View view = sender as View;

            if (view != null)
            {
                BaseViewObject itemData = GetItem(this.ListView, view);

                if (itemData != null)
                {
                    if (itemData.ViewControlType == ViewControlType.Edit)
                    {
                        if (itemData.Editable == true)
                        {
                            System.Type type = itemData.SelectItemData.Data.GetType();

                            EditData(view, itemData, type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a CustomInputDialog from the row's stack list and settings, chosen by value type:
        /// Distance rows that are ViewDistance get unit and rounding options, Angle rows get the
        /// latitude/longitude flag, and any other type goes through the generic SetData. Accepting
        /// writes the value and text back to the row, closes the dialog and redraws the list. The
        /// row must be a ViewObject, and an Angle row must be a ViewAngle.
        /// </summary>
        private void EditData(View view, BaseViewObject itemData, System.Type type)
        {
            if (view != null && itemData != null)
            {
                ViewObject viewObject = itemData as ViewObject;

                bool autoDataType = viewObject.DataType == StackDataType.Auto;

                bool isShowStackList = viewObject.IsShowStackList;

                var alert = new CustomInputDialog(this.Activity, viewObject.StackList, isShowStackList, autoDataType);

                alert.Title = itemData.TextMain;

                if (itemData is ViewObject)
                {
                    alert.AcceptEmpty = ((ViewObject)itemData).AcceptEmpty;
                }

                if (type == typeof(Distance))
                {
                    ViewDistance item = itemData as ViewDistance;

                    if (item != null)
                    {
                        alert.SetDataDistance(itemData.SelectItemData.Data, itemData.Min, itemData.Max, type, item.IsAddUnit, itemData.UnitString, item.Round);
                    }
                }
                else if (type == typeof(Angle))
                {
                    ViewAngle item = itemData as ViewAngle;

                    alert.SetAngle(itemData.SelectItemData.Data, itemData.Min, itemData.Max, type, item.IsLatLon);
                }
                else
                {
                    alert.SetData(itemData.SelectItemData.Data, itemData.Min, itemData.Max, type, itemData.UnitString, itemData.IsPassword);
                }

                alert.ButtonOKClick += (senderAlert, args) =>
                {
                    itemData.SetData(alert.Data, alert.Text);

                    alert.Dismiss();

                    this.Invalidate();
                };

                alert.Show();
            }
        }

        /// <summary>
        /// The sender is expected to be the row object itself; any other sender is ignored.
        /// Coordinate rows only redraw. Select rows notify their subscribers, which may change
        /// other rows' Visible flags, so hidden positions are recomputed before the fragment is
        /// invalidated. Bool rows only notify.
        /// </summary>
        void spinnerItemSelected(object sender, EventArgs e)
        {
            BaseViewObject itemData = sender as BaseViewObject;

            if (itemData != null)
            {
                switch (itemData.ViewControlType)
                {
                    case ViewControlType.Coordinate:
                    {
                        if (this.Activity != null)
                        {
                            this.Activity.RunOnUiThread(() =>
                            {
                                this.NotifyDataSetChanged();

                                return;
                            });
                        }

                        break;
                    }

                    case ViewControlType.Select:
                    {
                        if (itemData.SelectedChanged != null)
                        {
                            itemData.SelectedChanged(itemData, EventArgs.Empty);

                            // Recomputed before the redraw so that Count and GetIndex already
                            // reflect rows that the handler showed or hid.
                            List<int> listHiddenPosition = this.ListHiddenPosition;

                            SetHiddenPosition(this.ListData, ref listHiddenPosition);

                            if (this.Activity != null)
                            {
                                this.Activity.RunOnUiThread(() =>
                                {
                                    var fragment = this.Fragment;
                                    if(fragment != null)
                                        fragment.Invalidate();

                                    return;
                                });
                            }
                        }

                        break;
                    }

                    case ViewControlType.Bool:
                    {
                        if (itemData.SelectedChanged != null)
                        {
                            itemData.SelectedChanged(itemData, EventArgs.Empty);
                        }
                    } break;
                }
            }
        }

        /// <summary>
        /// Writes the new checked state into the ViewBool row before notifying, so subscribers read
        /// the updated value. Hidden positions are recomputed, then the fragment is invalidated and
        /// its controls are rebuilt from _ParentView on the UI thread. All of this happens only
        /// when SelectedChanged has subscribers; otherwise only the stored value changes.
        /// </summary>
        void switch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            View view = sender as View;

            if (view != null)
            {
                ViewBool itemStringSwitch = GetItem(this.ListView, view) as ViewBool;

                if (itemStringSwitch != null)
                {
                    itemStringSwitch.SelectItemData.Data = e.IsChecked;

                    if (itemStringSwitch.SelectedChanged != null)
                    {
                        itemStringSwitch.SelectedChanged(itemStringSwitch, EventArgs.Empty);

                        List<int> listHiddenPosition = this.ListHiddenPosition;

                        SetHiddenPosition(this.ListData, ref listHiddenPosition);

                        if (this.Activity != null)
                        {
                            this.Activity.RunOnUiThread(() =>
                            {
                                var fragment = this.Fragment;
                                if (fragment != null)
                                {
                                    fragment.Invalidate();

                                    if (_ParentView != null)
                                        fragment.ReinitializeControls(_ParentView);
                                }

                                return;
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises CadControlInitialize with the CAD image view as sender, when a handler is
        /// attached.
        /// </summary>
        private void cadControlInitialize(CadControlImageView cadControlImageView)
        {
            if (this.CadControlInitialize != null)
            {
                this.CadControlInitialize(cadControlImageView, EventArgs.Empty);
            }
        }

        private void cadControl_EntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
            if (this.CadControlEntitySelected != null)
            {
                this.CadControlEntitySelected(entList, me);
            }
        }

        private void cadControl_EntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            if (this.CadControlEntityClicked != null)
            {
                this.CadControlEntityClicked(entList, me);
            }
        }

        private void cadControl_Paint(object sender, EventArgs e)
        {
            if (this.CadControlPaint != null)
            {
                this.CadControlPaint(sender, e);
            }
        }
        #endregion

        #region Delegate

        /// <summary>
        /// Signature shared by the entity-selected and entity-clicked callbacks: the affected
        /// entities plus the mouse event that caused them.
        /// </summary>
        public delegate void CadControlEntitySelectedHandler(List<CadEntity> entList, MouseEventArgs me);

        #endregion

        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in an Android view's Tag. It holds
        /// references to a cell's widgets and helpers for the duration of binding.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public ViewHolder()
            {
                this.Done = false;
            }

            public bool Visible { get; set; }

            public TextView TextMain { get; set; }
            public TextView TextData { get; set; }
            public TextView TextSub { get; set; }

            public ImageView ImageLeft { get; set; }
            public ImageView ImageCenter { get; set; }
            public ImageView ImageRight { get; set; }

            public Spinner Spinner { get; set; }
            public bool Done { get; set; }
            public CustomSpinner CustomSpinner { get; set; }
            public Switch Switch { get; set; }
            public CadControlImageView CadControl { get; set; }
            public ProgressBar Progressbar { get; set; }
            public WebView WebView { get; set; }
        }
    }
}
