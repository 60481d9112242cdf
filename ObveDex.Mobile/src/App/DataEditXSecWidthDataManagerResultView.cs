/*
 * Shows the calculated width results for one cross section as a read-only list. GetData passes the
 * section's measured points to XSecWidthCalc. AddListMain turns each result into a two-column row
 * headed by the point name. The section name goes into a single header row kept in ViewListTop.
 * ReInitializeListView reruns GetData over the current ViewList to rebuild the rows from the
 * latest data.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;


namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthDataManagerResultView : BaseListView
    {
        public DataEditXSecWidthDataManagerResultView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data)
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.DataEditSubMenuXSection_WLData;
            LayoutType = LayoutType.Setting;

            ViewListTop = new List<BaseViewObject>();
            ViewXSectionName = new ViewDetail();
            ViewXSectionName.TextMain = Properties.Resources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewXSectionName);
        }

        public ViewDetail ViewXSectionName { get; private set; }

        /// <summary>
        /// Returns false and leaves the list alone when XSecWidthEditData.GetInstance yields null
        /// or the list is null. Otherwise it clears the list, refills it and updates the header
        /// name, and it returns true even when the calculation produced no rows.
        /// </summary>
        protected override bool GetData(BaseLogicData data, ref List<BaseViewObject> viewList)
        {
            XSecWidthEditData instance = XSecWidthEditData.GetInstance(data);
            if (instance != null && viewList != null)
            {
                viewList.Clear();
                AddListMain(instance, ref viewList);

                ViewXSectionName.TextData = instance.XMeasurePnts.Name;

                return true;
            }
            return false;
        }

        private static bool AddListMain(XSecWidthEditData instance, ref List<BaseViewObject> viewList)
        {
            XSecWidthCalc xSecWidthCalc = new XSecWidthCalc(instance.DataCenter);
            List<XMsrResult> xSecList = new List<XMsrResult>();

            xSecList = xSecWidthCalc.CalcXSec(instance.XMeasurePnts);

            if (xSecList != null)
            {
                //リストビューに項目追加
                foreach (XMsrResult xSec in xSecList)
                {
                    string systemValue = string.Empty;

                    // With a stake height there are four lines, and the third is ground height
                    // plus stake height: for example Height 1.20 and HeightStake 0.30 show 1.50.
                    // Without one, the third line repeats the ground height, so the row still has
                    // three lines.
                    if (xSec.HeightStake != Distance.DataEmpty)
                    {
                        // Each label:value pair sits on its own line, separated by \r\n, inside
                        // the value column.
                        systemValue = string.Format("{0}:{1}\r\n{2}:{3}\r\n{4}:{5}\r\n{6}:{7}",
                            Properties.Resources.RoadRef_Width, AppResources.ToString(xSec.Length),
                            Properties.Resources.DataEditXSecWidth_DetailHeightgrnd, AppResources.ToString(xSec.Height),
                            Properties.Resources.DataEditXSecWidth_DetailHgtStake, AppResources.ToString(xSec.Height + xSec.HeightStake),
                            Properties.Resources.DataEditXSecWidth_DetailStakeHeight, AppResources.ToString(xSec.HeightStake));
                    }
                    else
                    {
                        systemValue = string.Format("{0}:{1}\r\n{2}:{3}\r\n{4}:{5}",
                            Properties.Resources.RoadRef_Width, AppResources.ToString(xSec.Length),
                            Properties.Resources.DataEditXSecWidth_DetailHeightgrnd, AppResources.ToString(xSec.Height),
                            Properties.Resources.DataEditXSecWidth_DetailHgtStake, AppResources.ToString(xSec.Height));
                    }


                    ViewDetail detail = new ViewDetail(xSec.PointName, systemValue);

                    // Sets the relative weights of the name column and the value column, 2 to 4.
                    detail.TextMainWeight = 2f;
                    detail.TextDataWeight = 4f;
                    viewList.Add(detail);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the current ViewList so that GetData clears and refills that same list object. It
        /// is assigned back only when GetData succeeds.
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
    }
}
