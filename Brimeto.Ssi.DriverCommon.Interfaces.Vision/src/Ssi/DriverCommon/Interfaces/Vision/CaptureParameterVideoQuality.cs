/*
 * Holds a video quality as a double, stored and returned unchanged by the Quality property, which
 * the constructor also uses for the initial value.
 */
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision
{
    public class CaptureParameterVideoQuality : ICaptureParameterVideoQuality
    {
        private double quality;

        public CaptureParameterVideoQuality(double quality)
        {
            Quality = quality;
        }

        public CaptureParameterType Type => CaptureParameterType.VideoQuality;

        public double Quality { get => quality; set => quality = value; }
    }
}
