namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Possible operation mode for the laser pointer
    /// </summary>
    public enum LaserPointerOperationMode
    {
       /// <summary>
       /// Off.
       /// </summary>
       Off,

       /// <summary>
       /// Low light mode.
       /// </summary>
       LowLight,

       /// <summary>
       /// Standard mode.
       /// </summary>
       Standard,

       /// <summary>
       /// Extended range, flashing.
       /// </summary>
       ExtendedRangeFlashing
    }

    /// <summary>
    /// Target interface for laser pointer with advanced properties
    /// </summary>
    public interface ILaserPointerAdvancedTarget : ITarget
    {
       /// <summary>
       /// Gets or sets the mode for operating the laser pointer.
       /// </summary>
       LaserPointerOperationMode OperationMode { get; set; }
    }
}
