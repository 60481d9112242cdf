/*
 * Moves target settings between a TargetSetData object and the screen's input views.
 * OnInitialzeView copies each field into its view. DoWork copies the views back, saves the data to
 * the registry through TargetSetReg, reapplies it to the TS through TargetSetTool, and then calls
 * WriteStack on three views. Both methods do nothing when TargetSetData is null.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 計測情報設定
    /// </summary>
    public class MeasureSettingView : BaseMeasureSettingView
    {
        /// <summary>コンストラクタ</summary>
        /// <param name="targetSetData">アプリ側での計測情報設定保持用構造体</param>
        /// <param name="tsControl">TS制御情報</param>
        public MeasureSettingView(TargetSetData targetSetData, TSControl tsControl)
            : base(targetSetData, tsControl)
        {
        }

        /// <summary>
        /// 計測情報設定画面を初期化する
        /// </summary>
        public override void OnInitialzeView()
        {
            TargetSetData data = TargetSetData;
            if (data != null)
            {
                // 総平均回数
                ViewAverageCount.Item = data.AverageCount;

                // プリズム定数
                ViewPrismConst.Item = data.PrismConst;
                
                // プリズム定数入力モード
                ViewTargetType.Item = data.TargetType;
                // Runs after the prism constant and target type views are filled, and passes the
                // target type just loaded.
                SetPrismConst(data.TargetType);

                // ターゲット高
                ViewHeightTarget.Item = data.HeightTarget;

                // 計測精度
                ViewAccuracy.Item = data.Accuracy;

                // 計測モード
                ViewRecordType.Item = data.RecordType;
                // The record type view is shown or hidden from VisibleRecordType each time the
                // view is initialised.
                ViewRecordType.Visible = VisibleRecordType;
            }
        }

        /// <summary>計測情報設定変更完了時の処理</summary>
        public void DoWork()
        {
            TargetSetData data = TargetSetData;
            if (data != null)
            {
                // 総平均回数を取得
                data.AverageCount = ViewAverageCount.Item;

                // プリズム定数を取得
                data.PrismConst = ViewPrismConst.Item;
                
                // プリズム定数入力モードを取得
                data.TargetType = ViewTargetType.Item;

                // ターゲット高を取得
                data.HeightTarget = ViewHeightTarget.Item;

                // 計測精度を取得
                data.Accuracy = ViewAccuracy.Item;

                // 計測モードを取得
                data.RecordType = ViewRecordType.Item;

                // ターゲットセットデータを設定レジストリへ書き込む
                TargetSetReg.WriteCurrent(data);

                // TSへ再設定
                TargetSetTool.SetTSControl(TSControl, data);

                // 状態復帰用のデータを記録
                ViewAverageCount.WriteStack();
                // Only the average count, prism constant and target height views call WriteStack;
                // the other views do not.
                ViewPrismConst.WriteStack();
                ViewHeightTarget.WriteStack();
            }
        }
    }
}
