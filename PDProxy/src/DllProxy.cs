using System;
using System.Runtime.InteropServices;
using System.Text;
using CommonHelper_UI;

namespace PDProxy
{
  /// <summary>
  /// Thin wrappers of the design engine (ProjectDesignerDll): each member makes one native call, returns
  /// Result when the engine's error code is 0, else Error, and hands that code back through its int argument.
  /// Lists come back as PD_SimpleDataList and must be released with ClearSimpleDataList.
  /// </summary>
  public class DllProxy
  {
    private const string cDll = "ProjectDesignerDll";
    private const int cStrQ = 1024;
    private static readonly DllProxy _Instance = new DllProxy();
    private EventNotifyCB _EventNotifyCB;

    public static DllProxy Instance
    {
      get { return( _Instance ); }
    }
    private static CommonState ToState( int iErr )
    {
      return( (iErr == 0) ? CommonState.Result : CommonState.Error );
    }

    #region Design
    /// <summary>
    /// Registers the engine's change callback (null unregisters); the delegate is kept alive here. It is called
    /// synchronously, once per request, with: Design_New (no data) after New/LoadDesign; Item_Created / Item_Destroyed
    /// (GUID, Typ_Idx = ItemTyp, ID = area ID for an interface; a node's own interfaces come with it, not as events;
    /// transfers linked to a destroyed item come first); Param_Changed (GUID of the item holding the param, ID = param,
    /// ID2 = group, Typ_Idx = ParamTyp); Area_Changed (GUID, ID = area, Typ_Idx = ItemAreaTyp) when its flags change.
    /// </summary>
    public CommonState RegisterEventNotifyCB( EventNotifyCB cb, out int iErr )
    {
      _EventNotifyCB = cb;
      iErr = PD_RegisterEventNotifyCB( cb, IntPtr.Zero );
      return( ToState( iErr ) );
    }
    /// <summary>Loads a .pd file as the current design (Design_New on success; the old design stays on failure).</summary>
    public CommonState LoadDesign( string sFile, out int iErr )
    {
      iErr = PD_LoadDesign( sFile );
      return( ToState( iErr ) );
    }
    /// <summary>Saves the current design to a .pd file, which becomes the design's file name.</summary>
    public CommonState SaveDesign( string sFile, out int iErr )
    {
      iErr = PD_SaveDesign( sFile );
      return( ToState( iErr ) );
    }
    /// <summary>The current design's file name ("" for a design never loaded or saved).</summary>
    public CommonState GetDesignFileName( out string sFile, out int iErr )
    {
      StringBuilder sb = new StringBuilder( cStrQ );
      iErr = PD_GetDesignFileName( sb, cStrQ );
      sFile = sb.ToString();
      return( ToState( iErr ) );
    }
    /// <summary>The design's target description.</summary>
    public CommonState GetDesignTargetDesc( out string sDesc, out int iErr )
    {
      StringBuilder sb = new StringBuilder( cStrQ );
      iErr = PD_GetDesignTargetDesc( sb, cStrQ );
      sDesc = sb.ToString();
      return( ToState( iErr ) );
    }
    /// <summary>Whether the licensed extended feature set is on (off without a licence).</summary>
    public CommonState GetExtendedFeature( out bool bOn, out int iErr )
    {
      Int32 b;
      iErr = PD_GetExtendedFeature( out b );
      bOn = (b != 0);
      return( ToState( iErr ) );
    }
    /// <summary>The DesignProblemFlag bits of the current design.</summary>
    public CommonState GetDesignProblemFlag( out int nFlag )
    {
      return( ToState( PD_GetDesignProblemFlag( out nFlag ) ) );
    }
    /// <summary>Frees the native buffer of a list returned by any Get...List member and empties it.</summary>
    public CommonState ClearSimpleDataList( out PD_SimpleDataList l )
    {
      return( ToState( PD_ClearSimpleDataList( out l ) ) );
    }
    #endregion

