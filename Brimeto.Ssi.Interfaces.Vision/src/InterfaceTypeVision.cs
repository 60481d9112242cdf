using Brimeto.Ssi.Interfaces.Calibration;
using System.Linq;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Vision.Calibration;

namespace Brimeto.Ssi.Interfaces.Vision
{
	/// <summary>
	/// Implementation of the InterfaceType for Vision
	/// </summary>
	public class InterfaceTypeVision : InterfaceType
	{

		/// <summary>
		/// Constructor that gets called by the static definitions to restrict external parties from creating unknown instances of this type.
		/// </summary>
		protected InterfaceTypeVision(string name)
			: base(name)
		{ }
		/// <summary>
		/// Definition of the vision interface
		/// </summary>
		public static readonly InterfaceType<ISsiVision> Vision = new InterfaceType<ISsiVision>("Vision");
	}
}
