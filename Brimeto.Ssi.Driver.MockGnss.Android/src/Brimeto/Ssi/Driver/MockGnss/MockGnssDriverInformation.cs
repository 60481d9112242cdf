/*
 * Supplies fixed identity values for the mock GNSS driver; each read-only property returns a
 * literal, so every instance reports identical information.
 */
using System;
using Brimeto.Ssi;

namespace Brimeto.Ssi.Driver.MockGnss
{
  internal class MockGnssDriverInformation : IDriverInformation
  {
    public Guid UniqueId
    {
      // Each read parses the same literal into a new Guid, so repeated reads return equal values.
      get { return new Guid("12326F74-615E-444f-B900-ACCBE3F4EF98"); }
    }

    public string DisplayName
    {
      get { return "Brimeto Mock Gnss"; }
    }

    public string Version
    {
      get { return "2020.2.70.21248"; }
    }

    public string Copyright
    {
      get { return "Copyright (c) 2020, Brimeto Inc."; }
    }

    public string LicenseName
    {
      get { return "BrimetoMockGnss"; }
    }
  }
}
