// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Bridge), which can't be had: the SDK's camera and image
// properties over the native contracts proxies, written from their callers in Brimeto.Ssi.DriverProxy.Vision, with only the members they
// use. Each reads its values from the native property when made and again on UpdateFromProxy.
using Brimeto.Contracts.SpatialImaging;
using Brimeto.ContractsProxy.Wrapper;

namespace Brimeto.ContractsProxy.Bridge
{
    /// <summary>
    /// The one-to-one table of the proxy layer: the core's table, able besides to tell whether a key or a value is
    /// mapped.
    /// </summary>
    public abstract class MappingTable<TSelf, TKey, TValue> : Brimeto.Ssi.DriverCommon.MappingTable<TSelf, TKey, TValue>
        where TSelf : MappingTable<TSelf, TKey, TValue>, new()
    {
        private readonly System.Collections.Generic.HashSet<TKey> keys = new System.Collections.Generic.HashSet<TKey>();
        private readonly System.Collections.Generic.HashSet<TValue> values = new System.Collections.Generic.HashSet<TValue>();

        protected new void Add(TKey key, TValue value)
        {
            base.Add(key, value);
            keys.Add(key);
            values.Add(value);
        }

        public bool HasValueForKey(TKey key) => keys.Contains(key);

        public bool HasKeyForValue(TValue value) => values.Contains(value);
    }

    public class CameraProperty
    {
        private readonly ICameraPropertyProxy proxy;

        public CameraProperty(ICameraPropertyProxy proxy)
        {
            this.proxy = proxy;
            UpdateFromProxy();
        }

        public double PixelSize { get; private set; }

        public void UpdateFromProxy()
        {
            PixelSize = proxy.getPixelSize();
        }
    }

    public class IntrinsicProperty
    {
        private readonly IIntrinsicImagePropertyProxy proxy;

        public IntrinsicProperty(IIntrinsicImagePropertyProxy proxy)
        {
            this.proxy = proxy;
            UpdateFromProxy();
        }

        public int WidthInPixel { get; private set; }

        public int HeightInPixel { get; private set; }

        public double PrincipalDistanceInPixel { get; private set; }

        public double PrincipalPointColumnInPixel { get; private set; }

        public double PrincipalPointRowInPixel { get; private set; }

        public void UpdateFromProxy()
        {
            WidthInPixel = proxy.getWidthInPixel();
            HeightInPixel = proxy.getHeightInPixel();
            PrincipalDistanceInPixel = proxy.getPrincipalDistanceInPixel();
            PrincipalPointColumnInPixel = proxy.getPrincipalPointColumnInPixel();
            PrincipalPointRowInPixel = proxy.getPrincipalPointRowInPixel();
        }
    }

    /// <summary>The part of the camera's picture an image shows, and the image's size.</summary>
    public class ImageProperty
    {
        private readonly IIntrinsicCroppingPropertyProxy proxy;

        public ImageProperty(IIntrinsicCroppingPropertyProxy proxy)
        {
            this.proxy = proxy;
            UpdateFromProxy();
        }

        public int ImageWidth { get; private set; }

        public int ImageHeight { get; private set; }

        public int SourceColumnInPixel { get; private set; }

        public int SourceRowInPixel { get; private set; }

        public int SourceWidthInPixel { get; private set; }

        public int SourceHeightInPixel { get; private set; }

        public void UpdateFromProxy()
        {
            ImageWidth = proxy.getImageWidth();
            ImageHeight = proxy.getImageHeight();
            SourceColumnInPixel = proxy.getSourceColumnInPixel();
            SourceRowInPixel = proxy.getSourceRowInPixel();
            SourceWidthInPixel = proxy.getSourceWidthInPixel();
            SourceHeightInPixel = proxy.getSourceHeightInPixel();
        }
    }

    public class IntrinsicDistortionProperty
    {
        private readonly IIntrinsicDistortionImagePropertyProxy proxy;

