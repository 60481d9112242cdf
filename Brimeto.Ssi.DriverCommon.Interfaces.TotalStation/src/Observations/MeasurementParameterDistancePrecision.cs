using System;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Observations
{
   /// <summary>
   /// Measurement parameter for specification of the distance precision of measurements.
   /// </summary>
   public class MeasurementParameterDistancePrecision : IMeasurementParameterDistancePrecision
   {
      private double _standardDeviation;
      private double _standardDeviationMinLimit;
      private double _standardDeviationMaxLimit;

      /// <summary>
      /// Initializes a new instance of the <see cref="MeasurementParameterDistancePrecision"/> class.
      /// </summary>
      /// <param name="standardDeviation"><see cref="StandardDeviation"/>.</param>
      /// <param name="standardDeviationMinLimit"><see cref="StandardDeviationMinLimit"/>.</param>
      /// <param name="standardDeviationMaxLimit"><see cref="StandardDeviationMaxLimit"/>.</param>
      public MeasurementParameterDistancePrecision(double standardDeviation, double standardDeviationMinLimit,
                                                   double standardDeviationMaxLimit)
      {
         // The limits are set before the deviation so that they are in place for any later range
         // check; they have private setters and never change after construction.
         StandardDeviationMinLimit = standardDeviationMinLimit;
         StandardDeviationMaxLimit = standardDeviationMaxLimit;
         // The initial value is stored straight into the field, so the limit check in the
         // StandardDeviation setter is skipped; a value outside the limits is accepted here and
         // only a later assignment through the property is checked.
         _standardDeviation = standardDeviation;
      }

      #region IMeasurementParameter Members

      /// <summary>
      /// Gets the type of the parameter.
      /// </summary>
      /// <returns>Returns the type of the parameter.</returns>
      public MeasurementParameterType Type
      {
         get { return MeasurementParameterType.DistancePrecision; }
      }

      #endregion

      #region IMeasurementParameterDistancePrecision Members

      /// <summary>
      /// Gets and sets the measurement precision (standard deviation) in meters.
      ///
      /// An <see cref="ArgumentOutOfRangeException"/> is thrown if the standard deviation is set smaller than
      /// <see cref="StandardDeviationMinLimit"/> or bigger than <see cref="StandardDeviationMaxLimit"/>.
      /// </summary>
      public virtual double StandardDeviation
      {
         get
         {
            return _standardDeviation;
         }
         set
         {
            // The upper limit is tested first, so when the minimum is larger than the maximum
            // every value fails and the message names the maximum. A value equal to either limit
            // passes, so the range is inclusive, for example 0.001 with limits 0.001 and 0.01.
            if (value > StandardDeviationMaxLimit)
            {
               throw new ArgumentOutOfRangeException("MeasurementParameterDistancePrecision", String.Format(
                    "Standard deviation ({0} m) must not be bigger than standard deviation maximum ({1} m).",
                    value, StandardDeviationMaxLimit));
            }
            else if (value < StandardDeviationMinLimit)
            {
               throw new ArgumentOutOfRangeException("MeasurementParameterDistancePrecision", String.Format(
                    "Standard deviation ({0} m) must not be smaller than standard deviation minimum ({1} m).",
                    value, StandardDeviationMinLimit));
            }
            // Assigned only after both checks pass; a rejected value leaves the previous deviation
            // unchanged.
            _standardDeviation = value;
         }
      }

      /// <summary>
      /// Gets the lower limit for the standard deviation.
      /// </summary>
      public double StandardDeviationMinLimit
      {
         get
         {
            return _standardDeviationMinLimit;
         }
         private set
         {
            _standardDeviationMinLimit = value;
         }
      }

      /// <summary>
      /// Gets the upper limit for the standard deviation.
      /// </summary>
      public double StandardDeviationMaxLimit
      {
         get
         {
            return _standardDeviationMaxLimit;
         }
         private set
         {
            _standardDeviationMaxLimit = value;
         }
      }

      #endregion
   }
}
