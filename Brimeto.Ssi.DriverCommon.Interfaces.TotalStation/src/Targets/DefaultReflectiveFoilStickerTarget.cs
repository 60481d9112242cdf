namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Targets
{
    using System.Collections.Generic;
    using Brimeto.Ssi.Interfaces.TotalStation.Targets;

    /// <summary>
    /// Default reflective foil sticker target.
    /// </summary>
    public class DefaultReflectiveFoilStickerTarget : DefaultPrismWithSizeTarget, IReflectiveFoilStickerTarget
    {
        /// <summary>
        /// Initializes new instance of <see cref="DefaultReflectiveFoilStickerTarget"/>.
        /// </summary>
        /// <param name="supportedWorkingModes">List of supported <see cref="WorkingMode"/>s.</param>
        /// <param name="initialWorkingMode">Initial <see cref="WorkingMode"/>.</param>
        /// <param name="targetSize">Size of the target.</param>
        public DefaultReflectiveFoilStickerTarget(IEnumerable<WorkingMode> supportedWorkingModes, WorkingMode initialWorkingMode, double targetSize)
            : base(supportedWorkingModes, initialWorkingMode, targetSize, TargetType.ReflectiveFoilSticker)
        {
        }
    }
}
