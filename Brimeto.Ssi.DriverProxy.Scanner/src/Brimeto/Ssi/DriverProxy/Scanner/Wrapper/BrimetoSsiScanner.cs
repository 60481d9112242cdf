/*
 * Declares an empty public class in the scanner wrapper namespace.
 */
namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper {
public class BrimetoSsiScanner {
}

}
