/*
 * Shows a map of the cross section taken from the given road data. The constructor hands that
 * section to the base map view and sets the title. Each draw event then stores the CAD control,
 * shows the section name at the top and draws the section onto the control.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System;
using Android.Graphics;

namespace ObveDex.Mobile.App
{
    /// <summary>
    ///     [データ編集]-[横断道路]-[横断アイテム作成]-[道路マップ] のビューです。
    /// </summary>
    public class DataEditXSecRoadDataManagerMapView : BaseXSecRoadMapView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter"></param>
        /// <param name="xSecRoadData"></param>
        /// <remarks></remarks>
        public DataEditXSecRoadDataManagerMapView(DataCenter dataCenter, XSecRoadData xSecRoadData) : base(dataCenter, null, xSecRoadData.GetXSection(), true)
        {
            ViewTitle = Properties.Resources.DataEditSubMenuXSection_RoadData;
        }

        /// <summary>
        ///     [OnCadControlDrawBase]のイベントの基本処理です。
        /// </summary>
        /// <param name="cadControl"></param>
        /// <remarks>
        /// </remarks>
        public override void OnCadControlDrawBase(CadControl cadControl)
        {
            try
            {
                CadControl = cadControl;

                // When there is no section, the top label is set to an empty string instead of
                // throwing.
                ViewTopitemName.TextData = XSection != null ? XSection.Name : string.Empty;

                XSecCadDrawTool.DrawElement(XSection, CadControl);
            }
            catch (Exception ex)
            {
                // Any exception during drawing is shown as an unexpected-error message instead of
                // escaping the draw event.
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
