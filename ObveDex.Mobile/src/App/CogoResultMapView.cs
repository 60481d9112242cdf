/*
 * Map view for Cogo results that passes drawing and layer deletion to the static CogoCaddraw
 * helper, keeping the coordinate-selection behaviour of its base class.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class CogoResultMapView : BaseCoordSelectMapView
    {

        public CogoResultMapView(DataCenter dataCenter, BaseLogicData data)
            : base(dataCenter)
        {
        }

        public void DrawMap(CadControl cadControl, CogoLogic cogoLogic, CogoAllLogic allData)
        {
            CogoCaddraw.DrawMap(cadControl, cogoLogic, allData);
        }

        public override void OnDeleteLayer(CadControl cadControl)
        {
            try
            {
                // Base cleanup runs first; an exception from either step is shown through MesBox
                // rather than thrown on.
                base.OnDeleteLayer(cadControl);
                CogoCaddraw.DeleteLayer(cadControl);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                // Yields null, not an empty list.
                return null;
            }
        }
    }
}
