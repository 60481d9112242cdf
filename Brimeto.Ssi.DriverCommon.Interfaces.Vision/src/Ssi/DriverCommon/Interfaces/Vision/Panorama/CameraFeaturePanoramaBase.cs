using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Camera;
using Brimeto.Ssi.Interfaces.Vision.Panorama;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Panorama
{
    /// <summary>
    /// Abstract class for driver implementation of panoramic
    /// </summary>
    /// <remarks>
    /// Classes inheriting from this class are expected to implement
    /// the ICameraFeaturePanorama methods and to break apart the
    /// panoramic update operation into its respective events.
    /// Please use the protected methods in this class where
    /// it's appropriate.
    /// </remarks>
    public abstract class CameraFeaturePanoramaBase : ICameraFeaturePanorama
    {
        /// <summary>
        /// Backing field for State; only the setter changes it, so every real change raises
        /// PanoramaStateChanged once.
        /// </summary>
        private PanoramaState _state;

        /// <summary>
        /// Exception reported at the completion of an asynchronous operation
        /// </summary>
        protected Exception Exception;

        /// <summary>
        /// Indicates the type of camera capability type
        /// </summary>
        public CameraFeatureType FeatureType
        {
            get { return CameraFeatureType.Panoramic; }
        }
        /// <summary>
        /// Indicates if this panoramic is installed and
        /// is provided by this driver
        /// </summary>
        /// <param name="captureParameterType">Capture parameter type</param>
        /// <returns>True if the associated panoramic option is installed</returns>
        public abstract bool IsSupported(CaptureParameterType captureParameterType);
        /// <summary>
        /// Creates a capture parameter based on their type
        /// </summary>
        /// <param name="type">Capture parameter type</param>
        /// <returns>Capture parameter record created</returns>
        public abstract ICaptureParameter CreateCaptureParameter(CaptureParameterType type);
        /// <summary>
        /// Lists the capture parameter types that are supported by the 
        /// instrument driver.
        /// </summary>
        /// <returns>List of supported capture parameter types</returns>
        public abstract IEnumerable<CaptureParameterType> ListSupportedCaptureParameterTypes();
        /// <summary>
        /// Starts a collection of images (Panorama) based on the list of
        /// capture parameters given to the instrument driver
        /// </summary>
        /// <param name="captureParameters">List of capture parameters</param>
        public abstract void StartPanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters);
        /// <summary>
        /// Stop a panorama that is in progress
        /// </summary>
        public abstract void StopPanorama();
        /// <summary>
        /// Estimates the duration of a panoramic operation utilizing the given list of
        /// capture parameters
        /// </summary>
        /// <param name="captureParameters">List of capture parameters</param>
        public abstract IPanoramaEstimate EstimatePanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters);

        /// <summary>
        /// Event handler to notify that the panoramic state has changed
        /// </summary>
        public event EventHandler<PanoramaStateChangedEventArgs> PanoramaStateChanged;
        /// <summary>
        /// Image update event indicating that a new image has been provided to the 
        /// client application.
        /// </summary>
        public event EventHandler<PanoramaUpdateEventArgs> PanoramaImage;
        /// <summary>
        /// Status update event indicating the current status of the panoramic collection
        /// </summary>
        public event EventHandler<PanoramaStatusUpdateEventArgs> PanoramaStatusUpdate;

        /// <summary>
        /// Invoke the panorama image update event
        /// </summary>
        /// <param name="args">Panorama image update event args</param>
        protected void FirePanoramaImageUpdate(PanoramaUpdateEventArgs args)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            var handler = PanoramaImage;
            if (handler == null)
                return;

            // Handlers run on the caller's thread, and an exception thrown by a handler propagates
            // back into the driver code that fired the event.
            handler(this, args);
        }

        /// <summary>
        /// Invoke the panoramic status update event
        /// </summary>
        /// <param name="args">Panoramic status update event args</param>
        protected void FirePanoramaStatusUpdate(PanoramaStatusUpdateEventArgs args)
        {
            // Same local copy as for image updates, so the null check and the call see the same
            // delegate.
            var handler = PanoramaStatusUpdate;
            if (handler == null)
                return;

            // Runs synchronously; a slow subscriber delays the driver's next step.
            handler(this, args);
        }


        /// <summary>
        /// Marks the completion of an asynchronous operation and indicates
        /// if the operation generated any driver exceptions
        /// </summary>
        /// <param name="exception">Exception value.  Can be null is no exception occurred.</param>
        protected void FirePanoramaCompleteEvent(SsiException exception)
        {
            // Only stores the result; no event is raised here, so callers rely on reading
            // Exception afterwards. A null argument means the operation finished without error.
            Exception = exception;
        }

        /// <summary>
        /// Indicates the driver state
        /// </summary>
        public virtual PanoramaState State
        {
            get { return _state; }
            protected set
            {
                // Setting the same state again is a no-op, so repeated assignments raise no
                // duplicate events.
                if (_state == value)
                    return;

                // The field is updated before the event fires, so handlers that read State see the
                // new value.
                _state = value;

                var stateChanged = PanoramaStateChanged;
                if (stateChanged == null)
                    return;

                // Args are built from the field, so they carry the state just stored, even if a
                // handler later changes State again.
                stateChanged(this, new PanoramaStateChangedEventArgs(_state));
            }
        }

        #region Asynchronous Methods

        /// <summary>
        /// Overloadded.  See StartPanorama(IEnumerable<CaptureParameter> captureParameters)
        /// for parameter descriptions.
        /// </summary>
        public virtual IAsyncResult BeginStartPanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters, AsyncCallback callback, object state)
        {
            // StartPanorama is run through AsyncHelper; any exception it throws is expected to
            // surface when EndStartPanorama is called.
            return AsyncHelper.BeginMethod<IEnumerable<IPanoramicCaptureParameter>>(StartPanorama, captureParameters, callback, state);
        }

        /// <summary>
        /// Overloadded.  See StartPanorama(IEnumerable<CaptureParameter> captureParameters)
        /// for parameter descriptions.
        /// </summary>
        public virtual IAsyncResult BeginStartPanorama(IEnumerable<IPanoramicCaptureParameter> captureParameters, AsyncCallback callback)
        {
            // A null state object is passed, so IAsyncResult.AsyncState is null for callers of
            // this overload.
            return BeginStartPanorama(captureParameters, callback, null);
        }

        /// <summary>
        /// Operation to retrieve the results of the StartPanorama(IEnumerable<CaptureParameter> captureParameters) 
        /// asynchronous operation.
        /// </summary>
        public virtual void EndStartPanorama(IAsyncResult asyncResult)
        {
            // Call once per Begin call with the IAsyncResult it returned, to wait for completion
            // and observe failures.
            AsyncHelper.EndMethod(asyncResult);
        }

        /// <summary>
        /// Overloaded.  See StopPanorama() for parameter descriptions.
        /// </summary>
        public virtual IAsyncResult BeginStopPanorama(AsyncCallback callback, object state)
        {
            // Stop goes through the same async path as Start, so a stop request can be issued
            // while a start call is still running.
            return AsyncHelper.BeginMethod(StopPanorama, callback, state);
        }

        /// <summary>
        /// Overloaded.  See StopPanorama() for parameter descriptions.
        /// </summary>
        public virtual IAsyncResult BeginStopPanorama(AsyncCallback callback)
        {
            // Passes null as the state object, matching the shorter BeginStartPanorama overload.
            return BeginStopPanorama(callback, null);
        }

        /// <summary>
        /// Operation to retrieve the results of the StopPanorama()
        /// asynchronous operation.
        /// </summary>
        public virtual void EndStopPanorama(IAsyncResult asyncResult)
        {
            // Pairs with BeginStopPanorama; errors raised by StopPanorama are seen here.
            AsyncHelper.EndMethod(asyncResult);
        }

        #endregion

    }
}
