/*
 * Embeds a native OpenGL window in WPF through HwndHost. BuildWindowCore creates a plain "static"
 * child window with the size given to the constructor, then asks the PPProxy native library to
 * create the GL window inside it. Both handles are kept in fields and exposed read-only.
 * DestroyWindowCore removes the GL window before the static host. WndProc passes WM_SIZE on to the
 * native library so the GL window follows the host's size. DestroyWindowExplicit lets the owning
 * window run that teardown itself.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CommonHelper_UI;
using PointPickerVM;

namespace ProjectDesignView
{
    //
    // OpenGL-Window for 3DModelView as HwndHost
    //
    public class OpenGLWndHost_3DModelView : HwndHost
    {
        //
        // Volatile stuff
        //
        protected   PointPickerVM.ViewModel     _ViewModel;
        /// <summary>
        /// The host size in whole pixels is truncated from the doubles given to the constructor and
        /// is read only when the native windows are created.
        /// </summary>
        protected int                           _HostW;
        protected int                           _HostH;
        /// <summary>
        /// These are the child-window IDs passed when the static host and the GL window are
        /// created.
        /// </summary>
        protected const uint                    HOST_ID         = 1;
        protected const uint                    GLWND_ID        = 2;
        protected IntPtr                        _hWndHost       = IntPtr.Zero;
        protected IntPtr                        _hWndGL         = IntPtr.Zero;
        //
        // Ctor
        //
        public          OpenGLWndHost_3DModelView( double width, double height, PointPickerVM.ViewModel viewModel )
        {
            _HostW  = (int)width;
            _HostH  = (int)height;
            _ViewModel = viewModel ;
            return;
        }
        //
        // public access
        //
        public IntPtr  HWndHost
        {
            get { return _hWndHost; }
        }
        public IntPtr   HWndGL
        {
            get { return _hWndGL; }
        }
        //
        // Overridables of Hwndhost
        //
        protected override HandleRef    BuildWindowCore( HandleRef hwndParent )
        {
            // If a host already exists, a second build returns a null handle instead of creating
            // another window.
            if (_hWndHost != IntPtr.Zero)
            {
                return new HandleRef(this, IntPtr.Zero);
            }
            // Create host
            _hWndHost = NativeWindowMethods.CreateWindowEx(
                0,
                "static",
                "",
                (int)( WindowStyles.WS_CHILD | WindowStyles.WS_VISIBLE ),
                0, 0,
                _HostW,
                _HostH,
                hwndParent.Handle,
                new IntPtr(HOST_ID),
                IntPtr.Zero,
                0 );
            if (_hWndHost == IntPtr.Zero)
            {
                return new HandleRef(this, IntPtr.Zero);
            }
            // Now create opengl 
            if (PPProxy.DllProxy.CreateNativeGLWnd( out _hWndGL, 0, 0, _HostW, _HostH, _hWndHost, GLWND_ID ) != 0)
            {
                return new HandleRef(this, _hWndHost); // > The window which will be parent of the HwndHost displayed outside WPF
            }
            DestroyWindowCore(new HandleRef(this, _hWndHost)); 
            return new HandleRef(this, IntPtr.Zero);
        }
        protected override void DestroyWindowCore( HandleRef hwnd )
        {
            // Acts only when the handle matches the stored host. Both fields are reset afterwards
            // to mark the pair as gone.
            if (hwnd.Handle == _hWndHost)
            {
                if (_hWndGL != IntPtr.Zero)
                {
                    PPProxy.DllProxy.DestroyNativeGLWnd( false );
                    _hWndGL = IntPtr.Zero;
                }
                NativeWindowMethods.DestroyWindow(_hWndHost);
                _hWndHost = IntPtr.Zero;
            }
            return;
        }
        protected override IntPtr   WndProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (_hWndGL != IntPtr.Zero)
            {
                if ( msg == (int)WM.WM_SIZE )
                {
                    // WM_SIZE packs the new client width into the low 16 bits of lParam and the
                    // height into the high 16 bits. For example, 0x01E00280 gives width 640 and
                    // height 480.
                    int contSize = lParam.ToInt32();
                    PPProxy.DllProxy.ChangeNativeGLWnd( 0, 0, contSize & 0xffff, (contSize >> 16) & 0xffff, 0, 1);
                    handled = true;
                }
                else
                {
                    // Other messages are reported as unhandled so that default processing still
                    // runs.
                    handled = false;
                }
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// The owning window can call this to tear down the native windows itself. It runs the same
        /// steps as DestroyWindowCore for the current host handle.
        /// </summary>
        public void     DestroyWindowExplicit()
        {
            DestroyWindowCore(new HandleRef(this, _hWndHost));
        }
    }
}
