/*
 * Lists every recorded entry of one cross-section survey (backsight points, foresight points and
 * tape-offset pole entries) as selectable rows with a Detail/Edit/Delete popup. GetData reads all
 * entries through a new XSecWidthEditParts and keeps that object for later Delete calls. It hands
 * the entries to instance.Initialize, and AddListMain then builds rows from instance.ListAllData.
 * Among foresight rows, the one whose point has the highest ID gets a yellow icon. Delete does
 * nothing and returns false until GetData has run once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;


namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthDataManagerSurveyView : BaseListView
    {
        public DataEditXSecWidthDataManagerSurveyView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.DataEditSubMenuXSection_WLData;

            ViewListTop = new List<BaseViewObject>();
            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewXSectionName);
        }

        /// <summary>
        /// Replaced on each successful GetData. Delete forwards to this object, so a deletion goes
        /// through the same parts object that loaded the rows on screen.
        /// </summary>
        private XSecWidthEditParts XSecWidthEditParts { get; set; }
        public ViewDetail ViewXSectionName { get; private set; }

        /// <summary>
        /// Menu ids. PopupMenu adds them in the order Detail, Edit, Delete.
        /// </summary>
        public enum PopupMenuItem
        {
            Detail,
            Edit,
            Delete,
        }

        public override List<SelectItemData> PopupMenu
        {
            get
            {
                List<SelectItemData> popupMenu = new List<SelectItemData>();
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Detail, PopupMenuItem.Detail, ref popupMenu);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Edit, PopupMenuItem.Edit, ref popupMenu);
                SelectItemData.AddMenuItem(Properties.Resources.CommonMenuItem_Delete, PopupMenuItem.Delete, ref popupMenu);
                return popupMenu;
            }
        }

        /// <summary>
        /// Returns false when GetInstance yields null or the list is null. Otherwise it clears the
        /// list, reloads all entries, rebuilds the rows and updates the header name, then returns
        /// true.
        /// </summary>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            XSecWidthEditData instance = XSecWidthEditData.GetInstance(data);
            if (instance != null && viewList != null)
            {
                viewList.Clear();

                XSecWidthEditParts xSecWidthEditParts = new XSecWidthEditParts(instance.DataCenter);
                List<XSecAllData> listAllData = xSecWidthEditParts.ReadAllData(instance.XMeasurePnts);
                this.XSecWidthEditParts = xSecWidthEditParts;
                AddListMain(instance, listAllData, ref viewList);

                ViewXSectionName.TextData = instance.XMeasurePnts.Name;

                return true;
            }
            return false;
        }

        private static bool AddListMain(XSecWidthEditData instance, List<XSecAllData> listAllData, ref List<BaseViewObject> viewList)
        {
            // A null entry list leaves viewList empty, since GetData has already cleared it, and
            // still returns true. Rows are built from instance.ListAllData after Initialize has
            // been given the entries, not from the parameter directly.
            if (listAllData != null)
            {
                instance.Initialize(listAllData);

                // Computed once before the loop so that every foresight row is compared with the
                // same latest ID.
                int prevID = GetPrevPointID(instance.ListAllData);

                //リストビューに項目追加
                foreach (XSecAllData item in instance.ListAllData)
                {
                    // An entry with no measured point is treated as a tape offset, and its
                    // XMeasureTapeOffset is used instead.
                    if (item.XMeasurePnt != null)
                    {
                        // The backsight test comes first, so a backsight point always gets a BS
                        // row whatever its PointType is.
                        if (item.XMeasurePnt.BackSight)
                        {
                            ViewObject opj = AddList_XMsrSurvey_BS(item.XMeasurePnt, instance);
                            viewList.Add(opj);
                        }
                        else if (item.XMeasurePnt.PointType == 32)
                        {
                            // For PointType 32 the row name is the PointName of the raw record
                            // looked up by TSRawID, rather than the text from ToStringFW.
                            RawDataControl rawDataControl = new RawDataControl(instance.DataCenter);
                            TSRawData rawPntData = rawDataControl.SearchDB((int)item.XMeasurePnt.TSRawID);

                            ViewObject opj = AddList_XMsrSurvey_FW(item.XMeasurePnt, instance, rawPntData.PointName, prevID);
                            viewList.Add(opj);
                        }
                        else
                        {
                            // All other foresight points take their row name from ToStringFW
                            // applied to the point ID.
                            string name = instance.ToStringFW(item.XMeasurePnt.XMeasurePntID);
                            ViewObject opj = AddList_XMsrSurvey_FW(item.XMeasurePnt, instance, name, prevID);

                            viewList.Add(opj);
                        }
                    }
                    else
                    {
                        // Pole rows take their name from ToStringPole applied to the tape-offset
                        // ID.
                        string name = instance.ToStringPole(item.XMeasureTapeOffset.XSTapeOffsetID);
                        ViewObject opj = AddList_XMsrSurvey_Pole(item.XMeasureTapeOffset, name);
                        viewList.Add(opj);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the largest XMeasurePntID among non-backsight points, or 0 when the list is null
        /// or has none. For example, foresights 4 and 7 plus a backsight 9 give 7.
        /// </summary>
        private static int GetPrevPointID(List<XSecAllData> listAllData)
        {
            int prevID = 0;
            if (listAllData != null)
            {
                foreach (XSecAllData item in listAllData)
                {
                    if (item.XMeasurePnt != null && item.XMeasurePnt.XMeasurePntID > prevID)
                    {
                        if (!item.XMeasurePnt.BackSight)
                        {
                            prevID = item.XMeasurePnt.XMeasurePntID;
                        }
                    }
                }
            }
            return prevID;
        }

        /// <summary>
        /// The main text is ToStringBSRefPoint without the type, and the sub text joins the BS
        /// caption, the point-type caption and ToStringBSRefPoint with the type.
        /// </summary>
        private static ViewObject AddList_XMsrSurvey_BS(XMeasurePnt pnt, XSecWidthEditData xSecEditData)
        {
            ViewObject opj = new ViewObject();
            opj.ViewControlType = ViewControlType.ListView;
            opj.SetData(pnt, string.Empty);
            opj.TextMain = xSecEditData.ToStringBSRefPoint(pnt, false);
            opj.TextSub = string.Format("{0}:{1}:{2}", Properties.Resources.CommonCaption_BS
                , Properties.Resources.SurveyXSectionWidth_PointType, xSecEditData.ToStringBSRefPoint(pnt, true));
            opj.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);

            // The icon appears only for points with no ParentID; points with a parent get no
            // image.
            opj.Image = (pnt.ParentID == null) ? AppResources.GetImage(Resource.Drawable.Icon_CoordBM) : null;
            opj.IsGoneIcon = false;

            return opj;
        }

        /// <summary>
        /// The row's data carries both the point and pointName. The sub text joins the
        /// coordinate-type caption, the point-type caption and ToStringFW of the point.
        /// </summary>
        private static ViewObject AddList_XMsrSurvey_FW(XMeasurePnt pnt, XSecWidthEditData xSecEditData, string pointName, int prevID)
        {
            ViewObject opj = new ViewObject();
            opj.ViewControlType = ViewControlType.ListView;
            opj.SetData(pnt, pointName);

            opj.TextMain = pointName;
            opj.TextSub = string.Format("{0}:{1}:{2}",
                   Properties.Resources.CommonCoordType_SS, Properties.Resources.SurveyXSectionWidth_PointType, xSecEditData.ToStringFW(pnt));
            opj.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            // Type 16 gets the BM icon and every other type gets green. Yellow overrides either
            // one for the latest foresight: with prevID 7, point 7 of type 16 shows yellow.
            int resource = (pnt.PointType == 16) ? Resource.Drawable.Icon_CoordBM : Resource.Drawable.PointGreen;
            if (prevID == pnt.XMeasurePntID)
            {
                resource = Resource.Drawable.PointYellow;
            }
            opj.Image = AppResources.GetImage(resource);

            return opj;
        }

        /// <summary>
        /// Pole rows always have the same sub text and the observe icon. Only the name varies.
        /// </summary>
        private static ViewObject AddList_XMsrSurvey_Pole(XMeasureTapeOffset pole, string pointName)
        {
            ViewObject opj = new ViewObject();
            opj.ViewControlType = ViewControlType.ListView;
            opj.SetData(pole, pointName);

            opj.TextMain = pointName;
            opj.TextSub = string.Format("{0}:{1}", Properties.Resources.SurveyXSectionWidth_PointType,
                      Properties.Resources.SurveyXSectionWidth_PointTypePole);
            opj.ImageItemMenu = AppResources.GetImage(Resource.Drawable.Icon_More);
            opj.Image = AppResources.GetImage(Resource.Drawable.Icon_CoordObserve);

            return opj;
        }

        /// <summary>
        /// Reloads through GetData into the current list and assigns it back only on success.
        /// </summary>
        public bool ReInitializeListView()
        {
            List<BaseViewObject> viewList = ViewList;
            if (GetData(LogicData, ref viewList))
            {
                ViewList = viewList;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the list index and the section straight to the stored parts object. It returns
        /// false if GetData has never succeeded.
        /// </summary>
        public async Task<bool> Delete(int index, XMeasurePnts xMeasurePnts)
        {
            if (this.XSecWidthEditParts != null)
            {
                return await this.XSecWidthEditParts.Delete(index, xMeasurePnts);
            }
            return false;
        }
    }
}
