using System;

namespace Brimeto.Ssi.DriverCommon.Interfaces.TotalStation {
  /// <summary>
  /// AllowMultiple is false, so an assembly can carry at most one build version.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
  internal class BuildVersionAttribute : Attribute {
    /// <summary>
    /// Constructs an instance.
    /// </summary>
    /// <param name="version">Version number in the form of [YYYY.MM.BLD.DDD].</param>
    public BuildVersionAttribute(string version) {
      // Only null is rejected; an empty or malformed version string is accepted as it is.
      if (version == null) {
        throw new ArgumentNullException("version");
      }
      Version = version;
    }

    /// <summary>
    /// Version number in the form of [YYYY.MM.BLD.DDD].
    /// </summary>
    public string Version { get; private set; }
  }

  internal static class VersionInfo {
    internal const string Company = "Brimeto Inc.";
    internal const string Product = "Brimeto Precision SDK";
    internal const string Copyright = "Copyright (c) 2020, Brimeto Inc.";
    /// <summary>
    /// FileVersion and AssemblyVersion hold the same string and must be changed together to stay in
    /// step.
    /// </summary>
    internal const string FileVersion = "2020.2.70.21248";
    internal const string AssemblyVersion = "2020.2.70.21248";
  }
}
