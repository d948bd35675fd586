using System;
using System.Runtime.InteropServices;

namespace CallaRa
{
    /// <summary>
    /// Field order and sizes must match the native notification header exactly, since the layout is
    /// sequential and read by marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SceneGraph_NMHDR
    {
        public IntPtr _hWndFrom; public IntPtr HWndFrom { get { return _hWndFrom; } }
        public IntPtr _idFrom;   public IntPtr IDFromPtr { get { return _idFrom; } }
                                 /// <summary>
                                 /// Truncates the pointer-sized id to 32 bits; an id above int
                                 /// range on a 64-bit process would throw or wrap.
                                 /// </summary>
                                 public int    IDFrom { get { return _idFrom.ToInt32(); } }
        [MarshalAs(UnmanagedType.U4)] public  uint  _Code; public uint Code { get { return _Code; } }

        [MarshalAs(UnmanagedType.U8)] public  ulong _PtID; public ulong PtID { get { return _PtID; } }

        public static readonly SceneGraph_NMHDR Empty;
        static SceneGraph_NMHDR()
        { // I do not know a better way to "clear" a struct :-/
          //   However, it has to be Zero. Everything else would make no sense.
          //   Beside of skip hacking like this, writing members one by one would do too ...
          Empty = new SceneGraph_NMHDR();
        }
    }
}
