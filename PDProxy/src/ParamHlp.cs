/*
 * Lookup helpers for parameter semantics. Two tables line up row by row: one holds a display label
 * for each parameter kind, and the other holds a triple of structure kind, component index and
 * metric unit. Both have 152 rows, from Unspecific at 0 to Undefined at 151, and they match only
 * by position. GetStdDesc reads the label table by the integer value of a ParamTyp, with a bounds
 * check. GetParamValueSystemTyp maps a ParamValTyp storage code to the CLR type that holds such a
 * value.
 */
using System;

namespace PDProxy
{
	/// <summary>
	/// Both tables are public arrays. readonly only fixes the array reference, so code elsewhere
	/// can still overwrite an entry and change what every lookup returns.
	/// </summary>
	public static class ParamHlp
	{
		/// <summary>
		/// Returns the label for a parameter kind. Value 1 gives "Width (px)" and value 18 gives
		/// "Radius (mm)". Zero, the final row, negative values and anything past the table fall
		/// back to tParam.ToString(), which returns the member name, or the number as text for an
		/// unnamed value. Labels are not unique: "Radius (mm)" appears at rows 18 and 149, so a
		/// label alone does not identify a parameter.
		/// </summary>
		public static string GetStdDesc(ParamTyp tParam)
		{
			// Length - 1 excludes the last row, so the "Undefined" text is never returned here;
			// with 152 entries, the accepted range is 1 to 150.
			if ((int)tParam > 0 && (int)tParam < clParamSemanticDesc.Length - 1)
				return (clParamSemanticDesc[(int)tParam]);
			else
				return (tParam.ToString());
		}
		/// <summary>
		/// Chooses the CLR type for a value with the given storage code. Integer codes map by width
		/// and signedness, and F32 and F64 map to Single and Double. Any other code, named or not,
		/// maps to string.
		/// </summary>
		public static System.Type GetParamValueSystemTyp(ParamValTyp tParam)
		{
			switch (tParam)
			{
				// Signed 8-bit maps to SByte; the unsigned UI8 case below maps to Byte.
				case ParamValTyp.I8:
					return (typeof(System.SByte));
				case ParamValTyp.I16:
					return (typeof(System.Int16));
				case ParamValTyp.I32:
					return (typeof(System.Int32));
				case ParamValTyp.I64:
					return (typeof(System.Int64));
				case ParamValTyp.UI8:
					return (typeof(System.Byte));
				case ParamValTyp.UI16:
					return (typeof(System.UInt16));
				case ParamValTyp.UI32:
					return (typeof(System.UInt32));
				case ParamValTyp.UI64:
					return (typeof(System.UInt64));
				case ParamValTyp.F32:
					return (typeof(System.Single));
				case ParamValTyp.F64:
					return (typeof(System.Double));
				// Char maps to Byte and WChar to UInt16, integral types 8 and 16 bits wide, rather
				// than System.Char, which is always 16 bits.
				case ParamValTyp.Char:
					return (typeof(Byte));
				case ParamValTyp.WChar:
					return (typeof(UInt16));
				// Covers any text code and any value outside the named cases, so the method never
				// returns null.
				default:
					return (typeof(string));
			}
		}
		/// <summary>
		/// Row n here and row n of clParamSemanticCategory describe the same parameter. Row 1
		/// "Width (px)" is Dimension_WH component 0 in Pixel, and row 2 "Height (px)" is component
		/// 1 of the same structure. Rows 19 and 20 share that structure but use Millimeter. The
		/// component index picks the slot within a structure. Degree rows 23 to 26 run Left, Right,
		/// Top, Bottom, but their indices are 0, 2, 1, 3 because the rectangle stores left, top,
		/// right, bottom. Texture U, V and W reuse Position_XYZ components 0 to 2.
		/// </summary>
		public static readonly string[] clParamSemanticDesc = new string[]
		{
			"Unspecific", "Width (px)", "Height (px)", "Bpp", "Fps", "Image Signal Plug", "Left", "Top", "Right", "Bottom", "Name", "IP Address", "X (px)", "Y (px)",
			"Split Rows", "Split Columns", "Surface Type", "Is Outside Model", "Radius (mm)", "Width (mm)", "Height (mm)", "Horizontal Delta (°)", "Vertical Delta (°)",
			"Left (°)", "Right (°)", "Top (°)", "Bottom (°)", "Latitude Start (°)", "Latitude End (°)", "Horizontal Delta (mm)", "Vertical Delta (mm)", "File name",
			"Lens Type", "Position X (mm)", "Position Y (mm)", "Position Z (mm)", "Rotation X (°)", "Rotation Y (°)", "Rotation Z (°)", "Near Clip (mm)", "Far Clip (mm)",
			"rel. Center X", "rel. Center Y", "FoV X (°)", "Image Ratio", "Open Angle (°)", "Pixel Border (px)", "Culling Mode", "Scale Factor", "Suppress Root Transform",
			"Normalize TC", "Invert U", "Invert V", "Description", "Size", "Red", "Green", "Blue", "Master", "Fix Device Parameter", "No Warping", "No Blending", "No Masking",
			"No Blacklevel", "Export To Master", "Keep Splits", "Blank unused splits", "export 3D", "virtual content rectangle", "exact file name", "Grid Rows",
			"Grid Columns", "Projector Gamma", "Destination Path", "File Name Definition", "Export Format", "No VC", "Scale Splits", "Use ext. definition file", "Silent",
			"No auto file creation", "Use base data path", "Post process", "Surface Profile", "Enable file transfer", "Create Backup", "Custom Width (px)",
			"Custom Height (px)", "Overlap Type", "Desktop Warp available", "Hardware ID", "Hardware ID String", "Tesselation Count", "Apply on startup",
			"Max Command Time (s)", "Merge all", "Max Transfer Time (s)", "Link Destination", "Link Description", "Transfer all", "Display Protocol", "Nice Frustum",
			"Symmetric Frustum", "Forward MPCDI", "TopDown MPCDI", "Use Display Size", "Separated MPCDI Files", "Rotated MPCDI", "Display Type", "Warp Type",
			"Blend Type", "Blacklevel Type", "Parent IP address", "Node Image", "Default Calibration Master", "Data IP address", "Data JSON", "Overlap X",
			"Overlap Y", "Content Space Blending", "Export Format spezialize", "Fix Display selection", "Display ID list", "source file name", "raw ext. calib flag",
			"native warp feature", "OS ID String", "use", "Confirm apply on startup", "Apply warp", "Apply blend", "No warp scale", "Content space provider", "Image format",
			"Adaptive triangulation", "Recalculate blending", "Display Orientation", "Unpacked MPCDI", "No MPCDI SubDir", "ID", "Index", "X Coordinate", "Y Coordinate", "Z Coordinate",
			"U Texture Coordinate", "V Texture Coordinate", "W Texture Coordinate", "Texture Coordinate available", "Radius (mm)", "CSV", "Masked Blacklevel", "Undefined"
		};
		// <structure, component index, metric>
		public static readonly int[,] clParamSemanticCategory = new int[,]
		{
			// Unspecific
			{ (int)ParamStructureTyp.Unspecific, 0, (int)ParamMetricTyp.Unspecific },
			// Width
			{ (int)ParamStructureTyp.Dimension_WH, 0, (int)ParamMetricTyp.Pixel },
			// Height
			{ (int)ParamStructureTyp.Dimension_WH, 1, (int)ParamMetricTyp.Pixel },
			// Bpp
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Bit },
			// Fps
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Per_Second },
			// Image Signal Plug
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Image_Signal_Plug },
			// Left
			{ (int)ParamStructureTyp.Rectangle_LTRB, 0, (int)ParamMetricTyp.Unspecific },
			// Top
			{ (int)ParamStructureTyp.Rectangle_LTRB, 1, (int)ParamMetricTyp.Unspecific },
			// Right
			{ (int)ParamStructureTyp.Rectangle_LTRB, 2, (int)ParamMetricTyp.Unspecific },
			// Bottom
			{ (int)ParamStructureTyp.Rectangle_LTRB, 3, (int)ParamMetricTyp.Unspecific },
			// Name
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// IP address
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.IP },
			// X Pixel
			{ (int)ParamStructureTyp.Position_XY, 0, (int)ParamMetricTyp.Pixel },
			// Y Pixel
			{ (int)ParamStructureTyp.Position_XY, 1, (int)ParamMetricTyp.Pixel },
			// Split Rows
			{ (int)ParamStructureTyp.Dimension_RC, 0, (int)ParamMetricTyp.Quantum },
			// Split Columns
			{ (int)ParamStructureTyp.Dimension_RC, 1, (int)ParamMetricTyp.Quantum },
			// Surface_Type
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Surface },
			// Is Outside Model
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Radius
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Millimeter },
			// Width
			{ (int)ParamStructureTyp.Dimension_WH, 0, (int)ParamMetricTyp.Millimeter },
			// Height
			{ (int)ParamStructureTyp.Dimension_WH, 1, (int)ParamMetricTyp.Millimeter },
			// hDelta
			{ (int)ParamStructureTyp.Tesselation_HV, 0, (int)ParamMetricTyp.Degree },
			// vDelta
			{ (int)ParamStructureTyp.Tesselation_HV, 1, (int)ParamMetricTyp.Degree },
			// Left Degree
			{ (int)ParamStructureTyp.Rectangle_LTRB, 0, (int)ParamMetricTyp.Degree },
			// Right Degree
			{ (int)ParamStructureTyp.Rectangle_LTRB, 2, (int)ParamMetricTyp.Degree },
			// Top Degree
			{ (int)ParamStructureTyp.Rectangle_LTRB, 1, (int)ParamMetricTyp.Degree },
			// Bottom Degree
			{ (int)ParamStructureTyp.Rectangle_LTRB, 3, (int)ParamMetricTyp.Degree },
			// Latitude Start Degree
			{ (int)ParamStructureTyp.Range_FL, 0, (int)ParamMetricTyp.Degree },
			// Latitude End Degree
			{ (int)ParamStructureTyp.Range_FL, 1, (int)ParamMetricTyp.Degree },
			// hDelta mm
			{ (int)ParamStructureTyp.Tesselation_WH, 0, (int)ParamMetricTyp.Millimeter },
			// vDelta mm
			{ (int)ParamStructureTyp.Tesselation_WH, 1, (int)ParamMetricTyp.Millimeter },
			// File_Name
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Lens_Type
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_View_Project },
			// Pos_X
			{ (int)ParamStructureTyp.Position_XYZ, 0, (int)ParamMetricTyp.Millimeter },
			// Pos_Y
			{ (int)ParamStructureTyp.Position_XYZ, 1, (int)ParamMetricTyp.Millimeter },
			// Pos_Z
			{ (int)ParamStructureTyp.Position_XYZ, 2, (int)ParamMetricTyp.Millimeter },
			// Rot_X
			{ (int)ParamStructureTyp.Rotation_XYZ, 0, (int)ParamMetricTyp.Degree },
			// Rot_Y
			{ (int)ParamStructureTyp.Rotation_XYZ, 1, (int)ParamMetricTyp.Degree },
			// Rot_Z
			{ (int)ParamStructureTyp.Rotation_XYZ, 2, (int)ParamMetricTyp.Degree },
			// NearClip
			{ (int)ParamStructureTyp.Range_NF, 0, (int)ParamMetricTyp.Millimeter },
			// FarClip
			{ (int)ParamStructureTyp.Range_NF, 1, (int)ParamMetricTyp.Millimeter },
			// rel. Center X
			{ (int)ParamStructureTyp.Position_XY, 0, (int)ParamMetricTyp.Unspecific },
			// rel. Center Y
			{ (int)ParamStructureTyp.Position_XY, 1, (int)ParamMetricTyp.Unspecific },
			// FoV X
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Degree },
			// Image ratio
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Open Angle
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Degree },
			// Pixel_Border
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Pixel },
			// Culling_Mode
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Cull_Mode },
			// Scale_Factor
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Suppress_Root_Transform
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Use_TC_Normalize
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Use_TC_InvertU
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Use_TC_InvertV
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Group_Desc
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Size
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Token_Red
			{ (int)ParamStructureTyp.Color_RGB, 0, (int)ParamMetricTyp.Color_8U },
			// Token_Green
			{ (int)ParamStructureTyp.Color_RGB, 1, (int)ParamMetricTyp.Color_8U },
			// Token_Blue
			{ (int)ParamStructureTyp.Color_RGB, 2, (int)ParamMetricTyp.Color_8U },
			// Token_Master
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Fix_Device_Parameter
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Exclude_Warping
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Exclude_Blending
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Exclude_Masking
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Exclude_Blacklevel
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Export_To_Master
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Keep_Splits
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Blank_Unused_Splits
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// export_3D
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// virtual_content_rectangle
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// exact_file_name
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// grid_rows
			{ (int)ParamStructureTyp.Dimension_RC, 0, (int)ParamMetricTyp.Quantum },
			// grid_cols
			{ (int)ParamStructureTyp.Dimension_RC, 1, (int)ParamMetricTyp.Quantum },
			// XFile_Gamma
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Destination_Path
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// File_Name_Definition
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Export_Format
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Export_Format },
			// OpenWarp_No_VC
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// OpenWarp_Scale_Splits
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Use_Ext_Definition_File
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// VWF_Silent
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// No_Auto_File_Creation
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Use_Base_Data_Path
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Post_Process
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Surface_Profile
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Surface_Profile },
			// Enable_File_Transfer
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Create_Backup
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Custom_Res_W
			{ (int)ParamStructureTyp.Dimension_WH, 0, (int)ParamMetricTyp.Pixel },
			// Custom_Res_H
			{ (int)ParamStructureTyp.Dimension_WH, 1, (int)ParamMetricTyp.Pixel },
			// Overlap_Type
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Dim_Custom },
			// DW_Support
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// HW_ID
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.HW_ID },
			// HW_ID_String
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Export_Tesselation
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Pixel },
			// Startup_File
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Max_DW_SND_Time
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Second },
			// Merge_All
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Max_XFer_Time
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Second },
			// Link_Dest
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Link_Desc
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Transfer_All
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Display_Protocol
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Display_Protocol },
			// Nice_Frustum
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Symmetric_Frustum
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Forward_MPCDI
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// TopDown_MPCDI
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Use_Src_Res
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// MPCDI_Separated_Files
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// MPCDI_Rotated
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Display_Type
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Display },
			// Warp_Type
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Warp },
			// Blend_Type
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Blend },
			// Blacklevel_Type
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Blacklevel },
			// Parent_IP
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.IP },
			// Node_Image
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Default_Calib_Master
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Data_IP
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.IP },
			// Data_JSON
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Warp_Overlap_X
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Pixel },
			// Warp_Overlap_Y
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Pixel },
			// Blend_Content_Space
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Export_Format_Special
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Export_Format_Spezialize },
			// Fix_Display_Selection
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Export_Display_IDs
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.List_String },
			// Cal_Source_File
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Raw_Ext_Calib_Flag
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Native_Warp_Feature
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// OS_Ident
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// use_OS
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// startup_confirm
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// apply_warp
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// apply_blend
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// no_warp_scale
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// cs_provider_role
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_ContentSpace_Provider },
			// ImageFormat
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Image_Format },
			// Adaptive_Triangulation
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Recalc_Blend
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Orientation
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Typ_Display_Orientation },
			// Extract_To_Path
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// No_Subdir
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// PtIdent
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// PtIdx
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Coord_X
			{ (int)ParamStructureTyp.Position_XYZ, 0, (int)ParamMetricTyp.Unspecific },
			// Coord_Y
			{ (int)ParamStructureTyp.Position_XYZ, 1, (int)ParamMetricTyp.Unspecific },
			// Coord_Z
			{ (int)ParamStructureTyp.Position_XYZ, 2, (int)ParamMetricTyp.Unspecific },
			// U
			{ (int)ParamStructureTyp.Position_XYZ, 0, (int)ParamMetricTyp.Unspecific },
			// V
			{ (int)ParamStructureTyp.Position_XYZ, 1, (int)ParamMetricTyp.Unspecific },
			// W
			{ (int)ParamStructureTyp.Position_XYZ, 2, (int)ParamMetricTyp.Unspecific },
			// TexCoord_Set
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Radius2
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Millimeter },
			// Has_File_Creation_CSV
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Unspecific },
			// Masked_Blacklevel
			{ (int)ParamStructureTyp.Single, 0, (int)ParamMetricTyp.Yes_No },
			// Undefined
			{ (int)ParamStructureTyp.Unspecific, 0, (int)ParamMetricTyp.Unspecific },
		};
	}
}
