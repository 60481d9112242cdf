/*
 * Concrete map screen for picking one coordinate: tapping an entity passes it to
 * CoordSelectMapView, and the OK path stores the view's chosen coordinate as the sole entry of the
 * shared SurveyCoordinates list before finishing. On each resume the view's search centre and
 * radius are cleared and, for CenterLine_Orientation searches, rebuilt from the shared SelectData.
 * An entity click confirms at once unless the CAD timer has fired since the last selection, in
 * which case only the selection is kept.
 */
using MelteRex.Droid;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;
using System.Collections.Generic;
using ObveDex.Mobile.Cad;

namespace MelteRex.Droid
{
    /// <summary>
    /// 座標系選択（地図）画面 BaseFragment処理クラス。
    /// </summary>
    public class CoordSelectMapFragment : BaseCoordSelectMapFragment
    {
        /// <summary>
        /// コントローラクラス
        /// </summary>
        /// <param name="dataCenter">扱うオブジェクト</param>
        /// <returns>ビュークラス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordSelectMapView(dataCenter);
        }

        /// <summary>
        /// 画面の活性化時動作定義
        /// </summary>
        public override void OnResume()
        {
            try
            {
                base.OnResume();
                var view = Instance as CoordSelectMapView;
                if (view != null)
                {
                    // Centre and radius are reset on every resume so values from an earlier
                    // orientation search do not carry over; they are filled again only for
                    // CenterLine_Orientation with a stored CoordInst.
                    view.CoordCenterPoint = null;
                    view.Radius = Distance.DataEmpty;
                    if (view != null && view.SearchPointType == CoordSelectModule.Type.CenterLine_Orientation)
                    {
                        SelectData selectData = GlobalData.SelectData;
                        if (selectData != null && selectData.CoordInst != null)
                        {
                            view.CoordCenterPoint = new SurveyCoordinate(selectData.CoordInst);
                            view.Radius = selectData.RadiusInst;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// CadControlオブジェクトから座標系情報を作成してセットする。
        /// </summary>
        /// <param name="entList">エンティティオブジェクトリスト</param>
        /// <param name="me">イベント情報</param>
        protected override void OnCadControlEntitySelected(List<CadEntity> entList, MouseEventArgs me)
        {

            try
            {
                base.OnCadControlEntitySelected(entList, me);
                CoordSelectMapView view = Instance as CoordSelectMapView;
                if (view != null)
                {
                    // Selection passes false as the third argument, while a click passes true and
                    // also uses the return value to decide whether to confirm.
                    view.SetEntitySelected(entList, me, false);
                    view.ShowToastUpdate();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// CadControlオブジェクトから座標系情報を作成してセットする。
        /// </summary>
        /// <param name="entList">エンティティオブジェクトリスト</param>
        /// <param name="me">イベント情報</param>
        protected override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {

            try
            {
                base.OnCadControlEntityClicked(entList, me);
                CoordSelectMapView view = Instance as CoordSelectMapView;
                // Only a successful selection can confirm; if the timer fired since the last
                // selection, the click keeps the selection and returns without confirming.
                if (view != null && view.SetEntitySelected(entList, me, true))
                {
                    if(IsTimered)
                    {
                        return;
                    }
                    OnButtonOKClick(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }


        /// <summary>
        /// CadControl timer event
        /// </summary>
        /// <param name="sender">発生源</param>
        /// <param name="e">イベント</param>
        protected override void OnCadControlTimer(object sender, EventArgs e)
        {
            try
            {
                // The base call raises IsTimered before the toast is shown.
                base.OnCadControlTimer(sender, e);
                CoordSelectMapView view = Instance as CoordSelectMapView;
                if (view != null)
                {
                    view.ShowToast();
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// OKボタンを押下した時の処理を実施する。
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント情報</param>
        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {

            try
            {
                // The launching parcel's Bool decides whether a Z value is required; without a
                // parcel it is false.
                bool is3D = this.ParcelableData != null ? this.ParcelableData.Bool : false;

                CoordSelectMapView view = Instance as CoordSelectMapView;
                if (view != null && view.Coordinate != null && GlobalData.SelectData.SurveyCoordinates != null)
                {
                    if (is3D && !view.Coordinate.IsExist3D())
                    {
                        if (!await MesBox.ShowQuestionAsync("座標のZ値が未入力です。" + Environment.NewLine + " 0.000mで計算します。よろしいですか？ "))
                        {
                            return;
                        }
                    }
                    // The list is replaced, not appended to, so it holds exactly the one chosen
                    // coordinate.
                    GlobalData.SelectData.SurveyCoordinates.Clear();
                    GlobalData.SelectData.SurveyCoordinates.Add(view.Coordinate);
                }
                // Finishes even when no coordinate was chosen; the shared list is then left as it
                // was.
                FinishEx(this.ParcelableData);
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

    }
}
