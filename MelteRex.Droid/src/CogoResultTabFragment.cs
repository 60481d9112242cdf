/*
 * Result step of a COGO calculation, shown as two tabs: a record tab that saves the result and a
 * map tab that draws it. Both tabs bundle the separate logic objects in GlobalData into one
 * CogoAllLogic, so they read the state that the earlier screens filled. On a successful save, the
 * logic for the current calculation type is copied back into GlobalData and the app returns to
 * CogoLogic.BackPageType. A failed save re-initializes the controls instead.
 */
using Android.App;
using Android.OS;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Android.Support.V4.App;
using System.Collections.Generic;
using System;
using Android.Widget;
using Android.Content;
using Android.Views;

namespace MelteRex.Droid
{
    public class CogoResultTabFragment : BaseTabFragment
    {
        #region Android.App.Fragment Life Cycle
        public override void OnCreate( Bundle savedInstanceState )
        {
            try
            {
                // Base creation runs before the tab list is filled.
                base.OnCreate( savedInstanceState );

                // タブを作成する
                var fragment1 = new TabContent( typeof( CogoSaveCoordFragment ), AppResources.CommonCaption_Record );
                // The record tab is added before the map tab.
                var fragment2 = new TabContent( typeof( CogoResultMapFragment ), AppResources.CommonItem_Map );
                TabContentList.Add( fragment1 );
                TabContentList.Add( fragment2 );

            }
            catch ( System.Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion
    }

    /// <summary>
    /// Record tab. Its view is initialized from GlobalData.CogoLogic, and the OK button saves the
    /// result.
    /// </summary>
    public class CogoSaveCoordFragment : BaseCoordInputFragment
    {
        #region BaseFragments抽象メソッド
        /// <summary>
        /// 該当Fragment呼出し時に表示するView(Instance)を取得する
        /// </summary>
        /// <returns>　生成したView</returns>
        protected override BaseView OnCreateInstance( DataCenter dataCenter )
        {
            return new CogoSaveCoordView(dataCenter);
        }

        /// <summary>
        /// パラメータに引き継ぎデータを格納するメソッド。
        /// </summary>
        protected override void OnGetParcelableData()
        {
            try
            {
                var view = Instance as CogoSaveCoordView;
                if (view != null)
                {
                    // The view takes the current calculation from the shared CogoLogic rather than
                    // from passed parameters.
                    view.Initialize(GlobalData.CogoLogic);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
        #endregion
        #region Android.Support.AppFragment Life Cycle
        //// Fragment起動時の接続イベント
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // ボタンを表示する
                VisibleButtonOK = true;
            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion

        #region BaseCoordInputFragment仮想メソッド
        /// <summary>
        /// 「OK」ボタン押下時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            // This handler is async void, so an exception from the awaited DoWork is caught here
            // and shown in the message box.
            try
            {
                var view = Instance as CogoSaveCoordView;
                // All five logic objects currently in GlobalData are passed together, so DoWork
                // can act on whichever one applies.
                var allLogic = new CogoAllLogic(GlobalData.CogoIntersectionLogic, GlobalData.CogoAngleDistanceLogic, GlobalData.StakeoutOffsetLogic, GlobalData.StakeoutRoadPointLogic, GlobalData.StakeoutDivisionLogic);

                // workResult stays false when the view is missing, which leads to the
                // re-initialize branch.
                bool workResult = false;
                if (view != null)
                {
                    workResult = await view.DoWork(GlobalData.CogoLogic, allLogic);
                }
                if (workResult)
                {
                    // Only the logic that matches CogoLogicType is copied back from the view's
                    // AllData. For example, an OffsetLine or OffsetCurve result replaces
                    // StakeoutOffsetLogic and leaves the other four entries untouched. Types not
                    // listed here write nothing back.
                    switch (GlobalData.CogoLogic.CogoLogicType)
                    {
                        case CogoLogic.CogoType.AngleDistanceCoord:
                            GlobalData.CogoAngleDistanceLogic = view.AllData.CogoAngleDistanceLogic;
                            break;

                        case CogoLogic.CogoType.OffsetLine:
                        case CogoLogic.CogoType.OffsetCurve:
                            GlobalData.StakeoutOffsetLogic = view.AllData.StakeoutOffsetLogic;
                            break;

                        case CogoLogic.CogoType.RoadWidthStake:
                            GlobalData.StakeoutRoadPointLogic = view.AllData.StakeoutRoadPointLogic;
                            break;

                        case CogoLogic.CogoType.Intersection4Point:
                        case CogoLogic.CogoType.IntersectionLineCircle:
                        case CogoLogic.CogoType.IntersectionCircleCircle:
                        case CogoLogic.CogoType.IntersectionLinePerpendicurars:
                            GlobalData.CogoIntersectionLogic = view.AllData.CogoIntersectionLogic;
                            break;
                    }
                    // The return target is set by the screen that started the calculation.
                    // CogoRoadSelectPointFragment, for example, sets itself as BackPageType.
                    BackToFragmentEx(GlobalData.CogoLogic.BackPageType);
                }
                else
                {
                    // After a failed save, the controls are re-initialized from the view so the
                    // user can try again.
                    ReinitializeControls(Instance);
                }
            }
            catch ( Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion
    }

    /// <summary>
    /// Map tab shared by this result step and the road reference result step. It draws the result
    /// from the current GlobalData state.
    /// </summary>
    public class CogoResultMapFragment : BaseSelectMapFragment
    {
        #region BaseReferencePositionFragment抽象メソッド
        protected override BaseReferencePositionView OnCreateInstance( DataCenter dataCenter )
        {
            return new CogoResultMapView(dataCenter, null);
        }
        #endregion

        #region Android.Support.AppFragment Life Cycle
        // Fragment復帰時の処理
        public override void OnResume()
        {
            try
            {
                base.OnResume();

                var view = Instance as CogoResultMapView;
                if (view != null)
                {
                    // Drawing needs a CAD control for the view's control type. Without one, the
                    // map is left undrawn.
                    var cadControl = GetCadControl( CadControlImageView, view.CadControlType );
                    if (cadControl != null)
                    {
                        var allLogic = new CogoAllLogic(GlobalData.CogoIntersectionLogic, GlobalData.CogoAngleDistanceLogic, GlobalData.StakeoutOffsetLogic, GlobalData.StakeoutRoadPointLogic, GlobalData.StakeoutDivisionLogic);
                        // Drawing happens in OnResume, so the map is redrawn from GlobalData every
                        // time the fragment resumes.
                        view.DrawMap( cadControl, GlobalData.CogoLogic, allLogic );
                    }
                }
            }
            catch ( System.Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion

        #region BaseReferencePositionFragment仮想メソッド
        protected override void OnCadControlEntitySelected( List<ObveDex.Mobile.Cad.CadEntity> entList, ObveDex.Mobile.Cad.MouseEventArgs me )
        {
            try
            {
                base.OnCadControlEntitySelected( entList, me );

                var view = Instance as CogoResultMapView;
                if (view != null)
                {
                    // The third argument is false here, while the road reference point map's click
                    // handler passes true.
                    view.SetEntitySelected(entList, me, false);
                    view .ShowToastUpdate();
                }
            }
            catch ( System.Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }

        // Cadコントロールのタイマーイベント
        protected override void OnCadControlTimer( object sender, EventArgs e )
        {
            try
            {
                base.OnCadControlTimer( sender, e );

                var view = Instance as CogoResultMapView;
                if (view != null)
                {
                    // Each timer tick asks the view to show its toast.
                    view.ShowToast();
                }
            }
            catch ( System.Exception ex )
            {
                MesBox.ShowUnexpected( ex );
            }
        }
        #endregion
    }
}
