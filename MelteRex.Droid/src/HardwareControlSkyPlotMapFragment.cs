/*
 * Draws the GNSS sky plot: a background image chosen by the satellite mask's minimum angle,
 * overlaid with one icon and one number label per satellite on a FrameLayout. Each satellite
 * update goes first to HardwareControlSkyPlotMapView. DrawSkyPlot then removes every previously
 * added view and rebuilds the overlay from the view's SkyPlotDatas. A satellite is drawn only if
 * its constellation flag is on and its elevation is at least the mask angle. The four flags start
 * from the mask settings and can be toggled by tapping the constellation icons or labels, which
 * redraws at once. The plot centre comes from the background image's rectangle, captured once
 * after layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace MelteRex.Droid
{
    /// <summary>
	/// GNSS衛星図画面Fragment
	/// </summary>
	public class HardwareControlSkyPlotMapFragment : BaseHardwareControlSkyPlotFragment
	{
        #region "member"
        // GPS表示フラグ
        private bool m_IsGPS = true;

        // GLONASS表示フラグ
        private bool m_IsGLONASS = true;

        // QZSS表示フラグ
        private bool m_IsQZSS = true;

        // GALIEO表示フラグ
        private bool m_IsGALIEO = true;

        // スカイプロット：衛星Viewリストクラス
        private class SkeyPlotViewItem
        {
            /// <summary>
            /// Pairs the icon and number label added for one satellite, so the next DrawSkyPlot can
            /// remove both from the FrameLayout.
            /// </summary>
            public SkeyPlotViewItem(ImageView imageView, TextView textView)
            {
                this.ImageView = imageView;
                this.TextView = textView;
            }
            public ImageView ImageView { get; private set; }
            public TextView TextView { get; private set; }
        }

        // スカイプロットView
        private List<SkeyPlotViewItem> m_SkyPlotViewItems = new List<SkeyPlotViewItem>();

        // スカイプロット表示イメージ
        private ImageView m_ImageSkyplot = null;

        // スカイプロット位置
        private Rect m_SkyplotRect = null;

        // 星座（GPS）
        private ImageView m_ImageGPS = null;

        // 星座（GLONASS）
        private ImageView m_ImageGLONASS = null;

        // 星座（QZSS）
        private ImageView m_ImageQZSS = null;

        // 星座（GALILEO）
        private ImageView m_ImageGALILEO = null;

        // 最低仰角
        private double m_MinAngle;

        /// <summary>
        /// Container that satellite views are added to. It stays null until InitializeControlsMain
        /// runs, and DrawSkyPlot does nothing while it is null.
        /// </summary>
        private FrameLayout FrameLayout;

        #endregion

        #region "override"

        /// <summary>
        /// A non-null view of another type throws InvalidCastException here, outside the try block
        /// in InitializeControlsMain.
        /// </summary>
        protected override View InitializeControls(LayoutInflater inflater, ViewGroup container, BaseView input)
        {
            return InitializeControlsMain(inflater, container, (HardwareControlSkyPlotMapView)input);
        }

        /// <summary>
		/// 画面初期化
		/// </summary>
		/// <remarks></remarks>
        private View InitializeControlsMain(LayoutInflater inflater, ViewGroup container, HardwareControlSkyPlotMapView input)
		{
			View view = null;

			try
			{
                // The layout is inflated even when input is null; in that case it is returned
                // without any sky plot setup.
                view = inflater.Inflate(Resource.Layout.HardwareControlGNSSSkyPlotMapView, container, false);

                if (input != null)
                {
                    #region "宣言"

                    FrameLayout = view.FindViewById<FrameLayout>(Resource.Id.FrameLayout);

                    // SetSkyplotImage has to run before any drawing, because it sets the minimum
                    // angle, the constellation flags and the icon click handlers.
                    SetSkyplotImage(view);

                    #endregion

                    SetTitle(input.ViewTitle);

                    // The option menu data comes from the view, and InvalidateOptionsMenu makes
                    // the activity rebuild its menu from it.
                    OptionMenuDatas = GetOptionMenuDatas(input.OptionMenuDatas);
                    if (this.Activity != null)
                    {
                        this.Activity.InvalidateOptionsMenu();
                    }
                }
			}
			catch (Exception e)
			{
				MesBox.ShowUnexpected(e);
			}

			return view;
		}

        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // The shared GNSS control is stored on the base fragment as well as being passed to
            // the new view.
            this.GNSSControl = base.GlobalData.GNSSControl;
            return new HardwareControlSkyPlotMapView(base.GlobalData.GNSSControl);
        }

        /// <summary>
        /// ビュー破棄
        /// </summary>
        /// <remarks></remarks>
        public override void OnDestroy()
        {
            #region "imageview"
            //-----------------imageview--------------------//
            if (m_ImageSkyplot != null)
            {
                // Each image reference is disposed and set to null before the base cleanup runs.
                m_ImageSkyplot.Dispose();
                m_ImageSkyplot = null;
            }
            if (m_ImageGPS != null)
            {
                m_ImageGPS.Dispose();
                m_ImageGPS = null;
            }
            if (m_ImageGLONASS != null)
            {
                m_ImageGLONASS.Dispose();
                m_ImageGLONASS = null;
            }
            if (m_ImageQZSS != null)
            {
                m_ImageQZSS.Dispose();
                m_ImageQZSS = null;
            }
            if (m_ImageGALILEO != null)
            {
                m_ImageGALILEO.Dispose();
                m_ImageGALILEO = null;
            }

            #endregion

            base.OnDestroy();
        }

        /// <summary>
        /// 衛星情報変更時.
        /// </summary>
        /// <param name="satelliteInfo">衛星情報</param>
        protected override void OnSatellitesUpdate(SatelliteInfo satelliteInfo)
        {
            try
            {
                var view = Instance as HardwareControlSkyPlotMapView;
                if (view != null)
                {
                    // The view refreshes SkyPlotDatas first. The overlay is then rebuilt from that
                    // list, and Invalidate requests a repaint.
                    view.OnSatellitesUpdate(satelliteInfo);
                    DrawSkyPlot(view.SkyPlotDatas);

                    Invalidate();
                }
            }
            catch (Exception e)
            {
                MesBox.ShowUnexpected(e);
            }
        }

        #endregion
        #region "private"

        /// <summary>
        /// スカイプロット描画
        /// </summary>
        /// <param name="skyPlotDatas">スカイプロットデータリスト</param>
        private void DrawSkyPlot(List<HardwareControlSkyPlotMapView.SkyplotData> skyPlotDatas)
        {
            if (skyPlotDatas != null && FrameLayout != null)
            {
                if (m_SkyPlotViewItems == null)
                {
                    m_SkyPlotViewItems = new List<SkeyPlotViewItem>();
                }

                // Every view from the previous draw is removed and its drawable cleared, so each
                // call starts from an empty overlay instead of stacking icons.
                foreach (SkeyPlotViewItem item in m_SkyPlotViewItems)
                {
                    FrameLayout.RemoveView(item.ImageView);
                    FrameLayout.RemoveView(item.TextView);
                    item.ImageView.SetImageDrawable(null);
                }

                m_SkyPlotViewItems.Clear();

                // x and y are half the background image's width and height, which is the plot
                // centre relative to its own corner. They stay 0 until the GlobalLayout handler
                // fills m_SkyplotRect. For example, a 600×600 rectangle gives x = y = 300.
                int y = 0;
                int x = 0;
                if (m_SkyplotRect != null)
                {
                    y = (m_SkyplotRect.Bottom - m_SkyplotRect.Top) / 2;
                    x = (m_SkyplotRect.Right - m_SkyplotRect.Left) / 2;
                }

                foreach (HardwareControlSkyPlotMapView.SkyplotData skyPlot in skyPlotDatas)
                {
                    if (CheckSkyPlot(skyPlot))
                    {
                        // m_MinAngle holds radians, so Elevation is compared against the mask
                        // angle in radians. A 0 mask lets every non-negative elevation through.
                        if (skyPlot.Satellite.Elevation >= m_MinAngle)
                        {
                            // With the 300 example, SetOffset receives 270, 300 and 240.
                            skyPlot.SetOffset((y - 30), y, (x - 60));
                            ImageView image = new ImageView(Context);

                            image.SetImageDrawable(skyPlot.Drawable);

                            // The icon and its label share the same 60×60 box at the point from
                            // GetPoint. With centred gravity, the number sits over the icon.
                            FrameLayout.LayoutParams parm = new FrameLayout.LayoutParams(60, 60);
                            System.Drawing.Point p = skyPlot.GetPoint();
                            parm.LeftMargin = p.X;
                            parm.TopMargin = p.Y;
                            image.LayoutParameters = parm;

                            // Android版にあわせる
                            image.SetScaleType(ImageView.ScaleType.FitCenter); 

                            FrameLayout.AddView(image);

                            TextView textSatelometSatelliteno = new TextView(Context);
                            // QZSS numbers go through the mapping in SetSatelliteNumber; other
                            // types show their raw number.
                            textSatelometSatelliteno.Text = SetSatelliteNumber(skyPlot.Satellite);
                            textSatelometSatelliteno.TextSize = 18;
                            textSatelometSatelliteno.SetTypeface(Android.Graphics.Typeface.DefaultBold, TypefaceStyle.Bold);

                            // The label colour is white for GPS and Galileo, and black for
                            // GLONASS, QZSS and any other type (the default keeps Black).
                            Android.Graphics.Color col = Android.Graphics.Color.Black;
                            switch (skyPlot.Satellite.SatelliteType)
                            {
                                case SatelliteType.GPS:
                                    col = Android.Graphics.Color.White;
                                    break;
                                case SatelliteType.GLONASS:
                                    col = Android.Graphics.Color.Black;
                                    break;
                                case SatelliteType.Galileo:
                                    col = Android.Graphics.Color.White;
                                    break;
                                case SatelliteType.QZSS:
                                    col =  Android.Graphics.Color.Black;
                                    break;
                                default:
                                    break;
                            }

							textSatelometSatelliteno.SetTextColor(col);



                            textSatelometSatelliteno.Gravity = GravityFlags.Center;
                            FrameLayout.LayoutParams par = new FrameLayout.LayoutParams(60, 60);
                            par.LeftMargin = p.X;
                            par.TopMargin = p.Y;
                            textSatelometSatelliteno.LayoutParameters = par;

                            FrameLayout.AddView(textSatelometSatelliteno);

                            // The pair is recorded so the next redraw can remove it.
                            SkeyPlotViewItem skyPlotViewItem = new SkeyPlotViewItem(image, textSatelometSatelliteno);
                            m_SkyPlotViewItems.Add(skyPlotViewItem);
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Returns the label text: empty for a null satellite, and 1 to 4 for QZSS numbers 193,
        /// 194, 199 and 195 in that order. Every other case gets the plain number. For example,
        /// QZSS 199 shows as 3, while GPS 199 shows as 199.
        /// </summary>
        private string SetSatelliteNumber(ISatellite satellite)
        {
            if (satellite == null)
            {
                return string.Empty;
            }

            if (satellite.SatelliteType == SatelliteType.QZSS)
            {
                switch (satellite.Number)
                {
                    case 193:
                        return "1";
                    case 194:
                        return "2";
                    case 199:
                        return "3";
                    case 195:
                        return "4";
                    default:
                        return satellite.Number.ToString();
                }
            }
            return satellite.Number.ToString();
        }

        /// <summary>
        /// スカイプロット画面初期化
        /// </summary>
        /// <param name="view">画面View</param>
        private void SetSkyplotImage(View view)
        {
            if (view == null)
            {
                return;
            }

            // The mask settings drive three things: the background image, the minimum elevation
            // and the constellation flags.
            GNSSSatelliteMask gnssSatelliteMask = BaseMeasureGNSSFragment.GetSatelliteMask();

            // イメージ
            int resourceId = 0;
            // The background is picked by minimum angle: 0 up to below 15 uses the 00 map, 15 up
            // to below 30 uses the 15 map, and anything else, including negative angles, uses the
            // 30 map. For example, 20 picks the 15 map and -5 picks the 30 map.
            if (gnssSatelliteMask.MinimumAngle >= 0 && gnssSatelliteMask.MinimumAngle < 15)
            {
                resourceId = Resource.Mipmap.SkyPlot2D_Map_00;
            }
            else if (gnssSatelliteMask.MinimumAngle >= 15 && gnssSatelliteMask.MinimumAngle < 30)
            {
                resourceId = Resource.Mipmap.SkyPlot2D_Map_15;
            }
            else
            {
                resourceId = Resource.Mipmap.SkyPlot2D_Map_30;
            }
            // The mask angle is given in degrees and stored in radians; for example, 15 becomes
            // about 0.2618.
            if (gnssSatelliteMask.MinimumAngle == 0)
            {
                m_MinAngle = 0;
            }
            else
            {
                m_MinAngle = Angle.DegreeToRadian(gnssSatelliteMask.MinimumAngle);
            }
            // 表示
            view.FindViewById<TextView>(Resource.Id.lblMaskAngle).Text = string.Format("{0}度", gnssSatelliteMask.MinimumAngle.ToString());

            m_ImageSkyplot = view.FindViewById<ImageView>(Resource.Id.imageSkyplot);
            if (m_ImageSkyplot != null)
            {
                m_ImageSkyplot.SetImageResource(resourceId);
            }

            // 画面表示後にイメージの座標を取得する
            m_ImageSkyplot.ViewTreeObserver.GlobalLayout += (object sender, EventArgs e) =>
            {
                // GlobalLayout can fire many times, but the rectangle is captured only on the
                // first call. Later layout changes keep the first size.
                if (m_SkyplotRect == null)
                {
                    m_SkyplotRect = new Rect();
                    // GetGlobalVisibleRect fills screen coordinates, but DrawSkyPlot uses only the
                    // width and height derived from them.
                    m_ImageSkyplot.GetGlobalVisibleRect(m_SkyplotRect);
                }
            };

            // フラグ
            FlagSet(gnssSatelliteMask);

            // GPS
            m_ImageGPS = view.FindViewById<ImageView>(Resource.Id.imageGPS);
            // The flags are set before the icons are wired. An enabled constellation gets click
            // handlers on its icon and label. A disabled one shows the off icon and gets no
            // handler, so it cannot be switched on from this screen.
            if (m_IsGPS)
            {
                m_ImageGPS.Click += GPS_Click;
                view.FindViewById<TextView>(Resource.Id.lblGPS).Click += GPS_Click;
            }
            else
            {
                m_ImageGPS.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }

            // GLONASS
            m_ImageGLONASS = view.FindViewById<ImageView>(Resource.Id.imageGLONASS);
            if (m_IsGLONASS)
            {
                m_ImageGLONASS.Click += GLONASS_Click;
                view.FindViewById<TextView>(Resource.Id.lblGLONASS).Click += GLONASS_Click;
            }
            else
            {
                m_ImageGLONASS.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }

            // QZSS
            m_ImageQZSS = view.FindViewById<ImageView>(Resource.Id.imageQZSS);
            if (m_IsQZSS)
            {
                m_ImageQZSS.Click += QZSS_Click;
                view.FindViewById<TextView>(Resource.Id.lblQZSS).Click += QZSS_Click;
            }
            else
            {
                m_ImageQZSS.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }

            // GALILEO
            m_ImageGALILEO = view.FindViewById<ImageView>(Resource.Id.imageGALILEO);
            if (m_IsGALIEO)
            {
                m_ImageGALILEO.Click += GALILEO_Click;
                view.FindViewById<TextView>(Resource.Id.lblGALILEO).Click += GALILEO_Click;
            }
            else
            {
                m_ImageGALILEO.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }
        }

        /// <summary>
        /// フラグ設定
        /// </summary>
        /// <param name="config">GNSS観測設定</param>
        private void FlagSet(GNSSSatelliteMask config)
        {
            // With a null mask, the flags keep their current values.
            if (config == null)
            {
                return;
            }


            // The GPS flag is taken from the L2C setting; there is no separate GPS setting read
            // here.
            m_IsGPS = config.L2C;
            m_IsGLONASS = config.Glonass;
            m_IsQZSS = config.Qzss;
            m_IsGALIEO = config.Galileo;
        }

        /// <summary>
        /// スカイプロットチェック
        /// </summary>
        /// <param name="skyPlot">スカイプロットデータ</param>
        private bool CheckSkyPlot(HardwareControlSkyPlotMapView.SkyplotData skyPlot)
        {
            if (skyPlot == null)
            {
                return false;
            }

            switch (skyPlot.Satellite.SatelliteType)
            {
                case SatelliteType.GPS:
                    return m_IsGPS;
                case SatelliteType.GLONASS:
                    return m_IsGLONASS;
                case SatelliteType.Galileo:
                    return m_IsGALIEO;
                case SatelliteType.QZSS:
                    return m_IsQZSS;

            }

            // A satellite type other than the four listed returns false and is never drawn.
            return false;
        }
        #endregion

        #region "click"
        /// <summary>
        ///  GPSクリック
        /// </summary>
        private void GPS_Click(object sender, EventArgs e)
        {
            // Each tap flips the flag, swaps between the on and off icons and redraws from the
            // last SkyPlotDatas without waiting for a new update.
            m_IsGPS = !m_IsGPS;

            if (m_IsGPS)
            {
                m_ImageGPS.SetImageResource(Resource.Mipmap.HIcon2_On_L2C);
            }
            else
            {
                m_ImageGPS.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }

            ChangeDisplay();
        }

        /// <summary>
        ///  GLONASSクリック
        /// </summary>
        private void GLONASS_Click(object sender, EventArgs e)
        {
            // This is the same toggle for GLONASS with its own on icon. The off icon is the shared
            // HIcon2_Off_L2C image used by all four constellations.
            m_IsGLONASS = !m_IsGLONASS;

            if (m_IsGLONASS)
            {
                m_ImageGLONASS.SetImageResource(Resource.Mipmap.HIcon2_On_Glonass);
            }
            else
            {
                m_ImageGLONASS.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }

            ChangeDisplay();
        }

        /// <summary>
        ///  QZSSクリック
        /// </summary>
        private void QZSS_Click(object sender, EventArgs e)
        {
            m_IsQZSS = !m_IsQZSS;

            if (m_IsQZSS)
            {
                m_ImageQZSS.SetImageResource(Resource.Mipmap.HIcon2_On_QZSS);
            }
            else
            {
                m_ImageQZSS.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }

            ChangeDisplay();
        }

        /// <summary>
        ///  GALILEOクリック
        /// </summary>
        private void GALILEO_Click(object sender, EventArgs e)
        {
            m_IsGALIEO = !m_IsGALIEO;

            if (m_IsGALIEO)
            {
                m_ImageGALILEO.SetImageResource(Resource.Mipmap.HIcon2_On_Galileo);
            }
            else
            {
                m_ImageGALILEO.SetImageResource(Resource.Mipmap.HIcon2_Off_L2C);
            }

            ChangeDisplay();
        }

        /// <summary>
        /// 表示切り替え
        /// </summary>
        private void ChangeDisplay()
        {
            // Redraws from the view's current SkyPlotDatas. If that list is null, DrawSkyPlot
            // leaves the overlay untouched.
            var view = Instance as HardwareControlSkyPlotMapView;
            if (view != null)
            {                
                DrawSkyPlot(view.SkyPlotDatas);
                Invalidate();
            }
        }

        #endregion
    }
}
