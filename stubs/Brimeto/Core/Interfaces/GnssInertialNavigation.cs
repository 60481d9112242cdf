// Stand-in for the Brimeto SDK core (the GNSS calibration types and the inertial navigation of a receiver, and the
// SDK's angle format), which can't be had: written from the callers in ObveDex.Mobile (SensorDataGNSS, ConstApiGNSS,
// GNSSControl), with only the members they use.
using System;
using System.Globalization;
using Brimeto.Ssi.Interfaces.Calibration;

namespace Brimeto.Ssi.Interfaces.Gnss.Calibration
{
    /// <summary>The calibrations of a GNSS receiver's motion sensors, as ISsiCalibration lists them.</summary>
    public static class CalibrationTypeGNSS
    {
        public static readonly CalibrationType<CalibrationContainer> MechanicalMisalignmentCalibration =
            new CalibrationType<CalibrationContainer>("Mechanical Misalignment");

        public static readonly CalibrationType<CalibrationContainer> MechanicalMisalignmentCalibrationReset =
            new CalibrationType<CalibrationContainer>("Mechanical Misalignment Reset");

        public static readonly CalibrationType<CalibrationContainer> BiasCalibration = new CalibrationType<CalibrationContainer>("Bias");
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.InertialNavigation
{
    /// <summary>What the receiver's inertial navigation is set up for.</summary>
    public enum InertialNavigationMode
    {
        Off = 0,
        SurveyPole = 1,
        OffRoadVehicle = 2,
    }

    /// <summary>The attitude of the receiver from its inertial measurement unit, in radians and metres.</summary>
    public class ImuData
    {
        public ImuData(double yaw, double pitch, double roll, double tiltX, double tiltY, double tilt, double tiltDistance)
        {
            Yaw = yaw;
            Pitch = pitch;
            Roll = roll;
            TiltX = tiltX;
            TiltY = tiltY;
            Tilt = tilt;
            TiltDistance = tiltDistance;
        }

        public double Yaw { get; }

        public double Pitch { get; }

        public double Roll { get; }

        public double TiltX { get; }

        public double TiltY { get; }

        public double Tilt { get; }

        public double TiltDistance { get; }
    }

    public class ImuStateChangedEventArgs : EventArgs
    {
        public ImuStateChangedEventArgs(MotionSensorState imuState)
        {
            ImuState = imuState;
        }

        public MotionSensorState ImuState { get; }
    }

    public class ImuDataChangedEventArgs : EventArgs
    {
        public ImuDataChangedEventArgs(ImuData imuData)
        {
            ImuData = imuData;
        }

        public ImuData ImuData { get; }
    }

    /// <summary>The inertial navigation of a receiver that has an IMU.</summary>
    public interface ISsiInertialNavigation : ISsiInterface
    {
        event EventHandler<ImuStateChangedEventArgs> ImuStateChanged;

        event EventHandler<ImuDataChangedEventArgs> ImuDataChanged;

        InertialNavigationMode Mode { get; set; }

        void StartStreamingImuData();

        void StopStreamingImuData();
    }
}

namespace Brimeto.Ssi.Components.Core.Formats
{
    /// <summary>The SDK's formats for the values it reports.</summary>
    public static class Units
    {
        /// <summary>Angles, which the SDK reports in radians.</summary>
        public static class Angles
        {
            /// <summary>The angle in decimal degrees to four places, for example "12.3456°".</summary>
            public static string Format(double radians)
            {
                return (radians * 180.0 / Math.PI).ToString("F4", CultureInfo.InvariantCulture) + "°";
            }
        }
    }
}
