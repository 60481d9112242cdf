namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default Brimeto360 target.
    /// </summary>
    public class DefaultBrimeto360Target : DefaultPrismIdTarget, IBrimeto360Target
    {
        /// <summary>
        /// Backing field for <see cref="ListSupportedCheckIdModes"/>.
        /// </summary>
        private readonly Brimeto360CheckIdMode[] _supportedCheckIdModes;

        /// <summary>
        /// Backing field for <see cref="CheckIdMode"/>.
        /// </summary>
        private Brimeto360CheckIdMode _checkIdMode;

        /// <summary>
        /// Initializes new instance of <see cref="DefaultBrimeto360Target"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s: Standard", "Optimized for long, offset mode", "Optimized for short, range mode".</param>
        /// <param name="initialWorkingMode"><see cref="WorkingMode"/>.</param>
        /// <param name="supportedTargetIds">List of supported <see cref="DefaultPrismIdTarget.TargetId" />.</param>
        /// <param name="initialTargetId">Initial <see cref="DefaultPrismIdTarget.TargetId" />.</param>
        /// <param name="supportedCheckIdModes">List of supported mode for checking target ID.</param>
        /// <param name="initialCheckIdMode">Initial mode for checking target ID.</param>
        public DefaultBrimeto360Target(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, IEnumerable<int> supportedTargetIds, int initialTargetId, Brimeto360CheckIdMode[] supportedCheckIdModes, Brimeto360CheckIdMode initialCheckIdMode)
            : base(supportedWorkingModes, initialWorkingMode, supportedTargetIds, initialTargetId, TargetType.Brimeto360)
        {
            // The array must be assigned before CheckIdMode, because the setter checks membership
            // in it. The base constructor has already validated the working mode and target ID.
            _supportedCheckIdModes = supportedCheckIdModes;
            CheckIdMode = initialCheckIdMode;
        }

        #region Brimeto 360 Target specifics

        /// <summary>
        /// Gets or sets <see cref="Brimeto360CheckIdMode" />.
        /// </summary>
        public Brimeto360CheckIdMode CheckIdMode
        {
            get
            {
                return _checkIdMode;
            }

            set
            {
                // Contains on the array is the LINQ extension. A null array throws here, and an
                // empty array rejects every mode.
                if (!_supportedCheckIdModes.Contains(value))
                {
                    throw new ArgumentException("Value is not in list of supported check target ID modes.", "value");
                }

                _checkIdMode = value;
            }
        }

        /// <summary>
        /// Gets all supported <see cref="Brimeto360CheckIdMode" /> values.
        /// </summary>
        /// <returns>All supported <see cref="Brimeto360CheckIdMode" /> values.</returns>
        public IEnumerable<Brimeto360CheckIdMode> ListSupportedCheckIdModes()
        {
            // This returns the stored array itself, so a caller who casts it back to an array can
            // modify the supported set.
            return _supportedCheckIdModes;
        }

        #endregion
    }
}
