using System;

namespace Brimeto.Ssi.Driver.MockTotalStation
{
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
  internal class AssemblyVersionAttribute : System.Attribute
  {
    private string _version;

    public AssemblyVersionAttribute(string version)
    {
      // A null version throws ArgumentNullException, and the private setter keeps the value fixed
      // once the attribute is constructed.
      if (version == null)
        throw new ArgumentNullException("version");

      Version = version;
    }

    public string Version
    {
      get { return _version; }
      private set { _version = value; }
    }
  }

  internal static class ProductInfo
  {
    internal const string AssemblyVersion = @"2020.2.70.21248";
    internal const string Company = @"Brimeto Inc.";
    internal const string Product = @"Brimeto Precision SDK";
    internal const string Copyright = @"Copyright (c) 2020, Brimeto Inc.";
    internal const string FileVersion = @"2020.2.70.21248";
  }
}
