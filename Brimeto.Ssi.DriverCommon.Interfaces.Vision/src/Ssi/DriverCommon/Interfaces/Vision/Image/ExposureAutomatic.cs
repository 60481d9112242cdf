/*
 * Exposure setting that holds no values and only reports the automatic exposure type.
 */
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image
{
	public class ExposureAutomatic : IExposureAutomatic
	{
		public ExposureType ExposureType
		{
			get { return ExposureType.Automatic; }
		}
	}
}
