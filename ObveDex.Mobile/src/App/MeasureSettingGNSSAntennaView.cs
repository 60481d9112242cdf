/*
 * Concrete antenna settings screen that loads stored GNSS settings into the base rows and saves
 * them back. OnInitialzeView fills the rows, hides the rows that do not apply when IsRTKBase is
 * set, and makes sure the shared CommonData.MeasureSetting exists and holds stored values. DoWork
 * persists the rows first, then copies a subset into that shared object and awaits
 * CommonData.RecodeData.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    public class MeasureSettingGNSSAntennaView : BaseMeasureSettingGNSSView
    {
        public MeasureSettingGNSSAntennaView(GNSSControl gnssControl) : base(gnssControl) { }

        /// <summary>
        /// The antenna type follows the same rule as the base constructor: the connected
        /// instrument's id wins over the stored one. The stored AntennaTotalHeight is not put into
        /// any row here.
        /// </summary>
        public override void OnInitialzeView()
        {
            MeasureSettingGNSSPrmIO _setting = new MeasureSettingGNSSPrmIO();
            _setting.Read();
            //設定値の反映

            ViewAverageCount.Item = _setting.AverageCount;
            //ベースモードならArrayCountを計測では反映しないため見えなくする。
            ViewAverageCount.Visible = !IsRTKBase;

            ViewAntennaHeight.Item = _setting.AntennaHeight;
            AntennaVM.Antenna_ID tmpantennaid;
            if (GNSSControl != null)
            {
                tmpantennaid = (AntennaVM.Antenna_ID)GNSSControl.InstInformation.AntennaID;
            }
            else
            {
                tmpantennaid = _setting.AntennaID;
            }
            ViewAntennaType.Item = new AntennaVM(tmpantennaid);
            ViewRecordType.Item = _setting.RecordType;
            ViewRecordType.Visible = VisibleRecordType;

            ViewMeasureMode.Item = _setting.Measure;
            ViewMeasureMode.Visible = !IsRTKBase;

            ViewBubbleLimit.Item = _setting.BubbleLimit;
            ViewBubbleLimit.Visible = !IsRTKBase;

            ViewBubbleSence.Item = _setting.BubbleSence;
            ViewBubbleSence.Visible = !IsRTKBase;

            //［次へ］で戻ってくることがあるので
            if (CommonData.MeasureSetting == null)
            {
                CommonData.MeasureSetting = new MeasureSettingGNSSPrmIO();
            }
            // Read replaces every field of the shared object with stored values, so it also picks
            // up what an earlier DoWork saved through WriteAnttena.
            CommonData.MeasureSetting.Read();
        }

        /// <summary>
        /// データの横渡し設定
        /// </summary>
        /// <returns></returns>
        public async Task DoWork()
        {
            // Persisting first means the store holds the row values even when
            // CommonData.MeasureSetting is null and nothing else runs.
            WriteAnttena();
            if (CommonData.MeasureSetting != null)
            {
                // Only the count, both heights, the antenna id and the record type are copied.
                // Measure mode and bubble settings are persisted but not copied into the shared
                // object.
                CommonData.MeasureSetting.AverageCount = ViewAverageCount.Item;
                CommonData.MeasureSetting.AntennaHeight = ViewAntennaHeight.Item;
                CommonData.MeasureSetting.AntennaTotalHeight = ViewAntennaTotalHeight.Item;
                AntennaVM antennaVM = ViewAntennaType.Item;
                CommonData.MeasureSetting.AntennaID = antennaVM.AntennaId;
                CommonData.MeasureSetting.RecordType = ViewRecordType.Item;

                await CommonData.RecodeData();
            }
        }

        /// <summary>
        /// 戻る際のタブカウントアップ制御
        /// </summary>
        public void TabCountUp()
        {
            // This only increments the shared counter.
            CommonData.TabCount++;
        }

        private void WriteAnttena()
        {
            // A new object starts from defaults, but WriteAnttena stores only the fields set
            // below. Limits and satellite choices in the store are therefore left untouched.
            MeasureSettingGNSSPrmIO _setting = new MeasureSettingGNSSPrmIO();

            _setting.AverageCount = ViewAverageCount.Item;
            _setting.AntennaHeight = ViewAntennaHeight.Item;
            _setting.AntennaTotalHeight = ViewAntennaTotalHeight.Item;
            AntennaVM antennaVM = ViewAntennaType.Item;
            _setting.AntennaID = antennaVM.AntennaId;
            _setting.RecordType = ViewRecordType.Item;
            _setting.Measure = ViewMeasureMode.Item;
            _setting.BubbleLimit = ViewBubbleLimit.Item;
            _setting.BubbleSence = ViewBubbleSence.Item;
            _setting.WriteAnttena();


        }



    }
}
