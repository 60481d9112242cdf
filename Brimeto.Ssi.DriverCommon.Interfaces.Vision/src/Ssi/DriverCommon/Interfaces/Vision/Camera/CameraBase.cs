namespace Brimeto.Ssi.DriverCommon.Interfaces.Vision.Camera
{
    using Brimeto.Ssi.Interfaces.Vision.Camera;
    using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.Interfaces.Vision.Property;
    using Brimeto.Ssi;

    /// <summary>
    /// Base class for camera instances
    /// </summary>
    public abstract class CameraBase : ICamera
    {
        private CameraInformation m_CameraInformation;
        private IEnumerable<ICaptureParameter> m_parameter;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cameraInfo">Camera information. Value must be set at construction</param>
        protected CameraBase(CameraInformation cameraInfo)
        {
            this.CameraInfo = cameraInfo;
            // Starts as an empty list, so Parameter is never null right after construction; a
            // derived class or caller may replace it later.
            this.Parameter = new List<ICaptureParameter>();
        }

        #region Camera Implementation

        /// <summary>
        /// Gets camera information.
        /// </summary>
        /// <value>
        /// Returns the camera information.
        /// </value>
        public CameraInformation CameraInfo
        {
            get
            {
                return this.m_CameraInformation;
            }

            private set
            {
                this.m_CameraInformation = value;
            }
        }

        /// <summary>
        /// List of camera properties
        /// </summary>
        public abstract IEnumerable<IImagingProperty> Properties { get; }

        /// <summary>
        /// Returns information if property with given type is supported by the camera
        /// </summary>
        /// <param name="type">Type of property</param>
        /// <returns>TRUE if property is supported, otherwise FALSE</returns>
        public bool HasProperty(ImagingPropertyType type)
        {
            // Properties is abstract, so it is enumerated again on every call; a derived class
            // that builds the sequence lazily pays that cost each time.
            return Properties.Any(p => p.ImagingPropertyType == type);
        }

        /// <summary>
        /// Returns image properties of given type, if supported by the camera
        /// </summary>
        /// <param name="type">Type of image property</param>
        /// <returns>Image property</returns>
        public IImagingProperty GetProperty(ImagingPropertyType type)
        {
            // SingleOrDefault throws InvalidOperationException if two properties share the same
            // type, so each property type must appear at most once. It returns null when none
            // match.
            return Properties.SingleOrDefault(p => p.ImagingPropertyType == type);
        }

        /// <summary>
        /// Returns image properties of given type. 
        /// If such property is not supported by the camera, returns NULL.
        /// If properties is supported but its implementation is not compatible with template type, NULL is returned.
        /// </summary>
        /// <typeparam name="TCameraImageProperty">Property class</typeparam>
        /// <param name="type">Type of image property</param>
        /// <returns>Property with given type and given implementation type, NULL if not supported</returns>
        public TCameraImageProperty GetProperty<TCameraImageProperty>(ImagingPropertyType<TCameraImageProperty> type)
                                where TCameraImageProperty : class, IImagingProperty
        {
            // The "as" cast yields null both when the type is missing and when the stored instance
            // is not TCameraImageProperty, so callers cannot tell the two cases apart.
            return Properties.SingleOrDefault(p => p.ImagingPropertyType == type) as TCameraImageProperty;
        }

        /// <summary>
        /// Lists supported camera features
        /// </summary>
        protected abstract IEnumerable<ICameraFeature> Features { get; }

        /// <summary>
        /// Returns information if camera has required feature
        /// </summary>
        /// <param name="type">Feature type</param>
        /// <returns>Has feature?</returns>
        public bool HasFeature(CameraFeatureType type)
        {
            return this.Features.Any(f => f.FeatureType == type);
        }

        /// <summary>
        /// Returns camera feature of given type, if supported by camera
        /// </summary>
        /// <param name="type">Camera feature type</param>
        /// <returns>Camera feature</returns>
        public ICameraFeature GetFeature(CameraFeatureType type)
        {
            // Same rule as for properties: a duplicate feature type throws instead of returning
            // the first match.
            return this.Features.SingleOrDefault(f => f.FeatureType == type);
        }

        /// <summary>
        /// Returns camera feature of given type, if supported by camera
        /// </summary>
        /// <typeparam name="TCameraFeature">Camera feature implementation class</typeparam>
        /// <param name="type">Camera feature type</param>
        /// <returns>Camera feature instance or NULL if not supported (or not supported by this instance)</returns>
        public TCameraFeature GetFeature<TCameraFeature>(CameraFeatureType<TCameraFeature> type) where TCameraFeature : class, ICameraFeature
        {
            // Null means either no feature of this type or an instance of a different
            // implementation class.
            return this.Features.SingleOrDefault(p => p.FeatureType == type) as TCameraFeature;

        }

        /// <summary>
        /// Check if capture parameter is supported
        /// </summary>
        /// <param name="captureParameterType">Type of capture parameter</param>
        /// <returns>True if supported, otherwise False</returns>
        public bool IsSupported(CaptureParameterType captureParameterType)
        {
            // This rebuilds the whole deduplicated list on each call, one pass over every feature.
            return this.ListSupportedCaptureParameterTypes().Contains(captureParameterType);
        }

        /// <summary>
        /// Create parameter instance of given type. Parameters with CaptureParameterType generator are not supported.
        /// </summary>
        /// <param name="captureParameterType">Type of parameter to be created</param>
        /// <returns>Capture parameter instance</returns>
        public virtual ICaptureParameter CreateCaptureParameter(CaptureParameterType captureParameterType)
        {
            // This check already guarantees that the loop below finds a feature, so the throw
            // after the loop only fires if Features yields a different sequence on its second
            // enumeration.
            if (!this.Features.Any(p => p.IsSupported(captureParameterType)))
            {
                throw new NotSupportedModeException(string.Format("Parameter type {0} not supported", captureParameterType));
            }

            foreach (var feature in this.Features)
            {
                if (feature.IsSupported(captureParameterType))
                {
                    // The first feature in enumeration order that supports the type creates the
                    // parameter, so feature order decides which one wins when several support it.
                    return feature.CreateCaptureParameter(captureParameterType);
                }
            }

            throw new NotSupportedModeException(string.Format("Parameter type {0} not supported", captureParameterType));
        }

        /// <summary>
        /// List supported capture parameter types
        /// </summary>
        /// <returns>List of capture parameter types</returns>
        public virtual IEnumerable<CaptureParameterType> ListSupportedCaptureParameterTypes()
        {
            var captureParameters = new List<CaptureParameterType>();
            foreach (var feature in this.Features)
            {
                foreach (var captureParameter in feature.ListSupportedCaptureParameterTypes())
                {
                    // List.Contains keeps the first occurrence in feature order and costs a linear
                    // scan. For example, features listing {A,B} and {B,C} give A, B, C.
                    if (!captureParameters.Contains(captureParameter))
                    {
                        captureParameters.Add(captureParameter);
                    }
                }
            }

            return captureParameters;
        }

        /// <summary>
        /// Gets or sets the parameters. Device specific implementation has to implement supported parameters that are specified in the list of constructors
        /// in <see cref="ICameraFeature"/>.
        /// </summary>
        /// <value>
        /// Capture parameters to be used initialization of camera.
        /// </value>
        /// <exception cref="System.ArgumentException"> Generated by device specific implementations in case capture parameter type is not supported.</exception>
        public virtual IEnumerable<ICaptureParameter> Parameter
        {
            get
            {
                return this.m_parameter;
            }

            set
            {
                // No validation happens here. The documented ArgumentException for unsupported
                // types comes only from overrides.
                this.m_parameter = value;
            }
        }
        #endregion
    }
}
