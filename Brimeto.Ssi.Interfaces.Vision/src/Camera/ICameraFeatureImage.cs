using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.Interfaces.Vision.Camera
{
    /// <summary>
    /// Feature interface to the cameras image capturing capabilities.
    /// </summary>
    public interface ICameraFeatureImage: ICameraFeature
    {
        /// <summary>
        /// Captures an image with the cameras default settings.
        /// </summary>
        /// <returns>Captured image.</returns>
        ICapture CaptureImage();

        /// <summary>
        /// Captures an image.
        /// </summary>
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        /// <returns>Captured image.</returns>
        ICapture CaptureImage(IEnumerable<IImageCaptureParameter> captureParameters);

        /// <summary>
        /// Starts an asynchronous image capture operation.          
        /// </summary>       
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginCaptureImage(AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous image capture operation.   
        /// </summary>      
        /// <param name="captureParameters">Capture parameter to override settings of the camera.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginCaptureImage(IEnumerable<IImageCaptureParameter> captureParameters, AsyncCallback callback, object state);
        
        /// <summary>
        ///  Ends an asynchronous image capture operation started with a call to BeginCaptureImage().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginCaptureImage.</param>
        /// <returns>Return the captured image.</returns>
        ICapture EndCaptureImage(IAsyncResult asyncResult);
    }
}
