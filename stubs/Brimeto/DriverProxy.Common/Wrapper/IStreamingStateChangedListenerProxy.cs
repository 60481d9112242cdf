// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public class IStreamingStateChangedListenerProxy : global::System.IDisposable {
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  protected bool swigCMemOwn;
  public delegate void SwigDelegateIStreamingStateChangedListenerProxy_0(int streamingState);

  public IStreamingStateChangedListenerProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  public static global::System.Runtime.InteropServices.HandleRef getCPtr(IStreamingStateChangedListenerProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  ~IStreamingStateChangedListenerProxy() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          BrimetoSsiCommonPINVOKE.delete_IStreamingStateChangedListenerProxy(swigCPtr);
        }
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>Makes a native listener whose callbacks reach this object's overrides.</summary>
  public IStreamingStateChangedListenerProxy() : this(BrimetoSsiCommonPINVOKE.new_IStreamingStateChangedListenerProxy(), true) {
    SwigDirectorConnect();
  }

  public virtual void streamingStateChanged(StreamingStateProxy streamingState) {
  }

  private void SwigDirectorConnect() {
    swigDelegate0 = new SwigDelegateIStreamingStateChangedListenerProxy_0(SwigDirectorstreamingStateChanged);
    BrimetoSsiCommonPINVOKE.IStreamingStateChangedListenerProxy_director_connect(swigCPtr, swigDelegate0);
  }

  private void SwigDirectorstreamingStateChanged(int streamingState) {
    streamingStateChanged((StreamingStateProxy)streamingState);
  }

  private SwigDelegateIStreamingStateChangedListenerProxy_0 swigDelegate0;

}

}
