/*
 * Lists the current station's setup for display. The constructor stores the station and an empty
 * view list, and OnInitialzeView rebuilds that list on each call through AddListCoordInst. The
 * rows shown depend on whether setup is done and whether the instrument coordinate has an
 * elevation.
 */
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App {

    /// <summary>
    /// 器械点設置の表示
    /// </summary>
    public class StationCurrentDetailView : BaseView {
        /// <summary> 初期化不要</summary>
        StationCurrentDetailView() {
        }

        /// <summary>コンストラクタ</summary>
        /// <param name="station">The station.</param>
        public StationCurrentDetailView(Station station) {
            Station = station;
            ViewList = new System.Collections.Generic.List<BaseViewObject>();
            ViewTitle = Resources.StationSbuMenu_StationInfo;
        }

        /// <summary>Stations the specified station.</summary>
        /// <returns></returns>
        private Station Station { get; set; }

        /// <summary>Ons the initialze view.</summary>
        /// <returns></returns>
        public override void OnInitialzeView() {
            // With no station, the list is left as built.
            if (Station != null) {
                CoordinateResources coordResources = new CoordinateResources();
                System.Collections.Generic.List<BaseViewObject> viewDetai = ViewList;
                AddListCoordInst(Station, coordResources, ref viewDetai);
            }
        }

        /// <summary>
        /// 測量済み情報の表示
        /// </summary>
        /// <param name="station"></param>
        /// <param name="coordResources"></param>
        /// <param name="viewDetai"></param>
        /// <returns></returns>
        private bool AddListCoordInst(Station station, CoordinateResources coordResources, ref System.Collections.Generic.List<BaseViewObject> viewDetai) {
            // An existing list is cleared and reused, so repeated calls do not accumulate rows.
            // The station must not be null, which OnInitialzeView checks first.
            if (coordResources != null) {
                if (viewDetai == null) {
                    viewDetai = new System.Collections.Generic.List<BaseViewObject>();
                } else {
                    viewDetai.Clear();
                }
                // A set-up station shows its name and coordinates; the instrument height row
                // appears only when Z is present, since the 2D branch has no height row.
                if (station.SetupDone) {
                    ListTool.AddList(Resources.StationDetail_StationName, station.InstrumentName, ref viewDetai);
                    if (station.InstrumentCoordinate.Z != Distance.DataEmpty) {
                        ListTool.AddListVertical3D(station.InstrumentCoordinate, coordResources, ref viewDetai);
                        if (!string.IsNullOrEmpty(station.BackSightName)) {
                            ListTool.AddList(Resources.StationDetail_BSName, station.BackSightName, ref viewDetai);
                        }
                        if (station.BackSightAngle != Angle.DataEmpty) {
                            ListTool.AddList(Resources.StationDetail_BSAngle, station.BackSightAngle, ref viewDetai);
                        }
                        // The instrument height is listed even when it is empty.
                        ListTool.AddList(Resources.StationDetail_Height_HI, station.InstrumentHeight, ref viewDetai);
                    } else {
                        ListTool.AddListVertical2D(station.InstrumentCoordinate, coordResources, ref viewDetai);
                        if (!string.IsNullOrEmpty(station.BackSightName)) {
                            ListTool.AddList(Resources.StationDetail_BSName, station.BackSightName, ref viewDetai);
                        }
                        if (station.BackSightAngle != Angle.DataEmpty) {
                            ListTool.AddList(Resources.StationDetail_BSAngle, station.BackSightAngle, ref viewDetai);
                        }
                    }
                } else {
                    // A station not yet set up still gets the full row layout, with an empty name,
                    // coordinate, backsight angle and height.
                    ListTool.AddList(Resources.StationDetail_StationName, string.Empty, ref viewDetai);
                    ListTool.AddListVertical3D(new SurveyCoordinate(), coordResources, ref viewDetai);
                    ListTool.AddList(Resources.StationDetail_BSAngle, Angle.DataEmpty, ref viewDetai);
                    ListTool.AddList(Resources.StationDetail_Height_HI, Distance.DataEmpty, ref viewDetai);
                }
                return true;
            }
            return false;
        }
    }
}