    #region Items
    /// <summary>GUID list (ElementTyp.Guid) of the design's nodes; interfaces and transfers are not in it.</summary>
    public CommonState GetItemList( out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_GetItemList( out l );
      return( ToState( iErr ) );
    }
    /// <summary>The ItemTyp of any item (node, interface or transfer).</summary>
    public CommonState GetItemTyp( Guid guidItem, out ItemTyp tItem, out int iErr )
    {
      Int32 t;
      iErr = PD_GetItemTyp( guidItem, out t );
      tItem = (ItemTyp)t;
      return( ToState( iErr ) );
    }
    /// <summary>Result if a node of this type can be added to the design now.</summary>
    public CommonState CanCreateItem( ItemTyp tItem, out int iErr )
    {
      iErr = PD_CanCreateItem( (Int32)tItem );
      return( ToState( iErr ) );
    }
    /// <summary>Adds a node of this type with its catalogue areas, groups, parameters and interfaces; guidItem receives its GUID.</summary>
    public CommonState CreateItem( ItemTyp tItem, ref Guid guidItem, out int iErr )
    {
      iErr = PD_CreateItem( (Int32)tItem, ref guidItem );
      return( ToState( iErr ) );
    }
    /// <summary>Removes a node, interface or transfer with everything inside it and every transfer linked to it.</summary>
    public CommonState DestroyItem( Guid guidItem, out int iErr )
    {
      iErr = PD_DestroyItem( guidItem );
      return( ToState( iErr ) );
    }
    /// <summary>Areas of an item (ElementTyp.Info_Common: ID, ItemAreaTyp, ItemAreaSettingFlag).</summary>
    public CommonState GetItemAreaList( Guid guidItem, out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_GetItemAreaList( guidItem, out l );
      return( ToState( iErr ) );
    }
    /// <summary>Parameter groups of an area (ElementTyp.Info_Common: ID, ParamGroupTyp, ParamGroupSettingFlag), then those of the interfaces inside it (same IDs, Inherit_From_Inside set).</summary>
    public CommonState GetAreaParamGroupList( Guid guidItem, Int32 areaID, out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_GetAreaParamGroupList( guidItem, areaID, out l );
      return( ToState( iErr ) );
    }
    /// <summary>GUID list (ElementTyp.Guid) of the interface items inside an area.</summary>
    public CommonState GetAreaInterfaceList( Guid guidItem, Int32 areaID, out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_GetAreaInterfaceList( guidItem, areaID, out l );
      return( ToState( iErr ) );
    }
    /// <summary>Parameters of a group of the item or of an interface inside it (ElementTyp.Value_Str_Param: ID, ParamTyp, ParamSettingFlag, ParamValTyp, value text).</summary>
    public CommonState GetParamGroupParamList( Guid guidItem, Int32 paramGroupID, out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_GetParamGroupParamList( guidItem, paramGroupID, out l );
      return( ToState( iErr ) );
    }
    /// <summary>Sets the value text of a parameter of the item or of an interface inside it (Param_Changed); Error if the text does not fit its ParamValTyp.</summary>
    public CommonState SetParamValue( Guid guidItem, Int32 paramID, string sValue, out int iErr )
    {
      iErr = PD_SetParamValue( guidItem, paramID, sValue );
      return( ToState( iErr ) );
    }
    /// <summary>Adds an interface item of type tInterface (an ItemTyp.Interface_*) to an area that allows it; guidInterface receives its GUID.</summary>
    public CommonState CreateInterfaceItem( Guid guidItem, Int32 areaID, ItemTyp tInterface, ref Guid guidInterface, out int iErr )
    {
      iErr = PD_CreateInterfaceItem( guidItem, areaID, (Int32)tInterface, ref guidInterface );
      return( ToState( iErr ) );
    }
    #endregion

    #region Transfers
    /// <summary>Result if a transfer from the output interface to the input interface is allowed.</summary>
    public CommonState CanCreateTransfer( Guid guidOut, Guid guidIn, out int iErr )
    {
      iErr = PD_CanCreateTransfer( guidOut, guidIn );
      return( ToState( iErr ) );
    }
    /// <summary>Links an output interface to an input interface; guidTransfer receives the transfer's GUID.</summary>
    public CommonState CreateTransfer( ref Guid guidTransfer, Guid guidOut, Guid guidIn, out int iErr )
    {
      iErr = PD_CreateTransfer( ref guidTransfer, guidOut, guidIn );
      return( ToState( iErr ) );
    }
    /// <summary>GUID list (ElementTyp.Guid) of the design's transfers.</summary>
    public CommonState GetTransferList( out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_GetTransferList( out l );
      return( ToState( iErr ) );
    }
    /// <summary>A transfer's GUID, ItemTyp, SignalClassTyp and its output and input interface GUIDs.</summary>
    public CommonState GetTransferInfo( Guid guidTransfer, ref PD_ElementInfo_Transfer info, out int iErr )
    {
      iErr = PD_GetTransferInfo( guidTransfer, ref info );
      return( ToState( iErr ) );
    }
    #endregion

