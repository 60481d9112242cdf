/*
 * Holds a panorama overlap value together with the inclusive range it may take; only the Overlap
 * setter enforces that range, throwing ArgumentOutOfRangeException outside it.
 */
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
   public class CaptureParameterPanoramaOverlap : ICaptureParameterPanoramaOverlap
   {
      private int overlap;
      private int overlapMaximum;
      private int overlapMinimum;

      public CaptureParameterPanoramaOverlap(int overlap, int min, int max)
      {
         this.overlap = overlap;
         OverlapMinimum = min;
         OverlapMaximum = max;
      }

      public CaptureParameterType Type => CaptureParameterType.PanoramaOverlap;

      public int Overlap
      {
         get => overlap;
         // With minimum 10 and maximum 50, both 10 and 50 are accepted, 9 fails the first check
         // and 51 the second; the bounds are read at each set, so changing them affects only later
         // assignments.
         set
         {
            if (value < OverlapMinimum)
            {
               throw new System.ArgumentOutOfRangeException("Overlap", $"Overlap must not be smaller than {OverlapMinimum}");
            }

            if (value > OverlapMaximum)
            {
               throw new System.ArgumentOutOfRangeException("Overlap", $"Overlap must not be greater than {OverlapMaximum}");
            }

            overlap = value;
         }
      }

      public int OverlapMaximum
      {
         get => overlapMaximum;
         set => overlapMaximum = value;
      }


      public int OverlapMinimum
      {
         get => overlapMinimum;
         set => overlapMinimum = value;
      }
   }
}
