/*
 * Edits the thickness and depth tolerances in FormCtrlPrmIO. Initialize lays out a thickness
 * header with lower, upper and horizontal-distance fields, then a depth header with lower and
 * upper fields. OnInitialzeView loads them from a fresh read, and DoWork saves them through a
 * read-modify-write so that the other form-control values held in the same object are written back
 * unchanged.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class AppSettFormCtrlLimit2View : BaseView
    {
        public AppSettFormCtrlLimit2View()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.AppSettTitle_FormCtrl;
            LayoutType = LayoutType.Setting;

            // This header and the depth header below are display rows only and carry no stored
            // value.
            var viewTitle1 = new ViewTitle() { TextMain = "厚さ許容範囲", IsGoneIcon = true };
            ViewList.Add(viewTitle1);

            // The thickness band spans -500 to 0 below and 0 to 500 above, the same shape the
            // height limits use on the other form-control screen.
            ViewTMin = new ViewDistance();
            {
                var view = ViewTMin;
                view.TextMain = "下限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = -500D;
                view.Max = 0D;
                view.Round = 1;
            }
            ViewList.Add(ViewTMin);
            ViewTMax = new ViewDistance();
            {
                var view = ViewTMax;
                view.TextMain = "上限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = 0D;
                view.Max = 500D;
                view.Round = 1;
            }
            ViewList.Add(ViewTMax);
            // The horizontal distance is non-negative and capped at 50.
            ViewHD = new ViewDistance();
            {
                var view = ViewHD;
                view.TextMain = "厚さ水平離れ";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = 0D;
                view.Max = 50D;
                view.Round = 1;
            }
            ViewList.Add(ViewHD);

            var viewTitle2 = new ViewTitle() { TextMain = "深さ許容範囲", IsGoneIcon = true };
            ViewList.Add(viewTitle2);

            ViewDMin = new ViewDistance();
            {
                var view = ViewDMin;
                view.TextMain = "下限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = -100D;
                view.Max = 0D;
                view.Round = 1;
            }
            ViewList.Add(ViewDMin);
            ViewDMax = new ViewDistance();
            {
                var view = ViewDMax;
                view.TextMain = "上限";
                view.IsGoneIcon = true;
                view.IsDspMilli = true;
                view.Min = 0D;
                view.Max = 100D;
                view.Round = 1;
            }

            ViewList.Add(ViewDMax);

        }

        public ViewDistance ViewTMin { get; private set; }
        public ViewDistance ViewTMax { get; private set; }
        public ViewDistance ViewHD { get; private set; }
        public ViewDistance ViewDMin { get; private set; }
        public ViewDistance ViewDMax { get; private set; }

        /// <summary>
        /// Five fields and five FormCtrlPrmIO values, matched one to one; the two title rows take
        /// no part.
        /// </summary>
        public override void OnInitialzeView()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                ViewTMin.Item = io.DiffThicknessLo;
                ViewTMax.Item = io.DiffThicknessHi;
                ViewHD.Item = io.DiffThicknessHD;
                ViewDMin.Item = io.DiffDepthLo;
                ViewDMax.Item = io.DiffDepthHi;
            }
        }

        /// <summary>
        /// Each field goes back to the same FormCtrlPrmIO property it was loaded from, after a
        /// fresh Read.
        /// </summary>
        public void DoWork()
        {
            var io = new FormCtrlPrmIO();
            io.Read();
            {
                io.DiffThicknessLo = ViewTMin.Item;
                io.DiffThicknessHi = ViewTMax.Item;
                io.DiffThicknessHD = ViewHD.Item;
                io.DiffDepthLo = ViewDMin.Item;
                io.DiffDepthHi = ViewDMax.Item;
            }
            io.Write();
        }


    }
}