    #region Computers and net clients
    /// <summary>Shows the identification pattern on a computer's desktop rectangle; remembered until hidden.</summary>
    public CommonState ShowIdentPattern( Guid guidComputer, Int32 x, Int32 y, Int32 w, Int32 h, string sShortName, string sSrcName, UInt32 durationMS, out int iErr )
    {
      iErr = PD_ShowIdentPattern( guidComputer, x, y, w, h, sShortName, sSrcName, durationMS );
      return( ToState( iErr ) );
    }
    /// <summary>Hides the identification pattern shown on that desktop rectangle.</summary>
    public CommonState HideIdentPattern( Guid guidComputer, Int32 x, Int32 y, Int32 w, Int32 h, out int iErr )
    {
      iErr = PD_HideIdentPattern( guidComputer, x, y, w, h );
      return( ToState( iErr ) );
    }
    /// <summary>Re-reads a computer's desktop displays from its net client.</summary>
    public CommonState RefreshComputerDesktopConfig_FromNet( Guid guidComputer, ref int iErr )
    {
      iErr = PD_RefreshComputerDesktopConfig_FromNet( guidComputer );
      return( ToState( iErr ) );
    }
    /// <summary>Online net clients (ElementTyp.Info_NetClient: PD_NetClient_Info).</summary>
    public CommonState GetNetClientList( out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_GetNetClientList( out l );
      return( ToState( iErr ) );
    }
    /// <summary>Licence info of one net client (by PD_NetClient_Info.ID).</summary>
    public CommonState GetNetClientLicInfo( UInt32 clientID, ref PD_NetClient_Lic_Info info, out int iErr )
    {
      iErr = PD_GetNetClientLicInfo( clientID, ref info );
      return( ToState( iErr ) );
    }
    #endregion

    #region Surface 3D model
    /// <summary>A surface's 3D model parameters, taken from its parameters.</summary>
    public CommonState GetSurface3DModelParam( ref PD_3DModelParam modelParam, Guid guidSurface, ref int iErr )
    {
      iErr = PD_GetSurface3DModelParam( ref modelParam, guidSurface );
      return( ToState( iErr ) );
    }
    /// <summary>The stored 3D view configuration text (ElementTyp.Char_List); Error if none is stored.</summary>
    public CommonState Get3DModelViewConfigXml( out PD_SimpleDataList l, out int iErr )
    {
      iErr = PD_Get3DModelViewConfigXml( out l );
      return( ToState( iErr ) );
    }
    /// <summary>Stores the 3D view configuration text.</summary>
    public CommonState Set3DModelViewConfigXml( string sXml, out int iErr )
    {
      iErr = PD_Set3DModelViewConfigXml( sXml );
      return( ToState( iErr ) );
    }
    /// <summary>A surface's sub-mesh selection (ElementTyp.e_1CSVInteger: one 0-terminated CSV text); Error if none is stored.</summary>
    public CommonState Get3DModelSubMeshSelCSV( out PD_SimpleDataList l, Guid guidSurface, out int iErr )
    {
      iErr = PD_Get3DModelSubMeshSelCSV( out l, guidSurface );
      return( ToState( iErr ) );
    }
    /// <summary>Stores a surface's sub-mesh selection from a 0-terminated 8-bit CSV text.</summary>
    public CommonState Set3DModelSubMeshSelCSV( IntPtr pCSV, Guid guidSurface, out int iErr )
    {
      iErr = PD_Set3DModelSubMeshSelCSV( pCSV, guidSurface );
      return( ToState( iErr ) );
    }
    /// <summary>A surface's marker points (ElementTyp.Points_3DModel: PD_3DModelPoint); Error if none are stored.</summary>
    public CommonState Get3DModelMarkerPoints( out PD_SimpleDataList l, Guid guidSurface, out int iErr )
    {
      iErr = PD_Get3DModelMarkerPoints( out l, guidSurface );
      return( ToState( iErr ) );
    }
    /// <summary>Stores a surface's marker points from an array of qPts PD_3DModelPoint.</summary>
    public CommonState Set3DModelMarkerArray( IntPtr pPts, UInt64 qPts, Guid guidSurface, out int iErr )
    {
      iErr = PD_Set3DModelMarkerArray( pPts, qPts, guidSurface );
      return( ToState( iErr ) );
    }
    #endregion

