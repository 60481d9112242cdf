/*
 * Wraps a capture parameter proxy so callers can list supported frame types, create frames and
 * read or replace the current coordinate frame. Each member fetches the frame sub-proxy again
 * through ProxyCaptureParameterFrame. Frame types are translated in both directions by the shared
 * FrameTypeMap. The current frame is cached in _frame on its first read or on a set.
 * UpdateFromProxy is empty, so later changes made directly on the proxy are not seen once the
 * cache is filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.ContractsProxy.Bridge;

using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;

using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;

using Brimeto.Ssi.Interfaces.Utilities.Frame;
using Brimeto.Ssi.Interfaces.Utilities.Types;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
    /// <summary>
    /// Coordinate frame (e.g. camera or tracker) used as reference system for features like distance measurements or image camera calculations.
    /// </summary>
    internal class CaptureFrameParameter : ICaptureParameterFrame, IProxyObjectHolder<ICaptureParameterProxy>
    {
        /// <summary>
        /// Null until the Frame getter or setter first runs; after that the getter returns it
        /// without querying the proxy.
        /// </summary>
        private IFrame _frame;
        private readonly ICaptureParameterProxy _proxyCaptureParameter;
        public CaptureFrameParameter(ICaptureParameterProxy proxyObject)
        {
            _proxyCaptureParameter = proxyObject;
        }

        public CaptureParameterType Type => CaptureParameterType.CaptureParameterFrame;

        /// <summary>
        /// List all supported frame types.
        /// </summary>
        public IEnumerable<FrameType> ListAllFrameTypes()
        {
            // Lazy iterator, so the proxy list is queried again each time the result is
            // enumerated, including by CreateFrame's check.
            foreach (var frameType in ProxyCaptureParameterFrame.listAllFrameTypes())
            {
                yield return Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.FrameTypeMap.Map.MapValueToKey(frameType);
            }
        }

        /// <summary>
        /// create frame by type
        /// </summary>
        public IFrame CreateFrame(FrameType frameType)
        {
            // Rejects unsupported types before any mapping, so the proxy is never asked to create
            // a frame type it did not list.
            if (ListAllFrameTypes().Contains(frameType) == false)
            {
                throw new ArgumentException("Unsupported frame type.");
            }

            // Maps the interface type to the proxy type, asks the proxy to create the frame, then
            // wraps the result as an IFrame.
            return Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.MapFrame(ProxyCaptureParameterFrame.createFrame(Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.FrameTypeMap.Map.MapKeyToValue(frameType)));
        }

        /// <summary>
        /// Proxy object as reflections of the type
        /// </summary>
        private ICaptureParameterFrameProxy ProxyCaptureParameterFrame=>ICaptureParameterProxy.getCaptureParameterFrame(_proxyCaptureParameter);

        /// <summary>
        /// Frame representing the current coordinate system (IFrames) for Vision Instruments or Modules.
        /// </summary>
        public IFrame Frame
        {
            get
            {
                if (_frame == null)
                {
                    var proxyFrame = ProxyCaptureParameterFrame.getFrame();
                    // The proxy may hold no frame yet; a clone of its default frame is used
                    // instead.
                    if (proxyFrame == null)
                    {
                        proxyFrame = ProxyCaptureParameterFrame.getDefaultFrame().clone();
                    }
                    _frame = Brimeto.Ssi.DriverProxy.Common.Bridge.Utilities.Frame.Frame.MapFrame(proxyFrame);
                    // Writes the chosen frame back so the proxy and the cached wrapper refer to
                    // the same proxy frame.
                    ProxyCaptureParameterFrame.setFrame(proxyFrame);
                }
                return _frame;
            }
            set
            {
                // Only IFrame implementations that hold an IFrameProxy can be passed on. Any other
                // type throws before _frame is touched, so a failed set leaves the cache
                // unchanged.
                var proxyYObject = value as IProxyObjectHolder<IFrameProxy>;
                if (proxyYObject == null)
                {
                    throw new ArgumentException("Unknown IFrame subclass");
                }
                _frame = value;
                ProxyCaptureParameterFrame.setFrame(proxyYObject.ProxyObject);
            }

        }
        /// <summary>
        /// Get the IProxyObject type object
        /// </summary>
        public ICaptureParameterProxy ProxyObject => _proxyCaptureParameter;

        public void UpdateFromProxy()
        {
           
        }
    }
}
