using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Video;

namespace Brimeto.Ssi.Interfaces.Vision.Camera
{
    /// <summary>
    /// Feature interface to the cameras video capturing capabilities.
    /// </summary>
    public interface ICameraFeatureVideo: ICameraFeature
    {
        /// <summary>
        /// Event reports the actual video.
        /// </summary>
        event EventHandler<VideoStreamingUpdateEventArgs> VideoUpdate;

        /// <summary>
        /// Event reports the cameras video state changed.
        /// </summary>
        event EventHandler<StreamingStateChangedEventArgs> VideoStreamingStateChanged;

        /// <summary>
        /// Returns the video state.
        /// </summary>
        StreamingState VideoStreamingState { get; }

        /// <summary>
        /// Starts the cameras video stream. If a video stream is already running this call will be ignored.
        /// </summary>
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        void StartVideo(IEnumerable<IVideoCaptureParameter> captureParameters);

        /// <summary>
        /// Starts an asynchronous start video operation.          
        /// </summary>
        /// <param name="videoCaptureParameters">Capture parameter to override settings of the camera.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns> 
        IAsyncResult BeginStartVideo(IEnumerable<IVideoCaptureParameter> videoCaptureParameters, AsyncCallback callback, object state);

        /// <summary>
        /// Ends an asynchronous start video operation started with a call to BeginStartVideo().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginStartVideo.</param>
        void EndStartVideo(IAsyncResult asyncResult);

        /// <summary>
        /// Stops the cameras video stream. If there is no stream running, this call will be ignored.
        /// </summary>
        void StopVideo();

        /// <summary>
        /// Starts an asynchronous stop video operation.          
        /// </summary>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns> 
        IAsyncResult BeginStopVideo(AsyncCallback callback, object state);

        /// <summary>
        /// Ends an asynchronous stop video operation started with a call to BeginStopVideo().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginStopVideo.</param>
        void EndStopVideo(IAsyncResult asyncResult);

        /// <summary>
        /// Changes the video settings during a running stream.
        /// </summary>
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        void ChangeVideo(IEnumerable<IVideoCaptureParameter> captureParameters);

        /// <summary>
        /// Starts an asynchronous change video operation.          
        /// </summary>
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginChangeVideo(IEnumerable<IVideoCaptureParameter> captureParameters, AsyncCallback callback, object state);

        /// <summary>
        /// Ends an asynchronous change video operation started with a call to BeginChangeVideo().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginChangeVideo.</param>
        void EndChangeVideo(IAsyncResult asyncResult);
    }
}
