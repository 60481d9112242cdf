/*
 * Runs the known-point station setup screen on the shared known-point logic data. When the user
 * changes the station-mark entry in the view, a callback copies that choice into the shared
 * selection data with a fixed 150 m radius, or clears both when none is chosen. OK awaits the
 * view's work and moves to the known-point measurement screen, and the options menu opens the
 * settings screen. Destroying the fragment resets the shared selection, so no old mark is left
 * behind.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    public class StationKnownPointFragment : BaseReferencePositionFragment
    {
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            StationKnownPointView view = new StationKnownPointView(GlobalData.StationKnownPointLogicData);
            // Registers the handler below, so that station-mark edits in the view update the
            // shared selection data.
            view.SetCoordInstChanged(OnCoordInstChanged);

            return view;
        }

        /// <summary>
        /// Viewクラスで入力した局標設置が変更された時の処理です。
        /// </summary>
        private void OnCoordInstChanged()
        {
            // This reads Instance, not the local view from creation; if Instance is not a
            // known-point view, the shared data is left unchanged.
            StationKnownPointView instance = Instance as StationKnownPointView;
            if(instance != null)
            {
                if (instance.ViewCoordInst.Item != null)
                {
                    // 距離連結のグローバルデータに局標設置を設定します。
                    GlobalData.SelectData.CoordInst = instance.ViewCoordInst.Item;

                    // 現在登録されている局標設置半径の距離ではないため、デフォルトで150mを設定しておく。
                    GlobalData.SelectData.RadiusInst = new Distance(150d);
                }
                else
                {
                    // 局標設置をnullに変更する。
                    GlobalData.SelectData.CoordInst = null;
                    // Both fields are cleared together, so the radius is empty whenever there is
                    // no station mark.
                    GlobalData.SelectData.RadiusInst = Distance.DataEmpty;
                }
            }
        }

        public override void OnStart()
        {
            try
            {
                base.OnStart();

                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override async void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                StationKnownPointView instance = Instance as StationKnownPointView;
                if (instance != null &&
                    await instance.DoWork())
                {
                    StartFragment(typeof(StationKnownPointMeasureFragment));
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        protected override void OnOptionsItemSelected(object sender, EventArgs e)
        {
            try
            {
                base.OnOptionsItemSelected(sender, e);

                // メインオプションメニューの選択項目を取得する。
                StationKnownPointView.OptionMenuItem selectItem = StationKnownPointView.OptionMenuItem.Settings;
                // The ref value starts as Settings. Nothing opens unless GetMenuItem returns true,
                // and only the Settings item leads to a screen.
                if (SelectItemData.GetMenuItem(sender, ref selectItem))
                {
                    // 選択画面を実行する。
                    if (selectItem == StationKnownPointView.OptionMenuItem.Settings)
                    {
                        // 設定画面を実行する。
                        StartFragment(typeof(StationKnownPointSettingsFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        public override void OnDestroy()
        {
            try
            {
                // 距離連結のグローバルデータを初期化する。
                GlobalData.SelectData.CoordInst = null;
                // The reset runs before base.OnDestroy and matches the empty state set when the
                // station mark is cleared.
                GlobalData.SelectData.RadiusInst = Distance.DataEmpty;

                base.OnDestroy();
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
