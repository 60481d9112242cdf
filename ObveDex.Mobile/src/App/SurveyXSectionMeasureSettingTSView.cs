/*
 * TS measurement settings screen for stakes. OnInitialzeView copies the current TargetSetData and
 * the stored record type into the fields. DoWork writes the fields back into the same
 * TargetSetData, saves the record type, stores the target settings as current and applies them to
 * the TS controller. With no TargetSetData, neither method does anything, and the record type is
 * neither shown nor saved.
 */
namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 杭　観測設定画面
    /// </summary>
    public class SurveyXSectionMeasureSettingTSView : BaseMeasureSettingView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="targetSetData">測定条件のデータ</param>
        /// <param name="tsControl">TS測量機とやり取りするためのコントローラ</param>
        public SurveyXSectionMeasureSettingTSView(TargetSetData targetSetData, ObveDex.Mobile.Communications.TSControl tsControl)
            : base(targetSetData, tsControl)
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            TargetSetData targetSetData = this.TargetSetData;
            
            if (targetSetData != null)
            {
                // 観測条件
                ViewAverageCount.Item = targetSetData.AverageCount;
                ViewPrismConst.Item = targetSetData.PrismConst;
                ViewTargetType.Item = targetSetData.TargetType;
                // After the target type is set, SetPrismConst is called with that type.
                SetPrismConst(targetSetData.TargetType);
                ViewHeightTarget.Item = targetSetData.HeightTarget;
                ViewAccuracy.Item = targetSetData.Accuracy;

                // 記録方法
                ViewRecordType.AddStack(false);
                // The record type is read from SurveyXSectionMeasureSettingPrmIO, not from
                // TargetSetData, because it is stored on its own.
                SurveyXSectionMeasureSettingPrmIO prmio = new SurveyXSectionMeasureSettingPrmIO();
                prmio.Read();
                ViewRecordType.Item = prmio.RecordType;
                ViewRecordType.Visible = true;  // 初期状態は非表示なので表示
            }
        }

        /// <summary>
        /// Saves the screen values. The target values change the shared TargetSetData object
        /// itself, and are not written into a copy.
        /// </summary>
        public void DoWork()
        {
            // ここから更新処理
            TargetSetData targetSetData = this.TargetSetData;
            if (targetSetData != null)
            {
                targetSetData.AverageCount = ViewAverageCount.Item;
                targetSetData.PrismConst = ViewPrismConst.Item;
                targetSetData.TargetType = ViewTargetType.Item;
                targetSetData.HeightTarget = ViewHeightTarget.Item;
                targetSetData.Accuracy = ViewAccuracy.Item;

                // 記録設定
                SurveyXSectionMeasureSettingPrmIO prmio = new SurveyXSectionMeasureSettingPrmIO();
                // Reading before writing keeps the stored object in step, even though only
                // RecordType is changed.
                prmio.Read();
                prmio.RecordType = ViewRecordType.Item;
                prmio.Write();

                // レジストリに保管
                TargetSetReg.WriteCurrent(targetSetData);
                TargetSetTool.SetTSControl(TSControl, targetSetData);
            }
        }
    }
}
