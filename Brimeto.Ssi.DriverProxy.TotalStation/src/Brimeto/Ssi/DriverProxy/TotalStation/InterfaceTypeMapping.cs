/*
 * Builds a single shared lookup table that pairs the library's interface type identifiers with the
 * proxy-side interface type values, so each interface can be translated between the two sides. The
 * entries cover total-station interfaces and also scanner, vision, display, communication-quality
 * and status-light interfaces. Fill keeps whatever the base class adds and then appends these
 * pairs, and callers reach the table through the static Instance.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation {
    using System.Runtime.InteropServices;
    using Brimeto.Ssi.DriverProxy.Common.Wrapper;
    
    
    internal class InterfaceTypeMapping : Brimeto.Ssi.DriverProxy.Common.Bridge.InterfaceTypeMap
    {
        /// <summary>
        /// The one shared instance, created when the type is initialised, so every lookup in this
        /// assembly uses the same set of pairs.
        /// </summary>
        internal static readonly InterfaceTypeMapping Instance = new InterfaceTypeMapping();

        /// <summary>
        /// Adds this assembly's pairs to the table that the base class maintains.
        /// </summary>
        protected override void Fill()
        {
            // Calling the base first keeps the entries the base class adds, and the total-station
            // pairs below are added after them.
            base.Fill();
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.TargetIdScanning, SsiInterfaceTypeProxy.TargetIdScanning);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.ServoFocus, SsiInterfaceTypeProxy.ServoFocus);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.Target, SsiInterfaceTypeProxy.Target);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.Search, SsiInterfaceTypeProxy.Search);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.RadioConfigurationTS, SsiInterfaceTypeProxy.RadioConfigurationTS);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.Reticle, SsiInterfaceTypeProxy.Reticle);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.MultiTargetSearch, SsiInterfaceTypeProxy.MultiTargetSearch);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.LaserPlummet, SsiInterfaceTypeProxy.LaserPlummet);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.HorizontalAngleAdjustment, SsiInterfaceTypeProxy.HorizontalAngleAdjustment);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.IdleAngles, SsiInterfaceTypeProxy.IdleAngles);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.Tracking, SsiInterfaceTypeProxy.Tracking);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.Face, SsiInterfaceTypeProxy.Face);
            // The two sides name this light differently, TrackLight on the library side and
            // TrackingLight on the proxy side, so the pair has to be written out explicitly here.
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.TrackLight, SsiInterfaceTypeProxy.TrackingLight);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.Measurement, SsiInterfaceTypeProxy.Measurement);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.MeasurePoints, SsiInterfaceTypeProxy.MeasurePoints);
            base.Add(Brimeto.Ssi.Interfaces.TotalStation.InterfaceTypeTotalStation.TargetAiming, SsiInterfaceTypeProxy.TargetAiming);
            // Scanner and vision come from other interface namespaces, but the pairs are still
            // registered in this total-station table.
            base.Add(Brimeto.Ssi.Interfaces.Scanner.InterfaceTypeScanner.Scanner, SsiInterfaceTypeProxy.Scanner);
            base.Add(Brimeto.Ssi.Interfaces.Vision.InterfaceTypeVision.Vision, SsiInterfaceTypeProxy.Vision);
            base.Add(Brimeto.Ssi.Interfaces.InterfaceType.Display, SsiInterfaceTypeProxy.Display);
            // The generic CommunicationQuality type maps to a proxy value that is specific to the
            // total station, marked by the Ts suffix.
            base.Add(Brimeto.Ssi.Interfaces.InterfaceType.CommunicationQuality, SsiInterfaceTypeProxy.CommunicationQualityTs);
            base.Add(Brimeto.Ssi.Interfaces.InterfaceType.StatusLight, SsiInterfaceTypeProxy.StatusLight);
        }
    }
}
