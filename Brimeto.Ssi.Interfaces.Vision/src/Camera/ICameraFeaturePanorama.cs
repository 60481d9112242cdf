using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Panorama;

namespace Brimeto.Ssi.Interfaces.Vision.Camera
{
    /// <summary>
    /// Feature interface to the cameras panorama capturing capabilities.
    /// </summary>
    public interface ICameraFeaturePanorama: ICameraFeature
    {
        /// <summary>
        /// Event reports changes of the panoramas state.
        /// </summary>
        event EventHandler<PanoramaStateChangedEventArgs> PanoramaStateChanged;

        /// <summary>
        /// Event reports during capturing of a panorama.
        /// </summary>
        event EventHandler<PanoramaUpdateEventArgs> PanoramaImage;

        /// <summary>
        /// Event to report an panoramaStatusUpdate
        /// </summary>
        event EventHandler<PanoramaStatusUpdateEventArgs> PanoramaStatusUpdate;
        
        /// <summary>
        /// Returns the state of the panorama scan.
        /// </summary>
        PanoramaState State { get; }

        /// <summary>
        /// Starts a panorama scan. If a scan is already running this call will be ignored.
        /// </summary>
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        void StartPanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters);

        /// <summary>
        /// Starts an asynchronous start panorama operation.          
        /// </summary>       
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginStartPanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters, AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous start panorama operation.          
        /// </summary>       
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginStartPanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters, AsyncCallback callback);

        /// <summary>
        /// Ends an asynchronous start panorama operation started with a call to BeginStartPanorama().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginStartPanorama.</param>
        void EndStartPanorama(IAsyncResult asyncResult);

        /// <summary>
        /// Stops a panorama scan. If there is no scan running, this call will be ignored.
        /// </summary>
        void StopPanorama();

        /// <summary>
        /// Starts an asynchronous stop panorama operation.          
        /// </summary>       
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginStopPanorama(AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous stop panorama operation.          
        /// </summary>       
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginStopPanorama(AsyncCallback callback);

        /// <summary>
        /// Ends an asynchronous stop panorama operation started with a call to BeginStopPanorama().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginStopPanorama.</param>
        void EndStopPanorama(IAsyncResult asyncResult);

        /// <summary>
        /// Estimates the required time of a panorama scan.
        /// </summary>
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        /// <returns>PanoramaEstimate</returns>
        IPanoramaEstimate EstimatePanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters);
    }
}
