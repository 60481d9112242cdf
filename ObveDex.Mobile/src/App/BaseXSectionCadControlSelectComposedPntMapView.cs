/*
 * Base for map screens on the cross-section CAD control. It passes CadControl.Type.XSection to
 * BaseDetailMapView and exposes the cross section publicly. Each subclass handles selected CAD
 * entities, together with the mouse event, through OnSetEntitySelected, which returns a bool.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断図選択、構成点を表示する機能が付随するマップ画面基底クラス
    /// </summary>
    public abstract class BaseXSectionCadControlSelectComposedPntMapView : BaseDetailMapView
    {
        #region Public Property
        /// <summary>横断図</summary>
        public XSection XSection { get; set; }
        #endregion

        #region Construction
        public BaseXSectionCadControlSelectComposedPntMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter, data, Cad.CadControl.Type.XSection)
        {
        }
        #endregion

        #region Public Method
        public abstract bool OnSetEntitySelected(System.Collections.Generic.List<Cad.CadEntity> entList, Cad.MouseEventArgs me);
        #endregion
    }
}
