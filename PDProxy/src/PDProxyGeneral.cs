/*
 * Shared vocabulary for the proxy: notification event kinds, item classes and types, area kinds
 * and design-problem kinds, plus the notification callback signature. Several enums come in pairs.
 * An index enum numbers the options 0, 1, 2 and so on, and ends with an Undef entry equal to the
 * option count. The matching Flag enum gives option n the bit 1 << n, so options can be combined,
 * and All is their union. EventNotifyCB uses the stdcall convention and receives a PD_NotifyEvent
 * array whose length the marshaler takes from qEventList, the second argument.
 */
using System;
using System.Runtime.InteropServices;

namespace PDProxy
{
	/// <summary>
	/// Each value is the bit position of the matching NotifyEventDataFlag; for example, Typ_Idx = 2
	/// pairs with flag 4.
	/// </summary>
	public enum NotifyEventData
	{
		GUID = 0,
		ID = 1,
		Typ_Idx = 2,
		ID2 = 3,
		UNDEF = 4
	}

	public enum NotifyEvent
	{
		Unspecific = 0,
		Design_New = 1,
		Item_Created = 2,
		Item_Destroyed = 3,
		Paramgroup_Created = 4,
		Paramgroup_Destroyed = 5,
		Paramgroup_Changed = 6,
		Param_Created = 7,
		Param_Destroyed = 8,
		Param_Changed = 9,
		NetClient_Added = 10,
		NetClient_Removed = 11,
		NetClient_Changed = 12,
		Area_Changed = 13,
		Undef = 14,
	}
	/// <summary>
	/// All = 1 | 2 | 4 | 8 = 15, which selects every data part.
	/// </summary>
	public enum NotifyEventDataFlag
	{
		None = 0,
		GUID = 1,
		ID = 2,
		Typ_Idx = 4,
		ID2 = 8,
		All = (GUID | ID | Typ_Idx | ID2)
	}

	// delegate types
	[UnmanagedFunctionPointerAttribute(CallingConvention.StdCall)]
	public delegate void EventNotifyCB([In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]PD_NotifyEvent[] lEventList, [In][MarshalAs(UnmanagedType.U8)]UInt64 qEventList, [In]IntPtr pArgs);

	public enum ItemClassTyp
	{
		Unspecific = 0,
		Control_Unit = 1,
		Signal_Handler = 2,
		Helper = 3,
		Interface = 4,
		Undef = 5
	}
	public enum ItemSubClassTyp
	{
		Unspecific = 0,
		Unit_Computer = 1,
		Signal_Transfer = 2,
		Signal_Converter = 3,
		Signal_Transceiver = 4,
		Helper_Organisation = 5,
		Helper_Data = 6,
		Undef = 7
	}
	public enum ItemTyp
	{
		Unspecific = 0,
		Computer = 1,
		Projector = 2,
		Display = 3,
		Camera_Network = 4,
		Description = 5,
		Transfer_Image_Signal = 6,
		Transfer_Light_Signal = 7,
		Interface_Image_Signal_In = 8,
		Interface_Image_Signal_Out = 9,
		Interface_Light_Signal_In = 10,
		Interface_Light_Signal_Out = 11,
		Interface_Network = 12,
		Surface_Regular = 13,
		Transfer_Network_Signal = 14,
		Helper_Eye_Point = 15,
		Interface_Data_Signal_In = 16,
		Interface_Data_Signal_Out = 17,
		Transfer_Data_Signal = 18,
		Helper_Description = 19,
		Network_Switch = 20,
		Helper_Export = 21,
		Undef = 22
	}
	public enum ItemSettingTyp
	{
		Fix = 0,
		Undef = 1
	}
	/// <summary>
	/// Only one option exists, so Fix and All share the value 1.
	/// </summary>
	public enum ItemSettingFlag
	{
		None = 0,
		Fix = 1,
		All = 1
	}
	/// <summary>
	/// ID and SemanticTyp are read-only through this interface, while SettingsFlag can be replaced.
	/// </summary>
	public interface IElementIdent
	{
		Int32 ID { get; }
		Int32 SemanticTyp { get; }
		Int32 SettingsFlag { get; set; }
	}

	public enum ItemAreaTyp
	{
		Unspecific = 0,
		View = 1,
		Common = 2,
		Explicit_Image_Device = 3,
		Signal_Image_Input = 4,
		Signal_Image_Output = 5,
		Signal_Light_Input = 6,
		Signal_Light_Output = 7,
		Network_Adapter = 8,
		Desktop_Displays = 9,
		Surface_Define = 10,
		Camera_Pose = 11,
		Signal_Data_Input = 12,
		Signal_Data_Output = 13,
		Eyepoint_Pose = 14,
		Canvas = 15,
		Helper_Data = 16,
		Surface_Planar_Plane = 17,
		Surface_Round_Cave = 18,
		Surface_Dome = 19,
		Surface_Panadome = 20,
		Surface_Arbitrary = 21,
		Surface_Dome_Equirectangular = 22,
		Surface_Cone = 23,
		Surface_Disc = 24,
		Undef = 25
	}
	public enum ItemAreaSettingTyp
	{
		Item_Add = 0,
		Item_Remove = 1,
		Hidden = 2,
		Undef = 3
	}

	/// <summary>
	/// Bits 1, 2 and 4 belong to ItemAreaSettingTyp values 0, 1 and 2, and All = 7.
	/// </summary>
	public enum ItemAreaSettingFlag
	{
		None = 0,
		Item_Add = 1,
		Item_Remove = 2,
		Hidden = 4,
		All = (Item_Add | Item_Remove | Hidden)
	}

	/// <summary>
	/// All = 1 + 2 + 4 + 8 + 16 + 32 = 63. DesignProblemTyp value n pairs with bit 1 &lt;&lt; n;
	/// for example, Invalid_Param_Model_3D 5 pairs with 32.
	/// </summary>
	public enum DesignProblemFlag
	{
		None = 0,
		License = 1,
		No_Display_Connected = 2,
		No_Camera_Connected = 4,
		No_Canvas = 8,
		No_Valid_Computer_IP = 16,
		Invalid_Param_Model_3D = 32,
		All = (License | No_Display_Connected | No_Camera_Connected | No_Canvas | No_Valid_Computer_IP | Invalid_Param_Model_3D),
	}
	public enum DesignProblemTyp
	{
		License = 0,
		No_Display_Connected = 1,
		No_Camera_Connected = 2,
		No_Canvas = 3,
		No_Valid_Computer_IP = 4,
		Invalid_Param_Model_3D = 5,
		Undef = 6
	}
}
