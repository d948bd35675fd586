/*
 * User32 imports for creating and destroying native windows and for loading icons, plus Win32
 * message and style constants.
 */
using System;
using System.Runtime.InteropServices;

namespace TelnoLin
{
	public static class NativeCommand
	{
		public const int WM_NOTIFY  = 0x004E;
		public const int WS_CHILD   = 0x40000000;
		public const int WS_VISIBLE = 0x10000000;

		/// <summary>
		/// SetLastError lets a caller read Marshal.GetLastWin32Error when IntPtr.Zero comes back.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern IntPtr CreateWindowEx(int exStyle, string className, string windowName, int style,
		                                           int x, int y, int width, int height,
		                                           IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr param);
		[DllImport("user32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool DestroyWindow(IntPtr hWnd);
		/// <summary>
		/// With a zero hInstance, iconName carries a system icon ID cast to a pointer, as
		/// MessageWndBase.GetIconSource passes it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "LoadIconW")]
		public static extern IntPtr LoadIcon(IntPtr hInstance, IntPtr iconName);
	}
}
