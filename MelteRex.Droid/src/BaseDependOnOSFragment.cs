/*
 * Builds a shared Android screen from a BaseView. InitializeControls sets up the lists, an
 * optional CAD view, the map controls, three buttons and the options menu, and subclasses react by
 * overriding empty virtual handlers. Navigation replaces the content container through
 * FragmentManager transactions and passes Parcelable payloads keyed by type name; the Ex variants
 * act through the parent fragment when there is one. Each fragment takes a DisplayID from the
 * application counter and uses it as the request code for fragments it starts. Ok results are
 * stored on arrival and handled in OnResume, and GlobalData.SelectData carries results,
 * coordinates and raw measurement data between screens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Java.Util;
using Java.Lang;
using Exception = System.Exception;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Communications;
using Matrix = Android.Graphics.Matrix;

namespace MelteRex.Droid
{
    /// <summary>
    /// Base for the app's screens. A subclass calls InitializeControls with a BaseView while
    /// creating its view, then overrides the virtual handlers it needs (buttons, list rows, CAD
    /// view, map property, menu items, results). The private fields keep the controls found in the
    /// layout, so later calls such as SetMapDirection, SetMapScale and ReleaseObject can reach
    /// them.
    /// </summary>
    public class BaseDependOnOSFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Relative path of the manual. It is joined to ConstantData.AppDownloadPath when the Help
        /// menu item is chosen.
        /// </summary>
        private readonly string m_Manualpath = "Manual/LANDRiV Pro Manual.pdf";

        private CadControlImageView m_CadControlImageView;
        /// <summary>
        /// Popup menu container found in the layout. ReleaseObject leaves it alone, so PopView
        /// still returns it after the other controls are released.
        /// </summary>
        private View m_popview;
        private ImageView m_MapProperty;
        private ImageView m_DirectionControl;
        private TextView m_ScaleText;
        private ImageView m_ScaleControl;
        /// <summary>
        /// Request code for this fragment. OnCreate takes it from the application's running
        /// counter, StartFragment passes it to SetTargetFragment, GetResultExtra compares against
        /// it, and it is saved and restored with the instance state. Zero means not yet assigned.
        /// </summary>
        private int DisplayID;
        /// <summary>
        /// Menu entries shown by OnCreateOptionsMenu. They are set only through the OptionMenuDatas
        /// property, which also turns on HasOptionsMenu.
        /// </summary>
        private List<SelectItemData> m_OptionMenuDatas;
        /// <summary>
        /// Wrapper over the Android menu, built in OnCreateOptionsMenu when there are entries.
        /// OnOptionsItemSelected uses it to map a chosen IMenuItem back to its SelectItemData;
        /// while it is null, selections fall through to the base handler.
        /// </summary>
        private CustomMenu m_CustomMenu;

        /// <summary>
        /// Read-only snapshot of a delivered result. OnActivityResult(int, int, Intent) stores it
        /// in ActivityResultData, and OnResume later passes it to the virtual
        /// OnActivityResult(ResultData).
        /// </summary>
        public class ResultData
        {
            public ResultData(int requestCode, Result resultCode, Intent intent)
            {
                RequestCode = requestCode;
                Result = resultCode;
                Intent = intent;
            }

            public int RequestCode { get; private set; }
            public Result Result { get; private set; }
            public Intent Intent { get; private set; }
        }
        //*****************************
        // Property for Dialog
        //*****************************
        public CustomProgressDialog Progress { get; set; }
        //*****************************
        // Property for Global data
        //*****************************
        public BaseApplication GlobalData
        {
            // Returns null while the fragment has no Activity, or when the Application is not a
            // BaseApplication. Finish, SetRTKBaseCoordinateToGlobalData, SetData and the
            // measurement routines use the result without a check, so they must be called while
            // the fragment is attached.
            get
            {
                if (this.Activity != null && this.Activity.Application != null)
                {
                    return this.Activity.Application as BaseApplication;
                }
                return null;
            }
        }
        //*****************************
        // Property for Parcelable data
        //*****************************
        public ParcelableData ParcelableData { get; set; }

        //*****************************
        // Initialize controls
        //*****************************
        protected virtual View InitializeControls(LayoutInflater inflater, ViewGroup container, BaseView input)
        {
            //---------------
            // BaseView、Title
            //---------------
            this.BaseView = input;
            // The description is stored first because OnSaveInstanceState and OnViewStateRestored
            // later walk BaseView.ViewList. A null or empty title leaves the action bar title as
            // it was (see SetTitle).
            this.SetTitle(input.ViewTitle);

            // Inflated with attachToRoot false: the caller returns this view from its view
            // creation, and the framework attaches it to the container.
            View view = inflater.Inflate(Resource.Layout.BaseDependOSFragment, container, false);

            // Disposes the lists, adapters and map controls left from an earlier call. When
            // InitializeControls runs again for a recreated view, the fields then hold no stale
            // controls before they are looked up in the new layout.
            ReleaseObject();
            //---------------
            // Popup menu
            //---------------
            View popview = view.FindViewById<View>(Resource.Id.Frag_BaseDependOS_View_PopMenu);
            // Every control is looked up by ID and wired only when present, so a layout without
            // some of these controls still works.
            if (popview != null)
            {
                m_popview = popview;
            }
            //---------------
            // Ok button
            //---------------
            Button buttonOK = view.FindViewById<Button>(Resource.Id.Frag_BaseDependOS_Button_OK);
            // The OK caption is reset to the common resource on every call, so a caption set
            // through ButtonOKCaption must be set after this method. The handlers are attached to
            // a freshly inflated view, so each button gets one subscription per view.
            if (buttonOK != null)
            {
                buttonOK.Click += OnButtonOKClick;
                buttonOK.Text = AppResources.CommonCaption_OK;
            }
            //---------------
            // Center button
            //---------------
            Button buttonCenter = view.FindViewById<Button>(Resource.Id.Frag_BaseDependOS_Button_Center);
            if (buttonCenter != null)
            {
                buttonCenter.Click += OnButtonCenterClick;
            }
            //---------------
            // Left button
            //---------------
            Button buttonLeft = view.FindViewById<Button>(Resource.Id.Frag_BaseDependOS_Button_Left);
            if (buttonLeft != null)
            {
                buttonLeft.Click += OnButtonLeftClick;
            }
            //---------------
            // List
            //---------------
            var listMain = view.FindViewById(Resource.Id.Frag_BaseDependOS_ListView) as ListView;
            var listDivider = view.FindViewById<View>(Resource.Id.Frag_BaseDependOS_Divider);
            // With no ViewList, both the list and its divider are Gone. Otherwise the list is
            // shown, sized, filled and wired.
            if (listMain != null)
            {
                if (input.ViewList == null)
                {
                    listMain.Visibility = ViewStates.Gone;
                    if (listDivider != null)
                    {
                        listDivider.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    listMain.Visibility = ViewStates.Visible;

                    // A positive ViewListHeight fixes the list height in pixels at full width.
                    // Zero or less keeps the height given by the layout.
                    if (input.ViewListHeight > 0)
                    {
                        //---------------
                        //List size
                        //---------------
                        listMain.LayoutParameters = new LinearLayout.LayoutParams(
                            LinearLayout.LayoutParams.MatchParent, input.ViewListHeight);
                    }

                    // Sizes are set before the adapter is built. Only the Matrix2x3 layout changes
                    // them, giving every item ViewControlSize.Size2.
                    SetControlSize(input.LayoutType, input.ViewList);
                    // ConvertListType also numbers the items 0, 1, 2 and so on through SetID.
                    // These IDs are the keys that OnSaveInstanceState and OnViewStateRestored use
                    // for each item.
                    var viewObjectList = ConvertListType(input.ViewList);
                    CustomFragmentAdapter adapter = new CustomFragmentAdapter(this, viewObjectList, input);
                    // Stored so that Invalidate, GetPositionForView, ReinitializeControlsMain and
                    // ReleaseObject can reach the list after this method returns.
                    this.ListView = listMain;
                    //----------------------
                    // Item Select event
                    //----------------------
                    listMain.ItemClick += OnListView_ItemClick;
                    listMain.ItemSelected += OnListView_ItemSelected;

                    // The List and List2 layouts draw no row dividers and also hide the separate
                    // divider view. Every other layout type shows that view.
                    switch (input.LayoutType)
                    {
                        case LayoutType.List:
                        case LayoutType.List2:
                            listMain.Divider = null;
                            if (listDivider != null)
                            {
                                listDivider.Visibility = ViewStates.Gone;
                            }
                            break;
                        default:
                            if (listDivider != null)
                            {
                                listDivider.Visibility = ViewStates.Visible;
                            }
                            break;
                    }

                    // Clicks on a row's right-hand image and on its text data are raised by the
                    // adapter and routed to the virtual OnListView_ItemMenuClick and
                    // OnListView_ItemDataClick.
                    if (adapter != null)
                    {
                        adapter.ListView = listMain;
                        listMain.Adapter = adapter;
                        adapter.ImageRightClick += OnListView_ItemMenuClick;
                        adapter.TextDataClick += OnListView_ItemDataClick;
                    }
                }
            }
            //---------------
            // List top
            //---------------
            InitializeListViewTop(view, input.ViewListTop, input.ViewListTopBackColor, input);

            //---------------
            // CAD
            //---------------
            m_CadControlImageView = view.FindViewById(Resource.Id.Frag_BaseDependOS_CadControl) as CadControlImageView;
            // The CAD view is shown and wired only when MapInfo.VisibleCadControl is true;
            // otherwise it is Gone and gets no handlers. OnCadControlInitialize runs once,
            // synchronously, after the three handlers are attached, so a subclass can prepare its
            // drawing during view creation.
            if (m_CadControlImageView != null)
            {
                if (input.MapInfo.VisibleCadControl == true)
                {
                    m_CadControlImageView.Visibility = ViewStates.Visible;
                    m_CadControlImageView.EntitySelected += OnCadControlEntitySelected;
                    m_CadControlImageView.EntityClicked += OnCadControlEntityClicked;
                    m_CadControlImageView.Paint += OnCadControlPaint;
                    //---------
                    //初期化
                    //---------
                    OnCadControlInitialize(m_CadControlImageView, EventArgs.Empty);
                }
                else
                {
                    m_CadControlImageView.Visibility = ViewStates.Gone;
                }
            }

            //---------------
            // 方位
            //---------------
            m_DirectionControl = view.FindViewById(Resource.Id.Frag_BaseDependOS_MAP_DirectionImageView_Direction) as ImageView;
            // SetMapDirection works on m_DirectionControl, so the field is assigned before the
            // call. A layout without the arrow skips the call.
            if (m_DirectionControl != null)
            {
                this.SetMapDirection(input.MapInfo.VisibleDirection);
            }

            //---------------
            // スケール
            //---------------
            m_ScaleControl = view.FindViewById(Resource.Id.Frag_BaseDependOS_MAP_ImageView_Scale) as ImageView;
            m_ScaleText = view.FindViewById(Resource.Id.Frag_BaseDependOS_MAP_TextView_Scale) as TextView;
            // SetMapScale sets the scale views to Gone when there is no drawable or text, but the
            // lines that follow overwrite their visibility. The final state comes from
            // VisibleMapProperty: Visible, or Invisible with the space kept, never Gone.
            this.SetMapScale(input.MapInfo.ScaleDrawableId, input.MapInfo.ScaleText);

            ViewStates viewState = input.MapInfo.VisibleMapProperty ? ViewStates.Visible : ViewStates.Invisible;
            m_ScaleControl.Visibility = viewState;
            m_ScaleText.Visibility = viewState;

            //---------------
            // マッププロパティ
            //---------------
            m_MapProperty = view.FindViewById(Resource.Id.Frag_BaseDependOS_MAP_ImageView_MapProperty) as ImageView;
            // The map-property button uses Gone when hidden, so it takes no space, unlike the
            // scale views above, which use Invisible. Its click handler is attached only when it
            // is shown.
            if (m_MapProperty != null)
            {
                if (input.MapInfo.VisibleMapProperty == true)
                {
                    m_MapProperty.Visibility = ViewStates.Visible;
                    m_MapProperty.Click += OnMapPropertyClicked;
                }
                else
                {
                    m_MapProperty.Visibility = ViewStates.Gone;
                }
            }

            //---------------
            // メニュー
            //---------------
            this.OptionMenuDatas = this.GetOptionMenuDatas(input.OptionMenuDatas);

            //---------------
            // オプションメニュー更新
            //---------------
            if (this.Activity != null)
            {
                // Makes the activity rebuild its options menu, so OnCreateOptionsMenu picks up the
                // OptionMenuDatas just assigned (the assignment also turned on HasOptionsMenu).
                this.Activity.InvalidateOptionsMenu();
            }

            return view;
        }

        /// <summary>
        /// Copies the items into a List&lt;BaseViewObject&gt; and gives each its position as ID;
        /// for example, three items get IDs 0, 1 and 2. When the input holds no items it returns
        /// null rather than an empty list, so the adapter is then built with null.
        /// </summary>
        private static List<BaseViewObject> ConvertListType<T>(List<T> listInput) where T : BaseViewObject
        {
            List < BaseViewObject> objectList = null;
            int nIndex = 0;

            foreach (T pData in listInput)
            {
                if (objectList == null)
                {
                    objectList = new List<BaseViewObject>();
                }

                //------------------
                // set ID
                //------------------
                pData.SetID(nIndex);
                objectList.Add(pData);

                ++nIndex;
            }

            return objectList;
        }

        /// <summary>
        /// Only the Matrix2x3 layout changes anything: each item gets ViewControlSize.Size2. Other
        /// layout types leave the sizes as they are, and a null list is ignored.
        /// </summary>
        private static void SetControlSize<T>(LayoutType viewType, List<T> listInput) where T : BaseViewObject
        {
            if (listInput != null)
            {
                foreach (T pData in listInput)
                {
                    switch (viewType)
                    {
                        case LayoutType.Matrix2x3:
                            pData.ViewControlSize = ViewControlSize.Size2;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the host activity's ApplicationTitle in the exit caption while attached, and the
        /// common application caption otherwise.
        /// </summary>
        protected List<SelectItemData> GetOptionMenuDatas(IEnumerable<SelectItemData> inputList = null)
        {
            string strAppCloseString = AppResources.CommonMenu_Application;
            if (this.Activity != null)
            {
                strAppCloseString = (this.Activity as BaseActivity).ApplicationTitle;
            }

            return GetOptionMenuDatas(strAppCloseString, inputList);
        }

        /// <summary>
        /// Builds the menu in a fixed order: Help with data 1024 first, then the caller's entries,
        /// then Exit with data 1025 last. OnOptionsItemSelected sends these two data values to
        /// their own handlers, so caller entries must use other values. With null input the menu
        /// holds only Help and Exit.
        /// </summary>
        private static List<SelectItemData> GetOptionMenuDatas(string appCloseString, IEnumerable<SelectItemData> inputList)
        {
            List<SelectItemData> menuList = new List<SelectItemData>();

            //-------------------
            // ヘルプ
            //-------------------
            SelectItemData data = new SelectItemData(AppResources.CommonMenu_Help, 1024);
            menuList.Add(data);

            //----------------------------
            // オプション
            //----------------------------
            if (inputList != null)
            {
                menuList.AddRange(inputList);
            }

            //----------------------------
            // アプリケーション終了
            //----------------------------
            data = new SelectItemData(string.Format(AppResources.CommonMenu_Exit, appCloseString), 1025);
            menuList.Add(data);

            return menuList;
        }

        //***********************************
        // ListView top initialize
        //***********************************
        protected void InitializeListViewTop(View view, List<BaseViewObject> viewListTop, System.Drawing.Color backColor, BaseView input)
        {
            //-------------------
            // ListView top
            //-------------------
            if (viewListTop != null)
            {
                // The top list is filled once here. ReinitializeControlsMain later adds to the
                // same adapter through ListViewTop.
                List<BaseViewObject> viewObjectListTop = ConvertListType(viewListTop);
                CustomFragmentAdapter adapterTop = new CustomFragmentAdapter(this, viewObjectListTop, input);

                ListView listTop = view.FindViewById(Resource.Id.Frag_BaseDependOS_ListViewTop) as ListView;
                if (listTop != null)
                {
                    listTop.Visibility = ViewStates.Visible;
                    // Color.Empty means no colour was given, and the layout's own background
                    // stays. Otherwise only the red, green and blue parts of the colour are passed
                    // to the Android colour.
                    if (backColor != System.Drawing.Color.Empty)
                    {
                        listTop.SetBackgroundColor(new Android.Graphics.Color(backColor.R, backColor.G, backColor.B));
                    }

                    // Sizing here uses LayoutTypeTop, which is separate from the main list's
                    // LayoutType, and it is skipped when input is null.
                    if (input != null)
                    {
                        SetControlSize(input.LayoutTypeTop, viewListTop);
                    }

                    this.ListViewTop = listTop;
                    if (adapterTop != null)
                    {
                        adapterTop.ListView = listTop;
                        listTop.Adapter = adapterTop;
                    }
                }
            }
            else
            {
                // Without top items the top list is Gone and takes no space.
                ListView listTop = view.FindViewById(Resource.Id.Frag_BaseDependOS_ListViewTop) as ListView;
                if (listTop != null)
                {
                    listTop.Visibility = ViewStates.Gone;
                }
            }
        }
        /// <summary>
        /// 再初期化
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool ReinitializeControls(BaseView input)
        {
            //------------------
            //UIスレッド
            //------------------
            if (input != null)
            {
                // Posts ReinitializeControlsMain to the UI thread with the BaseView as sender;
                // from the UI thread it runs at once, otherwise it is queued. Returns true once
                // the work is handed over, not when it has finished, and false only for null
                // input.
                Invoke(new EventHandler(ReinitializeControlsMain), new object[] { input, EventArgs.Empty });
                return true;
            }

            return false;
        }
        /// <summary>
        /// 再初期化本体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReinitializeControlsMain(object sender, EventArgs e)
        {
            // The sender carries the BaseView. Any other sender makes the call do nothing.
            BaseView input = sender as BaseView;
            if (input != null)
            {
                //-----------------
                // 表示オブジェクト
                //-----------------
                if (this.ListView != null)
                {
                    // The items are numbered from 0 again and added to the existing adapter with
                    // AddRange, then the list is redrawn. No new adapter is created.
                    SetControlSize(input.LayoutType, input.ViewList);
                    var viewObjectList = ConvertListType(input.ViewList);
                    CustomFragmentAdapter adapter = this.ListView.Adapter as CustomFragmentAdapter;
                    if (adapter != null)
                    {
                        adapter.AddRange(viewObjectList);
                        adapter.Invalidate();
                    }
                }

                // The top items go the same way to the top list's existing adapter when that list
                // exists.
                if (this.ListViewTop != null)
                {
                    var viewObjectListTop = ConvertListType(input.ViewListTop);
                    CustomFragmentAdapter adapterTop = this.ListViewTop.Adapter as CustomFragmentAdapter;
                    if (adapterTop != null)
                    {
                        adapterTop.AddRange(viewObjectListTop);
                        adapterTop.Invalidate();
                    }
                }
                //-------------
                //MAPコントロール
                //-------------
                this.SetMapDirection(input.MapInfo.VisibleDirection);
                // Direction, scale and menu are refreshed. The CAD view and the map-property
                // button keep the visibility InitializeControls gave them.
                this.SetMapScale(input.MapInfo.ScaleDrawableId, input.MapInfo.ScaleText);

                //---------------
                // メニュー更新
                //---------------
                this.OptionMenuDatas = this.GetOptionMenuDatas(input.OptionMenuDatas);
            }
        }
        /// <summary>
        /// UIスレッドで実行
        /// </summary>
        /// <param name="method">delegate method</param>
        /// <param name="params">parameters</param>
        public void Invoke(Delegate method, object[] @params)
        {
            // Needs an attached Activity. DynamicInvoke passes @params as the delegate's
            // arguments, so for an EventHandler the array must hold exactly a sender and an
            // EventArgs. Exceptions from the delegate arrive wrapped in TargetInvocationException.
            this.Activity.RunOnUiThread(
                () =>{
                    method.DynamicInvoke(@params);
                });
        }
        /// <summary>
        /// 非同期でWorking Threadで実行
        /// </summary>
        /// <param name="method"></param>
        /// <param name="params"></param>
        public void BeginInvoke(Delegate method, object[] @params)
        {
            // A thread-pool item does nothing but post the delegate to the UI thread. The call
            // therefore returns at once, and the delegate runs later on the UI thread, never on
            // the worker.
            System.Threading.ThreadPool.QueueUserWorkItem((a) =>
            {
                this.Activity.RunOnUiThread(
                    () => {
                        method.DynamicInvoke(@params);
                    }
                );
            });
        }

        /// <summary>
        /// Null or empty titles are ignored, so a screen without ViewTitle keeps the current action
        /// bar title. The host must be an AppCompatActivity with a support action bar.
        /// </summary>
        public void SetTitle(string title)
        {
            if (!string.IsNullOrEmpty(title))
            {
                (this.Activity as AppCompatActivity).SupportActionBar.Title = title;
            }
        }

        /// <summary>
        /// Only a parent that is a BaseTabFragment is told. With no parent, or with a parent of
        /// another type, nothing happens.
        /// </summary>
        public void UpdateDisplay()
        {
            //-----------------
            // 親Fragmentに通知
            //-----------------
            if (this.ParentFragment != null)
            {
                BaseTabFragment tabFragment = this.ParentFragment as BaseTabFragment;
                if (tabFragment != null)
                {
                    tabFragment.Update(this);
                }
            }
        }

        /// <summary>
        /// Gives subclasses the popup menu container. ReleaseObject does not clear it.
        /// </summary>
        public View PopView
        {
            get { return m_popview; }
        }

        /// <summary>
        /// Set when InitializeControls finds a list and cleared by ReleaseObject. Null means there
        /// is no list to refresh.
        /// </summary>
        protected ListView ListView { get; private set; }
        protected ListView ListViewTop { get; private set; }
        //--------------
        // Ok button
        //--------------
        public bool VisibleButtonOK
        {
            // True only for Visible. Invisible, Gone or a missing button all read as false.
            get
            {
                return GetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_OK);
            }
            set {
                SetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_OK, value);
            }
        }

        /// <summary>
        /// Keeps the three buttons in one of two shapes. Showing any button turns every Gone button
        /// into Invisible, so the bar keeps its space and the button positions stay fixed. Hiding
        /// the last visible button collapses all three to Gone, so the bar takes no space. Example:
        /// OK Visible, others Gone; hiding OK makes it Invisible, none is Visible, so all three
        /// become Gone. Returns whether the target button was found.
        /// </summary>
        private bool SetButtonVisible(int buttonID, bool visible)
        {
            // A hidden button first becomes Invisible, not Gone. The step to Gone happens below,
            // and only when none of the three is Visible.
            ViewStates vsGone = visible ? ViewStates.Visible : ViewStates.Invisible;
            bool bSet = SetButtonState(buttonID, vsGone);

            if (visible == true)
            {
                //---------------
                //GoneからInvisibleに変更
                //---------------
                this.SetButtonGoneToInvisible(Resource.Id.Frag_BaseDependOS_Button_OK);
                this.SetButtonGoneToInvisible(Resource.Id.Frag_BaseDependOS_Button_Center);
                this.SetButtonGoneToInvisible(Resource.Id.Frag_BaseDependOS_Button_Left);
            }
            else
            {
                //---------------
                //ボタン３つがInvisibleの場合、GONE指定
                //---------------
                if (this.IsAllButtonInvisible == true)
                {
                    this.SetButtonState(Resource.Id.Frag_BaseDependOS_Button_OK, ViewStates.Gone);
                    this.SetButtonState(Resource.Id.Frag_BaseDependOS_Button_Center, ViewStates.Gone);
                    this.SetButtonState(Resource.Id.Frag_BaseDependOS_Button_Left, ViewStates.Gone);
                }
            }

            return bSet;
        }

        /// <summary>
        /// Returns false when the fragment has no view, before its view is created or after it is
        /// gone, or when the ID is not in the layout. In those cases nothing changes.
        /// </summary>
        private bool SetButtonState(int buttonID, ViewStates state)
        {
            if (View != null)
            {
                Button button = View.FindViewById<Button>(buttonID);
                if (button != null)
                {
                    button.Visibility = state;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when none of the three buttons is Visible. Gone or missing buttons count as not
        /// visible.
        /// </summary>
        private bool IsAllButtonInvisible
        {
            get
            {
                if (GetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_OK) == false &&
                    GetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_Center) == false &&
                    GetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_Left) == false)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Only Gone buttons change. Visible and Invisible ones keep their state.
        /// </summary>
        private void SetButtonGoneToInvisible(int buttonID)
        {
            if (this.GetButtonState(buttonID) == ViewStates.Gone)
            {
                this.SetButtonState(buttonID, ViewStates.Invisible);
            }
        }

        private bool GetButtonVisible(int buttonID)
        {
            switch (GetButtonState(buttonID))
            {
                case ViewStates.Visible:
                    return true;
                case ViewStates.Invisible:
                default:
                    return false;
            }
        }

        /// <summary>
        /// A missing view or button reads as Gone. IsAllButtonInvisible then counts it as hidden,
        /// and SetButtonGoneToInvisible tries to change it and returns quietly when SetButtonState
        /// finds nothing.
        /// </summary>
        private ViewStates GetButtonState(int buttonID)
        {
            if (View != null)
            {
                Button button = View.FindViewById<Button>(buttonID);
                if (button != null)
                {
                    return button.Visibility;
                }
            }
            return ViewStates.Gone;
        }

        public bool VisibleButtonCenter
        {
            get
            {
                return GetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_Center);
            }
            set
            {
                SetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_Center, value);
            }
        }

        public bool VisibleButtonLeft
        {
            get
            {
                return GetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_Left);
            }
            set
            {
                SetButtonVisible(Resource.Id.Frag_BaseDependOS_Button_Left, value);
            }
        }
        /// <summary>
        /// Reads false when the view or the button is missing, the same as a disabled button.
        /// </summary>
        public bool EnabledButtonOK
        {
            get
            {
                return GetViewEnabled(Resource.Id.Frag_BaseDependOS_Button_OK);
            }
            set
            {
                SetViewEnabled(Resource.Id.Frag_BaseDependOS_Button_OK, value);
            }
        }

        /// <summary>
        /// Works on any view ID, not just buttons. Returns false and changes nothing when the
        /// fragment's view or the ID is not found.
        /// </summary>
        protected bool SetViewEnabled(int id, bool enabled)
        {
            if (View != null)
            {
                var view = View.FindViewById(id);
                if (view != null)
                {
                    view.Enabled = enabled;
                    return true;
                }
            }
            return false;
        }

        protected bool GetViewEnabled(int id)
        {
            if (View != null)
            {
                var view = View.FindViewById(id);
                if (view != null)
                {
                    return view.Enabled;
                }
            }
            return false;
        }

        public bool EnabledButtonCenter
        {
            get
            {
                return GetViewEnabled(Resource.Id.Frag_BaseDependOS_Button_Center);
            }
            set
            {
                SetViewEnabled(Resource.Id.Frag_BaseDependOS_Button_Center, value);
            }
        }
        public bool EnabledButtonLeft
        {
            get
            {
                return GetViewEnabled(Resource.Id.Frag_BaseDependOS_Button_Left);
            }
            set
            {
                SetViewEnabled(Resource.Id.Frag_BaseDependOS_Button_Left, value);
            }
        }
        /// <summary>
        /// Write-only. InitializeControls resets the OK caption to the common text each time it
        /// runs, so set this after that call.
        /// </summary>
        public string ButtonOKCaption
        {
            set
            {
                this.SetButtonCaption(Resource.Id.Frag_BaseDependOS_Button_OK, value);
            }
        }
        /// <summary>
        /// Uses the fragment's View directly, so the view must already exist. Returns false when
        /// the ID is not found in it.
        /// </summary>
        protected bool SetButtonCaption(int buttonID, string value)
        {
            var button = View.FindViewById<Button>(buttonID);
            if (button != null)
            {
                button.Text = value;
                return true;
            }
            return false;
        }
        public string ButtonCenterCaption
        {
            set
            {
                this.SetButtonCaption(Resource.Id.Frag_BaseDependOS_Button_Center, value);
            }
        }
        public string ButtonLeftCaption
        {
            set
            {
                this.SetButtonCaption(Resource.Id.Frag_BaseDependOS_Button_Left, value);
            }
        }
        //**************************
        // Property for activity parents
        //**************************
        public BaseActivity ActivityParents
        {
            // Set from the hosting context in OnAttach and copied into each fragment started by
            // StartFragment. The TS measurement path uses it to start StationSetupActivity.
            get;
            set;
        }
        /// <summary>
        /// 親Fragment取得
        /// </summary>
        public new BaseDependOnOSFragment ParentFragment
        {
            // Hides Fragment.ParentFragment and casts it to this type, so a parent must derive
            // from BaseDependOnOSFragment. Returns null when there is no parent, which makes
            // GetParentFragment fall back to this fragment.
            get { return (BaseDependOnOSFragment)base.ParentFragment; }
        }
        /// <summary>
        /// View
        /// </summary>
        public BaseView BaseView { get; set; }
        /// <summary>
        /// BackKeyの処理方法変更
        /// </summary>
        public enum BackKeyType
        {
            Back,
            Finish,
            None,
        }

        public BackKeyType BackKeyMode { get; set; }

        /// <summary>
        /// Pending result. OnActivityResult(int, int, Intent) fills it for Ok results, and OnResume
        /// consumes and clears it. A child fragment may also consume its parent's pending value
        /// (see OnResume).
        /// </summary>
        public ResultData ActivityResultData { get; set; }
        //**************************
        // Function for activity
        //**************************
        public void StartFragment(Type fragmentType)
        {
            // No payload, so the empty key is never used and the new fragment gets no Arguments.
            StartFragment(fragmentType, null, string.Empty, true);
        }

        public void StartFragment(Type fragmentType, ParcelableData value)
        {
            // The payload key is the full type name from typeof(ParcelableData).ToString(). The
            // receiver must read it back with that same key, as GetParcelableExtra() does.
            StartFragment(fragmentType, value, typeof(ParcelableData).ToString(), true);
        }

        public void StartFragment(Type fragmentType, IParcelable value, Type dataType)
        {
            // Here the key is dataType's full name, so the receiver must call
            // GetParcelableExtra(dataType) with the same type.
            StartFragment(fragmentType, value, dataType.ToString(), true);
        }

        public void StartFragmentWithoutBackStack(Type fragmentType)
        {
            // Not added to the back stack, so Back cannot return to this screen. If the stack is
            // then empty, FinishFragment on the new fragment finishes the whole activity.
            StartFragment(fragmentType, null, string.Empty, false);
        }

        public void StartFragmentWithoutBackStack(Type fragmentType, ParcelableData value)
        {
            StartFragment(fragmentType, value, typeof(ParcelableData).ToString(), false);
        }

        public void StartFragmentWithoutBackStack(Type fragmentType, IParcelable value, Type dataType)
        {
            StartFragment(fragmentType, value, dataType.ToString(), false);
        }

        /// <summary>
        /// Blocks a second start from this instance until it resumes again. StartFragment sets it
        /// and OnResume clears it, so rapid repeated taps start at most one fragment.
        /// </summary>
        private bool m_IsStarted = false;

        //*********************************
        // Function for start fragment
        //*********************************
        private void StartFragment(Type fragmentType, IParcelable value, string name, bool addToBackStack)
        {
            // Needs an attached Activity and a non-null type; otherwise nothing happens. The type
            // must derive from BaseDependOnOSFragment and have a public parameterless constructor,
            // or the creation or the cast throws.
            if (this.Activity != null && fragmentType != null)
            {
                var fragment = (BaseDependOnOSFragment)Activator.CreateInstance(fragmentType);
                // Only the first call since the last resume goes on. Later calls return before the
                // fragment manager is touched.
                if (m_IsStarted == true)
                {
                    return;
                }

                m_IsStarted = true;

                // The new fragment gets the parent activity reference now. Its own OnAttach sets
                // it again from its context.
                fragment.ActivityParents = this.ActivityParents;
                var ft = this.FragmentManager.BeginTransaction();
                // Arguments are set only when there is a payload, so GetParcelableExtra in the new
                // fragment returns null when none was given.
                if (value != null)
                {
                    Bundle argv = new Bundle();
                    argv.PutParcelable(name, value);
                    fragment.Arguments = argv;
                }
                // Makes this fragment the target, with DisplayID as request code. Finish in the
                // new fragment calls back this fragment's OnActivityResult with that code, and
                // GetResultExtra accepts a result only when the code equals DisplayID.
                fragment.SetTargetFragment(this, this.DisplayID);
                // Replaces whatever is in the module's content container. The transaction tags the
                // new fragment with its full type name.
                ft.Replace(Resource.Id.Module_Content_Fragment, fragment, fragmentType.ToString());

                if (addToBackStack == true)
                {
                    // The back stack entry is named after the starting fragment's type, not the
                    // new one. BackToFragment and BackToFragmentEx match this name.
                    ft.AddToBackStack(this.GetType().ToString());
                }
                // Commit schedules the transaction; the fragment manager runs it later on the main
                // thread, not during this call.
                ft.Commit();
            }
        }

        /// <summary>
        /// Pops back to the entry named with fragmentType's full name. Flag 1 is the inclusive-pop
        /// flag, so that entry is undone too. Example: A starts B and B starts C, giving entries
        /// named A then B; BackToFragment(typeof(A)) pops both, and A is shown again.
        /// </summary>
        public void BackToFragment(Type fragmentType)
        {
            if (this.FragmentManager != null)
            {
                this.FragmentManager.PopBackStack(fragmentType.ToString(), 1);
            }
        }
        /// <summary>
        /// Fragment起動（必ず親Fragmentから起動）
        /// ※Activityから起動必要なFragment起動する場合は使用
        /// </summary>
        /// <param name="fragmentType"></param>
        public void StartFragmentEx(Type fragmentType)
        {
            //*******************************
            // Activityから起動必要なFragment起動する場合は、親Fragmentから起動
            //*******************************
            GetParentFragment().StartFragment(fragmentType, null, string.Empty, true);
        }
        /// <summary>
        /// 親Fragment取得
        /// </summary>
        /// <returns></returns>
        private BaseDependOnOSFragment GetParentFragment()
        {
            // A child fragment hands navigation, arguments and results to its parent; a fragment
            // with no parent acts for itself.
            if (this.ParentFragment != null)
            {
                return this.ParentFragment;
            }
            return this;
        }
        /// <summary>
        /// Fragment起動（必ず親Fragmentから起動）
        /// ※Activityから起動必要なFragment起動する場合は使用
        /// </summary>
        /// <param name="fragmentType">Fragment type</param>
        /// <param name="value">ParcelableData</param>
        public void StartFragmentEx(Type fragmentType, ParcelableData value)
        {
            //*******************************
            // Activityから起動必要なFragment起動する場合は、親Fragmentから起動
            //*******************************
            GetParentFragment().StartFragment(fragmentType, value, typeof(ParcelableData).ToString(), true);
        }
        /// <summary>
        /// 結果データ
        /// 親Fragment起動の場合はは親Fragmentからデータ取得
        /// </summary>
        /// <param name="data"> Activity result data</param>
        /// <returns>ParcelableData</returns>
        public ParcelableData GetResultExtraEx(BaseDependOnOSFragment.ResultData data)
        {
            // Reads the result on the parent when there is one, because the parent's DisplayID was
            // the request code when the Ex methods started the other fragment.
            return GetParentFragment().GetResultExtra(data, typeof(ParcelableData).ToString()) as ParcelableData;
        }

        //*********************************
        // Function for end fragment
        //*********************************
        public ParcelableData GetParcelableExtraEx()
        {
            // For a child fragment the start arguments are on its parent, the fragment that
            // StartFragment created. A fragment with no parent reads its own arguments.
            return GetParentFragment().GetParcelableExtra(typeof(ParcelableData).ToString()) as ParcelableData;
        }

        /// <summary>
        /// 結果データを渡して、親Fragmentを終了（親Fragmentから終了のみ）
        /// ※Activityへデータ渡し必要な場合は使用
        /// </summary>
        /// <param name="value">ParcelableData</param>
        /// <returns>true</returns>
        public bool FinishEx(ParcelableData value)
        {
            //*******************************
            // Activityへデータ応答必要な場合は、親Fragmentから応答
            //*******************************
            return GetParentFragment().Finish(value, typeof(ParcelableData).ToString());
        }
        /// <summary>
        /// Fragmentへ戻るのみ
        /// </summary>
        /// <param name="fragmentType">Fragment type</param>
        public void BackToFragmentEx(Type fragmentType)
        {
            // Searches the parent's back stack from the oldest entry and pops at the first entry
            // whose name contains the short type name, including that entry. A partial match
            // counts: for example, Foo matches an entry named MelteRex.Droid.FooBar. Nothing
            // happens when no entry matches.
            Android.Support.V4.App.FragmentManager fragmentManager = GetParentFragment().FragmentManager;
            if (fragmentManager != null)
            {
                for (int i = 0; i < fragmentManager.BackStackEntryCount; i++)
                {
                    var entry = fragmentManager.GetBackStackEntryAt(i);
                    if (entry != null && entry.Name.Contains(fragmentType.Name))
                    {
                        fragmentManager.PopBackStack(entry.Id, 1);
                        return;
                    }
                }
            }
        }

        public void FinishFragmentEx()
        {
            // Finishes the parent when there is one, which removes the whole container rather than
            // only this child.
            GetParentFragment().FinishFragment();
        }

        /// <summary>
        /// Checks the fragments held by the parent's fragment manager for an exact type match;
        /// subclasses do not count and null slots are skipped.
        /// </summary>
        public bool FindFragmentEx(Type fragmentType)
        {
            var fragmentManager = GetParentFragment().FragmentManager;
            if (fragmentManager != null)
            {
                int count = fragmentManager.Fragments.Count;
                for (int i = 0; i < count; i++)
                {
                    Android.Support.V4.App.Fragment frag = fragmentManager.Fragments[i];
                    if (frag != null && frag.GetType() == fragmentType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Shows measure fregment and starts to measure
        /// </summary>
        /// <param name="fragmentTypeTS">TS done measure fragmen time</param>
        /// <param name="fragmentTypeGNSS">GNSS done measure fragmen time</param>
        /// <returns></returns>
        public async Task<bool> StartFragmentMeaasureEx(Type fragmentTypeTS, Type fragmentTypeGNSS)
        {
            // Short form: checks the station, uses 3D and passes no payload.
            return await this.StartFragmentMeasureEx(fragmentTypeTS, fragmentTypeGNSS, true, null, true);
        }
        /// <summary>
        /// Shows measure fregment and starts to measure
        /// </summary>
        /// <param name="fragmentTypeTS">TS done measure fragmen time</param>
        /// <param name="fragmentTypeGNSS">GNSS done measure fragmen time</param>
        /// <param name="station"></param>
        /// <returns></returns>
        public async Task<bool> StartFragmentMeaasureEx(Type fragmentTypeTS, Type fragmentTypeGNSS, bool station, bool is3D = true)
        {
            return await this.StartFragmentMeasureEx(fragmentTypeTS, fragmentTypeGNSS, station, null, is3D);
        }
        /// <summary>
        /// Shows measure fregment and starts to measure
        /// </summary>
        /// <param name="fragmentTypeTS">TS done measure fragmen time</param>
        /// <param name="fragmentTypeGNSS">GNSS done measure fragmen time</param>
        /// <param name="station"></param>
        /// <param name="parcelableData"></param>
        /// <returns></returns>
        public async Task<bool> StartFragmentMeasureEx(Type fragmentTypeTS, Type fragmentTypeGNSS, bool station, ParcelableData parcelableData, bool is3D = true)
        {
            // With the GNSS package present and GNSS saved as the connection style, a GNSS screen
            // starts only if the receiver reports connected; otherwise nothing starts. In every
            // other case the TS path runs. The method returns true whether or not a screen was
            // started.
            if (AppPackageTool.CheckPackage(AppPackage.GNSS))
            {
                var connectInstrumnetStylePrmIO = new ConnectInstrumnetStylePrmIO();
                connectInstrumnetStylePrmIO.Read();

                if (connectInstrumnetStylePrmIO.ConnectInstrumnetStyle == ConnectInstrumnetStyle.GNSS)
                {
                    //---------------
                    // GNSS初期化
                    //---------------
                    if (await this.GlobalData.CheckConnectedGNSS())
                    {
                        //---------------
                        // GNSS測量
                        //---------------
                        this.StartFragmenGNSSEx(fragmentTypeGNSS, parcelableData);
                    }
                }
                else
                {
                    //---------------
                    // TS測量
                    //---------------
                    await this.StartFragmenTSEx(fragmentTypeTS, station, parcelableData, is3D);
                }
            }
            else
            {
                //---------------
                // TS測量
                //---------------
                await this.StartFragmenTSEx(fragmentTypeTS, station, parcelableData, is3D);
            }
            return true;
        }
        /// <summary>
        /// Start GNSS Fragment
        /// </summary>
        /// <param name="fragmentTypeGNSS"></param>
        /// <param name="parcelableData"></param>
        private void StartFragmenGNSSEx(Type fragmentTypeGNSS, ParcelableData parcelableData)
        {
            //---------------
            // 補正情報読込
            //---------------
            var prmIO = new CorrectionDataSourceRtkRoverPrmIO();
            // Only the VRS rover correction source gets the extra checks below. Any other source
            // goes straight to fragmentTypeGNSS at the end.
            prmIO.Read();
            if (prmIO.CorrectionDataSourceType == GNSSSurveySettings.Type.VRSRover)
            {
                //---------------
                // VRS情報読込
                //---------------
                var settings = GNSSSurveySettings.GetCurrentSettingsVRSRover();
                // Without saved VRS settings, nothing is started.
                if (settings != null)
                {
                    string userID = settings.VrsRover.UserID;
                    string password = settings.VrsRover.Password;
                    // When both user ID and password are present this branch is empty, and control
                    // falls through to the final StartFragmentEx into fragmentTypeGNSS.
                    if (string.IsNullOrEmpty(userID) == false && string.IsNullOrEmpty(password) == false)
                    {
                        //-------------------
                        // UserID、Password指定の場合、GNSS補正画面へ行く（GNSS測量遷移）
                        //-------------------
                    }
                    else
                    {
                        //-------------------
                        // UserID、Password空白の場合、GNSS観測画面へ行く
                        //-------------------
                        if (parcelableData == null)
                        {
                            parcelableData = new ParcelableData();
                        }
                        // When either value is missing, the rover settings screen opens instead.
                        // The intended target's full type name is passed in ParcelableData.String,
                        // and a new ParcelableData is made when the caller gave none.
                        parcelableData.String = fragmentTypeGNSS.FullName;
                        this.StartFragmentEx(typeof(HardwareControlGNSSRoverPrmFragment), parcelableData);
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            this.StartFragmentEx(fragmentTypeGNSS, parcelableData);
        }
        /// <summary>
        /// Start TS Fragment
        /// </summary>
        /// <param name="fragmentTypeTS"></param>
        /// <param name="station"></param>
        /// <param name="parcelableData"></param>
        /// <param name="is3D"></param>
        /// <returns></returns>
        private async Task<bool> StartFragmenTSEx(Type fragmentTypeTS, bool station, ParcelableData parcelableData, bool is3D = true)
        {
            // With station true, the TS screen starts only if the station setup check passes;
            // otherwise StationSetupActivity is started instead. With station false the check is
            // skipped. is3D is used only by that check.
            if (station == true)
            {
                if (await StationTools.CheckStationSetup(this.GlobalData.DataCenter, is3D))
                {
                    this.StartFragmentEx(fragmentTypeTS, parcelableData);
                }
                else
                {
                    this.ActivityParents.StartActivityModule(typeof(StationSetupActivity));
                }
            }
            else
            {
                this.StartFragmentEx(fragmentTypeTS, parcelableData);
            }
            return true;
        }
        //*********************************
        // Function for end activity
        //*********************************
        public void FinishModule()
        {
            // Ends the host activity, and with it every fragment it holds. Does nothing while
            // detached.
            if (this.Activity != null)
            {
                this.Activity.Finish();
            }
        }

        /// <summary>
        /// Uses the same key as StartFragment(Type, ParcelableData), so GetResultExtra(data) on the
        /// target reads the value back.
        /// </summary>
        public bool Finish(ParcelableData value)
        {
            return Finish(value, typeof(ParcelableData).ToString());
        }

        public bool Finish(IParcelable value, Type type)
        {
            return Finish(value, type.ToString());
        }

        public bool Finish(IParcelable value, string name)
        {
            // An empty name makes this a no-op that returns false, even when a value is given, and
            // the fragment stays open.
            if (string.IsNullOrEmpty(name) == false)
            {
                //****************************
                // set intent
                //****************************
                GlobalData.SelectData.Intent = new Intent();
                // A fresh intent goes into the shared SelectData each time, so the last finished
                // fragment's result replaces any earlier one. With a null value it carries no
                // extra.
                if (value != null)
                {
                    GlobalData.SelectData.Intent.PutExtra(name, value);
                }
                // Delivers the result at once as Result.Ok with the target's request code. The
                // target only stores it, and handles it in OnResume after this fragment is
                // removed.
                if (this.TargetFragment != null)
                {
                    this.TargetFragment.OnActivityResult(this.TargetRequestCode, (int)Result.Ok, GlobalData.SelectData.Intent);
                }
                this.FinishFragment();
                return true;
            }
            return false;
        }

        /// <summary>
        /// With back stack entries, removes this fragment and pops the top entry so the previous
        /// screen returns. With none, this is the module's only screen and the whole activity
        /// finishes. Nothing happens while detached.
        /// </summary>
        public void FinishFragment()
        {
            if (this.FragmentManager != null)
            {
                if (this.FragmentManager.BackStackEntryCount > 0)
                {
                    var ft = FragmentManager.BeginTransaction();
                    ft.Remove(this);
                    ft.Commit();
                    FragmentManager.PopBackStack();
                }
                else
                {
                    this.FinishModule();
                }
            }
        }

        public ParcelableData GetResultExtra(BaseDependOnOSFragment.ResultData data)
        {
            return GetResultExtra(data, typeof(ParcelableData).ToString()) as ParcelableData;
        }

        public Java.Lang.Object GetResultExtra(BaseDependOnOSFragment.ResultData data, Type type)
        {
            // Type-keyed overloads use Type.ToString(), the full name, which matches the keys that
            // StartFragment and Finish write.
            return GetResultExtra(data, type.ToString());
        }

        public Java.Lang.Object GetResultExtra(BaseDependOnOSFragment.ResultData data, string name)
        {
            // Accepts only Ok results whose request code equals this DisplayID, meaning results
            // from fragments this one started. Otherwise, or when the key is absent, returns null.
            if (this.DisplayID == data.RequestCode && data.Result == Result.Ok)
            {
                if (data.Intent.HasExtra(name) == true)
                {
                    return data.Intent.GetParcelableExtra(name);
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the shared coordinate list with this single coordinate. Nothing changes and
        /// false is returned when the list or coord is null.
        /// </summary>
        protected bool SetSurveyCoordinateToGlobalData(SurveyCoordinate coord)
        {
            if (GlobalData.SelectData.SurveyCoordinates != null && coord != null)
            {
                GlobalData.SelectData.SurveyCoordinates.Clear();
                GlobalData.SelectData.SurveyCoordinates.Add(coord);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds an RTKBaseCoordinate from coord's ID, source, N, E, Z and point name, plus the
        /// job's coordinate system number and geoid file path, and stores it in SelectData. Always
        /// returns true; coord must not be null.
        /// </summary>
        protected bool SetRTKBaseCoordinateToGlobalData(SurveyCoordinate coord, CoordInputType inputType)
        {
            //---------------
            // get jobInfo
            //---------------
            int coordinateSystemNo = this.GlobalData.DataCenter.JobInfo.CoordinateSystemNo;
            string geoidFilePath = this.GlobalData.DataCenter.JobInfo.GeoidFilePath;

            RTKBaseCoordinate rtkBaseCoordinate = new RTKBaseCoordinate(
                            coord.CoordID,
                            coord.DataSource,
                            (double)coord.Coordinate.N,
                            (double)coord.Coordinate.E,
                            (double)coord.Coordinate.Z,
                            inputType, coord.PointName, geoidFilePath, coordinateSystemNo);

            GlobalData.SelectData.RTKBaseCoordinate = rtkBaseCoordinate;

            return true;
        }

        public ParcelableData GetParcelableExtra()
        {
            return this.GetParcelableExtra(typeof(ParcelableData).ToString()) as ParcelableData;
        }

        public Java.Lang.Object GetParcelableExtra(Type type)
        {
            return this.GetParcelableExtra(type.ToString());
        }

        /// <summary>
        /// Reads this fragment's own Arguments, which StartFragment sets only when a payload was
        /// given. Null for an empty name or no arguments.
        /// </summary>
        public Java.Lang.Object GetParcelableExtra(string name)
        {
            if (string.IsNullOrEmpty(name) == false && this.Arguments != null)
            {
                return this.Arguments.GetParcelable(name);
            }
            return null;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The hosting context is cast, so every activity hosting these fragments must be a
            // BaseActivity.
            ActivityParents = (BaseActivity)context;
        }

        //***************************
        // function for fragment.
        //***************************
        public override void OnCreate(Bundle bundle)
        {
            try
            {
                // Points the shared message box at this activity, so dialogs and toasts use it.
                // OnStart and OnResume do the same, because other fragments set the same static
                // value in their own lifecycle.
                ObveDex.Mobile.Common.MesBox.Activity = this.Activity;

                BaseApplication application = this.Activity.Application as BaseApplication;
                // DisplayID is taken from the counter only while it is still zero. Example:
                // counter at 5 gives this fragment 5 and leaves the counter at 6. After
                // recreation, OnViewStateRestored later puts the saved value back.
                if (application != null && DisplayID == 0)
                {
                    DisplayID = application.DisplayID;
                    application.DisplayID++;
                }
                base.OnCreate(bundle);
            }
            catch (Exception e)
            {
                // Errors in lifecycle callbacks are shown to the user rather than thrown to the
                // framework.
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnStart()
        {
            try
            {
                ObveDex.Mobile.Common.MesBox.Activity = this.Activity;
                //****************
                // all button hide
                //****************
                this.VisibleButtonOK = false;
                this.VisibleButtonCenter = false;
                this.VisibleButtonLeft = false;
                base.OnStart();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnDestroy()
        {
            try
            {
                // Dismisses a progress dialog that is still showing, so it does not outlive the
                // fragment.
                if (Progress != null && Progress.IsShowing == true)
                {
                    Progress.Dismiss();
                    Progress = null;
                }
                ReleaseObject();

                base.OnDestroy();
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        // DON'T RELEASE PopView

        private void ReleaseObject()
        {
            // Disposes the adapters, list views and map controls and clears their fields, so
            // Invalidate, SetMapDirection, SetMapScale and the other null-checking helpers do
            // nothing afterwards. Image views have their bitmaps detached before disposal.
            // Exceptions are ignored.
            try
            {
                if (this.ListView != null)
                {
                    if (this.ListView.Adapter != null)
                    {
                        this.ListView.Adapter.Dispose();
                        this.ListView.Adapter = null;
                    }
                    this.ListView.Dispose();
                    this.ListView = null;
                }
                if (this.ListViewTop != null)
                {
                    if (this.ListViewTop.Adapter != null)
                    {
                        this.ListViewTop.Adapter.Dispose();
                        this.ListViewTop.Adapter = null;
                    }
                    this.ListViewTop.Dispose();
                    this.ListViewTop = null;
                }
                if (m_DirectionControl != null)
                {
                    m_DirectionControl.SetImageBitmap(null);
                    m_DirectionControl.Dispose();
                    m_DirectionControl = null;
                }
                if (m_ScaleControl != null)
                {
                    m_ScaleControl.SetImageBitmap(null);
                    m_ScaleControl.Dispose();
                    m_ScaleControl = null;
                }
                if (m_ScaleText != null)
                {
                    m_ScaleText.Dispose();
                    m_ScaleText = null;
                }
                if (m_MapProperty != null)
                {
                    m_MapProperty.SetImageBitmap(null);
                    m_MapProperty.Dispose();
                    m_MapProperty = null;
                }
                if (m_CadControlImageView != null)
                {
                    m_CadControlImageView.Dispose();
                    m_CadControlImageView = null;
                    // A full garbage collection is forced only when a CAD view was released.
                    System.GC.Collect();
                }
            }
            catch
            {
            }
        }

        public override void OnResume()
        {
            try
            {
                ObveDex.Mobile.Common.MesBox.Activity = this.Activity;

                (this.Activity as BaseActivity).CurrentFragment = this;
                base.OnResume();

                // Allows StartFragment again now that this fragment is in front.
                m_IsStarted = false;

                //---------------
                //親Fragment戻り場合
                //---------------
                if (this.ActivityResultData != null)
                {
                    // A result pending on this fragment is handled first. Otherwise a child takes
                    // its parent's pending result, because results from fragments started through
                    // the Ex methods arrive at the parent. Each result is cleared after handling,
                    // so it runs once.
                    OnActivityResult(this.ActivityResultData);
                    this.ActivityResultData = null;
                }
                else if (this.ParentFragment != null && this.ParentFragment.ActivityResultData != null)
                {
                    OnActivityResult(this.ParentFragment.ActivityResultData);
                    this.ParentFragment.ActivityResultData = null;
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only Ok results are kept; canceled or other codes never reach the virtual handler.
            // Handling waits until OnResume.
            if (resultCode == (int)Result.Ok)
            {
                ActivityResultData = new ResultData(requestCode, (Result)resultCode, data);
            }
        }

        /// <summary>
        /// Override to act on a stored result. OnResume calls it with the pending ResultData.
        /// </summary>
        public virtual void OnActivityResult(ResultData data)
        {
        }
        /// <summary>
        /// ビューに結果セットする
        /// </summary>
        /// <param name="data"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool SetData(BaseDependOnOSFragment.ResultData data, List<BaseViewObject> list)
        {
            // Fetches the result through the parent when there is one, and finds the matching list
            // item with CoordSelectModuleFragment.Find. A coordinate item gets
            // SelectData.SurveyCoordinate. A measure item gets the TS raw data, or the GNSS raw
            // data when the TS data is null or empty. Returns false when nothing was set.
            ParcelableData parcelableData = this.GetResultExtraEx(data);
            if (parcelableData != null)
            {
                BaseViewObject pFind = CoordSelectModuleFragment.Find(parcelableData, list);
                if (pFind != null)
                {
                    if (pFind.ViewControlType == ViewControlType.Coordinate)
                    {
                        ViewSurveyCoordinate viewSurveyCoordinate = pFind as ViewSurveyCoordinate;
                        if (viewSurveyCoordinate != null)
                        {
                            viewSurveyCoordinate.SetData(this.GlobalData.SelectData.SurveyCoordinate);
                            return true;
                        }
                    }
                    else if (pFind.ViewControlType == ViewControlType.Measure)
                    {
                        ViewRawData viewRawdata = pFind as ViewRawData;
                        if (viewRawdata != null)
                        {
                            TSRawData tsRawdata = this.GlobalData.SelectData.TSRawData;
                            if (tsRawdata != null && !tsRawdata.IsEmpty)
                            {
                                viewRawdata.Item = new TSRawData(tsRawdata);
                                return true;
                            }
                            else
                            {
                                GNSSRawData gnssRawdata = this.GlobalData.SelectData.GNSSRawData;
                                if (gnssRawdata != null && !gnssRawdata.IsEmpty)
                                {
                                    viewRawdata.Item = new GNSSRawData(gnssRawdata);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 画面回転で表示情報の復元に問題あり、表示Fragmentにしか使用しないこと
        /// </summary>
        /// <param name="outState"></param>
        public override void OnSaveInstanceState(Bundle outState)
        {
            // Saves DisplayID under the key "DisplayID" and one SaveInstanceData per ViewList item
            // under its ID as text; the third item, for example, uses key "2". Angle and Edit
            // items save SelectItemData.Data, Select items save only SelectItemData.Text, and
            // other control types are not saved.
            base.OnSaveInstanceState(outState);
            if (outState != null)
            {
                outState.PutInt("DisplayID", this.DisplayID);

                if (this.BaseView != null && this.BaseView.ViewList != null)
                {
                    foreach (var data in this.BaseView.ViewList)
                    {
                        switch (data.ViewControlType)
                        {
                            case ViewControlType.Angle:
                            case ViewControlType.Edit:
                                {
                                    SaveInstanceData saveData1 = new SaveInstanceData(data.SelectItemData.Data);
                                    outState.PutParcelable(data.ID.ToString(), saveData1);
                                    break;
                                }
                            case ViewControlType.Select:
                                {
                                    SaveInstanceData saveData = new SaveInstanceData(data.SelectItemData.Text);
                                    outState.PutParcelable(data.ID.ToString(), saveData);
                                    break;
                                }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 画面回転で表示情報の復元に問題あり、表示Fragmentにしか使用しないこと
        /// </summary>
        /// <param name="savedInstanceState"></param>
        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            try
            {
                base.OnViewStateRestored(savedInstanceState);

                if (savedInstanceState != null)
                {
                    // Restores the request code, so results from fragments started before
                    // recreation still match in GetResultExtra.
                    this.DisplayID = savedInstanceState.GetInt("DisplayID");

                    // Values come back under the same ID keys. This needs BaseView to have been
                    // set again by InitializeControls before this callback; otherwise only
                    // DisplayID is restored.
                    if (this.BaseView != null && this.BaseView.ViewList != null)
                    {
                        foreach (var viewList in this.BaseView.ViewList)
                        {
                            SaveInstanceData data = savedInstanceState.GetParcelable(viewList.ID.ToString()) as SaveInstanceData;
                            // Missing keys and EMPTY entries are skipped, and the item keeps its
                            // current value.
                            if (data != null && data.Type != SaveInstanceData.DataType.EMPTY)
                            {
                                switch (viewList.ViewControlType)
                                {
                                    case ViewControlType.Angle:
                                    case ViewControlType.Edit:
                                        {
                                            // Typed items get the saved object cast back to their
                                            // own item type. Any other Angle or Edit item gets the
                                            // saved value written straight to SelectItemData.Data.
                                            if (viewList is ViewAngle)
                                            {
                                                (viewList as ViewAngle).Item = (Angle)data.Data;
                                            }
                                            else if (viewList is ViewDistance)
                                            {
                                                (viewList as ViewDistance).Item = (Distance)data.Data;
                                            }
                                            else if (viewList is ViewTemperature)
                                            {
                                                (viewList as ViewTemperature).Item = (Temperature)data.Data;
                                            }
                                            else if (viewList is ViewPressure)
                                            {
                                                (viewList as ViewPressure).Item = (Pressure)data.Data;
                                            }
                                            else if (viewList is ViewString)
                                            {
                                                (viewList as ViewString).Item = (string)data.Data;
                                            }
                                            else if (viewList is ViewInt)
                                            {
                                                (viewList as ViewInt).Item = (int)data.Data;
                                            }
                                            else if (viewList is ViewBool)
                                            {
                                                (viewList as ViewBool).Item = (bool)data.Data;
                                            }
                                            else
                                            {
                                                viewList.SelectItemData.Data = data.Data;
                                            }
                                            break;
                                        }
                                    case ViewControlType.Select:
                                        {
                                            //------------------
                                            // テキストしか保持していないので、テキストで選択し直す
                                            //------------------
                                            string target = data.Data as string;
                                            // Select items saved only their text, so the option is
                                            // found again in StackList by exact text. It is set,
                                            // and SelectedChanged raised, only when its data
                                            // differs from the current data, so dependent controls
                                            // update as if the user had chosen it.
                                            if (target != null && viewList is ViewObject)
                                            {
                                                var selectData = (viewList as ViewObject).StackList.Find((input) => { return input.Text == target; });
                                                if (selectData != null && viewList.SelectItemData.Data != selectData.Data)
                                                {
                                                    viewList.SetData(selectData.Data, selectData.Text);
                                                    if (viewList.SelectedChanged != null)
                                                    {
                                                        viewList.SelectedChanged(viewList, EventArgs.Empty);
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                }
                            }
                        }

                        // Shows the restored values by adding the items to the existing adapters
                        // on the UI thread, and reapplies the map direction, scale and menu.
                        ReinitializeControls(this.BaseView);
                    }
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        /// <summary>
        /// Empty virtual handlers; subclasses override only those they need.
        /// </summary>
        protected virtual void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }

        protected virtual void OnListView_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
        }

        protected virtual void OnListView_ItemMenuClick(object sender, EventArgs e)
        {
        }

        protected virtual void OnListView_ItemDataClick(object sender, EventArgs e)
        {
        }

        protected virtual void OnPopupMenu_ItemClick(object sender, EventArgs e)
        {
        }

        protected virtual void OnCadControlInitialize(object sender, EventArgs e)
        {
        }

        protected virtual void OnCadControlPaint(object sender, EventArgs e)
        {
        }

        protected virtual void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {
        }

        /// <summary>
        /// Default click handling redraws both lists.
        /// </summary>
        protected virtual void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            //----------------
            // update
            //----------------
            this.Invalidate();
        }

        /// <summary>
        /// Refreshes whichever lists exist. Always returns true, even when neither list is present.
        /// </summary>
        protected internal bool Invalidate()
        {
            if (this.ListView != null)
            {
                CustomFragmentAdapter adapter = this.ListView.Adapter as CustomFragmentAdapter;
                if (adapter != null)
                {
                    adapter.Invalidate();
                }
            }
            if (this.ListViewTop != null)
            {
                CustomFragmentAdapter adapter = this.ListViewTop.Adapter as CustomFragmentAdapter;
                if (adapter != null)
                {
                    adapter.Invalidate();
                }
            }
            return true;
        }

        protected virtual void OnMapPropertyClicked(object sender, EventArgs e)
        {
        }

        protected virtual void OnPopupMenuMap_ItemClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies each entry's Text, Data and Image into a new SelectItemData wired to
        /// OnPopupMenu_ItemClick; the input items get no handler. Returns null, not an empty list,
        /// for null or empty input.
        /// </summary>
        protected List<SelectItemData> SetPopupMenuClick(List<SelectItemData> list)
        {
            List<SelectItemData> dataList = null;

            if (list != null)
            {
                foreach (var data in list)
                {
                    SelectItemData newData = new SelectItemData();
                    newData.Text = data.Text;
                    newData.Data = data.Data;
                    newData.Image = data.Image;
                    newData.Click += OnPopupMenu_ItemClick;
                    if (dataList == null)
                    {
                        dataList = new List<SelectItemData>();
                    }
                    dataList.Add(newData);
                }
            }

            return dataList;
        }

        /// <summary>
        /// Same copy as SetPopupMenuClick, but each new entry is wired to OnPopupMenuMap_ItemClick
        /// instead.
        /// </summary>
        protected List<SelectItemData> SetPopupMenuMapClick(List<SelectItemData> list)
        {
            List<SelectItemData> dataList = null;

            if (list != null)
            {
                foreach (var data in list)
                {
                    SelectItemData newData = new SelectItemData();
                    newData.Text = data.Text;
                    newData.Data = data.Data;
                    newData.Image = data.Image;
                    newData.Click += OnPopupMenuMap_ItemClick;
                    if (dataList == null)
                    {
                        dataList = new List<SelectItemData>();
                    }
                    dataList.Add(newData);
                }
            }

            return dataList;
        }

        protected virtual void OnButtonOKClick(object sender, EventArgs e)
        {
        }

        protected virtual void OnButtonCenterClick(object senter, EventArgs e)
        {
        }

        protected virtual void OnButtonLeftClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps a row view, usually the sender of a row event, to its position in the main list.
        /// Returns -1 when sender is not a View or there is no list; ListView also reports -1 for a
        /// view it does not hold.
        /// </summary>
        protected int GetPositionForView(object sender)
        {
            var listviewItem = sender as View;
            if (listviewItem != null && this.ListView != null)
            {
                return this.ListView.GetPositionForView(listviewItem);
            }
            return -1;
        }
        /// <summary>
        /// 選択済みのインデックス取得
        /// </summary>
        /// <param name="item"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        protected int GetSelectedIndex(BaseViewObject item, List<BaseViewObject> list)
        {
            // Matching uses Equals, so it follows the item type's equality. Returns -1 for null
            // input or no match.
            if (item != null && list != null)
            {
                return list.FindIndex((input) => { return input.Equals(item); });
            }
            return -1;
        }
        /// <summary>
        /// Turns the arrow about its centre; the unrotated drawable stands for Left, so Left is 0°,
        /// Up 90°, Right 180° and Down 270°. Example: a 40×60 bitmap turns about (20, 30).
        /// Invisible sets the view Gone and returns true. Any other value returns false with the
        /// view Visible and the matrix unchanged; a missing view returns false.
        /// </summary>
        protected bool SetMapDirection(MapInfo.Direction input)
        {
            if (m_DirectionControl == null)
            {
                return false;
            }

            if (input == MapInfo.Direction.Invisible)
            {
                m_DirectionControl.Visibility = ViewStates.Gone;
                return true;
            }
            else
            {
                m_DirectionControl.Visibility = ViewStates.Visible;
            }

            // The bitmap is decoded only for its width and height, and the using block disposes
            // it.
            using (var arrowBitmap = BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.StationMap_DirectionArrow))
            {
                Matrix matrix = new Matrix();
                int nWidth = arrowBitmap.Width / 2;
                int nHeight = arrowBitmap.Height / 2;

                switch (input)
                {
                    case MapInfo.Direction.Left:
                        matrix.PostRotate(0, nWidth, nHeight);
                        break;
                    case MapInfo.Direction.Right:
                        matrix.PostRotate(180, nWidth, nHeight);
                        break;
                    case MapInfo.Direction.Up:
                        matrix.PostRotate(90, nWidth, nHeight);
                        break;
                    case MapInfo.Direction.Down:
                        matrix.PostRotate(270, nWidth, nHeight);
                        break;
                    default:
                        return false;
                }

                m_DirectionControl.ImageMatrix = matrix;
            }
            return true;
        }

        /// <summary>
        /// Needs both scale views, or it returns false. A zero resource ID or empty text sets both
        /// Gone and returns false; otherwise both are shown with the drawable and the text.
        /// </summary>
        private bool SetMapScale(int resID, string text)
        {
            if (m_ScaleControl == null || m_ScaleText == null)
            {
                return false;
            }

            if (resID == 0 || string.IsNullOrEmpty(text))
            {
                m_ScaleControl.Visibility = ViewStates.Gone;
                m_ScaleText.Visibility = ViewStates.Gone;
                return false;
            }
            else
            {
                m_ScaleControl.Visibility = ViewStates.Visible;
                m_ScaleText.Visibility = ViewStates.Visible;
            }

            m_ScaleControl.SetImageResource(resID);
            m_ScaleText.Text = text;
            return true;
        }

        /// <summary>
        /// Can be called from any thread, because the change is posted to the UI thread. Empty text
        /// is ignored, the image is kept, and nothing happens while detached.
        /// </summary>
        public void SetMapScale(string text)
        {
            if (this.Activity == null)
            {
                return;
            }

            this.Activity.RunOnUiThread(
                () =>
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        if (m_ScaleText != null)
                        {
                            m_ScaleText.Text = text;
                        }
                    }
                }
                );
        }

        /// <summary>
        /// Invisible keeps the space of the scale views. The check covers only the image view.
        /// </summary>
        public void SetVisibleMapScale(bool visible)
        {
            if (m_ScaleControl != null)
            {
                var vs = visible ? ViewStates.Visible : ViewStates.Invisible;
                m_ScaleControl.Visibility = vs;
                m_ScaleText.Visibility = vs;
            }
        }

        protected List<SelectItemData> OptionMenuDatas
        {
            get { return m_OptionMenuDatas; }
            // Any assignment, even null, turns on HasOptionsMenu, so the framework will call
            // OnCreateOptionsMenu.
            set { this.HasOptionsMenu = true; m_OptionMenuDatas = value; }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // The menu is cleared first, so entries added by the activity or by an earlier build
            // do not stay. With no data the menu stays empty.
            menu.Clear();
            if (this.OptionMenuDatas != null && this.OptionMenuDatas.Count > 0)
            {
                m_CustomMenu = new CustomMenu(menu);
                m_CustomMenu.Add(this.OptionMenuDatas);
            }

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (m_CustomMenu != null)
            {
                var menu = m_CustomMenu.GetOptionsItemSelected(item);
                // Help (1024) and Exit (1025) go to their own handlers. Everything else, including
                // an item CustomMenu could not map, goes to the virtual
                // OnOptionsItemSelected(object, EventArgs). The selection counts as handled
                // whenever a CustomMenu exists.
                if (menu != null && (int)menu.Data == 1024)
                {
                    this.OnOptionsItemHelpSelected(menu, EventArgs.Empty);
                }
                else if (menu != null && (int)menu.Data == 1025)
                {
                    this.OnOptionsItemAppCloseSelected(menu, EventArgs.Empty);
                }
                else
                {
                    this.OnOptionsItemSelected(menu, EventArgs.Empty);
                }
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// override this
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnOptionsItemSelected(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// ヘルプ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnOptionsItemHelpSelected(object sender, EventArgs e)
        {
            // Opens the manual from the app's download folder. A missing file, or no app able to
            // show it, gives a toast instead.
            var filepath = System.IO.Path.Combine(ConstantData.AppDownloadPath, m_Manualpath);
            if (System.IO.File.Exists(filepath) == true)
            {
                if (!BaseDependOnOSFragment.OpenPdfFile(this.Activity, filepath))
                {
                    MesBox.ShowToast("PDFビューアがインストールされていません。");
                    return;
                }
            }
            else
            {
                MesBox.ShowToast("Helpファイルが存在しません。");
                return;
            }
        }

        /// <summary>
        /// Returns false for an empty path, a null activity or any failure to start a viewer, such
        /// as ActivityNotFoundException when no app handles application/pdf.
        /// </summary>
        public static bool OpenPdfFile(Activity activity, string filepath)
        {
            if (string.IsNullOrEmpty(filepath) || activity == null)
            {
                return false;
            }

            try
            {
                Android.Net.Uri pdffile = null;
                Intent i = new Intent(Intent.ActionView);
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                {
                    // 7.0での共有エラー防止。
                    pdffile = FileProvider.GetUriForFile(activity, activity.PackageName + ".fileprovider", new Java.IO.File(filepath));
                    i.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.ClearTop);
                    i.SetDataAndType(pdffile, "application/pdf");
                    // The grants come after the data and type are set, because
                    // QueryIntentActivities matches on them to find the apps that can open the
                    // file.
                    GrantAllUriPermissions(activity, i, pdffile);
                }
                else
                {
                    pdffile = Android.Net.Uri.Parse("file://" + filepath);
                }
                i.SetDataAndType(pdffile, "application/pdf");
                // AddFlags keeps the earlier flags, so the GrantReadUriPermission set above stays,
                // alongside the explicit grants to each app that can open the file.
                i.AddFlags(ActivityFlags.NewTask | ActivityFlags.ResetTaskIfNeeded);
                activity.StartActivity(i);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Grants read and write access on the URI to every app whose activity resolves the intent
        /// with default matching, so whichever viewer is chosen can open it.
        /// </summary>
        static void GrantAllUriPermissions(Context context, Intent intent, Android.Net.Uri uri)
        {
            var resInfoList = context.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
            foreach (var resolveInfo in resInfoList)
            {
                string packageName = resolveInfo.ActivityInfo.PackageName;
                context.GrantUriPermission(packageName, uri, ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
            }
        }

        /// <summary>
        /// アプリケーションを閉じる（メニュー）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual async void OnOptionsItemAppCloseSelected(object sender, EventArgs e)
        {
            // Asks for confirmation, naming the app, and only a yes ends the activity. Being async
            // void, the caller does not wait for the answer.
            var appName = (this.Activity as BaseActivity).ApplicationTitle;

            if (await MesBox.ShowQuestionAsync(string.Format(AppResources.CommonMenu_ExitAsk, appName)))
            {
                this.FinishModule();
            }
        }
    }
}
