// Stand-in for the Brimeto SDK (Brimeto.ContractsProxy.Wrapper), which can't be had: a SWIG-style proxy over the native
// library Brimeto.Contracts.CSWrapped, written from its callers in Brimeto.Ssi.DriverProxy.Vision; each call fails as it would on a machine without that library.
using System;

namespace Brimeto.ContractsProxy.Wrapper {

public partial class BrimetoContractsProxyPINVOKE {
  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_delete_ICameraPropertyProxy")]
  public static extern void delete_ICameraPropertyProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_ICameraPropertyProxy_getPixelSize")]
  public static extern double ICameraPropertyProxy_getPixelSize(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_delete_IIntrinsicImagePropertyProxy")]
  public static extern void delete_IIntrinsicImagePropertyProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicImagePropertyProxy_getWidthInPixel")]
  public static extern int IIntrinsicImagePropertyProxy_getWidthInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicImagePropertyProxy_getHeightInPixel")]
  public static extern int IIntrinsicImagePropertyProxy_getHeightInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicImagePropertyProxy_getPrincipalDistanceInPixel")]
  public static extern double IIntrinsicImagePropertyProxy_getPrincipalDistanceInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicImagePropertyProxy_getPrincipalPointColumnInPixel")]
  public static extern double IIntrinsicImagePropertyProxy_getPrincipalPointColumnInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicImagePropertyProxy_getPrincipalPointRowInPixel")]
  public static extern double IIntrinsicImagePropertyProxy_getPrincipalPointRowInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_delete_IIntrinsicCroppingPropertyProxy")]
  public static extern void delete_IIntrinsicCroppingPropertyProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicCroppingPropertyProxy_getImageWidth")]
  public static extern int IIntrinsicCroppingPropertyProxy_getImageWidth(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicCroppingPropertyProxy_getImageHeight")]
  public static extern int IIntrinsicCroppingPropertyProxy_getImageHeight(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicCroppingPropertyProxy_getSourceColumnInPixel")]
  public static extern int IIntrinsicCroppingPropertyProxy_getSourceColumnInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicCroppingPropertyProxy_getSourceRowInPixel")]
  public static extern int IIntrinsicCroppingPropertyProxy_getSourceRowInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicCroppingPropertyProxy_getSourceWidthInPixel")]
  public static extern int IIntrinsicCroppingPropertyProxy_getSourceWidthInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicCroppingPropertyProxy_getSourceHeightInPixel")]
  public static extern int IIntrinsicCroppingPropertyProxy_getSourceHeightInPixel(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_delete_IIntrinsicDistortionImagePropertyProxy")]
  public static extern void delete_IIntrinsicDistortionImagePropertyProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getLens")]
  public static extern int IIntrinsicDistortionImagePropertyProxy_getLens(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getAngularMagnification")]
  public static extern double IIntrinsicDistortionImagePropertyProxy_getAngularMagnification(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getSymmetric2")]
  public static extern double IIntrinsicDistortionImagePropertyProxy_getSymmetric2(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getSymmetric4")]
  public static extern double IIntrinsicDistortionImagePropertyProxy_getSymmetric4(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getSymmetric6")]
  public static extern double IIntrinsicDistortionImagePropertyProxy_getSymmetric6(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getSymmetric8")]
  public static extern double IIntrinsicDistortionImagePropertyProxy_getSymmetric8(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getAsymmetricRow")]
  public static extern double IIntrinsicDistortionImagePropertyProxy_getAsymmetricRow(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IIntrinsicDistortionImagePropertyProxy_getAsymmetricCol")]
  public static extern double IIntrinsicDistortionImagePropertyProxy_getAsymmetricCol(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_delete_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy")]
  public static extern void delete_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionX")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionX(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionY")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionY(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionZ")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraPositionZ(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationX")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationX(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationY")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationY(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationZ")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getCameraRotationZ(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getHorizontalTrackerOffset")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getHorizontalTrackerOffset(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getVerticalTrackerOffset")]
  public static extern double IExtrinsicCameraRelativeToTelescopeImagePropertyProxy_getVerticalTrackerOffset(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_delete_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy")]
  public static extern void delete_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionX")]
  public static extern double IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionX(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionY")]
  public static extern double IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionY(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionZ")]
  public static extern double IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getPositionZ(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationX")]
  public static extern double IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationX(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationY")]
  public static extern double IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationY(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationZ")]
  public static extern double IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getRotationZ(global::System.Runtime.InteropServices.HandleRef jarg1);

  [global::System.Runtime.InteropServices.DllImport("Brimeto.Contracts.CSWrapped", EntryPoint="CSharp_IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getTrunnion")]
  public static extern double IExtrinsicTelescopeRelativeToInstrumentImagePropertyProxy_getTrunnion(global::System.Runtime.InteropServices.HandleRef jarg1);
}

}
