/*
 * Base for a camera image feature that lets derived classes implement only CaptureImageInternal.
 * Each public capture runs behind a busy flag and rejects overlapping calls with
 * SensorBusyException. The Begin/End methods route through CaptureImage, so asynchronous captures
 * are guarded the same way.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;
using Brimeto.Ssi.Interfaces.Vision.Camera;


namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Image
{
	public abstract class CameraFeatureImageBase : ICameraFeatureImage
	{
		/// <summary>
		/// True only while a CaptureImageInternal call is in progress.
		/// </summary>
		bool _isCapturingImage;

		public CameraFeatureType FeatureType { get { return CameraFeatureType.Image; } }

		public abstract bool IsSupported(CaptureParameterType captureParameterType);

		public abstract ICaptureParameter CreateCaptureParameter(CaptureParameterType type);

		public abstract IEnumerable<CaptureParameterType> ListSupportedCaptureParameterTypes();

		protected abstract ICapture CaptureImageInternal(IEnumerable<IImageCaptureParameter> captureParameters);

		protected abstract ICapture CaptureImageInternal();

		public ICapture CaptureImage()
		{
			// ReSharper disable once BinaryOperationAlwaysNormalizesToFalse
			if (!_isCapturingImage == false)
				throw new SensorBusyException("Capture image already running");

			try
			{
				_isCapturingImage = true;
				return CaptureImageInternal();
			}
			finally
			{
				// Cleared in finally so a capture that throws does not leave the feature
				// permanently busy.
				_isCapturingImage = false;
			}
		}

		public ICapture CaptureImage(IEnumerable<IImageCaptureParameter> captureParameters)
		{
			// ReSharper disable once BinaryOperationAlwaysNormalizesToFalse
			if (!_isCapturingImage == false)
				throw new SensorBusyException("Capture image already running");

			try
			{
				_isCapturingImage = true;
				return CaptureImageInternal(captureParameters);
			}
			finally
			{
				_isCapturingImage = false;
			}
		}

		/// <summary>
		/// Goes through CaptureImage rather than CaptureImageInternal so the busy guard still
		/// applies.
		/// </summary>
		public virtual IAsyncResult BeginCaptureImage(AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod<ICapture>(CaptureImage, callback, state);
		}

		public virtual IAsyncResult BeginCaptureImage(IEnumerable<IImageCaptureParameter> captureParameters, AsyncCallback callback, object state)
		{
			return AsyncHelper.BeginMethod<IEnumerable<IImageCaptureParameter>, ICapture>(CaptureImage, captureParameters, callback, state);
		}

		public virtual ICapture EndCaptureImage(IAsyncResult asyncResult)
		{
			return AsyncHelper.EndMethod<ICapture>(asyncResult);
		}
	}
}
