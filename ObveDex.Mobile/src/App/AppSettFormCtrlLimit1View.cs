/*
 * Edits the height-difference, width-difference, centre-line and cross-section tolerances stored
 * in FormCtrlPrmIO. Initialize builds two title rows and six distance fields. OnInitialzeView
 * fills the fields from a fresh read, and DoWork reads again, overwrites those six values and
 * writes. Each lower limit is capped at zero from above and each upper limit at zero from below,
 * so a lower bound can never be entered as positive.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class AppSettFormCtrlLimit1View : BaseView
    {
        public AppSettFormCtrlLimit1View()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.AppSettTitle_FormCtrl;
            LayoutType = LayoutType.Setting;

            // Title rows are headers only. They are not kept in properties and are never read or
            // saved; list order alone places them above their Lo/Hi pair.
            var viewTitle1 = new ViewTitle() { TextMain = "標高差", IsGoneIcon = true };
            ViewList.Add(viewTitle1);

            ViewHMin = new ViewDistance();
            {
                var view = ViewHMin;
                view.TextMain = "下限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                // The lower height limit runs from -500 to 0 and its pair in ViewHMax from 0 to
                // 500, so the tolerance band always contains zero.
                view.Min = -500D;
                view.Max = 0D;
                view.Round = 1;
            }
            ViewList.Add(ViewHMin);
            ViewHMax = new ViewDistance();
            {
                var view = ViewHMax;
                view.TextMain = "上限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = 0D;
                view.Max = 500D;
                view.Round = 1;
            }
            ViewList.Add(ViewHMax);

            var viewTitle2 = new ViewTitle() { TextMain = "幅員差", IsGoneIcon = true };
            ViewList.Add(viewTitle2);

            ViewWMin = new ViewDistance();
            {
                var view = ViewWMin;
                view.TextMain = "下限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = -100D;
                view.Max = 0D;
                view.Round = 1;
            }
            ViewList.Add(ViewWMin);
            ViewWMax = new ViewDistance();
            {
                var view = ViewWMax;
                view.TextMain = "上限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = 0D;
                view.Max = 100D;
                view.Round = 1;
            }
            ViewList.Add(ViewWMax);


            // The two fields after the width pair have no header and are plain non-negative
            // bounds: 0 to 500 and 0 to 100.
            ViewCL = new ViewDistance();
            {
                var view = ViewCL;
                view.TextMain = "CL離れ差";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = 0D;
                view.Max = 500D;
                view.Round = 1;
            }
            ViewList.Add(ViewCL);
            ViewCross = new ViewDistance();
            {
                var view = ViewCross;
                view.TextMain = "断面離れ";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = 0D;
                view.Max = 100D;
                view.Round = 1;
            }
            ViewList.Add(ViewCross);

        }

        /// <summary>
        /// The property order here differs from the screen order. What the user sees is set by the
        /// order of the ViewList.Add calls in Initialize.
        /// </summary>
        public ViewDistance ViewHMax { get; private set; }
        public ViewDistance ViewHMin { get; private set; }
        public ViewDistance ViewWMax { get; private set; }
        public ViewDistance ViewWMin { get; private set; }
        public ViewDistance ViewCL { get; private set; }
        public ViewDistance ViewCross { get; private set; }

        /// <summary>
        /// Maps each field to its FormCtrlPrmIO value. For example, ViewHMin shows DiffHeightLo and
        /// ViewCross shows DiffXSection, the same pairs DoWork writes back.
        /// </summary>
        public override void OnInitialzeView()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                ViewHMin.Item = io.DiffHeightLo;
                ViewHMax.Item = io.DiffHeightHi;
                ViewWMin.Item = io.DiffWidthLo;
                ViewWMax.Item = io.DiffWidthHi;
                ViewCL.Item = io.DiffCLLength;
                ViewCross.Item = io.DiffXSection;
            }
        }

        /// <summary>
        /// FormCtrlPrmIO is shared with the other form-control screens, so the read first keeps
        /// their values in the object, and this view replaces only its own six before Write.
        /// </summary>
        public void DoWork()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                io.DiffHeightLo = ViewHMin.Item;
                io.DiffHeightHi = ViewHMax.Item;
                io.DiffWidthLo = ViewWMin.Item;
                io.DiffWidthHi = ViewWMax.Item;
                io.DiffCLLength = ViewCL.Item;
                io.DiffXSection = ViewCross.Item;
            }
            io.Write();
        }


    }
}
