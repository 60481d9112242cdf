using Brimeto.Ssi.Interfaces.TotalStation.InstrumentAccuracies;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.InstrumentAccuracies
{
    /// <summary>
    /// Accuracy of a TotalStation
    /// </summary>
    public class InstrumentAccuracyTotalStation : IInstrumentAccuracyTotalStation
    {
        /// <summary>
        /// See <see cref="IInstrumentAccuracyTotalStation.HorizontalAngleAccuracy"/>
        /// </summary>
        public double HorizontalAngleAccuracy { get; private set; }

        /// <summary>
        /// See <see cref="IInstrumentAccuracyTotalStation.VerticalAngleAccuracy"/>
        /// </summary>
        public double VerticalAngleAccuracy { get; private set; }

        /// <summary>
        /// See <see cref="IInstrumentAccuracyTotalStation.EDMAccuracyAdditionConstant"/>
        /// </summary>
        public double EDMAccuracyAdditionConstant { get; private set; }

        /// <summary>
        /// See <see cref="IInstrumentAccuracyTotalStation.EDMAccuracyScaleFactor"/>
        /// </summary>
        public double EDMAccuracyScaleFactor { get; private set; }

        /// <summary>
        /// Creates a new <see cref="IInstrumentAccuracyTotalStation"/> with the specified
        /// parameters.
        /// </summary>
        public InstrumentAccuracyTotalStation(double horizontalAngleAccuracy, double verticalAngleAccuracy, double edmAccuracyConstant, double edmAccuracyScaleFactor)
        {
            // All four accuracy figures are stored exactly as passed; no sign or range validation
            // happens, and the values are read-only afterwards.
            HorizontalAngleAccuracy = horizontalAngleAccuracy;
            VerticalAngleAccuracy = verticalAngleAccuracy;
            // The constructor parameter edmAccuracyConstant fills the property
            // EDMAccuracyAdditionConstant; the names differ but the value is the same.
            EDMAccuracyAdditionConstant = edmAccuracyConstant;
            EDMAccuracyScaleFactor = edmAccuracyScaleFactor;
        }
    }
}
