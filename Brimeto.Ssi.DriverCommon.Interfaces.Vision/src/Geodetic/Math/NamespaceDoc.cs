using System;

namespace Brimeto.Geodetic.Math
{
    /// <summary>
    /// namespace documenation
    /// </summary>
    /// <remarks>
    /// The Brimeto.Geodetic namespace contains classes, attributes, interfaces, 
    /// and structures required for SSI Vision to perform complex calculations using mathematical matrices.
    /// </remarks>
    public class NamespaceDoc
    {
    }
}
