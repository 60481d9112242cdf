/*
 * Abstract base for a camera focus feature: derived classes supply the blocking focus operations
 * (SetFocus, GetFocus, FocusToDistance, GetCurrentFocusDistance, ChangeFocusMode) and the
 * capture-parameter queries. The base wraps each blocking operation into a Begin/End pair by
 * handing it to AsyncHelper.BeginMethod and collecting the result with AsyncHelper.EndMethod. It
 * stores the focus state and mode. It raises FocusStateChanged whenever a derived class assigns
 * CurrentFocusState.
 */
using System;
using System.Threading;
using Brimeto.Ssi.Interfaces.Vision.Camera;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Focus;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Focus
{
	public abstract class CameraFeatureFocusBase : ICameraFeatureFocus
	{
		FocusState _focusState;
		FocusMode _focusMode;
		// ReSharper disable BackingFieldInPropertyOfNonPartialClass
		private EventHandler<FocusStateChangedEventArgs> _focusStateChanged;

		public event EventHandler<FocusStateChangedEventArgs> FocusStateChanged
		{
			// Lock-free subscribe: read the current delegate, combine it with the new handler, and
			// swap it in only if the field still holds what was read; if another thread changed it
			// meanwhile, loop and retry with the fresh value.
			add
			{
				EventHandler<FocusStateChangedEventArgs> handler;
				EventHandler<FocusStateChangedEventArgs> currentHandler = _focusStateChanged;
				do
				{
					handler = currentHandler;
					EventHandler<FocusStateChangedEventArgs> newHandler =
						(EventHandler<FocusStateChangedEventArgs>)Delegate.Combine(handler, value);
					currentHandler = Interlocked.CompareExchange(
						ref _focusStateChanged, newHandler, handler);
				} while (currentHandler != handler);
			}
			// Same compare-and-swap loop as add; removing a handler that was never subscribed
			// leaves the list unchanged.
			remove
			{
				EventHandler<FocusStateChangedEventArgs> handler;
				EventHandler<FocusStateChangedEventArgs> currentHandler = _focusStateChanged;
				do
				{
					handler = currentHandler;
					EventHandler<FocusStateChangedEventArgs> newHandler =
						(EventHandler<FocusStateChangedEventArgs>)Delegate.Remove(handler, value);
					currentHandler = Interlocked.CompareExchange(
						ref _focusStateChanged, newHandler, handler);
				} while (currentHandler != handler);
			}
		}
	
		public virtual FocusState CurrentFocusState {
			get { return _focusState; }
			// The event is raised on every assignment, even when the new state equals the old one.
			protected set {
				_focusState = value;
				if (_focusStateChanged != null)
					_focusStateChanged(this, new FocusStateChangedEventArgs(_focusState));
			} }
		
		public abstract void SetFocus(int stepperPosition);

		public abstract int GetFocus();

		public FocusMode FocusMode {
			get { return _focusMode; }
			// ChangeFocusMode runs only when the mode actually differs, and before the field is
			// updated, so if it throws the old mode stays stored.
			set {
				if(_focusMode != value)
					ChangeFocusMode(value);
				_focusMode = value;
			}
		}

		protected abstract void ChangeFocusMode(FocusMode mode);

		/// <summary>
		/// Set only by derived classes; the base does not check SetFocus positions against this
		/// range.
		/// </summary>
		public int MinimalStepperPosition { get; protected set; }
		public int MaximalStepperPosition { get; protected set; }

		public abstract void FocusToDistance( double distance );
		
		public abstract double GetCurrentFocusDistance();

		/// <summary>
		/// Runs SetFocus through AsyncHelper; callers finish with EndSetFocus, which returns
		/// nothing but completes the call.
		/// </summary>
		public IAsyncResult BeginSetFocus( int stepperPosition, AsyncCallback callback, object state )
		{
			return AsyncHelper.BeginMethod( SetFocus, stepperPosition, callback, state );
		}
		
		public IAsyncResult BeginSetFocus(int stepperPosition, AsyncCallback callback)
		{
			return BeginSetFocus(stepperPosition, callback, null);
		}

		public void EndSetFocus( IAsyncResult asyncResult )
		{
			AsyncHelper.EndMethod( asyncResult );
		}

		
		public IAsyncResult BeginGetFocus(AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod(GetFocus, callback, state);
		}
	
		public IAsyncResult BeginGetFocus(AsyncCallback callback)
		{
			return BeginGetFocus(callback, null);
		}

		/// <summary>
		/// Returns the stepper position that GetFocus produced for the matching BeginGetFocus.
		/// </summary>
		public int EndGetFocus(IAsyncResult asyncResult)
		{
			return AsyncHelper.EndMethod<int>(asyncResult);
		}

		public virtual IAsyncResult BeginFocusToDistance(double distance, AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod(FocusToDistance, distance, callback, state);
		}

		public virtual IAsyncResult BeginFocusToDistance(double distance, AsyncCallback callback)
		{
			return BeginFocusToDistance(distance, callback, null);
		}
	

		public virtual void EndFocusToDistance(IAsyncResult asyncResult)
		{
			AsyncHelper.EndMethod(asyncResult);
		}

		public IAsyncResult BeginGetCurrentFocusDistance(AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod(GetCurrentFocusDistance, callback, state);
		}
	

		public IAsyncResult BeginGetCurrentFocusDistance(AsyncCallback callback)
		{
			return BeginGetCurrentFocusDistance(callback, null);
		}

		public double EndGetCurrentFocusDistance(IAsyncResult asyncResult)
		{
			return AsyncHelper.EndMethod<double>(asyncResult);
		}
	
		public CameraFeatureType FeatureType
		{
			get {return CameraFeatureType.Focus;
			}
		}

		public abstract bool IsSupported(CaptureParameterType captureParameterType);

		public abstract ICaptureParameter CreateCaptureParameter(CaptureParameterType type);
    	
		public abstract System.Collections.Generic.IEnumerable<CaptureParameterType> ListSupportedCaptureParameterTypes();
	}
}
