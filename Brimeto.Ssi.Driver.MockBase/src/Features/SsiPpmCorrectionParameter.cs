/*
 * Simulated GNSS PPM correction parameter whose two properties return fixed constants. Each
 * property first calls the sensor's ThrowSensorErrors with true.
 */
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.Interfaces;

namespace Brimeto.Ssi.Driver.MockBase.Features
{
   /// <summary>
   /// GNSS PPM Correction Parameter
   /// </summary>
   public class SsiPpmCorrectionParameter : SsiPpmCorrectionParameterBase
   {
      private MockSensorBase m_sensor;

      public SsiPpmCorrectionParameter(MockSensorBase sensor)
      {
         m_sensor = sensor;
      }

      public override double CarrierWaveLength
      {
         get
         {
            // The error check runs before the value is returned, so a reported sensor error stops
            // the read.
            m_sensor.ThrowSensorErrors(true);
            return 80.123;
         }
      }

      public override double RefractiveIndex
      {
         get
         {
            m_sensor.ThrowSensorErrors(true);
            return 270.1;
         }
      }
   }
}
