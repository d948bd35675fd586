/*
 * Header of a point picker notification: the command code says what changed and PtID names the
 * affected point.
 */
using System;
using System.Runtime.InteropServices;

namespace PPProxy
{
  [StructLayout(LayoutKind.Sequential)]
  public struct SceneGraph_NMHDR
  {
    public enum Code_Val : uint
    {
      /// <summary>
      /// Reuses the scene graph command's value under a focus name.
      /// </summary>
      NM_SET_FOCUS = (uint)SceneGraphNotifyCmdTyp.Clear_Focus
    }
    public IntPtr _hWndFrom;
    public IntPtr _idFrom;
    [MarshalAs(UnmanagedType.U4)] public  uint  _Code; public uint Code { get { return _Code; } }
    [MarshalAs(UnmanagedType.U8)] public  ulong _PtID; public ulong PtID { get { return _PtID; } }
  }
}
