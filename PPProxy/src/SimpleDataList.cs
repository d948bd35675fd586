/*
 * Copies a native array, described by element type, count and pointer, into a managed array of
 * points, characters or sub-mesh infos. Each typed accessor rereads and copies the whole list on
 * every call.
 */
using System;
using System.Runtime.InteropServices;

namespace PPProxy
{
  /// <summary>
  /// Dynamic list handed out by the point picker; released with DllProxy.ClearDynDataList.
  /// Char lists (text, sub-mesh CSV) are 8-bit.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct SimpleDataList
  {
    public enum ElementTyp
    {
      e_Unspecific          = 0,
      e_3PointSelInfo       = 1,
      e_1Char               = 2,
      /// <summary>
      /// Shares value 2 with e_1Char, so a CSV integer list is read through AsCharList.
      /// </summary>
      e_1CSVInteger         = e_1Char,
      e_3DModelSubMeshInfo  = 3,
      e_Undef               = 4
    };
    [MarshalAs(UnmanagedType.I4)] public ElementTyp _tEl;
    [MarshalAs(UnmanagedType.U8)] public UInt64 _ListSz;  public UInt64 ListSz { get { return _ListSz; } }
                                  public IntPtr _ListPtr;
    public SimpleDataList( ElementTyp tEl ) { _tEl = tEl; _ListSz = 0; _ListPtr = IntPtr.Zero; }

    public PDProxy.PD_3DModelPoint       [] AsMeshPointSelDescList   { get { return AsList<PDProxy.PD_3DModelPoint>( ElementTyp.e_3PointSelInfo ); } }
    public char                          [] AsCharList               { get { return AsList<char>( ElementTyp.e_1Char ); } }
    public PDProxy.PD_3DModelSubMeshInfo [] As3DModelSubMeshInfoList { get { return AsList<PDProxy.PD_3DModelSubMeshInfo>( ElementTyp.e_3DModelSubMeshInfo ); } }

    private T_ [] AsList<T_>( ElementTyp tEl ) where T_ : struct
    {
      // An empty list, or a list of another element type (such as a point list read as chars),
      // yields null rather than an empty array.
      if( _ListSz <= 0 || _tEl != tEl ) {
        return null;
      }
      IntPtr  ptr = _ListPtr;
      T_   [] res = new T_[_ListSz];
      for( ulong i = 0; i < _ListSz; i++ ) {
        res[i]  = Marshal.PtrToStructure<T_>( ptr );
        // Steps by each element's marshalled size, so the native elements must lie packed back to
        // back.
        ptr    += Marshal.SizeOf<T_>( res[i] );
      }
      return res;
    }
  }
}
