/*
 * Adapts proxy-side total station objects to the driver-common types so callers can use them as
 * ordinary driver objects. The parameter adapters derive from driver-common search and turn-to
 * parameter classes and hold an underlying proxy. Each overridden setter stores the value locally
 * and then writes it to the proxy, while UpdateFromProxy copies proxy values back into the base
 * properties. The servo focus and service info sensors check the TotalStationSensor connection
 * state before working. They get their proxy interface from an ISsiInterfaceProxy, forward calls
 * to it and turn raw proxy values into .NET types.
 */
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
using System;
using global::Android.Runtime;
using System.Collections.Generic;

using Brimeto.Ssi.DriverCommon.Interfaces.Servo;

using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.Search;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.ServiceInfo;
using Brimeto.Ssi.DriverCommon.Interfaces.ServiceInfo;


using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.Interfaces.Servo;
using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.Vision;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

/// <summary>
/// The base class is built from fixed constants rather than proxy values. The local VerticalAngle
/// therefore stays at its base default until UpdateFromProxy is called, because the constructor
/// only stores the proxy.
/// </summary>
class TurnToParameterAdapter : Brimeto.Ssi.DriverCommon.Interfaces.Servo.TurnToParameterVerticalAngle, IProxyObjectHolder<Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITurnToParameterProxy>
{
   private Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITurnToParameterProxy proxy;
   public TurnToParameterAdapter(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITurnToParameterProxy proxyObject) : base(0.0, System.Math.PI, System.Math.PI, 2.0 * System.Math.PI)
   {
      this.ProxyObject = proxyObject;
   }

   public override double VerticalAngle
   {
      get => base.VerticalAngle;
      set
      {
         // The local value is assigned before the proxy call. If the base setter throws, the proxy
         // is never updated.
         base.VerticalAngle = value;
         ITurnToParameterProxy.getTurnToParameterVerticalAngle(this.ProxyObject).setVerticalAngle(value);
      }
   }

   public Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITurnToParameterProxy ProxyObject { get => this.proxy; private set => this.proxy = value; }
   
   public void UpdateFromProxy()
   {
      // Writes to base.VerticalAngle rather than this.VerticalAngle so that refreshing from the
      // proxy does not trigger the overriding setter and write the same value back to the proxy.
      base.VerticalAngle = ITurnToParameterProxy.getTurnToParameterVerticalAngle(this.ProxyObject).getVerticalAngle();
   }
}

/// <summary>
/// Forwards focus distance requests to the proxy servo focus interface. It refuses to work while
/// the wrapped sensor reports DISCONNECTED.
/// </summary>
class ServoFocusSensor : SsiServoFocusBase
{
   private readonly TotalStationSensor sensor;
   private readonly ISsiServoFocusProxy servoFocus;

