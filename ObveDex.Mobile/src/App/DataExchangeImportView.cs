/*
 * Builds the data-import screen and runs the import it describes. Initialze fills ViewList with a
 * format selector, a file chooser, a SIMA switch, a pitch distance, an empty row and a help line.
 * Changing the format refilters the file list, shows or hides the SIMA and pitch rows and swaps
 * the help text. DoWork checks that the chosen file exists, sends GTFormControl files to XmlImport
 * and every other format to ImportHandler. After success it stores the format and refreshes the
 * coordinates and map. OnInitialzeView preselects SIMA_Coord, then restores the stored format when
 * the job offers it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using static ObveDex.Mobile.DataExchange.Context;
using ErrorInfo = ObveDex.Mobile.DataExchange.Context.ErrorInfo;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class DataExchangeImportView : BaseView
    {
        /// <summary>
        /// This is the same registry key the export settings use; the import keeps only its format
        /// here, under the ImportFormat value name.
        /// </summary>
        private const string keyName = "App\\DataExchange";
        private const string importFormat = "ImportFormat";

        public DataExchangeImportView(DataCenter dataCenter)
        {
            // Initialze takes dataCenter as an argument because the DataCenter property is
            // assigned only after it returns.
            Initialze(dataCenter);
            DataCenter = dataCenter;
        }
        private DataCenter DataCenter { get; set; }

        private void Initialze(DataCenter dataCenter)
        {
            ViewList = new List<BaseViewObject>();
            LayoutType = LayoutType.Normal;

            ViewImportFormat = new View_ImportFormat()
            {
                TextMain = Resources.DataExchangeImport_Format,
            };
            // The format choices are filled from dataCenter's job before the change handler is
            // attached.
            ViewImportFormat.SetImportFileType(dataCenter);
            ViewImportFormat.SelectedChanged += new EventHandler(viewImportFormat_SelectedChanged);
            ViewList.Add(ViewImportFormat);

            ViewImportFileName = new ViewFile
            {
                TextMain = Resources.DataExchangeImport_FileName,
            };
            ViewList.Add(ViewImportFileName);

            // Hidden until SIMA_Coord is chosen; its value is passed to the import as
            // param.Settings.SIMA_IsPointNoToPointName.
            ViewSIMAIsPointNoToPointName = new ViewBool()
            {
                TextMain = Resources.DataExchangeImport_SIMAPointName,
                Item = false,
                Visible = false,
            };
            ViewList.Add(ViewSIMAIsPointNoToPointName);

            // Station pitch for GTFormControl imports, accepted from 0.001 to 999.99 and starting
            // at 20. It is shown only for that format, and its StackPath keeps earlier entries,
            // which are written after each GT import.
            ViewPitch = new ViewDistance()
            {
                TextMain = Resources.RoadManagerHorizontal_PitchIntervalSub,
                Min = 0.001,
                Max = 999.99,
                Item = 20,
                Visible = false,
                StackPath = StackTool.GetStackPath(null, @"DataImport\StationPitch"),
            };
            ViewList.Add(ViewPitch);

            // An empty small row sits between the inputs and the grey help line.
            ViewList.Add(new ViewDetail()
            {
                TextMain = String.Empty,
                ViewControlSize = ViewControlSize.Small,
            });

            ViewHelpMessage = new ViewTitle()
            {
                ViewControlSize = ViewControlSize.Small,
                BackColor = Color.LightGray,
            };
            ViewList.Add(ViewHelpMessage);
        }

        public View_ImportFormat ViewImportFormat { get; set; }
        public ViewFile ViewImportFileName { get; private set; }
        private ViewBool ViewSIMAIsPointNoToPointName { get; set; }
        public ViewDistance ViewPitch { get; private set; }
        public ViewTitle ViewHelpMessage { get; private set; }

        /// <summary>
        /// Holds the errors collected by the last non-GT import. A GTFormControl import leaves it
        /// untouched, and it stays null until the first other import.
        /// </summary>
        public List<ErrorInfo> ErrorInfoList { get; set; }

        /// <summary>
        /// Keeps the dependent rows in step with the selected format. For example, choosing
        /// SIMA_Coord lists *.sim files, shows the SIMA switch and hides the pitch row. Any
        /// exception is shown with MesBox.ShowUnexpected instead of leaving the event handler.
        /// </summary>
        private void viewImportFormat_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                View_ImportFormat vi = sender as View_ImportFormat;
                if (vi != null)
                {
                    string filter = GetFileFilter(ViewImportFormat.Item);
                    // Refreshes the file choices from the import folder using the pattern for the
                    // new format.
                    ViewImportFileName.GetFiles(ImportPath, filter);
                    ViewSIMAIsPointNoToPointName.Visible = (vi.Item == ImportFormat.SIMA_Coord);
                    ViewHelpMessage.TextMain = GetHelpMessage(ViewImportFormat.Item);
                    ViewPitch.Visible = (vi.Item == ImportFormat.GTFormControl);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Maps a format to the file pattern used to list import files. Both CSV formats share
        /// "*.csv" and both SIMA formats share "*.sim"; any format without a case falls back to the
        /// APA pattern.
        /// </summary>
        private static string GetFileFilter(ImportFormat type)
        {
            switch (type)
            {
                case ImportFormat.APA_Coord:
                    return "*.xyz | *.apa";
                case ImportFormat.CSV_Coord:
                case ImportFormat.CSV_CoordGNSSControl:
                    return "*.csv";
                case ImportFormat.SIMA_Coord:
                case ImportFormat.SIMA_Road:
                    return "*.sim";
                case ImportFormat.GTFormControl:
                    return "*.gtr";
                case ImportFormat.RXL_Road:
                    return "*.rxl";
            }
            return "*.xyz | *.apa";
        }

        /// <summary>
        /// Returns the help text for a format; a format without a case gets an empty string, so the
        /// help row shows nothing.
        /// </summary>
        private static string GetHelpMessage(ImportFormat format)
        {
            string result = String.Empty;
            switch (format)
            {
                case ImportFormat.APA_Coord:
                    result = Resources.DataExchangeHelpMessage_Import_APACoord;
                    break;
                case ImportFormat.CSV_Coord:
                case ImportFormat.CSV_CoordGNSSControl:
                    result = Resources.DataExchangeHelpMessage_Import_CSVCoord;
                    break;
                case ImportFormat.SIMA_Coord:
                    result = Resources.DataExchangeHelpMessage_Import_SIMACoord;
                    break;
                case ImportFormat.SIMA_Road:
                    result = Resources.DataExchangeHelpMessage_Import_SIMARoad;
                    break;
                case ImportFormat.GTFormControl:
                    result = Resources.DataExchangeHelpMessage_Import_GTRRoad;
                    break;
                case ImportFormat.RXL_Road:
                    result = Resources.DataExchangeHelpMessage_Import_RXLRoad;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Runs the import for the selected format and file and returns true only when it
        /// succeeded. A missing file ends the call at once with a warning and false. Nothing is
        /// refreshed or saved unless the import reports success.
        /// </summary>
        public async Task<bool> DoWork()
        {
            if (CheckFileName(FullPath))
            {
                bool ret = false;
                if (ViewImportFormat.Item == ImportFormat.GTFormControl)
                {
                    // GTFormControl files are read by XmlImport, using schemas from the asset
                    // folder and the pitch from ViewPitch. Failure is reported here because this
                    // path has no error list.
                    string schemaPath = Utility.GetAssertFolder();
                    ret = ImportGTFormControl(DataCenter, FullPath, schemaPath, ViewPitch.Item);
                    if (ret == false)
                    {
                        await MesBox.ShowErrorAsync(Resources.DataExchangeMessage_ImportFaild);
                    }
                    // The pitch entry is added to its history whether or not the import worked.
                    ViewPitch.WriteStack();
                }
                else
                {
                    // A fresh list is passed by ref and then kept in ErrorInfoList, so the caller
                    // can show what the file import reported. Import itself returns true whenever
                    // dataCenter is set.
                    List<ErrorInfo> infoList = new List<ErrorInfo>();
                    ret = Import(DataCenter, FullPath, ViewImportFormat.Item, ViewSIMAIsPointNoToPointName.Item, ref infoList);
                    ErrorInfoList = infoList;
                }
                if (ret)
                {
                    // After success the format is stored for next time and the coordinates are
                    // reloaded from the database connection. The CAD coordinate layer is then
                    // rebuilt and map visibility is reapplied with the saved sort type.
                    SaveImportPrm();
                    DataCenter.CoordinateControlList.InitialCoordinate(
                        DataCenter.DBConnection, DataCenter.Horizontal, false);
                    DataCenter.RoadCadControl.InitializeCoordinateLayer(DataCenter);
                    var sortItemData = new SortItemData();
                    sortItemData.ReadSortType(DataCenter);
                    DataCenter.SetVisibleMapEntitiy(sortItemData);
                    // The warning appears at 3000 points or more in total: 3000 warns and 2999
                    // does not. The import has already succeeded either way.
                    if (DataCenter.CoordinateControlList.GetTotalCount() >= 3000)
                    {
                        await MesBox.ShowWarningAsync(Resources.DataExchangeMessage_Over3000Points);
                    }
                }
                return ret;
            }
            return false;
        }

        /// <summary>
        /// Shows the select-a-file warning and returns false when no file exists at the path;
        /// File.Exists is also false for a folder path.
        /// </summary>
        private static bool CheckFileName(string fullPath)
        {
            if (File.Exists(fullPath) == false)
            {
                MesBox.ShowWarning(Resources.DataExchangeMessage_SelectImportFile);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the exchange parameters with the export view's SetDataExchangeParam, then sets
        /// the SIMA flag after it, so param carries the switch's value when ImportHandler runs.
        /// Returns false only for a null dataCenter.
        /// </summary>
        private static bool Import(DataCenter dataCenter, string path, ImportFormat format, bool sima_IsPointNoToPointName, ref List<ErrorInfo> errorInfoList)
        {
            if (dataCenter != null)
            {
                DataExchangeParam param = new DataExchangeParam(dataCenter, path);
                DataExchangeExportView.SetDataExchangeParam(ref param);

                ImportHandler import = new ImportHandler(StreamType.File, path, format, null, null);
                param.Settings.SIMA_IsPointNoToPointName = sima_IsPointNoToPointName;
                import.Import(param, null, null, ref errorInfoList);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Success means ImportGTR returned a DBConnection; the connection itself is not kept. A
        /// null dataCenter returns false without reading the file.
        /// </summary>
        private static bool ImportGTFormControl(DataCenter dataCenter, string xmlPath, string schemaPath, Distance intervalSub)
        {
            if (dataCenter != null)
            {
                XmlImport import = new XmlImport();
                DBConnection control = import.ImportGTR(dataCenter, xmlPath, schemaPath, intervalSub);
                return control != null ? true : false;
            }
            return false;
        }

        /// <summary>
        /// The selected file name inside the import folder; CheckFileName tests this path before
        /// any import.
        /// </summary>
        private string FullPath
        {
            get { return Path.Combine(ImportPath, ViewImportFileName.Item); }
        }

        private string ImportPath
        {
            get { return JobLogic.GetFolderPath(ConstantData.AppPath); }
        }

        /// <summary>
        /// SIMA_Coord is set first so that a format is selected even when the stored one is not
        /// offered. The pitch row starts from the first entry of its history.
        /// </summary>
        public override void OnInitialzeView()
        {
            ViewImportFormat.Item = ImportFormat.SIMA_Coord;
            ViewPitch.SelectFirstStackList();

            RestoreImportPrm();
        }

        /// <summary>
        /// Reads the last saved format (SIMA_Coord if none) and selects it only when the current
        /// StackList holds it. For example, a stored CSV_CoordGNSSControl without the GNSS_Ledger
        /// package is not listed, so the earlier selection stays.
        /// </summary>
        public void RestoreImportPrm()
        {
            ImportFormat oldFormat = ViewImportFormat.Item;
            ImportFormat newFormat = RegistryMgr.GetValue<ImportFormat>(
                keyName, importFormat, ImportFormat.SIMA_Coord);

            if (ViewImportFormat.StackList.Where((data) =>
            {
                return object.Equals(data.Data, newFormat);
            }).FirstOrDefault() != null)
            {
                ViewImportFormat.Item = newFormat;
            }
        }

        /// <summary>
        /// DoWork calls this only after a successful import, so a failed attempt does not change
        /// the remembered format.
        /// </summary>
        public void SaveImportPrm()
        {
            RegistryMgr.SetValue(keyName, importFormat, ViewImportFormat.Item);
        }

        /// <summary>
        /// A select control whose choices are ImportFormat values; each SelectItemData keeps the
        /// enum value as Data along with its display text.
        /// </summary>
        public class View_ImportFormat : ViewObject
        {
            public View_ImportFormat()
            {
                ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// The getter reads the enum back from the selected item's Data; the setter pairs the
            /// value with its resource text.
            /// </summary>
            public ImportFormat Item
            {
                get { return (ImportFormat)SelectItemData.Data; }
                set { SetData(value, ToString(value)); }
            }

            /// <summary>
            /// StackList is passed through a local, so the helpers fill the same list object the
            /// control shows; they only add to it or clear it and never replace it.
            /// </summary>
            public bool SetImportFileType(DataCenter dataCenter)
            {
                List<SelectItemData> list = this.StackList;
                return SetImportFileType(dataCenter.JobInfo, ref list);
            }

            /// <summary>
            /// Norma jobs get the Norma set and every other job type gets the TSForm2006 set. A
            /// null job info or list returns false with nothing added.
            /// </summary>
            private static bool SetImportFileType(JobInfo jobInfo, ref List<SelectItemData> stackList)
            {
                if (jobInfo != null && stackList != null)
                {
                    switch (jobInfo.JobType)
                    {
                        case JobType.Norma:
                            return SetItems_Norma(ref stackList);
                        default:
                            return SetItems_TSForm2006(ref stackList);
                    }
                }
                return false;
            }

            /// <summary>
            /// Clears the list, then adds APA, SIMA coordinates, CSV, the GNSS CSV format (only
            /// with the GNSS_Ledger package), SIMA road and GTFormControl.
            /// </summary>
            private static bool SetItems_Norma(ref List<SelectItemData> stackList)
            {
                if (stackList != null)
                {
                    stackList.Clear();
                    stackList.Add(GetSelectItemData(ImportFormat.APA_Coord));
                    stackList.Add(GetSelectItemData(ImportFormat.SIMA_Coord));
                    stackList.Add(GetSelectItemData(ImportFormat.CSV_Coord));
                    if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
                        stackList.Add(GetSelectItemData(ImportFormat.CSV_CoordGNSSControl));
                    stackList.Add(GetSelectItemData(ImportFormat.SIMA_Road));
                    stackList.Add(GetSelectItemData(ImportFormat.GTFormControl));
                    return true;
                }
                return false;
            }

            private static bool SetItems_International(ref List<SelectItemData> stackList)
            {
                if (stackList != null)
                {
                    stackList.Add(GetSelectItemData(ImportFormat.CSV_Coord));
                    stackList.Add(GetSelectItemData(ImportFormat.RXL_Road));
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Adds APA, SIMA coordinates, CSV and, with the GNSS_Ledger package, the GNSS CSV
            /// format. Unlike the Norma set, it does not clear the list first.
            /// </summary>
            private static bool SetItems_TSForm2006(ref List<SelectItemData> stackList)
            {
                if (stackList != null)
                {
                    stackList.Add(GetSelectItemData(ImportFormat.APA_Coord));
                    stackList.Add(GetSelectItemData(ImportFormat.SIMA_Coord));
                    stackList.Add(GetSelectItemData(ImportFormat.CSV_Coord));
                    if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))
                        stackList.Add(GetSelectItemData(ImportFormat.CSV_CoordGNSSControl));
                    return true;
                }
                return false;
            }

            private static SelectItemData GetSelectItemData(ImportFormat importFormat)
            {
                return new SelectItemData(importFormat, ToString(importFormat));
            }

            /// <summary>
            /// Returns the display text of the current selection.
            /// </summary>
            public override string ToString()
            {
                return SelectItemData.Text;
            }

            /// <summary>
            /// Returns the resource text of each format as shown in the selector; a value without a
            /// case falls back to the APA text.
            /// </summary>
            private static string ToString(ImportFormat ImportFormat)
            {
                switch (ImportFormat)
                {
                    case ImportFormat.APA_Coord:
                        return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_APACoordinate;
                    case ImportFormat.SIMA_Coord:
                        return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_SIMACoordinate;
                    case ImportFormat.CSV_Coord:
                        return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_CVSCoordinate;
                    case ImportFormat.CSV_CoordGNSSControl:
                        return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_CVSCoordinateGNSS;
                    case ImportFormat.SIMA_Road:
                        return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_SIMARoad;
                    case ImportFormat.GTFormControl:
                        return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_GTRFormControl;
                    case ImportFormat.RXL_Road:
                        return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_RXLRoad;
                }
                return global::ObveDex.Mobile.App.Properties.Resources.DataExchangeFormat_APACoordinate;
            }
        }
    }
}
