namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System.Collections.Generic;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default cateye target.
    /// </summary>
    public class DefaultCateyeStickerTarget : DefaultPrismWithSizeTarget, ICateyeStickerTarget
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultCateyeStickerTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s.</param>
        /// <param name="initialWorkingMode">Initial <see cref="WorkingMode"/>.</param>
        /// <param name="targetSize">Size of the target.</param>
        public DefaultCateyeStickerTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, double targetSize)
            : base(supportedWorkingModes, initialWorkingMode, targetSize, TargetType.CateyeSticker)
        {
        }
    }
}
