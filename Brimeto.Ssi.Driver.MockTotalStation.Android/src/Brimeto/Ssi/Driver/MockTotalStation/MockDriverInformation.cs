using System;

using Brimeto.Ssi;

namespace Brimeto.Ssi.Driver.MockTotalStation
{
    /// <summary>
    /// Provides generic information about this driver like version, copyright, etc.
    /// </summary>
    class MockDriverInformation : IDriverInformation
    {
        /// <summary>
        /// Globaly unique ID that identifies this driver at SSI server.
        /// </summary>
        public Guid UniqueId { get { return new Guid("417B2C75-BAB1-42b8-B20C-876DBE1903EC"); } }

        /// <summary>
        /// Friendly display name of the sensor.
        /// </summary>
        public string DisplayName { get { return "Brimeto Mock Total Station"; } }

        /// <summary>
        /// Driver version.
        /// </summary>
        public string Version { get { return "2020.2.70.21248"; } }

        /// <summary>
        /// Driver copyright information.
        /// </summary>
        public string Copyright { get { return "Copyright (c) 2020, Brimeto Inc."; } }

        /// <summary>
        /// Driver license name.
        /// </summary>
        public string LicenseName { get { return "BrimetoMockTS"; } }
    }
}
