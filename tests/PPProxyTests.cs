/*
 * Fills unmanaged buffers by hand in the engine's point and text layouts, then reads them back
 * through PPProxy's SimpleDataList. The tests check that each field lands in the right member of
 * the returned structs.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using PPProxy;
using Xunit;

namespace ProjectDesigner.Tests
{
  /// <summary>
  /// The 3D window hands point buffers between the engine and the point picker as they are: PPProxy's
  /// lists must read them in the native layout (PointPickerDll.h: 120-byte points, 8-bit text).
  /// </summary>
  public class PPProxyTests
  {
    private const int cPtSz = 120;

    /// <summary>
    /// Writes one point. The ID goes at offset 0, the point index at 8, the X coordinate as raw
    /// float bits at 12, the description bytes from 40 and the use flag at 112. The text writes no
    /// terminator of its own and relies on the zeroed buffer.
    /// </summary>
    private static void WritePoint( IntPtr p, ulong id, int iPt, float x, string sDesc, int bUse )
    {
      Marshal.WriteInt64( p, 0, (long)id );
      Marshal.WriteInt32( p, 8, iPt );
      Marshal.WriteInt32( p, 12, BitConverter.SingleToInt32Bits( x ) );
      byte[] aDesc = Encoding.ASCII.GetBytes( sDesc );
      Marshal.Copy( aDesc, 0, p + 40, aDesc.Length );
      Marshal.WriteInt32( p, 112, bUse );
    }

    [Fact]
    public void PointList_ReadsTheNativeLayout()
    {
      IntPtr pBuf = Marshal.AllocHGlobal( 3 * cPtSz );
      try {
        // AllocHGlobal leaves memory uninitialised, so the buffer is zeroed first to give every
        // unwritten field a value of 0.
        Marshal.Copy( new byte[3 * cPtSz], 0, pBuf, 3 * cPtSz );
        WritePoint( pBuf, 7, 0, 1.5f, "Marker 1", 1 );
        WritePoint( pBuf + cPtSz, 8, 16, -2.0f, "Marker 2", 0 );
        WritePoint( pBuf + 2 * cPtSz, 9, 32, 3.25f, "Marker 3", 1 );
        SimpleDataList tList = new SimpleDataList( SimpleDataList.ElementTyp.e_3PointSelInfo );
        tList._ListSz   = 3;
        tList._ListPtr  = pBuf;

        PDProxy.PD_3DModelPoint[] lPts = tList.AsMeshPointSelDescList;
        Assert.Equal( 3, lPts.Length );
        Assert.Equal( new ulong[] { 7, 8, 9 }, Array.ConvertAll( lPts, p => p.ID ) );
        Assert.Equal( 32, lPts[2].PtIdx );
        Assert.Equal( 3.25f, lPts[2].CoordX );
        Assert.Equal( "Marker 3", lPts[2].Desc );
        Assert.Equal( new bool[] { true, false, true }, Array.ConvertAll( lPts, p => p.IsUsed ) );
        // the engine's struct has the same stride, so a list read back can be handed on unchanged
        Assert.Equal( cPtSz, Marshal.SizeOf<PDProxy.PD_3DModelPoint>() );

        // With another element type set, the same buffer is no longer read as points.
        tList._tEl = SimpleDataList.ElementTyp.e_3DModelSubMeshInfo;
        Assert.Null( tList.AsMeshPointSelDescList );
      }
      finally {
        Marshal.FreeHGlobal( pBuf );
      }
    }

    [Fact]
    public void CharList_Reads8BitText()
    {
      byte[] aXml = Encoding.ASCII.GetBytes( "<ViewConfig Pose=\"1\"/>" );
      IntPtr pBuf = Marshal.AllocHGlobal( aXml.Length + 1 );
      try {
        Marshal.Copy( aXml, 0, pBuf, aXml.Length );
        Marshal.WriteByte( pBuf, aXml.Length, 0 );
        SimpleDataList tList = new SimpleDataList( SimpleDataList.ElementTyp.e_1CSVInteger );
        // The size counts the characters without the terminating zero byte.
        tList._ListSz   = (ulong)aXml.Length;
        tList._ListPtr  = pBuf;
        Assert.Equal( "<ViewConfig Pose=\"1\"/>", new string( tList.AsCharList ) );
      }
      finally {
        Marshal.FreeHGlobal( pBuf );
      }
    }
  }
}
