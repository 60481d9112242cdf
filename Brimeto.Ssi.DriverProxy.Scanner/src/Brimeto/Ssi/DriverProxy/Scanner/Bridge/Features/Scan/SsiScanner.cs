using System;
using System.Collections.Generic;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.Scanner;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.Scanner.Wrapper;
using Brimeto.Ssi.Interfaces.Scanner;

#if ANDROID
using Android.OS;

using Java.Lang;

#endif

#if IOS
using Foundation;
using ObjCRuntime;
using UIKit;
#endif

namespace Brimeto.Ssi.DriverProxy.Scanner.Bridge.Features.Scan
{
    public class SsiScanner : SsiScannerBase
    {
        public SsiScanner(SensorBase sensor, ISsiInterfaceProxy proxy)
			: base(sensor)
		{
            scannerProxy = ISsiScannerProxy.getSsiScanner(proxy);
            
            scanDataListeners = new ListenerBridgeContainer<ScanDataEventArgs, ScanDataListener>(sensor, scannerProxy.addScanDataListener,
                scannerProxy.removeScanDataListener);
            scanProgressListeners = new ListenerBridgeContainer<ScanProgressEventArgs, ScanProgressListener>(sensor, scannerProxy.addScanProgressListener,
                scannerProxy.removeScanProgressListener);
            scanStateListeners = new ListenerBridgeContainer<ScanStateChangeEventArgs, ScanStateListener>(sensor, scannerProxy.addScanStateListener,
                scannerProxy.removeScanStateListener);
        }

        /// <inheritdoc />
        public override event EventHandler<ScanDataEventArgs> ScanData
        {
            add { scanDataListeners.Add(value); }
            remove { scanDataListeners.Remove(value); }
        }

        /// <inheritdoc />
        public override event EventHandler<ScanProgressEventArgs> ScanProgress
        {
            add { scanProgressListeners.Add(value); }
            remove { scanProgressListeners.Remove(value); }
        }

        /// <inheritdoc />
        public override event EventHandler<ScanStateChangeEventArgs> ScanStateChanged
        {
            add { scanStateListeners.Add(value); }
            remove { scanStateListeners.Remove(value); }
        }

        /// <inheritdoc />
        public override void StartScan(IScanParameter scanParameter)
		{
			if (scanParameter is ScanParameterBridge parameter)
			{
				currentScanParameter = parameter;
			}
			else
			{
				throw new ArgumentException("Unknown subclass of IScanParameter", "scanParameter");
			}
		    scannerProxy.startScan(currentScanParameter.ProxyObject);
		}

        /// <inheritdoc />
        public override ScanState ScanningState
        {
            get => MappingTable<ScanStateMap, ScanState, ScanStateProxy>.Map.MapValueToKey(scannerProxy.getScanningState());
            protected set { }
        }

        /// <inheritdoc />
        public override void StopScan()
		{
            scannerProxy.stopScan();
        }

        /// <inheritdoc />
        public override void SuspendScan()
        {
            scannerProxy.suspendScan();
        }

        /// <inheritdoc />
        public override void ResumeScan()
        {
            scannerProxy.resumeScan();
        }

        /// <inheritdoc />
        public override IScanParameter CreateScanParameter()
        {
            return new ScanParameterBridge(scannerProxy.createScanParameter());
        }

        private class ScanStateMap : MappingTable<ScanStateMap, ScanState, ScanStateProxy>
        {
            protected override void Fill()
            {
                Add(ScanState.Idle, ScanStateProxy.ScanState_Idle);
                Add(ScanState.Starting, ScanStateProxy.ScanState_Starting);
                Add(ScanState.Running, ScanStateProxy.ScanState_Running);
                Add(ScanState.Suspending, ScanStateProxy.ScanState_Suspending);
                Add(ScanState.Suspended, ScanStateProxy.ScanState_Suspended);
                Add(ScanState.Resuming, ScanStateProxy.ScanState_Resuming);
                Add(ScanState.Stopping, ScanStateProxy.ScanState_Stopping);
            }
        }

        private class ScanProgressListener : IScanProgressListenerProxy, IListenerBridge<ScanProgressEventArgs>
        {
            public override void onScanProgress(ScanProgressUpdateProxy scanProgressUpdate)
            {
                var eventInvoke = EventInvokeQueue;
                if (eventInvoke == null)
                    return;
                var estimate = ScanParameterBridge.MapScanEstimate(scanProgressUpdate.getEstimate());
                double percentage = scanProgressUpdate.getPercentageDone();
                eventInvoke.Enqueue(new ScanProgressEventArgs(estimate, percentage));
            }

            public IEventInvokeQueue<ScanProgressEventArgs> EventInvokeQueue { get; set; }

