/*
 * Exposes a generic capture-parameter proxy as the public white-balance interface. Each member
 * asks for the proxy's white-balance view on every call and converts between WhiteBalanceType and
 * WhiteBalanceTypeProxy through the private WhiteBalanceTypeMap. The constructor-supplied proxy is
 * the only state, returned unchanged by ProxyObject, so current values always come from the proxy.
 */
using System.Collections.Generic;
using Brimeto.ContractsProxy.Bridge;
using Brimeto.Ssi.DriverProxy.Common.Bridge;
using Brimeto.Ssi.DriverProxy.Vision.Wrapper;
using Brimeto.Ssi.Interfaces.Vision.CaptureParameter;
using Brimeto.Ssi.Interfaces.Vision.Image;

namespace Brimeto.Ssi.DriverProxy.Vision.Bridge.Features.Vision
{
	internal class WhiteBalanceCaptureParameter : ICaptureParameterWhiteBalance,
	                                              IProxyObjectHolder<ICaptureParameterProxy>
	{
		#region Fields

		private readonly ICaptureParameterProxy proxy;

		#endregion

		#region Construction

		public WhiteBalanceCaptureParameter(ICaptureParameterProxy proxy)
		{
			this.proxy = proxy;
		}

		#endregion

		#region ICaptureParameter implementation

		public CaptureParameterType Type => CaptureParameterType.CT_WhiteBalance;

		#endregion

		#region ICaptureParameterWhiteBalance implementation

		/// <summary>
		/// Deferred by yield return: the proxy is read when enumeration begins, and re-read on each
		/// new enumeration.
		/// </summary>
		public IEnumerable<WhiteBalanceType> ListSupportedWhiteBalanceTypes()
		{
			var whiteBalanceTypeProxyVector =
				ICaptureParameterProxy.getCaptureParameterWhiteBalance(ProxyObject).listSupportedWhiteBalanceTypes();
			foreach (var whiteBalanceTypeProxy in whiteBalanceTypeProxyVector)
			{
				// Order follows the proxy's vector; each element is converted back to the public
				// enum.
				var whiteBalanceType = WhiteBalanceTypeMap.Map.MapValueToKey(whiteBalanceTypeProxy);
				yield return whiteBalanceType;
			}
		}

		/// <summary>
		/// The check runs on the mapped proxy value, so the proxy decides support.
		/// </summary>
		public bool IsSupported(WhiteBalanceType whiteBalanceType)
		{
			return ICaptureParameterProxy
			       .getCaptureParameterWhiteBalance(ProxyObject)
			       .isSupported(WhiteBalanceTypeMap.Map.MapKeyToValue(whiteBalanceType));
		}

		public WhiteBalanceType WhiteBalanceType
		{
			get
			{
				var whiteBalanceTypeProxy = ICaptureParameterProxy
				                            .getCaptureParameterWhiteBalance(ProxyObject)
				                            .getWhiteBalanceType();
				// The value is read from the proxy on each get and never cached.
				return WhiteBalanceTypeMap.Map.MapValueToKey(whiteBalanceTypeProxy);
			}

			set
			{
				// The value is converted before the proxy is reached, and the proxy receives only
				// the mapped value.
				var whiteBalanceTypeProxy = WhiteBalanceTypeMap.Map.MapKeyToValue(value);
				ICaptureParameterProxy
				  .getCaptureParameterWhiteBalance(ProxyObject)
				  .setWhiteBalanceType(whiteBalanceTypeProxy);
			}
		}

		#endregion

		#region IProxyObjectHolder

		public ICaptureParameterProxy ProxyObject => proxy;

		#endregion

		#region Other public methods

		/// <summary>
		/// Since no value is held locally, this has nothing to copy from the proxy.
		/// </summary>
		public void UpdateFromProxy()
		{
		}

		#endregion

		#region Helper classes

		private class WhiteBalanceTypeMap : MappingTable<WhiteBalanceTypeMap, WhiteBalanceType,
		                                                 WhiteBalanceTypeProxy>
		{
			#region MappingTable implementation

			/// <summary>
			/// These six pairs define both directions of the white-balance translation; a type
			/// needs its pair here to be converted.
			/// </summary>
			protected override void Fill()
			{
				Add(WhiteBalanceType.Automatic, WhiteBalanceTypeProxy.WBT_Automatic);
				Add(WhiteBalanceType.AutomaticSimple, WhiteBalanceTypeProxy.WBT_AutomaticSimple);
				Add(WhiteBalanceType.Daylight, WhiteBalanceTypeProxy.WBT_Daylight);
				Add(WhiteBalanceType.Cloudy, WhiteBalanceTypeProxy.WBT_Cloudy);
				Add(WhiteBalanceType.LightBulb, WhiteBalanceTypeProxy.WBT_LightBulb);
				Add(WhiteBalanceType.Neon, WhiteBalanceTypeProxy.WBT_Neon);
			}

			#endregion
		}

		#endregion
	}
}
