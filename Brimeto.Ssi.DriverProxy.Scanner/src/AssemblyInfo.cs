using System.Reflection;

[assembly: AssemblyTitle("Brimeto.Ssi.DriverProxy.Scanner")]
[assembly: AssemblyCompany("Brimeto Inc.")]
[assembly: AssemblyProduct("Brimeto Precision SDK")]
[assembly: AssemblyCopyright("Copyright (c) 2020, Brimeto Inc.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("2020.2.70.21248")]
[assembly: AssemblyFileVersion("2020.2.70.21248")]
