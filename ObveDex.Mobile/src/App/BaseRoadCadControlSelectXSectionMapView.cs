/*
 * Base for map screens on the road CAD control. It passes CadControl.Type.Road to
 * BaseDetailMapView and takes the map's popup menu from GetPopupMenuMap_RotateScalePointName,
 * evaluated on every read. Subclasses keep the chosen cross section in XSection.
 */
using ObveDex.Mobile.Common;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 道路、横断図選択する機能が付随するマップ画面基底クラス
    /// </summary>
    public abstract class BaseRoadCadControlSelectXSectionMapView : BaseDetailMapView
    {
        #region Protected Property
        /// <summary>横断図</summary>
        protected XSection XSection { get; set; }
        #endregion

        #region Public Property
        /// <summary>マップビューのポップアップメニュー</summary>
        public override List<SelectItemData> PopupMenuMap => GetPopupMenuMap_RotateScalePointName();
        #endregion

        #region Construction
        public BaseRoadCadControlSelectXSectionMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data, Cad.CadControl.Type.Road)
        {
        }
        #endregion
    }
}
