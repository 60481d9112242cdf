/*
 * Describes an optical zoom as a fixed table of magnifications indexed by 1-based step numbers,
 * with NumberOfSteps giving the table length.
 */
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
   public class CaptureParameterOpticalZoom : ICaptureParameterOpticalZoom, IImageCaptureParameter
   {
      private readonly double[] magnifications;
      private int zoomStep;

      public CaptureParameterOpticalZoom(double[] magnifications, int zoomStep)
      {
         this.magnifications = magnifications;
         ZoomStep = zoomStep;
      }

      public CaptureParameterType Type => CaptureParameterType.OpticalZoom;

      public int NumberOfSteps => magnifications.Length;

      public int ZoomStep
      {
         get => zoomStep;
         set => zoomStep = value;
      }

      /// <summary>
      /// Steps start at 1: with {1.0, 2.0, 4.0}, step 3 returns 4.0, while step 0 or 4 makes the
      /// array index throw.
      /// </summary>
      public double GetMagnification(int zoomStep)
      {
         return magnifications[zoomStep - 1];
      }
   }
}
