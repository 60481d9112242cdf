/*
 * Edits the point-name prefix used by the cross-section coordinate measurement. OnInitialzeView
 * creates and reads the XSecCoordMeasurePrmIO object, and DoWork writes it back, so DoWork depends
 * on OnInitialzeView having run first.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 応用設定 - XSecCrd RadialView
    /// </summary>
    public class AppSettXSectionView : BaseView
    {   
        /// <summary>
        /// Constructor
        /// </summary>
        public AppSettXSectionView()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = Properties.Resources.AppSettTitle_XSectionRadial;
            LayoutType = LayoutType.Setting;
            
			ViewPrefix = new ViewString();
			ViewPrefix.TextMain = Properties.Resources.CommonDetail_AddPointName;
			ViewPrefix.IsGoneIcon = true;
			
			ViewList.Add(ViewPrefix);
		}

        /// <summary>
        /// Set only in OnInitialzeView, and reused by DoWork so the same object is written back.
        /// </summary>
        private XSecCoordMeasurePrmIO XSecCoordMsrPrm { get; set; }
        
		//接頭記号
		public ViewString ViewPrefix { get; private set; }


		public override void OnInitialzeView()
        {
			XSecCoordMsrPrm = new XSecCoordMeasurePrmIO();
			XSecCoordMsrPrm.Read();
			
			ViewPrefix.Item = XSecCoordMsrPrm.AddString;
        }
        public void DoWork()
        {
			// Only AddString changes, so every other field keeps the value read in
			// OnInitialzeView.
			XSecCoordMsrPrm.AddString = ViewPrefix.Item;
			XSecCoordMsrPrm.Write();
        }
    }
}
