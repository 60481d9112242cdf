/*
 * Keeps a tab counter and a GNSS measurement setting shared by the GNSS settings screens. Once the
 * counter reaches two, RecodeData raises the minimum satellite count to suit the chosen
 * constellations, saves it and shows a message.
 */
using ObveDex.Mobile.Common;
using System;
using System.Threading.Tasks;

namespace ObveDex.Mobile.App
{
    internal class CommonData
    {
        public static int TabCount { get; internal set; }
        public static MeasureSettingGNSSPrmIO MeasureSetting { get; internal set; }

        /// <summary>
        /// Does nothing until TabCount is at least 2, then resets the counter to 0. With Galileo
        /// and GLONASS both on, LimitMinSVS is raised to at least 7. With either one alone, it is
        /// raised to at least 6. Each branch returns, so at most one raise, write and message
        /// happen. Example: Galileo only with LimitMinSVS 4 becomes 6, WriteLimitMinSVS saves it
        /// and the Galileo message is awaited.
        /// </summary>
        public static async System.Threading.Tasks.Task RecodeData()
        {
            if (TabCount < 2)
            {
                return;
            }
            TabCount = 0;

            // With no shared setting, the counter is still reset and nothing else happens.
            if (MeasureSetting != null)
            {
                if (MeasureSetting.SatelliteGALILEO && MeasureSetting.SatelliteGLONASS)
                {
                    if (MeasureSetting.LimitMinSVS < 7)
                    {
                        MeasureSetting.LimitMinSVS = 7;
                        MeasureSetting.WriteLimitMinSVS();
                        await MesBox.ShowOKAsync(Properties.Resources.MeasureSettingGNSS_UseGlonassAndGalileo);
                    }
                    return;
                }

                if (MeasureSetting.SatelliteGALILEO)
                {
                    if (MeasureSetting.LimitMinSVS < 6)
                    {
                        MeasureSetting.LimitMinSVS = 6;
                        MeasureSetting.WriteLimitMinSVS();
                        await MesBox.ShowOKAsync(Properties.Resources.MeasureSettingGNSS_UseGalileo);
                    }
                    return;
                }

                if (MeasureSetting.SatelliteGLONASS && MeasureSetting.LimitMinSVS < 6)
                {
                    MeasureSetting.LimitMinSVS = 6;
                    MeasureSetting.WriteLimitMinSVS();
                    await MesBox.ShowOKAsync(Properties.Resources.MeasureSettingGNSS_UseGlonass);
                }
            }
        }
    }
}
