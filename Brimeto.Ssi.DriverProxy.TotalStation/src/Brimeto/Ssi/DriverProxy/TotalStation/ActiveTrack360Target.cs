/*
 * Wraps a target proxy as an ActiveTrack360 target: PrismIdTarget does all the work, and this
 * class only adds the IBrimetoActiveTrack360Target interface.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Type = Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
  internal class ActiveTrack360Target : PrismIdTarget, IBrimetoActiveTrack360Target
  {
    protected internal ActiveTrack360Target( ITargetProxy proxyObject, Type targetType ) :
      base( proxyObject, targetType ) { }
  }
}
