/*
 * Lists the coordinates in CoordList on the delete screen, one checkable row each, with the CAD
 * control hidden. UpdateViewItem then refreshes a single row's check image after that coordinate's
 * IsChecked flag changes.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    public class CoordDeleteListView : BaseDeleteCoordView
    {
        public CoordDeleteListView(DataCenter dataCenter)
            : base(dataCenter)
        { }

        public override void OnInitialzeView()
        {
            // The list form shows no drawing, so the CAD control is hidden as soon as the view
            // initializes.
            MapInfo.VisibleCadControl = false;
        }

        public override bool ReinitializeListView()
        {
            ViewList.Clear();
            ViewListTop.Clear();
            var list = CoordList;
            var coordinateResources = new CoordinateResources();
            foreach (var coord in list)
            {
                // A null coordinate still adds a null row, so row positions in ViewList keep
                // matching CoordList indexes.
                ViewObject viewObject = null;

                if (coord != null)
                {
                    viewObject = new ViewObject();
                    viewObject.SetData(coord, string.Empty);
                    viewObject.ImageItemMenu = ImageIconTool.ImageIconMore;
                    viewObject.TextMain = coord.PointCtrl.PointName;
                    var coordinate = new Coordinate(coord.tblCoordinateField.N, coord.tblCoordinateField.E, coord.tblCoordinateField.Z);
                    // The subtitle has two lines: the formatted N/E/Z text, then the point-type
                    // text.
                    viewObject.TextSub = ListTool.GetStringCoordinate(coordinate, coordinateResources) + System.Environment.NewLine + BaseCoordSelectListView.GetStringPointType(coord);
                    viewObject.ViewControlType = ViewControlType.ListView;
                    viewObject.Image = (coord.IsChecked) ? ImageIconTool.ImageIconCheckOn : ImageIconTool.ImageIconCheckOff;
                }

                ViewList.Add(viewObject);
            }

            return true;
        }

        public override bool UpdateViewItem(ViewObject item, DbCheckCoordinate coord)
        {
            // Returns false without changes when either argument is null.
            if (item == null || coord == null)
            {
                return false;
            }

            item.Image = (coord.IsChecked) ? ImageIconTool.ImageIconCheckOn : ImageIconTool.ImageIconCheckOff;
            return true;
        }
    }
}
