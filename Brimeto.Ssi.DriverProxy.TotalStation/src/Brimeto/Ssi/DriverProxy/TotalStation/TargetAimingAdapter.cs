/*
 * Translates target-aiming settings between the public SSI parameter types and a lower-level proxy
 * object that is fetched from the interface proxy when the adapter is built. Each device call
 * first checks that the sensor is connected, then converts enum values through two static mapping
 * tables before reading or writing through the proxy. A write fetches the proxy's current
 * parameter object for that type, changes the one value and sends the object back. Get and set
 * share one lock, so on a single adapter they never run at the same time.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation.TargetAiming;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation.TargetAiming;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
    internal class TargetAimingAdapter : SsiTargetAimingBase
    {
        private readonly TotalStationSensor sensor;
        private readonly ISsiTargetAimingProxy targetAimingProxy;
        /// <summary>
        /// Lock taken only by SetTargetAimingParameter and GetTargetAimingParameter;
        /// ListSupportedParameterTypes and CreateParameter run without it.
        /// </summary>
        private readonly object syncRoot = new object();

        public TargetAimingAdapter(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
        {
            sensor = proxySensor;
            // Construction fails before the proxy is fetched, so an adapter only exists if the
            // sensor was connected when it was built.
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            targetAimingProxy = ISsiTargetAimingProxy.getTargetAiming(interfaceProxy);
        }

        /// <summary>
        /// Because this is an iterator, the connection check and the proxy call run on the first
        /// MoveNext, not when the method is called, so a disconnected sensor surfaces during
        /// enumeration.
        /// </summary>
        public override IEnumerable<TargetAimingParameterType> ListSupportedParameterTypes()
        {
            if (sensor.ConnectionState != ConnectionState.Connected)
            {
                throw new NotConnectedException();
            }
            TargetAimingParameterTypeVector supportedTypes = targetAimingProxy.listSupportedParameterTypes();
            foreach (TargetAimingParameterTypeProxy typeProxy in supportedTypes)
            {
                // Converts each proxy value back to the public enum, e.g. TAPT_KnobSpeed becomes
                // KnobSpeed.
                yield return MappingTable<ParameterTypeMap, TargetAimingParameterType, TargetAimingParameterTypeProxy>.Map.MapValueToKey(typeProxy);
            }
        }

        /// <summary>
        /// Builds a local default object only; it does not talk to the device and needs no
        /// connection. Any type other than the two handled here throws.
        /// </summary>
        public override ITargetAimingParameter CreateParameter(TargetAimingParameterType parameterType)
        {
            if (parameterType == TargetAimingParameterType.LostTargetFollowTime)
            {
                return new TargetAimingParameterLostTargetFollowTime(0d, 10d);
            }
            if (parameterType == TargetAimingParameterType.KnobSpeed)
            {
                return new TargetAimingParameterKnobSpeed(KnobSpeedMode.Normal);
            }
            throw new ArgumentException("Unsupported parameter type. Use ListSupportedParameterTypes to see which are supported");
        }

        public override void SetTargetAimingParameter(ITargetAimingParameter parameter)
        {
            lock (syncRoot)
            {
                if (sensor.ConnectionState != ConnectionState.Connected)
                {
                    throw new NotConnectedException();
                }
                if (parameter == null)
                {
                    throw new ArgumentNullException("parameter");
                }
                // The proxy's existing parameter object for this type is fetched first; only the
                // follow time is changed on it before it is written back.
                if (parameter is ITargetAimingParameterLostTargetFollowTime)
                {
                    ITargetAimingParameterLostTargetFollowTime followTime = parameter as ITargetAimingParameterLostTargetFollowTime;
                    ITargetAimingParameterLostTargetFollowTimeProxy followTimeProxy = ITargetAimingParameterProxy.getTargetAimingParameterLostTargetFollowTime(
                        targetAimingProxy.getTargetAimingParameter(TargetAimingParameterTypeProxy.TAPT_LostTargetFollowTime));
                    followTimeProxy.setLostTargetFollowTime(followTime.LostTargetFollowTime);
                    targetAimingProxy.setTargetAimingParameter(followTimeProxy);
                    return;
                }
                if (parameter is ITargetAimingParameterKnobSpeed)
                {
                    ITargetAimingParameterKnobSpeed knobSpeed = parameter as ITargetAimingParameterKnobSpeed;
                    ITargetAimingParameterKnobSpeedProxy knobSpeedProxy = ITargetAimingParameterProxy.getTargetAimingParameterKnobSpeed(
                        targetAimingProxy.getTargetAimingParameter(TargetAimingParameterTypeProxy.TAPT_KnobSpeed));
                    // Public mode is mapped to the proxy value before writing, e.g. ConstantSpeed
                    // becomes KSM_ConstantSpeed.
                    knobSpeedProxy.setKnobSpeedMode(MappingTable<KnobSpeedModeMap, KnobSpeedMode, KnobSpeedModeProxy>.Map.MapKeyToValue(knobSpeed.KnobSpeed));
                    targetAimingProxy.setTargetAimingParameter(knobSpeedProxy);
                    return;
                }
                // Reached for null-free parameters of any other ITargetAimingParameter
                // implementation, including types that ListSupportedParameterTypes might report
                // but this method does not handle.
                throw new ArgumentException("Invalid TargetAiming.", "parameter");
            }
        }

        public override ITargetAimingParameter GetTargetAimingParameter(TargetAimingParameterType parameter)
        {
            lock (syncRoot)
            {
                if (sensor.ConnectionState != ConnectionState.Connected)
                {
                    throw new NotConnectedException();
                }
                if (parameter == TargetAimingParameterType.LostTargetFollowTime)
                {
                    // CreateParameter returns this concrete type for this enum value, so the cast
                    // holds; its default values are then overwritten with the value read from the
                    // device.
                    ITargetAimingParameterLostTargetFollowTime followTime = (ITargetAimingParameterLostTargetFollowTime)CreateParameter(parameter);
                    ITargetAimingParameterLostTargetFollowTimeProxy followTimeProxy = ITargetAimingParameterProxy.getTargetAimingParameterLostTargetFollowTime(
                        targetAimingProxy.getTargetAimingParameter(TargetAimingParameterTypeProxy.TAPT_LostTargetFollowTime));
                    followTime.LostTargetFollowTime = followTimeProxy.getLostTargetFollowTime();
                    return followTime;
                }
                if (parameter == TargetAimingParameterType.KnobSpeed)
                {
                    ITargetAimingParameterKnobSpeed knobSpeed = (ITargetAimingParameterKnobSpeed)CreateParameter(parameter);
                    ITargetAimingParameterKnobSpeedProxy knobSpeedProxy = ITargetAimingParameterProxy.getTargetAimingParameterKnobSpeed(
                        targetAimingProxy.getTargetAimingParameter(TargetAimingParameterTypeProxy.TAPT_KnobSpeed));
                    // Reverse mapping of the device mode, e.g. KSM_Normal becomes Normal.
                    knobSpeed.KnobSpeed = MappingTable<KnobSpeedModeMap, KnobSpeedMode, KnobSpeedModeProxy>.Map.MapValueToKey(knobSpeedProxy.getKnobSpeedMode());
                    return knobSpeed;
                }
                // Reached for any enum value other than the two handled above; no device call has
                // been made at this point.
                throw new ArgumentException("Unsupported parameter type. Use ListSupportedParameterTypes to see which are supported.");
            }
        }

        /// <summary>
        /// Pairs public and proxy parameter types; here it is only used in the proxy-to-public
        /// direction when listing supported types.
        /// </summary>
        private class ParameterTypeMap : MappingTable<ParameterTypeMap, TargetAimingParameterType, TargetAimingParameterTypeProxy>
        {
            protected override void Fill()
            {
                base.Add(TargetAimingParameterType.LostTargetFollowTime, TargetAimingParameterTypeProxy.TAPT_LostTargetFollowTime);
                base.Add(TargetAimingParameterType.KnobSpeed, TargetAimingParameterTypeProxy.TAPT_KnobSpeed);
            }
        }

        /// <summary>
        /// Pairs public and proxy knob speed modes; set uses the public-to-proxy direction and get
        /// uses the reverse.
        /// </summary>
        private class KnobSpeedModeMap : MappingTable<KnobSpeedModeMap, KnobSpeedMode, KnobSpeedModeProxy>
        {
            protected override void Fill()
            {
                base.Add(KnobSpeedMode.Normal, KnobSpeedModeProxy.KSM_Normal);
                base.Add(KnobSpeedMode.ConstantSpeed, KnobSpeedModeProxy.KSM_ConstantSpeed);
            }
        }
    }
}
