/*
 * Edits slope-length tolerances in FormCtrlPrmIO for cut and fill, split into slopes shorter than
 * 5 m and slopes of 5 m or more. Short slopes use absolute distance fields and long slopes use
 * percentage fields. OnInitialzeView loads all four from a fresh read, and DoWork saves them
 * through the same read-modify-write used by the other form-control screens.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class AppSettFormCtrlSlopeLengthView : BaseView
    {
        public AppSettFormCtrlSlopeLengthView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.AppSettTitle_FormCtrl;
            LayoutType = LayoutType.Setting;

            // Headers only. The split they describe is not checked here; each field simply holds
            // its own stored value.
            var viewTitle1 = new ViewTitle() { TextMain = "法長5m未満", IsGoneIcon = true };
            ViewList.Add(viewTitle1);

            // The short-slope limits are negative-only, from -200 to 0 for cut and -100 to 0 for
            // fill, rounded to whole units.
            ViewLessCut = new ViewDistance();
            {
                var view = ViewLessCut;
                view.TextMain = "切土";
                view.IsDspMilli = true;
                view.Round = 1;
                view.Min = -200D;
                view.Max = 0D;
            }
            ViewList.Add(ViewLessCut);
            ViewLessFill = new ViewDistance();
            {
                var view = ViewLessFill;
                view.TextMain = "盛土";
                view.IsDspMilli = true;
                view.Round = 1;
                view.Min = -100D;
                view.Max = 0D;
            }
            ViewList.Add(ViewLessFill);

            var viewTitle2 = new ViewTitle() { TextMain = "法長5m以上", IsGoneIcon = true };
            ViewList.Add(viewTitle2);

            // The long-slope limits show a % unit with a 0.001 rounding step instead of 1, and are
            // bounded from -4 to 0 for cut and -2 to 0 for fill.
            ViewOverCut = new ViewDistance();
            {
                var view = ViewOverCut;
                view.TextMain = "切土(法長の)";
                view.UnitString = "%";
                view.Round = 0.001;
                view.Min = -4D;
                view.Max = 0D;
            }
            ViewList.Add(ViewOverCut);
            ViewOverFill = new ViewDistance();
            {
                var view = ViewOverFill;
                view.TextMain = "盛土(法長の)";
                view.UnitString = "%";
                view.Round = 0.001;
                view.Min = -2D;
                view.Max = 0D;
            }
            ViewList.Add(ViewOverFill);
        }

        public ViewDistance ViewLessCut { get; private set; }
        public ViewDistance ViewLessFill { get; private set; }
        public ViewDistance ViewOverCut { get; private set; }
        public ViewDistance ViewOverFill { get; private set; }

        public override void OnInitialzeView()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                ViewLessCut.Item = io.DiffLengthLessCut;
                ViewLessFill.Item = io.DiffLengthLessFill;
                ViewOverCut.Item = io.DiffLengthOverCut;
                ViewOverFill.Item = io.DiffLengthOverFill;
            }
            
        }

        /// <summary>
        /// Only the four slope-length values change; the rest of FormCtrlPrmIO goes back out as
        /// Read loaded it.
        /// </summary>
        public void DoWork()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                io.DiffLengthLessCut = ViewLessCut.Item;
                io.DiffLengthLessFill = ViewLessFill.Item;
                io.DiffLengthOverCut = ViewOverCut.Item;
                io.DiffLengthOverFill = ViewOverFill.Item;
            }
            io.Write();
        }


    }
}
