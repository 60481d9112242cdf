/*
 * Lists the stakeout points held by StakeoutCornerLogic, one row per StakeoutInfo. Each row shows
 * the point name and its target coordinate, plus a second line with the difference once raw
 * observation data exists. The icon is green for measured points and red otherwise.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using ObveDex.Mobile.App.Properties;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Common.Calculation;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 路線情報選択リストビュー
    /// </summary>
    public class StakeoutCornerPointSelectListView : BaseCoordSelectListView
    {
        private StakeoutCornerLogic Data { get; set; }

        public StakeoutCornerPointSelectListView( DataCenter dataCenter, StakeoutCornerLogic data )
            : base( dataCenter )
        {
            this.Data = data;
            SearchPointType = CoordSelectModule.Type.AllPoint;
        }

        public override void OnInitialzeView()
        {
            var list = ViewList;
            // The view's list is cleared even when there are no stakeout infos; it is reassigned
            // only when rebuilding succeeds.
            if( ReinitializeListViewMain( Data.StakeoutInfos, ref list ) )
            {
                ViewList = list;
            }
        }

        internal static bool ReinitializeListViewMain( List<StakeoutInfo> stakeoutInfos, ref List<BaseViewObject> viewList )
        {
            if( null != viewList )
            {
                viewList.Clear();
            }

            // With null stakeout infos this returns false and leaves the list empty; null entries
            // are skipped.
            if( null != stakeoutInfos )
            {
                // One CoordinateResources instance is shared by the formatting of every row.
                var prm = new CoordinateResources();

                foreach( var item in stakeoutInfos )
                {
                    var viewItem = StakeoutInfoToViewObject( item, prm );
                    if( null != viewItem )
                    {
                        viewList.Add( viewItem );
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// A point counts as measured when its raw data is present and not empty.
        /// </summary>
        internal static bool IsMeasured( BaseRawData rawData )
        {
            if( null == rawData )
            {
                return false;
            }
            return ( false == RawDataTool.IsEmpty( rawData ) );
        }

        internal static ViewObject StakeoutInfoToViewObject( StakeoutInfo item, CoordinateResources prm )
        {
            ViewObject result = null;
            if( null != item )
            {
                result = new ViewObject();
                result.SetData( item, string.Empty );
                result.TextMain = item.TargetCoordinate.PointName;
                result.TextSub = ToStringCoordinate( item, prm );
                result.ViewControlType = ViewControlType.ListView;

                int imageID = IsMeasured( item.RawData ) ? Resource.Drawable.PointGreen : Resource.Drawable.PointRed;
                result.Image = AppResources.GetImage( imageID );
            }
            return result;
        }

        private static string ToStringCoordinate( StakeoutInfo item, CoordinateResources prm )
        {
            string text = ListTool.GetStringCoordinate( item.TargetCoordinate.Coordinate, prm );
            if( IsMeasured( item.RawData ) )
            {
                string diffText = ListTool.GetStringCoordinateDiff( item.CalcDiffCoordinate(), prm );
                // Measured points get two lines, the coordinate and then the difference from
                // CalcDiffCoordinate, joined by CR LF.
                text = string.Format( "{0}\r\n{1}", text, diffText );
            }
            return text;
        }

        protected override string ToStringCoordinate( BaseCoordSelectListView.CoordinateAllList item, CoordinateResources prm )
        {
            // Rows here are built by StakeoutInfoToViewObject through the StakeoutInfo overload,
            // so this base overload returns an empty string.
            return string.Empty;
        }
    }
}
