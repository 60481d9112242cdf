/*
 * Abstract base class for mock drivers; it only passes the license to DriverBase.
 */
using Brimeto.Ssi.DriverCommon;

namespace Brimeto.Ssi.Driver.MockBase
{
    public abstract class MockDriverBase : DriverBase
    {
        #region Constructor(s)

        protected MockDriverBase(IApplicationLicense license) : base(license)
        {
        }

        #endregion
    }
}
