/*
 * Exposes a calibration parameter's vision-specific type as a CalibrationParameterTypeVision.
 */
using System;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Interfaces.Vision.Calibration
{
	public interface ICalibrationParameterVision
	{
		CalibrationParameterTypeVision Type { get; }
	}
}