   public ServoFocusSensor(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
   {
      this.sensor = proxySensor;
      // Checks the connection before the servo focus interface is fetched, so a disconnected
      // sensor never yields a half-built instance.
      if (this.sensor.ConnectionState == ConnectionState.DISCONNECTED)
      {
         throw new NotConnectedException();
      }
      servoFocus = ISsiServoFocusProxy.getSsiServoFocus(interfaceProxy);
   }

   public override void SetFocusDistance(double slopeDistance)
   {
      // The connection is checked again on each call because the sensor can disconnect after
      // construction.
      if (this.sensor.ConnectionState == ConnectionState.DISCONNECTED)
      {
         throw new NotConnectedException();
      }
      // Negative distances are rejected before reaching the proxy; a distance of exactly 0 passes
      // the check and is forwarded.
      if (slopeDistance < 0)
      {
         throw new System.ArgumentException("Slope distance should be greater than 0", "slopeDistance");
      }
      servoFocus.SetFocusDistance(slopeDistance);
   }
}

/// <summary>
/// Exposes the instrument's service data as driver-common IServiceInfo objects, built from the
/// typed values the proxy service info interface returns.
/// </summary>
class ServiceInfoSensor : SsiServiceInfoBase
{
   private readonly TotalStationSensor sensor;
   private readonly ISsiServiceInfoProxy serviceInfo;
   public ServiceInfoSensor(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
   {
      this.sensor = proxySensor;
      if (this.sensor.ConnectionState == ConnectionState.DISCONNECTED)
      {
         throw new NotConnectedException();
      }
      serviceInfo = ISsiServiceInfoProxy.getSsiServiceInfo(interfaceProxy);
   }

   /// <summary>
   /// Because this is an iterator, none of this body runs until enumeration starts. The disconnect
   /// check fires on the first MoveNext, not when the property is read, and each info type is
   /// queried only when the enumeration reaches it. Info types whose proxy result is null are
   /// skipped, so the sequence can be shorter than the full list or empty.
   /// </summary>
   protected override IEnumerable<IServiceInfo> ServiceInfos
   {
      get
      {
         if (this.sensor.ConnectionState == ConnectionState.DISCONNECTED)
         {
            throw new NotConnectedException();
         }

         // The getInfo result is cast to the specific info type. A null result means this info is
         // unavailable and nothing is yielded for it.
         var serviceRequiredInfo = IServiceInfoProxy.getServiceRequiredInfo(this.serviceInfo.getInfo(ServiceInfoTypeProxy.SIT_ServiceRequiredInfo));
         if (serviceRequiredInfo != null)
         {
            yield return new ServiceRequiredInfo
            {
               Value = serviceRequiredInfo.getValue()
            };
         }


         var nextServiceDateInfo = IServiceInfoProxy.getNextServiceDateInfo(this.serviceInfo.getInfo(ServiceInfoTypeProxy.SIT_NextServiceDate));
         if (nextServiceDateInfo != null)
         {
            // The raw value is treated as seconds since 1970-01-01 00:00. The DateTime is created
            // with unspecified kind, and ToLocalTime treats unspecified as UTC. For example, 86400
            // gives 1970-01-02 00:00 UTC, which is then shifted to the local time zone.
            var startDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            var serviceDate = startDate.AddSeconds(nextServiceDateInfo.getValue()).ToLocalTime();
            yield return new NextServiceDateInfo
            {
               Value = serviceDate
            };
         }

         var runtimeInfo = IServiceInfoProxy.getRuntimeInfo(this.serviceInfo.getInfo(ServiceInfoTypeProxy.SIT_RuntimeInfo));
         if (runtimeInfo != null)
         {
            // The runtime value is read as seconds: 3661 becomes a TimeSpan of 1 hour, 1 minute
            // and 1 second.
            yield return new Brimeto.Ssi.DriverCommon.Interfaces.ServiceInfo.RuntimeInfo
            {
               Value = new System.TimeSpan(0, 0, runtimeInfo.getValue())
            };
         }

         var runtimeLeftInfo = IServiceInfoProxy.getRuntimeLeftInfo(this.serviceInfo.getInfo(ServiceInfoTypeProxy.SIT_RuntimeLeftInfo));
         if (runtimeLeftInfo != null)
         {
            // Unlike the other runtimes, the remaining runtime is read as hours: a value of 5
            // becomes a TimeSpan of 5 hours.
            yield return new RuntimeLeftInfo { Value = new System.TimeSpan(runtimeLeftInfo.getValue(), 0, 0) };
         }

         var laserNeedsServiceInfo = IServiceInfoProxy.getLaserNeedsServiceInfo(this.serviceInfo.getInfo(ServiceInfoTypeProxy.SIT_LaserNeedsService));
         if (laserNeedsServiceInfo != null)
         {
            yield return new LaserNeedsServiceInfo(laserNeedsServiceInfo.getValue());
         }

         var laserLowPowerRuntimeInfo = IServiceInfoProxy.getLaserLowPowerRuntimeInfo(this.serviceInfo.getInfo(ServiceInfoTypeProxy.SIT_LaserLowPowerRuntime));
         if (laserLowPowerRuntimeInfo != null)
         {
            // Both laser runtimes are read as seconds, the same as the general runtime.
            yield return new LaserLowPowerRuntimeInfo(new System.TimeSpan(0, 0, laserLowPowerRuntimeInfo.getValue()));
         }

         var laserHighPowerRuntimeInfo = IServiceInfoProxy.getLaserHighPowerRuntimeInfo(this.serviceInfo.getInfo(ServiceInfoTypeProxy.SIT_LaserHighPowerRuntime));
         if (laserHighPowerRuntimeInfo != null)
         {
            yield return new LaserHighPowerRuntimeInfo(new System.TimeSpan(0, 0, laserHighPowerRuntimeInfo.getValue()));
         }
      }
   }
}

class SearchAbsoluteAnglesAdapter : SearchParameterAbsoluteAngles, IProxyObjectHolder<Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy>
{
   private Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxy;
   /// <summary>
   /// The initial start, stop and vertical angles are read from the proxy, so this adapter starts
   /// in step with the device parameters. Each argument fetches the absolute angles view again.
   /// </summary>
   public SearchAbsoluteAnglesAdapter(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxyObject) : base(GetAbsoluteAngle(proxyObject).getHorizontalStartAngle(), GetAbsoluteAngle(proxyObject).getHorizontalStopAngle(), GetAbsoluteAngle(proxyObject).getVerticalAngle())
   {
      this.ProxyObject = proxyObject;
   }

