namespace Brimeto.Ssi.Interfaces.Scanner
{
    /// <summary>
    /// Determines the scanner interface types.
    /// </summary>
    public class InterfaceTypeScanner : InterfaceType
    {
        /// <summary>
        /// Determines the scanner interface type.
        /// </summary>
        public static readonly InterfaceType<ISsiScanner> Scanner;

        /// <summary>
        /// The static constructor runs once, before the first use of the type. Scanner is readonly,
        /// so it cannot be assigned anywhere else.
        /// </summary>
        static InterfaceTypeScanner()
        {
            Scanner = new InterfaceType<ISsiScanner>("Scanner");
        }

        /// <summary>
        /// Should not be used from an application, only by ScanningInterfaces.
        /// </summary>
        /// <param name="name">Name of the interface type.</param>
        protected InterfaceTypeScanner(string name)
            : base(name)
        {
        }
    }
}
