/*
 * Wraps a target proxy as a passive MultiTrack target, built on AdvancedPrismTarget rather than
 * PrismIdTarget, and adds no members of its own.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Type = Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
  internal class PassiveMultiTrackTarget : AdvancedPrismTarget, IBrimetoMultiTrackPassiveTarget
  {
    protected internal PassiveMultiTrackTarget( ITargetProxy proxyObject, Type targetType ) :
      base( proxyObject, targetType ) { }
  }
}
