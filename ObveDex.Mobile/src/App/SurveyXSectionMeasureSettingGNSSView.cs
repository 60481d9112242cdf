/*
 * GNSS measurement settings screen for stakes. OnInitialzeView fills the fields from the stored
 * GNSS measurement settings and from the cross-section record-type setting. It also makes sure
 * CommonData.MeasureSetting exists and is freshly read. DoWork reads both settings again,
 * overwrites them with the field values and writes them back. It then awaits
 * CommonData.RecodeData.
 */
namespace ObveDex.Mobile.App
{
    using System.Threading.Tasks;

    using ObveDex.Mobile.Communications;

    /// <summary>
    /// 杭　観測設定画面(GNSS測量)
    /// </summary>
    public class SurveyXSectionMeasureSettingGNSSView : BaseMeasureSettingGNSSView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="gnssControl">GNSSControl</param>
        public SurveyXSectionMeasureSettingGNSSView(GNSSControl gnssControl)
            : base(gnssControl)
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void OnInitialzeView()
        {
            MeasureSettingGNSSPrmIO prmio = new MeasureSettingGNSSPrmIO();
            prmio.Read();
            
            // 観測条件
            ViewAverageCount.Item = prmio.AverageCount;
            ViewAntennaHeight.Item = prmio.AntennaHeight;
            // The antenna field holds an AntennaVM built from the stored antenna ID and the GNSS
            // controller. DoWork takes the ID back from it.
            ViewAntennaType.Item = new AntennaVM(prmio.AntennaID, GNSSControl);
            ViewMeasureMode.Item = prmio.Measure;
            ViewBubbleLimit.Item = prmio.BubbleLimit;
            ViewBubbleSence.Item = prmio.BubbleSence;

            // 記録方法
            ViewRecordType.AddStack(false);
            SurveyXSectionMeasureSettingPrmIO recordTypePrmIO = new SurveyXSectionMeasureSettingPrmIO();
            recordTypePrmIO.Read();
            ViewRecordType.Item = recordTypePrmIO.RecordType;
            // The record-type field is hidden by default and is shown only on this screen.
            ViewRecordType.Visible = true;  // 初期状態は非表示なので表示

            if (CommonData.MeasureSetting == null)
            {
                // The shared setting object is created on first use. It is read again on every
                // initialisation, so it reflects the stored values.
                CommonData.MeasureSetting = new MeasureSettingGNSSPrmIO();
            }
            CommonData.MeasureSetting.Read();
        }

        /// <summary>
        /// 設定値を登録する
        /// </summary>
        /// <returns>非同期処理オブジェクト</returns>
        public async Task DoWork()
        {
            MeasureSettingGNSSPrmIO prmio = new MeasureSettingGNSSPrmIO();
            // The stored settings are read before being changed, so any field this screen does not
            // edit keeps its saved value when written back.
            prmio.Read();
            
            prmio.AverageCount = ViewAverageCount.Item;
            prmio.AntennaHeight = ViewAntennaHeight.Item;
            // AntennaTotalHeight is saved from its field here, but it is not loaded in
            // OnInitialzeView.
            prmio.AntennaTotalHeight = ViewAntennaTotalHeight.Item;

            AntennaVM antenna = ViewAntennaType.Item;
            prmio.AntennaID = antenna.AntennaId;

            prmio.Measure = ViewMeasureMode.Item;
            prmio.BubbleLimit = ViewBubbleLimit.Item;
            prmio.BubbleSence = ViewBubbleSence.Item;

            prmio.Write();
            
            // 記録設定
            SurveyXSectionMeasureSettingPrmIO recordTypePrm = new SurveyXSectionMeasureSettingPrmIO();
            recordTypePrm.Read();
            recordTypePrm.RecordType = ViewRecordType.Item;
            // The record type is saved separately under the cross-section key, where the
            // coordinate measuring screens read it.
            recordTypePrm.Write();
            
            await CommonData.RecodeData();
        }

        /// <summary>
        /// タブ数をカウントアップする
        /// </summary>
        public void TabCountUp()
        {
            CommonData.TabCount++;
        }
    }
}
