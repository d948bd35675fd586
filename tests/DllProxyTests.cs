/*
 * Drives the engine through the shared DllProxy, and each test first loads an empty design. The
 * helpers share one read path: a list call fills a PD_SimpleDataList, and Take copies the elements
 * out and clears the list. Interfaces, Params and Snapshot build on Take to reach area interfaces
 * and parameters. Snapshot turns the whole design into text lines, so the round-trip test can
 * compare a design before saving with the same design after reloading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonHelper_UI;
using PDProxy;
using Xunit;

namespace ProjectDesigner.Tests
{
  /// <summary>
  /// xUnit runs the tests of one collection one after another. These tests need that because they
  /// all work on the same proxy instance and its single current design.
  /// </summary>
  [Collection("ProjectDesignerDll")]
  public class DllProxyTests
  {
    /// <summary>
    /// Every test shares this one instance, so each test starts with NewDesign to drop what an
    /// earlier test left.
    /// </summary>
    private static DllProxy P => DllProxy.Instance;

    /// <summary>Starts from an empty design: a design file with no items.</summary>
    private static void NewDesign( out int iErr )
    {
      // A unique temp name keeps runs apart. The file holds only the header line, and it is
      // deleted once loaded. The load's result stays in iErr unchecked.
      string sFile = Path.Combine( Path.GetTempPath(), $"dllproxy_{Guid.NewGuid():N}.pd" );
      File.WriteAllText( sFile, "PDDESIGN 1\n" );
      P.LoadDesign( sFile, out iErr );
      File.Delete( sFile );
    }

    /// <summary>
    /// Copies the elements out through fGet before the list is cleared. A null result, which the
    /// accessors give for an empty list, becomes an empty array so callers can use LINQ on it.
    /// </summary>
    private static T[] Take<T>( PD_SimpleDataList l, Func<PD_SimpleDataList, T[]> fGet )
    {
      T[] lRes = fGet( l ) ?? new T[0];
      P.ClearSimpleDataList( out l );
      return( lRes );
    }
    private static Guid[] Interfaces( Guid gItem, ItemAreaTyp tArea )
    {
      int iErr;
      PD_SimpleDataList l;
      P.GetItemAreaList( gItem, out l, out iErr );
      // First throws if the item has no area of the wanted type, so the test fails here rather
      // than passing on a bad area ID.
      PD_ElementInfo_Common tA = Take( l, x => x.AsElementInfoCommonList ).First( a => a.SemanticTyp == (int)tArea );
      Assert.Equal( CommonState.Result, P.GetAreaInterfaceList( gItem, tA.ID, out l, out iErr ) );
      return( Take( l, x => x.AsGuidList ) );
    }
    /// <summary>
    /// Walks each parameter group of the area and yields its parameters lazily, so the engine is
    /// queried only as far as the caller enumerates. A caller's First stops at the first match and
    /// leaves later groups unread.
    /// </summary>
    private static IEnumerable<PD_ParamValueStr> Params( Guid gItem, int areaID )
    {
      int iErr;
      PD_SimpleDataList l;
      P.GetAreaParamGroupList( gItem, areaID, out l, out iErr );
      foreach( PD_ElementInfo_Common tG in Take( l, x => x.AsElementInfoCommonList ) ) {
        P.GetParamGroupParamList( gItem, tG.ID, out l, out iErr );
        foreach( PD_ParamValueStr tP in Take( l, x => x.AsParamValueStrList ) ) {
          yield return( tP );
        }
      }
    }
    // the whole design as text, by GUIDs and types (IDs are the engine's own: an Index as the display group's place)
    private static List<string> Snapshot()
    {
      int iErr;
      ItemTyp tItem;
      PD_SimpleDataList l;
      List<string> lRes = new List<string>();
      // Holds the IDs of the last Desktop_Displays groups seen, in engine order, and keeps them
      // across later areas and items.
      List<string> lDisp = new List<string>();
      Assert.Equal( CommonState.Result, P.GetItemList( out l, out iErr ) );
      // Sorting items by GUID makes two snapshots of the same design match, whatever order the
      // engine lists its items in. Transfers below keep the engine's order.
      foreach( Guid gItem in Take( l, x => x.AsGuidList ).OrderBy( g => g ) ) {
        P.GetItemTyp( gItem, out tItem, out iErr );
        lRes.Add( $"item {gItem} {tItem}" );
        P.GetItemAreaList( gItem, out l, out iErr );
        foreach( PD_ElementInfo_Common tA in Take( l, x => x.AsElementInfoCommonList ) ) {
          lRes.Add( $" area {(ItemAreaTyp)tA.SemanticTyp} {tA.SettingsFlag}" );
          if( tA.SemanticTyp == (int)ItemAreaTyp.Desktop_Displays ) {
            P.GetAreaParamGroupList( gItem, tA.ID, out l, out iErr );
            lDisp = Take( l, x => x.AsElementInfoCommonList ).Select( g => g.ID.ToString() ).ToList();
          }
          foreach( PD_ParamValueStr tP in Params( gItem, tA.ID ) ) {
            // An Index value names a display group by its engine ID, so it is written as that
            // group's position in lDisp. With group IDs 12 and 30, a value of '30' becomes
            // 'display 1'. A value not in lDisp gives 'display -1'.
            string sVal = (tP.SemanticTyp == (int)ParamTyp.Index) ? $"display {lDisp.IndexOf( tP.Value )}" : tP.Value;
            lRes.Add( $"  param {(ParamTyp)tP.SemanticTyp} {tP.ParamValTyp} {tP.SettingsFlag} '{sVal}'" );
          }
          P.GetAreaInterfaceList( gItem, tA.ID, out l, out iErr );
          foreach( Guid gIf in Take( l, x => x.AsGuidList ) ) {
            P.GetItemTyp( gIf, out tItem, out iErr );
            lRes.Add( $"  interface {gIf} {tItem}" );
          }
        }
      }
      Assert.Equal( CommonState.Result, P.GetTransferList( out l, out iErr ) );
      foreach( Guid gTr in Take( l, x => x.AsGuidList ) ) {
        // Starts from Empty and is filled by reference. Both interface GUIDs go into the line, so
        // a reconnected transfer shows up as a changed line.
        PD_ElementInfo_Transfer tTr = PD_ElementInfo_Transfer.Empty;
        Assert.Equal( CommonState.Result, P.GetTransferInfo( gTr, ref tTr, out iErr ) );
        lRes.Add( $"transfer {tTr.GUID} {tTr.ItemTyp} {tTr.SignalClassTyp} {tTr.GUIDInterfaceOut} {tTr.GUIDInterfaceIn}" );
      }
      return( lRes );
    }

    [Fact]
    public void Design_SavedAndLoaded_ReadsBackTheSame()
    {
      int iErr;
      Guid gProjector = Guid.Empty, gSurface = Guid.Empty, gComputer = Guid.Empty, gTr = Guid.Empty;
      PD_SimpleDataList l;
      string sFile = Path.Combine( Path.GetTempPath(), $"dllproxy_{Guid.NewGuid():N}.pd" );

      // Builds a projector that lights a surface through a transfer from the projector's first
      // light output to the surface's first light input. It then sets three parameters that must
      // come back after the reload.
      NewDesign( out iErr );
      Assert.Equal( CommonState.Result, P.CreateItem( ItemTyp.Projector, ref gProjector, out iErr ) );
      Assert.Equal( CommonState.Result, P.CreateItem( ItemTyp.Surface_Regular, ref gSurface, out iErr ) );
      Assert.Equal( CommonState.Result, P.CreateItem( ItemTyp.Computer, ref gComputer, out iErr ) );
      Assert.Equal( CommonState.Result, P.CreateTransfer( ref gTr, Interfaces( gProjector, ItemAreaTyp.Signal_Light_Output )[0],
                                                          Interfaces( gSurface, ItemAreaTyp.Signal_Light_Input )[0], out iErr ) );
      P.GetItemAreaList( gProjector, out l, out iErr );
      PD_ElementInfo_Common[] lArea = Take( l, x => x.AsElementInfoCommonList );
      int areaID = lArea.First( a => a.SemanticTyp == (int)ItemAreaTyp.Signal_Image_Input ).ID;
      PD_ParamValueStr tWidth = Params( gProjector, areaID ).First( p => p.SemanticTyp == (int)ParamTyp.Px_Width );
      Assert.Equal( CommonState.Result, P.SetParamValue( gProjector, tWidth.ID, "2560", out iErr ) );
      areaID = lArea.First( a => a.SemanticTyp == (int)ItemAreaTyp.View ).ID;
      PD_ParamValueStr tPosX = Params( gProjector, areaID ).First( p => p.SemanticTyp == (int)ParamTyp.Px_Pos_X );
      Assert.Equal( CommonState.Result, P.SetParamValue( gProjector, tPosX.ID, "640", out iErr ) );
      P.GetItemAreaList( gComputer, out l, out iErr );
      areaID = Take( l, x => x.AsElementInfoCommonList ).First( a => a.SemanticTyp == (int)ItemAreaTyp.Common ).ID;
      PD_ParamValueStr tName = Params( gComputer, areaID ).First( p => p.SemanticTyp == (int)ParamTyp.Name );
      // The leading spaces check that the name comes back untrimmed.
      Assert.Equal( CommonState.Result, P.SetParamValue( gComputer, tName.ID, "  Render PC", out iErr ) );
      Guid gOut = Interfaces( gComputer, ItemAreaTyp.Signal_Image_Output )[0];
      List<string> lBefore;

      // lBefore is set only inside the try. If anything there throws, the finally still removes
      // the temp file, and the test ends before lBefore is read.
      try {
        // a desktop display comes only from a file: display 4711 split in 2 columns, the computer's output on its 2nd column
        Assert.Equal( CommonState.Result, P.SaveDesign( sFile, out iErr ) );
        // The appended lines follow the file's text form as written here. A group line gives the
        // item, area type, group type and group ID. Each param line gives the item, area type,
        // group type, parameter type, a 0 field and the value.
        File.AppendAllLines( sFile, new[] { $"group {gComputer} {(int)ItemAreaTyp.Desktop_Displays} {(int)ParamGroupTyp.Desktop_Display} 4711",
                                            $"param {gComputer} {(int)ItemAreaTyp.Desktop_Displays} {(int)ParamGroupTyp.Desktop_Display} {(int)ParamTyp.Split_Cols} 0 2",
                                            $"param {gOut} {(int)ItemAreaTyp.Signal_Image_Output} {(int)ParamGroupTyp.Source_Split_Pos} {(int)ParamTyp.Index} 0 4711",
                                            $"param {gOut} {(int)ItemAreaTyp.Signal_Image_Output} {(int)ParamGroupTyp.Source_Split_Pos} {(int)ParamTyp.Split_Cols} 0 1" } );
        Assert.Equal( CommonState.Result, P.LoadDesign( sFile, out iErr ) );
        lBefore = Snapshot();
        // Saves, clears to an empty design and loads again. The empty snapshot in between shows
        // that the reload does not just see leftovers.
        Assert.Equal( CommonState.Result, P.SaveDesign( sFile, out iErr ) );
        NewDesign( out iErr );
        Assert.Empty( Snapshot() );
        Assert.Equal( CommonState.Result, P.LoadDesign( sFile, out iErr ) );
      } finally {
        File.Delete( sFile );
      }
      string sName;
      P.GetDesignFileName( out sName, out iErr );
      // After a load, the proxy reports the loaded path, even though the finally has deleted the
      // file.
      Assert.Equal( sFile, sName );
      Assert.Equal( lBefore, Snapshot() );
      Assert.Contains( lBefore, s => s.Contains( "Px_Width" ) && s.Contains( "'2560'" ) );
      Assert.Contains( lBefore, s => s.Contains( "Px_Pos_X" ) && s.Contains( "'640'" ) );
      Assert.Contains( lBefore, s => s.Contains( "Name" ) && s.Contains( "'  Render PC'" ) );
      Assert.Contains( lBefore, s => s.Contains( "Split_Cols" ) && s.Contains( "'2'" ) );
      // This holds only if the output's Index resolves to the first collected display group, which
      // is group 4711.
      Assert.Contains( lBefore, s => s.Contains( "Index" ) && s.Contains( "'display 0'" ) );
      Assert.Contains( lBefore, s => s.StartsWith( $"transfer {gTr} Transfer_Light_Signal Light" ) );
    }

    [Fact]
    public void CreateItem_ReachesCallback_AsItemCreated()
    {
      int iErr;
      Guid gItem = Guid.Empty;
      List<PD_NotifyEvent> lEvents = new List<PD_NotifyEvent>();

      NewDesign( out iErr );
      // The callback receives a batch of events. Only the first argument is used, and its events
      // are appended to lEvents.
      Assert.Equal( CommonState.Result, P.RegisterEventNotifyCB( ( lEv, qEv, pArgs ) => lEvents.AddRange( lEv ), out iErr ) );
      try {
        // A full collection runs between registering and the first event, so the callback fires
        // only if the proxy keeps the delegate reachable.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        Assert.Equal( CommonState.Result, P.CreateItem( ItemTyp.Computer, ref gItem, out iErr ) );
      } finally {
        // Unregistering with null keeps the events of later tests out of this list.
        P.RegisterEventNotifyCB( null, out iErr );
      }
      Assert.Contains( lEvents, e => (e._tEvent == NotifyEvent.Item_Created) && (e.GUID == gItem) && (e._iTyp == (int)ItemTyp.Computer) );
    }

    [Fact]
    public void FailingCall_ReturnsError_WithEngineCode()
    {
      int iErr;
      Guid gA = Guid.Empty, gB = Guid.Empty;

      NewDesign( out iErr );
      // Destroying a GUID that is in no design fails with a nonzero engine code.
      Assert.Equal( CommonState.Error, P.DestroyItem( Guid.NewGuid(), out int iErrDestroy ) );
      Assert.NotEqual( 0, iErrDestroy );
      P.CreateItem( ItemTyp.Projector, ref gA, out iErr );
      P.CreateItem( ItemTyp.Projector, ref gB, out iErr );
      Guid gOutA = Interfaces( gA, ItemAreaTyp.Signal_Light_Output )[0];
      // Linking two light outputs fails with a code of its own, distinct from the destroy error.
      Assert.Equal( CommonState.Error, P.CanCreateTransfer( gOutA, Interfaces( gB, ItemAreaTyp.Signal_Light_Output )[0], out int iErrLink ) );
      Assert.NotEqual( 0, iErrLink );
      Assert.NotEqual( iErrDestroy, iErrLink );
      Assert.Equal( CommonState.Result, P.DestroyItem( gA, out iErr ) );
      // A successful call sets the code back to 0.
      Assert.Equal( 0, iErr );
    }
  }
}
