/*
 * Shows one switch that turns scale-factor calculation on or off, stored as IsCalcCorrectionScale
 * in CorrectionPrmIO rather than in the form-control parameters that the other form-control
 * screens use.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class AppSettFormCtrlSiteView : BaseView
    {
        public AppSettFormCtrlSiteView()
        {
            Initialize();
        }

        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();
            ViewTitle = Properties.Resources.AppSettTitle_FormCtrl;
            LayoutType = LayoutType.Setting;

            ViewCalc = new ViewBool();
            {
                var view = ViewCalc;
                view.TextMain = "縮尺係数を計算する";
                view.IsGoneIcon = true;
            }
            ViewList.Add(ViewCalc);
        }

        public ViewBool ViewCalc { get; private set; }
        

        public override void OnInitialzeView()
        {
            var io = new CorrectionPrmIO();
            io.Read();
            ViewCalc.Item = io.IsCalcCorrectionScale;
        }

        /// <summary>
        /// Reads before setting the flag, so that every other CorrectionPrmIO value is written back
        /// as loaded.
        /// </summary>
        public void DoWork()
        {
            var io = new CorrectionPrmIO();
            io.Read();
            io.IsCalcCorrectionScale = ViewCalc.Item;
            io.Write();
        }


    }
}
