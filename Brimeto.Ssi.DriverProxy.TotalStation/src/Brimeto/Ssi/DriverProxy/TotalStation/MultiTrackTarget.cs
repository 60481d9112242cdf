/*
 * Wraps a target proxy as a MultiTrack prism target and adds check-ID mode control on top of
 * PrismIdTarget. Each member gets the MultiTrack view of the stored proxy object through
 * ITargetProxy.getBrimetoMultiTrackTarget. The nested MultiTrackCheckIdModeMap converts modes in
 * both directions between the interface enum and the proxy enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Type = Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
  internal class MultiTrackTarget : PrismIdTarget, IBrimetoMultiTrackTarget
  {
    public BrimetoMultiTrackCheckIdMode CheckIdMode
    {
      get
      {
        // Converts the proxy's current mode back to the interface enum.
        return MultiTrackCheckIdModeMap.Map.MapValueToKey( ITargetProxy.getBrimetoMultiTrackTarget(ProxyObject)
                                                                      .getCheckIdMode() );
      }

      set
      {
        // Converts the requested mode to its proxy value before setting it.
        ITargetProxy.getBrimetoMultiTrackTarget(ProxyObject)
                   .setCheckIdMode( MultiTrackCheckIdModeMap.Map.MapKeyToValue( value ) );
      }
    }


    public IEnumerable<BrimetoMultiTrackCheckIdMode> ListSupportedCheckIdModes()
    {
      // The proxy list is fetched when this method runs, but each entry is converted only during
      // enumeration.
      return from supportedCheckIdMode in ITargetProxy.getBrimetoMultiTrackTarget(ProxyObject)
                                                     .listSupportedCheckIdModes()
             select MultiTrackCheckIdModeMap.Map.MapValueToKey( supportedCheckIdMode );
    }

    protected internal MultiTrackTarget( ITargetProxy proxyObject, Type targetType ) :
      base( proxyObject, targetType ) { }


    /// <summary>
    /// Holds two pairs, Active and SemiActive, each tied to its TMTCIM_ proxy value.
    /// </summary>
    private class MultiTrackCheckIdModeMap : MappingTable<MultiTrackCheckIdModeMap, BrimetoMultiTrackCheckIdMode, BrimetoMultiTrackCheckIdModeProxy>
    {
      protected override void Fill()
      {
        Add( BrimetoMultiTrackCheckIdMode.Active, BrimetoMultiTrackCheckIdModeProxy.TMTCIM_Active );
        Add( BrimetoMultiTrackCheckIdMode.SemiActive, BrimetoMultiTrackCheckIdModeProxy.TMTCIM_SemiActive );
      }
    }

  }
}
