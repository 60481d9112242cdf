namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
    /// <summary>
    /// Target interface for direct reflex.
    /// </summary>
    public interface IDirectReflexTarget : ITarget
    {
        /// <summary>
        /// Gets or sets a value indicating whether or not to activate the measurement laser (visual laser pointer) that can be used for the target alignment.
        /// </summary>
        /// <value>If <c>true</c>, activate the visual laser on the instrument. The laser light may be visible only if an appropriate transmitting head is attached to the instrument (e.g. R1000). </value>
        bool UseLaserPointer { get; set; }

        /// <summary>
        /// Gets a value indicating whether using the measurement laser (visual laser pointer) can be activate or not;
        /// </summary>
        /// <value>If <c>true</c>, target supports to activate the visual laser. 
        /// <para>If <c>false</c>, target does not support to activate the visual laser. Or a transmitting head is not attached to the instrument.</para>
        /// </value>
        bool IsLaserSupported { get; }
    }
}
