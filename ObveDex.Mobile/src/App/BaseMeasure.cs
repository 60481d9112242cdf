/*
 * Static helpers shared by measurement screens. SetPPM writes the distance correction into the raw
 * data: the value from TSControl.GetDistPPM when a control is present and its meteorological
 * correction is ON, and 0.0 otherwise. ReadTempPressPrm reads the stored correction parameters and
 * hands back their temperature and pressure. MeasureMessage builds the prompt text, with a
 * separate pattern for GNSS connections.
 */
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;
using ObveDex.Mobile.App.Properties;

namespace ObveDex.Mobile.App
{
    public class BaseMeasure
    {
        public static void SetPPM(TSControl tsControl, ref TSRawData tsRawData)
        {
            if (tsControl != null && tsControl.CorrectionMeteorological == TSControl.CorrectionValue.ON)
                tsRawData.SetPPM(TSControl.GetDistPPM());
            else
                tsRawData.SetPPM(0.0);
        }
    

        public static void ReadTempPressPrm(out Temperature temp, out Pressure press)
        {
            CorrectionPrmIO correctionPrmIO = new CorrectionPrmIO();
            correctionPrmIO.Read();
            temp = correctionPrmIO.Temperature;
            press = correctionPrmIO.Pressure;
        }
    

        public static string MeasureMessage(string value)
        {
            // A null or empty value selects a generic message: the observation message for GNSS,
            // or the target caption otherwise.
            if (ConnectInstrumnetStylePrmIO.IsGNSS == true)
            {
                if (value == null || value == string.Empty)
                    return Properties.Resources.ObservationMessage;
                else
                    return string.Format(Properties.Resources.ObservationPoint, value);
            }
            else
            {
                string itemName = string.Empty;
                if (value == null || value == string.Empty)
                    itemName = Properties.Resources.TargetSet_Target;
                else
                    itemName = value;

                return string.Format(Properties.Resources.View_MeasureTitle_Mes, itemName);
            }
        }
    }
}
