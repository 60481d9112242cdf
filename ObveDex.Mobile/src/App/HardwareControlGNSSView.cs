/*
 * Holds the GNSS hardware screens. There is a submenu, an instrument information list, an antenna
 * settings form, and two sky plot views (a list and a map). Each view keeps the GNSSControl it was
 * given and rebuilds its rows from it or from MeasureSettingGNSSPrmIO. The sky plot views get no
 * data in OnInitialzeView; their OnSatellitesUpdate is called with each SatelliteInfo and rebuilds
 * the rows or plot data each time. The submenu can add an IMU toggle and passes its changes to
 * IMUSelectChanged, but only after SetEvent has been called.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 機器情報ビュー
    /// </summary>
    public class HardwareControlGNSSView : BaseReferencePositionView
    {
        /// <summary>
        /// The values are passed to ListTool.AddMenuItem as the tag of each menu row.
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 機器情報
            /// </summary>
            Infomation,
            /// <summary>
            /// アンテナ情報
            /// </summary>
            Antenna,
            /// <summary>
            /// 天空図(List)
            /// </summary>
            SkyPlot,
            /// <summary>
            /// GPSローバー
            /// </summary>
            GNSSRoverPrm,
            /// <summary>
            /// GPSベース
            /// </summary>
            GNSSBasePrm,
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.SubMenu;
            ViewTitle = Properties.Resources.MainMenu_Utility_HardSettGNSS;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareControlGNSSView(GNSSControl gnssControl)
        {
            GNSSControl = gnssControl;
            Initialize();
        }

        /// <summary>
        /// GNSS情報
        /// </summary>
        private GNSSControl GNSSControl { get; set; }

        public override void OnInitialzeView()
        {
            var list = this.ViewList;
            // ViewList is passed through a local variable. AddMenuItem only clears and adds, so
            // its changes reach ViewList itself.
            AddMenuItem(GNSSControl, ref list);
        }

        private void AddMenuItem(GNSSControl gnssControl, ref List<BaseViewObject> list)
        {
            if (list != null)
            {
                // The menu is cleared and rebuilt on every OnInitialzeView, so calling it again
                // does not duplicate rows.
                list.Clear();
                ListTool.AddMenuItem(Resource.Drawable.icon_menu01, Properties.Resources.UtilityHardwareGNSS_InstrumentInfo, MenuItem.Infomation, ref list);
                ListTool.AddMenuItem(Resource.Drawable.icon_menu02, Properties.Resources.UtilityHardwareGNSS_AntennaInfo, MenuItem.Antenna, ref list);
                ListTool.AddMenuItem(Resource.Drawable.icon_menu03, Properties.Resources.UtilityHardwareGNSS_SkyPlot, MenuItem.SkyPlot, ref list);

                // The battery row shows the resource label plus the bracketed text from
                // GetBatteryLevel, and is tagged with 0 rather than a MenuItem value.
                string batterySts = string.Format("{0} {1}", Properties.Resources.UtilityHardwareSettingsItem_Battery, GetBatteryLevel(gnssControl));
                ListTool.AddMenuItem(Resource.Drawable.StatusBar_Batt5, batterySts, 0, ref list);

                ListTool.AddMenuItem(Resource.Drawable.icon_GNSSSetting, Properties.Resources.CommunicationsGNSSSettingsRover, MenuItem.GNSSRoverPrm, ref list);
                ListTool.AddMenuItem(Resource.Drawable.icon_app02, Properties.Resources.CommunicationsGNSSSettingsBase, MenuItem.GNSSBasePrm, ref list);
                // The IMU toggle is added only when this property is set and the instrument's
                // AntennaID equals 610. The check uses the GNSSControl property, while the battery
                // row uses the parameter.
                if (GNSSControl != null && GNSSControl.InstInformation.AntennaID == 610) // R12i
                {
                    // The toggle starts on for any inertial navigation mode other than Off.
                    bool item = GNSSControl.GetInertialNavigationMode() != GNSSControl.InertialNavigationMode.Off;
                    // A new ViewBool replaces any previous one on each rebuild, so SetEvent must
                    // be called after OnInitialzeView to subscribe to the current instance.
                    ViewIMU = new ViewBool(item);
                    ViewIMU.ViewControlSize = ViewControlSize.Large;
                    ViewIMU.TextMain = Properties.Resources.UtilityHardwareGNSS_IMU;
                    ViewIMU.BackColor = Color.LightGray;
                    ViewIMU.Image = AppResources.GetImage(Resource.Drawable.R12i_icon);
                    ViewIMU.IsGoneIcon = true;
                    list.Add(this.ViewIMU);
                }
            }
        }

        private static string GetBatteryLevel(GNSSControl gnssControl)
        {
            // Stays empty when the control is null or the battery type is not one of the three
            // cases below, so the row then shows only its label.
            string result = string.Empty;
            if (gnssControl != null)
            {
                TSControl.TBatteryInfo tBatteryInfo = gnssControl.GetBatteryInfo();
                switch (tBatteryInfo.Type)
                {
                    case TSControl.CurrentUsed.BATTERY:
                    case TSControl.CurrentUsed.MAIN_TS:
                        {
                            // A BatteryLeft of exactly 1000 gets the same bracketed text as
                            // EXBATTERY instead of a percentage; 80, for example, becomes "[80%]".
                            if (tBatteryInfo.BatteryLeft == 1000)
                            {
                                result = "[外部電源]";
                            }
                            else
                            {
                                result = string.Format("[{0}%]", tBatteryInfo.BatteryLeft);
                            }
                            break;
                        }
                    case TSControl.CurrentUsed.EXBATTERY:
                        {
                            result = "[外部電源]";
                            break;
                        }
                }
            }
            return result;
        }

        public override void OnGetViewData()
        {
        }

        public ViewBool ViewIMU { get; private set; }

        /// <summary>
        /// A public delegate field that listeners attach to directly. It stays silent until
        /// SetEvent links it to ViewIMU.
        /// </summary>
        public EventHandler IMUSelectChanged;

        /// <summary>
        /// Does nothing when no IMU toggle was added. Calling it twice without UnSetEvent
        /// subscribes the handler twice.
        /// </summary>
        public void SetEvent()
        {
            if (ViewIMU != null)
            {
                ViewIMU.SelectedChanged += OnIMUSelectedChanged;
            }
        }

        public void UnSetEvent()
        {
            if (ViewIMU != null)
            {
                ViewIMU.SelectedChanged -= OnIMUSelectedChanged;
            }
        }

        private void OnIMUSelectedChanged(object sender, EventArgs e)
        {
            if (ViewIMU != null)
            {
                // Passes the toggle's new bool value as the sender, not the view, with empty event
                // args.
                IMUSelectChanged?.Invoke(ViewIMU.Item, EventArgs.Empty);
            }
        }
    }


    /// <summary>
    /// 情報情報ビュー
    /// </summary>
    public class HardwareControlInstrumentGNSSView : BaseReferencePositionView
    {
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
            ViewTitle = Properties.Resources.UtilityHardwareGNSS_InstrumentInfo;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareControlInstrumentGNSSView(GNSSControl gnssControl)
        {
            GNSSControl = gnssControl;
            Initialize();
        }

        /// <summary>
        /// GNSS情報
        /// </summary>
        private GNSSControl GNSSControl { get; set; }

        public override void OnInitialzeView()
        {
            var list = this.ViewList;
            AddMenuItem(GNSSControl, ref list);
        }

        private static void AddMenuItem(GNSSControl gnssControl, ref List<BaseViewObject> list)
        {
            // With no control the list is left as it was, not cleared.
            if (list != null && gnssControl != null)
            {
                list.Clear();
                AddList(Properties.Resources.SettingsInstrument_ModelName, gnssControl.InstInformation.Name, ref list);
                AddList(Properties.Resources.SettingsInstrument_SerialNo, gnssControl.InstInformation.Serial, ref list);
                AddList(Properties.Resources.SettingsInstrument_Firmware, gnssControl.InstInformation.Firmware, ref list);
                //Function
                string tStr = GetSupportedSatellitesStr(gnssControl.InstInformation.SupportedSatellites);
                AddList(Properties.Resources.UtilityHardwareGNSS_InstrumentInfoAbelableSatellite, tStr, ref list);
                tStr = GetCorrectionDataFormatStr(gnssControl.InstInformation.SupportedRoverCorrectionDataFormats);
                AddList(Properties.Resources.UtilityHardwareGNSS_InstrumentInfoAbelableRover, tStr, ref list);
                tStr = GetCorrectionDataFormatStr(gnssControl.InstInformation.SupportedBaseCorrectionDataFormats);
                AddList(Properties.Resources.UtilityHardwareGNSS_InstrumentInfoAbelableBase, tStr, ref list);
            }
        }

        private static bool AddList(string titleText, string text, ref List<BaseViewObject> list)
        {
            if (ListTool.AddList(titleText, text, ref list))
            {
                // The weights are applied only when ListTool.AddList reports that it added a row,
                // so they always hit the row just added.
                list[list.Count - 1].TextMainWeight = 2;
                list[list.Count - 1].TextDataWeight = 3;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 対応する衛星システム
        /// </summary>
        /// <param name="supportedSatellites"></param>
        /// <returns></returns>
        private static string GetSupportedSatellitesStr(List<SatelliteMaskParameterType> supportedSatellites)
        {
            if (supportedSatellites != null)
            {
                // GPS always leads the text, and GPS entries in the list are skipped so it is not
                // repeated. For example, [GLONASS, GPS, QZSS] gives "GPS,GLONASS,QZSS,", with a
                // trailing comma.
                string result = "GPS,";
                foreach (var item in supportedSatellites)
                {
                    switch (item)
                    {
                        case SatelliteMaskParameterType.BEIDOU:
                            result += "BEIDOU,";
                            break;
                        case SatelliteMaskParameterType.GALILEO:
                            result += "GALILEO,";
                            break;
                        case SatelliteMaskParameterType.GLONASS:
                            result += "GLONASS,";
                            break;
                        case SatelliteMaskParameterType.QZSS:
                            result += "QZSS,";
                            break;
                        // Any type not named in this switch adds nothing.
                        case SatelliteMaskParameterType.GPS: break;
                    }
                }
                return result;
            }
            // A null list gives this fixed fallback text, while an empty list still gives "GPS,".
            return "未対応";
        }


        /// <summary>
        /// 対応するフォーマット
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static string GetCorrectionDataFormatStr(List<CorrectionDataFormat> list)
        {
            if (list != null)
            {
                // Each format's enum name is added with a trailing comma. An empty list gives an
                // empty string, and a null list gives the fallback text.
                string result = string.Empty;
                foreach (var item in list)
                {
                    result += item.ToString() + ",";
                }
                return result;
            }
            return "未対応";
        }

        public override void OnGetViewData()
        {
        }
    }

    /// <summary>
    /// アンテナ情報ビュー
    /// </summary>
    public class HardwareControlAntennaGNSSView : BaseMeasureSettingGNSSView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareControlAntennaGNSSView(GNSSControl gnssControl, bool visibleBubbleLimit) : base(gnssControl)
        {
            GNSSControl = gnssControl;
            ViewTitle = Properties.Resources.UtilityHardwareGNSS_AntennaInfo;
            // These base-form rows are hidden because this screen edits only antenna type and
            // heights, plus the bubble limit in one case.
            ViewAverageCount.Visible = false;
            ViewRecordType.Visible = false;
            ViewMeasureMode.Visible = false;

            //R12内蔵基地などR12i以外では非表示。R12内蔵以外のローバーはアンテナは非表示の為
            _visibleBubbleLimit = visibleBubbleLimit;
            if (gnssControl != null)
            {
                // The bubble limit row is shown only when the AntennaID equals 610 and the caller
                // passed visibleBubbleLimit true; only then is its stored value loaded.
                ViewBubbleLimit.Visible = (gnssControl.InstInformation.AntennaID == 610);
                if (ViewBubbleLimit.Visible && visibleBubbleLimit)
                {
                    MeasureSettingGNSSPrmIO prm = new MeasureSettingGNSSPrmIO();
                    prm.Read();
                    ViewBubbleLimit.Item = prm.BubbleLimit;
                }
                else
                {
                    // Clearing Visible here covers the case where the AntennaID matches but the
                    // caller asked for the row to be hidden.
                    ViewBubbleLimit.Visible = false;
                }
            }
            else
            {
                ViewBubbleLimit.Visible = false;
            }
            // The bubble sensitivity row is always hidden on this screen.
            ViewBubbleSence.Visible = false;

        }

        /// <summary>
        /// GNSS情報
        /// </summary>
        public GNSSControl GNSSControl { get; set; }

        /// <summary>
        /// Kept so DoWork uses the same condition the constructor used to show the bubble limit
        /// row.
        /// </summary>
        bool _visibleBubbleLimit;

        public override void OnInitialzeView()
        {
            MeasureSettingGNSSPrmIO prm = new MeasureSettingGNSSPrmIO();
            prm.Read();

            ViewAntennaHeight.Item = prm.AntennaHeight;
            // AntennaVM is built from the stored antenna ID and the control, and supplies the
            // antenna's offset.
            ViewAntennaType.Item = new AntennaVM(prm.AntennaID, GNSSControl);
            // The total is the antenna offset plus the entered height. For example, an offset of
            // 0.1 and a height of 1.5 show a total of 1.6.
            ViewAntennaTotalHeight.Item = ViewAntennaType.Item.AntennaOffset + prm.AntennaHeight;
        }

        public void DoWork()
        {
            MeasureSettingGNSSPrmIO prm = new MeasureSettingGNSSPrmIO();
            prm.Read();

            prm.AntennaHeight = ViewAntennaHeight.Item;
            var vo = ViewAntennaType.Item;
            prm.AntennaID = vo.AntennaId;
            // The total is saved as shown; DoWork does not recompute it from the height and
            // antenna.
            prm.AntennaTotalHeight = ViewAntennaTotalHeight.Item;
            // Same condition as the constructor, so a hidden bubble limit row never overwrites the
            // stored value.
            if (GNSSControl != null && GNSSControl.InstInformation.AntennaID == 610 && _visibleBubbleLimit)
            {
                prm.BubbleLimit = ViewBubbleLimit.Item;
            }
            // The parameters were read first, so fields this screen does not edit are written back
            // unchanged.
            prm.Write();
        }
    }

    /// <summary>
    /// 天空図出力Viewの基底クラス
    /// </summary>
    public abstract class BaseHardwareControlSkyPlotView : BaseReferencePositionView
    {

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Setting;
            ViewTitle = Properties.Resources.UtilityHardwareGNSS_SkyPlot;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BaseHardwareControlSkyPlotView(GNSSControl gnssControl)
        {
            GNSSControl = gnssControl;
            Initialize();
        }

        /// <summary>
        /// GNSS情報
        /// </summary>
        protected GNSSControl GNSSControl { get; set; }

        public override void OnGetViewData()
        {
        }

        /// <summary>
        /// 衛星情報更新処理
        /// </summary>
        /// <param name="satelliteInfo"></param>
        public abstract void OnSatellitesUpdate(SatelliteInfo satelliteInfo);
    }



    /// <summary>
    /// 天空図リストビュー
    /// </summary>
    public class HardwareControlSkyPlotListView : BaseHardwareControlSkyPlotView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareControlSkyPlotListView(GNSSControl gnssControl) : base(gnssControl)
        {
        }

        public override void OnInitialzeView()
        {
            MeasureSettingGNSSPrmIO prm = new MeasureSettingGNSSPrmIO();
            prm.Read();
            // A mask of 0 leaves the cut-off at 0 radians, so satellites with negative elevation
            // are still filtered out.
            if (prm.LimitVerticalMask != 0)
            {
                // The mask is stored in degrees and compared with elevations in radians; for
                // example, 15 degrees becomes about 0.2618.
                m_MinAngle = Angle.DegreeToRadian(prm.LimitVerticalMask);
            }
        }

        /// <summary>
        /// Minimum elevation in radians. It is read once per OnInitialzeView, so a changed mask
        /// takes effect only after the view is initialized again.
        /// </summary>
        double m_MinAngle = 0;

        /// <summary>
        /// 衛星情報更新時のイベント
        /// </summary>
        /// <param name="satelliteInfo"></param>
        public override void OnSatellitesUpdate(SatelliteInfo satelliteInfo)
        {
            try
            {
                var list = this.ViewList;
                // A null snapshot, satellite list or ViewList leaves the current rows unchanged
                // rather than cleared.
                if (satelliteInfo != null && satelliteInfo.Sattelites != null && list != null)
                {
                    // The rows are rebuilt from scratch on each update, so they reflect only the
                    // latest snapshot.
                    list.Clear();
                    foreach (var item in satelliteInfo.Sattelites)
                    {
                        switch (item.SatelliteType)
                        {
                            // These two QZSS types are never listed. Every other type is listed
                            // only when it is at or above the mask elevation.
                            case SatelliteType.QZSS_L1:
                            case SatelliteType.QZSS_L2:
                                break;
                            default:
                                if (item.Elevation >= m_MinAngle)
                                {
                                    AddList(item, ref list);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while rebuilding is shown through MesBox instead of escaping the
                // update call.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// リストに追加
        /// </summary>
        /// <param name="info"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        private static bool AddList(ISatellite info, ref List<BaseViewObject> list)
        {
            if (ListTool.AddList(GetTextMain(info), GetTextData(info), ref list))
            {
                list[list.Count - 1].TextMainWeight = 3;
                // Satellite rows use a 3:5 label-to-value width split, with more room for the
                // value than the 2:3 of the instrument information list.
                list[list.Count - 1].TextDataWeight = 5;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 衛星メイン文字列
        /// </summary>
        /// <param name="sattelite"></param>
        /// <returns></returns>
        private static string GetTextMain(ISatellite sattelite)
        {
            if (sattelite != null)
            {
                string addStr = string.Empty;

                if (sattelite.SatelliteType == SatelliteType.SBAS)
                {
                    // Only SBAS numbers are remapped: 193 to 1, 194 to 2, 199 to 3 and 195 to 4.
                    // Any other SBAS number is shown as is.
                    switch (sattelite.Number)
                    {
                        case 193:
                            addStr = "1";
                            break;
                        case 194:
                            addStr = "2";
                            break;
                        case 199:
                            addStr = "3";
                            break;
                        case 195:
                            addStr = "4";
                            break;
                        default:
                            addStr = sattelite.Number.ToString();
                            break;
                    }
                }
                else
                {
                    addStr = sattelite.Number.ToString();
                }
                // Gives text such as "SBAS 3" for SBAS number 199, or "GPS 12" for GPS number 12.
                return string.Format("{0} {1}", sattelite.SatelliteType, addStr);
            }
            return string.Empty;
        }

        /// <summary>
        /// 衛星サブ文字列
        /// </summary>
        /// <param name="sattelite"></param>
        /// <returns></returns>
        private static string GetTextData(ISatellite sattelite)
        {
            if (sattelite != null)
            {
                // The last column shows one fixed word when the satellite is used in the position
                // fix, and " --" when it is not.
                string isUsed = (sattelite.Used) ? "使用" : " --";
                // Builds two lines: a header row of band names and the fix column, then the
                // matching values spaced by hand under each heading.
                return string.Format(
                    "L1     L2     L2C    L5    測位\r\n" +
                    "{0}     {1}     {2}       {3}     {4}",
                    ToStringSNR(sattelite.SNR1),
                    ToStringSNR(sattelite.SNR2),
                    ToStringSNR(sattelite.SNR2C),
                    ToStringSNR(sattelite.SNR5),
                    isUsed);
            }
            return string.Empty;
        }

        private static string ToStringSNR(double snr)
        {
            // Decimals are cut off, not rounded, so 45.7 shows "45", 7.9 shows "07", and anything
            // below 1 shows "--".
            int value = (int)snr;
            if (value == 0)
            {
                return "--";
            }
            return string.Format("{0:00}", value);
        }

        /// <summary>
        /// 度
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string GetDeg(Angle input)
        {
            string dddmmss, deg, min, sec;
            AppResources.ToStringDMSViewNoUnit(input, out dddmmss, out deg, out min, out sec);
            return string.Format("{0}°", dddmmss);
        }
    }

    /// <summary>
    /// 天空図マップビュー
    /// </summary>
    public class HardwareControlSkyPlotMapView : BaseHardwareControlSkyPlotView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareControlSkyPlotMapView(GNSSControl gnssControl) : base(gnssControl)
        {
            // Created once and cleared on each update, so a caller holding the list sees the new
            // contents.
            SkyPlotDatas = new List<SkyplotData>();
        }

        public override void OnInitialzeView()
        {
        }

        /// <summary>
        /// 衛星情報更新時のイベント
        /// </summary>
        /// <param name="satelliteInfo"></param>
        public override void OnSatellitesUpdate(SatelliteInfo satelliteInfo)
        {
            try
            {
                // Unlike the list view, every satellite is kept here, with no elevation mask and
                // no QZSS filter.
                if (satelliteInfo != null && satelliteInfo.Sattelites != null && SkyPlotDatas != null)
                {
                    SkyPlotDatas.Clear();
                    foreach (var item in satelliteInfo.Sattelites)
                    {
                        var data = new SkyplotData(item);
                        SkyPlotDatas.Add(data);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public List<SkyplotData> SkyPlotDatas { get; private set; }

        /// <summary>
        /// Pairs one satellite with its icon and works out its screen position on a circular sky
        /// plot.
        /// </summary>
        public class SkyplotData
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public SkyplotData(ISatellite satellite)
            {
                // The radius starts at 0, so GetPoint returns (0,0) until SetOffset is given a
                // positive radius.
                SetOffset(0, 0, 0);

                Satellite = satellite;
                if (satellite != null)
                {
                    // The QZSS types, and any type not matched here, leave Drawable null.
                    switch (satellite.SatelliteType)
                    {
                        case SatelliteType.QZSS_L1:
                        case Brimeto.Ssi.Interfaces.Gnss.Satellites.SatelliteType.QZSS_L5:
                        case Brimeto.Ssi.Interfaces.Gnss.Satellites.SatelliteType.QZSS_L2:
                            break;
                        case SatelliteType.GALILEO:
                            {
                                Drawable = AppResources.GetImage(Resource.Drawable.icon_skyplot4_Large);
                                break;
                            }
                        case SatelliteType.BEIDOU:
                            {
                                Drawable = AppResources.GetImage(Resource.Drawable.icon_skyplot2_Large);
                                break;
                            }
                        case SatelliteType.GPS:
                            {
                                Drawable = AppResources.GetImage(Resource.Drawable.icon_skyplot1_Large);
                                break;
                            }
                        case SatelliteType.SBAS:
                            {
                                Drawable = AppResources.GetImage(Resource.Drawable.icon_skyplot3_Large);
                                break;
                            }
                    }
                }
            }

            /// <summary>
            /// 天空図半径
            /// </summary>
            private int PlotRadius { get; set; }

            /// <summary>
            /// 表示位置のオフセット量
            /// </summary>
            private Point Offset { get; set; }


            /// <summary>
            /// 天空図半径とオフセットを指定する
            /// </summary>
            /// <param name="plotRadius"></param>
            /// <param name="offsetX"></param>
            /// <param name="offsetY"></param>
            public void SetOffset(int plotRadius, int offsetX, int offsetY)
            {
                PlotRadius = plotRadius;
                Offset = new Point(offsetX, offsetY);
            }

            /// <summary>
            /// 座標取得
            /// </summary>
            /// <returns></returns>
            public Point GetPoint()
            {
                // Without a positive radius or a satellite, the result is (0,0).
                if (PlotRadius > 0 && Satellite != null)
                {
                    double x, y;
                    PosXy(PlotRadius, Satellite.Azimuth, Satellite.Elevation, out x, out y);
                    // The sign of y is flipped because screen y grows downward, so north is drawn
                    // above the centre.
                    y = -1 * y;
                    // Fractions are cut off before the offset is added; the offset is the pixel
                    // position of the plot's centre.
                    return new Point((int)x + Offset.X, (int)y + Offset.Y);
                }
                return new Point(0, 0);
            }

            /// <summary>
            /// 衛星の終点を求める
            /// </summary>
            /// <param name="radius">撮影半径</param>
            /// <param name="azimuth">方位角 単位[rad] </param>
            /// <param name="elevation">仰角 単位[rad]</param>
            /// <param name="x">表示の原点からどれだけ離れたか。単位[pix]</param>
            /// <param name="y">表示の原点からどれだけ離れたか。単位[pix]</param>
            private static void PosXy(int radius, double azimuth, double elevation, out double x, out double y)
            {
                //単位をRadから度に変化
                double r = (double)radius;
                // Elevation is converted to degrees, so 90 degrees puts the satellite at the
                // centre and 0 puts it on the edge. For example, 45 degrees with a radius of 100
                // gives r = 50.
                double elev = (elevation * 180.0) / Math.PI;
                // Azimuth is turned by -90 degrees so the result, after GetPoint flips y, puts
                // north at the top. Azimuth 0 gives x = 0 and y = r, which becomes -r (above the
                // centre); azimuth 90 degrees gives x = r (right of the centre).
                double azim = (azimuth * 180.0) / Math.PI - 90;

                //より近い衛星ほど図の大きさが大きいので
                r = r - (r * (elev / 90));

                //変位量
                x = r * Math.Cos((-azim) * Math.PI / 180);
                // Both coordinates are offsets in pixels from the plot's centre, before the y flip
                // and the offset applied in GetPoint.
                y = r * Math.Sin((-azim) * Math.PI / 180);
            }

            /// <summary>
            /// Null for satellite types that have no icon, so whatever draws the plot must allow
            /// for a missing image.
            /// </summary>
            public Android.Graphics.Drawables.Drawable Drawable { get; set; }

            public ISatellite Satellite { get; private set; }
        }
    }

}
