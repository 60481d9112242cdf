using System.Reflection;
using System.Runtime.CompilerServices;

// for the build

[assembly: AssemblyVersion("2020.2.70.21248")]
[assembly: AssemblyInformationalVersion("2020.2.70.21248")]

// Allgemeine Informationen über eine Assembly werden über die folgenden
// Attribute gesteuert. Ändern Sie diese Attributwerte, um die Informationen zu ändern,
// die einer Assembly zugeordnet sind.

[assembly: AssemblyTitle("Brimeto Vision API")]
[assembly: AssemblyDescription("Vision portable is a API to perform standard tasks of a station. It was created to work independently from any manufacturer. Interfaces can be added for instruments from any manufacturer.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Brimeto Inc.")]
[assembly: AssemblyProduct("Brimeto Precision SDK")]
[assembly: AssemblyCopyright("Copyright (c) 2020, Brimeto Inc.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Bearbeiten Sie die Versionsinformationen einer Assembly, indem Sie die Versionsnummern auf folgende Weise ändern
// '*' eingeben:

[assembly: AssemblyFileVersion("2020.2.70.21248")]

[assembly: System.Resources.NeutralResourcesLanguage("en-US")]
