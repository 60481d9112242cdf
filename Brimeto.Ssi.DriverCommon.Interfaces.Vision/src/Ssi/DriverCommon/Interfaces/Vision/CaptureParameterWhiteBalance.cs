/*
 * Holds the image white balance type together with the types offered for it; IsSupported tests a
 * candidate against that list, while the WhiteBalanceType property keeps the current setting.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
   public class CaptureParameterWhiteBalance : ICaptureParameterWhiteBalance, IImageCaptureParameter
   {
      /// <summary>
      /// The sequence is stored, not copied, so a lazy or changing source is enumerated afresh by
      /// each IsSupported call, and Contains compares with the default equality of
      /// WhiteBalanceType.
      /// </summary>
      private readonly IEnumerable<WhiteBalanceType> supportedTypes;
      private WhiteBalanceType whiteBalanceType;

      public CaptureParameterWhiteBalance(IEnumerable<WhiteBalanceType> supportedTypes, WhiteBalanceType defaultWhiteBalance)
      {
         this.supportedTypes = supportedTypes;
         WhiteBalanceType = defaultWhiteBalance;
      }

      public CaptureParameterType Type => CaptureParameterType.WhiteBalance;

      public IEnumerable<WhiteBalanceType> ListSupportedWhiteBalanceTypes()
      {
         return supportedTypes;
      }

      public bool IsSupported(WhiteBalanceType whiteBalanceType)
      {
         return ListSupportedWhiteBalanceTypes().Contains(whiteBalanceType);
      }

      public WhiteBalanceType WhiteBalanceType
      {
         get => whiteBalanceType;
         set => whiteBalanceType = value;
      }
   }
}
