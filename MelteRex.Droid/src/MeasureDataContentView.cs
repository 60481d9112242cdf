/*
 * Builds one row of the measurement display inside a RelativeLayout. The two-argument constructor
 * inflates a simple row with title, data and info text and an optional icon. The three-argument
 * constructor inflates a GNSS stakeout navigation panel, sets it up for either scale mode or
 * coordinate mode, and keeps references to its image and text views in private properties. After
 * each layout pass, OnLayout registers compass_Changed with the stakeout data and calls it once;
 * compass_Changed then scales and rotates the navigation images through RotateImage and, in
 * coordinate mode, moves the observer marker. Click handlers switch north-up mode or change the
 * scale and redraw, and Clear releases the held image views.
 */
namespace MelteRex.Droid
{
    using System;
    using System.Drawing;
    using Android.Views;
    using Android.Widget;
    using ObveDex.Mobile.App;
    using ObveDex.Mobile.Common;

    internal class MeasureDataContentView : RelativeLayout
    {
        /// <summary>
        /// The inflater comes from the application context, not from the constructor's context. As
        /// a field initializer it runs before the base constructor, so it is ready when either
        /// constructor body runs.
        /// </summary>
        private LayoutInflater inflater = (LayoutInflater)Android.App.Application.Context.GetSystemService(Android.Content.Context.LayoutInflaterService);
        /// <summary>
        /// This constructor inflates nothing and sets no properties. Because ViewStakeoutGNSS stays
        /// null, OnLayout only does the base layout for such a view.
        /// </summary>
        public MeasureDataContentView(Android.Content.Context context)
            : base(context)
        {
        }
        /// <summary>
        /// 測量データVIEWコントール
        /// </summary>
        /// <param name="context"></param>
        /// <param name="input"></param>
        public MeasureDataContentView(Android.Content.Context context, BaseMeasureDataObject input)
            : base(context)
        {
            // The layout is inflated with a null root, so the root's own layout attributes from
            // the XML are not applied. AddView at the end gives the row this RelativeLayout's
            // default parameters.
            View view1 = inflater.Inflate(Resource.Layout.control_measure_data_item, null);
            // The layout must provide all four views; they are used below without null checks.
            TextView tvTitle = (TextView)view1.FindViewById(Resource.Id.textView1);
            TextView tvData = (TextView)view1.FindViewById(Resource.Id.textView3);
            TextView tvInfo = (TextView)view1.FindViewById(Resource.Id.textView4);
            ImageView imageView = (ImageView)view1.FindViewById(Resource.Id.imageView2);
            tvTitle.Text = input.TextTitle;
            tvData.Text = input.TextData;
            tvInfo.Text = input.TextInfo;
            // The converted color is applied only to the data and info texts; the title keeps the
            // color from the layout.
            Android.Graphics.Color color = ColorConverter(input.TextColor);
            tvData.SetTextColor(color);
            tvInfo.SetTextColor(color);

            // With no image the icon is set to Gone, so it takes no space in the row.
            if (input.Image != null)
            {
                imageView.Visibility = ViewStates.Visible;
                imageView.SetImageDrawable(input.Image);
                // Arrow icons are pinned to the top and forced to a fixed square instead of
                // sitting above the text.
                if (input.ImageType == MeasureTitleImage.Arrow)
                {
                    ((RelativeLayout.LayoutParams)imageView.LayoutParameters).RemoveRule(LayoutRules.Above);
                    ((RelativeLayout.LayoutParams)imageView.LayoutParameters).AddRule(LayoutRules.AlignParentTop);
                    // Scaled density turns 30 scaled pixels into device pixels, and the cast
                    // truncates. For example, density 2.0 gives a 60-pixel square, and density
                    // 2.625 gives 78.75, which becomes 78.
                    float ratio = context.Resources.DisplayMetrics.ScaledDensity;
                    var iw = (Int32)(30 * ratio);
                    var vlp = imageView.LayoutParameters;
                    vlp.Width = iw;
                    vlp.Height = iw;
                    // The params object is assigned back so the view lays itself out again with
                    // the new width and height.
                    imageView.LayoutParameters = vlp;
                }
            }
            else
            {
                imageView.Visibility = ViewStates.Gone;
            }

            AddView(view1);
        }
        /// <summary>
        /// 色変換処理
        /// </summary>
        /// <param name="inputColor"></param>
        /// <returns>変換結果</returns>
        private Android.Graphics.Color ColorConverter(Color inputColor)
        {
            // All four channels, including alpha, are copied one to one in the 0–255 range. A
            // half-transparent input stays half-transparent on Android.
            return Android.Graphics.Color.Argb(inputColor.A, inputColor.R, inputColor.G, inputColor.B);
        }
        /// <summary>
        /// 杭打データVIEWコントール
        /// </summary>
        /// <param name="context"></param>
        /// <param name="input"></param>
        public MeasureDataContentView(Android.Content.Context context, BaseMeasureDataObject input, MeasureDataTool.MeasureViewItemsType measureViewItemsType)
            : base(context)
        {
            // This view is used only when the stakeout layout inflates. If it does not, the row
            // stays empty and StakeoutData stays null, and OnLayout skips its stakeout work.
            var stakeoutView = inflater.Inflate(Resource.Layout.control_measure_data_item_stakeout_gnss, null);
            if (stakeoutView != null)
            {
                // This stored root is what OnLayout, changeDirection_Click and the scale handlers
                // use to reach the panel again.
                ViewStakeoutGNSS = stakeoutView;
                ImageView ivCompas = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviImage);

                if (ivCompas != null)
                {
                    // Stored so compass_Changed can rotate the compass disc to the device heading.
                    ivCompas.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.compass_circle));
                    ImageViewCompass = ivCompas;
                }

