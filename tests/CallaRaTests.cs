/*
 * Checks that SimpleDataList turns a native buffer of fixed-size point records into PointSelDesc
 * values: the test writes two zeroed 192-byte records by hand, points the list at them, and reads
 * them back through AsMeshPointSelDescList, while the list's other typed views stay null.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using CallaRa;
using Xunit;

namespace ProjectDesigner.Tests
{
  /// <summary>
  /// SyvaVio reads the point picker's lists (PointPickerDllW, PointPickerDll.h) through CallaRa's
  /// SimpleDataList: 192-byte points with UTF-16 text.
  /// </summary>
  public class CallaRaTests
  {
    /// <summary>
    /// AllocHGlobal leaves its contents undefined, so the bytes are zeroed here; every byte the
    /// test does not write then reads as zero.
    /// </summary>
    private static IntPtr NewBuffer( int sz )
    {
      IntPtr p = Marshal.AllocHGlobal( sz );
      Marshal.Copy( new byte[sz], 0, p, sz );
      return p;
    }

    [Fact]
    public void PointList_ReadsTheNativeLayout()
    {
      const int cPtSz = 192;
      IntPtr pBuf = NewBuffer( 2 * cPtSz );
      try {
        for( int i = 0; i < 2; i++ ) {
          IntPtr p = pBuf + i * cPtSz;
          byte[] aDesc = Encoding.Unicode.GetBytes( "Pünkt " + i );
          Marshal.WriteInt64( p, 0, 10 + i );
          Marshal.WriteInt32( p, 8, 100 + i );
          Marshal.WriteInt32( p, 20, BitConverter.SingleToInt32Bits( -1.5f * i ) );
          // The text goes in with no terminator of its own; the zeroed buffer ends it.
          Marshal.Copy( aDesc, 0, p + 40, aDesc.Length );
          // Record 0 writes 0 and record 1 writes 1 here, read back as IsUsed false and true.
          Marshal.WriteInt32( p, 184, i );
        }
        SimpleDataList tList = new SimpleDataList( SimpleDataList.ElementTyp.PointSelDesc ) { _ListSz = 2, _ListPtr = pBuf };

        PointSelDesc[] lPts = tList.AsMeshPointSelDescList;
        Assert.Equal( 2, lPts.Length );
        Assert.Equal( 11ul, lPts[1].ID );
        Assert.Equal( 101, lPts[1].PtIdx );
        Assert.Equal( -1.5f, lPts[1].CoordZ );
        Assert.Equal( new[] { "Pünkt 0", "Pünkt 1" }, Array.ConvertAll( lPts, p => p.Desc ) );
        Assert.Equal( new[] { false, true }, Array.ConvertAll( lPts, p => p.IsUsed ) );
        Assert.Null( tList.As3DModelSubMeshInfoList );
        Assert.Null( tList.AsCharList );
      }
      finally {
        Marshal.FreeHGlobal( pBuf );
      }
    }
  }
}
