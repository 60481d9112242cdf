namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Extends the EDM targets with adjustment for distance precision
    /// </summary>
    public interface IDistancePrecision
    {
        /// <summary>
        /// Gets or sets the standard deviation for EDM measurements in millimeters (e.g. 2 mm + 2 ppm).
        /// </summary>
        /// <value>The standard deviation in millimeters.</value>
        double StandardDeviation { get; set; }

        /// <summary>
        /// Gets the minimum possible value for StandardDeviation
        /// </summary>
        /// <value>Minimum possible value of standard deviation</value>
        double StandardDeviationMinLimit { get; }

        /// <summary>
        /// Gets the maximum possible value for StandardDeviation
        /// </summary>
        /// <value>Maximum possible value of standard deviation</value>
        double StandardDeviationMaxLimit { get; }
    }
}
