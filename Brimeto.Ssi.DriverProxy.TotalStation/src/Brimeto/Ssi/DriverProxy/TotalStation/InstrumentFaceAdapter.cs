/*
 * Exposes the instrument face, meaning the telescope position, through a native face proxy. Values
 * convert between the interface and proxy enums through a nested two-entry MappingTable. The
 * sensor must be Connected both to build the adapter and on every call; otherwise
 * NotConnectedException is thrown. GetFace and ChangeFace share one lock, so a read and a face
 * change through this adapter never overlap. Listing the supported faces does not take that lock.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Interfaces.TotalStation;
using Brimeto.Ssi.DriverProxy.Common.Wrapper;
using Brimeto.Ssi.DriverProxy.TotalStation.Wrapper;
using Brimeto.Ssi.Interfaces.TotalStation;
using Connection = Brimeto.Ssi.Connection;
using InstrumentFace = Brimeto.Ssi.Interfaces.TotalStation.InstrumentFace;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
	internal class InstrumentFaceAdapter : SsiFaceBase
	{
		private class InstrumentFaceMap : MappingTable<InstrumentFaceMap, InstrumentFace, InstrumentFaceProxy>
		{
			/// <summary>
			/// Face1 and Face2 are the only pairs; every use in this class maps from a proxy value
			/// to an interface value.
			/// </summary>
			protected override void Fill()
			{
				Add(InstrumentFace.Face1, InstrumentFaceProxy.IF_Face1);
				Add(InstrumentFace.Face2, InstrumentFaceProxy.IF_Face2);
			}
		}

		private readonly Object syncObject = new object();
		private readonly TotalStationSensor proxySensor;
		private readonly ISsiFaceProxy faceProxy;

		public InstrumentFaceAdapter(TotalStationSensor proxySensor, ISsiInterfaceProxy interfaceProxy)
		{
			this.proxySensor = proxySensor;

			// The adapter can only be built while connected, but each method still checks, because
			// the connection may drop later.
			if (this.proxySensor.ConnectionState != Connection.ConnectionState.Connected)
				throw new NotConnectedException();

			faceProxy = ISsiFaceProxy.getSsiFace(interfaceProxy);
		}

		public override IEnumerable<InstrumentFace> ListSupportedInstrumentFaces()
		{
			// Because of yield, this check runs on the first MoveNext, not when the method is
			// called.
			if (this.proxySensor.ConnectionState != Connection.ConnectionState.Connected)
				throw new NotConnectedException();

			// The using block disposes the native enumerator even if the caller stops enumerating
			// early.
			using (InstrumentFaceVector.InstrumentFaceVectorEnumerator supportedInstrumentFacesEnumeration = faceProxy.listSupportedInstrumentFaces().GetEnumerator())
			{
				while (supportedInstrumentFacesEnumeration.MoveNext())
					yield return InstrumentFaceMap.Map.MapValueToKey(supportedInstrumentFacesEnumeration.Current);
			}
		}

		public override InstrumentFace GetFace()
		{
			// The lock spans both the connection check and the proxy call, so ChangeFace cannot
			// run between them.
			lock (syncObject)
			{
				if (this.proxySensor.ConnectionState != Connection.ConnectionState.Connected)
					throw new NotConnectedException();

				return InstrumentFaceMap.Map.MapValueToKey(faceProxy.getFace());
			}
		}

		public override void ChangeFace()
		{
			lock (syncObject)
			{
				// Uses the same lock as GetFace, so a reader never sees a face change in progress.
				if (this.proxySensor.ConnectionState != Connection.ConnectionState.Connected)
					throw new NotConnectedException();

				faceProxy.changeFace();
			}
		}
	}
}
