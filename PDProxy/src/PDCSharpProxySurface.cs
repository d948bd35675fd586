/*
 * Describes the 3D-model surface data that is marshaled to and from native code, and turns
 * surface-related codes into display text. SurfaceHlp holds description tables that are read by
 * integer position. GetMeshPrimitiveTypDesc guards its table against out-of-range codes, but the
 * other tables have no such accessor here. The three structs use sequential layout, so their field
 * order, MarshalAs types and SizeConst values fix the memory image on both sides; reordering a
 * field or changing a size changes that image. Boolean options travel as Int32 slots, and the
 * static Empty instances give callers a prepared starting value.
 */
using System;
using System.Runtime.InteropServices;

namespace PDProxy
{
	public static class SurfaceHlp
	{
		/// <summary>
		/// Returns the display text for a mesh primitive code held as a plain int, such as one read
		/// from native data. Any code below zero, or at or above MeshPrimitiveTyp.Undef, gets the
		/// Unknown entry instead of being used as an index. For example, -1 yields the Unknown text
		/// rather than throwing.
		/// </summary>
		public static string GetMeshPrimitiveTypDesc(int tPrimitive)
		{
			if (tPrimitive < 0 || tPrimitive >= (int)MeshPrimitiveTyp.Undef)
				return (clMeshPrimitiveTypDesc[(int)MeshPrimitiveTyp.Unknown]);

			return (clMeshPrimitiveTypDesc[tPrimitive]);
		}
		/// <summary>
		/// Read by the integer value of the mesh primitive enum, so its entries must stay in the
		/// same order as that enum's members.
		/// </summary>
		public static readonly string[] clMeshPrimitiveTypDesc = new string[]
		{
			"Unknown", "Points", "Lines", "Line Strip", "Triangles", "Triangle Strip", "Triangle Fan", "Undefined"
		};
		/// <summary>
		/// The text at index n describes code n, and each table ends with an "Undefined" entry;
		/// direct indexing by a caller has no bounds check.
		/// </summary>
		public static readonly string[] clSurfaceProfileTypDesc = new string[]
		{
			"Unspecific", "2D", "3D", "Undefined"
		};
		public static readonly string[] clSurfaceTypDesc = new string[]
		{
			"Unspecific", "Flat", "Cylinder", "Dome", "Panadome", "Custom Model", "Dome Equirectangular", "Cone", "Disc", "Undefined"
		};
		public static readonly string[] clCullModeDesc = new string[]
		{
			"Model Depended", "No Culling", "Clockwise", "Counter Clockwise", "Undefined"
		};
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct PD_3DModelParam
	{
		/// <summary>
		/// The enum travels as a 4-byte integer, so SurfaceTyp crosses the boundary by its number.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)]
		public SurfaceTyp _tSurface;
		/// <summary>
		/// Inline fixed buffer of 1024 characters, including the terminator; the marshaler
		/// truncates longer managed strings to fit.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		public string _strFileName;
		/// <summary>
		/// Flags prefixed with b are Int32 rather than Boolean, which keeps a fixed 4-byte slot;
		/// the constructor sets them to 0 or 1.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bOutside;
		[MarshalAs(UnmanagedType.R4)]
		public Single _Radius;
		[MarshalAs(UnmanagedType.R4)]
		public Single _Radius2;
		/// <summary>
		/// Fixed-length arrays embedded inline. The constructor allocates each with exactly its
		/// SizeConst length (2, 2, 4, 2, 2), which is the length the marshaler expects for the
		/// inline buffer.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public Single[] _vDim;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public Single[] _vAngleDlt;
		/// <summary>
		/// Four values in left, top, right, bottom order, the same order as the Rectangle_LTRB
		/// component indices in ParamHlp's category table.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public Single[] _vAngleLTRB;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public Single[] _vAngleLatFL;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public Single[] _vDimDlt;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _ModelUse_CntSpaceW;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _ModelUse_CntSpaceH;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _ModelUse_ForceCulMode;
		[MarshalAs(UnmanagedType.R4)]
		public Single _ModelUse_ScaleFactor;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bModelUse_SuppressRootTransform;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bModelUse_TC_Normalize;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bModelUse_TC_Invert_U;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bModelUse_TC_Invert_V;
		/// <summary>
		/// bClear is never read. It exists because C# before version 10 does not let a struct
		/// declare its own parameterless constructor, and new PD_3DModelParam() would leave every
		/// array null and every field zero. This constructor instead sets defaults: scale factor 1,
		/// root transform suppressed, texture-coordinate normalization on, and both content-space
		/// counts at 3072.
		/// </summary>
		public PD_3DModelParam(Boolean bClear)
		{
			_tSurface = SurfaceTyp.Unspecific;
			_strFileName = "";
			_bOutside = 0;
			_Radius = 0.0f;
			_Radius2 = 0.0f;
			_vDim = new Single[2];
			_vAngleDlt = new Single[2];
			_vAngleLTRB = new Single[4];
			_vAngleLatFL = new Single[2];
			_vDimDlt = new Single[2];
			_ModelUse_CntSpaceW = 3072;
			_ModelUse_CntSpaceH = 3072;
			_ModelUse_ForceCulMode = 0;
			_ModelUse_ScaleFactor = 1.0f;
			_bModelUse_SuppressRootTransform = 1;
			_bModelUse_TC_Normalize = 1;
			_bModelUse_TC_Invert_U = 0;
			_bModelUse_TC_Invert_V = 0;
		}
		/// <summary>
		/// Shared default instance built once. Assigning it copies the struct, but the five arrays
		/// are reference types, so each copy points to the same array objects; writing
		/// copy._vDim[0] also changes Empty._vDim[0].
		/// </summary>
		public static readonly PD_3DModelParam Empty = new PD_3DModelParam(true);
	}
	/// <summary>
	/// One model point laid out for marshaling: an identifier, a point index, an XYZ coordinate, an
	/// optional UVW texture coordinate with its set flag, a description and a use flag. The
	/// properties return the raw fields unchanged; they only turn the two Int32 flags into Boolean.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct PD_3DModelPoint
	{
		[MarshalAs(UnmanagedType.U8)]
		public UInt64 _ID;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _iPt;
		[MarshalAs(UnmanagedType.R4)]
		public Single _CoordX;
		[MarshalAs(UnmanagedType.R4)]
		public Single _CoordY;
		[MarshalAs(UnmanagedType.R4)]
		public Single _CoordZ;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bTCSet;
		[MarshalAs(UnmanagedType.R4)]
		public Single _TCU;
		[MarshalAs(UnmanagedType.R4)]
		public Single _TCV;
		[MarshalAs(UnmanagedType.R4)]
		public Single _TCW;
		/// <summary>
		/// 72-character inline buffer; the marshaler cuts longer descriptions.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 72)]
		public string _Desc;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bUse;
		public UInt64 ID { get { return _ID; } }
		public Int32 PtIdx { get { return _iPt; } }
		public Single CoordX { get { return _CoordX; } }
		public Single CoordY { get { return _CoordY; } }
		public Single CoordZ { get { return _CoordZ; } }
		/// <summary>
		/// Any positive value counts as set; zero and negative values read as false.
		/// </summary>
		public Boolean IsTCSet { get { return _bTCSet > 0; } }
		/// <summary>
		/// TCX, TCY and TCZ return the U, V and W texture fields, in that order.
		/// </summary>
		public Single TCX { get { return _TCU; } }
		public Single TCY { get { return _TCV; } }
		public Single TCZ { get { return _TCW; } }

		public String Desc { get { return _Desc; } }

		public Boolean IsUsed { get { return _bUse > 0; } }

		/// <summary>
		/// Never assigned, so it keeps the default value: every number is zero, both flags are
		/// false, and _Desc is null rather than an empty string.
		/// </summary>
		static public readonly PD_3DModelPoint Empty;
	}
	/// <summary>
	/// Summary of one sub-mesh: its index, name, winding, texture-coordinate and point-color flags,
	/// a primitive code, and 64-bit counts of primitives, points and indices.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct PD_3DModelSubMeshInfo
	{
		[MarshalAs(UnmanagedType.U4)]
		public UInt32 _iSubMesh;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 72)]
		public string _Name;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bUse;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bCCW;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bTCSet;
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _bPtColor;
		/// <summary>
		/// SurfaceHlp.GetMeshPrimitiveTypDesc takes this int directly and maps out-of-range values
		/// to the Unknown text.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)]
		public Int32 _tPrimitives;
		[MarshalAs(UnmanagedType.U8)]
		public UInt64 _qPrimitives;
		[MarshalAs(UnmanagedType.U8)]
		public UInt64 _qPts;
		[MarshalAs(UnmanagedType.U8)]
		public UInt64 _qIdx;
		public PD_3DModelSubMeshInfo(Boolean bClear)
		{
			// UInt32.MaxValue rather than 0, so a cleared info cannot be mistaken for sub-mesh
			// index 0.
			_iSubMesh = UInt32.MaxValue;
			_Name = "";
			_bUse = 0;
			_bCCW = 0;
			_bTCSet = 0;
			_bPtColor = 0;
			_tPrimitives = 0;
			_qPrimitives = 0;
			_qPts = 0;
			_qIdx = 0;
		}
		/// <summary>
		/// Shared cleared instance; the struct holds no arrays, so copies of it are fully
		/// independent.
		/// </summary>
		public static readonly PD_3DModelSubMeshInfo Empty = new PD_3DModelSubMeshInfo(true);
	}
}