   public override double HorizontalStartAngle
   {
      get => base.HorizontalStartAngle;
      set
      {
         base.HorizontalStartAngle = value;
         GetAbsoluteAngle(this.ProxyObject).setHorizontalStartAngle(value);
      }
   }

   public override double VerticalAngle
   {
      get => base.VerticalAngle;
      set
      {
         base.VerticalAngle = value;
         GetAbsoluteAngle(this.ProxyObject).setVerticalAngle(value);
      }
   }

   public override double HorizontalStopAngle
   {
      get => base.HorizontalStopAngle;
      set
      {
         base.HorizontalStopAngle = value;
         GetAbsoluteAngle(this.ProxyObject).setHorizontalStopAngle(value);
      }
   }

   /// <summary>
   /// The typed absolute angles view is derived from the generic search parameter proxy on each
   /// call rather than cached, so every access goes through the proxy conversion.
   /// </summary>
   private static Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterAbsoluteAnglesProxy GetAbsoluteAngle(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxyObject) 
               => ISearchParameterProxy.getSearchParameterAbsoluteAngles(proxyObject);

   public Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy ProxyObject { get => this.proxy; private set => this.proxy = value; }

   public void UpdateFromProxy()
   {
      // Each assignment goes to base to avoid the write-through setters, so a refresh never pushes
      // values back to the proxy.
      base.HorizontalStartAngle = GetAbsoluteAngle(this.ProxyObject).getHorizontalStartAngle();
      base.VerticalAngle = GetAbsoluteAngle(this.ProxyObject).getVerticalAngle();
      base.HorizontalStopAngle = GetAbsoluteAngle(this.ProxyObject).getHorizontalStopAngle();
   }
}

class SearchHorizontalAngleAdapter : SearchParameterHorizontalAngle, IProxyObjectHolder<Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy>
{
   private Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxy;
   /// <summary>
   /// The base class receives only the minimum and maximum horizontal angle from the proxy. The
   /// current angle is loaded afterwards by UpdateFromProxy.
   /// </summary>
   public SearchHorizontalAngleAdapter(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxyObject) : base(GetHorizontalAngle(proxyObject).getHorizontalAngleMinimum(), GetHorizontalAngle(proxyObject).getHorizontalAngleMaximum())
   {
      // ProxyObject has to be assigned before UpdateFromProxy, because that method reads the angle
      // through ProxyObject.
      this.ProxyObject = proxyObject;
      UpdateFromProxy();
   }

   private static Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterHorizontalAngleProxy GetHorizontalAngle(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxy) => ISearchParameterProxy.getSearchParameterHorizontalAngle(proxy);
   public override double HorizontalAngle
   {
      get => base.HorizontalAngle;
      set
      {
         base.HorizontalAngle = value;
         GetHorizontalAngle(this.ProxyObject).setHorizontalAngle(value);
      }
   }

   public Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy ProxyObject { get => this.proxy; private set => this.proxy = value; }

