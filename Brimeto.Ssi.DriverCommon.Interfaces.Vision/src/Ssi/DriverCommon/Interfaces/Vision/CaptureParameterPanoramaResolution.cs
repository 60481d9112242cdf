/*
 * Holds the panorama resolution chosen from a set fixed at construction, rejecting any value
 * outside that set. The default is checked first, with its own message, and then passes through
 * the Resolution setter, which checks again through IsSupported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Panorama;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
   public class CaptureParameterPanoramaResolution : ICaptureParameterPanoramaResolution
   {
      private readonly PanoramaResolution[] supportedPanoramaResolutions;
      private PanoramaResolution resolution;

      public CaptureParameterPanoramaResolution(PanoramaResolution defaultResolution, IEnumerable<PanoramaResolution> supportedResolutions)
      {
         // The copy makes the supported set independent of the caller's sequence and must exist
         // before the setter reads it; ListSupportedResolutions returns this same array.
         supportedPanoramaResolutions = supportedResolutions.ToArray();

         if (!supportedPanoramaResolutions.Contains(defaultResolution))
         {
            throw new ArgumentException("Default resolution must be supported");
         }

         Resolution = defaultResolution;
      }

      public CaptureParameterType Type => CaptureParameterType.PanoramaResolution;

      public IEnumerable<PanoramaResolution> ListSupportedResolutions()
      {
         return supportedPanoramaResolutions;
      }

      public bool IsSupported(PanoramaResolution resolution)
      {
         return supportedPanoramaResolutions.Contains(resolution);
      }

      public PanoramaResolution Resolution
      {
         get => resolution;
         set
         {
            if (!IsSupported(value))
            {
               throw new ArgumentException("Resolution is not supported.");
            }

            resolution = value;
         }
      }
   }
}
