/*
 * Parameter vocabulary: the kinds of parameter groups, the unit (metric) and shape (structure) a
 * value can have, and the settings a group or a single parameter can carry. ParamStructureTyp and
 * ParamMetricTyp are the codes stored in ParamHlp.clParamSemanticCategory. Each SettingTyp enum
 * numbers its options, and the matching SettingFlag enum gives option n the bit 1 << n, with named
 * unions for common masks.
 */
using System;

namespace PDProxy
{
	public enum ParamGroupTyp
	{
		Unspecific = 0,
		Image = 1,
		Image_Signal_Addon = 2,
		Image_Signal_Plug = 3,
		Item_View = 4,
		Item_Description = 5,
		IP = 6,
		Desktop_Display = 7,
		Surface_Common = 8,
		Surface_Planar_Plane = 9,
		Camera_Pose_Common = 10,
		Camera_View_Perspective = 11,
		Camera_View_Fisheye = 12,
		Model3D_Param_Use = 13,
		Eyepoint_Pose_Common = 14,
		Item_Text = 15,
		Surface_Panadome = 16,
		Surface_Dome = 17,
		Surface_Roundcave = 18,
		Source_Split_Pos = 19,
		Item_Description_Computer = 20,
		Monitor_Panel = 21,
		Surface_Profile = 22,
		Export_Exclude = 23,
		Export_Display_Split = 24,
		Export_Mapping_Special = 25,
		Export_Special = 26,
		Export_Grid = 27,
		Export_Addon = 28,
		Export_Destination = 29,
		Export_Destination_Addon = 30,
		Export_Transfer = 31,
		Export_Transfer_Remote = 32,
		Export_AutoStart = 33,
		Export_Special_API = 34,
		Export_Mapping_VCnt = 35,
		Display_Additional = 36,
		Export_MPCDI = 37,
		Frustum_Special = 38,
		Explicit_Calib_Apply = 39,
		Export_Blend_Special = 40,
		Export_Triangulation = 41,
		Point_3DModel = 42,
		Surface_Dome_Equirectangular = 43,
		Surface_Cone = 44,
		Surface_Disc = 45,
		SubMesh_3DModel_Select = 46,
		Undef = 47,
		/// <summary>
		/// These aliases reuse the numbers of the Export_ and Item_ members, so Undef stays 47.
		/// Because several names share one value, Enum.ToString may return either name for such a
		/// value.
		/// </summary>
		Exclude = Export_Exclude,
		DisplaySplit = Export_Display_Split,
		MappingVCnt = Export_Mapping_VCnt,
		MappingSpecial = Export_Mapping_Special,
		Special = Export_Special,
		Grid = Export_Grid,
		Addon = Export_Addon,
		Destination = Export_Destination,
		DestinationAddon = Export_Destination_Addon,
		Transfer = Export_Transfer,
		Transfer_Remote = Export_Transfer_Remote,
		AutoStart = Export_AutoStart,
		SpecialAPI = Export_Special_API,
		MPCDI = Export_MPCDI,
		SpecialBlend = Export_Blend_Special,
		Triangulation = Export_Triangulation,
		Text = Item_Text
	}
	public enum ParamMetricTyp
	{
		Unspecific = 0,
		Pixel = 1,
		Bit = 2,
		Millimeter = 3,
		Degree = 4,
		Quantum = 5,
		Per_Second = 6,
		Typ_Image_Signal_Plug = 7,
		Typ_Surface = 8,
		Typ_View_Project = 9,
		Typ_Cull_Mode = 10,
		Yes_No = 11,
		Color_8U = 12,
		Typ_Export_Format = 13,
		Typ_Surface_Profile = 14,
		Typ_Dim_Custom = 15,
		HW_ID = 16,
		Second = 17,
		Typ_Display_Protocol = 18,
		Typ_Display = 19,
		Typ_Warp = 20,
		Typ_Blend = 21,
		Typ_Blacklevel = 22,
		IP = 23,
		Typ_Export_Format_Spezialize = 24,
		List_String = 25,
		Typ_ContentSpace_Provider = 26,
		Typ_Image_Format = 27,
		Typ_Display_Orientation = 28,
		Undef = 29
	}
	public enum ParamStructureTyp
	{
		Unspecific = 0,
		Single = 1,
		Dimension_WH = 2,
		Dimension_RC = 3,
		/// <summary>
		/// In the category table, the components of this structure are numbered left 0, top 1,
		/// right 2 and bottom 3.
		/// </summary>
		Rectangle_LTRB = 4,
		Position_XY = 5,
		Position_XYZ = 6,
		Tesselation_HV = 7,
		Tesselation_WH = 8,
		Rotation_XYZ = 9,
		Range_FL = 10,
		Range_NF = 11,
		Color_RGB = 12,
		Undef = 13
	}
	public enum ParamTransformTyp
	{
		Unspecific = 0,
		DesktopDisplay_To_Image_Signal = 1,
		Undef = 2
	}
	/// <summary>
	/// Each flag is 1 &lt;&lt; n of ParamGroupSettingTyp n; for example, Read_Only 4 becomes 16 and
	/// Absent 6 becomes 64.
	/// </summary>
	public enum ParamGroupSettingFlag
	{
		None = 0,
		Inherit_From_Inside = 1,
		Inherit_From_Outside = 2,
		Transform_Source = 4,
		Transform_Target = 8,
		Read_Only = 16,
		Hidden = 32,
		Absent = 64,
		Inherit_Ability_All = (Inherit_From_Inside) | (Inherit_From_Outside),
		Transform_Ability_All = (Transform_Source) | (Transform_Target),
		Foreign_Data_All = (Inherit_From_Inside) | (Inherit_From_Outside) | (Transform_Source) | (Transform_Target),
		/// <summary>
		/// 8 | 16 = 24, so a transform target is grouped with the plain read-only bit.
		/// </summary>
		Read_Only_All = (Transform_Target) | (Read_Only),
		All = (Inherit_From_Inside) | (Inherit_From_Outside) | (Transform_Source) | (Transform_Target) | (Read_Only) | (Hidden) | (Absent)
	}
	public enum ParamGroupSettingTyp
	{
		Inherit_From_Inside = 0,
		Inherit_From_Outside = 1,
		Transform_Source = 2,
		Transform_Target = 3,
		Read_Only = 4,
		Hidden = 5,
		Absent = 6,
		Undef = 7
	}
	/// <summary>
	/// Unlike the group flags, bit 1 is Unspecific, so ParamSettingTyp value n pairs with bit 1
	/// &lt;&lt; n starting from Unspecific 0, which maps to 1.
	/// </summary>
	public enum ParamSettingFlag
	{
		None = 0,
		Unspecific = 1,
		Min = 2,
		Min_Interval_Open = 4,
		Max = 8,
		Max_Interval_Open = 16,
		Mark_Changed = 32,
		Min_All = (Min) | (Min_Interval_Open),
		Max_All = (Max) | (Max_Interval_Open),
		Range_All = Min_All | Max_All,
		Interval_Open_All = (Min_Interval_Open) | (Max_Interval_Open),
		Mark_All = Mark_Changed,
		/// <summary>
		/// This refers to All, which is declared below; C# accepts the forward reference because
		/// the values are not circular. All = 63 and Mark_All = 32, so No_Mark_All = 31.
		/// </summary>
		No_Mark_All = (All) & (~Mark_All),
		All = (Unspecific) | (Min) | (Min_Interval_Open) | (Max) | (Max_Interval_Open) | (Mark_Changed),
		/// <summary>
		/// Range_All = 2 | 4 | 8 | 16 = 30, so No_Range_All = 63 &amp; ~30 = 33, which is
		/// Unspecific plus Mark_Changed.
		/// </summary>
		No_Range_All = (All) & (~Range_All)
	}
	public enum ParamSettingTyp
	{
		Unspecific = 0,
		Min = 1,
		Min_Interval_Open = 2,
		Max = 3,
		Max_Interval_Open = 4,
		Mark_Changed = 5,
		Undef = 6
	}
}
