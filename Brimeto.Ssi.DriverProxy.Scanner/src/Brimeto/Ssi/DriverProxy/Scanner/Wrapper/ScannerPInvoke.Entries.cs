// The native entry points of the scanner library (Brimeto.Ssi.CSWrapped.Scanner) that this assembly's proxies call,
// declared as the proxies call them: the library is an instrument's driver and can't be had here, so each call
// fails with DllNotFoundException, as it would on any machine without it.
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.Scanner.Wrapper
{
    internal partial class ScannerPInvoke
    {
        /// <summary>
        /// The library is named without a file extension, so the runtime adds the platform's own
        /// suffix and prefix when it looks for it. Upcast entries take a raw IntPtr, not a
        /// HandleRef, because a derived wrapper calls them inside its constructor, before any
        /// HandleRef to itself exists. The pointer they return is the one the base wrapper keeps,
        /// as the IAngleObservationProxy constructor does with its own upcast.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpCartesian3DPointAndLuminanceProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// This point type has its own upcast entry, so its wrapper must call this one and not the
        /// entry above, even though the two signatures match.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpCartesian3DPointLuminanceRgbProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Each Delete entry destroys the native object behind the handle. A wrapper is to call it
        /// only while it still owns that memory, and then zero its handle, as
        /// IAngleObservationProxy.Dispose does. Calling it again with the same pointer would delete
        /// the same object a second time. The HandleRef keeps the managed wrapper reachable until
        /// the call returns, so its finalizer can't run during the call.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteCartesian3DPointAndLuminanceProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteCartesian3DPointLuminanceRgbProxy(HandleRef jarg1);

        /// <summary>
        /// The vector Delete entries free the vectors that the New…Vector entries create and the
        /// List… entries return. A caller that reads such a vector must free it through the
        /// matching entry here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteFrameTypeVectorScanner(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteI3DPointVectorSCANNER(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIResolutionAngularProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIResolutionPresetProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIResolutionSpatialProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIResolutionSpeedProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIResolutionTimeBasedProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIScanDataListenerProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIScanEstimateProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIScanParameterProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIScanProgressListenerProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIScanResolutionProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteIScanStateListenerProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteISsiScannerProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeletePointFormatTypeVector(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeletePresetTypeVector(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteResolutionTypeVector(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteScanDataUpdateProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteScanProgressUpdateProxy(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpDeleteScanStateUpdateProxy(HandleRef jarg1);

        /// <summary>
        /// Elements come back as plain int codes, which the managed side maps to its own enum. The
        /// index is an int while Size returns a uint, and no managed range check exists here, so
        /// the caller must keep the index between 0 and Size minus one.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpFrameTypeVectorScannerGetitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// The size is unsigned. A count above int.MaxValue could not be passed back as a Getitem
        /// index without overflow, so loops usually cast it to int first.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern uint CSharpFrameTypeVectorScannerSize(HandleRef jarg1);

        /// <summary>
        /// Point elements come back as a raw pointer rather than a code. A zero pointer has to be
        /// turned into null before wrapping, as getAngles does with its result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpI3DPointVectorSCANNERGetitem(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern uint CSharpI3DPointVectorSCANNERSize(HandleRef jarg1);

        /// <summary>
        /// Unlike the spatial entries, which return doubles, angular interval and limits are native
        /// objects returned as pointers, which the caller wraps before reading them.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionAngularProxyGetIntervalInRadian(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionAngularProxyGetResolutionMax(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionAngularProxyGetResolutionMin(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionAngularProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// The new interval is passed as a handle to a native object, so the caller needs a wrapper
        /// for the value before it can set it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIResolutionAngularProxySetIntervalInRadian(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// The preset is an int code. SetPresetType takes the same kind of code, and
        /// ListSupportedPresetTypes returns a new PresetTypeVector of such codes, which is freed
        /// with CSharpDeletePresetTypeVector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIResolutionPresetProxyGetPresetType(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionPresetProxyListSupportedPresetTypes(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionPresetProxySWIGUpcast(IntPtr jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIResolutionPresetProxySetPresetType(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Spatial interval and limits are plain doubles. The entries check no range: the bounds a
        /// caller should respect come from GetResolutionMin and GetResolutionMax.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpatialProxyGetIntervalInMeter(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpatialProxyGetResolutionMax(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpatialProxyGetResolutionMin(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionSpatialProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// The value is handed straight to native code. Any check against the min and max limits
        /// happens on the native side or in the caller, not in this declaration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIResolutionSpatialProxySetIntervalInMeter(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Frequency and vertical speed each come with their own min and max getters, all returned
        /// as doubles, following the same pattern as the spatial entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpeedProxyGetFrequency(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpeedProxyGetFrequencyMax(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpeedProxyGetFrequencyMin(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpeedProxyGetVerticalSpeed(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpeedProxyGetVerticalSpeedMax(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpIResolutionSpeedProxyGetVerticalSpeedMin(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionSpeedProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Both speed setters pass a double by value; nothing here relates the new value to its min
        /// and max getters.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIResolutionSpeedProxySetFrequency(HandleRef jarg1, double jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIResolutionSpeedProxySetVerticalSpeed(HandleRef jarg1, double jarg2);

        /// <summary>
        /// The time limit and its bounds are ints, unlike the double-valued spatial and speed
        /// settings.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIResolutionTimeBasedProxyGetTimeLimit(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIResolutionTimeBasedProxyGetTimeLimitMax(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIResolutionTimeBasedProxyGetTimeLimitMin(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIResolutionTimeBasedProxySWIGUpcast(IntPtr jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIResolutionTimeBasedProxySetTimeLimit(HandleRef jarg1, int jarg2);

        /// <summary>
        /// DirectorConnect hands native code a managed delegate, which the marshaler turns into a
        /// function pointer. That pointer stays valid only while the delegate object is reachable.
        /// The listener must therefore keep the delegate referenced, for example in a field, for as
        /// long as native code may call it back, or the garbage collector can reclaim it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanDataListenerProxyDirectorConnect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanDataListenerProxy.ScanDataUpdateCallback jarg2);

        /// <summary>
        /// This calls the native implementation of the callback directly with an update object,
        /// rather than going through a connected managed delegate.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanDataListenerProxyOnScanDataUpdate(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// The three point counts and the time estimate together make up an estimate. The counts
        /// are ints; the time estimate comes back as a native object pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIScanEstimateProxyGetPointsNumberPredicted(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIScanEstimateProxyGetPointsNumberRemaining(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIScanEstimateProxyGetPointsNumberScanned(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanEstimateProxyGetTimeEstimate(HandleRef jarg1);

        /// <summary>
        /// The int is a frame type code, such as one read from the vector returned by
        /// ListAllFrameTypes. The result points to a newly made native frame object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyCreateScanFrame(HandleRef jarg1, int jarg2);

        /// <summary>
        /// The same pattern applies to resolutions: pass a resolution type code, and get back a
        /// pointer to a native resolution object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyCreateScanResolution(HandleRef jarg1, int jarg2);

        /// <summary>
        /// The estimate comes back as a pointer to a native estimate object, whose counts and time
        /// are read through the IScanEstimateProxy entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyEstimateScan(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyGetDefaultFrame(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyGetDefaultResolution(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyGetFrame(HandleRef jarg1);

        /// <summary>
        /// The point format is exchanged as an int code, both by this getter and by
        /// SetPointFormatType.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIScanParameterProxyGetPointFormatType(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyGetResolution(HandleRef jarg1);

        /// <summary>
        /// For a string return value, the marshaler copies the native characters into a managed
        /// string and then frees the native buffer with CoTaskMemFree. The native side must
        /// therefore allocate the returned text with the matching allocator.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern string CSharpIScanParameterProxyGetScanFilePath(HandleRef jarg1);

        /// <summary>
        /// The List… entries each return a new vector of int codes. The caller reads it with the
        /// matching Size and Getitem entries and frees it with the matching Delete entry.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyListAllFrameTypes(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyListAllPointFormatTypes(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanParameterProxyListAllScanResolutionTypes(HandleRef jarg1);

        /// <summary>
        /// The frame and the resolution are set by passing handles to native objects, usually ones
        /// obtained from the create or get entries above.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanParameterProxySetFrame(HandleRef jarg1, HandleRef jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanParameterProxySetPointFormatType(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanParameterProxySetResolution(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Without a CharSet setting, the string is marshaled as an ANSI copy, so characters
        /// outside the system code page may not survive the trip to native code.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanParameterProxySetScanFilePath(HandleRef jarg1, string jarg2);

        /// <summary>
        /// The same delegate lifetime rule as for the data listener applies here: the callback must
        /// stay referenced while it is connected.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanProgressListenerProxyDirectorConnect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanProgressListenerProxy.ScanProgressCallback jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanProgressListenerProxyOnScanProgress(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Clone returns a pointer to a separate native resolution object, which needs its own
        /// wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanResolutionProxyClone(HandleRef jarg1);

        /// <summary>
        /// Each getter returns the resolution viewed as one specific kind. GetResolutionType
        /// returns an int code naming the kind.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanResolutionProxyGetResolutionAngular(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanResolutionProxyGetResolutionPreset(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanResolutionProxyGetResolutionSpatial(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanResolutionProxyGetResolutionSpeed(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpIScanResolutionProxyGetResolutionTimeBased(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpIScanResolutionProxyGetResolutionType(HandleRef jarg1);

        /// <summary>
        /// The state listener's delegate follows the same lifetime rule as the other
        /// DirectorConnect entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanStateListenerProxyDirectorConnect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.Scanner.Wrapper.IScanStateListenerProxy.SwigDelegateIScanStateListenerProxy_0 jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpIScanStateListenerProxyOnScanStateChange(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// The HandleRef keeps the listener's wrapper alive only for the duration of this call.
        /// Nothing in the declaration holds it afterwards, so the caller must keep the listener
        /// referenced while it is registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyAddScanDataListener(HandleRef jarg1, HandleRef jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyAddScanProgressListener(HandleRef jarg1, HandleRef jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyAddScanStateListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Returns a pointer to a new scan parameter object, which is configured through the
        /// IScanParameterProxy entries before being passed to StartScan.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpISsiScannerProxyCreateScanParameter(HandleRef jarg1);

        /// <summary>
        /// The scanning state is an int code, read the same way as the code carried by a scan state
        /// update.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpISsiScannerProxyGetScanningState(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpISsiScannerProxyGetSsiScanner(HandleRef jarg1);

        /// <summary>
        /// Each Remove entry pairs with its Add entry and should be given the same listener handle
        /// that was registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyRemoveScanDataListener(HandleRef jarg1, HandleRef jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyRemoveScanProgressListener(HandleRef jarg1, HandleRef jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyRemoveScanStateListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Resume, Stop and Suspend take only the scanner handle. StartScan also takes the
        /// parameter object that describes the scan.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyResumeScan(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpISsiScannerProxySWIGUpcast(IntPtr jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyStartScan(HandleRef jarg1, HandleRef jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxyStopScan(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern void CSharpISsiScannerProxySuspendScan(HandleRef jarg1);

        /// <summary>
        /// The point is built from three doubles and one byte.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewCartesian3DPointAndLuminanceProxy(double jarg1, double jarg2, double jarg3, byte jarg4);

        /// <summary>
        /// This overload takes three further bytes. The overload below takes a handle to a native
        /// object in their place.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewCartesian3DPointLuminanceRgbProxySWIG0(double jarg1, double jarg2, double jarg3, byte jarg4, byte jarg5, byte jarg6, byte jarg7);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewCartesian3DPointLuminanceRgbProxySWIG1(double jarg1, double jarg2, double jarg3, byte jarg4, HandleRef jarg5);

        /// <summary>
        /// The New…Vector entries create empty native vectors; each one must be freed with its
        /// matching Delete entry.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewFrameTypeVectorScanner();

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewI3DPointVectorSCANNER();

        /// <summary>
        /// Listener proxies are created without arguments. Their managed callbacks are attached
        /// afterwards through the DirectorConnect entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewIScanDataListenerProxy();

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewIScanProgressListenerProxy();

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewIScanStateListenerProxy();

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewPointFormatTypeVector();

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewPresetTypeVector();

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewResolutionTypeVector();

        /// <summary>
        /// A data update is built from a handle to a point vector plus an int point format code.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewScanDataUpdateProxy(HandleRef jarg1, int jarg2);

        /// <summary>
        /// A progress update is built from a handle to an estimate object plus a double for the
        /// share of work done.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewScanProgressUpdateProxy(HandleRef jarg1, double jarg2);

        /// <summary>
        /// A state update is built from an int state code alone.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpNewScanStateUpdateProxy(int jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpPointFormatTypeVectorGetitem(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern uint CSharpPointFormatTypeVectorSize(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpPresetTypeVectorGetitem(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern uint CSharpPresetTypeVectorSize(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpResolutionTypeVectorGetitem(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern uint CSharpResolutionTypeVectorSize(HandleRef jarg1);

        /// <summary>
        /// These getters read back the values that the three update constructors above took as
        /// arguments.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpScanDataUpdateProxyGetPointFormatType(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpScanDataUpdateProxyGetPointSet(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern IntPtr CSharpScanProgressUpdateProxyGetEstimate(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern double CSharpScanProgressUpdateProxyGetPercentageDone(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.Scanner")]
        public static extern int CSharpScanStateUpdateProxyGetScanState(HandleRef jarg1);
    }
}

