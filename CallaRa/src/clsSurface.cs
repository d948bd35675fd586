using System.Runtime.InteropServices;

namespace CallaRa
{
 public static class SurfaceHlp
 {
  /// <summary>
  /// Each table is indexed by the numeric value of its enum; reordering entries changes the shown
  /// names.
  /// </summary>
  public static readonly string   [] clMeshPrimitiveTypDesc   = { "Unknown", "Points", "Lines", "Line Strip", "Triangles", "Triangle Strip", "Triangle Fan", "Undefined" };
  public static readonly string   [] clSurfaceProfileTypDesc  = { "Unspecific", "2D", "3D", "Undefined" };
  public static readonly string   [] clSurfaceTypDesc         = { "Unspecific", "Flat", "Cylinder", "Dome", "Panadome", "Custom Model", "Dome Equirectangular", "Cone", "Disc", "Undefined" };
  public static readonly string   [] clCullModeDesc           = { "Model Depended", "No Culling", "Clockwise", "Counter Clockwise", "Undefined" };

  // surface slief cannot handel this but we have to
  public static string GetMeshPrimitiveTypDesc( int tPrimitive ){ if(tPrimitive < 0 || tPrimitive >= 7)  return clMeshPrimitiveTypDesc[0];    else return clMeshPrimitiveTypDesc[tPrimitive]; }
 }

