using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Vision.Calibration;
using Brimeto.Ssi.Interfaces.Vision.Camera;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Calibration
{
    /// <summary>
    /// Information about camera resolution value to be used
    /// </summary>
    public class CalibrationParameterCameraInformation : ICalibrationParameterCameraInformation
    {
        private readonly CameraInformation[] m_supportedCamerasInformation;

        private CameraInformation m_CameraInformation;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="defaultCameraInformation">Selected camera information on camera start</param>
        /// <param name="supportedCameraInformation">List of supported camera information values (in SimpleCaptureMode)</param>
        /// <exception cref="System.ArgumentException">If default camera information is not supported</exception>
        public CalibrationParameterCameraInformation(CameraInformation defaultCameraInformation, IEnumerable<CameraInformation> supportedCameraInformation)
        {
            // The list is copied once, so later changes to the caller's sequence do not change the
            // allowed set. The copy enumerates the input immediately and throws if it is null.
            this.m_supportedCamerasInformation = supportedCameraInformation.ToArray();

            // Contains uses CameraInformation's own equality, so whether two values count as equal
            // depends on how that type defines it.
            if (!this.m_supportedCamerasInformation.Contains(defaultCameraInformation))
            {
                throw new ArgumentException("Default camera information must be supported");
            }

            // This enforces the invariant that the selected camera is always a member of the
            // supported array.
            this.m_CameraInformation = defaultCameraInformation;
        }

        /// <summary>
        /// Returns calibration parameter type
        /// </summary>
        public CalibrationParameterType Type
        {
            get
            {
                return CalibrationParameterTypeVision.CameraInformation;
            }
        }

        /// <summary>
        /// Returns list of supported camera information values that can be used on camera start (in SimpleCaptureMode)
        /// </summary>
        /// <returns>List of supported camera information values</returns>
        public IEnumerable<CameraInformation> ListSupportedCameras()
        {
            // This returns the internal array itself, so a caller that casts it back to an array
            // can overwrite entries and bypass the setter check.
            return this.m_supportedCamerasInformation;
        }

        /// <summary>
        /// Gets or sets selected camera value to be used
        /// </summary>
        public CameraInformation CameraInformation
        {
            get
            {
                return this.m_CameraInformation;
            }

            set
            {
                // A rejected value throws and leaves the previous selection in place.
                if (!this.IsSupported(value))
                {
                    throw new ArgumentException("Resolution is not supported.");
                }

                this.m_CameraInformation = value;
            }
        }

        /// <summary>
        /// Returns true is camera information value is supported
        /// </summary>
        /// <returns>Supported or not</returns>
        public bool IsSupported(CameraInformation cameraInformation)
        {
            return this.m_supportedCamerasInformation.Contains(cameraInformation);
        }
    }
}
