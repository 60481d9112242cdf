/*
 * Map view for the curve offset detail. It hands drawing and layer removal to CogoCaddraw, passing
 * the logic object given to the constructor. The base receives that object's DataCenter, so a null
 * argument fails there.
 */
using System.Collections.Generic;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class StakeoutCurveOffsetDetailMapView : BaseCoordSelectMapView
    {
        public StakeoutCurveOffsetDetailMapView(StakeoutCurveOffsetLogic input) : base(input.DataCenter)
        {
            Data = input;
        }

        private StakeoutCurveOffsetLogic Data { get; set; }
        public void DrawMap(CadControl cadControl)
        {
            CogoCaddraw.DrawMapCurveOffset(cadControl, Data);
        }
        /// <summary>
        /// Base cleanup runs first. An exception from either step is shown through MesBox instead
        /// of propagating.
        /// </summary>
        public override void OnDeleteLayer(CadControl cadControl)
        {
            try
            {
                base.OnDeleteLayer(cadControl);
                CogoCaddraw.DeleteLayer(cadControl);
            }
            catch (System.Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        public override List<SelectItemData> OptionMenuDatas
        {
            get
            {
                return null;
            }
        }
    }
}
