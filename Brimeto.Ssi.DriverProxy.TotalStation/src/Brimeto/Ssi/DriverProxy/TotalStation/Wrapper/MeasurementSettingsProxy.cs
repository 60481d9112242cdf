// Written in the style of this part's SWIG proxies, from their callers: the generated file is missing.
namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper {

/// <summary>
/// Builds native measurement settings from a measurement type and a parameter vector, and frees
/// them when disposed; it exposes no readers or setters, so the settings are fixed once created.
/// </summary>
public class MeasurementSettingsProxy : global::System.IDisposable {
  /// <summary>
  /// Handle to the native settings object, zeroed when released.
  /// </summary>
  private global::System.Runtime.InteropServices.HandleRef swigCPtr;
  /// <summary>
  /// True for settings made by the public constructor, which this wrapper must delete.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native settings pointer with ownership chosen by the caller.
  /// </summary>
  internal MeasurementSettingsProxy(global::System.IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new global::System.Runtime.InteropServices.HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null wrappers become a zero handle for native calls that accept optional settings.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef GetCPtr(MeasurementSettingsProxy obj) {
    return (obj == null) ? new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Same handle as GetCPtr under the lower-case spelling.
  /// </summary>
  internal static global::System.Runtime.InteropServices.HandleRef getCPtr(MeasurementSettingsProxy obj) {
    return GetCPtr(obj);
  }

  /// <summary>
  /// Frees owned settings that were never disposed, through the once-only Dispose.
  /// </summary>
  ~MeasurementSettingsProxy() {
    Dispose();
  }

  /// <summary>
  /// Deletes owned settings at most once; later calls find the zeroed handle and stop.
  /// </summary>
  public virtual void Dispose() {
    // The lock keeps a concurrent Dispose and the finalizer from both deleting.
    lock(this) {
      if (swigCPtr.Handle != global::System.IntPtr.Zero) {
        // A non-owning wrapper just drops the pointer.
        if (swigCMemOwn) {
          // The flag is cleared before the delete, so a failing delete is never retried.
          swigCMemOwn = false;
          NativeBindings.delete_MeasurementSettingsProxy(swigCPtr);
        }
        // After release, GetCPtr yields a zero handle.
        swigCPtr = new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
      }
      // Finalization is suppressed once the release is done.
      global::System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The enum is passed as its underlying int and the vector as its handle, which is zero for a
  /// null vector; the parameters wrapper keeps its own ownership, and nothing here disposes it or
  /// changes its flag.
  /// </summary>
  public MeasurementSettingsProxy(MeasurementTypeProxy measurementType, MeasurementParameterVector parameters) : this(NativeBindings.new_MeasurementSettingsProxy((int)measurementType, MeasurementParameterVector.GetCPtr(parameters)), true) {
    // The check runs after construction, so a rejected type or parameter set throws with the
    // owning wrapper already built; its finalizer later runs Dispose on whatever handle it holds.
    if (NativeBindings.ExceptionState.HasPendingException) throw NativeBindings.ExceptionState.TakePendingException();
  }

}

}
