using System.Runtime.InteropServices;

namespace CallaRa
{
 /// <summary>
 /// Unicode charset makes the fixed description 72 UTF-16 chars, 144 bytes, in the native layout.
 /// </summary>
 [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
 public struct PointSelDesc
 {
  /// <summary>
  /// The 8-byte id first, then a 4-byte index; sequential layout may pad after the index depending
  /// on native packing, so keep the order unchanged.
  /// </summary>
  [MarshalAs(UnmanagedType.U8)] public  ulong _ID;                              public ulong ID       { get { return _ID; } }
                        [MarshalAs(UnmanagedType.I4)] public  int  _iPt;        public int PtIdx      { get { return _iPt; } }
  [MarshalAs(UnmanagedType.R4)] public float _CoordX;                           public float CoordX   { get { return _CoordX; } }
  [MarshalAs(UnmanagedType.R4)] public float _CoordY;                           public float CoordY   { get { return _CoordY; } }
  [MarshalAs(UnmanagedType.R4)] public float _CoordZ;                           public float CoordZ   { get { return _CoordZ; } }
  [MarshalAs(UnmanagedType.I4)] public int   _bTCSet;                            public bool  IsTCSet  { get { return _bTCSet > 0; } }
  [MarshalAs(UnmanagedType.R4)] public float _TCU;                              public float TCX      { get { return _TCU; } }
  [MarshalAs(UnmanagedType.R4)] public float _TCV;                              public float TCY      { get { return _TCV; } }
  [MarshalAs(UnmanagedType.R4)] public float _TCW;                              public float TCZ      { get { return _TCW; } }
  /// <summary>
  /// Marshalling reserves room for a terminator, so at most 71 characters survive a round trip.
  /// </summary>
  [MarshalAs(UnmanagedType.ByValTStr, SizeConst=72)] public string _Desc;       public string Desc   { get { return _Desc; } }
  [MarshalAs(UnmanagedType.I4)] public int _bUse;                               public bool  IsUsed   { get { return _bUse > 0; } }

  /// <summary>
  /// Zero id, zero coordinates, unused, no texture coordinates, and a null description.
  /// </summary>
  public static readonly PointSelDesc Empty;
  static PointSelDesc()
  { // I do not know a better way to "clear" a struct :-/
    //   However, it has to be Zero. Everything else would make no sense.
    //   Beside of skip hacking like this, writing members one by one would do too ...
    Empty = new PointSelDesc();
  }

 }
}
