/*
 * Holds the panorama exposure mode chosen from a set fixed at construction, and rejects any mode
 * outside that set. The constructor copies the supported modes, checks the default against them
 * and then assigns it through the ExposureMode setter, which checks every later change through
 * IsSupported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Panorama;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
   public class CaptureParameterPanoramaExposureMode : ICaptureParameterPanoramaExposureMode
   {
      private readonly PanoramaExposureMode[] supportedPanoramaExposureModes;
      private PanoramaExposureMode exposureMode;
      
      public CaptureParameterPanoramaExposureMode(PanoramaExposureMode defaultExposureMode,
         IEnumerable<PanoramaExposureMode> supportedExposureModes)
      {
         // ToArray takes a snapshot, so later changes to the caller's sequence do not alter what
         // is supported; it must run before the setter below, which reads this array.
         supportedPanoramaExposureModes = supportedExposureModes.ToArray();

         if (!supportedPanoramaExposureModes.Contains(defaultExposureMode))
         {
            throw new ArgumentException("Default exposure mode must be supported");
         }

         ExposureMode = defaultExposureMode;
      }

      public CaptureParameterType Type => CaptureParameterType.PanoramaExposureMode;

      public IEnumerable<PanoramaExposureMode> ListSupportedExposureModes()
      {
         return supportedPanoramaExposureModes;
      }

      public bool IsSupported(PanoramaExposureMode exposureMode)
      {
         return supportedPanoramaExposureModes.Contains(exposureMode);
      }

      public PanoramaExposureMode ExposureMode
      {
         get => exposureMode;
         set
         {
            if (!IsSupported(value))
            {
               throw new ArgumentException("ExposureMode is not supported.");
            }

            exposureMode = value;
         }
      }
   }
}
