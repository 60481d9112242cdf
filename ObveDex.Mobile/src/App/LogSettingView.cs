/*
 * Builds a settings screen of three select controls (period, category and item) that choose which
 * job log entries are converted to an HTML file. The item list is rebuilt whenever the category
 * changes, and the measurement entries depend on the FormControl permission. OnInitialzeView
 * restores the last choices through LogSettingPrmIO. DoWork reads the controls into a LogSettings
 * and saves them back to the registry. It then closes the job's LogWriter, runs
 * LogToHTML.Transform on the log file and opens a new writer on the same path. It returns the
 * output path, or null after showing a warning.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class LogSettingView : BaseView
    {
        /// <summary>
        /// The data center is used later by DoWork for its LogWriter and JobInfo.
        /// </summary>
        public LogSettingView(DataCenter dataCenter)
        {
            this.DataCenter = dataCenter;
            Initialize();
        }

        private void Initialize()
        {
            // The controls are added to ViewList in the order span, category, item.
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            this.LayoutType = LayoutType.Normal;

            ViewSpan = new ViewObject();
            ViewSpan.ViewControlType = ViewControlType.Select;
            ViewSpan.TextMain = Properties.Resources.LogSettings_Span;
            ViewSpan.StackList.Add(new SelectItemData(LogSettings.RangeType.All, Properties.Resources.LogSettings_SpanAll));
            ViewSpan.StackList.Add(new SelectItemData(LogSettings.RangeType.Today, Properties.Resources.LogSettings_SpanToday));
            ViewSpan.StackList.Add(new SelectItemData(LogSettings.RangeType.Week, Properties.Resources.LogSettings_SpanWeek));
            // Starts at All; OnInitialzeView later replaces this with the stored span.
            ViewSpan.SelectItemData.Data = LogSettings.RangeType.All;
            ViewList.Add(ViewSpan);

            ViewCategory = new ViewObject();
            ViewCategory.ViewControlType = ViewControlType.Select;
            ViewCategory.TextMain = Properties.Resources.LogSettings_Category;
            ViewCategory.StackList.Add(new SelectItemData(LogSettings.LogClassCode.All, Properties.Resources.LogClassAll));
            ViewCategory.StackList.Add(new SelectItemData(LogSettings.LogClassCode.Measurement, Properties.Resources.LogSettings_CategoryMeasure));
            ViewCategory.StackList.Add(new SelectItemData(LogSettings.LogClassCode.StakeOut, Properties.Resources.LogSettings_CategoryStakeout));
            ViewCategory.StackList.Add(new SelectItemData(LogSettings.LogClassCode.COGO, Properties.Resources.LogSettings_CategoryCogo));
            // ViewItem gets its choices only through this handler, which calls SetItem.
            ViewCategory.SelectedChanged += new EventHandler(category_SelectedChanged);
            ViewList.Add(ViewCategory);

            // Created with no choices; its StackList stays empty until SetItem runs for a
            // category.
            ViewItem = new ViewObject();
            ViewItem.ViewControlType = ViewControlType.Select;
            ViewItem.TextMain = Properties.Resources.LogSettings_Item;
            ViewList.Add(ViewItem);
        }

        /// <summary>
        /// Reads the newly selected category from the sending control and rebuilds the item list
        /// for it. Any exception from the cast or from SetItem is shown to the user instead of
        /// propagating.
        /// </summary>
        void category_SelectedChanged(object sender, EventArgs e)
        {
            // With no sender there is no selection to read, so the item list is left as it is.
            if (sender == null)
            {
                return;
            }

            try
            {
                // If sender is not a ViewObject, "as" yields null and the next line throws, which
                // the catch reports.
                var view = sender as ViewObject;
                SetItem((LogSettings.LogClassCode)view.SelectItemData.Data);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Replaces ViewItem's choices with those of the category and resets its selection to All.
        /// Each case clears the list first, so no entry from the previous category remains.
        /// Example: StakeOut gives 10 choices (All, seven stakeout entries, station setup and GNSS
        /// setting), and COGO gives 8 (All plus seven).
        /// </summary>
        private void SetItem(LogSettings.LogClassCode category)
        {
            switch (category)
            {
                //測量:
                case LogSettings.LogClassCode.Measurement:
                    this.ViewItem.Enabled = true;
                    this.ViewItem.StackList.Clear();
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.All,
                        Properties.Resources.LogClassAll));
                    // The three form entries appear only when the FormControl bit is set in
                    // Package. Measurement therefore offers 13 choices with that bit and 10
                    // without it.
                    if (AppPackageTool.CheckPackage(AppPackage.FormControl))
                    {
                        // 有装调查功能
                        this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyForm,
                                                                       Properties.Resources.MainMenu_Survey_FormCtrl));
                        this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyCheckForm,
                                                    Properties.Resources.SurveyFormCtrl_InspectorCheck));
                        this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyUserForm,
                                                    Properties.Resources.SurveyFormCtrl_User));
                    }
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyRemote,
                        Properties.Resources.MainMenu_Survey_Remote));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyOffset,
                        Properties.Resources.MainMenu_Survey_Offset));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyAsBuil,
                        Properties.Resources.MainMenu_Survey_AsBuilt));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyXSectCoord,
                        Properties.Resources.Menu_Survey_XSection_Coord));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyXSectRoad,
                        Properties.Resources.Menu_Survey_XSection_Road));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyXSectWidth,
                        Properties.Resources.Menu_Survey_XSection_WL));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.SvyBasic,
                        Properties.Resources.MainMenu_Survey_Basic));
                    // Station setup and GNSS setting are offered under both Measurement and
                    // StakeOut.
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StnSetup,
                        Properties.Resources.MainMenu_StationSetup));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.GNSSSetting,
                        Properties.Resources.MainMenu_Utility_HardSettGNSS));
                    // The selection returns to All because the previously selected item may not
                    // exist in the new list.
                    this.ViewItem.SelectItemData.Data = LogSettings.LogFamilyCode.All;
                    break;

                //放樣:
                case LogSettings.LogClassCode.StakeOut:
                    this.ViewItem.Enabled = true;
                    this.ViewItem.StackList.Clear();
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.All,
                        Properties.Resources.LogClassAll));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.BatterRail,
                        Properties.Resources.MainMenu_Stakeout_BatterRail));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StkRoad,
                        Properties.Resources.MainMenu_Stakeout_Road));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StkCoord,
                        Properties.Resources.MainMenu_Stakeout_Coord));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StkAngDist,
                        Properties.Resources.MainMenu_Stakeout_AngDist));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StkDivision,
                        Properties.Resources.MainMenu_Stakeout_Division));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StkOffset,
                        Properties.Resources.MainMenu_Stakeout_Offset));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StkCorner,
                        Properties.Resources.MainMenu_Stakeout_Corner));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.StnSetup,
                        Properties.Resources.MainMenu_StationSetup));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.GNSSSetting,
                        Properties.Resources.MainMenu_Utility_HardSettGNSS));
                    this.ViewItem.SelectItemData.Data = LogSettings.LogFamilyCode.All;
                    break;

                //Cogo:
                case LogSettings.LogClassCode.COGO:
                    this.ViewItem.Enabled = true;
                    this.ViewItem.StackList.Clear();
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.All,
                        Properties.Resources.LogClassAll));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.CogoRoadPt,
                        Properties.Resources.CogoSubMenu_WidthStake));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.CogoRefPt,
                        Properties.Resources.CogoSubMenu_RoadRef));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.CogoIntersection,
                        Properties.Resources.MainMenu_Cogo_Intersection));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.CogoCoord2Raw,
                        Properties.Resources.MainMenu_Cogo_AngDist));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.CogoDivision,
                        Properties.Resources.MainMenu_Cogo_Division));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.CogoOffset,
                        Properties.Resources.MainMenu_Cogo_Offset));
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.CogoArea,
                        Properties.Resources.MainMenu_Cogo_Area));
                    this.ViewItem.SelectItemData.Data = LogSettings.LogFamilyCode.All;
                    break;

                //添開丶截曲線
                case LogSettings.LogClassCode.Tsuikai:
                // Tsuikai and XSection share a list holding only All: the control stays enabled
                // but offers no narrower choice.
                case LogSettings.LogClassCode.XSection:
                    this.ViewItem.Enabled = true;
                    this.ViewItem.StackList.Clear();
                    this.ViewItem.StackList.Add(new SelectItemData(LogSettings.LogFamilyCode.All,
                        Properties.Resources.LogClassAll));
                    this.ViewItem.SelectItemData.Data = LogSettings.LogFamilyCode.All;
                    break;

                // Any other category, including All, disables the control and empties its list,
                // while the item value is still set to All.
                default:
                    this.ViewItem.Enabled = false;
                    this.ViewItem.StackList.Clear();
                    this.ViewItem.SelectItemData.Data = LogSettings.LogFamilyCode.All;
                    break;
            }
        }

        /// <summary>
        /// Supplies the LogWriter and JobInfo that HtmlConvertMain uses.
        /// </summary>
        private DataCenter DataCenter { get; set; }

        /// <summary>
        /// 期間
        /// </summary>
        public ViewObject ViewSpan { get; private set; }
        /// <summary>
        /// 種類
        /// </summary>
        public ViewObject ViewCategory { get; private set; }
        /// <summary>
        /// 項目
        /// </summary>
        public ViewObject ViewItem { get; private set; }
        /// <summary>
        /// Read only by OnInitialzeView, where it picks the screen title.
        /// </summary>
        public bool IsExport { get; set; }
        public string OutputFile { get; set; }

        /// <summary>
        /// Restores the last saved span, category and item from the registry into the controls and
        /// sets the title. The item is set last because SetItem resets ViewItem's selection to All,
        /// so a category change made after it would discard the restored item.
        /// </summary>
        public override void OnInitialzeView()
        {
            var prm = new LogSettingPrmIO();
            prm.Read();
            this.ViewSpan.SetData(prm.Span, string.Empty);
            this.ViewCategory.SetData(prm.Category, string.Empty);
            this.ViewItem.SetData(prm.Item, string.Empty);
            this.ViewTitle = this.IsExport ? Properties.Resources.MainMenu_Job_DataIO : Properties.Resources.MainMenu_Job_Log;
        }

        /// <summary>
        /// Saves the current choices and exports the job log to filePath as HTML. Returns filePath
        /// on success, or null after a warning when the export could not run or Transform failed.
        /// </summary>
        public string DoWork(string filePath)
        {
            LogSettings data = new LogSettings();
            // GetViewData both builds the settings and persists them, so the choices are saved
            // even when the export then fails.
            GetViewData(ref data);

            string fileOutput = HtmlConvertMain(this.DataCenter, filePath, data);
            if (fileOutput == null)
            {
                MesBox.ShowWarning(Properties.Resources.DataExchangeMessage_ExportFaild);
            }
            return fileOutput;
        }

        /// <summary>
        /// Replaces data with a new LogSettings built from the controls, then writes its three
        /// values back to the registry.
        /// </summary>
        private void GetViewData(ref LogSettings data)
        {
            LogSettingPrmIO param = new LogSettingPrmIO();
            param.Read();
            // The ref argument is replaced outright, and the object DoWork passed in is dropped.
            data = GetSetting();

            if (data != null)
            {
                param.Span = data.ShowRange;
                param.Category = data.SelectedClass;
                param.Item = data.SelectedFamily;
                param.Write();
            }
        }

        /// <summary>
        /// Each cast unboxes the control's stored Data, so a value of another type, such as a null
        /// item selection, makes it throw.
        /// </summary>
        private LogSettings GetSetting()
        {
            return new LogSettings()
            {
                ShowRange = (LogSettings.RangeType)this.ViewSpan.SelectItemData.Data,
                SelectedClass = (LogSettings.LogClassCode)this.ViewCategory.SelectItemData.Data,
                SelectedFamily = (LogSettings.LogFamilyCode)this.ViewItem.SelectItemData.Data,
            };
        }

        /// <summary>
        /// 檔案輸出主要執行
        /// </summary>
        /// <param name="filePath">輸出路徑</param>
        /// <param name="setting">設定</param>
        /// <returns>檔案路徑/NULL:失敗</returns>
        private static string HtmlConvertMain(DataCenter dataCenter, string filePath, LogSettings setting)
        {
            // Conversion runs only with a data center that has a log writer, a non-empty target
            // path and settings. Otherwise null is returned and the log writer is not touched.
            if (dataCenter != null
                && dataCenter.LogWriter != null
                && !string.IsNullOrEmpty(filePath)
                && setting != null)
            {
                // The writer is closed before Transform reads the log file. Once Transform
                // returns, a new writer is created on the same path whatever the result, so
                // logging continues after the export.
                dataCenter.LogWriter.Close();

                bool ret = LogToHTML.Transform(dataCenter.JobInfo.LogFilePath, filePath, setting);
                dataCenter.LogWriter = LogWriter.Create(dataCenter.JobInfo.LogFilePath);

                // Success returns the same path the caller gave; failure returns null, which
                // DoWork turns into a warning.
                if (!ret)
                {
                    return null;
                }
                else
                {
                    return filePath;
                }
            }

            return null;
        }
    }
}
