using System;

namespace Brimeto.Ssi.Interfaces.TotalStation.Targets
{
	/// <summary>
	/// Target interface for direct reflex (DR) measurements with advanced properties
	/// </summary>
	public interface IDirectReflexAdvancedTarget : IDirectReflexTarget, ITarget
    {
		/// <summary>
		/// Gets or sets a value indicating whether the DR large search (weak reflex) will be active during EDM measurements.
		/// </summary>
		/// <value>If true, the DR large search (weak reflex) will be activated.</value>
		/// <remarks>Note that the DR large search must also be activated on the instrument in the corresponding EDMTarget object (See <see cref="SsiEdmDrTarget.DrEnableWeakSignal"/>).</remarks>
		bool UseWeakSignal { get; set; }

		/// <summary>
		/// Gets the minimum limits for direct reflex search range in millimeters.
		/// </summary>
		/// <value>The minimum limit in millimeters.</value>
		/// <exception cref="NotSupportedException">The range is not specified for the current instrument.</exception>
		double DRSearchRangeMinLimit { get; }

		/// <summary>
		/// Gets the maximum limit for direct reflex search range in millimeters.
		/// </summary>
		/// <value>The maximum limit in millimeters.</value>
		/// <exception cref="NotSupportedException">The range is not specified for the current instrument.</exception>
		double DRSearchRangeMaxLimit { get; }

		/// <summary>
		/// Gets or sets the minimum search range for direct reflex in millimeters. (0..2000)
		/// </summary>
		/// <value>The minimum necessary range in millimeters.</value>
		double DRSearchRangeMin { get; set; }

		/// <summary>
		/// Gets or sets the maximum search range for direct reflex in millimeters. (0..2000)
		/// </summary>
		/// <value>The maximum possible range in millimeters.</value>
		double DRSearchRangeMax { get; set; }
	}
}
