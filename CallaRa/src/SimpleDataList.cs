/*
 * Reads a list that native code describes by an element-type tag, a count and a pointer. Typed
 * getters copy the elements into a managed array, but only when the requested type matches the
 * tag.
 */
using System;
using System.Runtime.InteropServices;

namespace CallaRa
{
 [StructLayout(LayoutKind.Sequential)]
 public struct SimpleDataList
 {
        public enum ElementTyp
        {
            Unspecific = 0,
            PointSelDesc = 1,
            Char = 2,
            Model_SubMesh_Info = 3,
            Undef = 4,
            /// <summary>
            /// This alias has the same value as PointSelDesc, so either name matches lists tagged
            /// 1.
            /// </summary>
            Typ_3DPointSelDescription = PointSelDesc
        };
        [MarshalAs(UnmanagedType.I4)] public ElementTyp _tEl; public ElementTyp ElTyp { get { return _tEl; } }
        [MarshalAs(UnmanagedType.U8)] public UInt64 _ListSz;  public UInt64 ListSz { get { return _ListSz; } }
                                      public IntPtr _ListPtr;
        public SimpleDataList( ElementTyp tEl ) { _tEl = tEl; _ListSz = 0; _ListPtr = IntPtr.Zero; }

        public PointSelDesc [] AsMeshPointSelDescList { get {  return AsList<PointSelDesc>( ElementTyp.PointSelDesc );    } }
        public char         [] AsCharList              { get {  return AsList<char>(       ElementTyp.Char );            } }
        public PD_3DModelSubMeshInfo [] As3DModelSubMeshInfoList { get {  return AsList<PD_3DModelSubMeshInfo>( ElementTyp.Model_SubMesh_Info );    } }
        private T_ [] AsList<T_>( ElementTyp tEl ) where T_ : struct
        { if(_ListSz <= 0 || _tEl != tEl)
            return null;

          IntPtr ptr = _ListPtr;
          T_   [] res = new T_[_ListSz];
          for(ulong i = 0; i < _ListSz; i++)
          { res[i]  = Marshal.PtrToStructure<T_>(ptr);
            // Elements are read back to back, so with marshaled size S they are read at offsets 0,
            // S, 2S and so on.
            ptr    += Marshal.SizeOf<T_>(res[i]);
          }
          return res;
        }
 }
}