    #region Native
    [DllImport(cDll)] private static extern int PD_RegisterEventNotifyCB( EventNotifyCB cb, IntPtr pArgs );
    [DllImport(cDll)] private static extern int PD_LoadDesign( [MarshalAs(UnmanagedType.LPStr)] string sFile );
    [DllImport(cDll)] private static extern int PD_SaveDesign( [MarshalAs(UnmanagedType.LPStr)] string sFile );
    [DllImport(cDll)] private static extern int PD_GetDesignFileName( [MarshalAs(UnmanagedType.LPStr)] StringBuilder sb, Int32 qSb );
    [DllImport(cDll)] private static extern int PD_GetDesignTargetDesc( [MarshalAs(UnmanagedType.LPStr)] StringBuilder sb, Int32 qSb );
    [DllImport(cDll)] private static extern int PD_GetExtendedFeature( out Int32 bOn );
    [DllImport(cDll)] private static extern int PD_GetDesignProblemFlag( out Int32 fProblem );
    [DllImport(cDll)] private static extern int PD_ClearSimpleDataList( out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_GetItemList( out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_GetItemTyp( Guid guidItem, out Int32 tItem );
    [DllImport(cDll)] private static extern int PD_CanCreateItem( Int32 tItem );
    [DllImport(cDll)] private static extern int PD_CreateItem( Int32 tItem, ref Guid guidItem );
    [DllImport(cDll)] private static extern int PD_DestroyItem( Guid guidItem );
    [DllImport(cDll)] private static extern int PD_GetItemAreaList( Guid guidItem, out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_GetAreaParamGroupList( Guid guidItem, Int32 areaID, out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_GetAreaInterfaceList( Guid guidItem, Int32 areaID, out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_GetParamGroupParamList( Guid guidItem, Int32 paramGroupID, out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_SetParamValue( Guid guidItem, Int32 paramID, [MarshalAs(UnmanagedType.LPStr)] string sValue );
    [DllImport(cDll)] private static extern int PD_CreateInterfaceItem( Guid guidItem, Int32 areaID, Int32 tInterface, ref Guid guidInterface );
    [DllImport(cDll)] private static extern int PD_CanCreateTransfer( Guid guidOut, Guid guidIn );
    [DllImport(cDll)] private static extern int PD_CreateTransfer( ref Guid guidTransfer, Guid guidOut, Guid guidIn );
    [DllImport(cDll)] private static extern int PD_GetTransferList( out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_GetTransferInfo( Guid guidTransfer, ref PD_ElementInfo_Transfer info );
    [DllImport(cDll)] private static extern int PD_ShowIdentPattern( Guid guidComputer, Int32 x, Int32 y, Int32 w, Int32 h, [MarshalAs(UnmanagedType.LPStr)] string sShortName, [MarshalAs(UnmanagedType.LPStr)] string sSrcName, UInt32 durationMS );
    [DllImport(cDll)] private static extern int PD_HideIdentPattern( Guid guidComputer, Int32 x, Int32 y, Int32 w, Int32 h );
    [DllImport(cDll)] private static extern int PD_RefreshComputerDesktopConfig_FromNet( Guid guidComputer );
    [DllImport(cDll)] private static extern int PD_GetNetClientList( out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_GetNetClientLicInfo( UInt32 clientID, ref PD_NetClient_Lic_Info info );
    [DllImport(cDll)] private static extern int PD_GetSurface3DModelParam( ref PD_3DModelParam modelParam, Guid guidSurface );
    [DllImport(cDll)] private static extern int PD_Get3DModelViewConfigXml( out PD_SimpleDataList l );
    [DllImport(cDll)] private static extern int PD_Set3DModelViewConfigXml( [MarshalAs(UnmanagedType.LPStr)] string sXml );
    [DllImport(cDll)] private static extern int PD_Get3DModelSubMeshSelCSV( out PD_SimpleDataList l, Guid guidSurface );
    [DllImport(cDll)] private static extern int PD_Set3DModelSubMeshSelCSV( IntPtr pCSV, Guid guidSurface );
    [DllImport(cDll)] private static extern int PD_Get3DModelMarkerPoints( out PD_SimpleDataList l, Guid guidSurface );
    [DllImport(cDll)] private static extern int PD_Set3DModelMarkerArray( IntPtr pPts, UInt64 qPts, Guid guidSurface );
    #endregion
  }
}
