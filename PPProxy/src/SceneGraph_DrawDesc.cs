/*
 * Carries the point picker's scene drawing options to and from native code in sequential layout,
 * so field order and sizes must match the native structure exactly.
 */
using System.Runtime.InteropServices;

namespace PPProxy
{
  [StructLayout(LayoutKind.Sequential)]
  public struct SceneGraph_DrawDesc
  {
    [MarshalAs(UnmanagedType.I4)] public int   _bShowTex;
    [MarshalAs(UnmanagedType.I4)] public int   _bWireFrameMesh;
    [MarshalAs(UnmanagedType.I4)] public int   _bUseZBuffer;
    [MarshalAs(UnmanagedType.I4)] public int   _tCullMode;
    /// <summary>
    /// The only four-byte float here; the other fields are four-byte ints.
    /// </summary>
    [MarshalAs(UnmanagedType.R4)] public float _PtSelImgSz;
    [MarshalAs(UnmanagedType.I4)] public int   _MarkerPtLevel;
    [MarshalAs(UnmanagedType.I4)] public int   _TwistedDefaultPose;
    [MarshalAs(UnmanagedType.I4)] public int   _ShowOrigin;
  }
}
