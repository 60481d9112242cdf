/*
 * Drives the station-setup screen that picks where the instrument stands and which point serves as
 * backsight for a cross-section width survey. OnInitialzeView must run first: it reads the saved
 * settings, loads the section's stored measure points into ListAllPnt, and fills the backsight
 * choice list and the parallel ListBSPointData. Selection handlers then copy the chosen point's
 * data into XSecData and switch which height inputs are shown. DoWork saves the selections back to
 * the settings file, writes heights and station data into XSecData, updates the point table only
 * when no points exist yet, and returns a result that picks the next screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class SurveyXSectionWidthStationBSView : BaseView
    {
        /// <summary>
        /// Keeps the caller's measurement data and starts an empty backsight list. Neither list is
        /// filled here, because OnInitialzeView does that from the database.
        /// </summary>
        public SurveyXSectionWidthStationBSView( DataCenter dataCenter, XSecWidthData xSecData )
        {
            XSecData = xSecData;
            ListBSPointData = new List<BSPointData>();

            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // Builds the controls once. ViewListTop holds only the read-only section name, and
            // ViewList holds the five editable controls in the order they are added.
            ViewList = new List<BaseViewObject>();

            ViewTitle = ( Properties.Resources.MainMenu_StationSetup );
            LayoutType = LayoutType.Normal;

            ViewListTop = new List<BaseViewObject>();
            ViewXSectionName = new ViewDetail { TextMain = ( Properties.Resources.CommonRoad_XSectionName ) };
            ViewListTop.Add( ViewXSectionName );

            ViewInstrumentPosition = new View_InstrumentPosition { TextMain = ( Properties.Resources.SurveyXSectionWidth_InstPosition ) };
            // A change of instrument position only toggles which height inputs are visible and
            // relabels the backsight choice.
            ViewInstrumentPosition.SelectedChanged += instrumentPosition_SelectedChanged;
            ViewList.Add( ViewInstrumentPosition );

            ViewBSPoint = new View_BSPoint();
            ViewBSPoint.SelectedChanged += bsPoint_SelectedChanged;
            ViewList.Add( ViewBSPoint );

            // All three height inputs share the same accepted range, from -9.99 to 99.99.
            ViewInstrumentHeight = new ViewDistance
            {
                TextMain = ( Properties.Resources.StationDetail_HeightInstrument ),
                Min = ( Distance )( -9.99 ),
                Max = ( Distance )99.99
            };
            ViewList.Add( ViewInstrumentHeight );

            ViewStakeHeightBS = new ViewDistance
            {
                TextMain = ( Properties.Resources.SurveyXSectionWidth_HeightStakeBS ),
                Min = ( Distance )( -9.99 ),
                Max = ( Distance )99.99
            };
            ViewList.Add( ViewStakeHeightBS );

            ViewStakeHeightInst = new ViewDistance
            {
                TextMain = ( Properties.Resources.SurveyXSectionWidth_HeightStakeInstrument ),
                Min = ( Distance )( -9.99 ),
                Max = ( Distance )99.99
            };
            ViewList.Add( ViewStakeHeightInst );
        }

        /// <summary>
        /// Any exception from the visibility switch is shown as an unexpected-error message instead
        /// of escaping the UI event.
        /// </summary>
        private void instrumentPosition_SelectedChanged( object sender, EventArgs e )
        {
            try
            {
                SetVisibleControl();
            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }

        private void bsPoint_SelectedChanged( object sender, EventArgs e )
        {
            try
            {
                // ListBSPointData is filled alongside the choice list, so each offered
                // XSectionBSPoint value maps to one BSPointData entry. When nothing matches,
                // XSecData is left unchanged.
                BSPointData find = ListBSPointData.Find( x => x.XSectionBSPoint == ViewBSPoint.Item );
                if ( find != null )
                {
                    // A property cannot be passed by ref, so the data is copied to a local,
                    // updated through the ref parameter, then stored back.
                    XSecWidthData work = XSecData;
                    GetBSPointData( find, ListAllPnt, ref work );
                    XSecData = work;
                }
            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }

        /// <summary>
        /// With the instrument on the section, the instrument height and instrument-side stake
        /// height are shown and the backsight stake height is hidden. With it elsewhere, the
        /// reverse applies. Any other value leaves visibility as it was.
        /// </summary>
        private void SetVisibleControl()
        {
            switch ( ViewInstrumentPosition.Item )
            {
                case InstrumentPosition.XSection:
                    ViewBSPoint.TextMain = ( Properties.Resources.SurveyXSectionWidth_InstPosition );
                    ViewInstrumentHeight.Visible = true;
                    ViewStakeHeightInst.Visible = true;
                    ViewStakeHeightBS.Visible = false;
                    break;
                case InstrumentPosition.Other:
                    ViewBSPoint.TextMain = ( Properties.Resources.SurveyXSectionWidth_BSType );
                    ViewInstrumentHeight.Visible = false;
                    ViewStakeHeightInst.Visible = false;
                    ViewStakeHeightBS.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Copies the chosen backsight into the measurement data, then sets the backsight stake
        /// height and coordinate IDs. It branches on whether the section already has stored measure
        /// points.
        /// </summary>
        private void GetBSPointData( BSPointData data, List<XMeasurePnt> listAllPnt, ref XSecWidthData xSecData )
        {
            xSecData.XSectionBSPoint = data.XSectionBSPoint;
            xSecData.InitXMeasurePntBS( data );
            if ( IsDataExist( listAllPnt ) )
            {
                // Points that were already measured keep their recorded stake length, so the field
                // is filled from the stored point and locked.
                ViewStakeHeightBS.Item = data.HeightStake;
                ViewStakeHeightBS.ReadOnly = true;
                // Only the Center and Width choices carry a real XMeasurePntID. For those, the
                // stored point is looked up, and then its total-station raw record, to take that
                // record's coordinate ID for the backsight.
                if ( xSecData.XSectionBSPoint == XSectionBSPoint.Center || xSecData.XSectionBSPoint == XSectionBSPoint.Width )
                {
                    int xmeasureID = data.XMeasurePntID;
                    XMeasurePnt xmeasurePnt = xSecData.XMeasureControl.SearchDBXMeasurePnt( xmeasureID );
                    RawDataControl TSRawControl = new RawDataControl(xSecData.DataCenter);
                    TSRawData TsRaw = TSRawControl.SearchDB( xmeasurePnt.TSRawID.Value );
                    xSecData.TSRawDataBS.CoordID = TsRaw.CoordID;
                }
                else
                {
                    // Previous-point and turning-point choices get coordinate ID 0 for the
                    // backsight.
                    xSecData.TSRawDataBS.CoordID = 0;
                }
            }
            else
            {
                // On a first start the stake height stays editable, and both the backsight and the
                // benchmark raw data take their coordinate ID from the height reference point.
                ViewStakeHeightBS.ReadOnly = false;
                xSecData.TSRawDataBS.CoordID = xSecData.CoordHeightRefPoint.CoordID;
                xSecData.TSRawDataBM.CoordID = xSecData.CoordHeightRefPoint.CoordID;
            }
        }

        /// <summary>
        /// 計測データ
        /// </summary>
        private XSecWidthData XSecData { get; set; }

        /// <summary>
        /// Remains null until OnInitialzeView assigns it, so the selection handler and DoWork
        /// depend on that call having happened.
        /// </summary>
        private List<XMeasurePnt> ListAllPnt { get; set; }

        /// <summary>
        /// Holds one entry per offered backsight choice, in the order OnInitialzeView adds them.
        /// </summary>
        private List<BSPointData> ListBSPointData { get; set; }

        #region コントロール
        public ViewDetail ViewXSectionName { get; private set; }
        public View_InstrumentPosition ViewInstrumentPosition { get; private set; }
        public View_BSPoint ViewBSPoint { get; private set; }
        public ViewDistance ViewStakeHeightBS { get; private set; }
        public ViewDistance ViewInstrumentHeight { get; private set; }
        public ViewDistance ViewStakeHeightInst { get; private set; }
        #endregion

        /// <summary>
        /// 処理
        /// </summary>
        /// <returns></returns>
        public InstrumentPageResult DoWork()
        {
            // Each step works on XSecData in place through the local reference. Any exception is
            // shown to the user and turned into the Error result.
            try
            {
                XSecWidthData work = XSecData;
                // Stores the chosen instrument position and backsight type both in the settings
                // file and in the data before anything reads them.
                GetViewData( ref work );

                // 計測状態を設定ファイル上で初期化
                work.SetMsrState();

                // 器械高を設定
                work.HeightInstrument = ViewInstrumentHeight.Item;

                // The backsight stake height is copied to HeightStakeBS only for Benchmark with
                // the instrument on the cross-section.
                if ( work.XSectionHeightRefPoint == XSectionHeightRefPoint.Benchmark && work.InstrumentPosition == InstrumentPosition.XSection )
                {
                    // 標高参照基準点情報のマスト高
                    work.HeightStakeBS = ViewStakeHeightBS.Item;
                }

                // 標高参照基準点の始点となるオフセット高を設定
                work.HeightStake = ViewStakeHeightBS.Item;
                // The backsight stake height becomes both the offset height and the backsight
                // point's stake length, whatever the instrument position.
                work.XMeasurePntBS.StakeLen = work.HeightStake;

                // 計測データをセット
                work.SetStationData();

                // 後視点の整準ボタンがTPに該当する場合
                foreach ( BSPointData data in ListBSPointData.Where( v => v.XSectionBSPoint == ViewBSPoint.Item ) )
                {
                    // Only the first list entry matching the chosen backsight is examined, because
                    // the loop always breaks after one pass. If its TPNumber equals
                    // XSecWidthCalc.Center, that value is carried onto the backsight point.
                    if ( data.TPNumber == XSecWidthCalc.Center )
                    {
                        work.XMeasurePntBS.TPNumber = XSecWidthCalc.Center;
                    }
                    break;
                }

                // すでに計測点テーブルにデータが存在しない場合
                if ( !IsDataExist( ListAllPnt ) )
                {
                    // スタート時DBの計測点テーブルに設定パラメータを更新
                    UpdateToDB_Pnts( ref work );
                }

                // 選択した標高参照点がTPの場合
                if ( ViewBSPoint.Item == XSectionBSPoint.TurningPoint )
                {
                    // The turning-point choice is checked before instrument position, so it wins
                    // even when the instrument is elsewhere.
                    return InstrumentPageResult.SelTP;
                }

                // 経過点取得で測定位置が路線上以外を選択した場合
                if ( ViewInstrumentPosition.Item == InstrumentPosition.Other )
                {
                    return InstrumentPageResult.MeasureBS;
                }

                // Angle measurement on the section runs only on the path with the instrument on
                // the cross-section and a non-turning-point backsight.
                work.MeasureAngle_XSection();

                return InstrumentPageResult.SelMsrType;
            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }

            // Reached only after an exception has been caught and shown.
            return InstrumentPageResult.Error;
        }

        /// <summary>
        /// 設定ファイルから計測設定の取得
        /// </summary>
        /// <param name="data"></param>
        private void GetViewData( ref XSecWidthData data )
        {
            // Settings are read before writing, so the other values held in io are the stored ones
            // when it writes back. The chained assignments on the following lines put the same
            // selection into both io and the data.
            SurveyXSectionWidthStationBSPrmIO io = new SurveyXSectionWidthStationBSPrmIO();
            io.Read();
            if ( data != null )
            {
                io.InstrumentPosition = data.InstrumentPosition = ViewInstrumentPosition.Item;
                io.XSectionBSPoint = data.XSectionBSPoint = ViewBSPoint.Item;
                io.Write();
            }
        }

        /// <summary>
        /// スタート時DBの計測点テーブルに設定パラメータを更新
        /// </summary>
        /// <param name="xSecData"></param>
        private static void UpdateToDB_Pnts( ref XSecWidthData xSecData )
        {
            // 計測点テーブルをクリア
            xSecData.XMeasurePnts.HeightType = 0;
            // First clears the height-buffer and width fields to DataEmpty and resets both type
            // codes to 0. Each branch then overwrites only the height fields it needs.
            xSecData.XMeasurePnts.HeightBuff = Distance.DataEmpty;
            xSecData.XMeasurePnts.HeightRef = Distance.DataEmpty;
            xSecData.XMeasurePnts.Width = Distance.DataEmpty;
            xSecData.XMeasurePnts.WidthBuff = Distance.DataEmpty;
            xSecData.XMeasurePnts.WidthInput = Distance.DataEmpty;
            xSecData.XMeasurePnts.WidthType = 0;
            // In every branch HeightInput is the height reference point's Z. The branches differ
            // in HeightCenter and HeightType.
            switch ( xSecData.XSectionHeightRefPoint )
            {
                case XSectionHeightRefPoint.Center:
                    // HeightCenter is computed only when both the height reference and the
                    // backsight are the center. For example, Z 12.500 with stake height 1.200
                    // gives 11.300. HeightType stays 0 here.
                    if ( xSecData.XSectionBSPoint == XSectionBSPoint.Center )
                    {
                        // 計測した路芯の標高から器械点オフセットを引いた値を、XMeasurePntsテーブルのHEI_CENに格納
                        xSecData.XMeasurePnts.HeightCenter = ( double )GetHeightCenter( xSecData );
                        // コントロールポイントのHeightをXMeasurePntsテーブルのHEI_INPUTに格納する
                        xSecData.XMeasurePnts.HeightInput = xSecData.CoordHeightRefPoint.Coordinate.Z;
                    }
                    else
                    {
                        xSecData.XMeasurePnts.HeightCenter = Distance.DataEmpty;
                        // A non-center backsight with a center height reference marks HeightType
                        // as XSecWidthCalc.WidthCenter.
                        xSecData.XMeasurePnts.HeightType = XSecWidthCalc.WidthCenter;
                        xSecData.XMeasurePnts.HeightInput = xSecData.CoordHeightRefPoint.Coordinate.Z;
                    }
                    break;
                case XSectionHeightRefPoint.Width:
                    xSecData.XMeasurePnts.HeightCenter = Distance.DataEmpty;
                    xSecData.XMeasurePnts.HeightType = XSecWidthCalc.WidthWidth;
                    xSecData.XMeasurePnts.HeightInput = xSecData.CoordHeightRefPoint.Coordinate.Z;
                    break;
                case XSectionHeightRefPoint.Benchmark:
                    // With a benchmark reference and a center backsight, HeightType keeps the
                    // cleared value 0. Any other backsight sets it to XSecWidthCalc.BMWidth.
                    if ( xSecData.XSectionBSPoint == XSectionBSPoint.Center )
                    {
                        xSecData.XMeasurePnts.HeightCenter = Distance.DataEmpty;
                        xSecData.XMeasurePnts.HeightInput = xSecData.CoordHeightRefPoint.Coordinate.Z;
                    }
                    else
                    {
                        xSecData.XMeasurePnts.HeightCenter = Distance.DataEmpty;
                        xSecData.XMeasurePnts.HeightType = XSecWidthCalc.BMWidth;
                        xSecData.XMeasurePnts.HeightInput = xSecData.CoordHeightRefPoint.Coordinate.Z;
                    }
                    break;
            }
            // The table fields set above only take effect through this write.
            xSecData.UpdateToDB_Pnts();    // update
        }

        /// <summary>
        /// HeightCenter計算
        /// </summary>
        /// <param name="xSecData">XSecWidthData</param>
        /// <returns>HeightCenter計算結果</returns>
        private static Distance GetHeightCenter( XSecWidthData xSecData )
        {
            // Returns the reference point's Z minus HeightStake. For example, Z 5.000 and
            // HeightStake 1.500 give 3.500. When HeightStake is DataEmpty, Z is returned
            // unchanged. A null argument yields DataEmpty.
            if ( xSecData != null )
            {
                Distance retHeightCenter = xSecData.CoordHeightRefPoint.Coordinate.Z;
                if ( xSecData.HeightStake != Distance.DataEmpty )
                {
                    retHeightCenter -= xSecData.HeightStake;
                }
                return ( retHeightCenter );
            }

            return ( Distance.DataEmpty );
        }

        #region BaseView

        /// <summary>
        /// Ordering matters here. ListAllPnt must be loaded before the choice builders and before
        /// IsEnableOnXSection, which all test it. Both lists are cleared so repeated calls do not
        /// stack duplicate choices.
        /// </summary>
        public override void OnInitialzeView()
        {
            SurveyXSectionWidthStationBSPrmIO prm = new SurveyXSectionWidthStationBSPrmIO();
            prm.Read();

            XSecWidthData xSecData = XSecData;
            XSecWidthEditParts control = new XSecWidthEditParts( xSecData.DataCenter );
            List<XMeasurePnt> listAllPnt = control.ReadXMeasurePnt( xSecData.XMeasurePnts );   // 横断測量法位置計測テーブル
            ListAllPnt = listAllPnt;
            ViewXSectionName.TextData = xSecData.XMeasurePnts.Name;
            // On a continued session with no stored points, the on-section position is not
            // offered.
            bool enableOnXSection = IsEnableOnXSection( xSecData, listAllPnt );     // コンティニューによる続きからスタートか判定

            // 測定位置の選択コンボ
            ViewInstrumentPosition.AddSelectItem( enableOnXSection );
            // The saved position is restored only when the on-section choice exists. Otherwise the
            // first entry, Other, is selected.
            if ( enableOnXSection )
            {
                ViewInstrumentPosition.Item = prm.InstrumentPosition;
            }
            else
            {
                ViewInstrumentPosition.SelectFirstStackList();
            }

            // The instrument height is reset to 0 on every initialization rather than restored
            // from the settings.
            ViewInstrumentHeight.Item = 0;

            List<BSPointData> listBSPointData = ListBSPointData;
            View_BSPoint viewBSPoint = ViewBSPoint;
            listBSPointData.Clear();
            viewBSPoint.StackList.Clear();
            // 標高参照基準点の選択コンボ
            AddBSPositionSelItemWidth( xSecData, listAllPnt, ref viewBSPoint, ref listBSPointData );

            // 標高参照基準点の選択コンボ
            AddBSPositionSelItemCenter( xSecData, listAllPnt, ref viewBSPoint, ref listBSPointData );

            // 標高参照基準点の選択コンボ
            AddBSPositionSelItemTP( xSecData, listAllPnt, ref viewBSPoint, ref listBSPointData );

            // 標高参照基準点の選択コンボ
            AddBSPositionSelItemPrev( listAllPnt, ref viewBSPoint, ref listBSPointData );

            // The saved backsight type is reused only if it is among the choices just built. It is
            // assigned only when it differs from the current item.
            if ( viewBSPoint.StackList.Find( input => (XSectionBSPoint)input.Data == prm.XSectionBSPoint ) != null )
            {
                if ( viewBSPoint.Item != prm.XSectionBSPoint )
                {
                    viewBSPoint.Item = prm.XSectionBSPoint;
                }
            }
            else
            {
                viewBSPoint.SelectFirstStackList();
            }

            // Brings visibility in line with the position chosen above, since setting Item here is
            // not followed by an explicit handler call.
            SetVisibleControl();
        }

        /// <summary>
        /// 標高参照基準点の選択肢に路芯を追加
        /// </summary>
        /// <param name="xSecData">横断計測設定データクラス</param>
        /// <param name="listAllPnt">横断測量法位置計測テーブルのリスト</param>
        /// <param name="viewBSPoint">標高参照基準点（BSPoint）の選択データ</param>
        /// <param name="listBSPointData">標高参照基準点（BSPoint）の選択データ</param>
        private static void AddBSPositionSelItemCenter( XSecWidthData xSecData, List<XMeasurePnt> listAllPnt, ref View_BSPoint viewBSPoint, ref List<BSPointData> listBSPointData )
        {
            // A Width height reference offers no Center backsight.
            if ( xSecData.XSectionHeightRefPoint == XSectionHeightRefPoint.Width )
            {
                return;
            }

            // 横断測量法位置計測テーブルが登録されていない場合
            if ( !IsDataExist( listAllPnt ) )
            {
                // Without stored points, the entry is a placeholder with no parent, ID 0 and
                // TPNumber -1, and HeightStake is left at its default.
                viewBSPoint.AddSelectItem( XSectionBSPoint.Center );

                BSPointData work = new BSPointData();
                work.XSectionBSPoint = XSectionBSPoint.Center;
                work.PointType = 1;
                work.ParentID = null;
                work.XMeasurePntID = 0;
                work.TPNumber = -1;
                listBSPointData.Add( work );
            }
            else
            {
                // With stored points, Center is offered only if FindCenter returns a point. The
                // entry then carries that point's ID, stake length and TPNumber.
                XSecWidthCalc widthCalc = new XSecWidthCalc( xSecData.DataCenter );
                XMeasurePnt find = widthCalc.FindCenter( xSecData.XMeasurePnts );
                if ( find != null )
                {
                    viewBSPoint.AddSelectItem( XSectionBSPoint.Center );

                    BSPointData work = new BSPointData();
                    work.XSectionBSPoint = XSectionBSPoint.Center;
                    work.PointType = 1;
                    work.ParentID = find.XMeasurePntID;
                    work.HeightStake = find.StakeLen;
                    work.XMeasurePntID = find.XMeasurePntID;
                    work.TPNumber = find.TPNumber;
                    listBSPointData.Add( work );
                }
            }
        }

        /// <summary>
        /// 標高参照基準点の選択肢に法位置を追加
        /// </summary>
        /// <param name="xSecData">横断計測設定データクラス</param>
        /// <param name="listAllPnt">横断測量法位置計測テーブルのリスト</param>
        /// <param name="viewBSPoint">標高参照基準点（BSPoint）の選択データ</param>
        /// <param name="listBSPointData">標高参照基準点（BSPoint）の選択データ</param>
        private static void AddBSPositionSelItemWidth( XSecWidthData xSecData, List<XMeasurePnt> listAllPnt, ref View_BSPoint viewBSPoint, ref List<BSPointData> listBSPointData )
        {
            // 横断測量法位置計測テーブルが登録されていない場合
            if ( !IsDataExist( listAllPnt ) )
            {
                // Width is offered unconditionally on a first start, as a placeholder entry with
                // ID 0.
                viewBSPoint.AddSelectItem( XSectionBSPoint.Width );

                BSPointData work = new BSPointData();
                work.XSectionBSPoint = XSectionBSPoint.Width;
                work.PointType = 4;
                work.ParentID = null;
                work.XMeasurePntID = 0;
                work.TPNumber = -1;
                listBSPointData.Add( work );
            }
            else
            {
                // Type 4 in the query matches the PointType given to this entry. With stored
                // points, Width is offered only if this lookup yields a point.
                XMeasurePnt find = Util.Find( xSecData.XMeasureControl.SearchDbByNameAndType( xSecData.XMeasurePnts.XMeasurePntsID, 4 ), 0 );
                if ( find != null )
                {
                    viewBSPoint.AddSelectItem( XSectionBSPoint.Width );

                    BSPointData work = new BSPointData();
                    work.XSectionBSPoint = XSectionBSPoint.Width;
                    work.PointType = 4;
                    work.ParentID = find.XMeasurePntID;
                    work.HeightStake = find.StakeLen;
                    work.XMeasurePntID = find.XMeasurePntID;
                    work.TPNumber = -1;
                    listBSPointData.Add( work );
                }
            }
        }

        /// <summary>
        /// 標高参照基準点の選択肢に前回点を追加
        /// </summary>
        /// <param name="listAllPnt">横断測量法位置計測テーブルのリスト</param>
        /// <param name="viewBSPoint">標高参照基準点（BSPoint）の選択データ</param>
        /// <param name="listBSPointData">標高参照基準点（BSPoint）の選択データ</param>
        private static void AddBSPositionSelItemPrev( List<XMeasurePnt> listAllPnt, ref View_BSPoint viewBSPoint, ref List<BSPointData> listBSPointData )
        {
            // 横断測量法位置計測テーブルが登録されたいる場合
            if ( IsDataExist( listAllPnt ) )
            {

                // The previous point is offered only when stored points exist, and it takes its ID
                // and stake length from the first element of the loaded list.
                viewBSPoint.AddSelectItem( XSectionBSPoint.PrevPoint );

                BSPointData work = new BSPointData();
                work.XSectionBSPoint = XSectionBSPoint.PrevPoint;
                work.PointType = 2;
                work.ParentID = listAllPnt[ 0 ].XMeasurePntID;
                work.HeightStake = listAllPnt[ 0 ].StakeLen;
                work.XMeasurePntID = listAllPnt[ 0 ].XMeasurePntID;
                work.TPNumber = -1;
                listBSPointData.Add( work );
            }
        }

        /// <summary>
        /// 標高参照基準点の選択肢にTPを追加
        /// </summary>
        /// <param name="xSecData">横断計測設定データクラス</param>
        /// <param name="listAllPnt">横断測量法位置計測テーブルのリスト</param>
        /// <param name="viewBSPoint">標高参照基準点（BSPoint）の選択データ</param>
        /// <param name="listBSPointData">標高参照基準点（BSPoint）の選択データ</param>
        private static void AddBSPositionSelItemTP( XSecWidthData xSecData, List<XMeasurePnt> listAllPnt, ref View_BSPoint viewBSPoint, ref List<BSPointData> listBSPointData )
        {
            // 横断測量法位置計測テーブルが登録されたいる場合
            if ( IsDataExist( listAllPnt ) )
            {
                // Type 16 matches this entry's PointType. A null result offers no turning-point
                // choice.
                List<XMeasurePnt> listNowTP = xSecData.XMeasureControl.SearchDbByNameAndType( xSecData.XMeasurePnts.XMeasurePntsID, 16 );
                if ( listNowTP == null )
                {
                    return;
                }
                int tpCount = listNowTP.Count;

                // コンティニューによる続きからスタートの場合、整準を考慮
                foreach ( XMeasurePnt data in listNowTP )
                {
                    // At most one point is discounted, and only one whose TPNumber equals
                    // XSecWidthCalc.Center. For example, three TP rows with one of them at Center
                    // give tpCount 2, so the choice is offered. A single such row gives 0, so it
                    // is not.
                    if ( data.TPNumber == XSecWidthCalc.Center )
                    {
                        tpCount--;
                        break;
                    }
                }

                // TPが1個以上の場合
                if ( tpCount > 0 )
                {
                    // The turning-point entry refers to no single point (ID 0, HeightStake
                    // DataEmpty), so GetBSPointData sets its backsight CoordID to 0 when points
                    // exist.
                    viewBSPoint.AddSelectItem( XSectionBSPoint.TurningPoint );

                    BSPointData work = new BSPointData();
                    work.XSectionBSPoint = XSectionBSPoint.TurningPoint;
                    work.PointType = 16;
                    work.HeightStake = Distance.DataEmpty;
                    work.XMeasurePntID = 0;
                    work.TPNumber = -1;
                    listBSPointData.Add( work );
                }
            }
        }

        private static bool IsDataExist( List<XMeasurePnt> listAllPnt )
        {
            // Presence is judged solely by whether Util.Find returns a non-null item at index 0 of
            // the loaded list.
            return ( Util.Find( listAllPnt, 0 ) != null );
        }

        private bool IsEnableOnXSection( XSecWidthData xSecData, List<XMeasurePnt> listAllPnt )
        {
            // Returns false only for a continued session whose section has no stored points. Every
            // other case returns true.
            if ( xSecData.Continue )   // コンティニューによる続きからスタートか判定
            {
                if ( !IsDataExist( listAllPnt ) )                     // 横断測量法位置計測テーブルにレコードがあるか判定
                {
                    return ( false );
                }
            }
            return ( true );
        }

        #endregion

        #region ViewObject

        /// <summary>
        /// Holds a selection list of InstrumentPosition values. The typed Item reads and writes the
        /// underlying selection data.
        /// </summary>
        public class View_InstrumentPosition : ViewObject
        {
            public View_InstrumentPosition()
            {
                ViewControlType = ViewControlType.Select;
            }

            public InstrumentPosition Item
            {
                // If the selected data is not an InstrumentPosition, Item returns the value -1
                // cast to the enum, which matches neither case in SetVisibleControl.
                get { return ( SelectItemData.Data.GetType() == typeof( InstrumentPosition ) ) ? (InstrumentPosition)SelectItemData.Data : (InstrumentPosition)( -1 ); }
                set { SetData( value, ToString( value ) ); }
            }

            public override string ToString()
            {
                return ( SelectItemData.Text );
            }

            private static string ToString( InstrumentPosition type )
            {
                switch ( type )
                {
                    case InstrumentPosition.XSection:
                        return ( Properties.Resources.SurveyXSectionWidth_InstPositionXSection );
                    case InstrumentPosition.Other:
                        return ( Properties.Resources.SurveyXSectionWidth_InstPositionOther );
                    default:
                        return ( string.Empty );
                }
            }

            public void AddSelectItem( bool value )
            {
                StackList.Clear();

                // Other is added first on every call, and XSection is appended only when allowed,
                // so the list has one or two entries.
                StackList.Add( GetSelectItemData( InstrumentPosition.Other ) );
                if ( value )
                {
                    StackList.Add( GetSelectItemData( InstrumentPosition.XSection ) );
                }
            }

            private static SelectItemData GetSelectItemData( InstrumentPosition type )
            {
                return new SelectItemData( type, ToString( type ) );
            }
        }

        /// <summary>
        /// Holds the backsight-type choices. Entries are appended by AddSelectItem, and the owning
        /// view clears StackList before refilling it.
        /// </summary>
        public class View_BSPoint : ViewObject
        {
            public View_BSPoint()
            {
                ViewControlType = ViewControlType.Select;
            }

            public XSectionBSPoint Item
            {
                // A non-XSectionBSPoint selection reads back as -1 cast to the enum, which matches
                // no list entry in the handlers.
                get { return ( SelectItemData.Data.GetType() == typeof( XSectionBSPoint ) ) ? (XSectionBSPoint)SelectItemData.Data : (XSectionBSPoint)( -1 ); }
                set { SetData( value, ToString( value ) ); }
            }

            public override string ToString()
            {
                return ( SelectItemData.Text );
            }

            private static string ToString( XSectionBSPoint type )
            {
                switch ( type )
                {
                    case XSectionBSPoint.Center:
                        return ( Properties.Resources.SurveyXSectionWidth_PointTypeCenter );
                    case XSectionBSPoint.PrevPoint:
                        return ( Properties.Resources.SurveyXSectionWidth_PointTypePrev );
                    case XSectionBSPoint.TurningPoint:
                        return ( Properties.Resources.SurveyXSectionWidth_PointTypeTurningPoint );
                    case XSectionBSPoint.Width:
                        return ( Properties.Resources.SurveyXSectionWidth_PointTypeWidth );
                    default:
                        return ( string.Empty );
                }
            }

            /// <summary>
            /// Values outside the four handled cases add nothing.
            /// </summary>
            public void AddSelectItem( XSectionBSPoint type )
            {
                switch ( type )
                {
                    case XSectionBSPoint.Center:
                        StackList.Add( GetSelectItemData( XSectionBSPoint.Center ) );
                        break;
                    case XSectionBSPoint.PrevPoint:
                        StackList.Add( GetSelectItemData( XSectionBSPoint.PrevPoint ) );
                        break;
                    case XSectionBSPoint.TurningPoint:
                        StackList.Add( GetSelectItemData( XSectionBSPoint.TurningPoint ) );
                        break;
                    case XSectionBSPoint.Width:
                        StackList.Add( GetSelectItemData( XSectionBSPoint.Width ) );
                        break;
                }
            }

            private static SelectItemData GetSelectItemData( XSectionBSPoint type )
            {
                return new SelectItemData( type, ToString( type ) );
            }
        }

        #endregion

        public enum InstrumentPageResult
        {
            /// <summary>
            /// The later members are aliases with the same underlying values, so FormSetting equals
            /// SelTP and so on. A switch cannot list an alias and its original as separate cases.
            /// </summary>
            SelTP,
            MeasureBS,
            SelMsrType,
            Error,
            // Names the Android screens use.
            FormSetting = SelTP,
            TPMeasure = MeasureBS,
            NoHeight = SelMsrType,
            Reset = Error,
        }
    }
}
