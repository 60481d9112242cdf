using System;
using System.Collections.Generic;
using System.Threading;
using Brimeto.Ssi.Interfaces.Files;
using Brimeto.Ssi.Interfaces.Scanner;
using Brimeto.Ssi.Interfaces.Scanner.Points;
using Brimeto.Ssi.Interfaces.Utilities.Point;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
	/// <summary>
	/// Base class to simplify implementation of the SSI scanner interface for an instrument driver.
	/// It provides implementations of the BeginStartScan/EndStartScan, BeginStopScan/EndStopScan,
	/// BeginSuspendScan/EndSuspendScan, and BeginResumeScan/EndResumeScan methods, and it provides and
	/// fires the ScanStateChanged, ScanData, ScanFile, and ScanProgress events.
	/// </summary>
	public abstract class SsiScannerBase : ISsiScanner
	{
		/// Gets or sets the latest scan estimate. It is nullable; it is null when there is no latest scan estimate information.
		/// It is unspecified if or when the latest scan estimate should be cleared.
		protected IScanEstimate LatestScanEstimate;

		/// <summary>
		/// The state starts as Idle, and the setter below fires ScanStateChanged only on a real
		/// change, so setting the same state twice never raises the event.
		/// </summary>
		ScanState _scanningState = ScanState.Idle;
		readonly SensorBase _sensor;
		EventHandler<ScanDataEventArgs> _scanDataEvent;
		EventHandler<ScanProgressEventArgs> _scanProgressEvent;
		EventHandler<ScanStateChangeEventArgs> _scanStateChangedEvent;
		EventHandler<ScanFileEventArgs> _scanFileEvent;

		/// <summary>
		/// Initializes a new instance of the Brimeto.Ssi.DriverCommon.Interfaces.Scanner.SsiScannerBase class.
		/// </summary>
		protected SsiScannerBase(SensorBase sensor)
		{
			// The sensor, not this scanner, is passed as the sender of ScanData and ScanFile
			// events; ScanStateChanged uses this instance instead.
			_sensor = sensor;
		}

		/// <summary>Starts a scan with the given scan parameter.</summary>
		public abstract void StartScan(IScanParameter scanParameter);

		/// <summary>
		/// Stops an active scan.
		/// </summary>
		public abstract void StopScan();

		/// <summary>
		/// Suspends an active scan.
		/// </summary>
		public abstract void SuspendScan();

		/// <summary>
		/// Resumes a suspended scan.
		/// </summary>
		public abstract void ResumeScan();

		/// <summary>
		/// Data fires when point data is sent from the instrument.
		/// <para/>
		/// This is an implementation property of the ISsiScanner interface.  The interface specification for
		/// this property appear in the base interface ISsiScanner, even though the event
		/// property is physically implemented in this design-pattern class.
		/// </summary>
		public virtual event EventHandler<ScanDataEventArgs> ScanData
		{
			add
			{
				// Lock-free add: read the current delegate, build the combined one, and publish it
				// only if no other thread replaced the field meanwhile; otherwise retry with the
				// value that won.
				var initialValue = _scanDataEvent;
				EventHandler<ScanDataEventArgs> comparand;
				do {
					// Each retry works from the latest value returned by CompareExchange, so a
					// concurrent subscribe or unsubscribe is never lost.
					comparand = initialValue;
					EventHandler<ScanDataEventArgs> value2 = (EventHandler<ScanDataEventArgs>)Delegate.Combine(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanDataEvent, value2, comparand);
				} while (initialValue != comparand);
			}
			remove
			{
				var initialValue = _scanDataEvent;
				EventHandler<ScanDataEventArgs> comparand;
				do {
					comparand = initialValue;
					// Removing a handler that was never added leaves the list unchanged; removing
					// the last handler leaves the field null.
					var value2 = (EventHandler<ScanDataEventArgs>)Delegate.Remove(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanDataEvent, value2, comparand);
				} while (initialValue != comparand);
			}
		}

		/// <summary>
		/// ScanProgress fires when an instrument driver has obtained new estimate data while actively scanning,
		/// such as scan duration and points scanned.
		/// <para/>
		/// This is an implementation property of the ISsiScanner interface.  The interface specification for
		/// this property appear in the base interface ISsiScanner, even though the event
		/// property is physically implemented in this design-pattern class.
		/// </summary>
		public virtual event EventHandler<ScanProgressEventArgs> ScanProgress
		{
			add
			{
				// Same compare-and-swap loop as ScanData, applied to the progress handlers.
				var initialValue = _scanProgressEvent;
				EventHandler<ScanProgressEventArgs> comparand;
				do {
					comparand = initialValue;
					EventHandler<ScanProgressEventArgs> value2 = (EventHandler<ScanProgressEventArgs>)Delegate.Combine(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanProgressEvent, value2, comparand);
				} while (initialValue != comparand);
			}
			remove
			{
				var initialValue = _scanProgressEvent;
				EventHandler<ScanProgressEventArgs> comparand;
				do {
					comparand = initialValue;
					var value2 = (EventHandler<ScanProgressEventArgs>)Delegate.Remove(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanProgressEvent, value2, comparand);
				} while (initialValue != comparand);
			}
		}

		/// <summary>
		/// ScanStateChanged fires when the driver has changed the ScanState property.
		/// <para/>
		/// This is an implementation property of the ISsiScanner interface.  The interface specification for
		/// this property appear in the base interface ISsiScanner, even though the event
		/// property is physically implemented in this design-pattern class.
		/// </summary>
		public virtual event EventHandler<ScanStateChangeEventArgs> ScanStateChanged
		{
			add
			{
				// Same compare-and-swap loop as ScanData, applied to the state-change handlers.
				var initialValue = _scanStateChangedEvent;
				EventHandler<ScanStateChangeEventArgs> comparand;
				do {
					comparand = initialValue;
					EventHandler<ScanStateChangeEventArgs> value2 = (EventHandler<ScanStateChangeEventArgs>)Delegate.Combine(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanStateChangedEvent, value2, comparand);
				} while (initialValue != comparand);
			}
			remove
			{
				var initialValue = _scanStateChangedEvent;
				EventHandler<ScanStateChangeEventArgs> comparand;
				do {
					comparand = initialValue;
					var value2 = (EventHandler<ScanStateChangeEventArgs>)Delegate.Remove(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanStateChangedEvent, value2, comparand);
				} while (initialValue != comparand);
			}
		}

		/// <summary>
		/// ScanFile fires when scanned points are available as a file.
		/// <para/>
		/// This is an implementation property of the ISsiScanner interface.  The interface specification for
		/// this property appear in the base interface ISsiScanner, even though the event
		/// property is physically implemented in this design-pattern class.
		/// </summary>
		public virtual event EventHandler<ScanFileEventArgs> ScanFile
		{
			add
			{
				// Same compare-and-swap loop as ScanData, applied to the file handlers.
				var initialValue = _scanFileEvent;
				EventHandler<ScanFileEventArgs> comparand;
				do {
					comparand = initialValue;
					EventHandler<ScanFileEventArgs> value2 = (EventHandler<ScanFileEventArgs>)Delegate.Combine(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanFileEvent, value2, comparand);
				} while (initialValue != comparand);
			}
			remove
			{
				var initialValue = _scanFileEvent;
				EventHandler<ScanFileEventArgs> comparand;
				do {
					comparand = initialValue;
					var value2 = (EventHandler<ScanFileEventArgs>)Delegate.Remove(comparand, value);
					initialValue = Interlocked.CompareExchange(ref _scanFileEvent, value2, comparand);
				} while (initialValue != comparand);
			}
		}

		/// Retrieves the current state of the scanner.
		public virtual ScanState ScanningState {
			get {
				return _scanningState;
			}
			protected set {
				// Repeated assignment of the current state returns here without notifying
				// subscribers.
				if (value == _scanningState)
					return;

				// The field is updated before subscribers run, so a handler reading ScanningState
				// sees the new value.
				_scanningState = value;

				// Copying the delegate to a local means a handler removed on another thread cannot
				// turn it null between the check and the call.
				var events = _scanStateChangedEvent;
				if (null == events)
					return;

				events(this, new ScanStateChangeEventArgs(_scanningState));
			}
		}

		/// <summary>
		/// The active scanning has stopped and all scan results have been post-processed and fired.
		/// <para/>
		/// Call this method only upon completion of FireScanDataEvent and FireScanFileEvent such that the
		/// ScanStateChanged doesn't state that the state is Idle and then also fire a data event or file event.
		/// </summary>
		protected void FireScanComplete()
		{
			// Only a scan that passed through Stopping ends as Completed; finishing from any other
			// state, such as Measuring, goes back to Idle.
			ScanningState = (ScanningState == ScanState.Stopping) ? ScanState.Completed : ScanState.Idle;
		}

		/// <summary>
		/// Fires the ScanData event.
		/// </summary>
		public virtual void FireScanDataEvent(IEnumerable<I3DPoint> pointSet, PointFormatType format)
		{
			// The first batch of points moves the state from Scanning to Measuring, which raises
			// ScanStateChanged before the data event.
			if (ScanningState == ScanState.Scanning)
				ScanningState = ScanState.Measuring;

			// Points that arrive while Idle are dropped, so data after completion is not reported
			// to subscribers.
			if (ScanningState != ScanState.Idle)
			{
				var events = _scanDataEvent;
				if (null == events)
					return;

				events(_sensor, new ScanDataEventArgs(pointSet, format));
			}
		}

		/// <summary>
		/// Fires the ScanFile event.
		/// </summary>
		protected void FireScanFileEvent(IFileInfo fileInfo)
		{
			// Unlike point data, file events are raised in every scan state, Idle included.
			var events = _scanFileEvent;
			if (null == events)
				return;

			events(_sensor, new ScanFileEventArgs(fileInfo));
		}

		#region SsiScanner

		#region Begin/End-Methods

		// Implementation of the asynchronous version of the StartScan method.
		public virtual IAsyncResult BeginStartScan(IScanParameter scanParameter, AsyncCallback callback, object state)
		{
			// StartScan runs through AsyncHelper; EndStartScan must be called with the returned
			// result to finish the operation.
			return AsyncHelper.BeginMethod(StartScan, scanParameter, callback, state);
		}

		// Implementation of the simplified asynchronous version of the StartScan method.
		public virtual IAsyncResult BeginStartScan(IScanParameter scanParameter, AsyncCallback callback)
		{
			// A null state object is passed when the caller supplies none.
			return BeginStartScan(scanParameter, callback, null);
		}

		// Implementation of the synchronous version of the EndStartScan method.
		public virtual void EndStartScan(IAsyncResult asyncResult)
		{
			AsyncHelper.EndMethod(asyncResult);
		}

		// Implementation of the asynchronous version of the StopScan method.
		public virtual IAsyncResult BeginStopScan(AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod(StopScan, callback, state);
		}

		// Implementation of the simplified asynchronous version of the StopScan method.
		public virtual IAsyncResult BeginStopScan(AsyncCallback callback)
		{
			return BeginStopScan(callback, null);
		}

		// Implementation of the synchronous version of the EndStopScan method.
		public virtual void EndStopScan(IAsyncResult asyncResult)
		{
			AsyncHelper.EndMethod(asyncResult);
		}

		// Implementation of the asynchronous version of the SuspendScan method.
		public virtual IAsyncResult BeginSuspendScan(AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod(SuspendScan, callback, state);
		}

		// Implementation of the simplified asynchronous version of the SuspendScan method.
		public virtual IAsyncResult BeginSuspendScan(AsyncCallback callback)
		{
			return BeginSuspendScan(callback, null);
		}

		// Implementation of the synchronous version of the EndSuspendScan method.
		public virtual void EndSuspendScan(IAsyncResult asyncResult)
		{
			AsyncHelper.EndMethod(asyncResult);
		}

		// Implementation of the asynchronous version of the ResumeScan method.
		public virtual IAsyncResult BeginResumeScan(AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod(ResumeScan, callback, state);
		}

		// Implementation of the simplified asynchronous version of the ResumeScan method.
		public virtual IAsyncResult BeginResumeScan(AsyncCallback callback)
		{
			return BeginResumeScan(callback, null);
		}

		// Implementation of the synchronous version of the EndResumeScan method.
		public virtual void EndResumeScan(IAsyncResult asyncResult)
		{
			AsyncHelper.EndMethod(asyncResult);
		}

		#endregion

		#region Concrete Extended-Interface Methods

		/// Gets the type of interface supplied by a class that inherits this base class.
		public InterfaceType InterfaceType {
			// Fixed value; derived drivers cannot override it.
			get { return InterfaceTypeScanner.Scanner; }
		}

		#endregion

		#endregion

		/// <summary>
		/// Creates a scanning configuration for the instrument driver.
		/// </summary>
		public abstract IScanParameter CreateScanParameter();
	}
}
