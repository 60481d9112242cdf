/*
 * Holds no state; its constructor does nothing.
 */
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {
public class BrimetoSsiTotalStation {
  
  public BrimetoSsiTotalStation() {
    
  }

}

}
