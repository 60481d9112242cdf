using System;
using System.Reflection;
using Brimeto.Ssi;

namespace ObveDex.Tests.Mocks
{
    /// <summary>
    /// Makes a mock driver as a driver manager would once the licence is granted (its constructor is private), so a
    /// test begins behind the licence check.
    /// </summary>
    internal static class MockDrivers
    {
        public static IDriver Create(Type driverType)
        {
            return (IDriver)Activator.CreateInstance(driverType, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { null }, null);
        }
    }
}
