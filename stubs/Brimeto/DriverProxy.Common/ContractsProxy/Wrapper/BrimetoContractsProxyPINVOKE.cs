// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Wrapper), which can't be had: the P/Invoke side of the
// native contracts library Brimeto.Contracts.CSWrapped, written from its callers in Brimeto.Ssi.DriverProxy.Vision. Its entry points are
// in BrimetoContractsProxyPINVOKE.Entries.cs; each call fails as it would on a machine without that library. The
// exceptions it reports come through the common library's helper.
namespace Brimeto.ContractsProxy.Wrapper
{
    public partial class BrimetoContractsProxyPINVOKE
    {
        public class SWIGPendingException
        {
            public static bool Pending => Brimeto.Ssi.DriverProxy.Common.Wrapper.BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending;

            public static System.Exception Retrieve() => Brimeto.Ssi.DriverProxy.Common.Wrapper.BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
        }
    }
}
