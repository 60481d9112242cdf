// Stand-in for the Brimeto SDK's driver management (Brimeto.Ssi.DriverManagement), which can't be had: written from
// its callers in ObveDex.Mobile (SensorManagerTS, SensorManagerGNSS, SensorManagerCommon), with only the members they use. The
// SDK's driver licensing can't be had either, so this manager refuses every driver: no file, key, setting or date
// makes it accept one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Brimeto.Ssi.DriverCommon;

namespace Brimeto.Ssi.DriverManagement
{
    /// <summary>How the application is licensed to use drivers.</summary>
    public enum LicensingMode
    {
        Beta,
    }

    /// <summary>The application, as its maker registered it for drivers: its name and id.</summary>
    public class IsvDetails
    {
        public IsvDetails(string applicationName, string applicationId)
        {
            ApplicationName = applicationName;
            ApplicationId = applicationId;
        }

        public string ApplicationName { get; }

        public string ApplicationId { get; }
    }

    public class NewDriverEventArgs : EventArgs
    {
        public NewDriverEventArgs(IDriver driver)
        {
            Driver = driver;
        }

        public IDriver Driver { get; }
    }

    /// <summary>Tells of each driver that is ready to use, and of each driver whose licence is refused.</summary>
    public interface IDriverReadyListener
    {
        event EventHandler<NewDriverEventArgs> NewDriver;

        event EventHandler<Exception> LicenseException;
    }

    /// <summary>
    /// Finds the drivers (the classes marked <see cref="SensorDriverAttribute"/>) of the assemblies it is given and
    /// checks each one's licence once the registration has returned, on the thread that made the manager (the UI
    /// thread in the app). No licence can be had, so each driver found is refused through
    /// <see cref="LicenseException"/>, and <see cref="NewDriver"/> is never raised.
    /// </summary>
    public class DriverManager : IDriverReadyListener
    {
        private readonly IsvDetails isvDetails;
        private readonly SynchronizationContext checkContext;

        public DriverManager(LicensingMode licensingMode, IsvDetails isvDetails, Context context)
        {
            this.isvDetails = isvDetails ?? throw new ArgumentNullException(nameof(isvDetails));
            checkContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        public event EventHandler<NewDriverEventArgs> NewDriver
        {
            add { }
            remove { }
        }

        public event EventHandler<Exception> LicenseException;

        public void RegisterDriverAssembly(Assembly assembly)
        {
            if (assembly == null)
                throw new ArgumentNullException(nameof(assembly));

            foreach (IDriverInformation information in FindDrivers(assembly))
            {
                checkContext.Post(_ => Refuse(information), null);
            }
        }

        /// <summary>The information of each driver class of the assembly.</summary>
        private static IEnumerable<IDriverInformation> FindDrivers(Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(type => typeof(DriverBase).IsAssignableFrom(type) && !type.IsAbstract)
                .Select(type => type.GetCustomAttribute<SensorDriverAttribute>())
                .Where(attribute => attribute != null)
                .Select(attribute => (IDriverInformation)Activator.CreateInstance(attribute.DriverInformationType, true))
                .ToList();
        }

        private void Refuse(IDriverInformation information)
        {
            LicenseException?.Invoke(this, new SsiException(
                "The driver " + information.DisplayName + " needs the licence " + information.LicenseName +
                ", which application " + isvDetails.ApplicationName + " does not hold."));
        }
    }
}
