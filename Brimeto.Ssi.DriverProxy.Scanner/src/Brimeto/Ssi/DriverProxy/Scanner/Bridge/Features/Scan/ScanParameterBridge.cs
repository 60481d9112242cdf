/*
 * Wraps a native scan parameter object behind IScanParameter, forwarding property reads and writes
 * to the proxy held in proxyObject. Frame and Resolution are cached as bridge objects the first
 * time they are read, and the constructor forces that first read through UpdateFromProxy. Their
 * setters replace the cache and push the matching proxy back to the native side. Enums cross the
 * boundary through the MappingTable subclasses at the bottom, with managed values as keys and
 * native values as values. Scan estimates come back from the native call as seconds and point
 * counts and are rebuilt as ScanEstimate objects.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan {
    using System;
    using System.Collections.Generic;
    using Brimeto.Ssi.DriverCommon;
    using Brimeto.Ssi.DriverCommon.Interfaces.Scanner;
    using Brimeto.Ssi.DriverProxy.Common.Bridge;
    using Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame;
    using Brimeto.Ssi.DriverProxy.Common.Wrapper;
    using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;
    using Brimeto.Ssi.Interfaces.Scanner;
    using Brimeto.Ssi.Interfaces.Scanner.Points;
    using Brimeto.Ssi.Interfaces.Utilities.Frame;
    using Brimeto.Ssi.Interfaces.Utilities.Time;
    using Brimeto.Ssi.Interfaces.Utilities.Types;

    
    internal class ScanParameterBridge : IScanParameter, IProxyObjectHolder<IScanParameterProxy> {
        /// <summary>
        /// Cached bridge for the native frame; null until Frame is first read or set.
        /// </summary>
        private IFrame frame;
        /// <summary>
        /// Cached bridge for the native resolution; null until Resolution is first read or set.
        /// </summary>
        private IScanResolution resolution;
        /// <summary>
        /// Held only in this field; nothing in this class passes it to the native object.
        /// </summary>
        private IScanManagement manager;
        /// <summary>
        /// The native object that calls are forwarded to; it is fixed for the lifetime of the
        /// bridge.
        /// </summary>
        private readonly IScanParameterProxy proxyObject;
        
        public ScanParameterBridge(IScanParameterProxy proxyObject) {
            this.proxyObject = proxyObject;
            // Reading Frame and Resolution here means the native object has both a frame and a
            // resolution set as soon as the bridge exists.
            UpdateFromProxy();
        }
        
        public IFrame Frame {
            get {
                // A frame that was set, or read once before, is returned without asking the native
                // object again.
                if (this.frame == null) {
                    IFrameProxy frameProxy = ProxyObject.getFrame();
                    if (frameProxy == null) {
                        // With no frame set natively, a clone of the default frame is used rather
                        // than the default object itself.
                        frameProxy = ProxyObject.getDefaultFrame().clone();
                    }
                    this.frame = Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.MapFrame(frameProxy);
                    // Storing the proxy back on the native parameter also applies a clone that was
                    // just made from the default.
                    ProxyObject.setFrame(frameProxy);
                }
                return this.frame;
            }
            set {
                // Only frames that carry a native frame proxy can be stored; a null value or any
                // other IFrame implementation fails the cast and throws ArgumentException.
                IProxyObjectHolder<IFrameProxy> holder = value as IProxyObjectHolder<IFrameProxy>;
                if (holder == null) {
                    throw new ArgumentException("Unknown IFrame subclass", "value");
                }
                this.frame = value;
                ProxyObject.setFrame(holder.ProxyObject);
            }
        }
        
        public PointFormatType PointFormatType {
            get {
                // Native enum to managed through PointFormatTypeMap; the setter maps the other
                // way.
                return MappingTable<PointFormatTypeMap, PointFormatType, PointFormatTypeProxy>.Map.MapValueToKey(ProxyObject.getPointFormatType());
            }
            set {
                ProxyObject.setPointFormatType(MappingTable<PointFormatTypeMap, PointFormatType, PointFormatTypeProxy>.Map.MapKeyToValue(value));
            }
        }
        
        /// <summary>
        /// Neither the getter nor the setter touches the native object.
        /// </summary>
        public IScanManagement Manager {
            get {
                return this.manager;
            }
            set {
                this.manager = value;
            }
        }
        
        public IScanResolution Resolution {
            get {
                // Same lazy pattern as Frame: reuse the cache, otherwise take the native
                // resolution or a clone of the default, wrap it by its reported type, and store
                // the proxy back on the native object.
                if (this.resolution == null) {
                    IScanResolutionProxy resolutionProxy = ProxyObject.getResolution();
                    if (resolutionProxy == null) {
                        resolutionProxy = ProxyObject.getDefaultResolution().clone();
                    }
                    this.resolution = this.CreateResolutionBridge(resolutionProxy);
                    ProxyObject.setResolution(resolutionProxy);
                }
                return this.resolution;
            }
            set {
                // As with Frame, a null value or a resolution without a native proxy throws
                // ArgumentException.
                IProxyObjectHolder<IScanResolutionProxy> holder = value as IProxyObjectHolder<IScanResolutionProxy>;
                if (holder == null) {
                    throw new ArgumentException("Unknown subclass of IScanResolution", "value");
                }
                this.resolution = value;
                ProxyObject.setResolution(holder.ProxyObject);
            }
        }
        
        public IAsyncResult BeginEstimateScan(AsyncCallback callback, object state) {
            // Runs EstimateScan through AsyncHelper; the result is collected by passing the
            // returned IAsyncResult to EndEstimateScan.
            return AsyncHelper.BeginMethod<IScanEstimate>(EstimateScan, callback, state);
        }
        
        public IFrame CreateScanFrame(FrameType scanFrameType) {
            // The managed frame type is mapped to its native value, the native object builds the
            // frame, and MapFrame wraps it; the new frame is not assigned to this parameter.
            return Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.MapFrame(ProxyObject.createScanFrame(MappingTable<Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.FrameTypeMap, FrameType, FrameTypeProxy>.Map.MapKeyToValue(scanFrameType)));
        }
        
        public IEnumerable<ScanManageType> ListSupportedScanManageTypes() {
            // Returns a new empty list on each call.
            return new List<ScanManageType>();
        }
        
        public IScanResolution CreateScanResolution(ResolutionType resolutionType) {
            // As with CreateScanFrame, the new resolution is returned without being set on the
            // native parameter; it takes effect only once assigned to Resolution.
            return this.CreateResolutionBridge(ProxyObject.createScanResolution(MappingTable<ResolutionTypeMap, ResolutionType, ResolutionTypeProxy>.Map.MapKeyToValue(resolutionType)));
        }
        
        /// <summary>
        /// Picks the wrapper class from the type the native object reports. Types with no case
        /// here throw.
        /// </summary>
        private IScanResolution CreateResolutionBridge(IScanResolutionProxy scanResolution) {
            // The seven cases match the seven pairs in ResolutionTypeMap.
            switch (scanResolution.getResolutionType()) {
            case ResolutionTypeProxy.ResolutionType_Angular:
                return new AngularScanResolution(scanResolution);
            case ResolutionTypeProxy.ResolutionType_Spatial:
                return new SpatialResolutionBridge(scanResolution);
            case ResolutionTypeProxy.ResolutionType_PresetAngles:
                return new AngularPresetScanResolution(scanResolution);
            case ResolutionTypeProxy.ResolutionType_Speed:
                return new SpeedResolutionBridge(scanResolution);
            case ResolutionTypeProxy.ResolutionType_PresetSpeed:
                return new PresetScanResolution(scanResolution);
            case ResolutionTypeProxy.ResolutionType_PresetSpatials:
                return new SpatialPresetScanResolution(scanResolution);
            case ResolutionTypeProxy.ResolutionType_TimeBased:
                return new TimeBasedResolutionBridge(scanResolution);
            default:
                throw new ArgumentOutOfRangeException();
            }
        }
        
        public IScanEstimate EndEstimateScan(IAsyncResult asyncResult) {
            return AsyncHelper.EndMethod<IScanEstimate>(asyncResult);
        }
        
        public IScanEstimate EstimateScan() {
            return MapScanEstimate(ProxyObject.estimateScan());
        }
        
        public bool SaveParameter() {
            // Always reports false, and nothing is written.
            return false;
        }
        
        /// <summary>
        /// Times arrive in seconds and each becomes a TimeSpan; for example, 90 elapsed and 30
        /// remaining give 00:01:30 and 00:00:30. The three point counts pass through unchanged.
        /// </summary>
        internal static IScanEstimate MapScanEstimate(IScanEstimateProxy scanEstimateProxy) {
            TimeEstimateProxy timeEstimate = scanEstimateProxy.getTimeEstimate();
            return new ScanEstimate(new TimeEstimate(TimeSpan.FromSeconds(timeEstimate.getTimeElapsed()), TimeSpan.FromSeconds(timeEstimate.getTimeRemaining()), TimeSpan.FromSeconds(timeEstimate.getPredictedDuration())), scanEstimateProxy.getPointsNumberScanned(), scanEstimateProxy.getPointsNumberRemaining(), scanEstimateProxy.getPointsNumberPredicted());
        }
        
        public IEnumerable<FrameType> ListAllFrameTypes() {
            List<FrameType> frameTypes = new List<FrameType>();
            // The native vector's enumerator is disposable, so the using block releases it even if
            // a mapping throws; each native frame type is mapped back to its managed value in
            // native order.
            using (FrameTypeVectorScanner.FrameTypeVectorScannerEnumerator enumerator = ProxyObject.listAllFrameTypes().GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    frameTypes.Add(MappingTable<Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.FrameTypeMap, FrameType, FrameTypeProxy>.Map.MapValueToKey(enumerator.Current));
                }
            }
            return frameTypes;
        }
        
        public IEnumerable<PointFormatType> ListAllPointFormatTypes() {
            List<PointFormatType> pointFormatTypes = new List<PointFormatType>();
            // Same pattern as ListAllFrameTypes, mapped through PointFormatTypeMap.
            using (PointFormatTypeVector.PointFormatTypeVectorEnumerator enumerator = ProxyObject.listAllPointFormatTypes().GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    pointFormatTypes.Add(MappingTable<PointFormatTypeMap, PointFormatType, PointFormatTypeProxy>.Map.MapValueToKey(enumerator.Current));
                }
            }
            return pointFormatTypes;
        }
        
        public IEnumerable<ResolutionType> ListAllScanResolutionTypes() {
            List<ResolutionType> resolutionTypes = new List<ResolutionType>();
            // Same pattern as ListAllFrameTypes, mapped through ResolutionTypeMap.
            using (ResolutionTypeVector.ResolutionTypeVectorEnumerator enumerator = ProxyObject.listAllScanResolutionTypes().GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    resolutionTypes.Add(MappingTable<ResolutionTypeMap, ResolutionType, ResolutionTypeProxy>.Map.MapValueToKey(enumerator.Current));
                }
            }
            return resolutionTypes;
        }
        
        public IScanManagement CreateScanManager(ScanManageType manageType) {
            // Every manage type throws NotSupportedException, in line with the empty list from
            // ListSupportedScanManageTypes.
            throw new NotSupportedException();
        }
        
        public IScanParameterProxy ProxyObject {
            get {
                return this.proxyObject;
            }
        }
        
        /// <summary>
        /// Reading both properties runs their lazy loaders, and the values are discarded. Once the
        /// caches are filled, later calls re-read nothing, since each getter returns its cached
        /// bridge.
        /// </summary>
        public void UpdateFromProxy() {
            System.Object currentFrame = Frame;
            System.Object currentResolution = Resolution;
        }

        /// <summary>
        /// Three format pairs, used by the PointFormatType getter and setter and by
        /// ListAllPointFormatTypes.
        /// </summary>
        internal class PointFormatTypeMap : MappingTable<PointFormatTypeMap, PointFormatType, PointFormatTypeProxy> {
            protected override void Fill() {
                base.Add(PointFormatType.CartesianCoordinates, PointFormatTypeProxy.PointFormat_CartesianCoordinates);
                base.Add(PointFormatType.CartesianCoordinatesAndLuminance, PointFormatTypeProxy.PointFormat_CartesianCoordinatesAndLuminance);
                base.Add(PointFormatType.CartesianCoordinatesLuminanceRGB, PointFormatTypeProxy.PointFormat_CartesianCoordinatesLuminanceRGB);
            }
        }
        
        /// <summary>
        /// Managed-to-native pairs for the seven resolution types, used by CreateScanResolution and
        /// ListAllScanResolutionTypes.
        /// </summary>
        private class ResolutionTypeMap : MappingTable<ResolutionTypeMap, ResolutionType, ResolutionTypeProxy> {
            protected override void Fill() {
                base.Add(ResolutionType.Angular, ResolutionTypeProxy.ResolutionType_Angular);
                base.Add(ResolutionType.PresetAngles, ResolutionTypeProxy.ResolutionType_PresetAngles);
                base.Add(ResolutionType.PresetSpatials, ResolutionTypeProxy.ResolutionType_PresetSpatials);
                base.Add(ResolutionType.Spatial, ResolutionTypeProxy.ResolutionType_Spatial);
                base.Add(ResolutionType.TimeBased, ResolutionTypeProxy.ResolutionType_TimeBased);
                base.Add(ResolutionType.Speed, ResolutionTypeProxy.ResolutionType_Speed);
                base.Add(ResolutionType.PresetSpeed, ResolutionTypeProxy.ResolutionType_PresetSpeed);
            }
        }
    }
}
