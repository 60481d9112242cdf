namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Video
{
    using System;
    using System.Collections.Generic;

    using Brimeto.Ssi.Interfaces;
    using Brimeto.Ssi.Interfaces.Vision.Camera;
    using Brimeto.Ssi.Interfaces.Vision.Image;
    using Brimeto.Ssi.Interfaces.Vision.Property;
    using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
    using Brimeto.Ssi.Interfaces.Vision.Video;


    /// <summary>
    /// Abstract base class for video capabilities.
    /// </summary>
    public abstract class CameraFeatureVideoBase : ICameraFeatureVideo
    {
        #region ICameraFeatureVideo implementation

        /// <summary>
        /// Fires when a new video image is available.
        /// </summary>
        public event EventHandler<VideoStreamingUpdateEventArgs> VideoUpdate;

        /// <summary>
        /// Fires when the actual state of video streaming changed.
        /// </summary>
        public event EventHandler<StreamingStateChangedEventArgs> VideoStreamingStateChanged;

        /// <summary>
        /// Gets the state of the video streaming.
        /// </summary>
        /// <value>
        /// The state of the video streaming.
        /// </value>
        public StreamingState VideoStreamingState
        {
            // The field starts as NotStreaming, so a new instance reports not streaming until a
            // derived class sets another state.
            get { return m_VideoStreamingState; }

            protected set
            {
                // Setting the same state again is a no-op, so listeners only see real transitions
                // and never a repeated state.
                if (value != m_VideoStreamingState)
                {
                    // The field is updated before the event fires, so a handler that reads
                    // VideoStreamingState sees the new value.
                    m_VideoStreamingState = value;
                    // With no subscribers the state still changes; only the notification is
                    // skipped.
                    if (VideoStreamingStateChanged != null)
                    {
                        // Handlers run synchronously on the thread that set the state, so a slow
                        // or throwing handler delays or aborts the setter's caller.
                        VideoStreamingStateChanged(this, new StreamingStateChangedEventArgs(m_VideoStreamingState));
                    }
                }
            }
        }

        /// <summary>
        /// Starts the video stream for the video capability.
        /// </summary>
        /// <param name="captureParameters">List of parameters of the image video stream.</param>
        public abstract void StartVideo(IEnumerable<IVideoCaptureParameter> captureParameters);

        /// <summary>
        /// Stops the video stream for the video capability.
        /// </summary>
        public abstract void StopVideo();

        /// <summary>
        /// Changes the video parameters.
        /// </summary>
        /// <param name="captureParameters">The video parameters.</param>
        public abstract void ChangeVideo(IEnumerable<IVideoCaptureParameter> captureParameters);

        /// <summary>
        /// Begins the start video.
        /// </summary>
        /// <param name="videoCaptureParameters">List of the parameters of the video.</param>
        /// <param name="callback">The asynchronous callback.</param>
        /// <param name="state">The asynchronous callback state.</param>
        /// <returns>The async result of the call</returns>
        public virtual IAsyncResult BeginStartVideo(IEnumerable<IVideoCaptureParameter> videoCaptureParameters, AsyncCallback callback, object state)
        {
            // The synchronous StartVideo is passed to AsyncHelper, so an override of StartVideo
            // also changes what the Begin/End pair does.
            return AsyncHelper.BeginMethod<IEnumerable<IVideoCaptureParameter>>(StartVideo, videoCaptureParameters, callback, state);
        }

        /// <summary>
        /// Ends the start video.
        /// </summary>
        /// <param name="asyncResult">The async result of the call to BeginStartVideo.</param>
        public virtual void EndStartVideo(IAsyncResult asyncResult)
        {
            // Pair this only with the result returned by BeginStartVideo; the helper is handed the
            // result to finish the started call.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Begins to stop video stream.
        /// </summary>
        /// <param name="callback">The asynchronous callback.</param>
        /// <param name="state">The asynchronous callback state.</param>
        /// <returns>The async result of the call</returns>
        public virtual IAsyncResult BeginStopVideo(AsyncCallback callback, object state)
        {
            // Uses the non-generic overload because StopVideo takes no parameters.
            return AsyncHelper.BeginMethod(StopVideo, callback, state);
        }

        /// <summary>
        /// Ends to stop video stream.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public virtual void EndStopVideo(IAsyncResult asyncResult)
        {
            // Pair this only with the result returned by BeginStopVideo.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Begins the change video.
        /// </summary>
        /// <param name="captureParameters">The capture parameters.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">The state.</param>
        /// <returns>
        /// The async result.
        /// </returns>
        public virtual IAsyncResult BeginChangeVideo(IEnumerable<IVideoCaptureParameter> captureParameters, AsyncCallback callback, object state)
        {
            // ChangeVideo is wrapped the same way as StartVideo, so both share the helper's
            // completion and callback handling.
            return AsyncHelper.BeginMethod<IEnumerable<IVideoCaptureParameter>>(ChangeVideo, captureParameters, callback, state);
        }

        /// <summary>
        /// Ends the change video.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public virtual void EndChangeVideo(IAsyncResult asyncResult)
        {
            // Pair this only with the result returned by BeginChangeVideo.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Gets the type of the feature.
        /// </summary>
        /// <value>
        /// The type of the feature.
        /// </value>
        public CameraFeatureType FeatureType
        {
            get
            {
                // Fixed for every derived class; lookups by feature type rely on this always being
                // Video.
                return CameraFeatureType.Video;
            }
        }

        /// <summary>
        /// Determines whether this feature supports the specified capture parameter type.
        /// </summary>
        /// <param name="captureParameterType">Type of the capture parameter.</param>
        /// <returns>True if the specified capture parameter is supported otherwise false.</returns>
        public abstract bool IsSupported(CaptureParameterType captureParameterType);

        /// <summary>
        /// Creates a capture parameter.
        /// </summary>
        /// <param name="type">The type of the capture parameter.</param>
        /// <returns>
        /// A new created capture parameter.
        /// </returns>
        public abstract ICaptureParameter CreateCaptureParameter(CaptureParameterType type);

        /// <summary>
        /// Lists all the video capture parameter types that are supported by this capability.
        /// </summary>
        /// <returns>
        /// List all the capability types that are supported by this feature.
        /// </returns>
        public abstract IEnumerable<CaptureParameterType> ListSupportedCaptureParameterTypes();

        #endregion

        #region "protected methods"

        /// <summary>
        /// Event fire when a video stream is arrived.
        /// </summary>
        /// <param name="eventArgs">The event arges for the video stream.</param>
        protected void OnVideoUpdate(VideoStreamingUpdateEventArgs eventArgs)
        {
            // Firing with no subscribers would throw, so the check turns an unobserved frame into
            // a no-op.
            if (this.VideoUpdate != null)
            {
                // Frames are delivered on the caller's thread, so handlers block the code that
                // produced the frame.
                this.VideoUpdate(this, eventArgs);
            }
        }

        #endregion

        #region private member variables

        /// <summary>
        /// Video streaming state variable
        /// </summary>
        private StreamingState m_VideoStreamingState = StreamingState.NotStreaming;
        #endregion
    }
}
