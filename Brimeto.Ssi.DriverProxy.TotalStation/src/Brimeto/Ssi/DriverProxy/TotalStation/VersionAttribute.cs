/*
 * An assembly-level attribute carrying one version string, allowed at most once per assembly; a
 * null version is rejected with ArgumentNullException.
 */
using System;

namespace Brimeto.Ssi.DriverProxy.TotalStation
{
  using System;

  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
  internal class VersionAttribute : Attribute
  {
    public VersionAttribute(string version)
    {
      if(version == null)
      {
        throw new ArgumentNullException(nameof(version));
      }

      this.Version = version;
    }

    public string Version
    {
      get;
      private set;
    }
  }
}
