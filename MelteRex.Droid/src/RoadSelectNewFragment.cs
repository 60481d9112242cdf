/*
 * Creates a new road alignment. The screen shows the OK button, and pressing it asks the view to
 * create the alignment in GlobalData.DataCenter. On success the screen finishes and hands its
 * parent a ParcelableData whose Int is 1024; when Create returns false, the screen stays open.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 道路線形新規作成画面
    /// </summary>
    public class RoadSelectNewFragment : BaseFragment
    {
        #region メソッド

        #region OnCreateView

        /// <summary>
        /// インスタンスを作成
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>作成したインスタンス</returns>
        protected override BaseView OnCreateInstance(DataCenter dataCenter)
        {
            // The view is built without the dataCenter argument, which this override does not use.
            return new RoadSelectNewView();
        }

        #endregion OnCreateView

        #region OnStart

        /// <summary>
        /// 開始処理
        /// </summary>
        public override void OnStart()
        {
            try
            {
                base.OnStart();

                // ボタンの表示
                VisibleButtonOK = true;
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnStart

        #region OnButtonOKClick

        /// <summary>
        /// 右ボタンクリック
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        protected override void OnButtonOKClick(object sender, EventArgs e)
        {
            try
            {
                base.OnButtonOKClick(sender, e);

                RoadSelectNewView instance = Instance as RoadSelectNewView;
                if (instance != null)
                {
                    // Creation runs against GlobalData.DataCenter, not the dataCenter that was
                    // given to OnCreateInstance.
                    if (instance.Create(GlobalData.DataCenter))
                    {
                        // 親画面に戻る
                        ParcelableData extra = new ParcelableData();
                        // The parent receives this fixed value through Finish only after a
                        // successful Create. Nothing is passed back when creation fails.
                        extra.Int = 1024;
                        Finish(extra);
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        #endregion OnButtonOKClick

        #endregion メソッド
    }
}
