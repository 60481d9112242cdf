// Stand-in for the Brimeto SDK core (Brimeto.Ssi.Interfaces.ServiceInfo), which can't be had: written from
// the callers in the Brimeto.Ssi.* projects and ObveDex.Mobile, with only the members they use.
namespace Brimeto.Ssi.Interfaces.ServiceInfo
{
    /// <summary>A kind of service information an instrument gives (runtimes, service dates...).</summary>
    public partial class ServiceInfoType : NamedType
    {
        protected ServiceInfoType(string name) : base(name)
        {
        }
    }

    public class ServiceInfoType<TServiceInfo> : ServiceInfoType where TServiceInfo : IServiceInfo
    {
        public ServiceInfoType(string name) : base(name)
        {
        }
    }

    public interface IServiceInfo
    {
        ServiceInfoType ServiceInfoType { get; }
    }

    public interface IServiceInfo<T> : IServiceInfo
    {
        T Value { get; }
    }
}
