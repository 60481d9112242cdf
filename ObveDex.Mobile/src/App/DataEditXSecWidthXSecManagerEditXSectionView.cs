/*
 * Edits a cross section's name and cumulative distance as one tab. Picking a name in the inherited
 * selector can copy that section's cumulative distance into ViewAddDist. DoWork validates the
 * inputs and rejects a name already used by another section. It then fills the shared XMeasurePnts
 * through GetXMeasurePnts and either updates it (Edit) or adds it and writes a log record (New,
 * Next and any other mode). Every rejection shows a MesBox warning and returns false, and nothing
 * is written.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;


namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthXSecManagerEditXSectionView : BaseXSectionUserSelectView
    {
        public DataEditXSecWidthXSecManagerEditXSectionView(DataCenter dataCenter, XSecWidthManageData xSecManageData)
            : base(dataCenter)
        {
            XSecManageData = xSecManageData;
            Initialize(dataCenter);
        }

        private void Initialize(DataCenter dataCenter)
        {
            ViewTitle = Properties.Resources.RoadPlanXSection_Title;
            LayoutType = LayoutType.Setting;

            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            ViewXSectionName.SelectedChanged += new System.EventHandler(xSectionName_Changed);

            ViewAddDist = new ViewDistance();
            ViewAddDist.TextMain = Properties.Resources.CommonRoad_Cumulative;
            // Accepted cumulative distance range is -99999.99 to 999999.99.
            ViewAddDist.Min = -99999.99;
            ViewAddDist.Max = 999999.99;
            // DoWork calls WriteStack on this control before saving.
            ViewAddDist.StackPath = StackTool.GetStackPath(dataCenter, "XSecWidth\\" + "AddDist");
            ViewList.Add(ViewAddDist);
        }

        /// <summary>
        /// Does nothing without a current horizontal alignment (null or ID 0). The inherited
        /// CheckInputData can return null, false or true, and only true copies
        /// UserXSection.CumulativDist into the distance field. Exceptions are shown with
        /// ShowUnexpected rather than passed on.
        /// </summary>
        private void xSectionName_Changed(object sender, System.EventArgs e)
        {
            try
            {
                DataCenter dataCenter = this.DataCenter;

                if (dataCenter.Horizontal == null || dataCenter.Horizontal.HorizontalID == 0)
                {
                    return;
                }

                //入力データチェック
                bool? rtn = CheckInputData();
                if (rtn != null)
                {
                    //NGのみ処理を終了する。
                    if ((rtn == true))
                    {
                        ViewAddDist.Item = UserXSection.CumulativDist;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        private XSecWidthManageData XSecManageData { get; set; }

        public ViewDistance ViewAddDist { get; private set; }

        /// <summary>
        /// The popup offers only coordinate selection, and the option menu below is empty.
        /// </summary>
        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> popupMenu = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_ElementCoordSelect, PopupMenuItem.Select, ref popupMenu);
                return popupMenu;
            }
        }

        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                return new List<SelectItemData>();
            }
        }


        public static string TabName
        {
            get
            {
                return Properties.Resources.RoadManagerXSection_Name;
            }
        }

        public bool DoWork()
        {
            // The selected item is turned into a name by GetCenterName before validation.
            string xSectionName = GetCenterName(ViewXSectionName.Item);
            Distance addDist = ViewAddDist.Item;

            // WriteStack runs before any checks, so the entered distance is stored even when
            // DoWork then returns false.
            ViewAddDist.WriteStack();

            switch (XSecManageData.XSectionManageType)
            {
                case XSectionManageType.Edit:
                    return Edit_XSection(this.DataCenter, XSecManageData, xSectionName, addDist);
                case XSectionManageType.New:
                case XSectionManageType.Next:
                // Any mode other than Edit, including default, creates a new section.
                default:
                    return Create_XSection(this.DataCenter, XSecManageData, xSectionName, addDist);
            }
        }

        /// <summary>
        /// Order: input checks, then the name clash test against other IDs, then the update.
        /// UpdateToDB is reached only if both pass.
        /// </summary>
        private static bool Edit_XSection(DataCenter dataCenter, XSecWidthManageData xSecManageData, string xSectionName, Distance addDist)
        {
            if (!CheckInputData(xSectionName, addDist))
            {
                return false;
            }

            XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);
            if (!CheckSameXSection(xMeasureControl, xSectionName, xSecManageData.XMeasurePnts.XMeasurePntsID))
            {
                return false;
            }

            XMeasurePnts pnts = GetXMeasurePnts(dataCenter, xSecManageData, xSectionName, addDist);
            xMeasureControl.UpdateToDB(pnts);
            return true;
        }

        /// <summary>
        /// Passes when no section has this name, or when every section with it has this ID, so
        /// saving under its own name is allowed. For example, editing ID 4 as "A" fails with a
        /// warning if ID 6 is also named "A". A null control or an empty name returns false with no
        /// warning.
        /// </summary>
        private static bool CheckSameXSection(XMeasureControl xMeasureControl, string xSectionName, int xMeasurePntsID)
        {
            if (xMeasureControl != null && !string.IsNullOrEmpty(xSectionName))
            {
                List<XMeasurePnts> ptnts = xMeasureControl.SearchDbByName(xSectionName);
                if (Util.Find(ptnts, 0) != null)
                {
                    foreach (XMeasurePnts item in ptnts)
                    {
                        if (item.XMeasurePntsID != xMeasurePntsID)
                        {
                            MesBox.ShowWarning(Properties.Resources.CommonMessage_CumulativeSamePoint);
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The checks run in this order: empty name, forbidden characters, empty distance. The
        /// first one that fails shows its warning and stops.
        /// </summary>
        private static bool CheckInputData(string xSectionName, Distance addDist)
        {
            if (string.IsNullOrEmpty(xSectionName))
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_NoNumber);
                return false;
            }

            if (!CheckIllegalCharacters(xSectionName) )
            {
                MesBox.ShowWarning(Properties.Resources.CommonMessage_InvalidStringInput);
                return false;
            }

            if (addDist == Distance.DataEmpty)
            {
                MesBox.ShowWarning(Properties.Resources.RoadPlanMessage_InputCumulative);
                return false;
            }
            return true;
        }

        private static bool CheckIllegalCharacters(string xSextionName)
        {
            // The bracket is one character class, so each | is a literal pipe. A name containing a
            // backslash, pipe, asterisk, comma or question mark is rejected; "A,1" fails while
            // "A-1" passes.
            Match match = Regex.Match(xSextionName, @"[\\|*|,|?]");
            return !match.Success;
        }

        /// <summary>
        /// Same input checks as Edit, but any existing section with the name blocks creation. After
        /// AddToDB the new section is logged.
        /// </summary>
        private static bool Create_XSection(DataCenter dataCenter, XSecWidthManageData xSecManageData, string xSectionName, Distance addDist)
        {
            if (!CheckInputData(xSectionName, addDist))
            {
                return false;
            }

            XMeasureControl xMeasureControl = new XMeasureControl(dataCenter);
            if (!CheckSameXSection(xMeasureControl, xSectionName))
            {
                return false;
            }
            
            XMeasurePnts pnts = GetXMeasurePnts(dataCenter, xSecManageData, xSectionName, addDist);
            xMeasureControl.AddToDB(pnts);
            LogOutXMeasurePnts(dataCenter, pnts);
            return true;
        }

        /// <summary>
        /// Unlike the Edit overload, there is no ID to exclude, so any match is a clash.
        /// </summary>
        private static bool CheckSameXSection(XMeasureControl xMeasureControl, string xSectionName)
        {
            if (xMeasureControl != null && !string.IsNullOrEmpty(xSectionName))
            {
                List<XMeasurePnts> ptnts = xMeasureControl.SearchDbByName(xSectionName);

                if (Util.Find(ptnts, 0) != null)
                {
                    MesBox.ShowWarning(Properties.Resources.CommonMessage_CumulativeSamePoint);
                    return false;
                }
                return true;
            }
            return false;
        }        

        /// <summary>
        /// Logs the section together with the temperature and pressure currently stored in
        /// CorrectionPrmIO.
        /// </summary>
        private static void LogOutXMeasurePnts(DataCenter dataCenter, XMeasurePnts xMeasurePnts)
        {
            if (dataCenter != null && xMeasurePnts != null)
            {
                CorrectionPrmIO correctionPrmIO = new CorrectionPrmIO();
                correctionPrmIO.Read();

                LogRecord log = new LogRecord(dataCenter.LogWriter, dataCenter.CurrentStation);
                log.LogOutXMeasurePnts(xMeasurePnts, correctionPrmIO.Temperature, correctionPrmIO.Pressure);
            }
        }

        /// <summary>
        /// Changes and returns the very object held by xSecManageData rather than a copy, and
        /// returns null when it has none. CreateDate is reset to the current UTC time on every
        /// save, including edits.
        /// </summary>
        private static XMeasurePnts GetXMeasurePnts(DataCenter dataCenter, XSecWidthManageData xSecManageData, 
                                                    string xSectionName, Distance addDist)
        {
            XMeasurePnts xMeasurePntsBase = xSecManageData.XMeasurePnts;
            if (xMeasurePntsBase != null)
            {
                xMeasurePntsBase.Name = xSectionName;
                xMeasurePntsBase.CumulativeDist = addDist;
                xMeasurePntsBase.CreateDate = System.DateTime.UtcNow;

                XSecWidthEditParts xMeasureEditControl = new XSecWidthEditParts(dataCenter);

                //１点目の場合
                if (Util.Find(xMeasureEditControl.ReadXMeasurePnt(xMeasurePntsBase), 0) == null)
                {
                    xMeasurePntsBase.HeightType = 0;
                    xMeasurePntsBase.HeightInput = Distance.DataEmpty;
                    xMeasurePntsBase.SurveyDone = true;
                }
            }
            return xMeasurePntsBase;
        }

        /// <summary>
        /// Only Edit mode preloads the name and distance after base initialisation. New and Next
        /// keep the base defaults.
        /// </summary>
        public override void OnInitialzeView()
        {
            base.OnInitialzeView();

            if (XSecManageData.XSectionManageType == XSectionManageType.Edit)
            {
                ViewXSectionName.Item = XSecManageData.XMeasurePnts.Name;
                ViewAddDist.Item = XSecManageData.XMeasurePnts.CumulativeDist;
            }
        }
    }
}