        public IntrinsicDistortionProperty(IIntrinsicDistortionImagePropertyProxy proxy)
        {
            this.proxy = proxy;
            UpdateFromProxy();
        }

        public LensType Lens { get; private set; }

        public double AngularMagnification { get; private set; }

        public double Symmetric2 { get; private set; }

        public double Symmetric4 { get; private set; }

        public double Symmetric6 { get; private set; }

        public double Symmetric8 { get; private set; }

        public double AsymmetricRow { get; private set; }

        public double AsymmetricCol { get; private set; }

        public void UpdateFromProxy()
        {
            Lens = LensTypeMap.Map.MapValueToKey(proxy.getLens());
            AngularMagnification = proxy.getAngularMagnification();
            Symmetric2 = proxy.getSymmetric2();
            Symmetric4 = proxy.getSymmetric4();
            Symmetric6 = proxy.getSymmetric6();
            Symmetric8 = proxy.getSymmetric8();
            AsymmetricRow = proxy.getAsymmetricRow();
            AsymmetricCol = proxy.getAsymmetricCol();
        }

        private class LensTypeMap : MappingTable<LensTypeMap, LensType, LensTypeProxy>
        {
            protected override void Fill()
            {
                Add(LensType.Unknown, LensTypeProxy.LT_Unknown);
                Add(LensType.Rectilinear, LensTypeProxy.LT_Rectilinear);
                Add(LensType.FTheta, LensTypeProxy.LT_FTheta);
            }
        }
    }

    /// <summary>Where the camera sits and how it is turned relative to the telescope.</summary>
    public class ExtrinsicCameraRelativeToTelescopeProperty
    {
        private readonly IExtrinsicCameraRelativeToTelescopeImagePropertyProxy proxy;

        public ExtrinsicCameraRelativeToTelescopeProperty(IExtrinsicCameraRelativeToTelescopeImagePropertyProxy proxy)
        {
            this.proxy = proxy;
            UpdateFromProxy();
        }

        public double CameraPositionX { get; private set; }

        public double CameraPositionY { get; private set; }

        public double CameraPositionZ { get; private set; }

        public double CameraRotationX { get; private set; }

        public double CameraRotationY { get; private set; }

        public double CameraRotationZ { get; private set; }

        public double HorizontalTrackerOffset { get; private set; }

        public double VerticalTrackerOffset { get; private set; }

        public void UpdateFromProxy()
        {
            CameraPositionX = proxy.getCameraPositionX();
            CameraPositionY = proxy.getCameraPositionY();
            CameraPositionZ = proxy.getCameraPositionZ();
            CameraRotationX = proxy.getCameraRotationX();
            CameraRotationY = proxy.getCameraRotationY();
            CameraRotationZ = proxy.getCameraRotationZ();
            HorizontalTrackerOffset = proxy.getHorizontalTrackerOffset();
            VerticalTrackerOffset = proxy.getVerticalTrackerOffset();
        }
    }

    /// <summary>Where the telescope sits and how it is turned relative to the instrument.</summary>
    public class ExtrinsicTelescopeRelativeToInstrumentProperty
    {
        private readonly IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy proxy;

        public ExtrinsicTelescopeRelativeToInstrumentProperty(IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy proxy)
        {
            this.proxy = proxy;
            UpdateFromProxy();
        }

        public double PositionX { get; private set; }

        public double PositionY { get; private set; }

        public double PositionZ { get; private set; }

        public double RotationX { get; private set; }

        public double RotationY { get; private set; }

        public double RotationZ { get; private set; }

        public double Trunnion { get; private set; }

        public void UpdateFromProxy()
        {
            PositionX = proxy.getPositionX();
            PositionY = proxy.getPositionY();
            PositionZ = proxy.getPositionZ();
            RotationX = proxy.getRotationX();
            RotationY = proxy.getRotationY();
            RotationZ = proxy.getRotationZ();
            Trunnion = proxy.getTrunnion();
        }
    }
}