   public void UpdateFromProxy()
   {
      base.HorizontalAngle = GetHorizontalAngle(this.ProxyObject).getHorizontalAngle();
   }
}

class SearchModeAdapter : SearchParameterMode, IProxyObjectHolder<Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy>
{
   private Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxy;
   /// <summary>
   /// The proxy search mode enum is translated into the driver-common SearchMode through
   /// SearchModeMap before the base constructor stores it.
   /// </summary>
   public SearchModeAdapter(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxyObject) : base(SearchModeMap.Map.MapValueToKey(GetSearchParameter(proxyObject).getSearchMode()))
   {
      this.ProxyObject = proxyObject;
   }

   public override SearchMode Mode
   {
      get => base.Mode;
      set
      {
         base.Mode = value;
         // The new mode is translated back to the proxy enum with MapKeyToValue, the reverse of
         // the lookup used when reading.
         GetSearchParameter(this.ProxyObject).setSearchMode(SearchModeMap.Map.MapKeyToValue(value));
      }
   }

   private static Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterModeProxy GetSearchParameter(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxyObject)
   {
      return ISearchParameterProxy.getSearchParameterMode(proxyObject);
   }

   public Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy ProxyObject { get => this.proxy; private set => this.proxy = value; }
   
   public void UpdateFromProxy()
   {
      base.Mode = SearchModeMap.Map.MapValueToKey(GetSearchParameter(ProxyObject).getSearchMode());
   }

   /// <summary>
   /// Two-way table between the driver-common SearchMode and the proxy SearchModeProxy, filled with
   /// three pairs. The adapter uses it in both directions.
   /// </summary>
   private class SearchModeMap : MappingTable<SearchModeMap, SearchMode, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.SearchModeProxy>
   {
      protected override void Fill()
      {
         Add(SearchMode.COARSE_AND_FINE, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.SearchModeProxy.SM_CoarseAndFine);
         Add(SearchMode.TARGET_BY_TARGET, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.SearchModeProxy.SM_TargetByTarget);
         Add(SearchMode.DOWNLOAD, Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.SearchModeProxy.SM_Download);
      }
   }
}

class SearchRelativeAnglesAdapter : SearchParameterRelativeAngles, IProxyObjectHolder<Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy>
{
   private Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxy;
   /// <summary>
   /// The base class receives the vertical minimum and maximum, then the horizontal minimum and
   /// maximum, all from the proxy. The current horizontal and vertical angles are not loaded here.
   /// </summary>
   public SearchRelativeAnglesAdapter(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxyObject) : base(GetRelatedAngles(proxyObject).getVerticalAngleMinimum(),
      GetRelatedAngles(proxyObject).getVerticalAngleMaximum(),
      GetRelatedAngles(proxyObject).getHorizontalAngleMinimum(),
      GetRelatedAngles(proxyObject).getHorizontalAngleMaximum())
   {
      this.ProxyObject = proxyObject;
   }

   public override double HorizontalAngle
   {
      get => base.HorizontalAngle;
      set
      {
         base.HorizontalAngle = value;
         GetRelatedAngles(this.ProxyObject).setHorizontalAngle(value);
      }
   }

   public override double VerticalAngle
   {
      get => base.VerticalAngle;
      set
      {
         base.VerticalAngle = value;
         GetRelatedAngles(this.ProxyObject).setVerticalAngle(value);
      }
   }

   private static Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterRelativeAnglesProxy GetRelatedAngles(Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy proxyObject)
   {
      return ISearchParameterProxy.getSearchParameterRelativeAngles(proxyObject);
   }

   public Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchParameterProxy ProxyObject { get => this.proxy; private set => this.proxy = value; }
   
   /// <summary>
   /// Refreshes both current angles from the proxy into base without writing back; the minimum and
   /// maximum limits are not refreshed.
   /// </summary>
   public void UpdateFromProxy()
   {
      base.HorizontalAngle = GetRelatedAngles(this.ProxyObject).getHorizontalAngle();
      base.VerticalAngle = GetRelatedAngles(this.ProxyObject).getVerticalAngle();
   }
}
}
