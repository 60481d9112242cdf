// Stand-in for the Brimeto SDK (Brimeto.Ssi.DriverProxy.Common.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Ssi.CSWrapped.Common, written from its callers in the Brimeto.Ssi.DriverProxy.* projects; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.Ssi.DriverProxy.Common.Wrapper {

public partial class BrimetoSsiCommonPINVOKE {
  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ISsiInterfaceProxy")]
  public static extern void delete_ISsiInterfaceProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_IDriverProxy")]
  public static extern void delete_IDriverProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IDriverProxy_loadDriver")]
  public static extern global::System.IntPtr IDriverProxy_loadDriver(string jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IDriverProxy_createSensor")]
  public static extern global::System.IntPtr IDriverProxy_createSensor(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IDriverProxy_getBrimetoId")]
  public static extern string IDriverProxy_getBrimetoId(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ISensorProxy")]
  public static extern void delete_ISensorProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_getInterface")]
  public static extern global::System.IntPtr ISensorProxy_getInterface(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_isSupported")]
  [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern bool ISensorProxy_isSupported(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_listSupportedInterfaceTypes")]
  public static extern global::System.IntPtr ISensorProxy_listSupportedInterfaceTypes(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_listLicensedInterfaceTypes")]
  public static extern global::System.IntPtr ISensorProxy_listLicensedInterfaceTypes(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_listSupportedConnectionTypes")]
  public static extern global::System.IntPtr ISensorProxy_listSupportedConnectionTypes(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_connect")]
  public static extern void ISensorProxy_connect(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_cancelConnect")]
  public static extern void ISensorProxy_cancelConnect(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISensorProxy_disconnect")]
  public static extern void ISensorProxy_disconnect(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_SphericalAnglesProxy")]
  public static extern void delete_SphericalAnglesProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_new_SphericalAnglesProxy")]
  public static extern IntPtr new_SphericalAnglesProxy(double jarg1, double jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_SphericalAnglesProxy_getHorizontalAngle")]
  public static extern double SphericalAnglesProxy_getHorizontalAngle(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_SphericalAnglesProxy_getVerticalAngle")]
  public static extern double SphericalAnglesProxy_getVerticalAngle(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_IInstrumentErrorProxy")]
  public static extern void delete_IInstrumentErrorProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_IFrameProxy")]
  public static extern void delete_IFrameProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IFrameProxy_clone")]
  public static extern global::System.IntPtr IFrameProxy_clone(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IFrameProxy_getFrameType")]
  public static extern int IFrameProxy_getFrameType(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_TimeEstimateProxy")]
  public static extern void delete_TimeEstimateProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_TimeEstimateProxy_getTimeElapsed")]
  public static extern double TimeEstimateProxy_getTimeElapsed(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_TimeEstimateProxy_getTimeRemaining")]
  public static extern double TimeEstimateProxy_getTimeRemaining(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_TimeEstimateProxy_getPredictedDuration")]
  public static extern double TimeEstimateProxy_getPredictedDuration(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_I3DPointProxy")]
  public static extern void delete_I3DPointProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_I3DPointProxy_getCartesian3DPoint")]
  public static extern global::System.IntPtr I3DPointProxy_getCartesian3DPoint(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_Cartesian3DPointProxy_SWIGUpcast")]
  public static extern global::System.IntPtr Cartesian3DPointProxy_SWIGUpcast(IntPtr jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_Cartesian3DPointProxy")]
  public static extern void delete_Cartesian3DPointProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_Cartesian3DPointProxy_getX")]
  public static extern double Cartesian3DPointProxy_getX(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_Cartesian3DPointProxy_getY")]
  public static extern double Cartesian3DPointProxy_getY(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_Cartesian3DPointProxy_getZ")]
  public static extern double Cartesian3DPointProxy_getZ(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_Spherical3DPointProxy_SWIGUpcast")]
  public static extern global::System.IntPtr Spherical3DPointProxy_SWIGUpcast(IntPtr jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_Spherical3DPointProxy")]
  public static extern void delete_Spherical3DPointProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_I2DPointProxy")]
  public static extern void delete_I2DPointProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_I2DPointProxy_getLuminance")]
  public static extern global::System.IntPtr I2DPointProxy_getLuminance(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_I2DPointProxy_getColor")]
  public static extern global::System.IntPtr I2DPointProxy_getColor(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ILuminanceProxy")]
  public static extern void delete_ILuminanceProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ILuminanceProxy_getOneByteLuminance")]
  public static extern global::System.IntPtr ILuminanceProxy_getOneByteLuminance(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IOneByteLuminanceProxy_SWIGUpcast")]
  public static extern global::System.IntPtr IOneByteLuminanceProxy_SWIGUpcast(IntPtr jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_IOneByteLuminanceProxy")]
  public static extern void delete_IOneByteLuminanceProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IOneByteLuminanceProxy_getLuminance")]
  public static extern byte IOneByteLuminanceProxy_getLuminance(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_IColorProxy")]
  public static extern void delete_IColorProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IColorProxy_getRGBColorModel")]
  public static extern global::System.IntPtr IColorProxy_getRGBColorModel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_IRGBColorModelProxy")]
  public static extern void delete_IRGBColorModelProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IRGBColorModelProxy_getRed")]
  public static extern byte IRGBColorModelProxy_getRed(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IRGBColorModelProxy_getGreen")]
  public static extern byte IRGBColorModelProxy_getGreen(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IRGBColorModelProxy_getBlue")]
  public static extern byte IRGBColorModelProxy_getBlue(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationContainerProxy")]
  public static extern void delete_ICalibrationContainerProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_getType")]
  public static extern int ICalibrationContainerProxy_getType(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_getSteps")]
  public static extern global::System.IntPtr ICalibrationContainerProxy_getSteps(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_listSupportedCalibrationRequirementTypes")]
  public static extern global::System.IntPtr ICalibrationContainerProxy_listSupportedCalibrationRequirementTypes(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_getCalibrationRequirement")]
  public static extern global::System.IntPtr ICalibrationContainerProxy_getCalibrationRequirement(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_listSupportedCalibrationParameterTypes")]
  public static extern global::System.IntPtr ICalibrationContainerProxy_listSupportedCalibrationParameterTypes(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_createParameter")]
  public static extern global::System.IntPtr ICalibrationContainerProxy_createParameter(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_runCalibrationBlocking")]
  public static extern void ICalibrationContainerProxy_runCalibrationBlocking(global::System.Runtime.InteropServices.HandleRef jarg1, global::System.Runtime.InteropServices.HandleRef jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_addCalibrationStepChangedListener")]
  public static extern void ICalibrationContainerProxy_addCalibrationStepChangedListener(global::System.Runtime.InteropServices.HandleRef jarg1, global::System.Runtime.InteropServices.HandleRef jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerProxy_removeCalibrationStepChangedListener")]
  public static extern void ICalibrationContainerProxy_removeCalibrationStepChangedListener(global::System.Runtime.InteropServices.HandleRef jarg1, global::System.Runtime.InteropServices.HandleRef jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationRequirementProxy")]
  public static extern void delete_ICalibrationRequirementProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationRequirementProxy_getType")]
  public static extern int ICalibrationRequirementProxy_getType(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationResultProxy")]
  public static extern void delete_ICalibrationResultProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationResultProxy_getCalibrationResultType")]
  public static extern int ICalibrationResultProxy_getCalibrationResultType(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationStepProxy")]
  public static extern void delete_ICalibrationStepProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationStepProxy_confirm")]
  public static extern void ICalibrationStepProxy_confirm(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationStepProxy_cancel")]
  public static extern void ICalibrationStepProxy_cancel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationStepProxy_getType")]
  public static extern int ICalibrationStepProxy_getType(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationStepProxy_getResults")]
  public static extern global::System.IntPtr ICalibrationStepProxy_getResults(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationParameterProxy")]
  public static extern void delete_ICalibrationParameterProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationParameterProxy_getType")]
  public static extern int ICalibrationParameterProxy_getType(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCalibrationProxy_SWIGUpcast")]
  public static extern global::System.IntPtr ISsiCalibrationProxy_SWIGUpcast(IntPtr jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ISsiCalibrationProxy")]
  public static extern void delete_ISsiCalibrationProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCalibrationProxy_getSsiCalibration")]
  public static extern global::System.IntPtr ISsiCalibrationProxy_getSsiCalibration(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCalibrationProxy_listSupportedCalibrations")]
  public static extern global::System.IntPtr ISsiCalibrationProxy_listSupportedCalibrations(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCalibrationProxy_getActiveCalibrationType")]
  public static extern int ISsiCalibrationProxy_getActiveCalibrationType(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_new_ICalibrationStepChangedListenerProxy")]
  public static extern IntPtr new_ICalibrationStepChangedListenerProxy();

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationStepChangedListenerProxy")]
  public static extern void delete_ICalibrationStepChangedListenerProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationStepChangedListenerProxy_director_connect")]
  public static extern void ICalibrationStepChangedListenerProxy_director_connect(global::System.Runtime.InteropServices.HandleRef jarg1, ICalibrationStepChangedListenerProxy.SwigDelegateICalibrationStepChangedListenerProxy_0 delegate0);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCorrectionValuesProxy_SWIGUpcast")]
  public static extern global::System.IntPtr ISsiCorrectionValuesProxy_SWIGUpcast(IntPtr jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ISsiCorrectionValuesProxy")]
  public static extern void delete_ISsiCorrectionValuesProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCorrectionValuesProxy_getSsiCorrectionValues")]
  public static extern global::System.IntPtr ISsiCorrectionValuesProxy_getSsiCorrectionValues(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCorrectionValuesProxy_isSupported")]
  [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
  public static extern bool ISsiCorrectionValuesProxy_isSupported(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ISsiCorrectionValuesProxy_getError")]
  public static extern global::System.IntPtr ISsiCorrectionValuesProxy_getError(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_SsiExceptionProxy")]
  public static extern void delete_SsiExceptionProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_new_IStreamingStateChangedListenerProxy")]
  public static extern IntPtr new_IStreamingStateChangedListenerProxy();

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_IStreamingStateChangedListenerProxy")]
  public static extern void delete_IStreamingStateChangedListenerProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_IStreamingStateChangedListenerProxy_director_connect")]
  public static extern void IStreamingStateChangedListenerProxy_director_connect(global::System.Runtime.InteropServices.HandleRef jarg1, IStreamingStateChangedListenerProxy.SwigDelegateIStreamingStateChangedListenerProxy_0 delegate0);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationResultVector_size")]
  public static extern uint ICalibrationResultVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationResultVector_getitem")]
  public static extern global::System.IntPtr ICalibrationResultVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationResultVector")]
  public static extern void delete_ICalibrationResultVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationStepVector_size")]
  public static extern uint ICalibrationStepVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationStepVector_getitem")]
  public static extern global::System.IntPtr ICalibrationStepVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationStepVector")]
  public static extern void delete_ICalibrationStepVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_CalibrationRequirementTypeVector_size")]
  public static extern uint CalibrationRequirementTypeVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_CalibrationRequirementTypeVector_getitem")]
  public static extern int CalibrationRequirementTypeVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_CalibrationRequirementTypeVector")]
  public static extern void delete_CalibrationRequirementTypeVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_SsiInterfaceTypeVector_size")]
  public static extern uint SsiInterfaceTypeVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_SsiInterfaceTypeVector_getitem")]
  public static extern int SsiInterfaceTypeVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_SsiInterfaceTypeVector")]
  public static extern void delete_SsiInterfaceTypeVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ConnectionTypeVector_size")]
  public static extern uint ConnectionTypeVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ConnectionTypeVector_getitem")]
  public static extern int ConnectionTypeVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ConnectionTypeVector")]
  public static extern void delete_ConnectionTypeVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_CalibrationParameterTypeVector_size")]
  public static extern uint CalibrationParameterTypeVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_CalibrationParameterTypeVector_getitem")]
  public static extern int CalibrationParameterTypeVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_CalibrationParameterTypeVector")]
  public static extern void delete_CalibrationParameterTypeVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerVector_size")]
  public static extern uint ICalibrationContainerVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationContainerVector_getitem")]
  public static extern global::System.IntPtr ICalibrationContainerVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationContainerVector")]
  public static extern void delete_ICalibrationContainerVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationParameterVector_size")]
  public static extern uint ICalibrationParameterVector_size(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationParameterVector_getitem")]
  public static extern global::System.IntPtr ICalibrationParameterVector_getitem(global::System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_delete_ICalibrationParameterVector")]
  public static extern void delete_ICalibrationParameterVector(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_new_ICalibrationParameterVector")]
  public static extern IntPtr new_ICalibrationParameterVector();

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Ssi.CSWrapped.Common", EntryPoint="CSharp_ICalibrationParameterVector_Add")]
  public static extern void ICalibrationParameterVector_Add(global::System.Runtime.InteropServices.HandleRef jarg1, global::System.Runtime.InteropServices.HandleRef jarg2);
}

}
