/*
 * Exposes the point-picker renderer's entry points directly as public externs, so callers get each
 * native int code unchanged rather than a CommonState. It hosts a native GL window under a parent
 * window and builds a 3D model from PDProxy.PD_3DModelParam. It also moves sub-mesh choices and
 * picked points in and out, partly in the same shapes that PDProxy.DllProxy stores per surface.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace PPProxy
{
  /// <summary>
  /// Static wrappers of the point-picker renderer (8-bit text build); see stubs/PointPickerDll/PointPickerDll.h.
  /// </summary>
  public static class DllProxy
  {
    /// <summary>
    /// The runtime resolves this library on the first call to any of these methods; if it is
    /// missing, that call throws DllNotFoundException.
    /// </summary>
    private const string cDll = "PointPickerDll";

    /// <summary>
    /// ChangeNativeGLWnd and DestroyNativeGLWnd take no window handle, so the library keeps hold of
    /// the window created here.
    /// </summary>
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int CreateNativeGLWnd( out IntPtr hWndGL, int x, int y, int cx, int cy, IntPtr hWndParent, uint id );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int ChangeNativeGLWnd( int x, int y, int cx, int cy, int bHide, int bRepaint );
    /// <summary>
    /// UnmanagedType.Bool sends the flag as a 4-byte Win32 BOOL.
    /// </summary>
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int DestroyNativeGLWnd( [MarshalAs(UnmanagedType.Bool)] bool bFreeModel );
    /// <summary>
    /// The WindowState enum crosses as its underlying int value.
    /// </summary>
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int GetParentWndRect( out WindowState wndState, out double l, out double t, out double w, out double h );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int SetParentWndRect( WindowState wndState, double l, double t, double w, double h );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int GetDrawDesc( ref SceneGraph_DrawDesc d );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int SetDrawDesc( ref SceneGraph_DrawDesc d );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int GetViewConfigXml( out SimpleDataList l );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int SetViewConfigXml( string xml );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Activate3DPointSel();
    /// <summary>
    /// param is passed by value as a copy of the struct, in the form
    /// PDProxy.DllProxy.GetSurface3DModelParam fills it. The returned modelID names the model in
    /// the sub-mesh calls.
    /// </summary>
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Generate3DModel( out uint modelID, PDProxy.PD_3DModelParam param, string defaultPath );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Get3DModelSubMeshInfo( out SimpleDataList l, uint modelID );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Change3DModelSubMeshUsage( uint meshIdx, uint modelID, int bUse );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Get3DModelSubMeshSelCSV( out SimpleDataList l, uint modelID );
    /// <summary>
    /// Takes an unmanaged pointer, so the caller owns that buffer and must keep it valid for the
    /// duration of the call.
    /// </summary>
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Set3DModelSubMeshSelCSV( IntPtr csv, uint modelID );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int ClearDynDataList( out SimpleDataList l );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Set3DPointSelDescList( ref SimpleDataList l );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Get3DPointSelDescList( out SimpleDataList l );
    /// <summary>
    /// Takes a pointer and a count, the same shape as pPts and qPts in
    /// PDProxy.DllProxy.Set3DModelMarkerArray.
    /// </summary>
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Set3DPointSelDescArray( IntPtr pts, ulong count );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Set3DPointSelDesc( ref PDProxy.PD_3DModelPoint d, ulong id );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Get3DPointSelDesc( ulong id, out PDProxy.PD_3DModelPoint d );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int DeleteSelectedPoint( ulong id );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Save3DPointSelDescListToFile( string path );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Set3DModelTexFromFile( string path );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Reset3DModelTex();
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int SetDefaultViewPose( [MarshalAs(UnmanagedType.Bool)] bool bTwisted );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int CanGenerate3DModelMarkerPoints( out int n );
    [DllImport( cDll, CharSet = CharSet.Ansi )] public static extern int Generate3DModelMarkerPoints( int level );
  }
}
