/*
 * Adapts a camera's video proxy to the ICameraFeatureVideo contract. Event subscriptions go
 * through two listener bridge containers, which register with the proxy's add and remove listener
 * methods. The streaming state is translated back through the streaming state mapping table.
 * Start, change and stop forward the capture parameters to the proxy as a proxy vector, and
 * StartVideo first hands the proxy a UDP communicator created at construction. Each Begin/End pair
 * runs the matching synchronous call through AsyncHelper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Core;

using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Features;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Vision.Camera;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Property;
using Brimeto.Ssi.Interfaces.Vision.Video;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    class CameraVideoFeature : CameraFeatureAdapter, ICameraFeatureVideo
    {
        private readonly ListenerBridgeContainer<VideoStreamingUpdateEventArgs, VideoStreamingUpdateListener> _videoStreamingUpdateListener;
        private readonly ListenerBridgeContainer<StreamingStateChangedEventArgs, StreamingStateListener> _streamingStateListener;
        private readonly ICameraFeatureVideoProxy _videoProxy;
        /// <summary>
        /// Communicator passed to the video proxy on every StartVideo; one instance is created per
        /// feature and reused across starts.
        /// </summary>
        private readonly ICommunicatorProxy communicatorModular10ServicesProxy;

        public CameraVideoFeature(ProxySensor proxySensor, ICameraFeatureVideoProxy proxy)
            : base(CameraFeatureType.Video, proxy)
        {
            _videoProxy = proxy;
            // Each container is given the proxy's add and remove methods as delegates, along with
            // the sensor, so registering handlers with the proxy is left to the container.
            _videoStreamingUpdateListener = new ListenerBridgeContainer<VideoStreamingUpdateEventArgs, VideoStreamingUpdateListener>(proxySensor, proxy.addVideoStreamingUpdateListener,
                                                                                                 proxy.removeVideoStreamingUpdateListener);
            _streamingStateListener = new ListenerBridgeContainer<StreamingStateChangedEventArgs, StreamingStateListener>(proxySensor, proxy.addStreamingStateChangedListener,
                                                                                                 proxy.removeStreamingStateChangedListener);
            // The UdpCommunicator behind this bridge opens its socket on local port 5004 only
            // inside its Connect method.
            communicatorModular10ServicesProxy = new UdpCommunicatorBridge(5004);
        }

        public event EventHandler<VideoStreamingUpdateEventArgs> VideoUpdate
        {
            add { _videoStreamingUpdateListener.Add(value); }
            remove { _videoStreamingUpdateListener.Remove(value); }
        }

        public event EventHandler<StreamingStateChangedEventArgs> VideoStreamingStateChanged
        {
            add { _streamingStateListener.Add(value); }
            remove { _streamingStateListener.Remove(value); }
        }

        public StreamingState VideoStreamingState
        {
            // The proxy reports its own state enum, and MapValueToKey translates it to the public
            // StreamingState through the table owned by StreamingStateListener.
            get { return StreamingStateListener.StreamingStateMap.Map.MapValueToKey(_videoProxy.getVideoStreamingState()); }
        }

        public void StartVideo(IEnumerable<IVideoCaptureParameter> captureParameters)
        {
            if (communicatorModular10ServicesProxy != null)
            {
                // Set before startVideo, so the proxy already holds the communicator when
                // streaming begins.
                _videoProxy.setCommunicator(communicatorModular10ServicesProxy);
            }
                
            _videoProxy.startVideo(CameraAdapter.ToProxyVector(captureParameters));
        }
        public IAsyncResult BeginStartVideo(IEnumerable<IVideoCaptureParameter> videoCaptureParameters, AsyncCallback callback, object state)
        {
            // Wraps the synchronous StartVideo, so the communicator is also set on the
            // asynchronous path; pair with EndStartVideo.
            return AsyncHelper.BeginMethod(() =>
                                    this.StartVideo(videoCaptureParameters), callback, state); }
        public void EndStartVideo(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        public void StopVideo()
        {
            _videoProxy.stopVideo();
        }
        public IAsyncResult BeginStopVideo(AsyncCallback callback, object state)
        {
            return AsyncHelper.BeginMethod(() =>
                                    this.StopVideo(), callback, state);
        }
        public void EndStopVideo(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }

        public void ChangeVideo(IEnumerable<IVideoCaptureParameter> captureParameters)
        {
            // Unlike StartVideo, this does not pass the communicator again; only the converted
            // parameters go to the proxy.
            _videoProxy.changeVideo(CameraAdapter.ToProxyVector(captureParameters));
        }
        public IAsyncResult BeginChangeVideo(IEnumerable<IVideoCaptureParameter> captureParameters, AsyncCallback callback, object state)
        {
            return AsyncHelper.BeginMethod(() =>
                                    this.ChangeVideo(captureParameters), callback, state);
        }
        public void EndChangeVideo(IAsyncResult asyncResult)
        {
            AsyncHelper.EndMethod(asyncResult);
        }
    }
}
