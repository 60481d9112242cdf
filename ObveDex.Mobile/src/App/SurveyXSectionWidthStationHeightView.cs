/*
 * Drives the screen where the user picks the elevation reference coordinate and its type (center,
 * width or benchmark) for a cross-section width survey. OnInitialzeView restores the type saved in
 * the same settings file that the backsight screen uses. OnGetViewData saves the type, stores the
 * chosen coordinate on the measurement data and shows its height. DoWork validates the coordinate,
 * writes station data, resets the benchmark point, records the reference type, and returns
 * BenchMark or Success to choose the next screen.
 */
using System.Collections.Generic;


using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 横断計測(路芯及び法位置)標高認識設定画面
    /// </summary>
    public class SurveyXSectionWidthStationHeightView : BaseReferencePositionView
    {
        /// <summary>
        /// 計測データ
        /// </summary>
        private XSecWidthData Data { get; set; }
        /// <summary>
        /// Keeps the caller's measurement data, which DoWork and OnGetViewData modify directly.
        /// </summary>
        public SurveyXSectionWidthStationHeightView( XSecWidthData xSecData )
        {
            Data = xSecData;

            Initialize();
        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            ViewList = new List<BaseViewObject>();

            ViewTitle = ( Properties.Resources.MainMenu_StationSetup );
            LayoutType = LayoutType.Normal;

            ViewListTop = new List<BaseViewObject>();
            ViewXSectionName = new ViewDetail { TextMain = ( Properties.Resources.CommonRoad_XSectionName ) };
            ViewListTop.Add( ViewXSectionName );

            // The coordinate picked here is validated in DoWork and copied onto the data in
            // GetViewData.
            ViewHeightRefPoint = new ViewSurveyCoordinate { TextMain = ( Properties.Resources.SurveyXSectionWidth_HeightRefCoord ) };
            ViewList.Add( ViewHeightRefPoint );

            ViewHeightRefPointType = new View_HeightRefPointType { TextMain = ( Properties.Resources.SurveyXSectionWidth_HeightRefCoordType ) };
            ViewList.Add( ViewHeightRefPointType );

            // Display only: it is filled from the chosen coordinate's Z in GetViewData.
            ViewHeight = new ViewDistance { TextMain = ( Properties.Resources.DataEditXSecWidth_DetailHgtStake ), ReadOnly = true };
            ViewList.Add( ViewHeight );
        }

        //---------------------------------------------------------------------
        // コントロール
        //---------------------------------------------------------------------
        #region コントロール
        public ViewDetail ViewXSectionName { get; private set; }
        public View_HeightRefPointType ViewHeightRefPointType { get; private set; }
        public ViewSurveyCoordinate ViewHeightRefPoint { get; private set; }
        public ViewDistance ViewHeight { get; private set; }
        #endregion

        //---------------------------------------------------------------------
        // 処理
        //---------------------------------------------------------------------
        #region 処理
        /// <summary>
        /// 処理
        /// </summary>
        /// <returns></returns>
        public HeightPageResult DoWork()
        {
            // An invalid coordinate stops DoWork before any data is changed. The warning has
            // already been shown inside CheckInputData.
            if ( CheckInputData( ViewHeightRefPoint.Item ) == false )
            {
                return HeightPageResult.Error;
            }

            // 計測データをセット
            Data.SetStationData();

            // 標高参照基準点の点情報の初期化
            Data.InitXMeasurePntBM();

            // 標高参照点種別
            Data.XSectionHeightRefPoint = ViewHeightRefPointType.Item;

            // 横断計測(路芯及び法位置)標高認識設定画面で選択した標高参照点種別が基準点の場合
            if ( ViewHeightRefPointType.Item == XSectionHeightRefPoint.Benchmark )
            {
                // Benchmark is the only type with its own result. Center and Width both return
                // Success.
                return HeightPageResult.BenchMark;
            }

            return HeightPageResult.Success;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <param name="coord">COORD_Table</param>
        /// <returns>入力チェック結果(true:チェックOK/false:チェックNG)</returns>
        private static bool CheckInputData( SurveyCoordinate coord )
        {
            // The null test runs first, so PointName is read only from an existing coordinate. A
            // missing or unnamed point gets the generic input warning.
            if ( coord == null
                || coord.PointName == string.Empty )
            {
                MesBox.ShowWarning( Properties.Resources.CommonMessage_CheckInputData );
                return false;
            }

            // A point with no height cannot serve as an elevation reference, so it gets its own
            // warning.
            if ( coord.Coordinate.Z == Distance.DataEmpty )
            {
                MesBox.ShowWarning( Properties.Resources.CommonMessage_NotHgtData_NotGo );
                return false;
            }

            return true;
        }

        /// <summary>
        /// 設定ファイルから計測設定の取得
        /// </summary>
        /// <param name="data"></param>
        private void GetViewData( ref XSecWidthData data )
        {
            // Read comes before Write so the other stored settings are kept. Only the reference
            // type is changed in the file.
            SurveyXSectionWidthStationBSPrmIO io = new SurveyXSectionWidthStationBSPrmIO();
            io.Read();
            if ( data != null )
            {
                io.XSectionHeightRefPoint = ViewHeightRefPointType.Item;
                data.CoordHeightRefPoint = ViewHeightRefPoint.Item;
                // The height display updates only when a coordinate is selected, so a null choice
                // leaves the previous value shown.
                if ( data.CoordHeightRefPoint != null )
                {
                    ViewHeight.Item = data.CoordHeightRefPoint.Coordinate.Z;
                }
                io.Write();
            }
        }

        #endregion

        //---------------------------------------------------------------------
        // BaseView
        //---------------------------------------------------------------------
        #region BaseView

        public override void OnInitialzeView()
        {
            SurveyXSectionWidthStationBSPrmIO prm = new SurveyXSectionWidthStationBSPrmIO();
            prm.Read();
            // Every entry built in the View_HeightRefPointType constructor holds an
            // XSectionHeightRefPoint, so the cast in the lambda holds. A saved value not in the
            // list falls back to Center.
            SelectItemData find = ViewHeightRefPointType.StackList.Find( input => (XSectionHeightRefPoint)input.Data == prm.XSectionHeightRefPoint );
            ViewHeightRefPointType.Item = find != null ? (XSectionHeightRefPoint)find.Data : XSectionHeightRefPoint.Center;
            ViewXSectionName.TextData = Data.XMeasurePnts.Name;
        }

        public override void OnGetViewData()
        {
            // A property cannot be passed by ref, so the data goes through a local that refers to
            // the same object.
            XSecWidthData work = Data;
            GetViewData( ref work );
        }

        #endregion

        //---------------------------------------------------------------------
        // ViewObject
        //---------------------------------------------------------------------
        #region ViewObject

        public class View_HeightRefPointType : ViewObject
        {
            /// <summary>
            /// The list is fixed at construction with the three types in this order, unlike the
            /// backsight list, which is rebuilt per section.
            /// </summary>
            public View_HeightRefPointType()
            {
                ViewControlType = ViewControlType.Select;

                StackList.Add( GetSelectItemData( XSectionHeightRefPoint.Center ) );
                StackList.Add( GetSelectItemData( XSectionHeightRefPoint.Width ) );
                StackList.Add( GetSelectItemData( XSectionHeightRefPoint.Benchmark ) );
            }

            private static SelectItemData GetSelectItemData( XSectionHeightRefPoint type )
            {
                return new SelectItemData( type, ToString( type ) );
            }

            public XSectionHeightRefPoint Item
            {
                // A selection whose data is not an XSectionHeightRefPoint reads back as -1 cast to
                // the enum, which DoWork stores as the reference type.
                get { return ( SelectItemData.Data.GetType() == typeof( XSectionHeightRefPoint ) ) ? (XSectionHeightRefPoint)SelectItemData.Data : (XSectionHeightRefPoint)( -1 ); }
                set { SetData( value, ToString( value ) ); }
            }

            public override string ToString()
            {
                return ( SelectItemData.Text );
            }

            private static string ToString( XSectionHeightRefPoint type )
            {
                switch ( type )
                {
                    case XSectionHeightRefPoint.Center:
                        return ( Properties.Resources.SurveyXSectionWidth_PointTypeCenter );
                    case XSectionHeightRefPoint.Width:
                        return ( Properties.Resources.SurveyXSectionWidth_PointTypeWidth );
                    case XSectionHeightRefPoint.Benchmark:
                        return ( Properties.Resources.SurveyXSectionWidth_PointTypeBenchMark );
                    default:
                        return ( string.Empty );
                }
            }
        }

        #endregion

        public enum HeightPageResult
        {
            /// <summary>
            /// PointHeightMeasure and InReset share the values of BenchMark and Error, so
            /// comparisons cannot tell an alias from its original.
            /// </summary>
            Success, BenchMark, Error,
            // Names the Android screens use.
            PointHeightMeasure = BenchMark,
            InReset = Error,
        }
    }
}
