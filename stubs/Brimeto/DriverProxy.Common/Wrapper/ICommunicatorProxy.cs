// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over
// the native library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it
// would on a machine without that library.
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

/// <summary>
/// A native communicator whose link a C# subclass provides: native code calls the overrides to connect, disconnect
/// and send, and the subclass hands each message it receives to <see cref="messageReceived"/>.
/// </summary>
public class ICommunicatorProxy : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;
  public delegate bool SwigDelegateICommunicatorProxy_0(IntPtr cPtr);
  public delegate bool SwigDelegateICommunicatorProxy_1(IntPtr cPtr);
  public delegate bool SwigDelegateICommunicatorProxy_2(IntPtr cPtr);
  public delegate void SwigDelegateICommunicatorProxy_3(IntPtr cPtr, IntPtr message, uint length);

  public ICommunicatorProxy(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ICommunicatorProxy obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ICommunicatorProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_ICommunicatorProxy(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public ICommunicatorProxy() : this(BrimetoSsiCommonPINVOKE.new_ICommunicatorProxy(), true) {
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
    swigDelegate0 = new SwigDelegateICommunicatorProxy_0(cPtr => connect());
    swigDelegate1 = new SwigDelegateICommunicatorProxy_1(cPtr => cancelConnect());
    swigDelegate2 = new SwigDelegateICommunicatorProxy_2(cPtr => disconnect());
    swigDelegate3 = new SwigDelegateICommunicatorProxy_3(SwigDirectorpushMessage);
    BrimetoSsiCommonPINVOKE.ICommunicatorProxy_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3);
  }

  public virtual bool connect() {
    return false;
  }

  public virtual bool cancelConnect() {
    return false;
  }

  public virtual bool disconnect() {
    return false;
  }

  public virtual void pushMessage(byte[] message) {
  }

  /// <summary>Hands a message the link received to the native driver.</summary>
  public void messageReceived(byte[] message) {
    BrimetoSsiCommonPINVOKE.ICommunicatorProxy_messageReceived(swigCPtr, message, (uint)message.Length);
    if (BrimetoSsiCommonPINVOKE.SWIGPendingException.Pending) throw BrimetoSsiCommonPINVOKE.SWIGPendingException.Retrieve();
  }

  private void SwigDirectorpushMessage(IntPtr cPtr, IntPtr message, uint length) {
    byte[] bytes = new byte[length];
    Marshal.Copy(message, bytes, 0, (int)length);
    pushMessage(bytes);
  }

  // Kept in fields: native code holds only function pointers to them.
  private SwigDelegateICommunicatorProxy_0 swigDelegate0;
  private SwigDelegateICommunicatorProxy_1 swigDelegate1;
  private SwigDelegateICommunicatorProxy_2 swigDelegate2;
  private SwigDelegateICommunicatorProxy_3 swigDelegate3;
}

public partial class BrimetoSsiCommonPINVOKE {
  [DllImport(NativeLibrary, EntryPoint="CSharp_new_ICommunicatorProxy")]
  public static extern IntPtr new_ICommunicatorProxy();

  [DllImport(NativeLibrary, EntryPoint="CSharp_delete_ICommunicatorProxy")]
  public static extern void delete_ICommunicatorProxy(HandleRef jarg1);

  [DllImport(NativeLibrary, EntryPoint="CSharp_ICommunicatorProxy_director_connect")]
  public static extern void ICommunicatorProxy_director_connect(HandleRef jarg1, ICommunicatorProxy.SwigDelegateICommunicatorProxy_0 delegate0, ICommunicatorProxy.SwigDelegateICommunicatorProxy_1 delegate1, ICommunicatorProxy.SwigDelegateICommunicatorProxy_2 delegate2, ICommunicatorProxy.SwigDelegateICommunicatorProxy_3 delegate3);

  [DllImport(NativeLibrary, EntryPoint="CSharp_ICommunicatorProxy_messageReceived")]
  public static extern void ICommunicatorProxy_messageReceived(HandleRef jarg1, byte[] jarg2, uint jarg3);
}

}
