/*
 * Abstract base for measurement screens: it builds the title, point-name, OK and Measure controls,
 * loads the debug and angle parameters, and turns the derived class's ListDspData into
 * BaseMeasurePage objects. OnInitialzeView drives this in order: the derived hooks fill titles and
 * ListDspData, then SetTitle builds each page's labels and icons, SetBlinkIndex picks a blinking
 * row, and OnPageCreated lets derived classes adjust the result. ListDspData and MeasurePageList
 * are parallel by index, and within a page, ListViewType[j] matches DataList[j]. Listeners hear
 * about measure-and-check and measure-and-record requests through two events, and the record event
 * can be deferred through an Android Handler.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public abstract class BaseMeasureView : BaseView
    {
        /// <summary>
        /// Per-page record of row view types, written by SetTitleIcon. It grows to at least the
        /// size of ListDspData and is never shrunk here.
        /// </summary>
        private List<MeasureDataTool> m_ListDspDataBuff = new List<MeasureDataTool>();

        /// <summary>The measure prompt for a point; see BaseMeasure.MeasureMessage.</summary>
        protected static string MeasureMessage(string value) => BaseMeasure.MeasureMessage(value);

        /// <summary>
        /// DataCenter is stored before Initialize runs.
        /// </summary>
        public BaseMeasureView(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
            Initialize();
        }

        /// <summary>
        /// Called from the constructor, so every virtual member it reads runs a derived override
        /// before the derived constructor body has run.
        /// </summary>
        private void Initialize()
        {
            this.ViewList = new List<ObveDex.Mobile.Common.BaseViewObject>();
            this.LayoutType = LayoutType.Normal;
            this.TitleMessage = new ViewString();
            this.TitleMessage.TextMain = BaseMeasure.MeasureMessage(String.Empty);
            this.PointName = new ViewString(StackDataType.PointName);
            this.PointName.TextMain = ObveDex.Mobile.App.Properties.Resources.CommonDetail_PointName;
            this.PointName.IsShowStackList = true;
            // MeasureTopViewType is virtual and read during construction, so an override must not
            // depend on derived fields. Message shows the title and hides the point name; any
            // other value does the reverse.
            if (this.MeasureTopViewType == MeasureTopViewType.Message)
            {
                this.PointName.Visible = false;
                this.TitleMessage.Visible = true;
            }else
            {
                this.PointName.Visible = true;
                this.TitleMessage.Visible = false;
            }
            this.ButtonOK = new BaseViewObject();
            this.ButtonOK.TextMain = AppResources.CommonCaption_OK;
            this.ButtonOK.Visible = true;
            // This is another virtual property read during construction, and its value is false
            // unless a derived class overrides it.
            this.ButtonOK.Enabled = this.InitialButtonOKEnabled;
            this.ButtonMSR = new BaseViewObject();
            this.ButtonMSR.TextMain = AppResources.CommonCaption_Measure;
            this.ButtonMSR.Visible = true;
            this.ButtonMSR.Enabled = true;
            // Placeholder coordinate, with all three axes set to Distance.DataEmpty until a debug
            // target is assigned.
            this.TargetCoodForDebug = new Coordinate(Distance.DataEmpty, Distance.DataEmpty, Distance.DataEmpty);
            this.ListDspData = new List<MeasureDataTool>();
            this.MeasurePageList = new List<BaseMeasurePage>();
            this.DebugPrmIO = new DebugPrmIO();
            // AnglePrmIO and CoordRes must exist before OnInitialzeView, because SetTitleIcon
            // passes them to each new MeasureDataTool.
            this.DebugPrmIO.Read();
            this.AnglePrmIO = new AnglePrmIO();
            this.AnglePrmIO.Read();
            CoordRes = new CoordinateResources();
        }

        public ViewString TitleMessage { get; protected set; }
        public ViewString PointName { get; protected set; }
        
        public BaseViewObject ButtonOK { get; protected set; }
        public BaseViewObject ButtonMSR { get; protected set; }

        protected DataCenter DataCenter { get; set; }

        public abstract void OnButtonOKClick(object sender, EventArgs e);
        /// <summary>
        /// Derived classes return a bool from the Measure button handler.
        /// </summary>
        public abstract bool OnButtonMsrClick(object sender, EventArgs e);

        public abstract void ClearMsrData(bool mode);

        // 測定で得た結果から画面に表示するデータを生成する.
        protected abstract void SetDataString();

        protected abstract void OnInitMsrTitles();
        internal abstract void OnInitViewItems();
        /// <summary>
        /// Derived classes fill output by reference for the item at index, using the visibility
        /// mode given.
        /// </summary>
        protected abstract void OnReadViewItems(int index, BaseMeasureItemPrmIO.ModeType typeVisible, ref MeasureDataTool output);

        public Coordinate TargetCoodForDebug { get; set; }
        public List<MeasureDataTool> ListDspData { get; set; }
        public List<BaseMeasurePage> MeasurePageList { get; protected set; }
        /// <summary>
        /// LoadIconSD reads this flag to choose between the plain and averaged SD icon.
        /// ChangeIconSD reapplies the icon after the flag changes.
        /// </summary>
        public bool MeasureOK { get; set; }
        public virtual MeasureTopViewType MeasureTopViewType
        {
            get
            {
                return MeasureTopViewType.Message;
            }
        }
        public virtual bool InitialButtonOKEnabled
        {
            get
            {
                return false;
            }      
        }
        
        public AnglePrmIO AnglePrmIO { get; set; }
        public CoordinateResources CoordRes { get; set; }
        public DebugPrmIO DebugPrmIO { get; private set; }

        /// <summary>
        /// 指定した測定ページ番号を返します.
        /// </summary>
        /// <param name="type">測定ページの種類</param>
        /// <returns>指定した測定ページ番号、無ければ-1</returns>
        public int GetPageIndexFromPageType(MeasureDataTool.MeasurePageIndexType type)
        {
            if (this.ListDspData != null)
            {
                for (int i = 0; i < this.ListDspData.Count; i++)
                {
                    if (this.ListDspData[i].MeasurePageIndex == type)
                    {
                        return i;
                    }
                }                
            }
            return -1;
        }

        /// <summary>
        /// Reloads only the DistanceSD row icons, for use after MeasureOK changes. It assumes
        /// MeasurePageList has at least as many pages as ListDspData and that each DataList has as
        /// many rows as ListViewType; otherwise the indexing throws.
        /// </summary>
        protected void ChangeIconSD()
        {
            if (this.ListDspData != null && this.MeasurePageList != null)
            {
                for (int i = 0; i < this.ListDspData.Count; i++)
                {
                    for (int j = 0; j < this.ListDspData[i].ListViewType.Count; j++)
                    {
                        MeasureDataTool.MeasureViewType viewType = this.ListDspData[i].ListViewType[j];
                        if (viewType == MeasureDataTool.MeasureViewType.DistanceSD)
                        {
                            this.MeasurePageList[i].DataList[j].Image = LoadTitleImage(viewType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The steps depend on their order. If any step throws, the rest are skipped and the
        /// exception is shown through MesBox instead of propagating.
        /// </summary>
        public override void OnInitialzeView()
        {
            try
            {
                // Viewに表示する項目名、SDデータの表示意味などを、派生クラスから受け取る 
                this.OnInitMsrTitles();
                // OnInitViewItems must leave ListDspData non-null, because SetTitle and
                // SetBlinkIndex read its Count without a null check.
                this.OnInitViewItems();
                this.SetTitle();
                this.SetBlinkIndex();
                this.OnPageCreated();
            }
            catch (Exception ex)
            {
                ObveDex.Mobile.Common.MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Rebuilds every page from scratch. Clearing first means the old BaseMeasurePage objects
        /// are dropped, and SetTitleString creates new ones.
        /// </summary>
        protected void SetTitle()
        {
            if (this.MeasurePageList != null)
            {
                this.MeasurePageList.Clear();
                for (int i = 0; i < this.ListDspData.Count; i++)
                {
                    this.SetTitle(i);
                }
            }
        }

        /// <summary>
        /// Refreshes one page. The string step runs first because it creates any missing pages that
        /// the icon step then indexes.
        /// </summary>
        protected void SetTitle(int i)
        {
            this.SetTitleString(i);
            this.SetTitleIcon(i);
        }

        private void SetTitleString(int pageIndex)
        {
            if (this.MeasurePageList != null)
            {
                // An out-of-range index is ignored silently.
                if (0 <= pageIndex && pageIndex < this.ListDspData.Count)
                {
                    // Pads MeasurePageList with new pages until it matches ListDspData. With three
                    // entries and no pages, the call for page 0 creates all three.
                    while (this.ListDspData.Count > this.MeasurePageList.Count)
                    {
                        BaseMeasurePage page = new BaseMeasurePage();
                        this.MeasurePageList.Add(page);
                    }
                    // Visibility is set before titles are copied, so a row's label text is set
                    // even when that row is hidden.
                    this.SetLabelVisible(this.MeasurePageList[pageIndex], this.ListDspData[pageIndex]);

                    // Titles come from ListTitleF1, so DataList must have at least as many rows as
                    // that list has entries.
                    for (int i = 0; i < this.ListDspData[pageIndex].ListTitleF1.Count; i++)
                    {
                        this.MeasurePageList[pageIndex].DataList[i].TextTitle = this.ListDspData[pageIndex].ListTitleF1[i];
                    }
                    this.MeasurePageList[pageIndex].Title = this.ListDspData[pageIndex].PageTitle;
                }
            }
        }

        private void SetTitleIcon(int pageIndex)
        {
            if (this.MeasurePageList != null)
            {
                if (0 <= pageIndex && pageIndex < this.ListDspData.Count)
                {
                    // Pads the buffer with new MeasureDataTool objects built from the current
                    // angle parameters and coordinate resources.
                    while (m_ListDspDataBuff.Count < this.ListDspData.Count)
                    {
                        MeasureDataTool item = new MeasureDataTool(AnglePrmIO,CoordRes);
                         
                        m_ListDspDataBuff.Add(item);
                    }

                    for (int i = 0; i < this.ListDspData[pageIndex].ListViewType.Count; i++)
                    {
                        MeasureDataTool.MeasureViewType viewType = this.ListDspData[pageIndex].ListViewType[i];

                        // This assumes each buffered tool's ListViewType already has at least as
                        // many entries as this page's list.
                        m_ListDspDataBuff[pageIndex].ListViewType[i] = viewType;
                        // The image is null for view types that LoadTitleImage does not map, while
                        // ImageType is still set and falls back to Colon.
                        this.MeasurePageList[pageIndex].DataList[i].Image = LoadTitleImage(viewType);
                        this.MeasurePageList[pageIndex].DataList[i].ImageType = GetTitleImageType(viewType);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a row view type to its title icon. Angle, distance, coordinate and other plain
        /// types get the colon icon. Corrected types depend on the stored correction settings,
        /// DistanceSD depends on MeasureOK, and stakeout types get a direction arrow. Any type not
        /// listed, such as Empty, gets null.
        /// </summary>
        private Drawable LoadTitleImage(MeasureDataTool.MeasureViewType type)
        {
            Drawable image = null;
            switch (type)
            {
                case MeasureDataTool.MeasureViewType.Angle:
                case MeasureDataTool.MeasureViewType.Tsuikai_Angle:
                case MeasureDataTool.MeasureViewType.Tsuikai_DistanceSD:
                case MeasureDataTool.MeasureViewType.SlopeVP:
                    image = AppResources.GetImage(Resource.Drawable.Measure_Colon);
                    break;
                case MeasureDataTool.MeasureViewType.AngleAverage:
                    image = AppResources.GetImage(Resource.Drawable.Measure_ColonSDAve);
                    break;
                case MeasureDataTool.MeasureViewType.AngleSigma:
                    image = AppResources.GetImage(Resource.Drawable.Measure_Sigma);
                    break;
                case MeasureDataTool.MeasureViewType.Distance:
                    image = AppResources.GetImage(Resource.Drawable.Measure_Colon);
                    break;
                case MeasureDataTool.MeasureViewType.DistanceCorr:
                    image = LoadIconCorr();
                    break;
                case MeasureDataTool.MeasureViewType.DistanceSD:
                    image = LoadIconSD();
                    break;
                case MeasureDataTool.MeasureViewType.Coordinate:
                    image = AppResources.GetImage(Resource.Drawable.Measure_Colon);
                    break;
                case MeasureDataTool.MeasureViewType.CoordinateCorr:
                    image = LoadIconCorr();
                    break;
                case MeasureDataTool.MeasureViewType.Other:
                    image = AppResources.GetImage(Resource.Drawable.Measure_Colon);
                    break;
                case MeasureDataTool.MeasureViewType.Wide:
                    image = AppResources.GetImage(Resource.Drawable.Measure_Colon);
                    break;
                case MeasureDataTool.MeasureViewType.Stakeout_Back:
                    image = AppResources.GetImage(Resource.Drawable.StakeArrowBack);
                    break;
                case MeasureDataTool.MeasureViewType.Stakeout_Front:
                    image = AppResources.GetImage(Resource.Drawable.StakeArrowFront);
                    break;
                case MeasureDataTool.MeasureViewType.Stakeout_Up:
                    image = AppResources.GetImage(Resource.Drawable.StakeArrowUp);
                    break;
                case MeasureDataTool.MeasureViewType.Stakeout_Down:
                    image = AppResources.GetImage(Resource.Drawable.StakeArrowDown);
                    break;
                case MeasureDataTool.MeasureViewType.Stakeout_Left:
                case MeasureDataTool.MeasureViewType.Stakeout_dHA_Left:
                    image = AppResources.GetImage(Resource.Drawable.StakeArrowLeft);
                    break;
                case MeasureDataTool.MeasureViewType.Stakeout_Right:
                case MeasureDataTool.MeasureViewType.Stakeout_dHA_Right:
                    image = AppResources.GetImage(Resource.Drawable.StakeArrowRight);
                    break;
                default:
                    image = null;
                    break;
            }
            return image;
        }

        /// <summary>
        /// Reads CorrectionPrmIO on every call, so a change to the settings shows on the next icon
        /// load. If either scale or projection correction is on, it returns the corrected colon
        /// icon.
        /// </summary>
        private Drawable LoadIconCorr()
        {
            Drawable drawable;
            var correctionPrmIO = new CorrectionPrmIO();
            correctionPrmIO.Read();

            if (correctionPrmIO.CorrectionScale || correctionPrmIO.CorrectionProjection)
            {
                drawable = AppResources.GetImage(Resource.Drawable.Measure_ColonCorr);
            }
            else
            {
                drawable = AppResources.GetImage(Resource.Drawable.Measure_Colon);
            }
            correctionPrmIO = null;
            return drawable;
        }

        /// <summary>
        /// The choice rests on MeasureOK alone. A false flag gives the plain colon icon.
        /// </summary>
        private Drawable LoadIconSD()
        {
            Drawable drawable;
            {
                // 距離SDに平均値を表示している場合、アイコンは平均値のアイコンを表示する。
                if (this.MeasureOK)
                {
                    drawable = AppResources.GetImage(Resource.Drawable.Measure_ColonSDAve);
                }
                else
                {
                    drawable = AppResources.GetImage(Resource.Drawable.Measure_Colon);
                }
            }
            return drawable;
        }

        /// <summary>
        /// The eight stakeout types that LoadTitleImage maps to arrows return Arrow. Every other
        /// type returns Colon, including types whose image is null.
        /// </summary>
        private MeasureTitleImage GetTitleImageType(MeasureDataTool.MeasureViewType type)
        {
            if (type == MeasureDataTool.MeasureViewType.Stakeout_Back ||
                type == MeasureDataTool.MeasureViewType.Stakeout_Front ||
                type == MeasureDataTool.MeasureViewType.Stakeout_Up ||
                type == MeasureDataTool.MeasureViewType.Stakeout_Down ||
                type == MeasureDataTool.MeasureViewType.Stakeout_Left ||
                type == MeasureDataTool.MeasureViewType.Stakeout_Right ||
                type == MeasureDataTool.MeasureViewType.Stakeout_dHA_Left ||
                type == MeasureDataTool.MeasureViewType.Stakeout_dHA_Right)
            {
                return MeasureTitleImage.Arrow;
            }
            return MeasureTitleImage.Colon;
        }

        /// <summary>
        /// Picks the blinking row on each page. For view types [Angle, Angle, Distance, Empty], the
        /// bottom-up scan stops at Distance and sets BlinkIndex to 2.
        /// </summary>
        private void SetBlinkIndex()
        {
            if (this.MeasurePageList != null)
            {
                for (int i = 0; i < this.ListDspData.Count; i++)
                {
                    bool found = false;
                    // 下の行から表示項目を精査して点滅のインデックスを決める.
                    for (int j = this.ListDspData[i].ListViewType.Count - 1; j >= 0; j--)
                    {
                        MeasureDataTool.MeasureViewType viewType = this.ListDspData[i].ListViewType[j];
                        if (viewType == MeasureDataTool.MeasureViewType.Distance
                            || viewType == MeasureDataTool.MeasureViewType.DistanceCorr
                            || viewType == MeasureDataTool.MeasureViewType.DistanceSD
                            || viewType == MeasureDataTool.MeasureViewType.CoordinateCorr
                            || viewType == MeasureDataTool.MeasureViewType.Coordinate)
                        {
                            this.MeasurePageList[i].BlinkIndex = j;
                            found = true;
                            break;
                        }
                    }
                    // Fallback when no distance or coordinate row exists: it takes the lowest
                    // non-Empty row among rows 0 to 3. For [Angle, Other, Empty, Empty] this gives
                    // 1. It reads index 3, so ListViewType needs at least four entries. If all
                    // four are Empty, BlinkIndex is left unchanged.
                    if (!found)
                    {
                        for (int k = 3; k >= 0; k--)
                        {
                            if (this.ListDspData[i].ListViewType[k] != MeasureDataTool.MeasureViewType.Empty)
                            {
                                this.MeasurePageList[i].BlinkIndex = k;
                                break;
                            }
                        }
                    }
                }
            }
        }

        // 測定の結果返されたViewの情報を元に、View側の情報を修正する
        public virtual void OnPageCreated()
        {
        }

        /// <summary>
        /// A row is visible exactly when its view type is not Empty. The loop runs over DataList,
        /// so ListViewType must have at least as many entries. Null arguments make the call do
        /// nothing.
        /// </summary>
        protected void SetLabelVisible(BaseMeasurePage page, MeasureDataTool data)
        {
            if (page != null && data != null)
            {
                for (int i = 0; i < page.DataList.Count; i++)
                {
                    page.DataList[i].Visible = data.ListViewType[i] == MeasureDataTool.MeasureViewType.Empty ? false : true;
                    // When the data carries a compass service, every row gets that service and the
                    // first MeasureViewItem, whatever the row's own type.
                    if(data.CompassService != null)
                    {
                        page.DataList[i].StakeoutGNSS.CompassService = data.CompassService;
						page.DataList[i].StakeoutGNSS.MeasureViewItem = data.MeasureViewItem[0];
					}
					// On the bubble page, each visible row switches to the GNSS bubble display and
					// drops its title image.
					if ( data.MeasurePageIndex == MeasureDataTool.MeasurePageIndexType.PageBubble && page.DataList[i].Visible ) {
						page.DataList[i].IsDisplayGNSSBubble = true;
						page.DataList[i].Image = null;
					}

				}			
			}
        }

        public event EventHandler MeasureAndCheck;
        public event EventHandler MeasureAndRecord;
        /// <summary>
        /// Raises MeasureAndCheck at once on the calling thread. It does nothing when there are no
        /// listeners.
        /// </summary>
        public void OnMeasureAndCheck()
        {
            if (this.MeasureAndCheck != null)
            {
                this.MeasureAndCheck(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The listener check happens before posting. When flag is true, the Handler binds to the
        /// calling thread's Looper, which must exist, and the event fires after the current call
        /// returns. When flag is false, the event fires immediately.
        /// </summary>
        public void OnMeasureAndRecord(bool flag)
        {
            if (this.MeasureAndRecord != null)
            {
                if (flag)
                {
                    Android.OS.Handler handler = new Handler();
                    handler.Post(postMessage_MeasureAndRecord);
                }
                else
                {
                    this.MeasureAndRecord(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The listener check is not repeated here. Any exception from a listener, or from the
        /// event having become null after posting, is discarded by the empty catch and never
        /// reaches the looper.
        /// </summary>
        private void postMessage_MeasureAndRecord()
        {
            try
            {
                this.MeasureAndRecord(this, EventArgs.Empty);
            }
            catch { }
        }
    }
}