                ImageView ivNaviDir = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviDir);

                if (ivNaviDir != null)
                {
                    // The starting icon follows the current IsNorth flag. Clicking it calls
                    // changeDirection_Click, which flips the flag.
                    ivNaviDir.SetImageDrawable(input.StakeoutGNSS.IsNorth ? AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_arrow_north) : AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_arrow));
                    ivNaviDir.Click += new EventHandler(changeDirection_Click);
                    ImageViewChangeDirection = ivNaviDir;
                }

                // Any value other than GNSSStakeoutCoordinate falls into the scale branch through
                // default. Both branches look up the same view ids but keep different subsets in
                // the properties.
                switch (measureViewItemsType)
                {
                    case MeasureDataTool.MeasureViewItemsType.GNSSStakeoutScale:
                    default:
                        // Scale mode shows the observer marker, the center circle and the
                        // direction cross together with the horizontal distance. It hides the
                        // coordinate differences and the scale labels.
                        ImageView ivNaviCenterObserver_st = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviCenterObserver);
                        if (ivNaviCenterObserver_st != null)
                        {
                            ivNaviCenterObserver_st.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_center_diff));
                            ImageViewNaviCenterObserver = ivNaviCenterObserver_st;
                        }
                        // In this branch the stakeoutNaviCenterCircle view is stored as
                        // ImageViewNaviCenterCircle, which compass_Changed draws at half size. The
                        // coordinate branch stores the same view as ImageViewNaviCenterSchale
                        // instead, drawn at quarter size.
                        ImageView ivNaviCenterCircle = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviCenterCircle);
                        if (ivNaviCenterCircle != null)
                        {
                            ivNaviCenterCircle.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_center_circle));
                            ImageViewNaviCenterCircle = ivNaviCenterCircle;
                        }
                        // ImageViewNaviDir is set only here, so compass_Changed rotates the
                        // direction arrow only in scale mode.
                        ImageView ivNaviDir_st = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviDir_n);
                        if (ivNaviDir_st != null)
                        {
                            ivNaviDir_st.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_center_cross));
                            ImageViewNaviDir = ivNaviDir_st;
                        }

                        // The horizontal distance text uses the same color converted from
                        // input.TextColor as the other value texts.
                        TextView tvHorDistance2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewHorDistance_p);
                        if (tvHorDistance2 != null)
                        {
                            tvHorDistance2.Text = input.StakeoutGNSS.HorizontalDistanceStr;
                            Android.Graphics.Color color3 = ColorConverter(input.TextColor);
                            tvHorDistance2.SetTextColor(color3);
                        }

                        TextView tvDiffCoordNt2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordNTitle_p);
                        if (tvDiffCoordNt2 != null)
                        {
                            tvDiffCoordNt2.Visibility = ViewStates.Gone;
                        }

                        TextView tvDiffCoordN2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordN_p);
                        if (tvDiffCoordN2 != null)
                        {
                            tvDiffCoordN2.Visibility = ViewStates.Gone;
                        }

                        TextView tvDiffCoordET2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordETitle_p);
                        if (tvDiffCoordET2 != null)
                        {
                            tvDiffCoordET2.Visibility = ViewStates.Gone;
                        }

                        TextView tvDiffCoordE2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordE_p);
                        if (tvDiffCoordE2 != null)
                        {
                            tvDiffCoordE2.Visibility = ViewStates.Gone;
                        }

                        TextView tvDiffCoordZt2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordZTitle_p);
                        if (tvDiffCoordZt2 != null)
                        {
                            tvDiffCoordZt2.Visibility = ViewStates.Gone;
                        }

                        TextView tvDiffCoordZ2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordZ_p);
                        if (tvDiffCoordZ2 != null)
                        {
                            tvDiffCoordZ2.Visibility = ViewStates.Gone;
                        }

                        // Both scale labels are hidden in this mode. The plus and minus click
                        // handlers are attached only in the coordinate branch.
                        TextView tvScale12 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewScale1);
                        if (tvScale12 != null)
                        {
                            tvScale12.Visibility = ViewStates.Gone;
                        }
                        TextView tvScale22 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewScale2);
                        if (tvScale22 != null)
                        {
                            tvScale22.Visibility = ViewStates.Gone;
                        }

                        break;
                    // Coordinate mode shows the north, east and height differences with their
                    // titles. It also wires the scale buttons and hides the horizontal distance.
                    case MeasureDataTool.MeasureViewItemsType.GNSSStakeoutCoordinate:
                        ImageView ivCenterObserver2 = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviCenterObserver);
                        if (ivCenterObserver2 != null)
                        {
                            ivCenterObserver2.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_center_diff));
                            ImageViewNaviCenterObserver = ivCenterObserver2;
                        }
                        // This is the same view id as the scale-mode center circle, with a
                        // different drawable. Because it is stored as ImageViewNaviCenterSchale,
                        // compass_Changed draws it at a quarter of its drawable size.
                        ImageView ivScale2 = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviCenterCircle);
                        if (ivScale2 != null)
                        {
                            ivScale2.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_coordinate));
                            ImageViewNaviCenterSchale = ivScale2;
                        }

                        // The minus and plus buttons call stakeoutScaleMinus_Click and
                        // stakeoutScalePlus_Click, which change the scale on StakeoutGNSS and
                        // refresh both labels.
                        ImageView ivMinus = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutScaleMinus);
                        if (ivMinus != null)
                        {
                            ivMinus.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.btn_minus));
                            ivMinus.Click += new EventHandler(stakeoutScaleMinus_Click);
                        }
                        ImageView ivPlus = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutScalePlus);
                        if (ivPlus != null)
                        {
                            ivPlus.SetImageDrawable(AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.btn_plus));
                            ivPlus.Click += new EventHandler(stakeoutScalePlus_Click);
                        }

                        TextView tvHorDistance = (TextView)stakeoutView.FindViewById(Resource.Id.textViewHorDistance_p);
                        if (tvHorDistance != null)
                        {
                            tvHorDistance.Visibility = ViewStates.Gone;
                        }

                        TextView tvDiffCoordNt = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordNTitle_p);
                        if (tvDiffCoordNt != null)
                        {
                            // Titles keep the layout's text color; only the value texts below get
                            // input.TextColor.
                            tvDiffCoordNt.Text = input.StakeoutGNSS.DiffCoordNTitle;
                        }

                        TextView tvDiffCoordN = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordN_p);
                        if (tvDiffCoordN != null)
                        {
                            tvDiffCoordN.Text = input.StakeoutGNSS.DiffCoordNStr;
                            Android.Graphics.Color color21 = ColorConverter(input.TextColor);
                            tvDiffCoordN.SetTextColor(color21);
                        }

                        TextView tvDiffCoordET = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordETitle_p);
                        if (tvDiffCoordET != null)
                        {
                            tvDiffCoordET.Text = input.StakeoutGNSS.DiffCoordETitle;
                        }

                        TextView tvDiffCoordE = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordE_p);
                        if (tvDiffCoordE != null)
                        {
                            tvDiffCoordE.Text = input.StakeoutGNSS.DiffCoordEStr;
                            Android.Graphics.Color color22 = ColorConverter(input.TextColor);
                            tvDiffCoordE.SetTextColor(color22);
                        }

                        TextView tvDiffCoordZt = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordZTitle_p);
                        if (tvDiffCoordZt != null)
                        {
                            tvDiffCoordZt.Text = input.StakeoutGNSS.DiffCoordZTitle;
                        }

                        TextView tvDiffCoordZ = (TextView)stakeoutView.FindViewById(Resource.Id.textViewDiffCoordZ_p);
                        if (tvDiffCoordZ != null)
                        {
                            tvDiffCoordZ.Text = input.StakeoutGNSS.DiffCoordZStr;
                            Android.Graphics.Color color23 = ColorConverter(input.TextColor);
                            tvDiffCoordZ.SetTextColor(color23);
                        }

                        // TextViewScale1 and TextViewScale2 are assigned only in this branch, and
                        // are used just below to fill in the starting scale text.
                        TextView tvScale1 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewScale1);
                        if (tvScale1 != null)
                        {
                            TextViewScale1 = tvScale1;
                        }

                        TextView tvScale2 = (TextView)stakeoutView.FindViewById(Resource.Id.textViewScale2);
                        if (tvScale2 != null)
                        {
                            TextViewScale2 = tvScale2;
                        }

                        if (input != null && input.StakeoutGNSS != null)
                        {
                            var stake = input.StakeoutGNSS;
                            // Both labels are set together, and only when both scale strings are
                            // non-null; otherwise both keep the text defined in the layout.
                            if (stake.Scale1 != null && stake.Scale2 != null)
                            {
                                TextViewScale1.Text = stake.Scale1;
                                TextViewScale2.Text = stake.Scale2;
                            }
                        }
                        break;
                }

                // The panel is added only after every view has been set up for the chosen mode.
                AddView(stakeoutView);

                // StakeoutData is set last. OnLayout and changeDirection_Click check it for null
                // before doing stakeout work.
                StakeoutData = input;
                // The observer offset starts at zero with the new stakeout view.
                StakeoutData.StakeoutGNSS.GraphicOffset = new Point(0, 0);
            }
        }

        /// <summary>
        /// 杭打データ表示情報のクリア
        /// </summary>
        public void Clear()
        {
            // Clear releases the five navigation image views: it removes each drawable, disposes
            // the view and nulls the property. compass_Changed null-checks each one, so a later
            // compass event skips views that were cleared. ImageViewChangeDirection and the scale
            // text views are not touched.
            if (ImageViewCompass != null)
            {
                ImageViewCompass.SetImageDrawable(null);
                ImageViewCompass.Dispose();
                ImageViewCompass = null;
            }
            if (ImageViewNaviCenterObserver != null)
            {
                ImageViewNaviCenterObserver.SetImageDrawable(null);
                ImageViewNaviCenterObserver.Dispose();
                ImageViewNaviCenterObserver = null;
            }
            if (ImageViewNaviCenterSchale != null)
            {
                ImageViewNaviCenterSchale.SetImageDrawable(null);
                ImageViewNaviCenterSchale.Dispose();
                ImageViewNaviCenterSchale = null;
            }
            if (ImageViewNaviCenterCircle != null)
            {
                ImageViewNaviCenterCircle.SetImageDrawable(null);
                ImageViewNaviCenterCircle.Dispose();
                ImageViewNaviCenterCircle = null;
            }
            if (ImageViewNaviDir != null)
            {
                ImageViewNaviDir.SetImageDrawable(null);
                ImageViewNaviDir.Dispose();
                ImageViewNaviDir = null;
            }
        }
        /// <summary>
        /// The images can only be placed after layout, because RotateImage uses the view's measured
        /// Width and Height. Running compass_Changed here redraws them with the current sizes on
        /// every layout pass. Errors are shown through MesBox.ShowUnexpected instead of being
        /// thrown out of the layout pass.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            try
            {
                base.OnLayout(changed, l, t, r, b);
                var stakeoutView = ViewStakeoutGNSS;
                if (stakeoutView != null && StakeoutData != null)
                {
                    // The handler is registered again on every layout pass, so compass updates on
                    // StakeoutGNSS reach compass_Changed.
                    StakeoutData.StakeoutGNSS.SetCompassChanged(compass_Changed);

                    // This lookup only checks that the compass view exists before drawing.
                    var iv = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviImage);
                    if (iv != null)
                    {
                        compass_Changed(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// This is null for rows built by the two-argument constructor, which makes OnLayout,
        /// changeDirection_Click and UpdateStakeoutScale skip their stakeout work.
        /// </summary>
        private Android.Views.View ViewStakeoutGNSS
        {
            get;
            set;
        }
        /// <summary>
        /// compass_Changed and the scale click handlers use this without a null check. They run
        /// only through paths that are set up after this is assigned in the stakeout constructor.
        /// </summary>
        private BaseMeasureDataObject StakeoutData
        {
            get;
            set;
        }
        private ImageView ImageViewCompass
        {
            get;
            set;
        }
        /// <summary>
        /// The north/heading toggle button. Clear does not release it, and compass_Changed
        /// refreshes its drawable whenever the observer view is still present.
        /// </summary>
        private ImageView ImageViewChangeDirection
        {
            get;
            set;
        }
        private ImageView ImageViewNaviCenterObserver
        {
            get;
            set;
        }
        /// <summary>
        /// Set only in coordinate mode.
        /// </summary>
        private ImageView ImageViewNaviCenterSchale
        {
            get;
            set;
        }
        private ImageView ImageViewNaviCenterCircle
        {
            get;
            set;
        }
        /// <summary>
        /// Set only in scale mode; it holds the cross that compass_Changed rotates toward the
        /// stake.
        /// </summary>
        private ImageView ImageViewNaviDir
        {
            get;
            set;
        }
        /// <summary>
        /// Set only in coordinate mode. UpdateStakeoutScale looks the labels up again by id instead
        /// of using these.
        /// </summary>
        private TextView TextViewScale1
        {
            get;
            set;
        }
        private TextView TextViewScale2
        {
            get;
            set;
        }
        /// <summary>
        /// 針方向変更のクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void changeDirection_Click(object sender, EventArgs e)
        {
            // The handler flips IsNorth, swaps the button icon and plays the accept sound. It then
            // redraws through compass_Changed so the disc and arrow follow the new mode at once
            // instead of waiting for the next compass update.
            try
            {
                var image = sender as ImageView;
                if (image != null && StakeoutData != null)
                {
                    StakeoutData.StakeoutGNSS.IsNorth = !StakeoutData.StakeoutGNSS.IsNorth;
                    image.SetImageDrawable(StakeoutData.StakeoutGNSS.IsNorth ? AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_arrow_north) : AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_arrow));
                    Sound.Play(Sound.CommonSound.Acceptation);
                }
                var stakeoutView = ViewStakeoutGNSS;
                if (stakeoutView != null && StakeoutData != null)
                {
                    var iv = (ImageView)stakeoutView.FindViewById(Resource.Id.stakeoutNaviImage);
                    if (iv != null)
                    {
                        compass_Changed(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// 杭打尺マイナスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stakeoutScaleMinus_Click(object sender, EventArgs e)
        {
            try
            {
                // A true result is treated as success: both labels are refreshed from Scale1 and
                // Scale2 and the accept sound plays. False plays the fail sound and leaves the
                // labels unchanged.
                if (StakeoutData.StakeoutGNSS.SetScaleLangeMinus())
                {
                    UpdateStakeoutScale(ViewStakeoutGNSS, StakeoutData);
                    Sound.Play(Sound.CommonSound.Acceptation);
                }
                else
                {
                    Sound.Play(Sound.CommonSound.Fail);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// 杭打尺の描画情報を更新する
        /// </summary>
        /// <param name="childview1"></param>
        /// <param name="stakeoutData"></param>
        private void UpdateStakeoutScale(View childview1, BaseMeasureDataObject stakeoutData)
        {
            // The labels are found again by id under the given root. A null root or null data
            // changes nothing, and each missing label is skipped on its own.
            if (childview1 != null && stakeoutData != null)
            {
                var tvScale1 = (TextView)childview1.FindViewById(Resource.Id.textViewScale1);
                if (tvScale1 != null)
                {
                    tvScale1.Text = stakeoutData.StakeoutGNSS.Scale1;
                }
                var tvScale2 = (TextView)childview1.FindViewById(Resource.Id.textViewScale2);
                if (tvScale2 != null)
                {
                    tvScale2.Text = stakeoutData.StakeoutGNSS.Scale2;
                }
            }
        }
        /// <summary>
        /// 杭打尺プラスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stakeoutScalePlus_Click(object sender, EventArgs e)
        {
            try
            {
                if (StakeoutData.StakeoutGNSS.SetScaleLangePlus())
                {
                    UpdateStakeoutScale(ViewStakeoutGNSS, StakeoutData);
                    Sound.Play(Sound.CommonSound.Acceptation);
                }
                else
                {
                    Sound.Play(Sound.CommonSound.Fail);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        /// <summary>
        /// コンパス方向変更時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void compass_Changed(object sender, EventArgs e)
        {
            try
            {
                // There is no null check on StakeoutData here; callers reach this only after it
                // has been set.
                var stakeData = StakeoutData.StakeoutGNSS;

                if (stakeData.CompassService != null)
                {
                    // A negative heading is moved into the 0–360 range by adding 360 once, so -30
                    // becomes 330. A value below -360 would stay negative.
                    var compassOrientation = stakeData.CompassService.Orientation < 0 ? stakeData.CompassService.Orientation + 360 : stakeData.CompassService.Orientation;
                    // In north-up mode the compass disc is not rotated. Otherwise it turns by the
                    // device heading.
                    var rotationValue = stakeData.IsNorth ? 0 : compassOrientation;

                    // w and h are shared by every RotateImage call below. The first call that
                    // actually draws sets the center from its own view, and every later image is
                    // centered on that same point. For example, a first view 400 wide with a
                    // scaled drawable 300 high gives (200, 150) for all images.
                    var w = 0f;
                    var h = 0f;

                    if (ImageViewCompass != null)
                    {
                        var iv = ImageViewCompass;
                        // A rate of 0 tells RotateImage to fit the compass drawable to the view
                        // height.
                        RotateImage(rotationValue, 0, ref w, ref h, ref iv);
                        ImageViewCompass = iv;
                    }
                    if (ImageViewNaviCenterObserver != null)
                    {
                        var iv = ImageViewNaviCenterObserver;
                        // The observer and circle are drawn at half their drawable size and are
                        // not rotated.
                        RotateImage(0, 0.5f, ref w, ref h, ref iv);
                        ImageViewNaviCenterObserver = iv;
                    }
                    if (ImageViewNaviCenterSchale != null)
                    {
                        var iv = ImageViewNaviCenterSchale;
                        RotateImage(0, 0.25f, ref w, ref h, ref iv);
                        ImageViewNaviCenterSchale = iv;
                    }
                    if (ImageViewNaviCenterCircle != null)
                    {
                        var iv = ImageViewNaviCenterCircle;
                        RotateImage(0, 0.5f, ref w, ref h, ref iv);
                        ImageViewNaviCenterCircle = iv;
                    }

                    if (ImageViewNaviDir != null)
                    {
                        var iv = ImageViewNaviDir;
                        // In north-up mode the arrow turns only by the stake angle; otherwise the
                        // heading is added. For example, a stake angle of 90 and a heading of 30
                        // give -90 or -60, and RotateImage negates these to 90 or 60. A grid
                        // rotation from TransCoord, converted from radians, is added when it is
                        // defined.
                        var dirValue = stakeData.IsNorth ? -stakeData.StakeoutAngle.ToDegree() : (-(stakeData.StakeoutAngle.ToDegree()) + compassOrientation);
                        var coord = TransCoord.GetInstance();
                        if (!Double.IsNaN(coord.Rotation))
                        {
                            dirValue += Angle.RadianToDegree(coord.Rotation);
                        }
                        RotateImage(dirValue, 0.5f, ref w, ref h, ref iv);
                        ImageViewNaviDir = iv;
                    }

                    // Both the toggle button and the observer must still exist. After Clear the
                    // observer is null, so this block is skipped.
                    if (ImageViewChangeDirection != null && ImageViewNaviCenterObserver != null)
                    {
                        ImageViewChangeDirection.SetImageDrawable(stakeData.IsNorth ? AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_arrow_north) : AppResources.GetImage(global::MelteRex.Droid.Resource.Drawable.navi_arrow));
                        if (stakeData.MeasureViewItem == MeasureDataTool.MeasureViewItemsType.GNSSStakeoutCoordinate)
                        {
                            var offset = new Point();
                            // The offset is computed from the same rotation as the compass disc
                            // and from the shared center height h. The marker moves only when
                            // CalcGraphicOffset returns true.
                            if (stakeData.CalcGraphicOffset(rotationValue, h, ref offset))
                            {
                                // Applies the new offset as a translation from the laid-out
                                // position. X and Y are swapped on purpose: X moves the view
                                // vertically and Y moves it horizontally.
                                ImageViewNaviCenterObserver.TranslationX = -offset.Y;

                                ImageViewNaviCenterObserver.TranslationY = offset.X;
                                // The offset is stored only when it was applied, so GraphicOffset
                                // matches the translation on screen.
                                stakeData.GraphicOffset = offset;
                            }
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
        /// 方位、中心位置、回転率から画像回転処理を行う
        /// </summary>
        /// <param name="rotate">回転角</param>
        /// <param name="inputRate">伸縮率</param>
        /// <param name="centerWidth">領域の中心位置X</param>
        /// <param name="centerHeight">領域の中心位置Y</param>
        /// <param name="imageView">対象イメージ</param>
        private static void RotateImage(double rotate, float inputRate, ref float centerWidth, ref float centerHeight, ref ImageView imageView)
        {
            // The matrix scales the drawable, moves its center to the origin, rotates it by the
            // negated angle, and then moves it to the shared center. Both the view and its
            // drawable must exist, or nothing changes.
            if (imageView != null && imageView.Drawable != null)
            {
                var matrix = new Android.Graphics.Matrix();
                float viewHeight = imageView.Height;
                float imageHeight = imageView.Drawable.Bounds.Height();
                // A drawable height of zero is skipped, which avoids an infinite scale factor from
                // the float division.
                if (imageHeight != 0)
                {
                    // With inputRate 0 the drawable is fitted to the view height. For example, a
                    // view 300 high and a drawable 600 high give 0.5. Any other inputRate is used
                    // as given.
                    float rate = viewHeight / imageHeight;
                    rate = inputRate == 0 ? rate : inputRate;

                    matrix.PostScale(rate, rate);
                    var width = imageView.Drawable.Bounds.Width() * rate;
                    var height = imageView.Drawable.Bounds.Height() * rate;
                    // Halving the scaled size puts the drawable's center at the origin, so the
                    // rotation below turns it around its own center.
                    matrix.PostTranslate(-width / 2, -height / 2);

                    if (rotate != 0)
                    {
                        // Android rotates clockwise on screen for positive degrees, so negating
                        // rotate turns the image counterclockwise for a positive angle.
                        matrix.PostRotate((float)-rotate);
                    }
                    // If either part of the shared center is still zero, it is computed from this
                    // view. The x part is half the view width, using integer division (401 gives
                    // 200). The y part is half the scaled drawable height, so the image's top
                    // lines up with the view's top.
                    if (centerWidth == 0 || centerHeight == 0)
                    {
                        matrix.PostTranslate(imageView.Width / 2, height / 2);
                        centerWidth = imageView.Width / 2;
                        centerHeight = height / 2;
                    }
                    else
                    {
                        matrix.PostTranslate(centerWidth, centerHeight);
                    }
                    imageView.ImageMatrix = matrix;
                    imageView.Invalidate();
                }
            }
        }
    }
}
