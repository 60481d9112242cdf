/*
 * Wraps a target proxy as a MultiTrack machine-control target: PrismIdTarget does all the work,
 * and this class only adds the IBrimetoMultiTrackMachineControlTarget interface.
 */
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Type = Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
  internal class MachineControlTarget : PrismIdTarget, IBrimetoMultiTrackMachineControlTarget
  {
    protected internal MachineControlTarget( ITargetProxy proxyObject, Type targetType ) :
      base( proxyObject, targetType ) { }
  }
}
