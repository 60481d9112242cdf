/*
 * Builds a settings screen for exporting job data to a file, and carries out the export. Initialze
 * creates the view objects. Choosing an export type refills the format list through
 * View_ExportFormat.SetExportFormat. Choosing a format fills in a default unused file name, the
 * Extension and a help text. CheckInputData validates the typed name, asks before overwriting and
 * saves the chosen settings; DoWork then sends the export to the XML writer for XSections, the
 * ledger writer for GNSS_Ledger, or ExportHandler for every other format. Paths are built from
 * OutputPath, a base name and Extension, so a format must have been selected before exporting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;

using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DataExchange;
using System.Threading.Tasks;

using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    #region Display control

    /// <summary>
    /// Data exchange (export) view class.
    /// </summary>    
    public class DataExchangeExportView : BaseView
    {
        #region Field

        /// <summary>
        /// File extensions picked per format by GetDefaultFullPath. The chosen one ends up in
        /// Extension and is appended to every export path.
        /// </summary>
        private const string m_xmlExt = ".xml";
        private const string m_simaExt = ".sim";
        private const string m_apaExt = ".xyz";
        private const string m_aparawExt = ".apa";
        private const string m_csvExt = ".csv";
        private const string m_rawExt = ".raw";
        private const string m_txtExt = ".txt";
        private const string m_htmlExt = ".html";
        private const string m_rxlExt = ".rxl";
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>    
        private DataExchangeExportView()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>    
        public DataExchangeExportView(DataCenter dataCenter)
        {            
            // Initialze only builds the view objects and wires their events. DataCenter is read
            // later, inside those event handlers and the export methods, so setting it after
            // Initialze is enough.
            Initialze();            
            this.DataCenter = dataCenter;
        }

        /// <summary>
        /// Job context used by the export methods. SetExportFormat uses it to read the job type,
        /// and the format handler uses it for the job name; a null value makes the export methods
        /// return false.
        /// </summary>
        DataCenter DataCenter { get; set; }

        /// <summary>
        /// Creates each input control, hooks the type and format selection events, and adds the
        /// controls to ViewList. The format list starts empty and is only filled when the type
        /// selection changes.
        /// </summary>
        private void Initialze()
        {
            // Create list of view object.
            ViewList = new List<BaseViewObject>();

            // Set type of layout.
            LayoutType = LayoutType.Normal;

            // Export type
            ViewExportType = new View_ExportType();
            ViewExportType.TextMain = Resources.DataExchangeExport_Type;
            // A type change rebuilds the format list and shows or hides the filter switch.
            ViewExportType.SelectedChanged += new EventHandler(viewExportType_SelectedChanged);
            ViewList.Add(ViewExportType);

            // Export format
            ViewExportFormat = new View_ExportFormat();
            ViewExportFormat.TextMain = Resources.DataExchangeExport_Format;
            // A format change sets a default file name, Extension and help text, which FullPath
            // and FullPathLedger depend on.
            ViewExportFormat.SelectedChanged += new EventHandler(viewExportFormat_SelectedChanged);
            ViewList.Add(ViewExportFormat);

            // Export file name
            ViewExportFileName = new ViewString();
            // Caps the typed base name at 128 characters. The extension is added separately.
            ViewExportFileName.Max = 128;
            ViewExportFileName.TextMain = Resources.DataExchangeExport_FileName;
            ViewList.Add(ViewExportFileName);

            // Filter
            ViewFilter = new ViewBool();
            ViewFilter.TextMain = Resources.DataExchangeExport_Filter;
            ViewList.Add(ViewFilter);

            // Small label with no text, added between the filter switch and the help message.
            var viewDetail = new ViewDetail();
            viewDetail.TextMain = string.Empty;
            viewDetail.ViewControlSize = ViewControlSize.Small;
            ViewList.Add(viewDetail);

            // Help message
            ViewHelpMessage = new ViewTitle();
            ViewHelpMessage.ViewControlSize = ViewControlSize.Small;
            // The help message row is only a small gray text area. Its text is replaced whenever
            // the format changes.
            ViewHelpMessage.BackColor = Color.LightGray;
            ViewList.Add(ViewHelpMessage);
        }

        public View_ExportType ViewExportType { get; private set; }
        public View_ExportFormat ViewExportFormat { get; private set; }
        public ViewString ViewExportFileName { get; private set; }
        public ViewBool ViewFilter { get; private set; }
        public ViewTitle ViewHelpMessage { get; private set; }

        /// <summary>
        /// Filter object passed to ExportHandler. CheckInputData replaces it with a new default
        /// instance on each call, before the overwrite check, so any filter set earlier is dropped
        /// at that point.
        /// </summary>
        public DataExchangeParam.Export_Filter ExportFilter { get; set; }
        /// <summary>
        /// Ledger options read by ExportGNSSLedger; its four flags are passed straight to the
        /// ledger writer.
        /// </summary>
        public DataExchangeParam.Export_FilterGNSSLedger ExportFilterGNSSLedger { get; set; }

        /// <summary>
        /// Current state of the filter switch, read even when the switch is hidden for
        /// non-coordinate types.
        /// </summary>
        public bool IsFilter
        {
            get
            {
                return this.ViewFilter.Item;
            }
        }

        /// <summary>
        /// First step of an export. It rejects an empty name or one containing a character from
        /// Path.GetInvalidFileNameChars, which includes path separators, so the name cannot point
        /// into another folder. It then resets ExportFilter and asks before overwriting the target.
        /// If the user declines, it returns false and saves nothing.
        /// </summary>
        public async Task<bool> CheckInputData()
        {
            // Check file name
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Example: "job/1" contains a separator and fails here, while "job_1" passes.
            if (string.IsNullOrEmpty(this.ViewExportFileName.Item) || (this.ViewExportFileName.Item.IndexOfAny(invalidChars) != -1))
            {
                MesBox.ShowWarning(Resources.CommonMessage_InvalidStringInput);
                return false;
            }

            // Create filter
            ExportFilter = new DataExchangeParam.Export_Filter();

            // GNSS_Ledger files go into a subfolder (FullPathLedger); every other format uses
            // FullPath. If the user agrees to overwrite, the existing file is deleted at this
            // point.
            if (await CheckFileName((ViewExportFormat.Item == ObveDex.Mobile.DataExchange.ExportFormat.GNSS_Ledger) ? this.FullPathLedger : this.FullPath))
            {
                // Save Export Parameter
                var prm = new DataExchangeExportrmIO();
                // Read before writing, so stored values not set below keep their saved contents.
                prm.Read();
                prm.ExportFormat = this.ViewExportFormat.Item;
                prm.ExportType = this.ViewExportType.Item;
                // The filter choice is only stored for coordinate exports. For other types the
                // previously saved filter value is written back unchanged.
                if (this.ViewExportType.Item == ExportType.Coordinate)
                {
                    prm.ExportFilter = this.ViewFilter.Item;
                }

                prm.Write();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Second step of an export, normally after CheckInputData. If that call already confirmed
        /// and deleted the file at the same path, this check finds no file and continues without
        /// asking again. The branch is chosen by the selected format; each writer calls
        /// Utility.ScanFile on the path after writing.
        /// </summary>
        public async Task<bool> DoWork()
        {
            // Save file.
            if (await CheckFileName((ViewExportFormat.Item == ObveDex.Mobile.DataExchange.ExportFormat.GNSS_Ledger) ? this.FullPathLedger : this.FullPath))
            {

                // XSections skips ExportHandler and writes XML straight from the database
                // connection. This branch returns without clearing NewFileName.
                if (ViewExportFormat.Item == ObveDex.Mobile.DataExchange.ExportFormat.XSections)
                {
                    // XML output
                    return ExportFormControl(this.DataCenter, this.FullPath);
                }
                else if (ViewExportFormat.Item == ObveDex.Mobile.DataExchange.ExportFormat.GNSS_Ledger)
                {
                    // The ledger path is recomputed here, so the subfolder is created again if it
                    // is missing.
                    var flag = await this.ExportGNSSLedger(this.DataCenter, this.FullPathLedger, this.ExportFilterGNSSLedger);
                    // Clearing NewFileName makes later paths follow the typed name again.
                    this.NewFileName = string.Empty;
                    return flag;
                }
                else
                {
                    // Exceptions inside Export are shown as a warning and give false. The XML and
                    // ledger branches have no catch, so their exceptions reach the caller of
                    // DoWork.
                    var flag = Export(this.DataCenter, this.FullPath, this.ViewExportFormat.Item);
                    this.NewFileName = string.Empty;
                    return flag;
                }
            }
            return false;
        }

        /// <summary>
        /// Overwrite check for FullPath that never throws. It returns false for an empty path, a
        /// declined overwrite, or any exception from the file calls, which is swallowed. It returns
        /// true when no file exists or after the user agrees and the file is deleted.
        /// </summary>
        public async Task<bool> CheckFileName()
        {
            if (string.IsNullOrEmpty(this.FullPath))
            {
                return false;
            }

            try
            {
                if (File.Exists(this.FullPath))
                {
                    // confirm
                    if (await MesBox.ShowQuestionAsync(Resources.DataExchangeMessage_OverWrite))
                    {
                        // delete
                        File.Delete(this.FullPath);
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Version without exception handling, used by CheckInputData and DoWork. A missing file
        /// gives true; an existing file gives true only after the user confirms and the file is
        /// deleted, and false otherwise. Errors from File.Delete propagate.
        /// </summary>
        private static async Task<bool> CheckFileName(string fullPath)
        {
            if (File.Exists(fullPath))
            {
                // confirm
                if (await MesBox.ShowQuestionAsync(Resources.DataExchangeMessage_OverWrite))
                {
                    // delete
                    File.Delete(fullPath);
                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes every non-XML, non-ledger format through ExportHandler. The job's LogWriter is
        /// closed before exporting and recreated in finally from JobInfo.LogFilePath. It returns
        /// true only when the export completes; a null dataCenter or an exception gives false.
        /// </summary>
        private bool Export(DataCenter dataCenter, string path, ObveDex.Mobile.DataExchange.ExportFormat format)
        {
            LogWriter logWriter = null;

            try
            {
                if (dataCenter != null)
                {
                    var param = new DataExchangeParam(dataCenter, path);
                    // Fills Settings from the stored parameter files before the filter is
                    // attached.
                    SetDataExchangeParam(ref param);       // 入出力パラメータ取得とセット
                    // Attached after SetDataExchangeParam, so the filter from CheckInputData
                    // travels with the settings.
                    param.ExportFilter = this.ExportFilter;

                    var handler = new ExportHandler(StreamType.File, path, format);

                    // 処理中のログはいったん終了する
                    logWriter = dataCenter.LogWriter;
                    // logWriter stays null when the job has no writer, so finally then creates
                    // none.
                    if (logWriter != null)
                    {
                        logWriter.Close();
                    }

                    handler.Export(param);
                    Utility.ScanFile(path);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The message is shown to the user and the method falls through to return false.
                MesBox.ShowWarning(ex.Message);
            }
            finally
            {
                // 終了したログを再開
                if (logWriter != null)
                {
                    if (dataCenter != null)
                    {
                        // A new writer is created rather than the closed one being reopened, and
                        // the job's LogWriter is replaced with it.
                        dataCenter.LogWriter = LogWriter.Create(dataCenter.JobInfo.LogFilePath);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Exports XSections as XML from the job database connection; the third argument is passed
        /// as null. Returns false only for a null dataCenter.
        /// </summary>
        private bool ExportFormControl(DataCenter dataCenter, string path)
        {
            if (dataCenter != null)
            {
                var conn = dataCenter.DBConnection;
                var xml = new XmlExport();
                xml.ExportXml(conn, path, null);

                Utility.ScanFile(path);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Awaits the ledger XML writer with the four flags from the filter, then scans the file.
        /// Returns false only for a null dataCenter.
        /// </summary>
        private async Task<bool> ExportGNSSLedger(DataCenter dataCenter, string path, DataExchangeParam.Export_FilterGNSSLedger filter)
        {
            if (dataCenter != null)
            {
                var xml = new XmlExportGNSSLedger();
                await xml.ExportXml(dataCenter, path, filter.IsShuboKibo, filter.IsCoordExchange, filter.IsDiff, filter.IsCoordList);

                Utility.ScanFile(path);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set only by the format-change handler from the default file name, for example ".sim" for
        /// SIMA formats. It stays null until a format is chosen.
        /// </summary>
        public string Extension { get; private set; }

        /// <summary>
        /// Target path for non-ledger exports. A name saved by SetNewFileName takes priority over
        /// the typed name. Example: NewFileName empty, typed "Job1", Extension ".csv" gives
        /// OutputPath combined with "Job1.csv".
        /// </summary>
        private string FullPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.NewFileName))
                {
                    return System.IO.Path.Combine(this.OutputPath, this.ViewExportFileName.Item + this.Extension);
                }
                else
                {
                    return System.IO.Path.Combine(this.OutputPath, this.NewFileName + this.Extension);
                }
            }
        }

        /// <summary>
        /// Freezes the current typed name into NewFileName, so later path lookups use it even if
        /// the text box changes. DoWork clears it after ledger and ExportHandler exports.
        /// </summary>
        public void SetNewFileName()
        {
            NewFileName = this.ViewExportFileName.Item;
        }

        private string NewFileName { get; set; } = string.Empty;

        /// <summary>
        /// Ledger target inside a fixed subfolder of OutputPath. Reading this property creates the
        /// folder if it is missing, so merely computing the path has a side effect on disk.
        /// </summary>
        private string FullPathLedger
        {
            get
            {
                string dirName = Path.Combine(this.OutputPath, "帳票");
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }
                if (string.IsNullOrEmpty(this.NewFileName))
                {
                    return System.IO.Path.Combine(dirName, this.ViewExportFileName.Item + this.Extension);
                }
                else
                {
                    return System.IO.Path.Combine(dirName, this.NewFileName + this.Extension);
                }
            }
        }

        /// <summary>
        /// Recomputed on every access from the application path, so each path lookup reflects the
        /// current result of JobLogic.GetFolderPath.
        /// </summary>
        private string OutputPath
        {
            get
            {
                return JobLogic.GetFolderPath(ConstantData.AppPath);
            }
        }

        /// <summary>
        /// Copies stored input/output, coordinate, correction and angle settings into
        /// param.Settings. Each stored set is read fresh on every call. OverWriteAll and
        /// SIMA_IsPointNoToPointName are always forced to false. Returns false and changes nothing
        /// when param is null.
        /// </summary>
        internal static bool SetDataExchangeParam(ref DataExchangeParam param)
        {
            if (param != null)
            {
                // SpecialCharacterCode
                var paramInOut = new InportExportPrmIO();
                paramInOut.Read();
                param.Settings.DspCode = paramInOut.DspCode;
                param.Settings.OverWriteAll = false;
                param.Settings.SIMA_IsPointNoToPointName = false;

                // Coordinate
                var coordPrm = new CoordinatePrmIO();
                coordPrm.Read();
                param.Settings.CoordinateDspLabel = (int)coordPrm.DspLabel;
                // Coordinate order is false only for the YXZ label; every other label gives true.
                param.Settings.CoordinateOrder = (coordPrm.DspLabel == CoordinatePrmIO.TypeLabel.YXZ) ? false : true;

                // Correction
                var correctionPrm = new CorrectionPrmIO();
                correctionPrm.Read();
                param.Settings.Meteorological = correctionPrm.CorrectionMeteorological;

                // H0
                var anglePrm = new AnglePrmIO();
                anglePrm.Read();
                param.Settings.H0Direction = anglePrm.H0Direction;
                param.Settings.V0Direction = anglePrm.V0Direction;

                return true;
            }
            return false;
        }
        #endregion

        #region Implementation of interface - IView

        /// <summary>
        /// This method is invoked when intialize a view.
        /// </summary>
        public override void OnInitialzeView()
        {
            // Read parameter
            var prm = new DataExchangeExportrmIO();
            prm.Read();
            ViewExportType.Item = prm.ExportType;
            // Compares boxed enum values with Object.Equals, so a match needs the same
            // ExportFormat value.
            var formats = ViewExportFormat.StackList.Where(data => Object.Equals(data.Data, prm.ExportFormat));
            if (formats.FirstOrDefault() != null)
            {
                ViewExportFormat.Item = prm.ExportFormat;
            }
            ViewFilter.Item = prm.ExportFilter;
        }
        #endregion

        #region Event

        /// <summary>
        /// This method is executed when a selected item was changed.
        /// </summary>
        private void viewExportType_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only acts when the sender is the type selector; for any other sender nothing
                // changes.
                var view = sender as View_ExportType;
                if (view != null)
                {
                    // change list of export format
                    ViewExportFormat.SetExportFormat(this.DataCenter, view.Item);

                    // The filter switch is shown only for coordinate exports, matching the value
                    // CheckInputData saves.
                    if (view.Item == ExportType.Coordinate)
                    {
                        ViewFilter.Visible = true;
                    }
                    else
                    {
                        ViewFilter.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than thrown out of the event.
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// This method is executed when a selected item was changed.
        /// </summary>
        private void viewExportFormat_SelectedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is View_ExportFormat)
                {
                    // Example: if "A.sim" already exists in OutputPath, the name becomes "A-1",
                    // Extension becomes ".sim", and the help text follows the format.
                    var fileName = GetDefaultFileName(this.OutputPath, this.DataCenter.JobInfo.JobName, ViewExportFormat.Item);
                    ViewExportFileName.Item = Path.GetFileNameWithoutExtension(fileName);
                    this.Extension = System.IO.Path.GetExtension(fileName);
                    ViewHelpMessage.TextMain = GetHelpMessage(ViewExportFormat.Item);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion

        #region Method - private

        /// <summary>
        /// Returns a file name, with extension, that does not yet exist in path. It first tries
        /// name+ext, then appends "-1", "-2" and so on. Example: if A.sim and A-1.sim exist, the
        /// loop tries A-1.sim (no becomes 2), then A-2.sim (no becomes 3), which is free, and
        /// returns "A-2.sim".
        /// </summary>
        private static string GetDefaultFileName(string path, string jobName, ObveDex.Mobile.DataExchange.ExportFormat format)
        {
            string name = string.Empty;
            string ext = string.Empty;
            GetDefaultFullPath(jobName, format, ref name, ref ext);
            int no = 1;
            string fullPath = System.IO.Path.Combine(path, name + ext);
            while (File.Exists(fullPath))
            {
                var fileName = string.Format("{0}-{1}{2}", name, no.ToString(), ext);
                fullPath = Path.Combine(path, fileName);
                no++;
            }
            return Path.GetFileName(fullPath);
        }

        /// <summary>
        /// Chooses the base name and extension for a format. Most formats use the job name, an
        /// underscore and today's date as yyMMdd. IntermediatePoint uses a resource text instead of
        /// the date. Formats not listed return false and leave both outputs as they were passed in.
        /// </summary>
        private static bool GetDefaultFullPath(string jobName, ObveDex.Mobile.DataExchange.ExportFormat format, ref string fileName, ref string fileExt)
        {
            switch (format)
            {
                case ObveDex.Mobile.DataExchange.ExportFormat.APA_Coord:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_apaExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.APA_Raw:
                case ObveDex.Mobile.DataExchange.ExportFormat.APA_Tsuikai:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_aparawExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.CSV_Coord:
                case ObveDex.Mobile.DataExchange.ExportFormat.CSV_CrossRoadCoord:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_csvExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Coord:
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CoordXSecMeasure:
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRaw:
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossResult:
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadResult:
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadCoord:
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Road:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_simaExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.XSections:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_xmlExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.IntermediatePoint:
                    // This name has no date part, so repeated exports on different days share one
                    // base name and are told apart only by the numeric suffix from
                    // GetDefaultFileName.
                    fileName = jobName + "_" + Properties.Resources.DataExchange_IntermediatePoint;
                    fileExt = m_xmlExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.Bellerio_Raw:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_rawExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR2x_Coord:
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR2x_Raw:
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR33_Coord:
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR33_Raw:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_txtExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.Log_HTML:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_htmlExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.RXL_Road:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_rxlExt;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.GNSS_Ledger:
                    fileName = jobName + "_" + DateTime.Now.ToString("yyMMdd");
                    fileExt = m_xmlExt;
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Maps a format to its help text resource. Formats without a case, such as
        /// IntermediatePoint, give an empty message.
        /// </summary>
        private static string GetHelpMessage(ObveDex.Mobile.DataExchange.ExportFormat format)
        {
            var message = string.Empty;
            switch (format)
            {
                case ObveDex.Mobile.DataExchange.ExportFormat.APA_Coord:
                    message = Resources.DataExchangeHelpMessage_APACoord;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.APA_Raw:
                    message = Resources.DataExchangeHelpMessage_APARaw;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.APA_Tsuikai:
                    message = Resources.DataExchangeHelpMessage_APATsuikai;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.CSV_Coord:
                    message = Resources.DataExchangeHelpMessage_CSVCoord;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.CSV_CrossRoadCoord:
                    message = Resources.DataExchangeHelpMessage_CSVCrossRoadCoord;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.Log_HTML:
                    message = Resources.DataExchangeHelpMessage_LogHTML;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.Bellerio_Raw:
                    message = Resources.DataExchangeHelpMessage_BellerioRaw;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.RXL_Road:
                    message = Resources.DataExchangeHelpMessage_RXL;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR2x_Coord:
                    message = Resources.DataExchangeHelpMessage_SDR2xCoord;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR2x_Raw:
                    message = Resources.DataExchangeHelpMessage_SDR2xRaw;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR33_Coord:
                    message = Resources.DataExchangeHelpMessage_SDR33Coord;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SDR33_Raw:
                    message = Resources.DataExchangeHelpMessage_SDR33Raw;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Coord:
                    message = Resources.DataExchangeHelpMessage_SIMACoord;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CoordXSecMeasure:
                    message = Resources.DataExchangeHelpMessage_SIMACoordXSecMeasure;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRaw:
                    message = Resources.DataExchangeHelpMessage_SIMACrossRaw;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossResult:
                    message = Resources.DataExchangeHelpMessage_SIMACrossResult;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadCoord:
                    message = Resources.DataExchangeHelpMessage_SIMACrossRoadCoord;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadResult:
                    message = Resources.DataExchangeHelpMessage_SIMACrossRoadResult;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Road:
                    message = Resources.DataExchangeHelpMessage_SIMARoad;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.XSections:
                    message = Resources.DataExchangeHelpMessage_XSections;
                    break;
                case ObveDex.Mobile.DataExchange.ExportFormat.GNSS_Ledger:
                    message = Resources.DataExchangeHelpMessage_GNSSLedger;
                    break;
                default:
                    break;
            }
            return message;
        }

        /// <summary>
        /// Selector for the kind of data to export. Its four items are added in the same order as
        /// the ExportType values.
        /// </summary>
        public class View_ExportType : ViewObject
        {
            /// <summary>
            /// Constructor.
            /// </summary>    
            public View_ExportType()
            {
                // Create a list of select item first
                StackList.Add(GetSelectItemData(ExportType.Survey));
                StackList.Add(GetSelectItemData(ExportType.Coordinate));
                StackList.Add(GetSelectItemData(ExportType.RoadPlanData));
                StackList.Add(GetSelectItemData(ExportType.Log));

                // Set type of view control.
                ViewControlType = ViewControlType.Select;
            }

            /// <summary>
            /// Pairs the enum value, used as the item's data, with its display text.
            /// </summary>
            private static SelectItemData GetSelectItemData(ExportType exportType)
            {
                return new SelectItemData(exportType, ToString(exportType));
            }

            /// <summary>
            /// Get or set export type
            /// </summary>        
            public ExportType Item
            {
                get
                {
                    // Casts the selected item's data back to ExportType, so this needs an item to
                    // be selected.
                    return (ExportType)SelectItemData.Data;
                }
                set
                {
                    // Stores the value together with its display text from the static ToString.
                    this.SetData(value, ToString(value));
                }
            }

            /// <summary>
            /// Method overriding System.Object.ToString()
            /// </summary>           
            public override string ToString()
            {
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// Survey has no case of its own and uses the fallback at the end, as would any unknown
            /// value.
            /// </summary>
            private static string ToString(ExportType exportType)
            {
                switch (exportType)
                {
                    case ExportType.Coordinate:
                        return Resources.DataExchangeType_Coordinate;
                    case ExportType.RoadPlanData:
                        return Resources.DataExchangeType_RoadData;
                    case ExportType.Log:
                        return Resources.DataExchangeType_Log;
                    default:
                        break;
                }
                return Resources.DataExchangeType_SurveyData;
            }
        }

        /// <summary>
        /// Selector for the export format. It starts with no items; SetExportFormat fills its
        /// StackList according to the chosen export type.
        /// </summary>
        public class View_ExportFormat : ViewObject
        {
            /// <summary>
            /// Constructor.
            /// </summary>    
            public View_ExportFormat()
            {
                // Set type of view control.
                ViewControlType = ViewControlType.Select;
            }

            private static SelectItemData GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat exportType)
            {
                return new SelectItemData(exportType, ToString(exportType));
            }

            /// <summary>
            /// Get or set export format
            /// </summary>        
            public ObveDex.Mobile.DataExchange.ExportFormat Item
            {
                get
                {
                    // Casts the selected item's data back to ExportFormat, so a format must have
                    // been listed and selected.
                    return (ObveDex.Mobile.DataExchange.ExportFormat)SelectItemData.Data;
                }
                set
                {
                    this.SetData(value, ToString(value));
                }
            }

            /// <summary>
            /// Method overriding System.Object.ToString()
            /// </summary>           
            public override string ToString()
            {
                return this.SelectItemData.Text;
            }

            /// <summary>
            /// Display text for each format. A value without a case shows as an empty string.
            /// </summary>
            private static string ToString(ObveDex.Mobile.DataExchange.ExportFormat exportType)
            {
                switch (exportType)
                {
                    case ObveDex.Mobile.DataExchange.ExportFormat.APA_Coord:
                        return Resources.DataExchangeFormat_APACoordinate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.APA_Raw:
                        return Resources.DataExchangeFormat_APARaw;
                    case ObveDex.Mobile.DataExchange.ExportFormat.APA_Tsuikai:
                        return Resources.DataExchangeFormat_APATsuikai;
                    case ObveDex.Mobile.DataExchange.ExportFormat.CSV_Coord:
                        return Resources.DataExchangeFormat_CVSCoordinate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.CSV_CrossRoadCoord:
                        return Resources.DataExchangeFormat_CSVCrossRoadCoordinate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Coord:
                        return Resources.DataExchangeFormat_SIMACoordinate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CoordXSecMeasure:
                        return Resources.DataExchangeFormat_SIMACoordinateTSXMeasure;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadCoord:
                        return Resources.DataExchangeFormat_SIMARoadCoordinate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadResult:
                        return Resources.DataExchangeFormat_SIMARoadResult;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRaw:
                        return Resources.DataExchangeFormat_SIMAXMeasureRaw;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossResult:
                        return Resources.DataExchangeFormat_SIMAXMeasureResult;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Road:
                        return Resources.DataExchangeFormat_SIMARoad;
                    case ObveDex.Mobile.DataExchange.ExportFormat.XSections:
                        return Resources.DataExchangeFormat_FormMeasure;
                    case ObveDex.Mobile.DataExchange.ExportFormat.IntermediatePoint:
                        return Resources.DataExchangeFormat_FormIntermediate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.Bellerio_Raw:
                        return Resources.DataExchangeFormat_BellerioRaw;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SDR2x_Coord:
                        return Resources.DataExchangeFormat_SDR2xCoordinate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SDR2x_Raw:
                        return Resources.DataExchangeFormat_SDR2xRaw;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SDR33_Coord:
                        return Resources.DataExchangeFormat_SDR33Coordinate;
                    case ObveDex.Mobile.DataExchange.ExportFormat.SDR33_Raw:
                        return Resources.DataExchangeFormat_SDR33Raw;
                    case ObveDex.Mobile.DataExchange.ExportFormat.Log_HTML:
                        return Resources.DataExchangeFormat_LogHTML;
                    case ObveDex.Mobile.DataExchange.ExportFormat.RXL_Road:
                        return Resources.DataExchangeFormat_RXLRoad;
                    case ObveDex.Mobile.DataExchange.ExportFormat.GNSS_Ledger:
                        return Resources.DataExchangeformat_GNSSLedger;
                    default:
                        return String.Empty;
                }
            }

            /// <summary>
            /// Replaces this selector's items for the given export type, then selects the first
            /// entry. A null dataCenter or an unknown type leaves the list unchanged. The local
            /// stackList refers to this.StackList, so the Clear and Add calls in the helpers change
            /// the view's own list.
            /// </summary>
            public bool SetExportFormat(DataCenter dataCenter, ExportType exportType)
            {
                // Set export type
                if (dataCenter != null)
                {
                    var stackList = this.StackList;
                    switch (exportType)
                    {
                        case ExportType.Survey:
                            SetExportFormat_Survey(dataCenter.JobInfo, ref stackList);
                            SelectFirstStackList();
                            break;
                        case ExportType.Coordinate:
                            SetExportFormat_Coordinate(ref stackList);
                            SelectFirstStackList();
                            break;
                        case ExportType.RoadPlanData:
                            SetExportFormat_RoadPlan(ref stackList);
                            SelectFirstStackList();
                            break;
                        case ExportType.Log:
                            SetExportFormat_Log(ref stackList);
                            SelectFirstStackList();
                            break;
                        default:
                            break;
                    }
                }
                return false;
            }

            /// <summary>
            /// The survey list depends on the job type. NFB gets the main survey formats plus
            /// XSections; Muramasa gets the main formats only. Any other job type, or a null job,
            /// leaves the list untouched and returns false.
            /// </summary>
            private static bool SetExportFormat_Survey(JobInfo jobInfo, ref List<SelectItemData> stackList)
            {
                if ((stackList != null) && (jobInfo != null))
                {
                    switch (jobInfo.JobType)
                    {
                        case JobType.NFB:
                            if (SetExportFormat_SurveyMain(ref stackList))
                            {
                                // XSections is added only after the main list has been rebuilt, so
                                // it is always the last entry for NFB jobs.
                                stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.XSections));
                                return true;
                            }
                            break;
                        case JobType.Muramasa:
                            return SetExportFormat_SurveyMain(ref stackList);
                    }
                }
                return false;
            }

            /// <summary>
            /// Clears the list, then adds the raw and SIMA survey formats in a fixed order, so
            /// Bellerio_Raw is the entry selected first.
            /// </summary>
            private static bool SetExportFormat_SurveyMain(ref List<SelectItemData> stackList)
            {
                if (stackList != null)
                {
                    stackList.Clear();
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.Bellerio_Raw));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.APA_Raw));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CoordXSecMeasure));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadCoord));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRoadResult));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossRaw));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.SIMA_CrossResult));
                    // GNSS_Ledger is offered only when the package check passes.
                    if (AppPackageTool.CheckPackage(AppPackage.GNSS_Ledger))              // GNSS 帳票
                    {
                        stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.GNSS_Ledger));
                    }

                    return true;
                }
                return false;
            }

            /// <summary>
            /// Coordinate exports offer APA, CSV and SIMA coordinate formats, with APA first.
            /// </summary>
            private static bool SetExportFormat_Coordinate(ref List<SelectItemData> stackList)
            {
                if (stackList != null)
                {
                    stackList.Clear();
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.APA_Coord));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.CSV_Coord));
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Coord));
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Road plan exports offer only the SIMA road format.
            /// </summary>
            private static bool SetExportFormat_RoadPlan(ref List<SelectItemData> stackList)
            {
                if (stackList != null)
                {
                    stackList.Clear();
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.SIMA_Road));
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Log exports offer only HTML.
            /// </summary>
            private static bool SetExportFormat_Log(ref List<SelectItemData> stackList)
            {
                if (stackList != null)
                {
                    stackList.Clear();
                    stackList.Add(GetSelectItemData(ObveDex.Mobile.DataExchange.ExportFormat.Log_HTML));
                    return true;
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Export categories shown by View_ExportType. Their order matches the selector's item
        /// order.
        /// </summary>
        public enum ExportType
        {
            Survey,
            Coordinate,
            RoadPlanData,
            Log,
        }
    }

    #endregion
}
