/*
 * Adds a tapped coordinate to the control-point data through CoordSelectControlJobListView. If no
 * coordinate with the same name is found, the point is stored at once and the fragment finishes
 * with its ParcelableData. If one is found, an input dialog asks for a point name. The point is
 * stored only once FindSameNameCoord reports no match for the entered name. Coord carries the
 * selected coordinate from the item tap to the dialog's OK handler.
 */
using System;

using Android.Text;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>コントロールポイントの追加・固定の処理画面の処理を行うFragmentクラスです</summary>
    public class CoordSelectControlJobListFragment : BaseCoordSelectListFragment
    {
        #region Properties

        /// <summary>選択座標</summary>
        private SurveyCoordinate Coord { get; set; }

        #endregion

        #region Methods

        /// <summary>インスタンスを初期化します</summary>
        /// <param name="dataCenter">データセンター参照</param>
        /// <returns>初期化したインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordSelectControlJobListView(dataCenter);
        }

        /// <summary>リストタブアイテムの選択処理を行います</summary>
        /// <param name="sender">イベント発生送信元</param>
        /// <param name="e">リストタップイベント引数</param>
        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // A row that is not a ViewObject becomes null through the as cast before it
                // reaches GetSurveyCoordinate.
                ViewObject data = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                this.Coord = this.GetSurveyCoordinate(data);
                CoordSelectControlJobListView view = this.Instance as CoordSelectControlJobListView;
                if (view != null)
                {
                    if (await view.FindSameNameCoord(this.Coord))
                    {
                        // The dialog is prefilled with the clashing name so it can be edited;
                        // completion moves to dialog_ButtonOKClick.
                        CustomInputDialog dialog = new CustomInputDialog(this.Activity) { Title = AppResources.CommonItem_PointName };
                        dialog.SetData(this.Coord.PointName, (int)InputTypes.ClassText, 32, typeof(string));
                        dialog.ButtonOKClick += this.dialog_ButtonOKClick;
                        dialog.Show();
                    }
                    else
                    {
                        view.AddToDB(this.Coord);
                        this.FinishEx(this.ParcelableData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>コントロールポイント、座標重複時のOKボタンイベントを処理します。</summary>
        /// <param name="sender">イベント発生送信元</param>
        /// <param name="e">イベント引数</param>
        private async void dialog_ButtonOKClick(object sender, System.EventArgs e)
        {
            try
            {
                CoordSelectControlJobListView view = this.Instance as CoordSelectControlJobListView;
                CustomInputDialog dialog = sender as CustomInputDialog;
                if (view != null && dialog != null)
                {
                    // The edited name is written into Coord before the recheck, so the stored
                    // point carries the new name.
                    this.Coord.PointName = dialog.Text;
                    // If the new name still clashes, the handler returns without storing,
                    // dismissing the dialog or finishing.
                    if (!await view.FindSameNameCoord(this.Coord))
                    {
                        view.AddToDB(this.Coord);
                        // The dialog is dismissed before FinishEx leaves the screen.
                        dialog.Dismiss();
                        this.FinishEx(this.ParcelableData);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion
    }
}
