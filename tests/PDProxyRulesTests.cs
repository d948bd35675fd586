/*
 * Checks PDProxy's managed helpers without calling the engine. It covers reading raw lists, gating
 * event values by flags, classifying item types, and the fallbacks and contents of the description
 * tables.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using PDProxy;
using Xunit;

namespace ProjectDesigner.Tests
{
  public class PDProxyRulesTests
  {
    [Fact]
    public void SimpleDataList_GivesStructsOnlyForItsOwnElementType()
    {
      Int32[] lIds = { 7, -3, 42 };
      IntPtr pBuf = Marshal.AllocHGlobal( sizeof( Int32 ) * lIds.Length );
      try {
        Marshal.Copy( lIds, 0, pBuf, lIds.Length );
        // The list is built by hand over an unmanaged buffer of three Int32s. Only the accessor
        // that matches _tEl reads it, and the other accessors give null. A size of 0 gives null
        // too.
        PD_SimpleDataList l = new PD_SimpleDataList { _tEl = PD_SimpleDataList.ElementTyp.Id, _ListSz = 3, _ListPtr = pBuf };
        Assert.Equal( lIds, l.AsIdList );
        Assert.Null( l.AsSemanticTypList );
        Assert.Null( l.AsGuidList );
        l._ListSz = 0;
        Assert.Null( l.AsIdList );
      }
      finally {
        Marshal.FreeHGlobal( pBuf );
      }
    }

    [Fact]
    public void NotifyEvent_ValuesOnlyWithTheirFlag()
    {
      Guid g = Guid.NewGuid();
      // The constructor sets no data flags. So all three getters return Guid.Empty or -1 even
      // though the fields are filled. Each value appears only once its flag is set in _fParam.
      PD_NotifyEvent e = new PD_NotifyEvent( NotifyEvent.Item_Created ) { _Guid = new SimpleGUID( g ), _Id = 5, _Id2 = 9 };
      Assert.Equal( Guid.Empty, e.GUID );
      Assert.Equal( -1, e.ID );
      Assert.Equal( -1, e.ID2 );
      e._fParam = NotifyEventDataFlag.GUID | NotifyEventDataFlag.ID2;
      Assert.Equal( g, e.GUID );
      Assert.Equal( -1, e.ID );
      Assert.Equal( 9, e.ID2 );
    }

    [Fact]
    public void ItemHlp_ClassifiesByClassTypTable()
    {
      ItemTyp[] lInterfaces = { ItemTyp.Interface_Image_Signal_In, ItemTyp.Interface_Image_Signal_Out, ItemTyp.Interface_Light_Signal_In,
                                ItemTyp.Interface_Light_Signal_Out, ItemTyp.Interface_Network, ItemTyp.Interface_Data_Signal_In, ItemTyp.Interface_Data_Signal_Out };
      ItemTyp[] lHandlers = { ItemTyp.Transfer_Image_Signal, ItemTyp.Transfer_Light_Signal, ItemTyp.Transfer_Network_Signal, ItemTyp.Transfer_Data_Signal };
      // Every ItemTyp value is checked. A new interface or transfer type therefore fails here
      // until it is added to one of the two arrays.
      foreach( ItemTyp t in Enum.GetValues<ItemTyp>() ) {
        Assert.Equal( lInterfaces.Contains( t ), ItemHlp.IsSignalTransferInterface( t ) );
        Assert.Equal( lHandlers.Contains( t ), ItemHlp.IsSignalTransferHandler( t ) );
      }
      Assert.Equal( SignalDirectionFlag.Out, ItemHlp.GetSignalDirectionFlagFromItemTyp( ItemTyp.Interface_Light_Signal_Out ) );
      Assert.Equal( SignalClassTyp.Data, ItemHlp.GetSignalClassTypFromItemTyp( ItemTyp.Interface_Data_Signal_In ) );
      Assert.Equal( SignalClassTyp.Unspecific, ItemHlp.GetSignalClassTypFromItemTyp( ItemTyp.Computer ) );
    }

    [Fact]
    public void DescriptionLookups_FallBackOutOfRange()
    {
      Assert.Equal( ParamHlp.clParamSemanticDesc[(int)ParamTyp.Px_Width], ParamHlp.GetStdDesc( ParamTyp.Px_Width ) );
      // Out of range, a parameter type's description is its number as text, so 999 gives '999'.
      // For mesh primitives, both -1 and Undef give 'Unknown'.
      Assert.Equal( "Unspecific", ParamHlp.GetStdDesc( ParamTyp.Unspecific ) );
      Assert.Equal( "999", ParamHlp.GetStdDesc( (ParamTyp)999 ) );
      Assert.Equal( "Triangles", SurfaceHlp.GetMeshPrimitiveTypDesc( (int)MeshPrimitiveTyp.Triangles ) );
      Assert.Equal( "Unknown", SurfaceHlp.GetMeshPrimitiveTypDesc( -1 ) );
      Assert.Equal( "Unknown", SurfaceHlp.GetMeshPrimitiveTypDesc( (int)MeshPrimitiveTyp.Undef ) );
    }

    [Fact]
    public void ExportFormats_EachHasItsOwnLabel()
    {
      // Only None and the formats from SingleChannel_MP4 onward are counted. These 16 formats must
      // each map to a distinct label.
      ExportFormatTyp[] lListed = Enum.GetValues<ExportFormatTyp>().Where( t => t == ExportFormatTyp.None || t >= ExportFormatTyp.SingleChannel_MP4 ).ToArray();
      Assert.Equal( 16, lListed.Length );
      Assert.Equal( "empty", ExportFormatHlp.clExportFormatTypDesc[(int)ExportFormatTyp.None] );
      string[] lLabels = lListed.Select( t => ExportFormatHlp.clExportFormatTypDesc[(int)t] ).ToArray();
      Assert.Equal( lLabels.Length, lLabels.Distinct().Count() );
      // PDProxy's image format enum and CommonDesignHlp's enum must stay aligned. Undef sits at
      // the other enum's upper bound, and the description table has one entry per value up to and
      // including Undef.
      Assert.Equal( (int)PDProxy.ImageFormatTyp.Undef, (int)CommonDesignHlp.ImageFormatTyp.__UpperBound );
      Assert.Equal( (int)PDProxy.ImageFormatTyp.Undef, CommonDesignHlp.clImageFormatTypDesc.Length - 1 );
    }
  }
}
