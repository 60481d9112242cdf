/*
 * Edits the height, and in some layouts the width, of one cross-section measurement set.
 * OnInitialzeView classifies the set into ModeBM, ModeCL and RefHeightCL. Those flags choose the
 * label and whether ViewLength is shown or editable, and later decide which fields GetViewData
 * copies back. DoWork is the save path: it copies HeightInput (and possibly WidthInput) from the
 * views, recomputes HeightCenter through XSecWidthCalc and writes the set through
 * XMeasureControl.UpdateToDB. OnInitialzeView has to run before DoWork, because until then all
 * three flags are false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class DataEditXSecWidthDataEditHeightView : BaseView
    {
        private DataCenter DataCenter { get; set; }
        private XMeasurePnts XMeasurePnts { get; set; }
        /// <summary>
        /// Set together in OnInitialzeView from the stored point data. ModeBM and ModeCL choose the
        /// layout, and RefHeightCL only matters when both are false.
        /// </summary>
        private bool ModeBM { get; set; }
        private bool ModeCL { get; set; }
        private bool RefHeightCL { get; set; }

        public ViewDetail ViewXSectionName { get; private set; }
        public ViewDistance ViewHeightInput { get; private set; }
        public ViewDistance ViewLength { get; private set; }

        public DataEditXSecWidthDataEditHeightView(DataCenter dataCenter, XMeasurePnts data)
        {
            DataCenter  = dataCenter;
            XMeasurePnts = data;

            Initialize();
        }

        private void Initialize()
        {
            ViewList   = new List<BaseViewObject>();
            ViewTitle  = Resources.DataEditXSecWidth_MenuItemEditHeight;
            LayoutType = LayoutType.Normal;

            ViewListTop = new List<BaseViewObject>();

            ViewXSectionName          = new ViewDetail();
            ViewXSectionName.TextMain = Resources.CommonRoad_XSectionName;
            ViewListTop.Add(ViewXSectionName);

            ViewHeightInput     = new ViewDistance();
            // Height accepts -9999.99 to 99999.99, a higher upper bound than the length field's
            // 9999.99. AcceptEmpty lets either field be left blank.
            ViewHeightInput.Min = (Distance)(-9999.99);
            ViewHeightInput.Max = (Distance)99999.99;
            ViewHeightInput.AcceptEmpty = true;
            ViewList.Add(ViewHeightInput);

            ViewLength     = new ViewDistance();
            ViewLength.Min = (Distance)(-9999.99);
            ViewLength.Max = (Distance)9999.99;
            ViewLength.AcceptEmpty = true;
            ViewList.Add(ViewLength);
        }

        public void DoWork()
        {
            var data = XMeasurePnts;

            // The view values are copied into the set before UpdateToDB, so every save also stores
            // a freshly computed HeightCenter.
            GetViewData(ref data);

            var control = new XMeasureControl(DataCenter);
            control.UpdateToDB(data);
        }

        private void GetViewData( ref XMeasurePnts xMeasurePnts)
        {
            if(xMeasurePnts != null)
            {
                // HeightInput is assigned before the centre height is computed, because every
                // branch of XSecWidthCalc.GetHeightCenter starts from HeightInput.
                xMeasurePnts.HeightInput = ViewHeightInput.Item;

                var calc = new XSecWidthCalc(DataCenter);
                xMeasurePnts.HeightCenter = (double)calc.GetHeightCenter(XMeasurePnts);

                // Width is written back only when the width layout is shown, that is in benchmark
                // mode or when the height is referenced away from the centre line; in the centre
                // modes ViewLength is hidden and must not overwrite WidthInput.
                if (ModeCL == false && (ModeBM == true || RefHeightCL == false))
                {
                    // A disabled ViewLength only displays the measured Width (see
                    // SetViewData_Width), so copying it would store that value as WidthInput. A
                    // hidden one has no value to copy.
                    if(ViewLength.Enabled == true && ViewLength.Visible == true)
                    {
                        xMeasurePnts.WidthInput = ViewLength.Item;
                    }
                }
            }
        }

        public override void OnInitialzeView()
        {
            // IsRefPosCenter is true whenever IsStartPosCenter is, so RefHeightCL only adds the
            // WidthCenter case.
            ModeBM    = IsBenchMark(DataCenter, XMeasurePnts);
            ModeCL    = IsStartPosCenter(XMeasurePnts);
            RefHeightCL = IsRefPosCenter(XMeasurePnts);

            SetViewDataMain(XMeasurePnts, ModeBM, ModeCL, RefHeightCL);

            ViewXSectionName.TextData = XMeasurePnts != null ? XMeasurePnts.Name : String.Empty;
        }

        /// <summary>
        /// True when the set has at least two child points and the first one is not a backsight and
        /// has PointType BM. XSecWidthCalc.GetHeightCenter applies the same first-point test to
        /// choose its BM branch.
        /// </summary>
        private static bool IsBenchMark(DataCenter dataCenter, XMeasurePnts xMeasurePnts)
        {
            if(dataCenter != null && xMeasurePnts != null)
            {
                var control = new XMeasureControl(dataCenter);
                var list = control.SearchDbByParentID(xMeasurePnts.XMeasurePntsID, null); 
                if(list != null && 2 <= list.Count)
                {
                    if( list[0].BackSight == false &&
                        list[0].PointType == (int)XMeasureControl.PointType.BM)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only HeightType values BMWidth (3), WidthCenter (2) and WidthWidth (1) count as not
        /// starting at the centre. Any other value, such as Center (30), returns true, and a null
        /// set returns false.
        /// </summary>
        private static bool IsStartPosCenter(XMeasurePnts xMeasurePnts)
        {
            if(xMeasurePnts != null)
            {
                if(xMeasurePnts.HeightType == XSecWidthCalc.BMWidth)
                {
                    return false;
                }
                else if(xMeasurePnts.HeightType == XSecWidthCalc.WidthCenter)
                {
                    return false;
                }
                else if(xMeasurePnts.HeightType == XSecWidthCalc.WidthWidth)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True for every type that starts at the centre and for WidthCenter. WidthWidth and
        /// BMWidth give false.
        /// </summary>
        private static bool IsRefPosCenter(XMeasurePnts xMeasurePnts)
        {
            if(IsStartPosCenter(xMeasurePnts))
            {
                return true;
            }
            if(xMeasurePnts.HeightType == XSecWidthCalc.WidthCenter)
            {
                return true;
            }
            if(xMeasurePnts.HeightType == XSecWidthCalc.WidthWidth)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// When ModeBM is set, the BM label is used and ModeCL picks the centre or width layout.
        /// Without ModeBM, either ModeCL or RefHeightCL gives the centre layout with the CL label;
        /// otherwise the width layout is used. Example: HeightType WidthCenter with no BM point
        /// gives ModeCL false and RefHeightCL true, so only the height field is shown.
        /// </summary>
        private void SetViewDataMain(XMeasurePnts xMeasurePnts, bool modeBM, bool modeCL, bool refHeightCL)
        {
            if(modeBM)
            {
                if(modeCL)
                {
                    SetViewData_Center(xMeasurePnts, Resources.DataEditXSecWidth_EditHeightBM);
                }
                else
                {
                    SetViewData_Width(xMeasurePnts, Resources.DataEditXSecWidth_EditHeightBM);
                }
            }
            else
            {
                if(modeCL)
                {
                    SetViewData_Center(xMeasurePnts, Resources.DataEditXSecWidth_EditHeigthCL);
                }
                else
                {
                    if(refHeightCL)
                    {
                        SetViewData_Center(xMeasurePnts, Resources.DataEditXSecWidth_EditHeigthCL);
                    }
                    else
                    {
                        SetViewData_Width(xMeasurePnts, Resources.DataEditXSecWidth_EditHeightWidth);
                    }
                }
            }
        }

        /// <summary>
        /// Centre layout edits only the height. Hiding ViewLength also stops GetViewData from
        /// writing WidthInput.
        /// </summary>
        private void SetViewData_Center(XMeasurePnts xMeasurePnts, string input)
        {
            ViewHeightInput.TextMain = input;
            ViewHeightInput.Item     = xMeasurePnts.HeightInput;
            ViewLength.Visible       = false;
        }

        private void SetViewData_Width(XMeasurePnts xMeasurePnts, string input)
        {
            ViewHeightInput.TextMain = input;
            ViewHeightInput.Item     = xMeasurePnts.HeightInput;
            ViewLength.TextMain = Resources.DataEditXSecWidth_EditLengthWidth;
            // With no measured Width the length field is hidden. Otherwise an entered WidthInput
            // is shown editable, and a missing one shows the measured Width read-only. For
            // example, Width 3.250 with an empty WidthInput displays 3.250 disabled and leaves
            // WidthInput empty on save.
            if(xMeasurePnts.Width == Distance.DataEmpty)
            {
                ViewLength.Visible = false;
            }
            else
            {
                if(xMeasurePnts.WidthInput != Distance.DataEmpty)
                {
                    ViewLength.Enabled = true;
                    ViewLength.Item = xMeasurePnts.WidthInput;
                }
                else
                {
                    ViewLength.Enabled = false;
                    ViewLength.Item = xMeasurePnts.Width;
                }
            }
        }
    }
}
