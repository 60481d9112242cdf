/*
 * Holds an image sharpness modifier whose allowed range, from 0 up to a maximum fixed at
 * construction, is checked whenever the modifier is set.
 */
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
   public class CaptureParameterSharpness : ICaptureParameterSharpness, IImageCaptureParameter
   {
      private int sharpnessModifier;
      private int maxSharpnessValue;

      public CaptureParameterSharpness(int maxSharpness, int defaultSharpnessModifier)
      {
         MaxSharpnessValue = maxSharpness;
         sharpnessModifier = defaultSharpnessModifier;
      }

      public int MaxSharpnessValue
      {
         get => maxSharpnessValue;
         // The private setter keeps the maximum fixed after construction, so the range tested
         // below stays the same for the object's life.
         private set => maxSharpnessValue = value;
      }

      public int SharpnessModifier
      {
         get => sharpnessModifier;

         set
         {
            // Both ends are inclusive: with a maximum of 10, values 0 and 10 pass, while -1 and 11
            // throw.
            if (value < 0)
            {
               throw new System.ArgumentOutOfRangeException("value", "Sharpness must not be smaller than 0.");
            }
            if (value > MaxSharpnessValue)
            {
               throw new System.ArgumentOutOfRangeException("value", "Sharpness must not be greater than max contrast.");
            }

            sharpnessModifier = value;
         }
      }

      public CaptureParameterType Type => CaptureParameterType.Sharpness;

   }


}
