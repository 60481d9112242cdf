/*
 * Holds the state of the width-measurement management screen: its mode, the measurement record
 * being edited, a list of records and a page transition flag. GetInstance recovers it from the
 * shared base type. ReadTempPressPrm and InitXMeasurePntsData fill conditions and instrument
 * settings for the current XMeasurePnts.
 */
using System.Collections.Generic;
using ObveDex.Mobile.DBManager;
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    public class XSecWidthManageData : BaseLogicData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">データセンター</param>
        public XSecWidthManageData(DataCenter dataCenter)
            : base(dataCenter)
        {
            // New instances start in New mode, with an empty record and an empty list.
            XSectionManageType = XSectionManageType.New;
            XMeasurePnts = new XMeasurePnts();
            ListPnts = new List<XMeasurePnts>();
            Flag = true;
        }

        /// <summary>
        /// 幅測量結果管理画面モード
        /// </summary>
        public XSectionManageType XSectionManageType { get; set; }

        /// <summary>
        /// 幅測量管理点編集データ 
        /// </summary>
        public XMeasurePnts XMeasurePnts { get; set; }

        public List<XMeasurePnts> ListPnts { get; set; }

        /// <summary>
        /// 頁遷移フラグ
        /// </summary>
        public bool Flag { get; set; }

        /// <summary>
        /// 引数を自クラスへキャストして返す
        /// </summary>
        /// <param name="input">任意のデータ</param>
        /// <returns>引数を自クラスへキャストしたもの</returns>
        public static XSecWidthManageData GetInstance(BaseLogicData input)
        {
            if (input == null)
            {
                return null;
            }

            // An input of any other type also gives null, through the as cast.
            return input as XSecWidthManageData;
        }

        /// <summary>
        /// 気圧温度取得
        /// </summary>
        /// <param name="temp">出力</param>
        /// <param name="press">出力</param>
        public void ReadTempPressPrm(out Temperature temp, out Pressure press)
        {
            // These values are kept only when the measurement has points but the raw observation
            // of its first root point is not found.
            temp = (Temperature)20.0;
            press = (Pressure)1024.0;

            XMeasureControl xMeasureControl = new XMeasureControl(DataCenter);
            XMeasurePnt pnt = Util.Find(xMeasureControl.SearchDbByParentID(XMeasurePnts.XMeasurePntsID), 0);
            if (pnt == null)
            {
                // With no points yet, the values come from BaseMeasure instead of the database.
                BaseMeasure.ReadTempPressPrm(out temp, out press);
                return;
            }

            TSRawData rawData = RawDataControl.SearchDB(DataCenter, (int)pnt.TSRawID);
            if (rawData != null)
            {
                temp = rawData.Temperature;
                press = rawData.Pressure;
            }
            return;
        }

        /// <summary>
        /// 機器情報初期化、編集データに設定
        /// </summary>
        public void InitXMeasurePntsData()
        {
            // Copies into the current XMeasurePnts object, so it acts on whatever record that
            // property holds when called.
            WeatherPrmIO weather = new WeatherPrmIO();
            weather.Read();

            InstrumentPrmIO instrument = new InstrumentPrmIO();
            instrument.Read();

            XMeasurePnts.WeatherCode = weather.Weather;
            XMeasurePnts.WindScale = weather.Wind;
            XMeasurePnts.MachineName = instrument.ModelName;
            XMeasurePnts.SerialNO = instrument.SerialNo;
            XMeasurePnts.Observer = instrument.Observer;
        }
    }
}
