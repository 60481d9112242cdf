using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
   /// <summary>
   /// Measurement parameter for specification of the measurement speed.
   ///
   /// Note: The measurement mode describes how often the total station is observing an
   /// angle or distance.
   /// </summary>
   public class MeasurementParameterSpeed : IMeasurementParameterMode
   {
      /// <summary>
      /// Starts as the default value of MeasurementMode, which the constructor does not check
      /// against the supported modes, so Mode can return a value that its own setter would reject.
      /// </summary>
      private MeasurementMode _mode;

      #region IMeasurementParameter Members

      /// <summary>
      /// Gets the type of the parameter.
      /// </summary>
      /// <returns>Returns the type of the parameter.</returns>
      public MeasurementParameterType Type
      {
         get { return MeasurementParameterType.MeasurementMode; }
      }

      #endregion

      #region IMeasurementParameterMode Members

      /// <summary>
      /// Gets the list of measurement settings supported.
      /// </summary>
      /// <returns>Returns the list of measurement settings supported.</returns>
      public IEnumerable<MeasurementMode> ListSupportedMeasurementModes()
      {
         // This list is fixed and is built again on each call; the Mode setter checks values
         // against it, so adding a mode here makes that mode assignable.
         yield return MeasurementMode.Tracking;
         yield return MeasurementMode.Tracking_High_Speed;
      }

      /// <summary>
      /// Gets and sets the measurement technique used by the total station to measure angles and distances. It
      /// needs to be verified if given mode is supported by calling
      /// <see cref="ListSupportedMeasurementModes"/>.
      ///
      /// Note: The measurement mode describes how often the total station is observing an
      /// angle or distance.
      /// </summary>
      public virtual MeasurementMode Mode
      {
         get
         {
            return _mode;
         }
         set
         {
            // Contains walks the whole yielded sequence on every assignment, which costs little
            // with two entries.
            if (ListSupportedMeasurementModes().Contains(value))
            {
               _mode = value;
            }
            else
            {
               // An unsupported value throws and the previous mode is kept.
               throw new ArgumentException("Speed is not supported.",
                                          "value");
            }
         }
      }

      #endregion
   }
}
