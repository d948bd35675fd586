/*
 * Declares the enumerations used to describe design items, from export formats and camera views to
 * display settings, image formats, item states, mesh primitives and warp display dimension modes.
 * Every enum except ExportFormatTyp ends with an Undef member valued one above its last real
 * member.
 */
namespace PDProxy
{
	/// <summary>
	/// Values are sparse: 3 is not defined; 0 (None) means that no format is chosen.
	/// </summary>
	public enum ExportFormatTyp
	{
		None = 0,
		VWF_Separated = 1,
		VWF = 2,
		XFile_Grid = 4,
		OpenWarp_Grid = 5,
		MIPS = 6,
		Pulse = 7,
		MPCDI_V1 = 8,
		MPCDI_V2 = 9,

		SGC = 10,
		EXR = 11,
		DISI = 12,
		DISI_X = 13,
		NLIM = 14,
		CalibData_File = 15,

		Warper4k = 16,
		Norxe = 17,
		Delta = 18,

		SingleChannel_MP4 = 19,
		SingleChannel_WEBM = 20,
		SingleChannel_Multiple = 21,
		VirtualDesktopX_MultiFile = 22,
		MultiChannel_MP4 = 23,
		MultiChannel_HAP = 24,
		VirtualVCnt = 25,
		VirtualDesktop_EXA = 26,
		SingleChannel_HAP = 27,
		Multichannel_HAP_IBL = 28,
		SingleChannel_HAP_IBL = 29,
		SingleChannel_HKV = 30,
		SingleChannel_HKV_IBL = 31,
		Multichannel_HAP_vdnx = 32,
		SingleChannel_HAP_vdnx = 33,
	};
	public enum CameraViewTyp
	{
		Unspecific = 0,
		Perspective = 1,
		Fisheye = 2,
		Undef = 3
	}
	public enum CullModeTyp
	{
		/// <summary>
		/// A default CullModeTyp is Model_Depended, not None, because None has the value 1.
		/// </summary>
		Model_Depended = 0,
		None = 1,
		CW = 2,
		CCW = 3,
		Undef = 4
	}
	public enum DisplayOrientationTyp
	{
		/// <summary>
		/// Each value n names a rotation of n times 90 degrees, e.g. Ori_180 is 2.
		/// </summary>
		Ori_Default = 0,
		Ori_90 = 1,
		Ori_180 = 2,
		Ori_270 = 3,
		Undef = 4
	}
	public enum DisplayProtocolTyp
	{
		Native = 0,
		NDI = 1,
		Undef = 2
	}
	public enum DisplayTyp
	{
		Projector = 0,
		Monitor = 1,
		Undef = 2
	}
	public enum ImageFormatTyp
	{
		RGB8 = 0,
		RGB16 = 1,
		GRAY8 = 2,
		GRAY16 = 3,
		Undef = 4
	}
	public enum ItemState
	{
		/// <summary>
		/// A default ItemState is Empty.
		/// </summary>
		Empty = 0,
		Created = 1,
		Constructed = 2,
		Ready = 3,
		Undef = 4
	}
	public enum MeshPrimitiveTyp
	{
		/// <summary>
		/// Unknown (0) is kept apart from Undef (7).
		/// </summary>
		Unknown = 0,
		Points = 1,
		Lines = 2,
		Line_Strip = 3,
		Triangles = 4,
		Triangle_Strip = 5,
		Triangle_Fan = 6,
		Undef = 7
	}
	public enum NativeWarpDisplayDimTyp
	{
		Unchanged = 0,
		Explicit = 1,
		Auto = 2,
		Auto_Individual = 3,
		Undef = 4
	}
}
