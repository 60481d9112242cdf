// The native entry points of the total-station library (Brimeto.Ssi.CSWrapped.TotalStation) that this part's proxies
// call and NativeBindings.cs lacks, declared as the proxies call them: the library is an instrument's driver and can't
// be had here, so each call fails with DllNotFoundException, as it would on any machine without it.
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    internal partial class NativeBindings
    {
        /// <summary>
        /// Each declaration binds by its EntryPoint string, not by the managed method name, so a
        /// managed method can be renamed freely, while a changed EntryPoint surfaces only when that
        /// method is first called, since the runtime resolves each export lazily; this one reads
        /// the element at position jarg2 of an enum vector as int, with no range check on this
        /// side.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Brimeto360CheckIdModeVector_getitem")]
        public static extern int Brimeto360CheckIdModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Element count as uint; a wrapper that turns it into an int Count casts it the way
        /// IntVector.Count does, where 3u becomes 3.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Brimeto360CheckIdModeVector_size")]
        public static extern uint Brimeto360CheckIdModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Element read for a second check-id-mode vector type; jarg1 is an untyped HandleRef, so
        /// nothing at compile time stops a handle of the other vector type from being passed here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_BrimetoMultiTrackCheckIdModeVector_getitem")]
        public static extern int BrimetoMultiTrackCheckIdModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Size of the multi-track check-id-mode vector, as uint like every size entry in this
        /// class.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_BrimetoMultiTrackCheckIdModeVector_size")]
        public static extern uint BrimetoMultiTrackCheckIdModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Reads one button-type element as int; a managed caller casts it to the enum, and that
        /// cast never fails even for values the enum does not name.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ButtonTypeVector_getitem")]
        public static extern int ButtonTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Button-type vector size as uint, meant to bound the positions given to the getitem
        /// above.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ButtonTypeVector_size")]
        public static extern uint ButtonTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Returns a raw pointer for the caller to wrap, and the caller picks ownership through the
        /// wrapper's cMemoryOwn argument.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DataUpdateProxy_getObservationContainer")]
        public static extern IntPtr DataUpdateProxy_getObservationContainer(HandleRef jarg1);

        /// <summary>
        /// This vector type uses PascalCase entry names (DeleteDisplayElementVector,
        /// NewDisplayElementVector) instead of delete_ and new_, so the export names cannot be
        /// derived from the other vectors' pattern.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteDisplayElementVector")]
        public static extern void DeleteDisplayElementVector(HandleRef jarg1);

        /// <summary>
        /// Deletes a green laser mode vector; it pairs by name with
        /// NewGreenHighPowerLaserModeVector and, like every delete, is meant to run at most once
        /// per native object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteGreenHighPowerLaserModeVector")]
        public static extern void DeleteGreenHighPowerLaserModeVector(HandleRef jarg1);

        /// <summary>
        /// Delete entry in the PascalCase style; a wrapper calling it should clear its ownership
        /// flag first, as the Dispose methods above do.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteIMeasurementParameterModeProxy")]
        public static extern void DeleteIMeasurementParameterModeProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a point-list parameter object; jarg1 is the wrapper's HandleRef, which keeps the
        /// wrapper alive until the call returns.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteIMeasurementParameterPointListProxy")]
        public static extern void DeleteIMeasurementParameterPointListProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a measurement parameter object, the same kind of object that
        /// MeasurementParameterVector's indexer wraps without ownership and so never deletes.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteIMeasurementParameterProxy")]
        public static extern void DeleteIMeasurementParameterProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a measurement-state listener; while the native side still holds it as a registered
        /// listener, deleting it would leave that registration pointing at freed memory.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteIMeasurementStateChangedListenerProxy")]
        public static extern void DeleteIMeasurementStateChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// PascalCase delete for the face interface wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteISsiFaceProxy")]
        public static extern void DeleteISsiFaceProxy(HandleRef jarg1);

        /// <summary>
        /// PascalCase delete for the horizontal angle adjustment wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteISsiHorizontalAngleAdjustmentProxy")]
        public static extern void DeleteISsiHorizontalAngleAdjustmentProxy(HandleRef jarg1);

        /// <summary>
        /// PascalCase delete for the idle-angles interface wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteISsiIdleAnglesProxy")]
        public static extern void DeleteISsiIdleAnglesProxy(HandleRef jarg1);

        /// <summary>
        /// PascalCase delete for the joystick interface wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DeleteISsiJoystickProxy")]
        public static extern void DeleteISsiJoystickProxy(HandleRef jarg1);

        /// <summary>
        /// Reads one display element type as int at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementTypeVector_getitem")]
        public static extern int DisplayElementTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Display element type vector size as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementTypeVector_size")]
        public static extern uint DisplayElementTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Appends the object behind jarg2 to the vector behind jarg1; both arrive as HandleRef, so
        /// both wrappers stay reachable for the call.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Add")]
        public static extern void DisplayElementVector_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Appends every element of the vector in jarg2 to the vector in jarg1, destination first.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_AddRange")]
        public static extern void DisplayElementVector_AddRange(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Capacity as uint, kept apart from the element count that DisplayElementVector_Size
        /// returns.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Capacity")]
        public static extern uint DisplayElementVector_Capacity(HandleRef jarg1);

        /// <summary>
        /// Empties the vector in place, keeping the same native object and handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Clear")]
        public static extern void DisplayElementVector_Clear(HandleRef jarg1);

        /// <summary>
        /// The bool result is marshalled as one byte to match a native bool; without the U1
        /// attribute the marshaller would expect a four-byte BOOL.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Contains")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool DisplayElementVector_Contains(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Returns a raw element pointer at position jarg2; GetItemCopy below is a separate export,
        /// and the wrapper chooses ownership for whichever one it uses.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_GetItem")]
        public static extern IntPtr DisplayElementVector_GetItem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Separate export from GetItem with the same signature, taking the vector handle and an
        /// int position.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_GetItemCopy")]
        public static extern IntPtr DisplayElementVector_GetItemCopy(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Takes a start and a count as two ints and returns a new native vector pointer; no
        /// managed range check happens here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_GetRange")]
        public static extern IntPtr DisplayElementVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Returns an int position for the element handle in jarg2; what it returns for an absent
        /// element is decided natively.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_IndexOf")]
        public static extern int DisplayElementVector_IndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Inserts the element handle jarg3 at int position jarg2; the position goes through
        /// unchecked.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Insert")]
        public static extern void DisplayElementVector_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Inserts a whole vector (jarg3) at position jarg2 of the vector jarg1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_InsertRange")]
        public static extern void DisplayElementVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Like IndexOf but exported separately; returns an int position.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_LastIndexOf")]
        public static extern int DisplayElementVector_LastIndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// One-byte bool result, the same U1 marshalling as Contains.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Remove")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool DisplayElementVector_Remove(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes by int position jarg2, unchecked on this side.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_RemoveAt")]
        public static extern void DisplayElementVector_RemoveAt(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Removes a run given as two ints (jarg2, jarg3).
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_RemoveRange")]
        public static extern void DisplayElementVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Takes one element handle and an int count and returns a new native vector pointer for
        /// the caller to wrap with ownership.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Repeat")]
        public static extern IntPtr DisplayElementVector_Repeat(HandleRef jarg1, int jarg2);

        /// <summary>
        /// The requested capacity is unsigned here, so a managed int must be converted before the
        /// call.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Reserve")]
        public static extern void DisplayElementVector_Reserve(HandleRef jarg1, uint jarg2);

        /// <summary>
        /// Reverses the whole vector in place; the ranged form has its own export, ReverseRange.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Reverse")]
        public static extern void DisplayElementVector_Reverse(HandleRef jarg1);

        /// <summary>
        /// Reverses a run given by two ints, under a different export name from the whole-vector
        /// Reverse.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_ReverseRange")]
        public static extern void DisplayElementVector_ReverseRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Stores the element handle jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_SetItem")]
        public static extern void DisplayElementVector_SetItem(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Writes the vector jarg3 into jarg1 starting at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_SetRange")]
        public static extern void DisplayElementVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// This vector's count export is named Size, not size, and returns uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_DisplayElementVector_Size")]
        public static extern uint DisplayElementVector_Size(HandleRef jarg1);

        /// <summary>
        /// Reads one green laser mode as int; unlike most vectors here the export is spelled
        /// GetItem.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_GreenHighPowerLaserModeVector_GetItem")]
        public static extern int GreenHighPowerLaserModeVector_GetItem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Green laser mode count as uint, spelled Size in this export.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_GreenHighPowerLaserModeVector_Size")]
        public static extern uint GreenHighPowerLaserModeVector_Size(HandleRef jarg1);

        /// <summary>
        /// Appends one point handle to the point vector in jarg1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Add")]
        public static extern void I3DPointVectorTS_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Appends every point of the vector in jarg2 to jarg1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_AddRange")]
        public static extern void I3DPointVectorTS_AddRange(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Empties the point vector in place.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Clear")]
        public static extern void I3DPointVectorTS_Clear(HandleRef jarg1);

        /// <summary>
        /// One-byte bool result, marshalled with U1 to match a native bool.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Contains")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool I3DPointVectorTS_Contains(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Start and count as ints, returning a new native vector pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_GetRange")]
        public static extern IntPtr I3DPointVectorTS_GetRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Int position of the point handle jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_IndexOf")]
        public static extern int I3DPointVectorTS_IndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Inserts the point jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Insert")]
        public static extern void I3DPointVectorTS_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Inserts the points of vector jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_InsertRange")]
        public static extern void I3DPointVectorTS_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Last int position of the point handle jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_LastIndexOf")]
        public static extern int I3DPointVectorTS_LastIndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// One-byte bool result from removing a point.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Remove")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool I3DPointVectorTS_Remove(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes the point at int position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_RemoveAt")]
        public static extern void I3DPointVectorTS_RemoveAt(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Removes a run of points given by two ints.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_RemoveRange")]
        public static extern void I3DPointVectorTS_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Takes a point handle and an int count and returns a new vector pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Repeat")]
        public static extern IntPtr I3DPointVectorTS_Repeat(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Whole-vector reverse; the suffix __SWIG_0 separates it from the ranged overload below,
        /// which has the same native name.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Reverse__SWIG_0")]
        public static extern void I3DPointVectorTS_Reverse__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Ranged overload of Reverse taking two ints; the __SWIG_1 suffix is what makes its export
        /// distinct from __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_Reverse__SWIG_1")]
        public static extern void I3DPointVectorTS_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Writes vector jarg3 into jarg1 from position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_SetRange")]
        public static extern void I3DPointVectorTS_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Capacity as uint, lower-case spelling in this vector's exports.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_capacity")]
        public static extern uint I3DPointVectorTS_capacity(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the point at position jarg2; getitemcopy is the separate export beside
        /// it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_getitem")]
        public static extern IntPtr I3DPointVectorTS_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Same signature as getitem, under its own export name.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_getitemcopy")]
        public static extern IntPtr I3DPointVectorTS_getitemcopy(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Unsigned capacity request for the point vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_reserve")]
        public static extern void I3DPointVectorTS_reserve(HandleRef jarg1, uint jarg2);

        /// <summary>
        /// Stores the point handle jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_setitem")]
        public static extern void I3DPointVectorTS_setitem(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Point count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_I3DPointVectorTS_size")]
        public static extern uint I3DPointVectorTS_size(HandleRef jarg1);

        /// <summary>
        /// Smart-pointer variant of the upcast, taking and returning raw IntPtr; these conversions
        /// run before a wrapper exists, which is why they take no HandleRef.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAngleAccuracyObservation_SWIGSmartPtrUpcast")]
        public static extern IntPtr IAngleAccuracyObservation_SWIGSmartPtrUpcast(IntPtr jarg1);

        /// <summary>
        /// Returns a double straight from native code; the managed caller checks ExceptionState
        /// afterwards, as getTargetSize does.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAngleAccuracyObservation_getHorizontalAngleAccuracy")]
        public static extern double IAngleAccuracyObservation_getHorizontalAngleAccuracy(HandleRef jarg1);

        /// <summary>
        /// Vertical counterpart of the accuracy getter above, also a bare double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAngleAccuracyObservation_getVerticalAngleAccuracy")]
        public static extern double IAngleAccuracyObservation_getVerticalAngleAccuracy(HandleRef jarg1);

        /// <summary>
        /// Upcast called while constructing a wrapper, before its own HandleRef is set, so it works
        /// on the raw pointer alone.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAngleObservationProxy_SWIGUpcast")]
        public static extern IntPtr IAngleObservationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Returns a raw pointer for the caller to wrap, with ownership chosen through the
        /// wrapper's constructor flag.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAngleObservationProxy_getAngles")]
        public static extern IntPtr IAngleObservationProxy_getAngles(HandleRef jarg1);

        /// <summary>
        /// Upcast for the angle precision observation, raw pointer in and out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAnglePrecisionObservationProxy_SWIGUpcast")]
        public static extern IntPtr IAnglePrecisionObservationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal precision as a double, with no managed range check.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAnglePrecisionObservationProxy_getHorizontalAnglePrecision")]
        public static extern double IAnglePrecisionObservationProxy_getHorizontalAnglePrecision(HandleRef jarg1);

        /// <summary>
        /// Vertical precision as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAnglePrecisionObservationProxy_getVerticalAnglePrecision")]
        public static extern double IAnglePrecisionObservationProxy_getVerticalAnglePrecision(HandleRef jarg1);

        /// <summary>
        /// Upcast on raw pointers for the automatic autolock calibration wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAutolockAutomaticCalibrationProxy_SWIGUpcast")]
        public static extern IntPtr IAutolockAutomaticCalibrationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Returns a raw pointer; the caller decides whether the new wrapper owns it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAutolockAutomaticCalibrationProxy_getAutolockAutomaticCalibration")]
        public static extern IntPtr IAutolockAutomaticCalibrationProxy_getAutolockAutomaticCalibration(HandleRef jarg1);

        /// <summary>
        /// Upcast on raw pointers for the autolock calibration wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAutolockCalibrationProxy_SWIGUpcast")]
        public static extern IntPtr IAutolockCalibrationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer result for the caller to wrap.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IAutolockCalibrationProxy_getAutolockCalibration")]
        public static extern IntPtr IAutolockCalibrationProxy_getAutolockCalibration(HandleRef jarg1);

        /// <summary>
        /// Upcast for the bool service info wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBoolServiceInfo_SWIGUpcast")]
        public static extern IntPtr IBoolServiceInfo_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// One-byte bool, marshalled with U1 to match a native bool.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBoolServiceInfo_getValue")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IBoolServiceInfo_getValue(HandleRef jarg1);

        /// <summary>
        /// Upcast for the mini 360 target wrapper, raw pointers only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimeto360MiniTargetProxy_SWIGUpcast")]
        public static extern IntPtr IBrimeto360MiniTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the passive 360 target wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimeto360PassiveTargetProxy_SWIGUpcast")]
        public static extern IntPtr IBrimeto360PassiveTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// The export name has no underscore before SWIGUpcast, unlike most upcasts here, so it
        /// must be copied exactly rather than built from the usual pattern.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimeto360TargetProxySWIGUpcast")]
        public static extern IntPtr IBrimeto360TargetProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Check-id mode as an int; the caller casts it to the enum.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimeto360TargetProxy_getCheckIdMode")]
        public static extern int IBrimeto360TargetProxy_getCheckIdMode(HandleRef jarg1);

        /// <summary>
        /// jarg2 is the mode as int, and the one-byte bool answer is marshalled with U1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimeto360TargetProxy_isCheckIdModeSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IBrimeto360TargetProxy_isCheckIdModeSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Returns a raw pointer to a vector of modes, read through the Brimeto360CheckIdModeVector
        /// getitem and size entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimeto360TargetProxy_listSupportedCheckIdModes")]
        public static extern IntPtr IBrimeto360TargetProxy_listSupportedCheckIdModes(HandleRef jarg1);

        /// <summary>
        /// Sets the mode from an int, unchecked on this side; a native rejection comes back through
        /// the pending-exception mechanism.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimeto360TargetProxy_setCheckIdMode")]
        public static extern void IBrimeto360TargetProxy_setCheckIdMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast export without the underscore before SWIGUpcast.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoActiveTrack360TargetProxySWIGUpcast")]
        public static extern IntPtr IBrimetoActiveTrack360TargetProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast export without the underscore before SWIGUpcast, for the machine-control target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoMultiTrackMachineControlTargetProxySWIGUpcast")]
        public static extern IntPtr IBrimetoMultiTrackMachineControlTargetProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast export without the underscore before SWIGUpcast, for the multi-track passive
        /// target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoMultiTrackPassiveTargetProxySWIGUpcast")]
        public static extern IntPtr IBrimetoMultiTrackPassiveTargetProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast export without the underscore before SWIGUpcast, for the multi-track target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoMultiTrackTargetProxySWIGUpcast")]
        public static extern IntPtr IBrimetoMultiTrackTargetProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Multi-track check-id mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoMultiTrackTargetProxy_getCheckIdMode")]
        public static extern int IBrimetoMultiTrackTargetProxy_getCheckIdMode(HandleRef jarg1);

        /// <summary>
        /// Mode as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoMultiTrackTargetProxy_isCheckIdModeSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IBrimetoMultiTrackTargetProxy_isCheckIdModeSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a mode vector, read through the BrimetoMultiTrackCheckIdModeVector
        /// entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoMultiTrackTargetProxy_listSupportedCheckIdModes")]
        public static extern IntPtr IBrimetoMultiTrackTargetProxy_listSupportedCheckIdModes(HandleRef jarg1);

        /// <summary>
        /// Sets the multi-track mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IBrimetoMultiTrackTargetProxy_setCheckIdMode")]
        public static extern void IBrimetoMultiTrackTargetProxy_setCheckIdMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Hands native code three callbacks at once; a delegate passed this way is not kept alive
        /// by native code, so the managed side must hold a reference to each one for as long as the
        /// listener can fire, or the garbage collector may collect it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IButtonListenerProxy_director_connect")]
        public static extern void IButtonListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IButtonListenerProxy.ButtonDownCallback jarg2, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IButtonListenerProxy.ButtonLongPressedCallback jarg3, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IButtonListenerProxy.ButtonUpCallback jarg4);

        /// <summary>
        /// Invokes the down handler on the native listener with a button value as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IButtonListenerProxy_onButtonDown")]
        public static extern void IButtonListenerProxy_onButtonDown(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Same shape as onButtonDown, for the long-press handler.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IButtonListenerProxy_onButtonLongPressed")]
        public static extern void IButtonListenerProxy_onButtonLongPressed(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Same shape, for the up handler.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IButtonListenerProxy_onButtonUp")]
        public static extern void IButtonListenerProxy_onButtonUp(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Smart-pointer upcast on raw pointers.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationRequirementSlopeDistanceProxy_SWIGSmartPtrUpcast")]
        public static extern IntPtr ICalibrationRequirementSlopeDistanceProxy_SWIGSmartPtrUpcast(IntPtr jarg1);

        /// <summary>
        /// Upper bound as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationRequirementSlopeDistanceProxy_getSlopeDistanceMax")]
        public static extern double ICalibrationRequirementSlopeDistanceProxy_getSlopeDistanceMax(HandleRef jarg1);

        /// <summary>
        /// Lower bound as a double; this side does not check that it is below the maximum.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationRequirementSlopeDistanceProxy_getSlopeDistanceMin")]
        public static extern double ICalibrationRequirementSlopeDistanceProxy_getSlopeDistanceMin(HandleRef jarg1);

        /// <summary>
        /// Smart-pointer upcast for the vertical angle requirement.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationRequirementVerticalAngleProxy_SWIGSmartPtrUpcast")]
        public static extern IntPtr ICalibrationRequirementVerticalAngleProxy_SWIGSmartPtrUpcast(IntPtr jarg1);

        /// <summary>
        /// Upper vertical bound as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationRequirementVerticalAngleProxy_getVerticalAngleMax")]
        public static extern double ICalibrationRequirementVerticalAngleProxy_getVerticalAngleMax(HandleRef jarg1);

        /// <summary>
        /// Lower vertical bound as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationRequirementVerticalAngleProxy_getVerticalAngleMin")]
        public static extern double ICalibrationRequirementVerticalAngleProxy_getVerticalAngleMin(HandleRef jarg1);

        /// <summary>
        /// Upcast for the collimation error result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationResultCollimationError_SWIGUpcast")]
        public static extern IntPtr ICalibrationResultCollimationError_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer to the error object, wrapped by the caller.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationResultCollimationError_getCollimationError")]
        public static extern IntPtr ICalibrationResultCollimationError_getCollimationError(HandleRef jarg1);

        /// <summary>
        /// Upcast for the GHPL collimation result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationResultGHPLCollimationError_SWIGUpcast")]
        public static extern IntPtr ICalibrationResultGHPLCollimationError_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer result, wrapped by the caller.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationResultGHPLCollimationError_getGHPLCollimationError")]
        public static extern IntPtr ICalibrationResultGHPLCollimationError_getGHPLCollimationError(HandleRef jarg1);

        /// <summary>
        /// Upcast for the trunnion axis error result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationResultTrunnionAxisError_SWIGUpcast")]
        public static extern IntPtr ICalibrationResultTrunnionAxisError_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer to the error object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICalibrationResultTrunnionAxisError_getTrunnionAxisError")]
        public static extern IntPtr ICalibrationResultTrunnionAxisError_getTrunnionAxisError(HandleRef jarg1);

        /// <summary>
        /// Upcast for the cateye 360 target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICateye360DegreeTarget_SWIGUpcast")]
        public static extern IntPtr ICateye360DegreeTarget_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the cateye sticker target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICateyeStickerTarget_SWIGUpcast")]
        public static extern IntPtr ICateyeStickerTarget_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the combined collimation and trunnion axis calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICollimationAndTrunnionAxisErrorCalibration_SWIGUpcast")]
        public static extern IntPtr ICollimationAndTrunnionAxisErrorCalibration_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the collimation error calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICollimationErrorCalibration_SWIGUpcast")]
        public static extern IntPtr ICollimationErrorCalibration_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal value as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICollimationErrorProxy_getHorizontalAngle")]
        public static extern double ICollimationErrorProxy_getHorizontalAngle(HandleRef jarg1);

        /// <summary>
        /// Vertical value as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ICollimationErrorProxy_getVerticalAngle")]
        public static extern double ICollimationErrorProxy_getVerticalAngle(HandleRef jarg1);

        /// <summary>
        /// Registers one callback delegate natively; the managed side keeps that delegate
        /// referenced for the listener's whole life, since native code holds only its function
        /// pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDataListenerProxy_director_connect")]
        public static extern void IDataListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IDataListenerProxy.SwigDelegateIDataListenerProxy_0 jarg2);

        /// <summary>
        /// Invokes the listener with the update object in jarg2; both handles keep their wrappers
        /// alive for the call.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDataListenerProxy_onDataUpdate")]
        public static extern void IDataListenerProxy_onDataUpdate(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Current upper limit as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_getDRSearchRangeMax")]
        public static extern double IDirectReflexAdvancedTargetProxy_getDRSearchRangeMax(HandleRef jarg1);

        /// <summary>
        /// Largest value the maximum may take, as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_getDRSearchRangeMaxLimit")]
        public static extern double IDirectReflexAdvancedTargetProxy_getDRSearchRangeMaxLimit(HandleRef jarg1);

        /// <summary>
        /// Current lower limit as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_getDRSearchRangeMin")]
        public static extern double IDirectReflexAdvancedTargetProxy_getDRSearchRangeMin(HandleRef jarg1);

        /// <summary>
        /// Smallest value the minimum may take, as a double; range checks on setters happen
        /// natively, not here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_getDRSearchRangeMinLimit")]
        public static extern double IDirectReflexAdvancedTargetProxy_getDRSearchRangeMinLimit(HandleRef jarg1);

        /// <summary>
        /// One-byte bool getter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_isUsingWeakSignal")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IDirectReflexAdvancedTargetProxy_isUsingWeakSignal(HandleRef jarg1);

        /// <summary>
        /// Sets the maximum as a double with no managed check against the MaxLimit getter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_setDRSearchRangeMax")]
        public static extern void IDirectReflexAdvancedTargetProxy_setDRSearchRangeMax(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets the minimum as a double, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_setDRSearchRangeMin")]
        public static extern void IDirectReflexAdvancedTargetProxy_setDRSearchRangeMin(HandleRef jarg1, double jarg2);

        /// <summary>
        /// The bool argument goes as one byte because of MarshalAs U1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexAdvancedTargetProxy_useWeakSignal")]
        public static extern void IDirectReflexAdvancedTargetProxy_useWeakSignal(HandleRef jarg1, [MarshalAs(UnmanagedType.U1)] bool jarg2);

        /// <summary>
        /// Laser offset as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexHighPowerLaserTargetProxy_getLaserOffset")]
        public static extern double IDirectReflexHighPowerLaserTargetProxy_getLaserOffset(HandleRef jarg1);

        /// <summary>
        /// One-byte bool getter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexTargetProxy_getLaserPointerActive")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IDirectReflexTargetProxy_getLaserPointerActive(HandleRef jarg1);

        /// <summary>
        /// One-byte bool setter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDirectReflexTargetProxy_setLaserPointerActive")]
        public static extern void IDirectReflexTargetProxy_setLaserPointerActive(HandleRef jarg1, [MarshalAs(UnmanagedType.U1)] bool jarg2);

        /// <summary>
        /// Upcast for the bitmap display element.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementBitmapProxy_SWIGUpcast")]
        public static extern IntPtr IDisplayElementBitmapProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Maximum height as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementBitmapProxy_getMaxBitmapHeight")]
        public static extern int IDisplayElementBitmapProxy_getMaxBitmapHeight(HandleRef jarg1);

        /// <summary>
        /// Maximum width as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementBitmapProxy_getMaxBitmapWidth")]
        public static extern int IDisplayElementBitmapProxy_getMaxBitmapWidth(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to a point object; PointProxy_X_get and PointProxy_Y_get read its fields.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementBitmapProxy_getStartPoint")]
        public static extern IntPtr IDisplayElementBitmapProxy_getStartPoint(HandleRef jarg1);

        /// <summary>
        /// Stream length as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementBitmapProxy_getStreamLength")]
        public static extern int IDisplayElementBitmapProxy_getStreamLength(HandleRef jarg1);

        /// <summary>
        /// The bitmap travels as a NativeBindings.NativeBuffer value, whose layout must match what
        /// the native side expects.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementBitmapProxy_setBitmap")]
        public static extern void IDisplayElementBitmapProxy_setBitmap(HandleRef jarg1, NativeBindings.NativeBuffer jarg2);

        /// <summary>
        /// Sets the start point from a point wrapper's handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementBitmapProxy_setStartPoint")]
        public static extern void IDisplayElementBitmapProxy_setStartPoint(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to bounds, wrapped by the caller.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementProxy_getBounds")]
        public static extern IntPtr IDisplayElementProxy_getBounds(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the bitmap form of the element.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementProxy_getDisplayElementBitmap")]
        public static extern IntPtr IDisplayElementProxy_getDisplayElementBitmap(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the text form of the element.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementProxy_getDisplayElementText")]
        public static extern IntPtr IDisplayElementProxy_getDisplayElementText(HandleRef jarg1);

        /// <summary>
        /// Element type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementProxy_getDisplayElementType")]
        public static extern int IDisplayElementProxy_getDisplayElementType(HandleRef jarg1);

        /// <summary>
        /// Upcast for the text display element.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementTextProxy_SWIGUpcast")]
        public static extern IntPtr IDisplayElementTextProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer to the start point.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementTextProxy_getStartPoint")]
        public static extern IntPtr IDisplayElementTextProxy_getStartPoint(HandleRef jarg1);

        /// <summary>
        /// The returned text is marshalled into a managed string using the default ANSI character
        /// set, since no CharSet is given.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementTextProxy_getText")]
        public static extern string IDisplayElementTextProxy_getText(HandleRef jarg1);

        /// <summary>
        /// Sets the start point from a point handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementTextProxy_setStartPoint")]
        public static extern void IDisplayElementTextProxy_setStartPoint(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// The string argument is marshalled with the default ANSI character set, since no CharSet
        /// is given.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDisplayElementTextProxy_setText")]
        public static extern void IDisplayElementTextProxy_setText(HandleRef jarg1, string jarg2);

        /// <summary>
        /// Upcast for the distance accuracy observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDistanceAccuracyObservationProxy_SWIGUpcast")]
        public static extern IntPtr IDistanceAccuracyObservationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Slope distance accuracy as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDistanceAccuracyObservationProxy_getSlopeDistanceAccuracy")]
        public static extern double IDistanceAccuracyObservationProxy_getSlopeDistanceAccuracy(HandleRef jarg1);

        /// <summary>
        /// Upcast for the distance observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDistanceObservationProxy_SWIGUpcast")]
        public static extern IntPtr IDistanceObservationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Slope distance as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDistanceObservationProxy_getSlopeDistance")]
        public static extern double IDistanceObservationProxy_getSlopeDistance(HandleRef jarg1);

        /// <summary>
        /// Upcast for the distance precision observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDistancePrecisionObservationProxy_SWIGUpcast")]
        public static extern IntPtr IDistancePrecisionObservationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Slope distance precision as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IDistancePrecisionObservationProxy_getSlopeDistancePrecision")]
        public static extern double IDistancePrecisionObservationProxy_getSlopeDistancePrecision(HandleRef jarg1);

        /// <summary>
        /// Upcast for automatic field calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IFieldCalibrationAutomaticProxy_SWIGUpcast")]
        public static extern IntPtr IFieldCalibrationAutomaticProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer for the caller to wrap.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IFieldCalibrationAutomaticProxy_getFieldCalibrationAutomatic")]
        public static extern IntPtr IFieldCalibrationAutomaticProxy_getFieldCalibrationAutomatic(HandleRef jarg1);

        /// <summary>
        /// Upcast for the green laser calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserCalibrationProxy_SWIGUpcast")]
        public static extern IntPtr IGreenHighPowerLaserCalibrationProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserCalibrationProxy_getGreenHighPowerLaserCalibration")]
        public static extern IntPtr IGreenHighPowerLaserCalibrationProxy_getGreenHighPowerLaserCalibration(HandleRef jarg1);

        /// <summary>
        /// Upcast for the green laser collimation error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserCollimationErrorProxy_SWIGUpcast")]
        public static extern IntPtr IGreenHighPowerLaserCollimationErrorProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserCollimationErrorProxy_getGreenHighPowerLaserCollimationError")]
        public static extern IntPtr IGreenHighPowerLaserCollimationErrorProxy_getGreenHighPowerLaserCollimationError(HandleRef jarg1);

        /// <summary>
        /// Upcast for the green laser target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserTargetProxy_SWIGUpcast")]
        public static extern IntPtr IGreenHighPowerLaserTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Distance as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserTargetProxy_getDistance")]
        public static extern double IGreenHighPowerLaserTargetProxy_getDistance(HandleRef jarg1);

        /// <summary>
        /// Laser mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserTargetProxy_getLaserMode")]
        public static extern int IGreenHighPowerLaserTargetProxy_getLaserMode(HandleRef jarg1);

        /// <summary>
        /// State as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserTargetProxy_getState")]
        public static extern int IGreenHighPowerLaserTargetProxy_getState(HandleRef jarg1);

        /// <summary>
        /// Sets distance as a double, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserTargetProxy_setDistance")]
        public static extern void IGreenHighPowerLaserTargetProxy_setDistance(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets laser mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IGreenHighPowerLaserTargetProxy_setLaserMode")]
        public static extern void IGreenHighPowerLaserTargetProxy_setLaserMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Registers the idle-angles callback; the delegate has to stay referenced on the managed
        /// side while native code may call it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IIdleAnglesChangedListenerProxy_director_connect")]
        public static extern void IIdleAnglesChangedListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IIdleAnglesChangedListenerProxy.SwigDelegateIIdleAnglesChangedListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers an idle-angles event handle to the listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IIdleAnglesChangedListenerProxy_onIdleAnglesChanged")]
        public static extern void IIdleAnglesChangedListenerProxy_onIdleAnglesChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the preset-direction joystick turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnPresetDirectionProxy_SWIGUpcast")]
        public static extern IntPtr IJoystickTurnPresetDirectionProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Direction preset as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnPresetDirectionProxy_getDirectionPreset")]
        public static extern int IJoystickTurnPresetDirectionProxy_getDirectionPreset(HandleRef jarg1);

        /// <summary>
        /// Maximum speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnPresetDirectionProxy_getMaximumSpeed")]
        public static extern double IJoystickTurnPresetDirectionProxy_getMaximumSpeed(HandleRef jarg1);

        /// <summary>
        /// Current speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnPresetDirectionProxy_getSpeed")]
        public static extern double IJoystickTurnPresetDirectionProxy_getSpeed(HandleRef jarg1);

        /// <summary>
        /// Sets the preset from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnPresetDirectionProxy_setDirectionPreset")]
        public static extern void IJoystickTurnPresetDirectionProxy_setDirectionPreset(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Sets speed as a double with no comparison against getMaximumSpeed here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnPresetDirectionProxy_setSpeed")]
        public static extern void IJoystickTurnPresetDirectionProxy_setSpeed(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Raw pointer to the preset-direction form of a turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnProxy_getJoystickTurnPresetDirection")]
        public static extern IntPtr IJoystickTurnProxy_getJoystickTurnPresetDirection(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the variable-direction form of a turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnProxy_getJoystickTurnVariableDirection")]
        public static extern IntPtr IJoystickTurnProxy_getJoystickTurnVariableDirection(HandleRef jarg1);

        /// <summary>
        /// Upcast for the variable-direction turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnVariableDirectionProxy_SWIGUpcast")]
        public static extern IntPtr IJoystickTurnVariableDirectionProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnVariableDirectionProxy_getHorizontalSpeed")]
        public static extern double IJoystickTurnVariableDirectionProxy_getHorizontalSpeed(HandleRef jarg1);

        /// <summary>
        /// Maximum speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnVariableDirectionProxy_getMaximumSpeed")]
        public static extern double IJoystickTurnVariableDirectionProxy_getMaximumSpeed(HandleRef jarg1);

        /// <summary>
        /// Vertical speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnVariableDirectionProxy_getVerticalSpeed")]
        public static extern double IJoystickTurnVariableDirectionProxy_getVerticalSpeed(HandleRef jarg1);

        /// <summary>
        /// Sets horizontal speed, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnVariableDirectionProxy_setHorizontalSpeed")]
        public static extern void IJoystickTurnVariableDirectionProxy_setHorizontalSpeed(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets vertical speed, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IJoystickTurnVariableDirectionProxy_setVerticalSpeed")]
        public static extern void IJoystickTurnVariableDirectionProxy_setVerticalSpeed(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Upcast for high-power laser runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILaserHighPowerRuntimeInfoProxy_SWIGUpcast")]
        public static extern IntPtr ILaserHighPowerRuntimeInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for low-power laser runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILaserLowPowerRuntimeInfoProxy_SWIGUpcast")]
        public static extern IntPtr ILaserLowPowerRuntimeInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for laser-needs-service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILaserNeedsServiceInfoProxy_SWIGUpcast")]
        public static extern IntPtr ILaserNeedsServiceInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the advanced laser pointer target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILaserPointerAdvancedTargetProxy_SWIGUpcast")]
        public static extern IntPtr ILaserPointerAdvancedTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Operation mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILaserPointerAdvancedTargetProxy_getLaserPointerAdvancedOperationMode")]
        public static extern int ILaserPointerAdvancedTargetProxy_getLaserPointerAdvancedOperationMode(HandleRef jarg1);

        /// <summary>
        /// Registers the link quality callback; a collected delegate would leave native code
        /// calling through a stale function pointer, so it must stay referenced.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILinkQualityListenerProxy_director_connect")]
        public static extern void ILinkQualityListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ILinkQualityListenerProxy.SwigDelegateILinkQualityListenerProxy_0 jarg2);

        /// <summary>
        /// Passes a link quality event handle to the listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILinkQualityListenerProxy_linkQuality")]
        public static extern void ILinkQualityListenerProxy_linkQuality(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the long long service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILongLongServiceInfo_SWIGUpcast")]
        public static extern IntPtr ILongLongServiceInfo_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Returns a 64-bit long, the managed match for a native long long.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILongLongServiceInfo_getValue")]
        public static extern long ILongLongServiceInfo_getValue(HandleRef jarg1);

        /// <summary>
        /// Upcast for the long service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILongServiceInfo_SWIGUpcast")]
        public static extern IntPtr ILongServiceInfo_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// The value is read as a 32-bit int, so the native type must be 32 bits wide for it to
        /// come back intact.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ILongServiceInfo_getValue")]
        public static extern int ILongServiceInfo_getValue(HandleRef jarg1);

        /// <summary>
        /// Upcast for the distance precision parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterDistancePrecisionProxy_SWIGUpcast")]
        public static extern IntPtr IMeasurementParameterDistancePrecisionProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Standard deviation as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterDistancePrecisionProxy_getStandardDeviation")]
        public static extern double IMeasurementParameterDistancePrecisionProxy_getStandardDeviation(HandleRef jarg1);

        /// <summary>
        /// Upper limit as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterDistancePrecisionProxy_getStandardDeviationMaxLimit")]
        public static extern double IMeasurementParameterDistancePrecisionProxy_getStandardDeviationMaxLimit(HandleRef jarg1);

        /// <summary>
        /// Lower limit as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterDistancePrecisionProxy_getStandardDeviationMinLimit")]
        public static extern double IMeasurementParameterDistancePrecisionProxy_getStandardDeviationMinLimit(HandleRef jarg1);

        /// <summary>
        /// Sets the deviation as a double; the MinLimit and MaxLimit getters are not consulted
        /// here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterDistancePrecisionProxy_setStandardDeviation")]
        public static extern void IMeasurementParameterDistancePrecisionProxy_setStandardDeviation(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Upcast for the EdmTimeout parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterEdmTimeoutProxy_SWIGUpcast")]
        public static extern IntPtr IMeasurementParameterEdmTimeoutProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Timeout as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterEdmTimeoutProxy_getEdmTimeout")]
        public static extern int IMeasurementParameterEdmTimeoutProxy_getEdmTimeout(HandleRef jarg1);

        /// <summary>
        /// Upper limit as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterEdmTimeoutProxy_getEdmTimeoutMaxLimit")]
        public static extern int IMeasurementParameterEdmTimeoutProxy_getEdmTimeoutMaxLimit(HandleRef jarg1);

        /// <summary>
        /// Lower limit as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterEdmTimeoutProxy_getEdmTimeoutMinLimit")]
        public static extern int IMeasurementParameterEdmTimeoutProxy_getEdmTimeoutMinLimit(HandleRef jarg1);

        /// <summary>
        /// Sets the timeout from an int, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterEdmTimeoutProxy_setEdmTimeout")]
        public static extern void IMeasurementParameterEdmTimeoutProxy_setEdmTimeout(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterModeProxy_getMode")]
        public static extern int IMeasurementParameterModeProxy_getMode(HandleRef jarg1);

        /// <summary>
        /// Mode as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterModeProxy_isMeasurementModeSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IMeasurementParameterModeProxy_isMeasurementModeSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector of modes, read through the MeasurementModeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterModeProxy_listSupportedMeasurementModes")]
        public static extern IntPtr IMeasurementParameterModeProxy_listSupportedMeasurementModes(HandleRef jarg1);

        /// <summary>
        /// Sets the mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterModeProxy_setMode")]
        public static extern void IMeasurementParameterModeProxy_setMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the point list.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterPointListProxy_getPointList")]
        public static extern IntPtr IMeasurementParameterPointListProxy_getPointList(HandleRef jarg1);

        /// <summary>
        /// Sets the list from a vector handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterPointListProxy_setPointList")]
        public static extern void IMeasurementParameterPointListProxy_setPointList(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to the distance precision form of a parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterProxy_getMeasurementParameterDistancePrecision")]
        public static extern IntPtr IMeasurementParameterProxy_getMeasurementParameterDistancePrecision(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the EdmTimeout form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterProxy_getMeasurementParameterEdmTimeout")]
        public static extern IntPtr IMeasurementParameterProxy_getMeasurementParameterEdmTimeout(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the mode form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterProxy_getMeasurementParameterMode")]
        public static extern IntPtr IMeasurementParameterProxy_getMeasurementParameterMode(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the point list form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterProxy_getMeasurementParameterPointList")]
        public static extern IntPtr IMeasurementParameterProxy_getMeasurementParameterPointList(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementParameterProxy_getMeasurementParameterType")]
        public static extern int IMeasurementParameterProxy_getMeasurementParameterType(HandleRef jarg1);

        /// <summary>
        /// The export name has the unusual spelling Directorm__register, which must be kept
        /// exactly; the delegate has to stay referenced on the managed side while registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementStateChangedListenerProxyDirectorm__register")]
        public static extern void IMeasurementStateChangedListenerProxyDirectorm__register(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.IMeasurementStateChangedListenerProxy.SwigDelegateIMeasurementStateChangedListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a state-change event handle to the listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IMeasurementStateChangedListenerProxy_measurementStateChanged")]
        public static extern void IMeasurementStateChangedListenerProxy_measurementStateChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the next service date info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_INextServiceDateInfoProxy_SWIGUpcast")]
        public static extern IntPtr INextServiceDateInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Element pointer at position jarg2; __SWIG_0 marks it as one overload of getitem in the
        /// native naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IObservationVector_getitem__SWIG_0")]
        public static extern IntPtr IObservationVector_getitem__SWIG_0(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Observation count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IObservationVector_size")]
        public static extern uint IObservationVector_size(HandleRef jarg1);

        /// <summary>
        /// Upcast for the optical collimation error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IOpticalCollimationErrorProxy_SWIGUpcast")]
        public static extern IntPtr IOpticalCollimationErrorProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IOpticalCollimationErrorProxy_getOpticalCollimationError")]
        public static extern IntPtr IOpticalCollimationErrorProxy_getOpticalCollimationError(HandleRef jarg1);

        /// <summary>
        /// Upcast for the 360 prism target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrism360DegreeTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrism360DegreeTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Lock mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrism360DegreeTargetProxy_getTargetLockMode")]
        public static extern int IPrism360DegreeTargetProxy_getTargetLockMode(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to a mode vector, read through the Prism360DegreeTargetLockModeVector
        /// entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrism360DegreeTargetProxy_listSupportedTargetLockModes")]
        public static extern IntPtr IPrism360DegreeTargetProxy_listSupportedTargetLockModes(HandleRef jarg1);

        /// <summary>
        /// Sets lock mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrism360DegreeTargetProxy_setTargetLockMode")]
        public static extern void IPrism360DegreeTargetProxy_setTargetLockMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the advanced prism target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismAdvancedTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrismAdvancedTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// State as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismAdvancedTargetProxy_getState")]
        public static extern int IPrismAdvancedTargetProxy_getState(HandleRef jarg1);

        /// <summary>
        /// Working mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismAdvancedTargetProxy_getWorkingMode")]
        public static extern int IPrismAdvancedTargetProxy_getWorkingMode(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to a vector read through the WorkingModeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismAdvancedTargetProxy_listSupportedWorkingModes")]
        public static extern IntPtr IPrismAdvancedTargetProxy_listSupportedWorkingModes(HandleRef jarg1);

        /// <summary>
        /// Sets working mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismAdvancedTargetProxy_setWorkingMode")]
        public static extern void IPrismAdvancedTargetProxy_setWorkingMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the fine-lock long-range prism target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismFinelockLongRangeTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrismFinelockLongRangeTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the fine-lock prism target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismFinelockTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrismFinelockTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the prism id target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismIdTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrismIdTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Target id as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismIdTargetProxy_getTargetId")]
        public static extern int IPrismIdTargetProxy_getTargetId(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to a vector of ids.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismIdTargetProxy_listSupportedTargetIds")]
        public static extern IntPtr IPrismIdTargetProxy_listSupportedTargetIds(HandleRef jarg1);

        /// <summary>
        /// Sets the id from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismIdTargetProxy_setTargetId")]
        public static extern void IPrismIdTargetProxy_setTargetId(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Called by the IPrismLongRangeTargetProxy constructor on its raw pointer before the base
        /// constructor stores the result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismLongRangeTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrismLongRangeTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Called by the IPrismTargetProxy constructor to convert its pointer for ITargetProxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrismTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Called by the IPrismWithSizeTargetProxy constructor; the derived pointer is kept
        /// separately for the size calls.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismWithSizeTargetProxy_SWIGUpcast")]
        public static extern IntPtr IPrismWithSizeTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Used by getTargetSize, which checks ExceptionState before trusting this double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismWithSizeTargetProxy_getTargetSize")]
        public static extern double IPrismWithSizeTargetProxy_getTargetSize(HandleRef jarg1);

        /// <summary>
        /// Used by setTargetSize; the double is not checked before it is passed on.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IPrismWithSizeTargetProxy_setTargetSize")]
        public static extern void IPrismWithSizeTargetProxy_setTargetSize(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Channel as int; this interface's exports are PascalCase (GetChannel, SetChannel).
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_GetChannel")]
        public static extern int IRadioConfigurationTSProxy_GetChannel(HandleRef jarg1);

        /// <summary>
        /// Channel upper limit as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_GetChannelMax")]
        public static extern int IRadioConfigurationTSProxy_GetChannelMax(HandleRef jarg1);

        /// <summary>
        /// Channel lower limit as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_GetChannelMin")]
        public static extern int IRadioConfigurationTSProxy_GetChannelMin(HandleRef jarg1);

        /// <summary>
        /// Network id as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_GetNetworkId")]
        public static extern int IRadioConfigurationTSProxy_GetNetworkId(HandleRef jarg1);

        /// <summary>
        /// Network id upper limit as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_GetNetworkIdMax")]
        public static extern int IRadioConfigurationTSProxy_GetNetworkIdMax(HandleRef jarg1);

        /// <summary>
        /// Network id lower limit as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_GetNetworkIdMin")]
        public static extern int IRadioConfigurationTSProxy_GetNetworkIdMin(HandleRef jarg1);

        /// <summary>
        /// Radio mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_GetRadioMode")]
        public static extern int IRadioConfigurationTSProxy_GetRadioMode(HandleRef jarg1);

        /// <summary>
        /// Sets channel from an int; the GetChannelMin and GetChannelMax getters are not applied
        /// here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_SetChannel")]
        public static extern void IRadioConfigurationTSProxy_SetChannel(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Sets network id from an int, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRadioConfigurationTSProxy_SetNetworkId")]
        public static extern void IRadioConfigurationTSProxy_SetNetworkId(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the reflective foil sticker target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IReflectiveFoilStickerTargetProxy_SWIGUpcast")]
        public static extern IntPtr IReflectiveFoilStickerTargetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRuntimeInfoProxy_SWIGUpcast")]
        public static extern IntPtr IRuntimeInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for runtime-left info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IRuntimeLeftInfoProxy_SWIGUpcast")]
        public static extern IntPtr IRuntimeLeftInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Registers the search observations callback; the delegate must outlive its registration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchObservationsListenerProxy_director_connect")]
        public static extern void ISearchObservationsListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchObservationsListenerProxy.SwigDelegateISearchObservationsListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a search event handle to the listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchObservationsListenerProxy_observationSearch")]
        public static extern void ISearchObservationsListenerProxy_observationSearch(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the absolute-angle search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterAbsoluteAnglesProxy_SWIGUpcast")]
        public static extern IntPtr ISearchParameterAbsoluteAnglesProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal start angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterAbsoluteAnglesProxy_getHorizontalStartAngle")]
        public static extern double ISearchParameterAbsoluteAnglesProxy_getHorizontalStartAngle(HandleRef jarg1);

        /// <summary>
        /// Horizontal stop angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterAbsoluteAnglesProxy_getHorizontalStopAngle")]
        public static extern double ISearchParameterAbsoluteAnglesProxy_getHorizontalStopAngle(HandleRef jarg1);

        /// <summary>
        /// Vertical angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterAbsoluteAnglesProxy_getVerticalAngle")]
        public static extern double ISearchParameterAbsoluteAnglesProxy_getVerticalAngle(HandleRef jarg1);

        /// <summary>
        /// Sets horizontal start as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterAbsoluteAnglesProxy_setHorizontalStartAngle")]
        public static extern void ISearchParameterAbsoluteAnglesProxy_setHorizontalStartAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets horizontal stop as a double; nothing here orders it against the start.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterAbsoluteAnglesProxy_setHorizontalStopAngle")]
        public static extern void ISearchParameterAbsoluteAnglesProxy_setHorizontalStopAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets vertical angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterAbsoluteAnglesProxy_setVerticalAngle")]
        public static extern void ISearchParameterAbsoluteAnglesProxy_setVerticalAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Upcast for the horizontal-angle search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterHorizontalAngleProxy_SWIGUpcast")]
        public static extern IntPtr ISearchParameterHorizontalAngleProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterHorizontalAngleProxy_getHorizontalAngle")]
        public static extern double ISearchParameterHorizontalAngleProxy_getHorizontalAngle(HandleRef jarg1);

        /// <summary>
        /// Upper bound as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterHorizontalAngleProxy_getHorizontalAngleMaximum")]
        public static extern double ISearchParameterHorizontalAngleProxy_getHorizontalAngleMaximum(HandleRef jarg1);

        /// <summary>
        /// Lower bound as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterHorizontalAngleProxy_getHorizontalAngleMinimum")]
        public static extern double ISearchParameterHorizontalAngleProxy_getHorizontalAngleMinimum(HandleRef jarg1);

        /// <summary>
        /// Sets the angle without comparing it to the bound getters here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterHorizontalAngleProxy_setHorizontalAngle")]
        public static extern void ISearchParameterHorizontalAngleProxy_setHorizontalAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Upcast for the mode search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterModeProxy_SWIGUpcast")]
        public static extern IntPtr ISearchParameterModeProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Search mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterModeProxy_getSearchMode")]
        public static extern int ISearchParameterModeProxy_getSearchMode(HandleRef jarg1);

        /// <summary>
        /// Sets search mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterModeProxy_setSearchMode")]
        public static extern void ISearchParameterModeProxy_setSearchMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the absolute-angle form of a parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterProxy_getSearchParameterAbsoluteAngles")]
        public static extern IntPtr ISearchParameterProxy_getSearchParameterAbsoluteAngles(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the horizontal-angle form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterProxy_getSearchParameterHorizontalAngle")]
        public static extern IntPtr ISearchParameterProxy_getSearchParameterHorizontalAngle(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the mode form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterProxy_getSearchParameterMode")]
        public static extern IntPtr ISearchParameterProxy_getSearchParameterMode(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the relative-angle form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterProxy_getSearchParameterRelativeAngles")]
        public static extern IntPtr ISearchParameterProxy_getSearchParameterRelativeAngles(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the target-mode form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterProxy_getSearchParameterTargetMode")]
        public static extern IntPtr ISearchParameterProxy_getSearchParameterTargetMode(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterProxy_getSearchParameterType")]
        public static extern int ISearchParameterProxy_getSearchParameterType(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the view form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterProxy_getSearchParameterView")]
        public static extern IntPtr ISearchParameterProxy_getSearchParameterView(HandleRef jarg1);

        /// <summary>
        /// Upcast for the relative-angle search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_SWIGUpcast")]
        public static extern IntPtr ISearchParameterRelativeAnglesProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_getHorizontalAngle")]
        public static extern double ISearchParameterRelativeAnglesProxy_getHorizontalAngle(HandleRef jarg1);

        /// <summary>
        /// Horizontal upper bound.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_getHorizontalAngleMaximum")]
        public static extern double ISearchParameterRelativeAnglesProxy_getHorizontalAngleMaximum(HandleRef jarg1);

        /// <summary>
        /// Horizontal lower bound.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_getHorizontalAngleMinimum")]
        public static extern double ISearchParameterRelativeAnglesProxy_getHorizontalAngleMinimum(HandleRef jarg1);

        /// <summary>
        /// Vertical angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_getVerticalAngle")]
        public static extern double ISearchParameterRelativeAnglesProxy_getVerticalAngle(HandleRef jarg1);

        /// <summary>
        /// Vertical upper bound.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_getVerticalAngleMaximum")]
        public static extern double ISearchParameterRelativeAnglesProxy_getVerticalAngleMaximum(HandleRef jarg1);

        /// <summary>
        /// Vertical lower bound.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_getVerticalAngleMinimum")]
        public static extern double ISearchParameterRelativeAnglesProxy_getVerticalAngleMinimum(HandleRef jarg1);

        /// <summary>
        /// Sets horizontal angle, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_setHorizontalAngle")]
        public static extern void ISearchParameterRelativeAnglesProxy_setHorizontalAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets vertical angle, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterRelativeAnglesProxy_setVerticalAngle")]
        public static extern void ISearchParameterRelativeAnglesProxy_setVerticalAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Upcast for the target-mode search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterTargetModeProxy_SWIGUpcast")]
        public static extern IntPtr ISearchParameterTargetModeProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Target mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterTargetModeProxy_getTargetMode")]
        public static extern int ISearchParameterTargetModeProxy_getTargetMode(HandleRef jarg1);

        /// <summary>
        /// Sets target mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterTargetModeProxy_setTargetMode")]
        public static extern void ISearchParameterTargetModeProxy_setTargetMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the view search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterView_SWIGUpcast")]
        public static extern IntPtr ISearchParameterView_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Search view as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterView_getSearchView")]
        public static extern int ISearchParameterView_getSearchView(HandleRef jarg1);

        /// <summary>
        /// Sets search view from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchParameterView_setSearchView")]
        public static extern void ISearchParameterView_setSearchView(HandleRef jarg1, int jarg2);

        /// <summary>
        /// The export drops the Proxy suffix (ISearchProgressListener) while the delegate type
        /// lives in ISearchProgressListenerProxy; the delegate must stay referenced while
        /// registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchProgressListener_director_connect")]
        public static extern void ISearchProgressListener_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchProgressListenerProxy.SwigDelegateISearchProgressListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a progress event handle; the export is likewise named without Proxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchProgressListener_searchProgressChanged")]
        public static extern void ISearchProgressListener_searchProgressChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Export without the Proxy suffix; the delegate type comes from
        /// ISearchStateChangedListenerProxy and must be kept alive on the managed side.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchStateChangedListener_director_connect")]
        public static extern void ISearchStateChangedListener_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ISearchStateChangedListenerProxy.SwigDelegateISearchStateChangedListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a search state event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISearchStateChangedListener_searchStateChanged")]
        public static extern void ISearchStateChangedListener_searchStateChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to high-power laser runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceInfoProxy_getLaserHighPowerRuntimeInfo")]
        public static extern IntPtr IServiceInfoProxy_getLaserHighPowerRuntimeInfo(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to low-power laser runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceInfoProxy_getLaserLowPowerRuntimeInfo")]
        public static extern IntPtr IServiceInfoProxy_getLaserLowPowerRuntimeInfo(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to laser-needs-service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceInfoProxy_getLaserNeedsServiceInfo")]
        public static extern IntPtr IServiceInfoProxy_getLaserNeedsServiceInfo(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to next service date info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceInfoProxy_getNextServiceDateInfo")]
        public static extern IntPtr IServiceInfoProxy_getNextServiceDateInfo(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceInfoProxy_getRuntimeInfo")]
        public static extern IntPtr IServiceInfoProxy_getRuntimeInfo(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to runtime-left info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceInfoProxy_getRuntimeLeftInfo")]
        public static extern IntPtr IServiceInfoProxy_getRuntimeLeftInfo(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to service-required info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceInfoProxy_getServiceRequiredInfo")]
        public static extern IntPtr IServiceInfoProxy_getServiceRequiredInfo(HandleRef jarg1);

        /// <summary>
        /// Upcast for service-required info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IServiceRequiredInfoProxy_SWIGUpcast")]
        public static extern IntPtr IServiceRequiredInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast for the beta communication quality interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiCommunicationQualityBetaProxy_SWIGUpcast")]
        public static extern IntPtr ISsiCommunicationQualityBetaProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Registers a listener by handle; the HandleRef keeps the listener wrapper alive only
        /// during this call, so the caller must keep it referenced while registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiCommunicationQualityBetaProxy_addLinkQualityListener")]
        public static extern void ISsiCommunicationQualityBetaProxy_addLinkQualityListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Passes a double to the quality check, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiCommunicationQualityBetaProxy_checkCommunicationQuality")]
        public static extern void ISsiCommunicationQualityBetaProxy_checkCommunicationQuality(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiCommunicationQualityBetaProxy_getSsiCommunicationQualityBeta")]
        public static extern IntPtr ISsiCommunicationQualityBetaProxy_getSsiCommunicationQualityBeta(HandleRef jarg1);

        /// <summary>
        /// Unregisters by handle, which should be the same listener handle that was added.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiCommunicationQualityBetaProxy_removeLinkQualityListener")]
        public static extern void ISsiCommunicationQualityBetaProxy_removeLinkQualityListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the beta display interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_SWIGUpcast")]
        public static extern IntPtr ISsiDisplayBetaProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Clears the display; takes only the interface handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_clearDisplay")]
        public static extern void ISsiDisplayBetaProxy_clearDisplay(HandleRef jarg1);

        /// <summary>
        /// Element type as int, returning a raw pointer to the new element for the caller to wrap.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_createDisplayElement")]
        public static extern IntPtr ISsiDisplayBetaProxy_createDisplayElement(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the default button listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_getDefaultButtonListener")]
        public static extern IntPtr ISsiDisplayBetaProxy_getDefaultButtonListener(HandleRef jarg1);

        /// <summary>
        /// One-byte bool getter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_getIllumination")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiDisplayBetaProxy_getIllumination(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_getSsiDisplayBeta")]
        public static extern IntPtr ISsiDisplayBetaProxy_getSsiDisplayBeta(HandleRef jarg1);

        /// <summary>
        /// isSupported overload __SWIG_0 taking an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_isSupported__SWIG_0")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiDisplayBetaProxy_isSupported__SWIG_0(HandleRef jarg1, int jarg2);

        /// <summary>
        /// isSupported overload __SWIG_1, with the same managed signature as __SWIG_0; only the
        /// export suffix tells the two apart.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_isSupported__SWIG_1")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiDisplayBetaProxy_isSupported__SWIG_1(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the ButtonTypeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_listSupportedButtonTypes")]
        public static extern IntPtr ISsiDisplayBetaProxy_listSupportedButtonTypes(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to a vector read through the DisplayElementTypeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_listSupportedElementTypes")]
        public static extern IntPtr ISsiDisplayBetaProxy_listSupportedElementTypes(HandleRef jarg1);

        /// <summary>
        /// Sets the button listener by handle; the listener wrapper must stay referenced on the
        /// managed side while native code may call it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_setButtonListener")]
        public static extern void ISsiDisplayBetaProxy_setButtonListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// One-byte bool setter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_setIllumination")]
        public static extern void ISsiDisplayBetaProxy_setIllumination(HandleRef jarg1, [MarshalAs(UnmanagedType.U1)] bool jarg2);

        /// <summary>
        /// Sends a vector handle of elements, such as a DisplayElementVector, to the display.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiDisplayBetaProxy_updateDisplay")]
        public static extern void ISsiDisplayBetaProxy_updateDisplay(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Changes face with only the interface handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiFaceProxy_changeFace")]
        public static extern void ISsiFaceProxy_changeFace(HandleRef jarg1);

        /// <summary>
        /// Face as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiFaceProxy_getFace")]
        public static extern int ISsiFaceProxy_getFace(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiFaceProxy_getSsiFace")]
        public static extern IntPtr ISsiFaceProxy_getSsiFace(HandleRef jarg1);

        /// <summary>
        /// Face as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiFaceProxy_isInstrumentFaceSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiFaceProxy_isInstrumentFaceSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the InstrumentFaceVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiFaceProxy_listSupportedInstrumentFaces")]
        public static extern IntPtr ISsiFaceProxy_listSupportedInstrumentFaces(HandleRef jarg1);

        /// <summary>
        /// Offset as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiHorizontalAngleAdjustmentProxy_getHorizontalAngleOffset")]
        public static extern double ISsiHorizontalAngleAdjustmentProxy_getHorizontalAngleOffset(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiHorizontalAngleAdjustmentProxy_getSsiHorizontalAngleAdjustment")]
        public static extern IntPtr ISsiHorizontalAngleAdjustmentProxy_getSsiHorizontalAngleAdjustment(HandleRef jarg1);

        /// <summary>
        /// Sets the offset as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiHorizontalAngleAdjustmentProxy_setHorizontalAngleOffset")]
        public static extern void ISsiHorizontalAngleAdjustmentProxy_setHorizontalAngleOffset(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Adds a listener by handle; registration outlives this call, so the caller keeps the
        /// listener wrapper referenced.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_addIdleAnglesChangedListener")]
        public static extern void ISsiIdleAnglesProxy_addIdleAnglesChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Adds a streaming-state listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_addStreamingStateChangedListener")]
        public static extern void ISsiIdleAnglesProxy_addStreamingStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to the idle angles.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_getIdleAngles")]
        public static extern IntPtr ISsiIdleAnglesProxy_getIdleAngles(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_getSsiIdleAngles")]
        public static extern IntPtr ISsiIdleAnglesProxy_getSsiIdleAngles(HandleRef jarg1);

        /// <summary>
        /// Streaming state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_getStreamingState")]
        public static extern int ISsiIdleAnglesProxy_getStreamingState(HandleRef jarg1);

        /// <summary>
        /// Removes the angles listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_removeIdleAnglesChangedListener")]
        public static extern void ISsiIdleAnglesProxy_removeIdleAnglesChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes the streaming-state listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_removeStreamingStateChangedListener")]
        public static extern void ISsiIdleAnglesProxy_removeStreamingStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Starts streaming; handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_startStreamingIdleAngles")]
        public static extern void ISsiIdleAnglesProxy_startStreamingIdleAngles(HandleRef jarg1);

        /// <summary>
        /// Stops streaming; handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiIdleAnglesProxy_stopStreamingIdleAngles")]
        public static extern void ISsiIdleAnglesProxy_stopStreamingIdleAngles(HandleRef jarg1);

        /// <summary>
        /// Adds a turning-state listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_addTurningStateChangedListener")]
        public static extern void ISsiJoystickProxy_addTurningStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Turn type as int, returning a raw pointer to the new turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_createTurn")]
        public static extern IntPtr ISsiJoystickProxy_createTurn(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_getSsiJoystick")]
        public static extern IntPtr ISsiJoystickProxy_getSsiJoystick(HandleRef jarg1);

        /// <summary>
        /// Turning state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_getTurningState")]
        public static extern int ISsiJoystickProxy_getTurningState(HandleRef jarg1);

        /// <summary>
        /// Turn type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_isTurnTypeSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiJoystickProxy_isTurnTypeSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the JoystickTurnTypeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_listSupportedTurnTypes")]
        public static extern IntPtr ISsiJoystickProxy_listSupportedTurnTypes(HandleRef jarg1);

        /// <summary>
        /// Removes the turning-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_removeTurningStateChangedListener")]
        public static extern void ISsiJoystickProxy_removeTurningStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Starts the joystick with a turn handle, which is kept alive for this call only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_startJoystick")]
        public static extern void ISsiJoystickProxy_startJoystick(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Stops the joystick.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiJoystickProxy_stopJoystick")]
        public static extern void ISsiJoystickProxy_stopJoystick(HandleRef jarg1);

        /// <summary>
        /// Upcast for the laser plummet.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiLaserPlummetProxy_SWIGUpcast")]
        public static extern IntPtr ISsiLaserPlummetProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Brightness as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiLaserPlummetProxy_getBrightness")]
        public static extern int ISsiLaserPlummetProxy_getBrightness(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiLaserPlummetProxy_getSsiLaserPlummet")]
        public static extern IntPtr ISsiLaserPlummetProxy_getSsiLaserPlummet(HandleRef jarg1);

        /// <summary>
        /// Sets brightness from an int, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiLaserPlummetProxy_setBrightness")]
        public static extern void ISsiLaserPlummetProxy_setBrightness(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the measure-points interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_SWIGUpcast")]
        public static extern IntPtr ISsiMeasurePointsProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Adds a data listener by handle; the caller keeps it referenced while registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_addDataListener")]
        public static extern void ISsiMeasurePointsProxy_addDataListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Adds a measurement-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_addMeasurementStateChangedListener")]
        public static extern void ISsiMeasurePointsProxy_addMeasurementStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Cancels with only the interface handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_cancelMeasure")]
        public static extern void ISsiMeasurePointsProxy_cancelMeasure(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int, returning a raw pointer to the new parameter, the kind of object
        /// a MeasurementParameterVector holds.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_createMeasurementParameter")]
        public static extern IntPtr ISsiMeasurePointsProxy_createMeasurementParameter(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Measurement state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_getMeasurementState")]
        public static extern int ISsiMeasurePointsProxy_getMeasurementState(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_getSsiMeasurePoints")]
        public static extern IntPtr ISsiMeasurePointsProxy_getSsiMeasurePoints(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_isMeasurementParameterSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiMeasurePointsProxy_isMeasurementParameterSupported(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_listSupportedMeasurementParameterTypes")]
        public static extern IntPtr ISsiMeasurePointsProxy_listSupportedMeasurementParameterTypes(HandleRef jarg1);

        /// <summary>
        /// Starts a measurement with a settings handle and returns nothing, unlike
        /// ISsiMeasurementProxy_measure, which returns a pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_measure")]
        public static extern void ISsiMeasurePointsProxy_measure(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes a data listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_removeDataListener")]
        public static extern void ISsiMeasurePointsProxy_removeDataListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes a measurement-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurePointsProxy_removeMeasurementStateChangedListener")]
        public static extern void ISsiMeasurePointsProxy_removeMeasurementStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the measurement interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_SWIGUpcast")]
        public static extern IntPtr ISsiMeasurementProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Adds a measurement-state listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_addMeasurementStateChangedListener")]
        public static extern void ISsiMeasurementProxy_addMeasurementStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Cancels with the interface handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_cancelMeasure")]
        public static extern void ISsiMeasurementProxy_cancelMeasure(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int, returning a raw pointer to the new parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_createMeasurementParameter")]
        public static extern IntPtr ISsiMeasurementProxy_createMeasurementParameter(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the last data.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_getLastMeasurementData")]
        public static extern IntPtr ISsiMeasurementProxy_getLastMeasurementData(HandleRef jarg1);

        /// <summary>
        /// Measurement state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_getMeasurementState")]
        public static extern int ISsiMeasurementProxy_getMeasurementState(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_getSsiMeasurement")]
        public static extern IntPtr ISsiMeasurementProxy_getSsiMeasurement(HandleRef jarg1);

        /// <summary>
        /// Takes two ints and returns a one-byte bool; unlike the measure-points check it needs
        /// both arguments.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_isMeasurementParameterSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiMeasurementProxy_isMeasurementParameterSupported(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Measurement type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_isMeasurementTypeSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiMeasurementProxy_isMeasurementTypeSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a parameter type vector for the int given in jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_listSupportedMeasurementParameterTypes")]
        public static extern IntPtr ISsiMeasurementProxy_listSupportedMeasurementParameterTypes(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the MeasurementTypeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_listSupportedMeasurementTypes")]
        public static extern IntPtr ISsiMeasurementProxy_listSupportedMeasurementTypes(HandleRef jarg1);

        /// <summary>
        /// Takes a settings handle, such as one from MeasurementSettingsProxy.GetCPtr, and returns
        /// a raw pointer the caller wraps.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_measure")]
        public static extern IntPtr ISsiMeasurementProxy_measure(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes a measurement-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMeasurementProxy_removeMeasurementStateChangedListener")]
        public static extern void ISsiMeasurementProxy_removeMeasurementStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the multi-target search interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_SWIGUpcast")]
        public static extern IntPtr ISsiMultiTargetSearchProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Adds an observations listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_addSearchObservationsListener")]
        public static extern void ISsiMultiTargetSearchProxy_addSearchObservationsListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Adds a progress listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_addSearchProgressListener")]
        public static extern void ISsiMultiTargetSearchProxy_addSearchProgressListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Adds a state listener by handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_addSearchStateChangedListener")]
        public static extern void ISsiMultiTargetSearchProxy_addSearchStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Cancels with the interface handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_cancelSearch")]
        public static extern void ISsiMultiTargetSearchProxy_cancelSearch(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int, returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_createParameter")]
        public static extern IntPtr ISsiMultiTargetSearchProxy_createParameter(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Search state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_getSearchState")]
        public static extern int ISsiMultiTargetSearchProxy_getSearchState(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_getSsiMultiTargetSearch")]
        public static extern IntPtr ISsiMultiTargetSearchProxy_getSsiMultiTargetSearch(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_isSearchParameterSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiMultiTargetSearchProxy_isSearchParameterSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_listSupportedSearchParameterTypes")]
        public static extern IntPtr ISsiMultiTargetSearchProxy_listSupportedSearchParameterTypes(HandleRef jarg1);

        /// <summary>
        /// Removes the observations listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_removeSearchObservationsListener")]
        public static extern void ISsiMultiTargetSearchProxy_removeSearchObservationsListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes the progress listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_removeSearchProgressListener")]
        public static extern void ISsiMultiTargetSearchProxy_removeSearchProgressListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes the state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_removeSearchStateChangedListener")]
        public static extern void ISsiMultiTargetSearchProxy_removeSearchStateChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Starts a search with a parameter handle, kept alive for this call only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiMultiTargetSearchProxy_search")]
        public static extern void ISsiMultiTargetSearchProxy_search(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the Ppm correction parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiPpmCorrectionParameterProxy_SWIGUpcast")]
        public static extern IntPtr ISsiPpmCorrectionParameterProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Carrier wavelength as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiPpmCorrectionParameterProxy_getCarrierWaveLength")]
        public static extern double ISsiPpmCorrectionParameterProxy_getCarrierWaveLength(HandleRef jarg1);

        /// <summary>
        /// Refractive index as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiPpmCorrectionParameterProxy_getRefractiveIndex")]
        public static extern double ISsiPpmCorrectionParameterProxy_getRefractiveIndex(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiPpmCorrectionParameterProxy_getSsiPpmCorrectionParameter")]
        public static extern IntPtr ISsiPpmCorrectionParameterProxy_getSsiPpmCorrectionParameter(HandleRef jarg1);

        /// <summary>
        /// Upcast for the pressure interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiPressureProxy_SWIGUpcast")]
        public static extern IntPtr ISsiPressureProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Pressure as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiPressureProxy_getPressure")]
        public static extern double ISsiPressureProxy_getPressure(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiPressureProxy_getSsiPressure")]
        public static extern IntPtr ISsiPressureProxy_getSsiPressure(HandleRef jarg1);

        /// <summary>
        /// Upcast for the radio configuration interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiRadioConfigurationTSProxy_SWIGUpcast")]
        public static extern IntPtr ISsiRadioConfigurationTSProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Radio mode as int, returning a raw pointer to a new configuration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiRadioConfigurationTSProxy_createRadioConfiguration")]
        public static extern IntPtr ISsiRadioConfigurationTSProxy_createRadioConfiguration(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the current configuration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiRadioConfigurationTSProxy_getRadioConfiguration")]
        public static extern IntPtr ISsiRadioConfigurationTSProxy_getRadioConfiguration(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiRadioConfigurationTSProxy_getSsiRadioConfiguration")]
        public static extern IntPtr ISsiRadioConfigurationTSProxy_getSsiRadioConfiguration(HandleRef jarg1);

        /// <summary>
        /// Radio mode as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiRadioConfigurationTSProxy_isSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiRadioConfigurationTSProxy_isSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the RadioModeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiRadioConfigurationTSProxy_listSupportedRadioModes")]
        public static extern IntPtr ISsiRadioConfigurationTSProxy_listSupportedRadioModes(HandleRef jarg1);

        /// <summary>
        /// Applies a configuration handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiRadioConfigurationTSProxy_setRadioConfiguration")]
        public static extern void ISsiRadioConfigurationTSProxy_setRadioConfiguration(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the reticle interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiReticleProxy_SWIGUpcast")]
        public static extern IntPtr ISsiReticleProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Brightness as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiReticleProxy_getReticleBrightness")]
        public static extern int ISsiReticleProxy_getReticleBrightness(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiReticleProxy_getSsiReticle")]
        public static extern IntPtr ISsiReticleProxy_getSsiReticle(HandleRef jarg1);

        /// <summary>
        /// Sets brightness from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiReticleProxy_setReticleBrightness")]
        public static extern void ISsiReticleProxy_setReticleBrightness(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the search interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_SWIGUpcast")]
        public static extern IntPtr ISsiSearchProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Adds a state listener; the __SWIG_0 suffix marks one overload of the native method.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_addSearchStateChangedListener__SWIG_0")]
        public static extern void ISsiSearchProxy_addSearchStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Cancels with the interface handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_cancelSearch")]
        public static extern void ISsiSearchProxy_cancelSearch(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int, returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_createParameter")]
        public static extern IntPtr ISsiSearchProxy_createParameter(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Search state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_getSearchState")]
        public static extern int ISsiSearchProxy_getSearchState(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_getSsiSearch")]
        public static extern IntPtr ISsiSearchProxy_getSsiSearch(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int in, one-byte bool out; overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_isParameterSupported__SWIG_0")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiSearchProxy_isParameterSupported__SWIG_0(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Takes a target handle rather than an int, returning a one-byte bool.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_isTargetSupported__SWIG_0")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiSearchProxy_isTargetSupported__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to a parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_listSupportedParameterTypes")]
        public static extern IntPtr ISsiSearchProxy_listSupportedParameterTypes(HandleRef jarg1);

        /// <summary>
        /// Removes the state listener, overload __SWIG_0 like the matching add.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_removeSearchStateChangedListener__SWIG_0")]
        public static extern void ISsiSearchProxy_removeSearchStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Starts a search with a parameter handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiSearchProxy_search")]
        public static extern void ISsiSearchProxy_search(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the service info interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServiceInfoProxy_SWIGUpcast")]
        public static extern IntPtr ISsiServiceInfoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Int selector in, raw pointer to the info out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServiceInfoProxy_getInfo")]
        public static extern IntPtr ISsiServiceInfoProxy_getInfo(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServiceInfoProxy_getSsiServiceInfo")]
        public static extern IntPtr ISsiServiceInfoProxy_getSsiServiceInfo(HandleRef jarg1);

        /// <summary>
        /// Upcast for the servo focus interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoFocusProxy_SWIGUpcast")]
        public static extern IntPtr ISsiServoFocusProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// PascalCase export SetFocusDistance taking a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoFocusProxy_SetFocusDistance")]
        public static extern void ISsiServoFocusProxy_SetFocusDistance(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoFocusProxy_getSsiServoFocus")]
        public static extern IntPtr ISsiServoFocusProxy_getSsiServoFocus(HandleRef jarg1);

        /// <summary>
        /// Upcast for the servo interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_SWIGUpcast")]
        public static extern IntPtr ISsiServoProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Adds a turn-to state listener, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_addTurnToStateChangedListener__SWIG_0")]
        public static extern void ISsiServoProxy_addTurnToStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Cancels a turn-to with the handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_cancelTurnTo")]
        public static extern void ISsiServoProxy_cancelTurnTo(HandleRef jarg1);

        /// <summary>
        /// Feature type as int, returning a raw pointer to a new feature.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_createTurnToFeature")]
        public static extern IntPtr ISsiServoProxy_createTurnToFeature(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Parameter type as int, returning a raw pointer to a new parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_createTurnToParameter")]
        public static extern IntPtr ISsiServoProxy_createTurnToParameter(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_getSsiServo")]
        public static extern IntPtr ISsiServoProxy_getSsiServo(HandleRef jarg1);

        /// <summary>
        /// Turn-to state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_getTurnToState")]
        public static extern int ISsiServoProxy_getTurnToState(HandleRef jarg1);

        /// <summary>
        /// Two ints in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_isTurnToFeatureSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiServoProxy_isTurnToFeatureSupported(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Parameter type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_isTurnToParameterSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiServoProxy_isTurnToParameterSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// An int in, raw pointer to a feature type vector out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_listSupportedTurnToFeatureTypes")]
        public static extern IntPtr ISsiServoProxy_listSupportedTurnToFeatureTypes(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_listSupportedTurnToParameterTypes")]
        public static extern IntPtr ISsiServoProxy_listSupportedTurnToParameterTypes(HandleRef jarg1);

        /// <summary>
        /// Removes the turn-to state listener, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_removeTurnToStateChangedListener__SWIG_0")]
        public static extern void ISsiServoProxy_removeTurnToStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// turnTo overload __SWIG_0 taking one handle; __SWIG_1 has the same managed signature, so
        /// the export name alone decides which native overload runs.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_turnTo__SWIG_0")]
        public static extern void ISsiServoProxy_turnTo__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// turnTo overload __SWIG_1, also one handle; choosing the wrong one would compile without
        /// complaint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiServoProxy_turnTo__SWIG_1")]
        public static extern void ISsiServoProxy_turnTo__SWIG_1(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Light type as int, returning a raw pointer to a new configuration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiStatusLightProxy_createStatusLightConfiguration")]
        public static extern IntPtr ISsiStatusLightProxy_createStatusLightConfiguration(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiStatusLightProxy_getSsiStatusLight")]
        public static extern IntPtr ISsiStatusLightProxy_getSsiStatusLight(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the current configuration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiStatusLightProxy_getStatusLightConfiguration")]
        public static extern IntPtr ISsiStatusLightProxy_getStatusLightConfiguration(HandleRef jarg1);

        /// <summary>
        /// Light type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiStatusLightProxy_isSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiStatusLightProxy_isSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the StatusLightTypeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiStatusLightProxy_listSupportedStatusLightTypes")]
        public static extern IntPtr ISsiStatusLightProxy_listSupportedStatusLightTypes(HandleRef jarg1);

        /// <summary>
        /// Applies a configuration handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiStatusLightProxy_setStatusLightConfiguration")]
        public static extern void ISsiStatusLightProxy_setStatusLightConfiguration(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to the aiming interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetAimingProxy_getTargetAiming")]
        public static extern IntPtr ISsiTargetAimingProxy_getTargetAiming(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int, returning a raw pointer to that parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetAimingProxy_getTargetAimingParameter")]
        public static extern IntPtr ISsiTargetAimingProxy_getTargetAimingParameter(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Parameter type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetAimingProxy_isSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTargetAimingProxy_isSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the TargetAimingParameterTypeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetAimingProxy_listSupportedParameterTypes")]
        public static extern IntPtr ISsiTargetAimingProxy_listSupportedParameterTypes(HandleRef jarg1);

        /// <summary>
        /// Applies a parameter handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetAimingProxy_setTargetAimingParameter")]
        public static extern void ISsiTargetAimingProxy_setTargetAimingParameter(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to the id scanning interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetIdScanningProxy_getTargetIdScanning")]
        public static extern IntPtr ISsiTargetIdScanningProxy_getTargetIdScanning(HandleRef jarg1);

        /// <summary>
        /// Scans and returns an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetIdScanningProxy_scanTargetId")]
        public static extern int ISsiTargetIdScanningProxy_scanTargetId(HandleRef jarg1);

        /// <summary>
        /// Adds a target-changed listener by handle; the caller keeps it referenced while
        /// registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_addTargetChangedListener")]
        public static extern void ISsiTargetsProxy_addTargetChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Target type as int, returning a raw pointer to a new target whose wrapper can then go
        /// through the upcasts above.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_createTarget")]
        public static extern IntPtr ISsiTargetsProxy_createTarget(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to the current target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_getCurrentTarget")]
        public static extern IntPtr ISsiTargetsProxy_getCurrentTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the targets interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_getSsiTargets")]
        public static extern IntPtr ISsiTargetsProxy_getSsiTargets(HandleRef jarg1);

        /// <summary>
        /// Target type as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_isTargetSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTargetsProxy_isTargetSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the TargetTypeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_listSupportedTargetTypes")]
        public static extern IntPtr ISsiTargetsProxy_listSupportedTargetTypes(HandleRef jarg1);

        /// <summary>
        /// Removes the target-changed listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_removeTargetChangedListener")]
        public static extern void ISsiTargetsProxy_removeTargetChangedListener(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Applies a target handle, such as an ITargetProxy wrapper's.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTargetsProxy_setTarget")]
        public static extern void ISsiTargetsProxy_setTarget(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to the temperature interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTemperatureProxy_getSsiTemperature")]
        public static extern IntPtr ISsiTemperatureProxy_getSsiTemperature(HandleRef jarg1);

        /// <summary>
        /// Temperature as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTemperatureProxy_getTemperature")]
        public static extern double ISsiTemperatureProxy_getTemperature(HandleRef jarg1);

        /// <summary>
        /// Upcast for the tilt compensator.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltCompensatorProxy_SWIGUpcast")]
        public static extern IntPtr ISsiTiltCompensatorProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// One-byte bool getter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltCompensatorProxy_getEnabled")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTiltCompensatorProxy_getEnabled(HandleRef jarg1);

        /// <summary>
        /// One-byte bool setter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltCompensatorProxy_setEnabled")]
        public static extern void ISsiTiltCompensatorProxy_setEnabled(HandleRef jarg1, [MarshalAs(UnmanagedType.U1)] bool jarg2);

        /// <summary>
        /// Upcast for the tilt interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_SWIGUpcast")]
        public static extern IntPtr ISsiTiltProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Adds a streaming-state listener; this overload carries the suffix __SWIG_4, not
        /// __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_addStreamingStateChangedListener__SWIG_4")]
        public static extern void ISsiTiltProxy_addStreamingStateChangedListener__SWIG_4(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Adds a tilt-changed listener, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_addTiltChangedListener__SWIG_0")]
        public static extern void ISsiTiltProxy_addTiltChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Adds a tilt-state listener, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_addTiltStateChangedListener__SWIG_0")]
        public static extern void ISsiTiltProxy_addTiltStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Streaming state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_getStreamingState")]
        public static extern int ISsiTiltProxy_getStreamingState(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the current tilt.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_getTilt")]
        public static extern IntPtr ISsiTiltProxy_getTilt(HandleRef jarg1);

        /// <summary>
        /// Tilt state as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_isTiltStateSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTiltProxy_isTiltStateSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the TiltStateVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_listSupportedTiltStates")]
        public static extern IntPtr ISsiTiltProxy_listSupportedTiltStates(HandleRef jarg1);

        /// <summary>
        /// Removes the streaming-state listener; its __SWIG_4 suffix matches the add above.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_removeStreamingStateChangedListener__SWIG_4")]
        public static extern void ISsiTiltProxy_removeStreamingStateChangedListener__SWIG_4(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes the tilt-changed listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_removeTiltChangedListener__SWIG_0")]
        public static extern void ISsiTiltProxy_removeTiltChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes the tilt-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_removeTiltStateChangedListener__SWIG_0")]
        public static extern void ISsiTiltProxy_removeTiltStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Starts streaming; handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_startStreamingTiltValues")]
        public static extern void ISsiTiltProxy_startStreamingTiltValues(HandleRef jarg1);

        /// <summary>
        /// Stops streaming; handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTiltProxy_stopStreamingTiltValues")]
        public static extern void ISsiTiltProxy_stopStreamingTiltValues(HandleRef jarg1);

        /// <summary>
        /// Upcast for the track light.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackLightProxy_SWIGUpcast")]
        public static extern IntPtr ISsiTrackLightProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Light state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackLightProxy_getTrackLightState")]
        public static extern int ISsiTrackLightProxy_getTrackLightState(HandleRef jarg1);

        /// <summary>
        /// State as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackLightProxy_isTrackLightStateSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTrackLightProxy_isTrackLightStateSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the TrackLightStateVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackLightProxy_listSupportedTrackLightStates")]
        public static extern IntPtr ISsiTrackLightProxy_listSupportedTrackLightStates(HandleRef jarg1);

        /// <summary>
        /// Sets state from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackLightProxy_setTrackLightState")]
        public static extern void ISsiTrackLightProxy_setTrackLightState(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the tracking interface.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_SWIGUpcast")]
        public static extern IntPtr ISsiTrackingProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Adds an observations listener, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_addTrackingObservationsListener__SWIG_0")]
        public static extern void ISsiTrackingProxy_addTrackingObservationsListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Adds a state listener, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_addTrackingStateChangedListener__SWIG_0")]
        public static extern void ISsiTrackingProxy_addTrackingStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Tracking state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_getTrackingState")]
        public static extern int ISsiTrackingProxy_getTrackingState(HandleRef jarg1);

        /// <summary>
        /// Target handle in, one-byte bool out; overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_isTargetSupported__SWIG_0")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTrackingProxy_isTargetSupported__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Overload __SWIG_1 adds an int after the target handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_isTargetSupported__SWIG_1")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTrackingProxy_isTargetSupported__SWIG_1(HandleRef jarg1, HandleRef jarg2, int jarg3);

        /// <summary>
        /// Tracking mode as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_isTrackingModeSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ISsiTrackingProxy_isTrackingModeSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the TrackingModeVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_listSupportedTrackingModes")]
        public static extern IntPtr ISsiTrackingProxy_listSupportedTrackingModes(HandleRef jarg1);

        /// <summary>
        /// Removes the observations listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_removeTrackingObservationsListener__SWIG_0")]
        public static extern void ISsiTrackingProxy_removeTrackingObservationsListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes the state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_removeTrackingStateChangedListener__SWIG_0")]
        public static extern void ISsiTrackingProxy_removeTrackingStateChangedListener__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Starts tracking with no mode argument, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_startTracking__SWIG_0")]
        public static extern void ISsiTrackingProxy_startTracking__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Starts tracking with an int mode, overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_startTracking__SWIG_1")]
        public static extern void ISsiTrackingProxy_startTracking__SWIG_1(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Stops tracking; handle only.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ISsiTrackingProxy_stopTracking")]
        public static extern void ISsiTrackingProxy_stopTracking(HandleRef jarg1);

        /// <summary>
        /// Brightness as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IStatusLightConfigurationProxy_getBrightness")]
        public static extern int IStatusLightConfigurationProxy_getBrightness(HandleRef jarg1);

        /// <summary>
        /// Light state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IStatusLightConfigurationProxy_getLightState")]
        public static extern int IStatusLightConfigurationProxy_getLightState(HandleRef jarg1);

        /// <summary>
        /// Light type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IStatusLightConfigurationProxy_getLightType")]
        public static extern int IStatusLightConfigurationProxy_getLightType(HandleRef jarg1);

        /// <summary>
        /// State as int in, one-byte bool out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IStatusLightConfigurationProxy_isSupported")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IStatusLightConfigurationProxy_isSupported(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw pointer to a vector read through the StatusLightStateVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IStatusLightConfigurationProxy_listSupportedStatusLightStates")]
        public static extern IntPtr IStatusLightConfigurationProxy_listSupportedStatusLightStates(HandleRef jarg1);

        /// <summary>
        /// Sets brightness from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IStatusLightConfigurationProxy_setBrightness")]
        public static extern void IStatusLightConfigurationProxy_setBrightness(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Sets light state from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IStatusLightConfigurationProxy_setLightState")]
        public static extern void IStatusLightConfigurationProxy_setLightState(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Returns a raw pointer from clone; whether the new wrapper owns it is set by the caller's
        /// cMemoryOwn choice.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_clone")]
        public static extern IntPtr ITSObservationProxy_clone(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the angle accuracy part of an observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getAngleAccuracyObservation")]
        public static extern IntPtr ITSObservationProxy_getAngleAccuracyObservation(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the angle part.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getAngleObservation")]
        public static extern IntPtr ITSObservationProxy_getAngleObservation(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the angle precision part.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getAnglePrecisionObservation")]
        public static extern IntPtr ITSObservationProxy_getAnglePrecisionObservation(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the distance accuracy part.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getDistanceAccuracyObservation")]
        public static extern IntPtr ITSObservationProxy_getDistanceAccuracyObservation(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the distance part.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getDistanceObservation")]
        public static extern IntPtr ITSObservationProxy_getDistanceObservation(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the distance precision part.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getDistancePrecisionObservation")]
        public static extern IntPtr ITSObservationProxy_getDistancePrecisionObservation(HandleRef jarg1);

        /// <summary>
        /// Observation type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getObservationType")]
        public static extern int ITSObservationProxy_getObservationType(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the tilt part.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getTiltObservation")]
        public static extern IntPtr ITSObservationProxy_getTiltObservation(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the time part.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITSObservationProxy_getTimeObservation")]
        public static extern IntPtr ITSObservationProxy_getTimeObservation(HandleRef jarg1);

        /// <summary>
        /// Upcast for the knob speed aiming parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterKnobSpeedProxy_SWIGUpcast")]
        public static extern IntPtr ITargetAimingParameterKnobSpeedProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Knob speed mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterKnobSpeedProxy_getKnobSpeedMode")]
        public static extern int ITargetAimingParameterKnobSpeedProxy_getKnobSpeedMode(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterKnobSpeedProxy_getTargetAimingParameterType")]
        public static extern int ITargetAimingParameterKnobSpeedProxy_getTargetAimingParameterType(HandleRef jarg1);

        /// <summary>
        /// Sets knob speed mode from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterKnobSpeedProxy_setKnobSpeedMode")]
        public static extern void ITargetAimingParameterKnobSpeedProxy_setKnobSpeedMode(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Upcast for the lost-target follow time parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterLostTargetFollowTimeProxy_SWIGUpcast")]
        public static extern IntPtr ITargetAimingParameterLostTargetFollowTimeProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Follow time as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterLostTargetFollowTimeProxy_getLostTargetFollowTime")]
        public static extern double ITargetAimingParameterLostTargetFollowTimeProxy_getLostTargetFollowTime(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterLostTargetFollowTimeProxy_getTargetAimingParameterType")]
        public static extern int ITargetAimingParameterLostTargetFollowTimeProxy_getTargetAimingParameterType(HandleRef jarg1);

        /// <summary>
        /// Sets follow time as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterLostTargetFollowTimeProxy_setLostTargetFollowTime")]
        public static extern void ITargetAimingParameterLostTargetFollowTimeProxy_setLostTargetFollowTime(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Raw pointer to the knob speed form of a parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterProxy_getTargetAimingParameterKnobSpeed")]
        public static extern IntPtr ITargetAimingParameterProxy_getTargetAimingParameterKnobSpeed(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the follow time form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterProxy_getTargetAimingParameterLostTargetFollowTime")]
        public static extern IntPtr ITargetAimingParameterProxy_getTargetAimingParameterLostTargetFollowTime(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetAimingParameterProxy_getTargetAimingParameterType")]
        public static extern int ITargetAimingParameterProxy_getTargetAimingParameterType(HandleRef jarg1);

        /// <summary>
        /// Registers the target-changed callback; the delegate has to stay referenced while native
        /// code may call it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetChangedListenerProxy_director_connect")]
        public static extern void ITargetChangedListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITargetChangedListenerProxy.TargetChangedCallback jarg2);

        /// <summary>
        /// Delivers a target-changed event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetChangedListenerProxy_targetChanged")]
        public static extern void ITargetChangedListenerProxy_targetChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to this target's mini 360 form, wrapped by the caller.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getBrimeto360MiniTarget")]
        public static extern IntPtr ITargetProxy_getBrimeto360MiniTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the passive 360 form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getBrimeto360PassiveTarget")]
        public static extern IntPtr ITargetProxy_getBrimeto360PassiveTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the 360 form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getBrimeto360Target")]
        public static extern IntPtr ITargetProxy_getBrimeto360Target(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the active-track 360 form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getBrimetoActiveTrack360Target")]
        public static extern IntPtr ITargetProxy_getBrimetoActiveTrack360Target(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the machine-control form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getBrimetoMultiTrackMachineControlTarget")]
        public static extern IntPtr ITargetProxy_getBrimetoMultiTrackMachineControlTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the multi-track passive form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getBrimetoMultiTrackPassiveTarget")]
        public static extern IntPtr ITargetProxy_getBrimetoMultiTrackPassiveTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the multi-track form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getBrimetoMultiTrackTarget")]
        public static extern IntPtr ITargetProxy_getBrimetoMultiTrackTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the cateye 360 form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getCateye360DegreeTarget")]
        public static extern IntPtr ITargetProxy_getCateye360DegreeTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the cateye sticker form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getCateyeStickerTarget")]
        public static extern IntPtr ITargetProxy_getCateyeStickerTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the advanced direct reflex form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getDirectReflexAdvancedTarget")]
        public static extern IntPtr ITargetProxy_getDirectReflexAdvancedTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the high-power laser direct reflex form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getDirectReflexHighPowerLaserTarget")]
        public static extern IntPtr ITargetProxy_getDirectReflexHighPowerLaserTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the direct reflex form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getDirectReflexTarget")]
        public static extern IntPtr ITargetProxy_getDirectReflexTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the green laser form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getGreenHighPowerLaserTarget")]
        public static extern IntPtr ITargetProxy_getGreenHighPowerLaserTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the advanced laser pointer form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getLaserPointerAdvancedTarget")]
        public static extern IntPtr ITargetProxy_getLaserPointerAdvancedTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the 360 prism form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrism360DegreeTarget")]
        public static extern IntPtr ITargetProxy_getPrism360DegreeTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the advanced prism form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrismAdvancedTarget")]
        public static extern IntPtr ITargetProxy_getPrismAdvancedTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the fine-lock long-range form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrismFinelockLongRangeTarget")]
        public static extern IntPtr ITargetProxy_getPrismFinelockLongRangeTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the fine-lock form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrismFinelockTarget")]
        public static extern IntPtr ITargetProxy_getPrismFinelockTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the id prism form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrismIdTarget")]
        public static extern IntPtr ITargetProxy_getPrismIdTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the long-range prism form, the kind of object IPrismLongRangeTargetProxy
        /// wraps.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrismLongRangeTarget")]
        public static extern IntPtr ITargetProxy_getPrismLongRangeTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the prism form, as wrapped by IPrismTargetProxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrismTarget")]
        public static extern IntPtr ITargetProxy_getPrismTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the sized prism form, as wrapped by IPrismWithSizeTargetProxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getPrismWithSizeTarget")]
        public static extern IntPtr ITargetProxy_getPrismWithSizeTarget(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the reflective foil sticker form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getReflectiveFoilStickerTarget")]
        public static extern IntPtr ITargetProxy_getReflectiveFoilStickerTarget(HandleRef jarg1);

        /// <summary>
        /// Target type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITargetProxy_getTargetType")]
        public static extern int ITargetProxy_getTargetType(HandleRef jarg1);

        /// <summary>
        /// Registers the tilt-changed callback; the delegate must stay referenced while registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltChangedListenerProxy_director_connect")]
        public static extern void ITiltChangedListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITiltChangedListenerProxy.TiltChangedNativeDelegate jarg2);

        /// <summary>
        /// Delivers a tilt-changed event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltChangedListenerProxy_tiltChanged")]
        public static extern void ITiltChangedListenerProxy_tiltChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Smart-pointer upcast for the tilt compensator calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltCompensatorCalibrationProxy_SWIGSmartPtrUpcast")]
        public static extern IntPtr ITiltCompensatorCalibrationProxy_SWIGSmartPtrUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer to the calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltCompensatorCalibrationProxy_getTiltCompensatorCalibration")]
        public static extern IntPtr ITiltCompensatorCalibrationProxy_getTiltCompensatorCalibration(HandleRef jarg1);

        /// <summary>
        /// Smart-pointer upcast for the tilt observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltObservationProxy_SWIGSmartPtrUpcast")]
        public static extern IntPtr ITiltObservationProxy_SWIGSmartPtrUpcast(IntPtr jarg1);

        /// <summary>
        /// Sighting value as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltObservationProxy_getSighting")]
        public static extern double ITiltObservationProxy_getSighting(HandleRef jarg1);

        /// <summary>
        /// Trunnion value as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltObservationProxy_getTrunnion")]
        public static extern double ITiltObservationProxy_getTrunnion(HandleRef jarg1);

        /// <summary>
        /// Smart-pointer upcast for the tilt offset.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltOffsetProxy_SWIGSmartPtrUpcast")]
        public static extern IntPtr ITiltOffsetProxy_SWIGSmartPtrUpcast(IntPtr jarg1);

        /// <summary>
        /// Sighting offset as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltOffsetProxy_getSighting")]
        public static extern double ITiltOffsetProxy_getSighting(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the offset.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltOffsetProxy_getTiltOffset")]
        public static extern IntPtr ITiltOffsetProxy_getTiltOffset(HandleRef jarg1);

        /// <summary>
        /// Trunnion offset as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltOffsetProxy_getTrunnion")]
        public static extern double ITiltOffsetProxy_getTrunnion(HandleRef jarg1);

        /// <summary>
        /// Registers the tilt-state callback; the delegate must stay referenced while registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltStateChangedListenerProxy_director_connect")]
        public static extern void ITiltStateChangedListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITiltStateChangedListenerProxy.SwigDelegateITiltStateChangedListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a tilt-state event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITiltStateChangedListenerProxy_tiltStateChanged")]
        public static extern void ITiltStateChangedListenerProxy_tiltStateChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Smart-pointer upcast for the time observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITimeObservationProxy_SWIGSmartPtrUpcast")]
        public static extern IntPtr ITimeObservationProxy_SWIGSmartPtrUpcast(IntPtr jarg1);

        /// <summary>
        /// Tick count as a 64-bit long.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITimeObservationProxy_getTickCount")]
        public static extern long ITimeObservationProxy_getTickCount(HandleRef jarg1);

        /// <summary>
        /// UTC time as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITimeObservationProxy_getTimeUtc")]
        public static extern double ITimeObservationProxy_getTimeUtc(HandleRef jarg1);

        /// <summary>
        /// Upcast for the tracker collimation error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrackerCollimationErrorProxy_SWIGUpcast")]
        public static extern IntPtr ITrackerCollimationErrorProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrackerCollimationErrorProxy_getTrackerCollimationError")]
        public static extern IntPtr ITrackerCollimationErrorProxy_getTrackerCollimationError(HandleRef jarg1);

        /// <summary>
        /// Registers the tracked-observations callback; the delegate must stay referenced while
        /// registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrackingObservationsListenerProxy_director_connect")]
        public static extern void ITrackingObservationsListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITrackingObservationsListenerProxy.SwigDelegateITrackingObservationsListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a tracking observations event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrackingObservationsListenerProxy_observationTracked")]
        public static extern void ITrackingObservationsListenerProxy_observationTracked(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Registers the tracking-state callback; the delegate must stay referenced while
        /// registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrackingStateChangedListenerProxy_director_connect")]
        public static extern void ITrackingStateChangedListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITrackingStateChangedListenerProxy.SwigDelegateITrackingStateChangedListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a tracking-state event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrackingStateChangedListenerProxy_trackingStateChanged")]
        public static extern void ITrackingStateChangedListenerProxy_trackingStateChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast export without the underscore before SWIGUpcast.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrunnionAxisErrorCalibrationProxySWIGUpcast")]
        public static extern IntPtr ITrunnionAxisErrorCalibrationProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer to the calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrunnionAxisErrorCalibrationProxy_getTrunnionAxisErrorCalibration")]
        public static extern IntPtr ITrunnionAxisErrorCalibrationProxy_getTrunnionAxisErrorCalibration(HandleRef jarg1);

        /// <summary>
        /// Upcast export without the underscore before SWIGUpcast.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrunnionAxisErrorProxySWIGUpcast")]
        public static extern IntPtr ITrunnionAxisErrorProxySWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrunnionAxisErrorProxy_getAngle")]
        public static extern double ITrunnionAxisErrorProxy_getAngle(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITrunnionAxisErrorProxy_getTrunnionAxisError")]
        public static extern IntPtr ITrunnionAxisErrorProxy_getTrunnionAxisError(HandleRef jarg1);

        /// <summary>
        /// Upcast for the dual-speed turn-to feature.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureDualSpeedProxy_SWIGUpcast")]
        public static extern IntPtr ITurnToFeatureDualSpeedProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureDualSpeedProxy_getHorizontalAngleSpeed")]
        public static extern double ITurnToFeatureDualSpeedProxy_getHorizontalAngleSpeed(HandleRef jarg1);

        /// <summary>
        /// Maximum speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureDualSpeedProxy_getMaximumSpeed")]
        public static extern double ITurnToFeatureDualSpeedProxy_getMaximumSpeed(HandleRef jarg1);

        /// <summary>
        /// Vertical speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureDualSpeedProxy_getVerticalAngleSpeed")]
        public static extern double ITurnToFeatureDualSpeedProxy_getVerticalAngleSpeed(HandleRef jarg1);

        /// <summary>
        /// Sets horizontal speed with no comparison against getMaximumSpeed here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureDualSpeedProxy_setHorizontalAngleSpeed")]
        public static extern void ITurnToFeatureDualSpeedProxy_setHorizontalAngleSpeed(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets vertical speed, unchecked here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureDualSpeedProxy_setVerticalAngleSpeed")]
        public static extern void ITurnToFeatureDualSpeedProxy_setVerticalAngleSpeed(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Raw pointer to the dual-speed form of a feature.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureProxy_getTurnToFeatureDualSpeed")]
        public static extern IntPtr ITurnToFeatureProxy_getTurnToFeatureDualSpeed(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the servo focus form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureProxy_getTurnToFeatureServoFocus")]
        public static extern IntPtr ITurnToFeatureProxy_getTurnToFeatureServoFocus(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the speed form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureProxy_getTurnToFeatureSpeed")]
        public static extern IntPtr ITurnToFeatureProxy_getTurnToFeatureSpeed(HandleRef jarg1);

        /// <summary>
        /// Feature type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureProxy_getType")]
        public static extern int ITurnToFeatureProxy_getType(HandleRef jarg1);

        /// <summary>
        /// Upcast for the servo focus feature.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureServoFocusProxy_SWIGUpcast")]
        public static extern IntPtr ITurnToFeatureServoFocusProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Slope distance as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureServoFocusProxy_getSlopeDistance")]
        public static extern double ITurnToFeatureServoFocusProxy_getSlopeDistance(HandleRef jarg1);

        /// <summary>
        /// Sets slope distance as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureServoFocusProxy_setSlopeDistance")]
        public static extern void ITurnToFeatureServoFocusProxy_setSlopeDistance(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Upcast for the speed feature.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureSpeedProxy_SWIGUpcast")]
        public static extern IntPtr ITurnToFeatureSpeedProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Maximum speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureSpeedProxy_getMaximumSpeed")]
        public static extern double ITurnToFeatureSpeedProxy_getMaximumSpeed(HandleRef jarg1);

        /// <summary>
        /// Speed as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureSpeedProxy_getSpeed")]
        public static extern double ITurnToFeatureSpeedProxy_getSpeed(HandleRef jarg1);

        /// <summary>
        /// Sets speed, unchecked against the maximum here.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToFeatureSpeedProxy_setSpeed")]
        public static extern void ITurnToFeatureSpeedProxy_setSpeed(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Upcast for the angle turn-to parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterAngleProxy_SWIGUpcast")]
        public static extern IntPtr ITurnToParameterAngleProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Raw pointer to the angles.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterAngleProxy_getAngles")]
        public static extern IntPtr ITurnToParameterAngleProxy_getAngles(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterAngleProxy_getTurnToParameterType")]
        public static extern int ITurnToParameterAngleProxy_getTurnToParameterType(HandleRef jarg1);

        /// <summary>
        /// Sets angles from a handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterAngleProxy_setAngles")]
        public static extern void ITurnToParameterAngleProxy_setAngles(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Upcast for the horizontal-angle parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterHorizontalAngleProxy_SWIGUpcast")]
        public static extern IntPtr ITurnToParameterHorizontalAngleProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Horizontal angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterHorizontalAngleProxy_getHorizontalAngle")]
        public static extern double ITurnToParameterHorizontalAngleProxy_getHorizontalAngle(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterHorizontalAngleProxy_getTurnToParameterType")]
        public static extern int ITurnToParameterHorizontalAngleProxy_getTurnToParameterType(HandleRef jarg1);

        /// <summary>
        /// Sets horizontal angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterHorizontalAngleProxy_setHorizontalAngle")]
        public static extern void ITurnToParameterHorizontalAngleProxy_setHorizontalAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Raw pointer to the angle form of a parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterProxy_getTurnToParameterAngle")]
        public static extern IntPtr ITurnToParameterProxy_getTurnToParameterAngle(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the horizontal-angle form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterProxy_getTurnToParameterHorizontalAngle")]
        public static extern IntPtr ITurnToParameterProxy_getTurnToParameterHorizontalAngle(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterProxy_getTurnToParameterType")]
        public static extern int ITurnToParameterProxy_getTurnToParameterType(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the vertical-angle form.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterProxy_getTurnToParameterVerticalAngle")]
        public static extern IntPtr ITurnToParameterProxy_getTurnToParameterVerticalAngle(HandleRef jarg1);

        /// <summary>
        /// Upcast for the vertical-angle parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterVerticalAngleProxy_SWIGUpcast")]
        public static extern IntPtr ITurnToParameterVerticalAngleProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterVerticalAngleProxy_getTurnToParameterType")]
        public static extern int ITurnToParameterVerticalAngleProxy_getTurnToParameterType(HandleRef jarg1);

        /// <summary>
        /// Vertical angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterVerticalAngleProxy_getVerticalAngle")]
        public static extern double ITurnToParameterVerticalAngleProxy_getVerticalAngle(HandleRef jarg1);

        /// <summary>
        /// Sets vertical angle as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToParameterVerticalAngleProxy_setVerticalAngle")]
        public static extern void ITurnToParameterVerticalAngleProxy_setVerticalAngle(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Registers the turn-to state callback; the delegate must stay referenced while
        /// registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToStateChangedListenerProxy_director_connect")]
        public static extern void ITurnToStateChangedListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITurnToStateChangedListenerProxy.SwigDelegateITurnToStateChangedListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a turn-to state event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurnToStateChangedListenerProxy_turnToStateChanged")]
        public static extern void ITurnToStateChangedListenerProxy_turnToStateChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Registers the turning-state callback; the delegate must stay referenced while
        /// registered.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurningStateChangedListenerProxy_director_connect")]
        public static extern void ITurningStateChangedListenerProxy_director_connect(HandleRef jarg1, global::Brimeto.Ssi.DriverProxy.TotalStation.Wrapper.ITurningStateChangedListenerProxy.SwigDelegateITurningStateChangedListenerProxy_0 jarg2);

        /// <summary>
        /// Delivers a turning-state event handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ITurningStateChangedListenerProxy_onTurningStateChanged")]
        public static extern void ITurningStateChangedListenerProxy_onTurningStateChanged(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw pointer to the angles carried by the event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IdleAnglesChangedEventProxy_getAngles")]
        public static extern IntPtr IdleAnglesChangedEventProxy_getAngles(HandleRef jarg1);

        /// <summary>
        /// Appends one error handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Add")]
        public static extern void InstrumentErrorVector_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Appends every element of vector jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_AddRange")]
        public static extern void InstrumentErrorVector_AddRange(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Empties the vector in place.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Clear")]
        public static extern void InstrumentErrorVector_Clear(HandleRef jarg1);

        /// <summary>
        /// One-byte bool result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Contains")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool InstrumentErrorVector_Contains(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Start and count as ints, returning a new vector pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_GetRange")]
        public static extern IntPtr InstrumentErrorVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Int position of the handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_IndexOf")]
        public static extern int InstrumentErrorVector_IndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Inserts at int position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Insert")]
        public static extern void InstrumentErrorVector_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Inserts vector jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_InsertRange")]
        public static extern void InstrumentErrorVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Last int position of the handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_LastIndexOf")]
        public static extern int InstrumentErrorVector_LastIndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// One-byte bool result from removal.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Remove")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool InstrumentErrorVector_Remove(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes at int position.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_RemoveAt")]
        public static extern void InstrumentErrorVector_RemoveAt(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Removes a run given by two ints.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_RemoveRange")]
        public static extern void InstrumentErrorVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Element handle and int count in, new vector pointer out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Repeat")]
        public static extern IntPtr InstrumentErrorVector_Repeat(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Whole reverse, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Reverse__SWIG_0")]
        public static extern void InstrumentErrorVector_Reverse__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Ranged reverse with two ints, overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_Reverse__SWIG_1")]
        public static extern void InstrumentErrorVector_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Writes vector jarg3 into jarg1 from position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_SetRange")]
        public static extern void InstrumentErrorVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Capacity as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_capacity")]
        public static extern uint InstrumentErrorVector_capacity(HandleRef jarg1);

        /// <summary>
        /// Raw element pointer at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_getitem")]
        public static extern IntPtr InstrumentErrorVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Separate export with the same signature as getitem.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_getitemcopy")]
        public static extern IntPtr InstrumentErrorVector_getitemcopy(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Unsigned capacity request.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_reserve")]
        public static extern void InstrumentErrorVector_reserve(HandleRef jarg1, uint jarg2);

        /// <summary>
        /// Stores handle jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_setitem")]
        public static extern void InstrumentErrorVector_setitem(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Error count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentErrorVector_size")]
        public static extern uint InstrumentErrorVector_size(HandleRef jarg1);

        /// <summary>
        /// Face as int at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentFaceVector_getitem")]
        public static extern int InstrumentFaceVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Face count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InstrumentFaceVector_size")]
        public static extern uint InstrumentFaceVector_size(HandleRef jarg1);

        /// <summary>
        /// Element as int; IntVectorTS is a separate native type from IntVector, so their handles
        /// must not be mixed.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IntVectorTS_getitem")]
        public static extern int IntVectorTS_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Size of IntVectorTS as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IntVectorTS_size")]
        public static extern uint IntVectorTS_size(HandleRef jarg1);

        /// <summary>
        /// Used by IntVector's indexer only after it has checked 0 ≤ index &lt; Count, so a
        /// position that reaches here is in range for the size read just before.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IntVector_getitem")]
        public static extern int IntVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Read by IntVector.Count on every access and cast unchecked to int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_IntVector_size")]
        public static extern uint IntVector_size(HandleRef jarg1);

        /// <summary>
        /// Upcast for the invalid tracking observations exception.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InvalidTrackingObservationsExceptionProxy_SWIGUpcast")]
        public static extern IntPtr InvalidTrackingObservationsExceptionProxy_SWIGUpcast(IntPtr jarg1);

        /// <summary>
        /// One-byte bool flag.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InvalidTrackingObservationsExceptionProxy_isTargetLostOnMeasurement")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool InvalidTrackingObservationsExceptionProxy_isTargetLostOnMeasurement(HandleRef jarg1);

        /// <summary>
        /// One-byte bool flag.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InvalidTrackingObservationsExceptionProxy_isTiltOutOfRange")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool InvalidTrackingObservationsExceptionProxy_isTiltOutOfRange(HandleRef jarg1);

        /// <summary>
        /// One-byte bool flag.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InvalidTrackingObservationsExceptionProxy_isWrongTargetDistance")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool InvalidTrackingObservationsExceptionProxy_isWrongTargetDistance(HandleRef jarg1);

        /// <summary>
        /// One-byte bool flag; the export name has no is prefix, unlike its neighbours.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_InvalidTrackingObservationsExceptionProxy_multipleReflectiveObjectsDetected")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool InvalidTrackingObservationsExceptionProxy_multipleReflectiveObjectsDetected(HandleRef jarg1);

        /// <summary>
        /// Turn type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_JoystickTurnTypeVector_getitem")]
        public static extern int JoystickTurnTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Turn type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_JoystickTurnTypeVector_size")]
        public static extern uint JoystickTurnTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Knob speed mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_KnobSpeedModeVector_getitem")]
        public static extern int KnobSpeedModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Mode count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_KnobSpeedModeVector_size")]
        public static extern uint KnobSpeedModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Operation mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LaserPointerOperationModeVector_getitem")]
        public static extern int LaserPointerOperationModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Mode count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LaserPointerOperationModeVector_size")]
        public static extern uint LaserPointerOperationModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Sighting as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LevelTiltProxy_getSighting")]
        public static extern double LevelTiltProxy_getSighting(HandleRef jarg1);

        /// <summary>
        /// Tilt state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LevelTiltProxy_getTiltState")]
        public static extern int LevelTiltProxy_getTiltState(HandleRef jarg1);

        /// <summary>
        /// Trunnion as a double.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LevelTiltProxy_getTrunnion")]
        public static extern double LevelTiltProxy_getTrunnion(HandleRef jarg1);

        /// <summary>
        /// Sets sighting.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LevelTiltProxy_setSighting")]
        public static extern void LevelTiltProxy_setSighting(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Sets tilt state from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LevelTiltProxy_setTiltState")]
        public static extern void LevelTiltProxy_setTiltState(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Sets trunnion.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LevelTiltProxy_setTrunnion")]
        public static extern void LevelTiltProxy_setTrunnion(HandleRef jarg1, double jarg2);

        /// <summary>
        /// Quality as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_LinkQualityEventProxy_getQuality")]
        public static extern int LinkQualityEventProxy_getQuality(HandleRef jarg1);

        /// <summary>
        /// Mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementModeVector_getitem")]
        public static extern int MeasurementModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Mode count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementModeVector_size")]
        public static extern uint MeasurementModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementParameterTypeVector_getitem")]
        public static extern int MeasurementParameterTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Parameter type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementParameterTypeVector_size")]
        public static extern uint MeasurementParameterTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Used by MeasurementParameterVector.Add with the item's handle, which is zero when the
        /// item is null.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementParameterVector_Add")]
        public static extern void MeasurementParameterVector_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Used by MeasurementParameterVector's indexer, which wraps the result with ownership
        /// false so that the wrapper never deletes it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementParameterVector_getitem")]
        public static extern IntPtr MeasurementParameterVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Read by MeasurementParameterVector.Count and by its enumerator once at start.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementParameterVector_size")]
        public static extern uint MeasurementParameterVector_size(HandleRef jarg1);

        /// <summary>
        /// Measurement state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementStateChangedEventProxy_getMeasurementState")]
        public static extern int MeasurementStateChangedEventProxy_getMeasurementState(HandleRef jarg1);

        /// <summary>
        /// Type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementTypeVector_getitem")]
        public static extern int MeasurementTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_MeasurementTypeVector_size")]
        public static extern uint MeasurementTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Creates an empty display element vector; its PascalCase partner is
        /// DeleteDisplayElementVector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_NewDisplayElementVector")]
        public static extern IntPtr NewDisplayElementVector();

        /// <summary>
        /// Creates a copy from an existing vector handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_NewDisplayElementVectorCopy")]
        public static extern IntPtr NewDisplayElementVectorCopy(HandleRef jarg1);

        /// <summary>
        /// The capacity argument here is a signed int, whereas DisplayElementVector_Reserve takes
        /// uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_NewDisplayElementVectorWithCapacity")]
        public static extern IntPtr NewDisplayElementVectorWithCapacity(int jarg1);

        /// <summary>
        /// Creates a green laser mode vector; pairs by name with
        /// DeleteGreenHighPowerLaserModeVector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_NewGreenHighPowerLaserModeVector")]
        public static extern IntPtr NewGreenHighPowerLaserModeVector();

        /// <summary>
        /// Field read of X as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_PointProxy_X_get")]
        public static extern int PointProxy_X_get(HandleRef jarg1);

        /// <summary>
        /// Field write of X.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_PointProxy_X_set")]
        public static extern void PointProxy_X_set(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Field read of Y as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_PointProxy_Y_get")]
        public static extern int PointProxy_Y_get(HandleRef jarg1);

        /// <summary>
        /// Field write of Y.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_PointProxy_Y_set")]
        public static extern void PointProxy_Y_set(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Lock mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Prism360DegreeTargetLockModeVector_getitem")]
        public static extern int Prism360DegreeTargetLockModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Lock mode count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Prism360DegreeTargetLockModeVector_size")]
        public static extern uint Prism360DegreeTargetLockModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Radio mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_RadioModeVector_getitem")]
        public static extern int RadioModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Radio mode count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_RadioModeVector_size")]
        public static extern uint RadioModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Upcast with SWIG at the front of the export name, a third naming pattern beside
        /// _SWIGUpcast and SWIGUpcast.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGICollimationErrorProxyUpcast")]
        public static extern IntPtr SWIGICollimationErrorProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGIDirectReflexAdvancedTargetProxyUpcast")]
        public static extern IntPtr SWIGIDirectReflexAdvancedTargetProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGIDirectReflexHighPowerLaserTargetProxyUpcast")]
        public static extern IntPtr SWIGIDirectReflexHighPowerLaserTargetProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGIDirectReflexTargetProxyUpcast")]
        public static extern IntPtr SWIGIDirectReflexTargetProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming; the name has no Proxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGIMeasurementParameterModeUpcast")]
        public static extern IntPtr SWIGIMeasurementParameterModeUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGIMeasurementParameterPointListProxyUpcast")]
        public static extern IntPtr SWIGIMeasurementParameterPointListProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiFaceProxyUpcast")]
        public static extern IntPtr SWIGISsiFaceProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiHorizontalAngleAdjustmentProxyUpcast")]
        public static extern IntPtr SWIGISsiHorizontalAngleAdjustmentProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiIdleAnglesProxyUpcast")]
        public static extern IntPtr SWIGISsiIdleAnglesProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiJoystickProxyUpcast")]
        public static extern IntPtr SWIGISsiJoystickProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiStatusLightProxyUpcast")]
        public static extern IntPtr SWIGISsiStatusLightProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiTargetAimingProxyUpcast")]
        public static extern IntPtr SWIGISsiTargetAimingProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiTargetIdScanningProxyUpcast")]
        public static extern IntPtr SWIGISsiTargetIdScanningProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiTargetsProxyUpcast")]
        public static extern IntPtr SWIGISsiTargetsProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Upcast in the SWIG-prefixed naming.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SWIGISsiTemperatureProxyUpcast")]
        public static extern IntPtr SWIGISsiTemperatureProxyUpcast(IntPtr jarg1);

        /// <summary>
        /// Appends one parameter handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Add")]
        public static extern void SearchParameterVector_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Appends every element of vector jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_AddRange")]
        public static extern void SearchParameterVector_AddRange(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Empties in place.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Clear")]
        public static extern void SearchParameterVector_Clear(HandleRef jarg1);

        /// <summary>
        /// One-byte bool result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Contains")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool SearchParameterVector_Contains(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Start and count as ints, returning a new vector pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_GetRange")]
        public static extern IntPtr SearchParameterVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Int position of the handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_IndexOf")]
        public static extern int SearchParameterVector_IndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Inserts at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Insert")]
        public static extern void SearchParameterVector_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Inserts vector jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_InsertRange")]
        public static extern void SearchParameterVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Last int position of the handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_LastIndexOf")]
        public static extern int SearchParameterVector_LastIndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// One-byte bool from removal.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Remove")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool SearchParameterVector_Remove(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes at int position.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_RemoveAt")]
        public static extern void SearchParameterVector_RemoveAt(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Removes a run of two ints.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_RemoveRange")]
        public static extern void SearchParameterVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Handle and count in, new vector pointer out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Repeat")]
        public static extern IntPtr SearchParameterVector_Repeat(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Whole reverse, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Reverse__SWIG_0")]
        public static extern void SearchParameterVector_Reverse__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Ranged reverse, overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_Reverse__SWIG_1")]
        public static extern void SearchParameterVector_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Writes vector jarg3 from position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_SetRange")]
        public static extern void SearchParameterVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Capacity as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_capacity")]
        public static extern uint SearchParameterVector_capacity(HandleRef jarg1);

        /// <summary>
        /// Int in, raw pointer out, under an export name found only on this vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_getRangeElement")]
        public static extern IntPtr SearchParameterVector_getRangeElement(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Raw element pointer at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_getitem")]
        public static extern IntPtr SearchParameterVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Unsigned capacity request.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_reserve")]
        public static extern void SearchParameterVector_reserve(HandleRef jarg1, uint jarg2);

        /// <summary>
        /// Stores handle jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_setitem")]
        public static extern void SearchParameterVector_setitem(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Parameter count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchParameterVector_size")]
        public static extern uint SearchParameterVector_size(HandleRef jarg1);

        /// <summary>
        /// Progress comes back as a byte, so it always lies between 0 and 255.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchProgressEventProxy_getSearchProgress")]
        public static extern byte SearchProgressEventProxy_getSearchProgress(HandleRef jarg1);

        /// <summary>
        /// Search state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_SearchStateChangedEventProxy_getSearchState")]
        public static extern int SearchStateChangedEventProxy_getSearchState(HandleRef jarg1);

        /// <summary>
        /// Appends one point handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Add")]
        public static extern void Spherical3DPointVector_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Appends all elements of vector jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_AddRange")]
        public static extern void Spherical3DPointVector_AddRange(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Empties in place.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Clear")]
        public static extern void Spherical3DPointVector_Clear(HandleRef jarg1);

        /// <summary>
        /// One-byte bool result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Contains")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool Spherical3DPointVector_Contains(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Start and count as ints, returning a new vector pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_GetRange")]
        public static extern IntPtr Spherical3DPointVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Int position of the point handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_IndexOf")]
        public static extern int Spherical3DPointVector_IndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Inserts at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Insert")]
        public static extern void Spherical3DPointVector_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Inserts vector jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_InsertRange")]
        public static extern void Spherical3DPointVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Last int position of the handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_LastIndexOf")]
        public static extern int Spherical3DPointVector_LastIndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// One-byte bool from removal.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Remove")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool Spherical3DPointVector_Remove(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes at int position.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_RemoveAt")]
        public static extern void Spherical3DPointVector_RemoveAt(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Removes a run of two ints.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_RemoveRange")]
        public static extern void Spherical3DPointVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Handle and count in, new vector pointer out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Repeat")]
        public static extern IntPtr Spherical3DPointVector_Repeat(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Whole reverse, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Reverse__SWIG_0")]
        public static extern void Spherical3DPointVector_Reverse__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Ranged reverse, overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_Reverse__SWIG_1")]
        public static extern void Spherical3DPointVector_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Writes vector jarg3 from position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_SetRange")]
        public static extern void Spherical3DPointVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Capacity as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_capacity")]
        public static extern uint Spherical3DPointVector_capacity(HandleRef jarg1);

        /// <summary>
        /// Raw element pointer at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_getitem")]
        public static extern IntPtr Spherical3DPointVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Separate export with the same signature as getitem.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_getitemcopy")]
        public static extern IntPtr Spherical3DPointVector_getitemcopy(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Unsigned capacity request.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_reserve")]
        public static extern void Spherical3DPointVector_reserve(HandleRef jarg1, uint jarg2);

        /// <summary>
        /// Stores handle jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_setitem")]
        public static extern void Spherical3DPointVector_setitem(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Point count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_Spherical3DPointVector_size")]
        public static extern uint Spherical3DPointVector_size(HandleRef jarg1);

        /// <summary>
        /// Appends one configuration handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Add")]
        public static extern void StatusLightConfigurationVector_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Appends all elements of vector jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_AddRange")]
        public static extern void StatusLightConfigurationVector_AddRange(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Empties in place.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Clear")]
        public static extern void StatusLightConfigurationVector_Clear(HandleRef jarg1);

        /// <summary>
        /// One-byte bool result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Contains")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool StatusLightConfigurationVector_Contains(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Start and count as ints, returning a new vector pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_GetRange")]
        public static extern IntPtr StatusLightConfigurationVector_GetRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Int position of the handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_IndexOf")]
        public static extern int StatusLightConfigurationVector_IndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Inserts at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Insert")]
        public static extern void StatusLightConfigurationVector_Insert(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Inserts vector jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_InsertRange")]
        public static extern void StatusLightConfigurationVector_InsertRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Last int position of the handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_LastIndexOf")]
        public static extern int StatusLightConfigurationVector_LastIndexOf(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// One-byte bool from removal.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Remove")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool StatusLightConfigurationVector_Remove(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Removes at int position.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_RemoveAt")]
        public static extern void StatusLightConfigurationVector_RemoveAt(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Removes a run of two ints.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_RemoveRange")]
        public static extern void StatusLightConfigurationVector_RemoveRange(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Handle and count in, new vector pointer out.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Repeat")]
        public static extern IntPtr StatusLightConfigurationVector_Repeat(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Whole reverse, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Reverse__SWIG_0")]
        public static extern void StatusLightConfigurationVector_Reverse__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Ranged reverse, overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_Reverse__SWIG_1")]
        public static extern void StatusLightConfigurationVector_Reverse__SWIG_1(HandleRef jarg1, int jarg2, int jarg3);

        /// <summary>
        /// Writes vector jarg3 from position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_SetRange")]
        public static extern void StatusLightConfigurationVector_SetRange(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Capacity as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_capacity")]
        public static extern uint StatusLightConfigurationVector_capacity(HandleRef jarg1);

        /// <summary>
        /// Raw element pointer at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_getitem")]
        public static extern IntPtr StatusLightConfigurationVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Separate export with the same signature as getitem.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_getitemcopy")]
        public static extern IntPtr StatusLightConfigurationVector_getitemcopy(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Unsigned capacity request.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_reserve")]
        public static extern void StatusLightConfigurationVector_reserve(HandleRef jarg1, uint jarg2);

        /// <summary>
        /// Stores handle jarg3 at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_setitem")]
        public static extern void StatusLightConfigurationVector_setitem(HandleRef jarg1, int jarg2, HandleRef jarg3);

        /// <summary>
        /// Configuration count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightConfigurationVector_size")]
        public static extern uint StatusLightConfigurationVector_size(HandleRef jarg1);

        /// <summary>
        /// Light state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightStateVector_getitem")]
        public static extern int StatusLightStateVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// State count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightStateVector_size")]
        public static extern uint StatusLightStateVector_size(HandleRef jarg1);

        /// <summary>
        /// Light type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightTypeVector_getitem")]
        public static extern int StatusLightTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_StatusLightTypeVector_size")]
        public static extern uint StatusLightTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the observations, read through the IObservationVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TSObservationContainerProxy_getObservations")]
        public static extern IntPtr TSObservationContainerProxy_getObservations(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TargetAimingParameterTypeVector_getitem")]
        public static extern int TargetAimingParameterTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TargetAimingParameterTypeVector_size")]
        public static extern uint TargetAimingParameterTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the target carried by the event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TargetChangedEventProxy_getTarget")]
        public static extern IntPtr TargetChangedEventProxy_getTarget(HandleRef jarg1);

        /// <summary>
        /// Target state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TargetStateVector_getitem")]
        public static extern int TargetStateVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// State count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TargetStateVector_size")]
        public static extern uint TargetStateVector_size(HandleRef jarg1);

        /// <summary>
        /// Target type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TargetTypeVector_getitem")]
        public static extern int TargetTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TargetTypeVector_size")]
        public static extern uint TargetTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the tilt carried by the event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TiltChangedEventProxy_getTilt")]
        public static extern IntPtr TiltChangedEventProxy_getTilt(HandleRef jarg1);

        /// <summary>
        /// Tilt state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TiltStateChangedEventProxy_getTiltState")]
        public static extern int TiltStateChangedEventProxy_getTiltState(HandleRef jarg1);

        /// <summary>
        /// Tilt state as int at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TiltStateVector_getitem")]
        public static extern int TiltStateVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// State count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TiltStateVector_size")]
        public static extern uint TiltStateVector_size(HandleRef jarg1);

        /// <summary>
        /// Light state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackLightStateVector_getitem")]
        public static extern int TrackLightStateVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// State count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackLightStateVector_size")]
        public static extern uint TrackLightStateVector_size(HandleRef jarg1);

        /// <summary>
        /// Tracking mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackingModeVector_getitem")]
        public static extern int TrackingModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Mode count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackingModeVector_size")]
        public static extern uint TrackingModeVector_size(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the exception object carried by the event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackingObservationsEventProxy_getException")]
        public static extern IntPtr TrackingObservationsEventProxy_getException(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the container; a separate NoThrow export exists beside it.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackingObservationsEventProxy_getObservationContainer")]
        public static extern IntPtr TrackingObservationsEventProxy_getObservationContainer(HandleRef jarg1);

        /// <summary>
        /// NoThrow variant with the same signature as getObservationContainer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackingObservationsEventProxy_getObservationContainerNoThrow")]
        public static extern IntPtr TrackingObservationsEventProxy_getObservationContainerNoThrow(HandleRef jarg1);

        /// <summary>
        /// Tracking state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TrackingStateChangedEventProxy_getTrackingState")]
        public static extern int TrackingStateChangedEventProxy_getTrackingState(HandleRef jarg1);

        /// <summary>
        /// Feature type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToFeatureTypeVector_getitem")]
        public static extern int TurnToFeatureTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToFeatureTypeVector_size")]
        public static extern uint TurnToFeatureTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Appends one feature handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToFeatureVector_Add")]
        public static extern void TurnToFeatureVector_Add(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Raw feature pointer at position jarg2.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToFeatureVector_getitem")]
        public static extern IntPtr TurnToFeatureVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Feature count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToFeatureVector_size")]
        public static extern uint TurnToFeatureVector_size(HandleRef jarg1);

        /// <summary>
        /// Parameter type as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToParameterTypeVector_getitem")]
        public static extern int TurnToParameterTypeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Type count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToParameterTypeVector_size")]
        public static extern uint TurnToParameterTypeVector_size(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the features, read through the TurnToFeatureVector entries.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToSettingsProxy_getFeatures")]
        public static extern IntPtr TurnToSettingsProxy_getFeatures(HandleRef jarg1);

        /// <summary>
        /// Raw pointer to the parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToSettingsProxy_getParameter")]
        public static extern IntPtr TurnToSettingsProxy_getParameter(HandleRef jarg1);

        /// <summary>
        /// Turn-to state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurnToStateChangedEventProxy_getTurnToState")]
        public static extern int TurnToStateChangedEventProxy_getTurnToState(HandleRef jarg1);

        /// <summary>
        /// Turning state as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_TurningStateChangedEventProxy_getTurningState")]
        public static extern int TurningStateChangedEventProxy_getTurningState(HandleRef jarg1);

        /// <summary>
        /// Working mode as int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_WorkingModeVector_getitem")]
        public static extern int WorkingModeVector_getitem(HandleRef jarg1, int jarg2);

        /// <summary>
        /// Mode count as uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_WorkingModeVector_size")]
        public static extern uint WorkingModeVector_size(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_adx")]
        public static extern uint adx(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ady")]
        public static extern int ady(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_adz")]
        public static extern IntPtr adz();

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_aea")]
        public static extern void aea(HandleRef jarg1);

        /// <summary>
        /// Frees a check-id-mode vector; like every delete_ here, it is meant to run once per
        /// native object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_Brimeto360CheckIdModeVector")]
        public static extern void delete_Brimeto360CheckIdModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a multi-track check-id-mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_BrimetoMultiTrackCheckIdModeVector")]
        public static extern void delete_BrimetoMultiTrackCheckIdModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a button type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ButtonTypeVector")]
        public static extern void delete_ButtonTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a data update object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_DataUpdateProxy")]
        public static extern void delete_DataUpdateProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a display element type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_DisplayElementTypeVector")]
        public static extern void delete_DisplayElementTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a point vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_I3DPointVectorTS")]
        public static extern void delete_I3DPointVectorTS(HandleRef jarg1);

        /// <summary>
        /// Frees an angle accuracy observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IAngleAccuracyObservation")]
        public static extern void delete_IAngleAccuracyObservation(HandleRef jarg1);

        /// <summary>
        /// Frees an angle observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IAngleObservationProxy")]
        public static extern void delete_IAngleObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an angle precision observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IAnglePrecisionObservationProxy")]
        public static extern void delete_IAnglePrecisionObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an automatic autolock calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IAutolockAutomaticCalibrationProxy")]
        public static extern void delete_IAutolockAutomaticCalibrationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an autolock calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IAutolockCalibrationProxy")]
        public static extern void delete_IAutolockCalibrationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a bool service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBoolServiceInfo")]
        public static extern void delete_IBoolServiceInfo(HandleRef jarg1);

        /// <summary>
        /// Frees a mini 360 target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBrimeto360MiniTargetProxy")]
        public static extern void delete_IBrimeto360MiniTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a passive 360 target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBrimeto360PassiveTargetProxy")]
        public static extern void delete_IBrimeto360PassiveTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a 360 target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBrimeto360TargetProxy")]
        public static extern void delete_IBrimeto360TargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an active-track 360 target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBrimetoActiveTrack360TargetProxy")]
        public static extern void delete_IBrimetoActiveTrack360TargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a machine-control target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBrimetoMultiTrackMachineControlTargetProxy")]
        public static extern void delete_IBrimetoMultiTrackMachineControlTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a multi-track passive target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBrimetoMultiTrackPassiveTargetProxy")]
        public static extern void delete_IBrimetoMultiTrackPassiveTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a multi-track target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IBrimetoMultiTrackTargetProxy")]
        public static extern void delete_IBrimetoMultiTrackTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a button listener; the listener should be removed from the display before this
        /// runs.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IButtonListenerProxy")]
        public static extern void delete_IButtonListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a slope distance requirement.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICalibrationRequirementSlopeDistanceProxy")]
        public static extern void delete_ICalibrationRequirementSlopeDistanceProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a vertical angle requirement.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICalibrationRequirementVerticalAngleProxy")]
        public static extern void delete_ICalibrationRequirementVerticalAngleProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a collimation error result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICalibrationResultCollimationError")]
        public static extern void delete_ICalibrationResultCollimationError(HandleRef jarg1);

        /// <summary>
        /// Frees a GHPL collimation result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICalibrationResultGHPLCollimationError")]
        public static extern void delete_ICalibrationResultGHPLCollimationError(HandleRef jarg1);

        /// <summary>
        /// Frees a trunnion axis result.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICalibrationResultTrunnionAxisError")]
        public static extern void delete_ICalibrationResultTrunnionAxisError(HandleRef jarg1);

        /// <summary>
        /// Frees a cateye 360 target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICateye360DegreeTarget")]
        public static extern void delete_ICateye360DegreeTarget(HandleRef jarg1);

        /// <summary>
        /// Frees a cateye sticker target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICateyeStickerTarget")]
        public static extern void delete_ICateyeStickerTarget(HandleRef jarg1);

        /// <summary>
        /// Frees a combined calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICollimationAndTrunnionAxisErrorCalibration")]
        public static extern void delete_ICollimationAndTrunnionAxisErrorCalibration(HandleRef jarg1);

        /// <summary>
        /// Frees a collimation calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICollimationErrorCalibration")]
        public static extern void delete_ICollimationErrorCalibration(HandleRef jarg1);

        /// <summary>
        /// Frees a collimation error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ICollimationErrorProxy")]
        public static extern void delete_ICollimationErrorProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a data listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDataListenerProxy")]
        public static extern void delete_IDataListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an advanced direct reflex target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDirectReflexAdvancedTargetProxy")]
        public static extern void delete_IDirectReflexAdvancedTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a high-power laser direct reflex target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDirectReflexHighPowerLaserTargetProxy")]
        public static extern void delete_IDirectReflexHighPowerLaserTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a direct reflex target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDirectReflexTargetProxy")]
        public static extern void delete_IDirectReflexTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a bitmap display element.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDisplayElementBitmapProxy")]
        public static extern void delete_IDisplayElementBitmapProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a display element.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDisplayElementProxy")]
        public static extern void delete_IDisplayElementProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a text display element.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDisplayElementTextProxy")]
        public static extern void delete_IDisplayElementTextProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a distance accuracy observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDistanceAccuracyObservationProxy")]
        public static extern void delete_IDistanceAccuracyObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a distance observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDistanceObservationProxy")]
        public static extern void delete_IDistanceObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a distance precision observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IDistancePrecisionObservationProxy")]
        public static extern void delete_IDistancePrecisionObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an automatic field calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IFieldCalibrationAutomaticProxy")]
        public static extern void delete_IFieldCalibrationAutomaticProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a green laser calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IGreenHighPowerLaserCalibrationProxy")]
        public static extern void delete_IGreenHighPowerLaserCalibrationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a green laser collimation error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IGreenHighPowerLaserCollimationErrorProxy")]
        public static extern void delete_IGreenHighPowerLaserCollimationErrorProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a green laser target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IGreenHighPowerLaserTargetProxy")]
        public static extern void delete_IGreenHighPowerLaserTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an idle-angles listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IIdleAnglesChangedListenerProxy")]
        public static extern void delete_IIdleAnglesChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a preset-direction turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IJoystickTurnPresetDirectionProxy")]
        public static extern void delete_IJoystickTurnPresetDirectionProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a joystick turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IJoystickTurnProxy")]
        public static extern void delete_IJoystickTurnProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a variable-direction turn.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IJoystickTurnVariableDirectionProxy")]
        public static extern void delete_IJoystickTurnVariableDirectionProxy(HandleRef jarg1);

        /// <summary>
        /// Frees high-power laser runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ILaserHighPowerRuntimeInfoProxy")]
        public static extern void delete_ILaserHighPowerRuntimeInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees low-power laser runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ILaserLowPowerRuntimeInfoProxy")]
        public static extern void delete_ILaserLowPowerRuntimeInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees laser-needs-service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ILaserNeedsServiceInfoProxy")]
        public static extern void delete_ILaserNeedsServiceInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an advanced laser pointer target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ILaserPointerAdvancedTargetProxy")]
        public static extern void delete_ILaserPointerAdvancedTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a link quality listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ILinkQualityListenerProxy")]
        public static extern void delete_ILinkQualityListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a long long service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ILongLongServiceInfo")]
        public static extern void delete_ILongLongServiceInfo(HandleRef jarg1);

        /// <summary>
        /// Frees a long service info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ILongServiceInfo")]
        public static extern void delete_ILongServiceInfo(HandleRef jarg1);

        /// <summary>
        /// Frees a distance precision parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IMeasurementParameterDistancePrecisionProxy")]
        public static extern void delete_IMeasurementParameterDistancePrecisionProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an EdmTimeout parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IMeasurementParameterEdmTimeoutProxy")]
        public static extern void delete_IMeasurementParameterEdmTimeoutProxy(HandleRef jarg1);

        /// <summary>
        /// Frees next service date info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_INextServiceDateInfoProxy")]
        public static extern void delete_INextServiceDateInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an observation vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IObservationVector")]
        public static extern void delete_IObservationVector(HandleRef jarg1);

        /// <summary>
        /// Frees an optical collimation error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IOpticalCollimationErrorProxy")]
        public static extern void delete_IOpticalCollimationErrorProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a 360 prism target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrism360DegreeTargetProxy")]
        public static extern void delete_IPrism360DegreeTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an advanced prism target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrismAdvancedTargetProxy")]
        public static extern void delete_IPrismAdvancedTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a fine-lock long-range target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrismFinelockLongRangeTargetProxy")]
        public static extern void delete_IPrismFinelockLongRangeTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a fine-lock target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrismFinelockTargetProxy")]
        public static extern void delete_IPrismFinelockTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an id prism target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrismIdTargetProxy")]
        public static extern void delete_IPrismIdTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Called only from IPrismLongRangeTargetProxy.Dispose, and only when the wrapper owns the
        /// object and its handle is still set.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrismLongRangeTargetProxy")]
        public static extern void delete_IPrismLongRangeTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Called only from IPrismTargetProxy.Dispose under the same ownership and handle checks.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrismTargetProxy")]
        public static extern void delete_IPrismTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Called only from IPrismWithSizeTargetProxy.Dispose, after the ownership flag is cleared.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IPrismWithSizeTargetProxy")]
        public static extern void delete_IPrismWithSizeTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a radio configuration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IRadioConfigurationTSProxy")]
        public static extern void delete_IRadioConfigurationTSProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a reflective foil target.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IReflectiveFoilStickerTargetProxy")]
        public static extern void delete_IReflectiveFoilStickerTargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees runtime info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IRuntimeInfoProxy")]
        public static extern void delete_IRuntimeInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees runtime-left info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IRuntimeLeftInfoProxy")]
        public static extern void delete_IRuntimeLeftInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a search observations listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchObservationsListenerProxy")]
        public static extern void delete_ISearchObservationsListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an absolute-angle search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchParameterAbsoluteAnglesProxy")]
        public static extern void delete_ISearchParameterAbsoluteAnglesProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a horizontal-angle search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchParameterHorizontalAngleProxy")]
        public static extern void delete_ISearchParameterHorizontalAngleProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a mode search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchParameterModeProxy")]
        public static extern void delete_ISearchParameterModeProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchParameterProxy")]
        public static extern void delete_ISearchParameterProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a relative-angle search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchParameterRelativeAnglesProxy")]
        public static extern void delete_ISearchParameterRelativeAnglesProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a target-mode search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchParameterTargetModeProxy")]
        public static extern void delete_ISearchParameterTargetModeProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a view search parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchParameterView")]
        public static extern void delete_ISearchParameterView(HandleRef jarg1);

        /// <summary>
        /// Frees a progress listener; the export name has no Proxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchProgressListener")]
        public static extern void delete_ISearchProgressListener(HandleRef jarg1);

        /// <summary>
        /// Frees a state listener; the export name has no Proxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISearchStateChangedListener")]
        public static extern void delete_ISearchStateChangedListener(HandleRef jarg1);

        /// <summary>
        /// Frees a service info object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IServiceInfoProxy")]
        public static extern void delete_IServiceInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees service-required info.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IServiceRequiredInfoProxy")]
        public static extern void delete_IServiceRequiredInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the communication quality interface wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiCommunicationQualityBetaProxy")]
        public static extern void delete_ISsiCommunicationQualityBetaProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the display interface wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiDisplayBetaProxy")]
        public static extern void delete_ISsiDisplayBetaProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the laser plummet wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiLaserPlummetProxy")]
        public static extern void delete_ISsiLaserPlummetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the measure-points wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiMeasurePointsProxy")]
        public static extern void delete_ISsiMeasurePointsProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the measurement wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiMeasurementProxy")]
        public static extern void delete_ISsiMeasurementProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the multi-target search wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiMultiTargetSearchProxy")]
        public static extern void delete_ISsiMultiTargetSearchProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the Ppm correction wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiPpmCorrectionParameterProxy")]
        public static extern void delete_ISsiPpmCorrectionParameterProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the pressure wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiPressureProxy")]
        public static extern void delete_ISsiPressureProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the radio configuration wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiRadioConfigurationTSProxy")]
        public static extern void delete_ISsiRadioConfigurationTSProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the reticle wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiReticleProxy")]
        public static extern void delete_ISsiReticleProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the search wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiSearchProxy")]
        public static extern void delete_ISsiSearchProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the service info wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiServiceInfoProxy")]
        public static extern void delete_ISsiServiceInfoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the servo focus wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiServoFocusProxy")]
        public static extern void delete_ISsiServoFocusProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the servo wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiServoProxy")]
        public static extern void delete_ISsiServoProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the status light wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiStatusLightProxy")]
        public static extern void delete_ISsiStatusLightProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the aiming wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTargetAimingProxy")]
        public static extern void delete_ISsiTargetAimingProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the id scanning wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTargetIdScanningProxy")]
        public static extern void delete_ISsiTargetIdScanningProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the targets wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTargetsProxy")]
        public static extern void delete_ISsiTargetsProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the temperature wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTemperatureProxy")]
        public static extern void delete_ISsiTemperatureProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the tilt compensator wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTiltCompensatorProxy")]
        public static extern void delete_ISsiTiltCompensatorProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the tilt wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTiltProxy")]
        public static extern void delete_ISsiTiltProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the track light wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTrackLightProxy")]
        public static extern void delete_ISsiTrackLightProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the tracking wrapper.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ISsiTrackingProxy")]
        public static extern void delete_ISsiTrackingProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a status light configuration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IStatusLightConfigurationProxy")]
        public static extern void delete_IStatusLightConfigurationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITSObservationProxy")]
        public static extern void delete_ITSObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a knob speed parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITargetAimingParameterKnobSpeedProxy")]
        public static extern void delete_ITargetAimingParameterKnobSpeedProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a follow time parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITargetAimingParameterLostTargetFollowTimeProxy")]
        public static extern void delete_ITargetAimingParameterLostTargetFollowTimeProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an aiming parameter.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITargetAimingParameterProxy")]
        public static extern void delete_ITargetAimingParameterProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a target-changed listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITargetChangedListenerProxy")]
        public static extern void delete_ITargetChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees the base target object; a derived wrapper's own delete and this one must not both
        /// run on the same object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITargetProxy")]
        public static extern void delete_ITargetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt-changed listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITiltChangedListenerProxy")]
        public static extern void delete_ITiltChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt compensator calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITiltCompensatorCalibrationProxy")]
        public static extern void delete_ITiltCompensatorCalibrationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITiltObservationProxy")]
        public static extern void delete_ITiltObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt offset.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITiltOffsetProxy")]
        public static extern void delete_ITiltOffsetProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITiltStateChangedListenerProxy")]
        public static extern void delete_ITiltStateChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a time observation.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITimeObservationProxy")]
        public static extern void delete_ITimeObservationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tracker collimation error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITrackerCollimationErrorProxy")]
        public static extern void delete_ITrackerCollimationErrorProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tracking observations listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITrackingObservationsListenerProxy")]
        public static extern void delete_ITrackingObservationsListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tracking-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITrackingStateChangedListenerProxy")]
        public static extern void delete_ITrackingStateChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a trunnion axis calibration.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITrunnionAxisErrorCalibrationProxy")]
        public static extern void delete_ITrunnionAxisErrorCalibrationProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a trunnion axis error.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITrunnionAxisErrorProxy")]
        public static extern void delete_ITrunnionAxisErrorProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a dual-speed feature.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToFeatureDualSpeedProxy")]
        public static extern void delete_ITurnToFeatureDualSpeedProxy(HandleRef jarg1);

        /// <summary>
        /// The export ends in _Interface, a suffix shared by several turn-to deletes.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToFeatureProxy_Interface")]
        public static extern void delete_ITurnToFeatureProxy_Interface(HandleRef jarg1);

        /// <summary>
        /// Delete with the _Interface suffix.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToFeatureServoFocusProxy_Interface")]
        public static extern void delete_ITurnToFeatureServoFocusProxy_Interface(HandleRef jarg1);

        /// <summary>
        /// Delete with the _Interface suffix.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToFeatureSpeedProxy_Interface")]
        public static extern void delete_ITurnToFeatureSpeedProxy_Interface(HandleRef jarg1);

        /// <summary>
        /// Delete with the _Interface suffix.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToParameterAngleProxy_Interface")]
        public static extern void delete_ITurnToParameterAngleProxy_Interface(HandleRef jarg1);

        /// <summary>
        /// Delete with the _Interface suffix.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToParameterHorizontalAngleProxy_Interface")]
        public static extern void delete_ITurnToParameterHorizontalAngleProxy_Interface(HandleRef jarg1);

        /// <summary>
        /// Delete with the _Interface suffix.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToParameterProxy_Interface")]
        public static extern void delete_ITurnToParameterProxy_Interface(HandleRef jarg1);

        /// <summary>
        /// This vertical-angle delete has no _Interface suffix, unlike its turn-to neighbours.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToParameterVerticalAngleProxy")]
        public static extern void delete_ITurnToParameterVerticalAngleProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a turn-to state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurnToStateChangedListenerProxy")]
        public static extern void delete_ITurnToStateChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a turning-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_ITurningStateChangedListenerProxy")]
        public static extern void delete_ITurningStateChangedListenerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an idle-angles event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IdleAnglesChangedEventProxy")]
        public static extern void delete_IdleAnglesChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an error vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_InstrumentErrorVector")]
        public static extern void delete_InstrumentErrorVector(HandleRef jarg1);

        /// <summary>
        /// Frees a face vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_InstrumentFaceVector")]
        public static extern void delete_InstrumentFaceVector(HandleRef jarg1);

        /// <summary>
        /// Called from IntVector.Dispose only for owning wrappers, after swigCMemOwn is cleared.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IntVector")]
        public static extern void delete_IntVector(HandleRef jarg1);

        /// <summary>
        /// Frees an IntVectorTS, a separate type from IntVector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_IntVectorTS")]
        public static extern void delete_IntVectorTS(HandleRef jarg1);

        /// <summary>
        /// Frees an invalid tracking observations exception.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_InvalidTrackingObservationsExceptionProxy")]
        public static extern void delete_InvalidTrackingObservationsExceptionProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a turn type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_JoystickTurnTypeVector")]
        public static extern void delete_JoystickTurnTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a knob speed mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_KnobSpeedModeVector")]
        public static extern void delete_KnobSpeedModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees an operation mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_LaserPointerOperationModeVector")]
        public static extern void delete_LaserPointerOperationModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a level tilt object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_LevelTiltProxy")]
        public static extern void delete_LevelTiltProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a link quality event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_LinkQualityEventProxy")]
        public static extern void delete_LinkQualityEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_MeasurementModeVector")]
        public static extern void delete_MeasurementModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_MeasurementParameterTypeVector")]
        public static extern void delete_MeasurementParameterTypeVector(HandleRef jarg1);

        /// <summary>
        /// Called from MeasurementParameterVector.Dispose for owning wrappers, such as those made
        /// by its public constructor.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_MeasurementParameterVector")]
        public static extern void delete_MeasurementParameterVector(HandleRef jarg1);

        /// <summary>
        /// Called from MeasurementSettingsProxy.Dispose for owning wrappers.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_MeasurementSettingsProxy")]
        public static extern void delete_MeasurementSettingsProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a measurement-state event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_MeasurementStateChangedEventProxy")]
        public static extern void delete_MeasurementStateChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a measurement type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_MeasurementTypeVector")]
        public static extern void delete_MeasurementTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a point object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_PointProxy")]
        public static extern void delete_PointProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a lock mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_Prism360DegreeTargetLockModeVector")]
        public static extern void delete_Prism360DegreeTargetLockModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a radio mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_RadioModeVector")]
        public static extern void delete_RadioModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a search parameter vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_SearchParameterVector")]
        public static extern void delete_SearchParameterVector(HandleRef jarg1);

        /// <summary>
        /// Frees a progress event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_SearchProgressEventProxy")]
        public static extern void delete_SearchProgressEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a search state event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_SearchStateChangedEventProxy")]
        public static extern void delete_SearchStateChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a spherical point vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_Spherical3DPointVector")]
        public static extern void delete_Spherical3DPointVector(HandleRef jarg1);

        /// <summary>
        /// Frees a configuration vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_StatusLightConfigurationVector")]
        public static extern void delete_StatusLightConfigurationVector(HandleRef jarg1);

        /// <summary>
        /// Frees a light state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_StatusLightStateVector")]
        public static extern void delete_StatusLightStateVector(HandleRef jarg1);

        /// <summary>
        /// Frees a light type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_StatusLightTypeVector")]
        public static extern void delete_StatusLightTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees an observation container.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TSObservationContainerProxy")]
        public static extern void delete_TSObservationContainerProxy(HandleRef jarg1);

        /// <summary>
        /// Frees an aiming parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TargetAimingParameterTypeVector")]
        public static extern void delete_TargetAimingParameterTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a target-changed event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TargetChangedEventProxy")]
        public static extern void delete_TargetChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a target state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TargetStateVector")]
        public static extern void delete_TargetStateVector(HandleRef jarg1);

        /// <summary>
        /// Frees a target type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TargetTypeVector")]
        public static extern void delete_TargetTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt-changed event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TiltChangedEventProxy")]
        public static extern void delete_TiltChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt-state event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TiltStateChangedEventProxy")]
        public static extern void delete_TiltStateChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tilt state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TiltStateVector")]
        public static extern void delete_TiltStateVector(HandleRef jarg1);

        /// <summary>
        /// Frees a track light state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TrackLightStateVector")]
        public static extern void delete_TrackLightStateVector(HandleRef jarg1);

        /// <summary>
        /// Frees a tracking mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TrackingModeVector")]
        public static extern void delete_TrackingModeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a tracking observations event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TrackingObservationsEventProxy")]
        public static extern void delete_TrackingObservationsEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a tracking state event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TrackingStateChangedEventProxy")]
        public static extern void delete_TrackingStateChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a feature type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TurnToFeatureTypeVector")]
        public static extern void delete_TurnToFeatureTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees a feature vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TurnToFeatureVector")]
        public static extern void delete_TurnToFeatureVector(HandleRef jarg1);

        /// <summary>
        /// Frees a parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TurnToParameterTypeVector")]
        public static extern void delete_TurnToParameterTypeVector(HandleRef jarg1);

        /// <summary>
        /// Frees turn-to settings.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TurnToSettingsProxy")]
        public static extern void delete_TurnToSettingsProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a turn-to state event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TurnToStateChangedEventProxy")]
        public static extern void delete_TurnToStateChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a turning state event.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_TurningStateChangedEventProxy")]
        public static extern void delete_TurningStateChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Frees a working mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_delete_WorkingModeVector")]
        public static extern void delete_WorkingModeVector(HandleRef jarg1);

        /// <summary>
        /// Free function with no class prefix in its name, taking a handle and returning a raw
        /// pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getCalibrationRequirementSlopeDistance")]
        public static extern IntPtr getCalibrationRequirementSlopeDistance(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getCalibrationRequirementVerticalAngle")]
        public static extern IntPtr getCalibrationRequirementVerticalAngle(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getCalibrationResultCollimationError")]
        public static extern IntPtr getCalibrationResultCollimationError(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getCalibrationResultGHPLCollimationError")]
        public static extern IntPtr getCalibrationResultGHPLCollimationError(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getCalibrationResultTrunnionAxisError")]
        public static extern IntPtr getCalibrationResultTrunnionAxisError(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getCollimationAndTrunnionAxisErrorCalibration")]
        public static extern IntPtr getCollimationAndTrunnionAxisErrorCalibration(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getCollimationErrorCalibration")]
        public static extern IntPtr getCollimationErrorCalibration(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getICollimationError")]
        public static extern IntPtr getICollimationError(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getSsiTilt")]
        public static extern IntPtr getSsiTilt(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getSsiTiltCompensator")]
        public static extern IntPtr getSsiTiltCompensator(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getSsiTrackLight")]
        public static extern IntPtr getSsiTrackLight(HandleRef jarg1);

        /// <summary>
        /// Free-function getter returning a raw pointer.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_getSsiTracking")]
        public static extern IntPtr getSsiTracking(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_la")]
        public static extern IntPtr la(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_lb")]
        public static extern void lb(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_lc")]
        public static extern IntPtr lc(HandleRef jarg1);

        /// <summary>
        /// Creates an empty vector; the wrapper that takes this pointer should own it so that
        /// delete_Brimeto360CheckIdModeVector runs once.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_Brimeto360CheckIdModeVector")]
        public static extern IntPtr new_Brimeto360CheckIdModeVector();

        /// <summary>
        /// Creates an empty multi-track mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_BrimetoMultiTrackCheckIdModeVector")]
        public static extern IntPtr new_BrimetoMultiTrackCheckIdModeVector();

        /// <summary>
        /// The export ends in _class_, unlike the other vector constructors.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ButtonTypeVector_class_")]
        public static extern IntPtr new_ButtonTypeVector_class_();

        /// <summary>
        /// Takes one handle and returns a raw pointer to a new data update object.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_DataUpdateProxy")]
        public static extern IntPtr new_DataUpdateProxy(HandleRef jarg1);

        /// <summary>
        /// Constructor export ending in _class_.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_DisplayElementTypeVector_class_")]
        public static extern IntPtr new_DisplayElementTypeVector_class_();

        /// <summary>
        /// Empty-vector overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_I3DPointVectorTS__SWIG_0")]
        public static extern IntPtr new_I3DPointVectorTS__SWIG_0();

        /// <summary>
        /// Overload __SWIG_1, built from another vector handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_I3DPointVectorTS__SWIG_1")]
        public static extern IntPtr new_I3DPointVectorTS__SWIG_1(HandleRef jarg1);

        /// <summary>
        /// Overload __SWIG_2, taking a uint.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_I3DPointVectorTS__SWIG_2")]
        public static extern IntPtr new_I3DPointVectorTS__SWIG_2(uint jarg1);

        /// <summary>
        /// Creates a button listener with no arguments; callbacks are attached afterwards through
        /// director_connect.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IButtonListenerProxy")]
        public static extern IntPtr new_IButtonListenerProxy();

        /// <summary>
        /// Creates a data listener; connect its delegate afterwards and keep that delegate
        /// referenced.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IDataListenerProxy")]
        public static extern IntPtr new_IDataListenerProxy();

        /// <summary>
        /// Creates an idle-angles listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IIdleAnglesChangedListenerProxy")]
        public static extern IntPtr new_IIdleAnglesChangedListenerProxy();

        /// <summary>
        /// Creates a link quality listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ILinkQualityListenerProxy")]
        public static extern IntPtr new_ILinkQualityListenerProxy();

        /// <summary>
        /// Creates a measurement-state listener; its delegate is attached through the
        /// Directorm__register export.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IMeasurementStateChangedListenerProxy")]
        public static extern IntPtr new_IMeasurementStateChangedListenerProxy();

        /// <summary>
        /// Empty observation vector, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IObservationVector__SWIG_0")]
        public static extern IntPtr new_IObservationVector__SWIG_0();

        /// <summary>
        /// Creates a search observations listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ISearchObservationsListenerProxy")]
        public static extern IntPtr new_ISearchObservationsListenerProxy();

        /// <summary>
        /// Creates a progress listener; the export name has no Proxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ISearchProgressListener")]
        public static extern IntPtr new_ISearchProgressListener();

        /// <summary>
        /// Creates a state listener; the export name has no Proxy.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ISearchStateChangedListener")]
        public static extern IntPtr new_ISearchStateChangedListener();

        /// <summary>
        /// Creates a service info object with no arguments.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IServiceInfoProxy")]
        public static extern IntPtr new_IServiceInfoProxy();

        /// <summary>
        /// Creates a target-changed listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ITargetChangedListenerProxy")]
        public static extern IntPtr new_ITargetChangedListenerProxy();

        /// <summary>
        /// Creates a tilt-changed listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ITiltChangedListenerProxy")]
        public static extern IntPtr new_ITiltChangedListenerProxy();

        /// <summary>
        /// Creates a tilt-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ITiltStateChangedListenerProxy")]
        public static extern IntPtr new_ITiltStateChangedListenerProxy();

        /// <summary>
        /// Creates a tracking observations listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ITrackingObservationsListenerProxy")]
        public static extern IntPtr new_ITrackingObservationsListenerProxy();

        /// <summary>
        /// Creates a tracking-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ITrackingStateChangedListenerProxy")]
        public static extern IntPtr new_ITrackingStateChangedListenerProxy();

        /// <summary>
        /// Creates a turn-to state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ITurnToStateChangedListenerProxy")]
        public static extern IntPtr new_ITurnToStateChangedListenerProxy();

        /// <summary>
        /// Creates a turning-state listener.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_ITurningStateChangedListenerProxy")]
        public static extern IntPtr new_ITurningStateChangedListenerProxy();

        /// <summary>
        /// Builds an event from one handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IdleAnglesChangedEventProxy")]
        public static extern IntPtr new_IdleAnglesChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Empty error vector, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_InstrumentErrorVector__SWIG_0")]
        public static extern IntPtr new_InstrumentErrorVector__SWIG_0();

        /// <summary>
        /// Overload __SWIG_1, built from another vector handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_InstrumentErrorVector__SWIG_1")]
        public static extern IntPtr new_InstrumentErrorVector__SWIG_1(HandleRef jarg1);

        /// <summary>
        /// Overload __SWIG_2, taking an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_InstrumentErrorVector__SWIG_2")]
        public static extern IntPtr new_InstrumentErrorVector__SWIG_2(int jarg1);

        /// <summary>
        /// Creates an empty face vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_InstrumentFaceVector")]
        public static extern IntPtr new_InstrumentFaceVector();

        /// <summary>
        /// Creates an empty IntVectorTS.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_IntVectorTS")]
        public static extern IntPtr new_IntVectorTS();

        /// <summary>
        /// Four one-byte bools, a string in the default ANSI marshalling, and an int; the managed
        /// overload with one HandleRef at the end of the class binds to a different export.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_InvalidTrackingObservationsExceptionProxy")]
        public static extern IntPtr new_InvalidTrackingObservationsExceptionProxy([MarshalAs(UnmanagedType.U1)] bool jarg1, [MarshalAs(UnmanagedType.U1)] bool jarg2, [MarshalAs(UnmanagedType.U1)] bool jarg3, [MarshalAs(UnmanagedType.U1)] bool jarg4, string jarg5, int jarg6);

        /// <summary>
        /// Creates a turn type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_JoystickTurnTypeVector")]
        public static extern IntPtr new_JoystickTurnTypeVector();

        /// <summary>
        /// Creates a knob speed mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_KnobSpeedModeVector")]
        public static extern IntPtr new_KnobSpeedModeVector();

        /// <summary>
        /// Creates an operation mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_LaserPointerOperationModeVector")]
        public static extern IntPtr new_LaserPointerOperationModeVector();

        /// <summary>
        /// Overload __SWIG_0 taking an int and two doubles, in the same order as the tilt state,
        /// sighting and trunnion accessors above.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_LevelTiltProxy__SWIG_0")]
        public static extern IntPtr new_LevelTiltProxy__SWIG_0(int jarg1, double jarg2, double jarg3);

        /// <summary>
        /// No-argument overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_LevelTiltProxy__SWIG_1")]
        public static extern IntPtr new_LevelTiltProxy__SWIG_1();

        /// <summary>
        /// Overload __SWIG_2 taking a handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_LevelTiltProxy__SWIG_2")]
        public static extern IntPtr new_LevelTiltProxy__SWIG_2(HandleRef jarg1);

        /// <summary>
        /// Builds an event from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_LinkQualityEventProxy")]
        public static extern IntPtr new_LinkQualityEventProxy(int jarg1);

        /// <summary>
        /// Creates a mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_MeasurementModeVector")]
        public static extern IntPtr new_MeasurementModeVector();

        /// <summary>
        /// Creates a parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_MeasurementParameterTypeVector")]
        public static extern IntPtr new_MeasurementParameterTypeVector();

        /// <summary>
        /// Called by MeasurementParameterVector's public constructor, which wraps the result as
        /// owned.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_MeasurementParameterVector")]
        public static extern IntPtr new_MeasurementParameterVector();

        /// <summary>
        /// Called by MeasurementSettingsProxy's public constructor with the enum as int and the
        /// vector handle, which is zero when the vector is null.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_MeasurementSettingsProxy")]
        public static extern IntPtr new_MeasurementSettingsProxy(int jarg1, HandleRef jarg2);

        /// <summary>
        /// Builds an event from an int state.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_MeasurementStateChangedEventProxy")]
        public static extern IntPtr new_MeasurementStateChangedEventProxy(int jarg1);

        /// <summary>
        /// Creates a measurement type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_MeasurementTypeVector")]
        public static extern IntPtr new_MeasurementTypeVector();

        /// <summary>
        /// No-argument point, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_PointProxy__SWIG_0")]
        public static extern IntPtr new_PointProxy__SWIG_0();

        /// <summary>
        /// Point from two ints, overload __SWIG_1, in the same X then Y order as the field
        /// accessors.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_PointProxy__SWIG_1")]
        public static extern IntPtr new_PointProxy__SWIG_1(int jarg1, int jarg2);

        /// <summary>
        /// Creates a lock mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_Prism360DegreeTargetLockModeVector")]
        public static extern IntPtr new_Prism360DegreeTargetLockModeVector();

        /// <summary>
        /// Creates a radio mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_RadioModeVector")]
        public static extern IntPtr new_RadioModeVector();

        /// <summary>
        /// Empty parameter vector, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_SearchParameterVector__SWIG_0")]
        public static extern IntPtr new_SearchParameterVector__SWIG_0();

        /// <summary>
        /// Overload __SWIG_1, built from another vector handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_SearchParameterVector__SWIG_1")]
        public static extern IntPtr new_SearchParameterVector__SWIG_1(HandleRef jarg1);

        /// <summary>
        /// Overload __SWIG_2, taking an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_SearchParameterVector__SWIG_2")]
        public static extern IntPtr new_SearchParameterVector__SWIG_2(int jarg1);

        /// <summary>
        /// Builds a progress event from a byte, so the value is limited to 0–255.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_SearchProgressEventProxy")]
        public static extern IntPtr new_SearchProgressEventProxy(byte jarg1);

        /// <summary>
        /// Builds a state event from an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_SearchStateChangedEventProxy")]
        public static extern IntPtr new_SearchStateChangedEventProxy(int jarg1);

        /// <summary>
        /// Empty spherical point vector, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_Spherical3DPointVector__SWIG_0")]
        public static extern IntPtr new_Spherical3DPointVector__SWIG_0();

        /// <summary>
        /// Overload __SWIG_1, built from a handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_Spherical3DPointVector__SWIG_1")]
        public static extern IntPtr new_Spherical3DPointVector__SWIG_1(HandleRef jarg1);

        /// <summary>
        /// Overload __SWIG_2, taking an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_Spherical3DPointVector__SWIG_2")]
        public static extern IntPtr new_Spherical3DPointVector__SWIG_2(int jarg1);

        /// <summary>
        /// Empty configuration vector; the plain export name stands where other vectors use
        /// __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_StatusLightConfigurationVector")]
        public static extern IntPtr new_StatusLightConfigurationVector();

        /// <summary>
        /// Overload __SWIG_1, built from a handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_StatusLightConfigurationVector__SWIG_1")]
        public static extern IntPtr new_StatusLightConfigurationVector__SWIG_1(HandleRef jarg1);

        /// <summary>
        /// Overload __SWIG_2, taking an int.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_StatusLightConfigurationVector__SWIG_2")]
        public static extern IntPtr new_StatusLightConfigurationVector__SWIG_2(int jarg1);

        /// <summary>
        /// Creates a light state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_StatusLightStateVector")]
        public static extern IntPtr new_StatusLightStateVector();

        /// <summary>
        /// Creates a light type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_StatusLightTypeVector")]
        public static extern IntPtr new_StatusLightTypeVector();

        /// <summary>
        /// Container from a handle, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TSObservationContainerProxy__SWIG_0")]
        public static extern IntPtr new_TSObservationContainerProxy__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// No-argument container, overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TSObservationContainerProxy__SWIG_1")]
        public static extern IntPtr new_TSObservationContainerProxy__SWIG_1();

        /// <summary>
        /// Overload __SWIG_2, also taking one handle; only the export name separates it from
        /// __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TSObservationContainerProxy__SWIG_2")]
        public static extern IntPtr new_TSObservationContainerProxy__SWIG_2(HandleRef jarg1);

        /// <summary>
        /// Creates an aiming parameter type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TargetAimingParameterTypeVector")]
        public static extern IntPtr new_TargetAimingParameterTypeVector();

        /// <summary>
        /// Builds an event from a target handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TargetChangedEventProxy")]
        public static extern IntPtr new_TargetChangedEventProxy(HandleRef jarg1);

        /// <summary>
        /// Creates a target state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TargetStateVector")]
        public static extern IntPtr new_TargetStateVector();

        /// <summary>
        /// Creates a target type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TargetTypeVector")]
        public static extern IntPtr new_TargetTypeVector();

        /// <summary>
        /// Event from a handle, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TiltChangedEventProxy__SWIG_0")]
        public static extern IntPtr new_TiltChangedEventProxy__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Overload __SWIG_1 with the same managed signature as __SWIG_0; the export name alone
        /// picks the native overload.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TiltChangedEventProxy__SWIG_1")]
        public static extern IntPtr new_TiltChangedEventProxy__SWIG_1(HandleRef jarg1);

        /// <summary>
        /// Builds an event from an int state.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TiltStateChangedEventProxy")]
        public static extern IntPtr new_TiltStateChangedEventProxy(int jarg1);

        /// <summary>
        /// Creates a tilt state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TiltStateVector")]
        public static extern IntPtr new_TiltStateVector();

        /// <summary>
        /// Creates a track light state vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TrackLightStateVector")]
        public static extern IntPtr new_TrackLightStateVector();

        /// <summary>
        /// Creates a tracking mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TrackingModeVector")]
        public static extern IntPtr new_TrackingModeVector();

        /// <summary>
        /// Overload __SWIG_0 taking two handles.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TrackingObservationsEventProxy__SWIG_0")]
        public static extern IntPtr new_TrackingObservationsEventProxy__SWIG_0(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Overload __SWIG_1 taking one handle.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TrackingObservationsEventProxy__SWIG_1")]
        public static extern IntPtr new_TrackingObservationsEventProxy__SWIG_1(HandleRef jarg1);

        /// <summary>
        /// Builds an event from an int state.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TrackingStateChangedEventProxy")]
        public static extern IntPtr new_TrackingStateChangedEventProxy(int jarg1);

        /// <summary>
        /// Creates a feature type vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TurnToFeatureTypeVector")]
        public static extern IntPtr new_TurnToFeatureTypeVector();

        /// <summary>
        /// Creates a feature vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TurnToFeatureVector")]
        public static extern IntPtr new_TurnToFeatureVector();

        /// <summary>
        /// Settings from one handle, overload __SWIG_0.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TurnToSettingsProxy__SWIG_0")]
        public static extern IntPtr new_TurnToSettingsProxy__SWIG_0(HandleRef jarg1);

        /// <summary>
        /// Settings from two handles, overload __SWIG_1.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TurnToSettingsProxy__SWIG_1")]
        public static extern IntPtr new_TurnToSettingsProxy__SWIG_1(HandleRef jarg1, HandleRef jarg2);

        /// <summary>
        /// Builds an event from an int state.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TurnToStateChangedEventProxy")]
        public static extern IntPtr new_TurnToStateChangedEventProxy(int jarg1);

        /// <summary>
        /// Builds an event from an int state.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_TurningStateChangedEventProxy")]
        public static extern IntPtr new_TurningStateChangedEventProxy(int jarg1);

        /// <summary>
        /// Creates a working mode vector.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_WorkingModeVector")]
        public static extern IntPtr new_WorkingModeVector();

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_xx")]
        public static extern IntPtr xx();

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_xy")]
        public static extern IntPtr xy(int jarg1, int jarg2, int jarg3, int jarg4);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_xz")]
        public static extern void xz(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ya")]
        public static extern int ya(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_yb")]
        public static extern void yb(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_yc")]
        public static extern int yc(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_yd")]
        public static extern void yd(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_ye")]
        public static extern int ye(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_yf")]
        public static extern void yf(HandleRef jarg1, int jarg2);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_yg")]
        public static extern int yg(HandleRef jarg1);

        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_yh")]
        public static extern void yh(HandleRef jarg1);

        /// <summary>
        /// Overloads by parameter type the managed method of the same name above; a call passing
        /// one HandleRef binds here and reaches the __SWIG_1 export, while the six-argument call
        /// reaches the plain export.
        /// </summary>
        [DllImport("Brimeto.Ssi.CSWrapped.TotalStation", EntryPoint = "CSharp_new_InvalidTrackingObservationsExceptionProxy__SWIG_1")]
        public static extern IntPtr new_InvalidTrackingObservationsExceptionProxy(HandleRef jarg1);
    }
}