 /// <summary>
 /// Layout mirrors the native model parameter block; every fixed-size array must hold exactly its
 /// SizeConst elements before marshalling.
 /// </summary>
 [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
 public struct PD_3DModelParam
 {
  [MarshalAs(UnmanagedType.I4)]                            public SurfaceTyp _tSurface;
  /// <summary>
  /// 1024 UTF-16 chars are reserved, so paths of up to 1023 characters pass.
  /// </summary>
  [MarshalAs(UnmanagedType.ByValTStr, SizeConst=1024)] public string  _strFileName;
  [MarshalAs(UnmanagedType.I4)]  public int _bOutside;

  [MarshalAs(UnmanagedType.R4)]  public float _Radius;
  [MarshalAs(UnmanagedType.R4)]  public float _Radius2;
  /// <summary>
  /// Fixed arrays marshal with their declared count; a null or shorter array fails or corrupts the
  /// block, which is why the constructor allocates them all.
  /// </summary>
  [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public float[]         _vDim;        ///< [2] Width/Height          of Surface in meter, unused for Dome
  [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public float[]         _vAngleDlt;   ///< [2] Angle width/height (not for Cylinder) on surface in radians
  [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public float[]         _vAngleLTRB;  ///< [4] Angle left / top/ right/ bottom  (not for Cylinder) on surface in radians
  [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public float[]         _vAngleLatFL; ///< [2] Angle field latitude/longitude in radians (only for Panadome, Dome Equirec )
  [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public float[]         _vDimDlt;     ///< [2] dimensions 2d / 3d in meter
  [MarshalAs(UnmanagedType.I4)] public int        _ModelUse_CntSpaceW;  ///< 3d model old or new uses space z = height, y = height. So: _ModelUse_CntSpaceW is Continuum space width for range mapping [_ModelUse_CntSpaceW ...]
  [MarshalAs(UnmanagedType.I4)] public int        _ModelUse_CntSpaceH;  ///<                                                          and    _ModelUse_CntSpaceH is Continuum space height for range mapping [... _ModelUse_CntSpaceH]
  [MarshalAs(UnmanagedType.I4)] public int        _ModelUse_ForceCulMode;///< force render state, currently used for model, overrides render Desc
  [MarshalAs(UnmanagedType.R4)] public float      _ModelUse_ScaleFactor;  ///< apply scale to models
  [MarshalAs(UnmanagedType.I4)] public int        _bModelUse_SuppressRootTransform;
  [MarshalAs(UnmanagedType.I4)] public int        _bModelUse_TC_Normalize;
  [MarshalAs(UnmanagedType.I4)] public int        _bModelUse_TC_Invert_U;
  [MarshalAs(UnmanagedType.I4)] public int        _bModelUse_TC_Invert_V;

  /// <summary>
  /// Not all-zero: this default sets the continuum space, scale factor and suppress/normalize flags
  /// to their non-zero values.
  /// </summary>
  public static readonly PD_3DModelParam Empty = new PD_3DModelParam( true );
  /// <summary>
  /// The argument only selects this overload; its value is ignored.
  /// </summary>
  public PD_3DModelParam( bool bClear )
  {
   _tSurface = SurfaceTyp.Unspecific;
   _strFileName = "";
   _bOutside = 0;
   _Radius = 0;
   _Radius2 = 0;
   _vDim = new float[2];
   _vAngleDlt = new float[2];
   _vAngleLTRB = new float[4];
   _vAngleLatFL = new float[2];
   _vDimDlt = new float[2];
   // Default continuum space is 3072 by 3072, used as the range mapping bounds for model
   // coordinates.
   _ModelUse_CntSpaceW = 3072;
   _ModelUse_CntSpaceH = 3072;
   _ModelUse_ForceCulMode = 0;
   // Scale factor 1 leaves model size unchanged; zero would collapse the model.
   _ModelUse_ScaleFactor = 1;
   // Root transform suppression and texture coordinate normalization are on by default, while U
   // and V inversion are off.
   _bModelUse_SuppressRootTransform = 1;
   _bModelUse_TC_Normalize = 1;
   _bModelUse_TC_Invert_U = 0;
   _bModelUse_TC_Invert_V = 0;
  }
 }

 /// <summary>
 /// Same layout as PointSelDesc, so both types must be changed together to stay identical.
 /// </summary>
 [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
 public struct PD_3DModelPoint
 {
  [MarshalAs(UnmanagedType.U8)] public  ulong _ID;                              public ulong ID       { get { return _ID; } }
                                [MarshalAs(UnmanagedType.I4)] public  int _iPt; public int PtIdx      { get { return _iPt; } }
  [MarshalAs(UnmanagedType.R4)] public float _CoordX;                           public float CoordX   { get { return _CoordX; } }
  [MarshalAs(UnmanagedType.R4)] public float _CoordY;                           public float CoordY   { get { return _CoordY; } }
  [MarshalAs(UnmanagedType.R4)] public float _CoordZ;                           public float CoordZ   { get { return _CoordZ; } }
  [MarshalAs(UnmanagedType.I4)] public int   _bTCSet;                            public bool  IsTCSet  { get { return _bTCSet > 0; } }
  [MarshalAs(UnmanagedType.R4)] public float _TCU;                              public float TCX      { get { return _TCU; } }
  [MarshalAs(UnmanagedType.R4)] public float _TCV;                              public float TCY      { get { return _TCV; } }
  [MarshalAs(UnmanagedType.R4)] public float _TCW;                              public float TCZ      { get { return _TCW; } }
  [MarshalAs(UnmanagedType.ByValTStr, SizeConst=72)] public string _Desc;       public string Desc   { get { return _Desc; } }
  [MarshalAs(UnmanagedType.I4)] public int _bUse;                               public bool  IsUsed   { get { return _bUse > 0; } }

  public static readonly PD_3DModelPoint Empty;
  static PD_3DModelPoint()
  { // I do not know a better way to "clear" a struct :-/
    //   However, it has to be Zero. Everything else would make no sense.
    //   Beside of skip hacking like this, writing members one by one would do too ...
    Empty = new PD_3DModelPoint();
  }
 }

 /// <summary>
 /// Element type of the sub-mesh list; it is read by SimpleDataList with the marshalled size as
 /// stride.
 /// </summary>
 [StructLayout(LayoutKind.Sequential)]
 public struct PD_3DModelSubMeshInfo
 {
  [MarshalAs(UnmanagedType.U4)]  public    uint                   _iSubMesh;
  /// <summary>
  /// No Unicode charset on this struct, so the default ANSI marshalling applies and the name takes
  /// 72 bytes, unlike the Unicode descriptions.
  /// </summary>
  [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 72)] public      string                 _Name;
  [MarshalAs(UnmanagedType.I4)]  public    int                    _bUse;
  [MarshalAs(UnmanagedType.I4)]  public    int                    _bCCW;
  [MarshalAs(UnmanagedType.I4)]  public    int                    _bTCSet;
  [MarshalAs(UnmanagedType.I4)]  public    int                    _bPtColor;
  /// <summary>
  /// Numeric primitive type; pass it to GetMeshPrimitiveTypDesc for a display name.
  /// </summary>
  [MarshalAs(UnmanagedType.I4)]  public    int                    _tPrimitives;
  [MarshalAs(UnmanagedType.U8)]  public    ulong                  _qPrimitives; 
  [MarshalAs(UnmanagedType.U8)]  public    ulong                  _qPts;
  [MarshalAs(UnmanagedType.U8)]  public    ulong                  _qIdx;
  public PD_3DModelSubMeshInfo( bool bClear )
  {
   // All bits set marks "no sub-mesh", since 0 is a valid index.
   _iSubMesh = 0xffffffff;
   _Name = "";
   _bUse = 0;
   _bCCW = 0;
   _bTCSet = 0;
   _bPtColor = 0;
   _tPrimitives = 0; // MeshPrimitiveTyp;
   _qPrimitives = 0;
   _qPts = 0;
   _qIdx = 0;
  }
  /// <summary>
  /// Unlike a default struct, this instance carries the invalid index and an empty name.
  /// </summary>
  public static readonly PD_3DModelSubMeshInfo Empty = new PD_3DModelSubMeshInfo( true );
 }
}
