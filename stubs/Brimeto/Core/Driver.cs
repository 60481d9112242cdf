// Stand-in for the Brimeto SDK core (Brimeto.Ssi driver types), which can't be had: written from the
// callers in Brimeto.Ssi.Driver.MockGnss.Android, Brimeto.Ssi.Driver.MockTotalStation.Android and ObveDex.Mobile, with only the members they use.
using System;

namespace Brimeto.Ssi
{
    /// <summary>A driver: what it tells about itself, and the sensors it makes.</summary>
    public interface IDriver
    {
        IDriverInformation Information { get; }

        ISensor CreateSensor();
    }

    /// <summary>
    /// Marks a driver class of a driver assembly and names the class of its information, so that a driver manager can
    /// read the driver's licence name before it makes the driver.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class SensorDriverAttribute : Attribute
    {
        public SensorDriverAttribute(Type driverInformationType)
        {
            DriverInformationType = driverInformationType ?? throw new ArgumentNullException(nameof(driverInformationType));
        }

        /// <summary>The class that implements <see cref="IDriverInformation"/> for the driver.</summary>
        public Type DriverInformationType { get; }
    }
}
