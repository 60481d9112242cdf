/*
 * Adds JPEG quality to an image-format wrapper by reaching the JPEG-specific native proxy through
 * the stored format proxy.
 */
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    class ImageFormatJpeg : ImageFormatWrapper, IImageFormatJpeg
    {
        public ImageFormatJpeg(IImageFormatProxy imageFormatProxy)
            : base(imageFormatProxy)
        {
        }
        public IImageFormatJpegProxy JpegProxy
        {
            // Converted from ProxyObject on every access rather than kept.
            get { return IImageFormatProxy.getIImageFormatJpeg(this.ProxyObject); }
        }
        #region IImageFormatJpeg Members

        public double Quality
        {
            get
            {
                // Getter and setter go straight to the native proxy, with no caching or range
                // check here.
                return JpegProxy.getQuality(); 
            }
            set
            {
                JpegProxy.setQuality(value);
            }
        }

        #endregion        
    }
}
