/*
 * Adapts native camera feature proxies to the managed camera feature interfaces.
 * CameraFeatureAdapter holds a feature type and its proxy and answers capture parameter questions
 * through the CaptureParameterTypeMap on CameraAdapter. CameraFeatureImageAdapter adds synchronous
 * and Begin/End image capture, converting proxy captures into ImageCapture objects.
 * PanoramaFeatureAdapter adds panorama start, stop and estimate calls. It also bridges three
 * native listener kinds (state, image and status) to .NET events through ListenerBridgeContainer
 * instances created in its constructor.
 */
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
	/// <summary>
	/// Base adapter shared by the image and panorama features. The feature type and proxy are fixed
	/// at construction, and ProxyObject lets other adapters reach the native object.
	/// </summary>
	internal class CameraFeatureAdapter : global::Brimeto.Ssi.Interfaces.Vision.Camera.ICameraFeature, global::Brimeto.Ssi.DriverProxy.Common.Bridge.IProxyObjectHolder<global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeatureProxy>
	{
		private readonly global::Brimeto.Ssi.Interfaces.Vision.Camera.CameraFeatureType featureType;
		private readonly global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeatureProxy proxyObject;

		public CameraFeatureAdapter(global::Brimeto.Ssi.Interfaces.Vision.Camera.CameraFeatureType featureType, global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeatureProxy proxyObject)
		{
			this.featureType = featureType;

			this.proxyObject = proxyObject;
		}

		public global::Brimeto.Ssi.Interfaces.Vision.Camera.CameraFeatureType FeatureType
		{
			get
			{
				return featureType;
			}
		}

		public bool IsSupported(global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType captureParameterType)
		{
			// This short-circuits: a type with no entry in the map returns false without asking
			// the proxy, so only mapped types are passed down.
			return CameraAdapter.CaptureParameterTypeMap.Map.HasValueForKey(captureParameterType) && ProxyObject.isSupported(CameraAdapter.CaptureParameterTypeMap.Map.MapKeyToValue(captureParameterType));
		}

		public global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.ICaptureParameter CreateCaptureParameter(global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType type)
		{
			// Unlike IsSupported, there is no map check here; the managed type is mapped straight
			// to its proxy value, and CameraAdapter wraps the new proxy parameter.
			global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureParameterProxy newCaptureParameter = ProxyObject.createCaptureParameter(CameraAdapter.CaptureParameterTypeMap.Map.MapKeyToValue(type));

			return CameraAdapter.WrapCaptureParameter(newCaptureParameter);
		}

		/// <summary>
		/// An iterator over the proxy's list that skips proxy types with no managed counterpart, so
		/// the result can be shorter than the native list. Nothing is read until enumeration.
		/// </summary>
		public IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.CaptureParameterType> ListSupportedCaptureParameterTypes()
		{
			foreach (var current in ProxyObject.listSupportedCaptureParameterTypes())
			{
				if (CameraAdapter.CaptureParameterTypeMap.Map.HasKeyForValue(current))
				{
					yield return CameraAdapter.CaptureParameterTypeMap.Map.MapValueToKey(current);
				}
			}
		}

		public global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeatureProxy ProxyObject
		{
			get
			{
				return proxyObject;
			}
		}

		/// <summary>
		/// There is nothing to refresh: both fields are readonly and are set only in the
		/// constructor.
		/// </summary>
		public void UpdateFromProxy()
		{
		}
	}

	/// <summary>
	/// Image feature: keeps the proxy under its image-specific type for capture calls, while the
	/// base keeps it as a general feature proxy.
	/// </summary>
	internal class CameraFeatureImageAdapter : CameraFeatureAdapter, global::Brimeto.Ssi.Interfaces.Vision.Camera.ICameraFeatureImage, global::Brimeto.Ssi.Interfaces.Vision.Camera.ICameraFeature
	{
		private readonly global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeatureImageProxy imageProxy;

		public CameraFeatureImageAdapter(global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeatureImageProxy proxy)
			: base(global::Brimeto.Ssi.Interfaces.Vision.Camera.CameraFeatureType.Image, proxy)
		{
			imageProxy = proxy;
		}

		public global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture CaptureImage()
		{
			return ToCapture(imageProxy.captureImage());
		}

		public global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture CaptureImage(global::System.Collections.Generic.IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IImageCaptureParameter> captureParameters)
		{
			// The managed parameters are converted to a proxy vector before the capture call.
			var vector = CameraAdapter.ToProxyVector(captureParameters);
			return ToCapture(imageProxy.captureImage(vector));
		}

		/// <summary>
		/// Also used by the panorama image listener. It returns null when the proxy reports any
		/// capture type other than CT_Image. Otherwise the ImageCapture wraps the result of clone()
		/// rather than the proxy passed in.
		/// </summary>
		internal static global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture ToCapture(global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICaptureProxy captureProxy)
		{
			return captureProxy.getCaptureType() != global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.CaptureTypeProxy.CT_Image ? null : new ImageCapture(captureProxy.clone());
		}

		public global::System.IAsyncResult BeginCaptureImage(global::System.AsyncCallback callback, object state)
		{
			// AsyncHelper.BeginMethod runs the parameterless capture as a Func; EndCaptureImage
			// collects its ICapture result.
			return global::Brimeto.Ssi.DriverCommon.AsyncHelper.BeginMethod(new global::System.Func<global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture>(CaptureImageWithoutParameters), callback, state);
		}

		public global::System.IAsyncResult BeginCaptureImage(global::System.Collections.Generic.IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IImageCaptureParameter> captureParameters, global::System.AsyncCallback callback, object state)
		{
			// The closure carries this adapter and the parameters so the work fits a no-argument
			// Func. The parameters are converted to a proxy vector only when Invoke runs, not at
			// this call.
			return global::Brimeto.Ssi.DriverCommon.AsyncHelper.BeginMethod(new global::System.Func<global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture>(new CaptureImageClosure
			{
				owner = this,
				captureParameters = captureParameters
			}.Invoke), callback, state);
		}

		public global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture EndCaptureImage(global::System.IAsyncResult asyncResult)
		{
			// Returns the ICapture produced by the work that BeginCaptureImage started for this
			// IAsyncResult.
			return global::Brimeto.Ssi.DriverCommon.AsyncHelper.EndMethod<global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture>(asyncResult);
		}

		/// <summary>
		/// Named target for the Func built in the parameterless BeginCaptureImage.
		/// </summary>
		private global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture CaptureImageWithoutParameters()
		{
			return CaptureImage();
		}

		private sealed class CaptureImageClosure
		{
			public CameraFeatureImageAdapter owner;

			public global::System.Collections.Generic.IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IImageCaptureParameter> captureParameters;

			internal global::Brimeto.Ssi.Interfaces.Vision.Image.ICapture Invoke()
			{
				return owner.CaptureImage(this.captureParameters);
			}
		}
	}

	/// <summary>
	/// Panorama feature: start, stop and estimate calls go to the panorama proxy, and three
	/// listener containers turn native panorama callbacks into the three .NET events.
	/// </summary>
	internal class PanoramaFeatureAdapter : CameraFeatureAdapter, global::Brimeto.Ssi.Interfaces.Vision.Camera.ICameraFeaturePanorama, global::Brimeto.Ssi.Interfaces.Vision.Camera.ICameraFeature
	{
		/// <summary>
		/// Maps the two managed panorama states to their proxy values; both State and the state
		/// listener translate through it.
		/// </summary>
		private class PanoramaStateMap : global::Brimeto.Ssi.DriverCommon.MappingTable<PanoramaFeatureAdapter.PanoramaStateMap, global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaState, global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.PanoramaStateProxy>
		{
			protected override void Fill()
			{
				Add(global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaState.NotRunning, global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.PanoramaStateProxy.Panorama_NotRunning);
				Add(global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaState.Running, global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.PanoramaStateProxy.Panorama_Running);
			}
		}

		/// <summary>
		/// Receives native state changes and enqueues the mapped state when an event queue is set;
		/// with no queue, the change is dropped.
		/// </summary>
		private class PanoramaStateListener : global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.IPanoramaStateListenerProxy, global::Brimeto.Ssi.DriverProxy.Common.Bridge.IListenerBridge<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs>
		{
			private global::Brimeto.Ssi.DriverProxy.Common.Bridge.IEventInvokeQueue<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs> eventInvokeQueue;

			private global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs> eventHandler;

			public global::Brimeto.Ssi.DriverProxy.Common.Bridge.IEventInvokeQueue<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs> EventInvokeQueue
			{
				get
				{
					return eventInvokeQueue;
				}
				set
				{
					eventInvokeQueue = value;
				}
			}

			public global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs> EventHandler
			{
				get
				{
					return eventHandler;
				}
				set
				{
					eventHandler = value;
				}
			}

			public override void onPanoramaStateChange(global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.PanoramaStateUpdateEventProxy panoramaStateUpdate)
			{
				var iEventInvokeQueue = EventInvokeQueue;
				if (iEventInvokeQueue == null)
				{
					return;
				}

				iEventInvokeQueue.Enqueue(new global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs(PanoramaStateMap.Map.MapValueToKey(panoramaStateUpdate.getState())));
			}
		}

		private class PanoramaImageListener : global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.IPanoramaImageListenerProxy, global::Brimeto.Ssi.DriverProxy.Common.Bridge.IListenerBridge<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs>
		{
			private global::Brimeto.Ssi.DriverProxy.Common.Bridge.IEventInvokeQueue<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs> eventInvokeQueue;

			private global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs> eventHandler;

			public global::Brimeto.Ssi.DriverProxy.Common.Bridge.IEventInvokeQueue<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs> EventInvokeQueue
			{
				get
				{
					return eventInvokeQueue;
				}
				set
				{
					eventInvokeQueue = value;
				}
			}

			public global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs> EventHandler
			{
				get
				{
					return eventHandler;
				}
				set
				{
					eventHandler = value;
				}
			}

			public override void onPanoramaUpdate(global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.PanoramaUpdateEventProxy panoramaUpdate)
			{
				var iEventInvokeQueue = EventInvokeQueue;
				if (iEventInvokeQueue == null)
				{
					return;
				}

				// The capture goes through CameraFeatureImageAdapter.ToCapture, so a non-image
				// capture arrives as null; it is paired with the image index the proxy reports.
				iEventInvokeQueue.Enqueue(new global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs(CameraFeatureImageAdapter.ToCapture(panoramaUpdate.getCapture()), panoramaUpdate.getImageIndex()));
			}
		}

		/// <summary>
		/// Native status callback; each progress report becomes a PanoramaStatusUpdateEventArgs
		/// carrying a managed estimate.
		/// </summary>
		private class PanoramaStatusListener : global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.IPanoramaStatusListenerProxy, global::Brimeto.Ssi.DriverProxy.Common.Bridge.IListenerBridge<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs>
		{
			private global::Brimeto.Ssi.DriverProxy.Common.Bridge.IEventInvokeQueue<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs> eventInvokeQueue;

			private global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs> eventHandler;

			public global::Brimeto.Ssi.DriverProxy.Common.Bridge.IEventInvokeQueue<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs> EventInvokeQueue
			{
				get
				{
					return eventInvokeQueue;
				}
				set
				{
					eventInvokeQueue = value;
				}
			}

			public global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs> EventHandler
			{
				get
				{
					return eventHandler;
				}
				set
				{
					eventHandler = value;
				}
			}

			public override void onPanoramaStatusChange(global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.PanoramaStatusUpdateEventProxy panoramaStatusUpdate)
			{
				var iEventInvokeQueue = EventInvokeQueue;
				if (iEventInvokeQueue == null)
				{
					return;
				}

				// Converts the native estimate with the outer class's ToPanoramaEstimate, the same
				// conversion EstimatePanorama uses.
				iEventInvokeQueue.Enqueue(new global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs(ToPanoramaEstimate(panoramaStatusUpdate.getEstimate())));
			}
		}

		/// <summary>
		/// The same object as the base ProxyObject, kept under its panorama-specific type.
		/// </summary>
		private global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeaturePanoramaProxy panoramaProxy;

		private global::Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs, PanoramaStateListener> stateListeners;

		private global::Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs, PanoramaImageListener> imageListeners;

		private global::Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs, PanoramaStatusListener> statusListeners;

		/// <summary>
		/// Set by StartPanorama to the parameters of the most recent start request.
		/// </summary>
		private global::System.Collections.Generic.IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter> lastCaptureParameters;

		public event global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs> PanoramaStateChanged
		{
			add
			{
				stateListeners.Add(value);
			}
			remove
			{
				stateListeners.Remove(value);
			}
		}

		public event global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs> PanoramaImage
		{
			add
			{
				imageListeners.Add(value);
			}
			remove
			{
				imageListeners.Remove(value);
			}
		}

		public event global::System.EventHandler<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs> PanoramaStatusUpdate
		{
			add
			{
				statusListeners.Add(value);
			}
			remove
			{
				statusListeners.Remove(value);
			}
		}

		public global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaState State
		{
			get
			{
				// Read from the proxy on every access, not cached.
				return PanoramaStateMap.Map.MapValueToKey(panoramaProxy.getPanoramaState());
			}
		}

		/// <summary>
		/// Each listener container is built here and bound to the proxy's matching add and remove
		/// listener calls, using the sensor passed in.
		/// </summary>
		public PanoramaFeatureAdapter(global::Brimeto.Ssi.DriverProxy.Common.Bridge.ProxySensor proxySensor, global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.ICameraFeaturePanoramaProxy proxyObject)
			: base(global::Brimeto.Ssi.Interfaces.Vision.Camera.CameraFeatureType.Panoramic, proxyObject)
		{
			panoramaProxy = proxyObject;
			stateListeners = new global::Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStateChangedEventArgs, PanoramaStateListener>(proxySensor, panoramaProxy.addPanoramaStateListener, panoramaProxy.removePanoramaStateListener);
			imageListeners = new global::Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaUpdateEventArgs, PanoramaImageListener>(proxySensor, panoramaProxy.addPanoramaImageListener, panoramaProxy.removePanoramaImageListener);
			statusListeners = new global::Brimeto.Ssi.DriverProxy.Common.Bridge.ListenerBridgeContainer<global::Brimeto.Ssi.Interfaces.Vision.Panorama.PanoramaStatusUpdateEventArgs, PanoramaStatusListener>(proxySensor, panoramaProxy.addPanoramaStatusListener, panoramaProxy.removePanoramaStatusListener);
		}

		public void StartPanorama(IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter> captureParameters)
		{
			// Recorded before the proxy call, so the parameters are kept even when startPanorama
			// throws.
			this.lastCaptureParameters = captureParameters;

			panoramaProxy.startPanorama(CameraAdapter.ToProxyVector(captureParameters));
		}

		public global::System.IAsyncResult BeginStartPanorama(global::System.Collections.Generic.IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter> captureParameters, global::System.AsyncCallback callback, object state)
		{
			// StartPanorama runs through AsyncHelper with the parameters as its argument; the
			// two-argument overload below passes a null state.
			return global::Brimeto.Ssi.DriverCommon.AsyncHelper.BeginMethod<IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter>>(StartPanorama, captureParameters, callback, state);
		}

		public global::System.IAsyncResult BeginStartPanorama(IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter> captureParameters, global::System.AsyncCallback callback)
		{
			return BeginStartPanorama(captureParameters, callback, null);
		}

		/// <summary>
		/// Completes a BeginStartPanorama call through AsyncHelper.EndMethod; there is no result to
		/// return.
		/// </summary>
		public void EndStartPanorama(global::System.IAsyncResult asyncResult)
		{
			global::Brimeto.Ssi.DriverCommon.AsyncHelper.EndMethod(asyncResult);
		}

		public void StopPanorama()
		{
			panoramaProxy.stopPanorama();
		}

		public global::System.IAsyncResult BeginStopPanorama(global::System.AsyncCallback callback, object state)
		{
			// Follows the same pattern as BeginStartPanorama, but with no argument to pass.
			return global::Brimeto.Ssi.DriverCommon.AsyncHelper.BeginMethod(StopPanorama, callback, state);
		}

		public global::System.IAsyncResult BeginStopPanorama(global::System.AsyncCallback callback)
		{
			return BeginStopPanorama(callback, null);
		}

		public void EndStopPanorama(global::System.IAsyncResult asyncResult)
		{
			global::Brimeto.Ssi.DriverCommon.AsyncHelper.EndMethod(asyncResult);
		}

		/// <summary>
		/// Asks the proxy for an estimate for the given parameters and converts it the same way the
		/// status listener does.
		/// </summary>
		public global::Brimeto.Ssi.Interfaces.Vision.Panorama.IPanoramaEstimate EstimatePanorama(IEnumerable<global::Brimeto.Ssi.Interfaces.Vision.CaptureParameter.IPanoramicCaptureParameter> captureParameters)
		{
			return ToPanoramaEstimate(panoramaProxy.estimatePanorama(CameraAdapter.ToProxyVector(captureParameters)));
		}

		/// <summary>
		/// Copies the image counts unchanged and reads the three times as seconds. For example, 90
		/// elapsed and 30 remaining become TimeSpans of 1 min 30 s and 30 s.
		/// </summary>
		private static global::Brimeto.Ssi.Interfaces.Vision.Panorama.IPanoramaEstimate ToPanoramaEstimate(global::Brimeto.Ssi.DriverProxy.Vision.Wrapper.IPanoramaEstimateProxy panoramaEstimateProxy)
		{
			global::Brimeto.Ssi.DriverProxy.Common.Wrapper.TimeEstimateProxy timeEstimate = panoramaEstimateProxy.getTimeEstimate();
			return new global::Brimeto.Ssi.DriverCommon.Interfaces.Vision.Panorama.PanoramaEstimate(panoramaEstimateProxy.getImagesCompleted(), panoramaEstimateProxy.getImagesTotal(), new global::Brimeto.Ssi.DriverCommon.TimeEstimate(TimeSpan.FromSeconds(timeEstimate.getTimeElapsed()), TimeSpan.FromSeconds(timeEstimate.getTimeRemaining()), TimeSpan.FromSeconds(timeEstimate.getPredictedDuration())));
		}
	}
}
