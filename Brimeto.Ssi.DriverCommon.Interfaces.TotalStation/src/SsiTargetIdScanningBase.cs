/*
 * Exposes scanning for a target id as the abstract ScanTargetId, which returns an int, and as a
 * Begin/End pair: BeginScanTargetId hands the method to AsyncHelper and EndScanTargetId reads the
 * int result from the IAsyncResult.
 */
using Brimeto.Ssi.Interfaces.TotalStation;
using System;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation
{
    /// <summary>
    /// Base-class for the target id scanning interface.
    /// </summary>
    public abstract class SsiTargetIdScanningBase : ISsiTargetIdScanning
    {
        /// <inheritdoc />
        public Brimeto.Ssi.InterfaceType InterfaceType => InterfaceTypeTotalStation.TargetIdScanning;

        /// <inheritdoc />
        public virtual IAsyncResult BeginScanTargetId(AsyncCallback callback, object? state)
        {
            return AsyncHelper.BeginMethod(ScanTargetId, callback, state);
        }

        /// <inheritdoc />
        public virtual IAsyncResult BeginScanTargetId(AsyncCallback callback)
        {
            // Null state routes this call through the virtual three-argument overload.
            return BeginScanTargetId(callback, null);
        }

        /// <inheritdoc />
        public virtual int EndScanTargetId(IAsyncResult asyncResult)
        {
            return AsyncHelper.EndMethod<int>(asyncResult);
        }

        /// <inheritdoc />
        public abstract int ScanTargetId();
    }
}
