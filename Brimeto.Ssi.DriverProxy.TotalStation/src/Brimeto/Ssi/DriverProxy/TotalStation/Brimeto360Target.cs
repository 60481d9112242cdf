/*
 * Wraps a target proxy as a 360 prism target and adds check-ID mode control on top of
 * PrismIdTarget. Each call gets the 360 view of the stored proxy object through
 * ITargetProxy.getBrimeto360Target. The nested CheckIdModeMap translates between the interface
 * modes and the proxy modes in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Type = Brimeto.Ssi.Interfaces.TotalStation.Targets.TargetType;
using Brimeto360CheckIdModeProxy = Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.Brimeto360CheckIdModeProxy;


namespace Brimeto.Ssi.DriverProxy.TotalStation
{
  internal class Brimeto360Target : PrismIdTarget, IBrimeto360Target
  {

    public Brimeto360CheckIdMode CheckIdMode
    {
      get
      {
        // Reads the mode from the proxy and maps that proxy value back to its interface key.
        return CheckIdModeMap.Map.MapValueToKey( ITargetProxy.getBrimeto360Target(ProxyObject)
                                                            .getCheckIdMode() );
      }

      set
      {
        // Maps the interface mode to its proxy value before passing it on.
        ITargetProxy.getBrimeto360Target(ProxyObject)
                   .setCheckIdMode( CheckIdModeMap.Map.MapKeyToValue( value ) );
      }
    }


    public IEnumerable<Brimeto360CheckIdMode> ListSupportedCheckIdModes()
    {
      // The proxy list is fetched as soon as this method is called, but each mode is mapped only
      // as the result is enumerated.
      return from supportedCheckIdMode in ITargetProxy.getBrimeto360Target(ProxyObject)
                                                     .listSupportedCheckIdModes()
             select CheckIdModeMap.Map.MapValueToKey( supportedCheckIdMode );
    }

    protected internal Brimeto360Target( ITargetProxy proxyObject, Type targetType ) :
      base( proxyObject, targetType ) { }

    /// <summary>
    /// Holds three pairs: Always, Search and SearchAndMeasure, each tied to its TCID_ proxy value.
    /// </summary>
    private class CheckIdModeMap : MappingTable<CheckIdModeMap, Brimeto360CheckIdMode, Brimeto360CheckIdModeProxy>
    {
      protected override void Fill()
      {
        Add( Brimeto360CheckIdMode.Always, Brimeto360CheckIdModeProxy.TCID_Always );
        Add( Brimeto360CheckIdMode.Search, Brimeto360CheckIdModeProxy.TCID_Search );
        Add( Brimeto360CheckIdMode.SearchAndMeasure, Brimeto360CheckIdModeProxy.TCID_SearchAndMeasure );
      }
    }
  }
}
