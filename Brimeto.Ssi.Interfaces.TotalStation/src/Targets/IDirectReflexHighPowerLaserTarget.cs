namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
	/// <summary>
	/// Target interface for high power laser direct reflex.
	/// </summary>
	public interface IDirectReflexHighPowerLaserTarget : IDirectReflexTarget, ITarget
    {
		/// <summary>
		/// Gets the laser offset in millimeters.
		/// </summary>
		/// <value>The laser offset in millimeters.</value>
		double LaserOffset { get; }
	}
}
