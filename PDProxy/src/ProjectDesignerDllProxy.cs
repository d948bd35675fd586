/*
 * Mirrors the structs that are exchanged with a native designer library, and adds static helpers
 * that turn enum values into text or test them against tables and flags. Every struct uses
 * sequential layout with ANSI strings, so its field order and marshal types must match the native
 * declaration exactly. PD_SimpleDataList is a tagged native array (type tag, count, pointer), and
 * each typed accessor copies the elements into a managed array only when the tag matches. Most
 * structs also have a one-argument constructor that builds a static Empty value holding sentinel
 * IDs, zero GUIDs and Unspecific types. The description arrays are indexed by enum value, so their
 * order must follow the enum order.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace PDProxy
{
  #region PD_SimpleDataList
  /// <summary>
  /// The native side fills this header; the managed code only reads through it. Field order and
  /// widths (I4 tag, U8 count, pointer) must match the native struct, or every field after a
  /// mismatch is read from the wrong offset.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_SimpleDataList
  {
    /// <summary>
    /// No values are given explicitly, so Unspecific is 0 and each following member is one higher;
    /// the tag written by the native code must use the same numbering.
    /// </summary>
    public enum ElementTyp {
      Unspecific,
      Id,
      Guid,
      Notify_Event,
      Info_Common,
      Value_Str_Param_Simple,
      Value_Str_Param,
      Info_Paramgroup_Transform,
      Info_NetClient,
      Semantic_Typ,
      Char_List,
      UInt64_List,
      Simple_Desktop_Display_Conf,
      Points_3DModel,
      Undef,
      e_1CSVInteger
    };
    /// <summary>
    /// Selects which element struct _ListPtr points to; every As... accessor compares it with the
    /// tag it expects before reading any memory.
    /// </summary>
    [MarshalAs(UnmanagedType.I4)]
    public ElementTyp _tEl;
    /// <summary>
    /// Element count, not a byte size; AsList uses it both to size the managed array and to bound
    /// the read loop.
    /// </summary>
    [MarshalAs(UnmanagedType.U8)]
    public UInt64 _ListSz;
    /// <summary>
    /// Address of the first element of a contiguous native array. Nothing in this struct frees the
    /// block; it is only read.
    /// </summary>
    public System.IntPtr _ListPtr;
    /// <summary>
    /// Each As... accessor returns null, not an empty array, when the count is zero or the tag
    /// differs, so a list tagged Guid yields null from AsIdList.
    /// </summary>
    public Int32[] AsIdList
    {
      get {
        return( AsList<Int32>( ElementTyp.Id ) );
      }
    }
    public Int32[] AsSemanticTypList
    {
      get {
        return( AsList<Int32>( ElementTyp.Semantic_Typ ) );
      }
    }
    public Guid[] AsGuidList
    {
      get {
        return( AsList<Guid>( ElementTyp.Guid ) );
      }
    }
    /// <summary>
    /// Shares the Guid tag with AsGuidList, so the same native memory can be read either as
    /// System.Guid or as SimpleGUID elements.
    /// </summary>
    public SimpleGUID[] AsSimpleGUIDList
    {
      get {
        return( AsList<SimpleGUID>( ElementTyp.Guid ) );
      }
    }
    public PD_ElementInfo_Common[] AsElementInfoCommonList
    {
      get {
        return( AsList<PD_ElementInfo_Common>( ElementTyp.Info_Common ) );
      }
    }
    public PD_ParamValueStr[] AsParamValueStrList
    {
      get {
        return( AsList<PD_ParamValueStr>( ElementTyp.Value_Str_Param ) );
      }
    }
    public PD_ElementInfo_ParamGroupTransform[] AsParamGroupTransformList
    {
      get {
        return( AsList<PD_ElementInfo_ParamGroupTransform>( ElementTyp.Info_Paramgroup_Transform ) );
      }
    }
    public PD_NetClient_Info[] AsNetClientInfoList
    {
      get {
        return( AsList<PD_NetClient_Info>( ElementTyp.Info_NetClient ) );
      }
    }
    public char[] AsCharList
    {
      get {
        return( AsList<char>( ElementTyp.Char_List ) );
      }
    }
    public UInt64[] AsUInt64List
    {
      get {
        return( AsList<UInt64>( ElementTyp.UInt64_List ) );
      }
    }
    public PD_SimpleDesktopDisplayDef[] AsSimpleDesktopDisplayDefList
    {
      get {
        return( AsList<PD_SimpleDesktopDisplayDef>( ElementTyp.Simple_Desktop_Display_Conf ) );
      }
    }
    public PD_3DModelPoint[] As3DModelPointList
    {
      get {
        return( AsList<PD_3DModelPoint>( ElementTyp.Points_3DModel ) );
      }
    }
    public UInt64 ListSz
    {
      get { return( _ListSz ); }
    }
    public ElementTyp ElTyp
    {
      get { return( _tEl ); }
    }
    /// <summary>
    /// Copies native elements into a new managed array. The elements are assumed to sit back to
    /// back with a stride of the unmanaged size of T_. For example, a list of three Int32 values is
    /// read at byte offsets 0, 4 and 8. The returned array is independent of the native block once
    /// this method finishes.
    /// </summary>
    private T_[] AsList<T_>( ElementTyp tEl ) where T_ : struct
    {
      if( (_ListSz > 0) &&
          (_tEl == tEl) ) {
        IntPtr pStruct = _ListPtr;
        // Sized from the UInt64 count; a count too large for an array makes this allocation throw.
        T_[] lInfo = new T_[_ListSz];
        for( UInt64 vIdx = 0; vIdx < _ListSz; vIdx++ ) {
          lInfo[vIdx] = (T_)Marshal.PtrToStructure( pStruct, typeof( T_ ) );
          // Marshal.SizeOf on the struct gives its unmanaged size, fixed string buffers included.
          // For PD_ParamValueStr_Simple that is five 4-byte fields plus 32 ANSI bytes, so each
          // step advances 52 bytes, whatever text the element holds.
          pStruct += Marshal.SizeOf( lInfo[vIdx] );
        }
        return( lInfo );
      }
      return( null );
    }
  };
  #endregion
  #region PD_ElementInfo_Common
  /// <summary>
  /// Three I4 fields, so one element takes 12 bytes in a native list, and the same amount again
  /// where it is embedded in PD_ElementInfo_ParamGroupTransform.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_ElementInfo_Common : IElementIdent
  {
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _ID;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _tSemantic;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _fSettings;
    /// <summary>
    /// The default struct, so ID, semantic type and settings are all 0; unlike the Empty values of
    /// the other structs here, its ID is 0, not -1.
    /// </summary>
    public static readonly PD_ElementInfo_Common Empty = new PD_ElementInfo_Common();
    public Int32 ID
    {
      get { return( _ID ); }
    }
    public Int32 SemanticTyp
    {
      get { return( _tSemantic ); }
    }
    /// <summary>
    /// Because this is a struct, setting the flag on a copy taken from an array element or a
    /// property does not change the original element or the native data.
    /// </summary>
    public Int32 SettingsFlag
    {
      get { return( _fSettings ); }
      set { _fSettings = value; }
    }
    /// <summary>
    /// Linear search for the first element whose semantic type equals tSemantic, scanning indexes 0
    /// to qInfo-1. The matching index is written to offs; if nothing matches, offs ends at qInfo,
    /// and a null list leaves offs unchanged. Example: semantic types [3, 7, 7] with tSemantic 7
    /// gives offs = 1 and true.
    /// </summary>
    public static bool IsInList_ByTyp( ref UInt64 offs, PD_ElementInfo_Common[] lInfo, UInt64 qInfo, Int32 tSemantic )
    {
      if( lInfo != null ) {
        for( offs = 0; offs < qInfo; ++offs ) {
          if( lInfo[offs]._tSemantic == tSemantic ) {
            return( true );
          }
        }
      }
      return( false );
    }
  }
  #endregion
  #region PD_ParamValueStr
  /// <summary>
  /// Same leading fields as PD_ElementInfo_Common, followed by a link ID, a value type and the
  /// value as text in a fixed 1024-character ANSI buffer. Longer strings do not fit the buffer when
  /// marshaled.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_ParamValueStr : IElementIdent
  {
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _ID;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _tSemantic;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _fSettings;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _LinkID;
    [MarshalAs(UnmanagedType.I4)]
    public ParamValTyp _tValParam;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
    public string _strVal;
    /// <summary>
    /// The argument is not read; any value produces the same cleared struct, which is how Empty is
    /// built.
    /// </summary>
    public PD_ParamValueStr( bool bClear )
    {
      //clear all members
      _ID = -1;
      // ID and LinkID are set to -1 rather than 0, so Empty differs from new PD_ParamValueStr(),
      // whose IDs are 0.
      _tSemantic = 0;
      _fSettings = 0;
      _LinkID = -1;
      _tValParam = ParamValTyp.Unspecific;
      _strVal = string.Empty;
    }
    public Int32 ID
    {
      get { return( _ID ); }
    }
    public Int32 SemanticTyp
    {
      get { return( _tSemantic ); }
    }
    public Int32 SettingsFlag
    {
      get { return( _fSettings ); }
      set { _fSettings = value; }
    }
    public Int32 LinkID
    {
      get { return( _LinkID ); }
    }
    public ParamValTyp ParamValTyp
    {
      get { return( _tValParam ); }
    }
    public string Value
    {
      get { return( _strVal ); }
    }
    /// <summary>
    /// Equals the SizeConst of _strVal. Static fields are not part of the marshaled layout, so this
    /// does not change the element size.
    /// </summary>
    private static readonly UInt32 cValStrQ = 1024;
    public static readonly PD_ParamValueStr Empty = new PD_ParamValueStr( true );
  }
  /// <summary>
  /// Same field order as PD_ParamValueStr but with a 32-character buffer, so an element is 52 bytes
  /// instead of 1044; native data of one layout cannot be read as the other.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_ParamValueStr_Simple : IElementIdent
  {
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _ID;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _tSemantic;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _fSettings;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _LinkID;
    [MarshalAs(UnmanagedType.I4)]
    public ParamValTyp _tValParam;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string _strVal;
    /// <summary>
    /// As in PD_ParamValueStr, the flag is ignored and the -1 IDs mark the cleared state.
    /// </summary>
    public PD_ParamValueStr_Simple( bool bClear )
    {
      //clear all members
      _ID = -1;
      _tSemantic = 0;
      _fSettings = 0;
      _LinkID = -1;
      _tValParam = ParamValTyp.Unspecific;
      _strVal = string.Empty;
    }
    public Int32 ID
    {
      get { return( _ID ); }
    }
    public Int32 SemanticTyp
    {
      get { return( _tSemantic ); }
    }
    public Int32 SettingsFlag
    {
      get { return( _fSettings ); }
      set { _fSettings = value; }
    }
    public Int32 LinkID
    {
      get { return( _LinkID ); }
    }
    public ParamValTyp ParamValTyp
    {
      get { return( _tValParam ); }
    }
    public string Value
    {
      get { return( _strVal ); }
    }
    private static readonly UInt32 cValStrQ = 32;
    public static readonly PD_ParamValueStr_Simple Empty = new PD_ParamValueStr_Simple( true );
  }
  #endregion
  #region PD_CommonViewParam
  /// <summary>
  /// Five single-precision floats; the double properties below widen on read and narrow on write.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_CommonViewParam
  {
    [MarshalAs(UnmanagedType.R4)]
    public float _CntWidth;
    [MarshalAs(UnmanagedType.R4)]
    public float _CntHeight;
    [MarshalAs(UnmanagedType.R4)]
    public float _CntScale;
    [MarshalAs(UnmanagedType.R4)]
    public float _CntOffsX;
    [MarshalAs(UnmanagedType.R4)]
    public float _CntOffsY;
    /// <summary>
    /// true gives a zero-sized view, which Empty uses; false gives 800 by 600. Both cases use scale
    /// 1 and zero offsets.
    /// </summary>
    public PD_CommonViewParam( bool bClear )
    {
      if( bClear ) {
        _CntWidth = 0;
        _CntHeight = 0;
        _CntScale = 1;
        _CntOffsX = 0;
        _CntOffsY = 0;
      } else {
        _CntWidth = 800;
        _CntHeight = 600;
        _CntScale = 1;
        _CntOffsX = 0;
        _CntOffsY = 0;
      }
    }
    /// <summary>
    /// Each setter casts to float, so precision is lost; 0.1 comes back as roughly 0.100000001, and
    /// values beyond float range become infinity.
    /// </summary>
    public double CntWidth
    {
      get { return( _CntWidth ); }
      set { _CntWidth = (float)value; }
    }
    public double CntHeight
    {
      get { return( _CntHeight ); }
      set { _CntHeight = (float)value; }
    }
    public double CntScale
    {
      get { return( _CntScale ); }
      set { _CntScale = (float)value; }
    }
    public double CntOffsX
    {
      get { return( _CntOffsX ); }
      set { _CntOffsX = (float)value; }
    }
    public double CntOffsY
    {
      get { return( _CntOffsY ); }
      set { _CntOffsY = (float)value; }
    }
    public static readonly PD_CommonViewParam Empty = new PD_CommonViewParam( true );
  };
  #endregion
  #region PD_ElementInfo_Transfer
  /// <summary>
  /// Holds an element GUID, its item and signal types, and the GUIDs of its outgoing and incoming
  /// interfaces. Each SimpleGUID is embedded inline in the layout.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_ElementInfo_Transfer
  {
    [MarshalAs(UnmanagedType.Struct)]
    public SimpleGUID _Guid;
    [MarshalAs(UnmanagedType.I4)]
    public ItemTyp _tItem;
    [MarshalAs(UnmanagedType.I4)]
    public SignalClassTyp _tSignal;
    [MarshalAs(UnmanagedType.Struct)]
    public SimpleGUID _GuidInterfaceOut;
    [MarshalAs(UnmanagedType.Struct)]
    public SimpleGUID _GuidInterfaceIn;
    /// <summary>
    /// Argument unused; every GUID is set to SimpleGUID.Zero and both types to Unspecific.
    /// </summary>
    public PD_ElementInfo_Transfer( bool bClear )
    {
      _Guid = SimpleGUID.Zero;
      _tItem = ItemTyp.Unspecific;
      _tSignal = SignalClassTyp.Unspecific;
      _GuidInterfaceOut = SimpleGUID.Zero;
      _GuidInterfaceIn = SimpleGUID.Zero;
    }
    /// <summary>
    /// Converts through SimpleGUID's GUID property on each read; the stored field stays a
    /// SimpleGUID.
    /// </summary>
    public Guid GUID
    {
      get { return( _Guid.GUID ); }
    }
    public ItemTyp ItemTyp
    {
      get { return( _tItem ); }
    }
    public SignalClassTyp SignalClassTyp
    {
      get { return( _tSignal ); }
    }
    public Guid GUIDInterfaceOut
    {
      get { return( _GuidInterfaceOut.GUID ); }
    }
    public Guid GUIDInterfaceIn
    {
      get { return( _GuidInterfaceIn.GUID ); }
    }
    public static readonly PD_ElementInfo_Transfer Empty = new PD_ElementInfo_Transfer( true );
  };
  #endregion
  #region PD_ElementInfo_ParamGroupTransform
  /// <summary>
  /// Source and destination halves are symmetric: parameter group, area, item GUID and item type
  /// each. The embedded PD_ElementInfo_Common fields are inlined, so reordering any of them shifts
  /// the native layout.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_ElementInfo_ParamGroupTransform
  {
    [MarshalAs(UnmanagedType.Struct)]
    public PD_ElementInfo_Common _ParamTransID;
    [MarshalAs(UnmanagedType.Struct)]
    public PD_ElementInfo_Common _SrcParamGroupID;
    [MarshalAs(UnmanagedType.Struct)]
    public PD_ElementInfo_Common _SrcAreaID;
    [MarshalAs(UnmanagedType.Struct)]
    public SimpleGUID _SrcItemGUID;
    [MarshalAs(UnmanagedType.I4)]
    public ItemTyp _SrcItemTyp;
    [MarshalAs(UnmanagedType.Struct)]
    public PD_ElementInfo_Common _DstParamGroupID;
    [MarshalAs(UnmanagedType.Struct)]
    public PD_ElementInfo_Common _DstAreaID;
    [MarshalAs(UnmanagedType.Struct)]
    public SimpleGUID _DstItemGUID;
    [MarshalAs(UnmanagedType.I4)]
    public ItemTyp _DstItemTyp;
    /// <summary>
    /// Uses PD_ElementInfo_Common.Empty, so every nested ID here is 0, not -1.
    /// </summary>
    public PD_ElementInfo_ParamGroupTransform( bool bClear )
    {
      _ParamTransID = PD_ElementInfo_Common.Empty;
      _SrcParamGroupID = PD_ElementInfo_Common.Empty;
      _SrcAreaID = PD_ElementInfo_Common.Empty;
      _SrcItemGUID = SimpleGUID.Zero;
      _SrcItemTyp = ItemTyp.Unspecific;
      _DstParamGroupID = PD_ElementInfo_Common.Empty;
      _DstAreaID = PD_ElementInfo_Common.Empty;
      _DstItemGUID = SimpleGUID.Zero;
      _DstItemTyp = ItemTyp.Unspecific;
    }
    public PD_ElementInfo_Common ParamTransID
    {
      get { return( _ParamTransID ); }
    }
    public PD_ElementInfo_Common SrcParamGroupID
    {
      get { return( _SrcParamGroupID ); }
    }
    public PD_ElementInfo_Common SrcAreaID
    {
      get { return( _SrcAreaID ); }
    }
    public SimpleGUID SrcItemGUID
    {
      get { return( _SrcItemGUID ); }
    }
    public ItemTyp SrcItemTyp
    {
      get { return( _SrcItemTyp ); }
    }
    public PD_ElementInfo_Common DstParamGroupID
    {
      get { return( _DstParamGroupID ); }
    }
    public PD_ElementInfo_Common DstAreaID
    {
      get { return( _DstAreaID ); }
    }
    public SimpleGUID DstItemGUID
    {
      get { return( _DstItemGUID ); }
    }
    public ItemTyp DstItemTyp
    {
      get { return( _DstItemTyp ); }
    }
    public static readonly PD_ElementInfo_ParamGroupTransform Empty = new PD_ElementInfo_ParamGroupTransform( true );
  };
  #endregion
  #region PD_NetClient_Info
  /// <summary>
  /// Unsigned ID followed by the address as text in a 72-character buffer and the GUID of the
  /// assigned item.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_NetClient_Info
  {
    [MarshalAs(UnmanagedType.U4)]
    public UInt32 _ID;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 72)]
    public string _IP;
    [MarshalAs(UnmanagedType.Struct)]
    public SimpleGUID _AssignedItemGUID;
    public PD_NetClient_Info( bool bClear )
    {
      // 0xffffffff is UInt32.MaxValue and serves as the cleared ID, because an unsigned field
      // cannot hold -1.
      _ID = 0xffffffff;
      _IP = string.Empty;
      _AssignedItemGUID = SimpleGUID.Zero;
    }
    public UInt32 ID
    {
      get { return( _ID ); }
    }
    public string IP
    {
      get { return( _IP ); }
    }
    public SimpleGUID AssignedItemGUID
    {
      get { return( _AssignedItemGUID ); }
    }
    public static readonly PD_NetClient_Info Empty = new PD_NetClient_Info( true );
  };
  /// <summary>
  /// Three raw Int32 values; IsDemo returns the integer itself, so callers compare it against zero
  /// rather than receiving a bool.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_NetClient_Lic_Info
  {
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _qLicense;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _qDaysLeft;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _bIsDemo;
    public PD_NetClient_Lic_Info( bool bClear )
    {
      _qLicense = 0;
      _qDaysLeft = 0;
      _bIsDemo = 0;
    }
    public Int32 LicenseQ
    {
      get { return( _qLicense ); }
    }
    public Int32 DaysLeft
    {
      get { return( _qDaysLeft ); }
    }
    public Int32 IsDemo
    {
      get { return( _bIsDemo ); }
    }
    public static readonly PD_NetClient_Lic_Info Empty = new PD_NetClient_Lic_Info( true );
  };
  #endregion
  #region PD_ParamInfo_RangeStr
  /// <summary>
  /// Same header as PD_ParamValueStr, but carries a minimum and a maximum as two 32-character
  /// strings; nothing here parses them.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_ParamInfo_RangeStr : IElementIdent
  {
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _ID;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _tSemantic;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _fSettings;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _LinkID;
    [MarshalAs(UnmanagedType.I4)]
    public ParamValTyp _tValParam;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string _strMin;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string _strMax;
    public PD_ParamInfo_RangeStr( bool bClear )
    {
      //clear all members
      _ID = -1;
      _tSemantic = 0;
      _fSettings = 0;
      _LinkID = -1;
      _tValParam = ParamValTyp.Unspecific;
      _strMin = string.Empty;
      _strMax = string.Empty;
    }
    public Int32 ID
    {
      get { return( _ID ); }
    }
    public Int32 SemanticTyp
    {
      get { return( _tSemantic ); }
    }
    public Int32 SettingsFlag
    {
      get { return( _fSettings ); }
      set { _fSettings = value; }
    }
    public Int32 LinkID
    {
      get { return( _LinkID ); }
    }
    public ParamValTyp ParamValTyp
    {
      get { return( _tValParam ); }
    }
    public string MinValue
    {
      get { return( _strMin ); }
    }
    public string MaxValue
    {
      get { return( _strMax ); }
    }
    private static readonly UInt32 cValStrQ = 32;
    public static readonly PD_ParamInfo_RangeStr Empty = new PD_ParamInfo_RangeStr( true );
  }
  #endregion
  #region PD_SimpleDesktopDisplayDef
  /// <summary>
  /// Position and size as integers with a raw integer primary marker. Unlike the other structs, it
  /// has no static Empty even though it has a clearing constructor.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_SimpleDesktopDisplayDef
  {
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _ID;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _PosX;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _PosY;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _Width;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _Height;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _bPrimary;
    public PD_SimpleDesktopDisplayDef( bool bClear )
    {
      // The cleared display has ID -1 and a zero rectangle at the origin.
      _ID = -1;
      _PosX = 0;
      _PosY = 0;
      _Width = 0;
      _Height = 0;
      _bPrimary = 0;
    }
    public Int32 ID
    {
      get { return( _ID ); }
    }
    public Int32 PosX
    {
      get { return( _PosX ); }
    }
    public Int32 PosY
    {
      get { return( _PosY ); }
    }
    public Int32 Width
    {
      get { return( _Width ); }
    }
    public Int32 Height
    {
      get { return( _Height ); }
    }
    public Int32 IsPrimary
    {
      get { return( _bPrimary ); }
    }
  }
  #endregion
  #region CommonDesignHlp
  /// <summary>
  /// Holds display strings for image formats and design problems.
  /// </summary>
  public static class CommonDesignHlp
  {
    /// <summary>
    /// Each member takes the numeric value of PDProxy.ImageFormatTyp, so casting between the two
    /// enums keeps the value; __UpperBound aliases Undef for range checks.
    /// </summary>
    public enum ImageFormatTyp
    {
      RGB8 = PDProxy.ImageFormatTyp.RGB8,
      RGB16 = PDProxy.ImageFormatTyp.RGB16,
      GRAY8 = PDProxy.ImageFormatTyp.GRAY8,
      GRAY16 = PDProxy.ImageFormatTyp.GRAY16,
      __UpperBound = PDProxy.ImageFormatTyp.Undef
    }
    /// <summary>
    /// Indexed by the image format value, so the order must follow the enum, with the Undef text
    /// last.
    /// </summary>
    public static readonly string[] clImageFormatTypDesc = new string[] {
      "RGB8",    //ImageFormatTyp.RGB8
      "RGB16",   //ImageFormatTyp.RGB16
      "GRAY8",   //ImageFormatTyp.GRAY8
      "GRAY16",  //ImageFormatTyp.GRAY16
      "Undef"    //ImageFormatTyp.Undef
    };
    /// <summary>
    /// Indexed by DesignProblem value as the trailing comments show. Each entry begins with "- "
    /// and ends with CRLF, so several can be joined into one multi-line message.
    /// </summary>
    public static readonly string[] clDesignProblemDesc = new string[] {
      "- not enough channel licensed for this configuration\r\n   or could not evaluate license(s)\r\n",  //0: DesignProblem.InsufficientChannelLicense
      "- no projector connected to surface\r\n",  //1: DesignProblem.ProjectorUnassigned
      "- no camera connected\r\n",                //2: DesignProblem.CameraUnassigned
      "- no canvas found\r\n",                    //3: DesignProblem.CanvasUnassigned
      "- at least one computer node has no valid IP address\r\n",  //4: DesignProblem.ComputerNodeNoValidIPAddress
      "- at least one 3D model is configured invalid\r\n",  //5: DesignProblem.Model3dAssignInvalid
      "- undefined problem\r\n"  //6: DesignProblem.Undefined
    };
  }
  #endregion
  #region CameraHlp
  /// <summary>
  /// Camera view type names indexed by CameraViewTyp value; the array order must follow the enum.
  /// </summary>
  public static class CameraHlp
  {
    public static readonly string[] clCameraViewTypDesc = new string[] {
      "Unspecific",     //CameraViewTyp.Unspecific
      "Perspective Lens",//CameraViewTyp.Perspective_Lens
      "Fisheye Lens",    //CameraViewTyp.Fisheye_Lens
      "Undefined"       //CameraViewTyp.Undef
    };
  }
  #endregion
  #region DisplayHlp
  public static class DisplayHlp
  {
    /// <summary>
    /// Indexed by DisplayProtocolTyp; the entries for DisplayTyp and the orientation follow the
    /// same rule.
    /// </summary>
    public static readonly string[] clDisplayProtocolTypDesc = new string[] {
      "Native",       //DisplayProtocolTyp.Native
      "NDI",          //DisplayProtocolTyp.NDI
      "Undefined"     //DisplayProtocolTyp.Undef      
    };
    public static readonly string[] clDisplayTypDesc = new string[] {
      "Projector",  //DisplayTyp.Projector
      "Monitor",    //DisplayTyp.Monitor
      "Undefined"   //DisplayTyp.Undef     
    };
    public static readonly string[] clDisplayOrientationTypDesc = new string[] {
      "0°",           //DisplayOrientationTyp.Degree_0
      "90°",          //DisplayOrientationTyp.Degree_90
      "180°",         //DisplayOrientationTyp.Degree_180
      "270°",         //DisplayOrientationTyp.Degree_270
      "Undefined"     //DisplayOrientationTyp.Undef      
    };
  }
  #endregion
  #region ExportFormatHlp
  /// <summary>
  /// Indexed by ExportFormatTyp value. "empty" appears twice so that Empty and Empty2 each keep
  /// their slot; removing one would shift every later name.
  /// </summary>
  public static class ExportFormatHlp
  {
    public static readonly string[] clExportFormatTypDesc = new string[] {
      "empty",              //ExportFormatTyp.Empty
      "VWF separated",      //ExportFormatTyp.VWF_Separated
      "VWF",                //ExportFormatTyp.VWF
      "empty",              //ExportFormatTyp.Empty2
      "X-File",             //ExportFormatTyp.X_File
      "OpenWarp",           //ExportFormatTyp.OpenWarp
      "MIPS",               //ExportFormatTyp.MIPS
      "Pulse",              //ExportFormatTyp.Pulse
      "MPCDI V1",           //ExportFormatTyp.MPCDI_V1
      "MPCDI V2",           //ExportFormatTyp.MPCDI_V2
      "SGC",                //ExportFormatTyp.SGC
      "EXR",                //ExportFormatTyp.EXR
      "DISI",               //ExportFormatTyp.DISI
      "DISI X",             //ExportFormatTyp.DISI_X
      "NLIM",               //ExportFormatTyp.NLIM
      "CalibData",          //ExportFormatTyp.CalibData
      "Warper4K",           //ExportFormatTyp.Warper4K
      "Norxe",              //ExportFormatTyp.Norxe
      "Delta",              //ExportFormatTyp.Delta
      "Single channel MP4",           //ExportFormatTyp.SingleChannel_MP4
      "Single channel WEBM",          //ExportFormatTyp.SingleChannel_WEBM
      "Single channel multiple",      //ExportFormatTyp.SingleChannel_Multiple
      "Virtual desktop X multi file", //ExportFormatTyp.VirtualDesktopX_MultiFile
      "Multi channel MP4",            //ExportFormatTyp.MultiChannel_MP4
      "Multi channel HAP",            //ExportFormatTyp.MultiChannel_HAP
      "Virtual VCnt",                 //ExportFormatTyp.VirtualVCnt
      "Virtual desktop EXA",          //ExportFormatTyp.VirtualDesktop_EXA
      "Single channel HAP",           //ExportFormatTyp.SingleChannel_HAP
      "Multi channel HAP IBL",        //ExportFormatTyp.Multichannel_HAP_IBL
      "Single channel HAP IBL",       //ExportFormatTyp.SingleChannel_HAP_IBL
      "Single channel HKV",           //ExportFormatTyp.SingleChannel_HKV
      "Single channel HKV IBL",       //ExportFormatTyp.SingleChannel_HKV_IBL
      "Multi channel HAP vdnx",       //ExportFormatTyp.Multichannel_HAP_vdnx
      "Single channel HAP vdnx"       //ExportFormatTyp.SingleChannel_HAP_vdnx
    };
  }
  #endregion
  #region ItemHlp
  public static class ItemHlp
  {
    /// <summary>
    /// One row per ItemTyp numeric value. Column 0 is compared with ItemClassTyp and column 1 with
    /// ItemSubClassTyp. A new ItemTyp needs a row at the matching index, or the lookups below read
    /// the wrong row or run past the table.
    /// </summary>
    public static readonly Int32[,] clClassTypAssign = new Int32[,] {
      { 0,  0  },
      { 1,  1  },
      { 2,  3  },
      { 2,  3  },
      { 2,  3  },
      { 3,  5  },
      { 2,  2  },
      { 2,  2  },
      { 4,  2  },
      { 4,  2  },
      { 4,  2  },
      { 4,  2  },
      { 4,  2  },
      { 2,  4  },
      { 2,  2  },
      { 3,  6  },
      { 4,  2  },
      { 4,  2  },
      { 2,  2  },
      { 3,  5  },
      { 2,  4  },
      { 3,  6  },
      { 0,  0  },
    };
    public static bool IsComputerItem( ItemTyp t )
    {
      return( t == ItemTyp.Computer );
    }
    public static bool IsDisplayItem( ItemTyp t )
    {
      return( (t == ItemTyp.Projector) ||
              (t == ItemTyp.Display) );
    }
    public static bool IsCameraItem( ItemTyp t )
    {
      return( t == ItemTyp.Camera_Network );
    }
    public static bool IsSurfaceItem( ItemTyp t )
    {
      return( t == ItemTyp.Surface_Regular );
    }
    /// <summary>
    /// Rejects zero, negative values and values at or above Undef before indexing, and &amp;&amp;
    /// stops evaluation before the table is read. A type matches only when both columns equal
    /// Interface and Signal_Transfer.
    /// </summary>
    public static bool IsSignalTransferInterface( ItemTyp t )
    {
      Int32 oTyp = (Int32)t;

      return( (oTyp > 0) &&
              (oTyp < (Int32)ItemTyp.Undef) &&
              ((clClassTypAssign[oTyp,0] == (Int32)ItemClassTyp.Interface) &&
               (clClassTypAssign[oTyp,1] == (Int32)ItemSubClassTyp.Signal_Transfer)) );
    }
    /// <summary>
    /// Same bounds checks as above, but column 0 must equal Signal_Handler.
    /// </summary>
    public static bool IsSignalTransferHandler( ItemTyp t )
    {
      Int32 oTyp = (Int32)t;

      return( (oTyp > 0) &&
              (oTyp < (Int32)ItemTyp.Undef) &&
              ((clClassTypAssign[oTyp,0] == (Int32)ItemClassTyp.Signal_Handler) &&
               (clClassTypAssign[oTyp,1] == (Int32)ItemSubClassTyp.Signal_Transfer)) );
    }
    /// <summary>
    /// In and Out come from the three signal interface pairs, All from Interface_Network; every
    /// other type, including Undef, gives None.
    /// </summary>
    public static SignalDirectionFlag GetSignalDirectionFlagFromItemTyp( ItemTyp t )
    {
      switch( t ) {
        case ItemTyp.Interface_Image_Signal_In:
        case ItemTyp.Interface_Light_Signal_In:
        case ItemTyp.Interface_Data_Signal_In:
          return( SignalDirectionFlag.In );

        case ItemTyp.Interface_Image_Signal_Out:
        case ItemTyp.Interface_Light_Signal_Out:
        case ItemTyp.Interface_Data_Signal_Out:
          return( SignalDirectionFlag.Out );

        case ItemTyp.Interface_Network:
          return( SignalDirectionFlag.All );
      }
      return( SignalDirectionFlag.None );
    }
    /// <summary>
    /// Groups the in/out pair of each signal kind into one class; the network interface maps to
    /// Network, and everything else to Unspecific.
    /// </summary>
    public static SignalClassTyp GetSignalClassTypFromItemTyp( ItemTyp t )
    {
      switch( t ) {
        case ItemTyp.Interface_Image_Signal_In:
        case ItemTyp.Interface_Image_Signal_Out:
          return( SignalClassTyp.Image );

        case ItemTyp.Interface_Light_Signal_In:
        case ItemTyp.Interface_Light_Signal_Out:
          return( SignalClassTyp.Light );

        case ItemTyp.Interface_Data_Signal_In:
        case ItemTyp.Interface_Data_Signal_Out:
          return( SignalClassTyp.Data );

        case ItemTyp.Interface_Network:
          return( SignalClassTyp.Network );
      }
      return( SignalClassTyp.Unspecific );
    }
  }
  #endregion
  #region ItemAreaHlp
  public static class ItemAreaHlp
  {
    /// <summary>
    /// True when any bit of the Hidden flag is set in f.
    /// </summary>
    public static bool IsHidden( Int32 f )
    {
      return( (f & (Int32)ItemAreaSettingFlag.Hidden) != 0 );
    }
  }
  #endregion
  #region NativeWarpHlp
  public static class NativeWarpHlp
  {
    public static readonly string[] clNativeWarpDisplayTypDesc = new string[] {
      "unchanged",    //Unchanged
      "explicit",     //Explicit
      "Auto",         //Auto
      "Auto Individual",  //Auto_Individual
      "Undefined"   //Undef      
    };
  }
  #endregion
  #region NotifyEvent
  /// <summary>
  /// Event record filled by the native side; _fParam says which of the GUID and ID fields carry
  /// data.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct PD_NotifyEvent
  {
    [MarshalAs(UnmanagedType.I4)]
    public NotifyEvent _tEvent;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _iErr;
    [MarshalAs(UnmanagedType.I4)]
    public NotifyEventDataFlag _fParam;
    [MarshalAs(UnmanagedType.Struct)]
    public SimpleGUID _Guid;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _Id;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _Id2;
    [MarshalAs(UnmanagedType.I4)]
    public Int32 _iTyp;
    /// <summary>
    /// IDs and type start at -1 with no data flags, so the accessors report empty values until the
    /// flags are set.
    /// </summary>
    public PD_NotifyEvent( NotifyEvent tEvent )
    {
      _tEvent = tEvent;
      _iErr = 0;
      _fParam = NotifyEventDataFlag.None;
      _Guid = SimpleGUID.Zero;
      _Id = -1;
      _Id2 = -1;
      _iTyp = -1;
    }
    public Guid GUID
    {
      get {
        // Example: with only the ID flag set, ID returns _Id while GUID returns Guid.Empty, even
        // if _Guid holds a value.
        return( ((_fParam & NotifyEventDataFlag.GUID) != NotifyEventDataFlag.None ) ? (_Guid.GUID) : (Guid.Empty) );
      }
    }
    public Int32 ID
    {
      get {
        return( ((_fParam & NotifyEventDataFlag.ID) != NotifyEventDataFlag.None) ? (_Id) : (-1) );
      }
    }
    public Int32 ID2
    {
      get {
        return( ((_fParam & NotifyEventDataFlag.ID2) != NotifyEventDataFlag.None) ? (_Id2) : (-1) );
      }
    }
    public static readonly PD_NotifyEvent Empty = new PD_NotifyEvent( NotifyEvent.Unspecific );
  }
  public static class NotifyEventHlp
  {
    /// <summary>
    /// One entry per NotifyEvent value in declaration order, ending with Undef; a new event needs
    /// an entry at its index.
    /// </summary>
    public static readonly Int32[] clNotifyEventData = new Int32[] {
      0,      //NotifyEvent.Unspecific
      1,      //NotifyEvent.Generic_Error
      5,      //NotifyEvent.Modified
      5,      //NotifyEvent.LoadingCompleted
      14,     //NotifyEvent.ElementInsert_NotSupported
      6,      //NotifyEvent.ElementInsert_Become_Requester
      6,      //NotifyEvent.ElementInsert_Provider
      14,     //NotifyEvent.ElementInsert_Update_Requester
      14,     //NotifyEvent.ElementInsert_Update_Provider
      6,      //NotifyEvent.ElementInsert_Transformed
      2,      //NotifyEvent.ElementDel_NotRegistered
      2,      //NotifyEvent.ElementDel_Registered
      2,      //NotifyEvent.ElementDel_Transfered
      3,      //NotifyEvent.LicenseChanged
      0,      //NotifyEvent.Undef
    };
  }
  #endregion
  #region ParamGroupHlp
  public static class ParamGroupHlp
  {
    /// <summary>
    /// True when any Hidden bit is present in f.
    /// </summary>
    public static bool IsHidden( Int32 f )
    {
      return( (f & (Int32)ParamGroupSettingFlag.Hidden) != 0 );
    }
    public static bool IsEnabled( Int32 f )
    {
      // True only when none of the Read_Only_All bits are set; if that flag spans several bits,
      // any one of them makes the group read-only.
      return( (f & (Int32)ParamGroupSettingFlag.Read_Only_All) == 0 );
    }
  }
  #endregion
}
