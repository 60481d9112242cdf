using System;
using Brimeto.Ssi.Interfaces.Vision.Focus;

namespace Brimeto.Ssi.Interfaces.Vision.Camera
{
    /// <summary>
    /// Feature interface to the components focusing capabilities.
    /// </summary>
    public interface ICameraFeatureFocus : ICameraFeature
    {
        /// <summary>
        /// Permits to subscribe on focus state changes.
        /// </summary>
        event EventHandler<FocusStateChangedEventArgs> FocusStateChanged;

        /// <summary>
        /// Returns the current focus state.
        /// </summary>       
        FocusState CurrentFocusState { get; }

        /// <summary>
        /// Sets and returns the current focus mode.
        /// </summary>       
        FocusMode FocusMode { get; set; }

        /// <summary>
        /// Returns the minimal stepper motor position.
        /// </summary>        
        int MinimalStepperPosition { get; }

        /// <summary>
        /// Returns the maximal stepper motor position.
        /// </summary>
        int MaximalStepperPosition { get; }

        /// <summary>
        /// Sets the focus stepper motor position.
        /// </summary>
        /// <param name="stepperPosition"> The stepper motor position to set.</param>
        void SetFocus(int stepperPosition);

        /// <summary>
        /// Starts an asynchronous set focus stepper motor position operation.
        /// </summary>
        /// <param name="stepperPosition"> The stepper motor position to set.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns> 
        IAsyncResult BeginSetFocus(int stepperPosition, AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous set focus stepper motor position operation.
        /// </summary>
        /// <param name="stepperPosition"> The stepper motor position to set.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns> 
        IAsyncResult BeginSetFocus(int stepperPosition, AsyncCallback callback);

        /// <summary>
        /// Ends an asynchronous set focus stepper motor position operation started with a call to BeginSetFocus().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginSetFocus.</param>
        void EndSetFocus(IAsyncResult asyncResult);

        /// <summary>
        /// Returns the focus stepper motor position.
        /// </summary>
        /// <returns>Returns the focus stepper motor position.</returns>
        int GetFocus();

        /// <summary>
        /// Starts an asynchronous get focus stepper motor position operation.          
        /// </summary>               
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns> 
        IAsyncResult BeginGetFocus(AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous get focus stepper motor position operation.          
        /// </summary>               
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns> 
        IAsyncResult BeginGetFocus(AsyncCallback callback);

        /// <summary>
        /// Ends an asynchronous get focus stepper motor position operation started with a call to BeginGetFocus().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginGetFocus.</param>
        /// <returns>Return the focus stepper motor position.</returns>
        int EndGetFocus(IAsyncResult asyncResult);

        /// <summary>
        /// Returns the current focus distance in meters.
        /// </summary>
        /// <returns>Returns the focus distance in meters.</returns>
        double GetCurrentFocusDistance();

        /// <summary>
        /// Starts an asynchronous Get current focus distance operation.          
        /// </summary>               
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginGetCurrentFocusDistance(AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous Get current focus distance operation.          
        /// </summary>               
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginGetCurrentFocusDistance(AsyncCallback callback);


        /// <summary>
        /// Ends an asynchronous Get current focus distance operation started with a call to BeginGetCurrentFocusDistance().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginGetCurrentFocusDistance.</param>
        /// <returns>Return the Focus distance.</returns>
        double EndGetCurrentFocusDistance(IAsyncResult asyncResult);

        /// <summary>
        /// Moves the focus stepper motor position to a specified distance in meters (m).
        /// </summary>
        /// <param name="distance">The distance in meters.</param>
        void FocusToDistance(double distance);

        /// <summary>
        /// Starts an asynchronous focus to distance operation.
        /// </summary>
        /// <param name="distance"> The focus distance in meters.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <param name="state">A user-defined object that contains information about an asynchronous operation.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginFocusToDistance(double distance, AsyncCallback callback, object state);

        /// <summary>
        /// Starts an asynchronous focus to distance operation.
        /// </summary>
        /// <param name="distance"> The focus distance in meters.</param>
        /// <param name="callback">An AsyncCallback delegate that represents the method to invoke when an asynchronous operation is completed.</param>
        /// <returns>An IAsyncResult that represents the asynchronous operation.</returns>
        IAsyncResult BeginFocusToDistance(double distance, AsyncCallback callback);

        /// <summary>
        /// Ends an asynchronous focus to distance operation started with a call to BeginFocusToDistance().
        /// </summary>
        /// <param name="asyncResult">The IAsyncResult that is returned from the call to BeginFocusToDistance.</param>
        void EndFocusToDistance(IAsyncResult asyncResult);
    }
}
