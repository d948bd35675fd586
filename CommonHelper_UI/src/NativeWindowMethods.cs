/*
 * Declares the Win32 window styles and messages this program uses, along with user32 entry points
 * for creating and destroying windows.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonHelper_UI
{
  [Flags]
  public enum WindowStyles : uint
  {
    WS_VISIBLE = 0x10000000,
    WS_CHILD = 0x40000000
  }
  public enum WM
  {
    WM_SIZE = 0x0005,
    WM_NOTIFY = 0x004E
  }
  public static class NativeWindowMethods
  {
    /// <summary>
    /// Binds the wide-character variant explicitly. SetLastError lets Marshal.GetLastWin32Error
    /// report why an IntPtr.Zero result failed.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
                                               int x, int y, int width, int height,
                                               IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr param);
    /// <summary>
    /// The native BOOL result is marshalled to a .NET bool.
    /// </summary>
    [DllImport("user32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool DestroyWindow(IntPtr hWnd);
  }
}