            public EventHandler<ScanProgressEventArgs> EventHandler { get; set; }
        }

        private class ScanStateListener : IScanStateListenerProxy, IListenerBridge<ScanStateChangeEventArgs>
        {
            public override void onScanStateChange(ScanStateUpdateProxy scanStateUpdate)
            {
                var eventInvoke = EventInvokeQueue;
                if (eventInvoke == null)
                    return;
                var scannerState = MappingTable<ScanStateMap, ScanState, ScanStateProxy>.Map.MapValueToKey(scanStateUpdate.getScanState()); //Map from Proxy Type to domain type
                eventInvoke.Enqueue(new ScanStateChangeEventArgs(scannerState));
            }

            public IEventInvokeQueue<ScanStateChangeEventArgs> EventInvokeQueue { get; set; }

            public EventHandler<ScanStateChangeEventArgs> EventHandler { get; set; }
        }

        private class ScanDataListener : IScanDataListenerProxy, IListenerBridge<ScanDataEventArgs>
        {
            public override void onScanDataUpdate(ScanDataUpdateProxy scanDataUpdate)
            {
                var eventInvoke = EventInvokeQueue;
                if (eventInvoke == null)
                    return;
                var scanDatapoints = MapPoints(scanDataUpdate.getPointSet(), scanDataUpdate.getPointFormatType());
                var pointFormat = MappingTable<ScanParameterBridge.PointFormatTypeMap, Interfaces.Scanner.Points.PointFormatType, PointFormatTypeProxy>.Map.MapValueToKey(scanDataUpdate.getPointFormatType());
                eventInvoke.Enqueue(new ScanDataEventArgs(scanDatapoints, pointFormat));
            }

            // Move the ScanPoint vector to 3DPointList of apps domain.
            private IEnumerable<Interfaces.Utilities.Point.I3DPoint> MapPoints(I3DPointVectorSCANNER pointSet,
                PointFormatTypeProxy pointFormatType)
            {
                using (var pointIterator = pointSet.GetEnumerator())
                {
                    switch (pointFormatType)
                    {
                        case PointFormatTypeProxy.PointFormat_CartesianCoordinatesAndLuminance:
                            while (pointIterator.MoveNext())
                            {
                                var scanPoint = pointIterator.Current;
                                var pointWithLuminance = I3DPointProxy.getCartesian3DPoint(scanPoint);
                                var luminance = I2DPointProxy.getLuminance(scanPoint);
                                //Map onto Domain 3dPointListData Type
                                yield return new Interfaces.Scanner.Points.Cartesian3DPointAndLuminance(
                                    pointWithLuminance.getX(),
                                    pointWithLuminance.getY(),
                                    pointWithLuminance.getZ(),
                                        ILuminanceProxy.getOneByteLuminance(luminance).getLuminance());
                            }

                            break;
                        case PointFormatTypeProxy.PointFormat_CartesianCoordinatesLuminanceRGB:
                            while (pointIterator.MoveNext())
                            {
                                var scanPoint = pointIterator.Current;
                                var pointWithLuminanceAndColor = I3DPointProxy.getCartesian3DPoint(scanPoint);
                                var luminance = I2DPointProxy.getLuminance(scanPoint);
                                var colorModelRgb =
                                    IColorProxy.getRGBColorModel(I2DPointProxy.getColor(scanPoint));
                                //Map onto Domain 3dPointListData Type
                                yield return new Interfaces.Scanner.Points.Cartesian3DPointLuminanceRgb(
                                    pointWithLuminanceAndColor.getX(),
                                    pointWithLuminanceAndColor.getY(),
                                        pointWithLuminanceAndColor.getZ(),
                                        ILuminanceProxy.getOneByteLuminance(luminance).getLuminance(),
                                        colorModelRgb.getRed(),
                                        colorModelRgb.getGreen(),
                                        colorModelRgb.getBlue());
                            }

                            break;
                        default:
                            while (pointIterator.MoveNext())
                            {
                            }

                            break;
                    }

                }
            }

            public IEventInvokeQueue<ScanDataEventArgs> EventInvokeQueue { get; set; }

            public EventHandler<ScanDataEventArgs> EventHandler { get; set; }
        }

        private readonly ListenerBridgeContainer<ScanDataEventArgs, ScanDataListener> scanDataListeners;
        private readonly ListenerBridgeContainer<ScanProgressEventArgs, ScanProgressListener> scanProgressListeners;
        private readonly ListenerBridgeContainer<ScanStateChangeEventArgs, ScanStateListener> scanStateListeners;
        private ISsiScannerProxy scannerProxy;
        private ScanParameterBridge currentScanParameter;
    }
}
