using System.Runtime.InteropServices;

namespace CallaRa
{
 /// <summary>
 /// Flags are 4-byte ints rather than bool so each field stays 4 bytes wide like the native side.
 /// </summary>
 [StructLayout(LayoutKind.Sequential)]
 public struct SceneGraph_DrawDesc
 {
  /// <summary>
  /// Any positive value counts as true; zero and negative values read as false.
  /// </summary>
  [MarshalAs(UnmanagedType.I4)] public int _bShowTex;         public bool ShowTex          { get { return _bShowTex > 0; } }
  [MarshalAs(UnmanagedType.I4)] public int _bWireFrameMesh;   public bool WireFrameMesh    { get { return _bWireFrameMesh > 0; } }
  [MarshalAs(UnmanagedType.I4)] public int _bUseZBuffer;      public bool UseZBuffer       { get { return _bUseZBuffer > 0; } }
  /// <summary>
  /// No range check; a value outside the enum still casts and shows up as an unnamed CullModeTyp.
  /// </summary>
  [MarshalAs(UnmanagedType.I4)] public int _tCullMode;        public CullModeTyp CullMode  { get { return (CullModeTyp)_tCullMode; } }
  [MarshalAs(UnmanagedType.R4)] public float _PtSelImgSz;     public float PtSelImgSz      { get { return _PtSelImgSz;    } }
  [MarshalAs(UnmanagedType.I4)] public int _MarkerPtLevel;    public int MarkerPtLevel     { get { return _MarkerPtLevel; } }
  [MarshalAs(UnmanagedType.I4)] public int _TwistedDefaultPose;public bool TwistedDefaultPose { get { return _TwistedDefaultPose > 0; } }
  [MarshalAs(UnmanagedType.I4)] public int _ShowOrigin;       public bool ShowOrigin       { get { return _ShowOrigin > 0; } }

  /// <summary>
  /// All-zero instance, meaning every flag off and cull mode 0.
  /// </summary>
  public static readonly SceneGraph_DrawDesc Empty;
  static SceneGraph_DrawDesc()
  { // I do not know a better way to "clear" a struct :-/
    //   However, it has to be Zero. Everything else would make no sense.
    //   Beside of skip hacking like this, writing members one by one would do too ...
    Empty = new SceneGraph_DrawDesc();
  }

 }
}
