/*
 * Keeps a WPF view of a design that is held by an engine reached through DllProxy.Instance, and
 * forwards user requests to that engine. The constructor stores the UI dispatcher and wraps
 * OnEngineNotify in a delegate; Init registers that delegate with the engine and fills the tree
 * with RebuildDesign. Engine callbacks are queued onto the dispatcher and handled there by
 * OnEngineEvents, which rebuilds, adds or removes top-level nodes, re-reads affected nodes,
 * refreshes net-client state and finally resyncs the transfer links. Requests report failure as
 * false and log it through CheckResult, while the engine list readers go through TakeList, which
 * converts each native list and then releases it. FitView turns a rectangle in design units into
 * the scale and offset stored in ViewParam.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using PDProxy;
using PDSkin;
using CommonViewModel;
using CommonHelper_UI;

namespace ProjectDesignViewModel
{
    /// <summary>
    /// The design view model. Init registers the engine's notify callback; each engine event updates the node tree
    /// (Nodes with their areas, parameter groups, parameters and interface nodes; TransferNodes) on the dispatcher given
    /// to the constructor and is written to LogEntries. Every request goes to the engine (PDProxy.DllProxy).
    /// </summary>
    public class ViewModel : ExtendedNotifyPropertyChanged
    {
        public ViewModel(Dispatcher dispatcherUI)
            : base(null)
        {
            _Dispatcher = dispatcherUI;
            // The delegate is kept in a field, so the instance handed to the engine stays
            // reachable as long as this view model is, instead of being a temporary built only for
            // the registration call.
            _EventNotifyCB = new EventNotifyCB(OnEngineNotify);
        }

        /// <summary>Registers the engine callback and reads the engine's current design.</summary>
        public void Init(SkinTyp tSkin)
        {
            int iErr;
            // A failed registration is only logged; the design is still read, so the tree shows
            // the engine's state even without live updates.
            CheckResult(DllProxy.Instance.RegisterEventNotifyCB(_EventNotifyCB, out iErr), iErr, "Init");
            RebuildDesign();
        }

        #region properties
        public override Dispatcher Dispatcher
        {
            get { return _Dispatcher; }
        }
        /// <summary>The design's nodes (items; interfaces are in their areas' SubNodes).</summary>
        public ObservableCollection<ViewModel_Node> Nodes { get; } = new ObservableCollection<ViewModel_Node>();
        /// <summary>The design's transfer nodes (links between an output and an input interface).</summary>
        public ObservableCollection<ViewModel_TransferNode> TransferNodes { get; } = new ObservableCollection<ViewModel_TransferNode>();
        /// <summary>The design log: engine events (LevelTyp 0) and refused requests (LevelTyp 1).</summary>
        public ObservableCollection<ViewModel_CommonLogEntry> LogEntries { get; } = new ObservableCollection<ViewModel_CommonLogEntry>();
        /// <summary>The last selected node of those whose IsSelected is set (null if none); set a node's IsSelected to change it.</summary>
        public ViewModel_Node SelectedNode
        {
            // Only OnNodeSelectionChanged assigns the backing field.
            get { return _SelectedNode; }
        }
        /// <summary>
        /// Scale and offset the node view is drawn with (screen = design point * CntScale + (CntOffsX, CntOffsY)) and the
        /// design's content size CntWidth/CntHeight; raises PropertyChanged "ViewParam".
        /// </summary>
        public PD_CommonViewParam ViewParam
        {
            get { return _ViewParam; }
            set
            {
                // There is no equality check: every assignment raises the notification, including
                // FitView's write-back of a modified copy.
                _ViewParam = value;
                OnPropertyChanged("ViewParam", true);
            }
        }
        /// <summary>Whether the design has a file (was loaded or saved).</summary>
        public bool ProjectLoaded
        {
            get
            {
                string sFile = string.Empty;
                // This is false both when the engine call fails and when the design has no file
                // name yet.
                return GetCurrentDesignFileName(ref sFile) && (sFile.Length > 0);
            }
        }
        /// <summary>The licensed extended feature set (from the engine).</summary>
        public bool ExtendedFeature
        {
            get { return _bExtendedFeature; }
        }
        /// <summary>The design's target description (from the engine).</summary>
        public string DesignTargetDesc
        {
            get { return _sDesignTargetDesc; }
        }
        #endregion

        #region design
        public bool LoadDesign(string sFile, bool bStartupLoad, bool bTopMost)
        {
            int iErr;
            // The node tree is not touched here; Nodes and TransferNodes change only when
            // OnEngineEvents handles the engine's events.
            return CheckResult(DllProxy.Instance.LoadDesign(sFile, out iErr), iErr, "LoadDesign " + sFile);
        }
        /// <summary>Saves to sFile, or with an empty sFile to the design's current file.</summary>
        public bool SaveDesign(string sFile, bool bFromDialog)
        {
            int iErr;
            if (string.IsNullOrEmpty(sFile))
            {
                // If the engine cannot give a name, sFile is passed on unchanged, i.e. null or
                // empty, and the engine decides what to do with it.
                GetCurrentDesignFileName(ref sFile);
            }
            bool bOk = CheckResult(DllProxy.Instance.SaveDesign(sFile, out iErr), iErr, "SaveDesign " + sFile);
            // This is raised whether or not the save succeeded, so bindings re-read ProjectLoaded
            // from the engine.
            OnPropertyChanged("ProjectLoaded", true);
            return bOk;
        }
        public bool GetCurrentDesignFileName(ref string sFile)
        {
            int iErr;
            string s;
            // On failure the caller's sFile is left as it was, which is why the parameter is ref
            // and not out.
            if (DllProxy.Instance.GetDesignFileName(out s, out iErr) != CommonState.Result)
            {
                return false;
            }
            sFile = s;
            return true;
        }
        #endregion

        #region view
        /// <summary>Fits the design's content area (0, 0, CntWidth, CntHeight) into the canvas.</summary>
        public void View_Maximize(FrameworkElement canvas)
        {
            // The content size used here is the one View_Recenter stores when bTrackMaxNodes is
            // set.
            FitView(canvas, new Rect(0, 0, _ViewParam.CntWidth, _ViewParam.CntHeight));
        }
        /// <summary>Fits rBound (design units) plus margin into the canvas; bTrackMaxNodes also makes it reach the content area's size.</summary>
        public void View_Recenter(FrameworkElement canvas, Rect rBound, double margin, bool bTrackMaxNodes)
        {
            // Only Rect.Empty is rejected; a zero-size rectangle gets past here and is stopped by
            // FitView's size check.
            if (rBound.IsEmpty)
            {
                return;
            }
            // Example: rBound (5, 15, 100, 50) with margin 5 becomes (0, 10, 110, 60).
            rBound.Inflate(margin, margin);
            if (bTrackMaxNodes)
            {
                // This writes _ViewParam directly and raises nothing; the notification comes from
                // FitView, so if FitView returns early (canvas not laid out) the new size is
                // stored silently. Example: Right 110 and Bottom 70 give CntWidth 110 and
                // CntHeight 70; Math.Max keeps negative edges at 0.
                _ViewParam.CntWidth = Math.Max(rBound.Right, 0);
                _ViewParam.CntHeight = Math.Max(rBound.Bottom, 0);
            }
            FitView(canvas, rBound);
        }
        private void FitView(FrameworkElement canvas, Rect r)
        {
            double cw = canvas?.ActualWidth ?? 0;
            double ch = canvas?.ActualHeight ?? 0;
            // A null canvas counts as size 0, and a canvas that is not yet laid out has
            // ActualWidth 0, so both leave the view unchanged. This check also avoids dividing by
            // zero below.
            if ((cw <= 0) || (ch <= 0) || (r.Width <= 0) || (r.Height <= 0))
            {
                return;
            }
            PD_CommonViewParam v = _ViewParam;
            // The smaller ratio makes the whole rectangle fit. Example: canvas 800x600 and r (0,
            // 10, 110, 60) give min(800/110, 600/60) = min(7.27, 10) = 7.27.
            v.CntScale = Math.Min(cw / r.Width, ch / r.Height);
            // This centres the scaled rectangle and shifts its origin to the canvas edge.
            // Continuing the example: OffsX = (800 - 110*7.27)/2 - 0 = 0, and OffsY = (600 -
            // 60*7.27)/2 - 10*7.27 = 81.8 - 72.7 = 9.1, so design y 10 lands at screen 81.8.
            v.CntOffsX = (cw - r.Width * v.CntScale) / 2 - r.X * v.CntScale;
            v.CntOffsY = (ch - r.Height * v.CntScale) / 2 - r.Y * v.CntScale;
            // The modified copy is assigned back through the property so that "ViewParam" is
            // raised.
            ViewParam = v;
        }
        #endregion

        #region requests
        public bool CanAddNode_Computer() { return CanAdd(ItemTyp.Computer); }
        /// <summary>
        /// Display nodes are offered if the engine accepts either a projector or a monitor.
        /// </summary>
        public bool CanAddNode_Display() { return CanAdd(ItemTyp.Projector) || CanAdd(ItemTyp.Display); }
        public bool CanAddNode_Camera() { return CanAdd(ItemTyp.Camera_Network); }
        public bool CanAddNode_Surface() { return CanAdd(ItemTyp.Surface_Regular); }
        public bool CanAddNode_HelperExport() { return CanAdd(ItemTyp.Helper_Export); }
        public bool CanAddNode_HelperEyePoint() { return CanAdd(ItemTyp.Helper_Eye_Point); }

        /// <summary>Creates a node of kind "Computer", "Projector", "Monitor", "Camera", "Surface", "ExportParam" or "EyePoint".</summary>
        public bool SetRequest_Node_Create(string sKind)
        {
            int iErr;
            Guid guid = Guid.Empty;
            ItemTyp tItem;
            switch (sKind)
            {
                case "Computer": tItem = ItemTyp.Computer; break;
                case "Projector": tItem = ItemTyp.Projector; break;
                case "Monitor": tItem = ItemTyp.Display; break;
                case "Camera": tItem = ItemTyp.Camera_Network; break;
                case "Surface": tItem = ItemTyp.Surface_Regular; break;
                case "ExportParam": tItem = ItemTyp.Helper_Export; break;
                case "EyePoint": tItem = ItemTyp.Helper_Eye_Point; break;
                // An unknown kind is still sent to the engine as Unspecific; a refusal is then
                // logged with the kind string.
                default: tItem = ItemTyp.Unspecific; break;
            }
            // The GUID the engine writes back is discarded here; the new node is added to Nodes
            // only when an Item_Created event is handled.
            return CheckResult(DllProxy.Instance.CreateItem(tItem, ref guid, out iErr), iErr, "SetRequest_Node_Create " + sKind);
        }
        public bool SetRequest_Node_Destroy(Guid guidNode)
        {
            int iErr;
            return CheckResult(DllProxy.Instance.DestroyItem(guidNode, out iErr), iErr, "SetRequest_Node_Destroy");
        }
        public bool SetRequest_NodeArea_Create_InterfaceItem(ref Guid guidInterface, Guid guidNode, int areaID, InterfaceTyp tInterface)
        {
            int iErr;
            // The cast is valid because every InterfaceTyp value is defined as the matching
            // ItemTyp value.
            return CheckResult(DllProxy.Instance.CreateInterfaceItem(guidNode, areaID, (ItemTyp)tInterface, ref guidInterface, out iErr), iErr,
                               "SetRequest_NodeArea_Create_InterfaceItem " + tInterface);
        }
        public bool TestRequest_CanConnectInterfaces(Guid guidOut, Guid guidIn)
        {
            int iErr;
            // This is a query only, so a refusal is not logged, unlike the SetRequest methods.
            return DllProxy.Instance.CanCreateTransfer(guidOut, guidIn, out iErr) == CommonState.Result;
        }
        public bool SetRequest_Node_Create_Transfer(ref Guid guidTransfer, Guid guidOut, Guid guidIn)
        {
            int iErr;
            return CheckResult(DllProxy.Instance.CreateTransfer(ref guidTransfer, guidOut, guidIn, out iErr), iErr, "SetRequest_Node_Create_Transfer");
        }

        /// <summary>Unconnected image outputs of the other nodes (new list per call).</summary>
        public List<CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>> GetInterfaceSurvey_UnconnectedImgOut(out InterfaceTyp tConnectTo, ViewModel_Node ownNode)
        {
            // tConnectTo is the kind of the interfaces listed, set before the survey so the caller
            // gets it even when the list is empty.
            tConnectTo = InterfaceTyp.ImgOut;
            return Survey(tConnectTo, ItemAreaTyp.Signal_Image_Output, ownNode, false);
        }
        /// <summary>Unconnected image inputs of the other nodes (new list per call).</summary>
        public List<CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>> GetInterfaceSurvey_UnconnectedImgIn(out InterfaceTyp tConnectTo, ViewModel_Node ownNode)
        {
            tConnectTo = InterfaceTyp.ImgIn;
            return Survey(tConnectTo, ItemAreaTyp.Signal_Image_Input, ownNode, false);
        }
        /// <summary>Unconnected light outputs of the other nodes, and (Object2 null) nodes where one of type tConnectTo can be created in area Object3.</summary>
        public List<CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>> GetInterfaceSurvey_UnconnectedLightOut(out InterfaceTyp tConnectTo, ViewModel_Node ownNode)
        {
            tConnectTo = InterfaceTyp.LightOut;
            // Only light outputs pass bNew = true, so only this survey also offers nodes where a
            // new interface could be created.
            return Survey(tConnectTo, ItemAreaTyp.Signal_Light_Output, ownNode, true);
        }
        /// <summary>
        /// Each result is a triple (node, free interface or null, area). ownNode is skipped
        /// entirely, and an interface counts as free only if it has the requested kind and
        /// ConnectedTransferNode is null.
        /// </summary>
        private List<CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>> Survey(InterfaceTyp tIf, ItemAreaTyp tArea, ViewModel_Node ownNode, bool bNew)
        {
            List<CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>> lRes = new List<CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>>();
            foreach (ViewModel_Node tNode in Nodes)
            {
                ViewModel_NodeElement_Area area = (tNode != ownNode) ? tNode.GetArea(tArea) : null;
                bool bFree = false;
                if (area == null)
                {
                    continue;
                }
                foreach (ViewModel_Node tSub in area.SubNodes)
                {
                    if ((tSub is ViewModel_InterfaceNode tIfNode) && (tIfNode.InterfaceTyp == tIf) && (tIfNode.ConnectedTransferNode == null))
                    {
                        lRes.Add(new CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>(tNode, tIfNode, area));
                        // bFree records that this area already offered a free interface, which
                        // suppresses the placeholder entry below.
                        bFree = true;
                    }
                }
                // Example: node A's light-output area holds one LightOut that is already linked,
                // and CanAddItem is true; nothing free was found, so (A, null, area) is added as a
                // place to create one.
                if (bNew && !bFree && area.CanAddItem)
                {
                    lRes.Add(new CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>(tNode, null, area));
                }
            }
            return lRes;
        }
        private bool CanAdd(ItemTyp tItem)
        {
            int iErr;
            return DllProxy.Instance.CanCreateItem(tItem, out iErr) == CommonState.Result;
        }
        internal bool SetRequest_ParamValue(ViewModel_NodeElement_Param param, string sValue)
        {
            int iErr;
            ViewModel_Node tNode = param.Node;
            // A parameter detached from its node returns false without calling the engine or
            // logging anything. A null value is sent as an empty string.
            return (tNode != null) &&
                   CheckResult(DllProxy.Instance.SetParamValue(tNode.GUID, param.ID, sValue ?? string.Empty, out iErr), iErr,
                               "SetParamValue " + tNode.Name + " " + ParamHlp.GetStdDesc((ParamTyp)param.SemanticTyp));
        }
        #endregion

        #region engine events
        /// <summary>
        /// The callback may come on an engine thread; BeginInvoke queues the handling on the UI
        /// dispatcher without blocking the caller, and the lambda keeps the event array for later.
        /// A null array is ignored.
        /// </summary>
        private void OnEngineNotify(PD_NotifyEvent[] lEvent, UInt64 qEvent, IntPtr pArgs)
        {
            if (lEvent != null)
            {
                _Dispatcher.BeginInvoke(new Action(() => OnEngineEvents(lEvent)));
            }
        }
        /// <summary>
        /// Events are handled in array order. Transfers are resynced once after the whole batch,
        /// and only when an item was created or destroyed, because those are the events that can
        /// add or remove transfer links.
        /// </summary>
        private void OnEngineEvents(PD_NotifyEvent[] lEvent)
        {
            bool bTransfers = false;
            foreach (PD_NotifyEvent tEv in lEvent)
            {
                switch (tEv._tEvent)
                {
                    case NotifyEvent.Design_New:
                        RebuildDesign();
                        break;
                    case NotifyEvent.Item_Created:
                    case NotifyEvent.Item_Destroyed:
                        OnItemEvent(tEv);
                        bTransfers = true;
                        break;
                    case NotifyEvent.NetClient_Added:
                    case NotifyEvent.NetClient_Removed:
                    case NotifyEvent.NetClient_Changed:
                        // Only an Added event logs licence details; removals and changes just
                        // refresh the online flags.
                        SyncNetClients(tEv._tEvent == NotifyEvent.NetClient_Added);
                        break;
                    default:
                        // Every other event re-reads the nodes containing the element with the
                        // event's GUID, or every node when the GUID is empty.
                        SyncTopNode(tEv.GUID);
                        break;
                }
                // The line is logged after the event has been applied, so a destroyed node is no
                // longer found and its GUID is logged instead of its name. The level is 1 when the
                // event carries an error code, and the ID is appended only when it is 0 or more.
                Log((tEv._iErr != 0) ? 1 : 0, "Engine", tEv._tEvent.ToString() + ((tEv.GUID != Guid.Empty) ? " " + (FindNode(tEv.GUID)?.Name ?? tEv.GUID.ToString()) : string.Empty) +
                                                        ((tEv.ID >= 0) ? " #" + tEv.ID : string.Empty) + ((tEv._iErr != 0) ? " error " + tEv._iErr : string.Empty));
            }
            if (bTransfers)
            {
                SyncTransfers();
            }
        }
        private void OnItemEvent(PD_NotifyEvent tEv)
        {
            // For a destroyed item the engine may no longer know its type, which then reads as
            // Unspecific; the destroy branch relies only on the index, so that case is still
            // handled.
            ItemTyp tItem = GetItemTyp(tEv.GUID);
            int vIdx = IndexOfNode(tEv.GUID);
            // Transfer handler items are left to SyncTransfers, which OnEngineEvents runs after
            // the batch.
            if (ItemHlp.IsSignalTransferHandler(tItem))
            {
                return;
            }
            if ((tEv._tEvent == NotifyEvent.Item_Destroyed) && (vIdx >= 0))
            {
                RemoveNode(Nodes, vIdx);
            }
            else if ((tEv._tEvent == NotifyEvent.Item_Created) && (tItem != ItemTyp.Unspecific) && !ItemHlp.IsSignalTransferInterface(tItem))
            {
                // Only top-level item kinds become entries in Nodes; interface items fall to the
                // else branch, which re-reads their owner.
                AddNode(tEv.GUID, tItem);
            }
            else
            {
                // This covers interface items being created or destroyed, a destroyed item that is
                // not top-level, and a created item of unknown type. The owner is the last node in
                // Nodes that has an element whose ID equals the event ID.
                ViewModel_Node tOwner = null;
                foreach (ViewModel_Node tNode in Nodes)
                {
                    foreach (ViewModel_NodeElement tArea in tNode.NodeElements)
                    {
                        if (tArea.ID == tEv.ID)
                        {
                            tOwner = tNode;
                        }
                    }
                }
                if (tOwner != null)
                {
                    tOwner.Sync();
                }
            }
        }
        /// <summary>Re-reads the node holding the element with that GUID (all nodes for an empty GUID).</summary>
        private void SyncTopNode(Guid guid)
        {
            foreach (ViewModel_Node tNode in Nodes)
            {
                // Every matching node is re-read, not just the first.
                if ((guid == Guid.Empty) || (tNode.FindNode(guid) != null))
                {
                    tNode.Sync();
                }
            }
        }
        private void RebuildDesign()
        {
            int iErr;
            string sDesc;
            bool bExt;
            // Nodes are removed from the end so the indices still to visit stay valid, and they go
            // through RemoveNode so each one is deselected.
            for (int vIdx = Nodes.Count - 1; vIdx >= 0; vIdx--)
            {
                RemoveNode(Nodes, vIdx);
            }
            TransferNodes.Clear();
            // Nodes are filled before SyncTransfers because a transfer is only added when both of
            // its interface nodes can be found with FindNode.
            foreach (Guid guid in GetGuidList(DllProxy.Instance.GetItemList(out PD_SimpleDataList l, out iErr), ref l))
            {
                AddNode(guid, GetItemTyp(guid));
            }
            SyncTransfers();
            // false: after a rebuild the online flags are refreshed without logging licences.
            SyncNetClients(false);
            // Each property is raised only when its value changed; on a failed read the old value
            // stays.
            if (DllProxy.Instance.GetDesignTargetDesc(out sDesc, out iErr) == CommonState.Result && (sDesc != _sDesignTargetDesc))
            {
                _sDesignTargetDesc = sDesc;
                OnPropertyChanged("DesignTargetDesc", true);
            }
            if (DllProxy.Instance.GetExtendedFeature(out bExt, out iErr) == CommonState.Result && (bExt != _bExtendedFeature))
            {
                _bExtendedFeature = bExt;
                OnPropertyChanged("ExtendedFeature", true);
            }
            OnPropertyChanged("ProjectLoaded", true);
        }
        private void SyncTransfers()
        {
            int iErr;
            // If the engine call fails, TakeList gives an empty array, and the first loop then
            // removes every transfer node.
            Guid[] lTr = GetGuidList(DllProxy.Instance.GetTransferList(out PD_SimpleDataList l, out iErr), ref l);
            for (int vIdx = TransferNodes.Count - 1; vIdx >= 0; vIdx--)
            {
                ViewModel_TransferNode tTr = TransferNodes[vIdx];
                if (Array.IndexOf(lTr, tTr.GUID) < 0)
                {
                    // A back-link is cleared only if it still points to this transfer, so a newer
                    // link set on the same interface is kept.
                    if (tTr.InterfaceOut.ConnectedTransferNode == tTr)
                    {
                        tTr.InterfaceOut.ConnectedTransferNode = null;
                    }
                    if (tTr.InterfaceIn.ConnectedTransferNode == tTr)
                    {
                        tTr.InterfaceIn.ConnectedTransferNode = null;
                    }
                    TransferNodes.RemoveAt(vIdx);
                }
            }
            foreach (Guid guid in lTr)
            {
                PD_ElementInfo_Transfer tInfo = PD_ElementInfo_Transfer.Empty;
                bool bKnown = false;
                foreach (ViewModel_TransferNode tTr in TransferNodes)
                {
                    bKnown |= (tTr.GUID == guid);
                }
                // A transfer is added only when the engine describes it and both ends resolve to
                // interface nodes; otherwise it is skipped and tried again on the next sync.
                if (!bKnown && (DllProxy.Instance.GetTransferInfo(guid, ref tInfo, out iErr) == CommonState.Result) &&
                    (FindNode(tInfo.GUIDInterfaceOut) is ViewModel_InterfaceNode tOut) && (FindNode(tInfo.GUIDInterfaceIn) is ViewModel_InterfaceNode tIn))
                {
                    ViewModel_TransferNode tTr = new ViewModel_TransferNode(this, tInfo, tOut, tIn);
                    TransferNodes.Add(tTr);
                    // Both interfaces are pointed at the new transfer, which makes them not free
                    // for the Survey methods.
                    tOut.ConnectedTransferNode = tTr;
                    tIn.ConnectedTransferNode = tTr;
                }
            }
        }
        private void SyncNetClients(bool bLogLicense)
        {
            int iErr;
            PD_NetClient_Info[] lClient = TakeList(DllProxy.Instance.GetNetClientList(out PD_SimpleDataList l, out iErr), ref l, x => x.AsNetClientInfoList);
            foreach (ViewModel_Node tNode in Nodes)
            {
                // A node is online if any client is assigned to its GUID; this runs for every
                // node, so it is also reset to false.
                tNode.NetClientOnline = Array.Exists(lClient, c => c.AssignedItemGUID.GUID == tNode.GUID);
            }
            // When licences are logged, this is done for every client in the list, not only for
            // the one just added.
            foreach (PD_NetClient_Info tClient in bLogLicense ? lClient : new PD_NetClient_Info[0])
            {
                PD_NetClient_Lic_Info tLic = PD_NetClient_Lic_Info.Empty;
                if (DllProxy.Instance.GetNetClientLicInfo(tClient.ID, ref tLic, out iErr) == CommonState.Result)
                {
                    Log(0, "NetClient " + tClient.IP, tLic.LicenseQ + " licence(s), " + tLic.DaysLeft + " day(s) left" + ((tLic.IsDemo != 0) ? ", demo" : string.Empty));
                }
            }
        }
        #endregion

        #region tree
        private void AddNode(Guid guid, ItemTyp tItem)
        {
            // Adding a GUID that is already present does nothing, so a repeated Item_Created or a
            // rebuild cannot create duplicates.
            if (IndexOfNode(guid) < 0)
            {
                ViewModel_Node tNode = new ViewModel_Node(this, guid, tItem, this);
                // The node is filled before it is added, so observers of Nodes see it complete.
                tNode.Sync();
                Nodes.Add(tNode);
            }
        }
        internal void RemoveNode(ObservableCollection<ViewModel_Node> lNode, int vIdx)
        {
            ViewModel_Node tNode = lNode[vIdx];
            // IsSelected is cleared before removal, so a removed node does not stay marked as
            // selected.
            tNode.IsSelected = false;
            lNode.RemoveAt(vIdx);
        }
        /// <summary>
        /// Only top-level nodes are searched; interface nodes are found through FindNode.
        /// </summary>
        private int IndexOfNode(Guid guid)
        {
            for (int vIdx = 0; vIdx < Nodes.Count; vIdx++)
            {
                if (Nodes[vIdx].GUID == guid)
                {
                    return vIdx;
                }
            }
            return -1;
        }
        /// <summary>The node or interface node with that GUID, or null.</summary>
        internal ViewModel_Node FindNode(Guid guid)
        {
            // This returns the first match in Nodes order, searching each node's own tree with
            // ViewModel_Node.FindNode.
            foreach (ViewModel_Node tNode in Nodes)
            {
                ViewModel_Node tFound = tNode.FindNode(guid);
                if (tFound != null)
                {
                    return tFound;
                }
            }
            return null;
        }
        /// <summary>
        /// Selecting a node makes it current. Deselecting the current one picks the last
        /// still-selected top-level node in Nodes order, and deselecting any other node keeps the
        /// current one. Example: A and B are selected, B is current, B is deselected, so A becomes
        /// current.
        /// </summary>
        internal void OnNodeSelectionChanged(ViewModel_Node tNode)
        {
            ViewModel_Node tSel = _SelectedNode;
            if (tNode.IsSelected)
            {
                tSel = tNode;
            }
            else if (tSel == tNode)
            {
                tSel = null;
                foreach (ViewModel_Node t in Nodes)
                {
                    if (t.IsSelected)
                    {
                        tSel = t;
                    }
                }
            }
            if (tSel != _SelectedNode)
            {
                _SelectedNode = tSel;
                OnPropertyChanged("SelectedNode", true);
            }
        }
        /// <summary>Brings a list of elements in step with the engine's by ID: gone ones removed, new ones made by fNew, the others' flags updated and fUpdate run on them.</summary>
        internal static bool SyncList(ObservableCollection<ViewModel_NodeElement> lEl, PD_ElementInfo_Common[] lInfo, Func<PD_ElementInfo_Common, ViewModel_NodeElement> fNew,
                                      Action<ViewModel_NodeElement> fUpdate = null)
        {
            // The result is true only when elements were added or removed; flag updates and
            // fUpdate do not count.
            bool bChanged = false;
            // Removal runs backwards so RemoveAt does not shift the indices still to be checked.
            for (int vIdx = lEl.Count - 1; vIdx >= 0; vIdx--)
            {
                int id = lEl[vIdx].ID;
                if (Array.FindIndex(lInfo, i => i.ID == id) < 0)
                {
                    lEl.RemoveAt(vIdx);
                    bChanged = true;
                }
            }
            foreach (PD_ElementInfo_Common tInfo in lInfo)
            {
                ViewModel_NodeElement tFound = null;
                foreach (ViewModel_NodeElement tEl in lEl)
                {
                    if (tEl.ID == tInfo.ID)
                    {
                        tFound = tEl;
                    }
                }
                // The match uses the last element with that ID. Elements that were already present
                // keep their instances and only get their flags and fUpdate.
                if (tFound == null)
                {
                    lEl.Add(fNew(tInfo));
                    bChanged = true;
                }
                else
                {
                    tFound.SettingsFlag = tInfo.SettingsFlag;
                    fUpdate?.Invoke(tFound);
                }
            }
            return bChanged;
        }
        /// <summary>Makes a list hold the wanted elements, leaving those it already holds in place.</summary>
        internal static void SyncTo<T_>(ObservableCollection<T_> lEl, List<T_> lWanted)
        {
            // Membership uses Contains (Equals). Elements that are kept stay in their order and
            // new ones are appended in lWanted's order. Example: [a, b, c] with wanted [c, d, a]
            // becomes [a, c, d].
            for (int vIdx = lEl.Count - 1; vIdx >= 0; vIdx--)
            {
                if (!lWanted.Contains(lEl[vIdx]))
                {
                    lEl.RemoveAt(vIdx);
                }
            }
            foreach (T_ tEl in lWanted)
            {
                if (!lEl.Contains(tEl))
                {
                    lEl.Add(tEl);
                }
            }
        }
        #endregion

        #region engine lists
        internal ItemTyp GetItemTyp(Guid guid)
        {
            int iErr;
            ItemTyp tItem;
            // A failed lookup reads as Unspecific, which OnItemEvent treats as a non-addable item.
            return (DllProxy.Instance.GetItemTyp(guid, out tItem, out iErr) == CommonState.Result) ? tItem : ItemTyp.Unspecific;
        }
        internal PD_ElementInfo_Common[] GetAreaList(Guid guidItem)
        {
            int iErr;
            return TakeList(DllProxy.Instance.GetItemAreaList(guidItem, out PD_SimpleDataList l, out iErr), ref l, x => x.AsElementInfoCommonList);
        }
        internal PD_ElementInfo_Common[] GetParamGroupList(Guid guidItem, int areaID)
        {
            int iErr;
            return TakeList(DllProxy.Instance.GetAreaParamGroupList(guidItem, areaID, out PD_SimpleDataList l, out iErr), ref l, x => x.AsElementInfoCommonList);
        }
        internal Guid[] GetInterfaceList(Guid guidItem, int areaID)
        {
            int iErr;
            return GetGuidList(DllProxy.Instance.GetAreaInterfaceList(guidItem, areaID, out PD_SimpleDataList l, out iErr), ref l);
        }
        internal PD_ParamValueStr[] GetParamList(Guid guidItem, int paramGroupID)
        {
            int iErr;
            return TakeList(DllProxy.Instance.GetParamGroupParamList(guidItem, paramGroupID, out PD_SimpleDataList l, out iErr), ref l, x => x.AsParamValueStrList);
        }
        private static Guid[] GetGuidList(CommonState tState, ref PD_SimpleDataList l)
        {
            return TakeList(tState, ref l, x => x.AsGuidList);
        }
        /// <summary>The elements of a list the engine returned (none if the call failed); the native list is released.</summary>
        private static T_[] TakeList<T_>(CommonState tState, ref PD_SimpleDataList l, Func<PD_SimpleDataList, T_[]> fAs)
        {
            // fAs runs before ClearSimpleDataList, so the elements are read while the engine's
            // list is still held. The result is never null, so callers can iterate it directly.
            T_[] lRes = null;
            if (tState == CommonState.Result)
            {
                lRes = fAs(l);
                DllProxy.Instance.ClearSimpleDataList(out l);
            }
            return lRes ?? new T_[0];
        }
        #endregion

        #region log
        /// <summary>True for Result; otherwise writes the engine's error code to the design log.</summary>
        internal bool CheckResult(CommonState tState, int iErr, string sSrc)
        {
            // Any state other than Result counts as failure and is logged with level 1 under sSrc.
            if (tState == CommonState.Result)
            {
                return true;
            }
            Log(1, sSrc, "engine error " + iErr);
            return false;
        }
        internal void Log(int tLevel, string sSrc, string sMsg)
        {
            // Entries are only ever appended in this class; the log is not trimmed here.
            LogEntries.Add(new ViewModel_CommonLogEntry(LockObject) { LevelTyp = tLevel, SrcString = sSrc, MsgString = sMsg });
        }
        #endregion

        private readonly Dispatcher _Dispatcher;
        private readonly EventNotifyCB _EventNotifyCB;
        private ViewModel_Node _SelectedNode;
        /// <summary>
        /// This is the view state used by FitView and the view methods until ViewParam is set.
        /// </summary>
        private PD_CommonViewParam _ViewParam = new PD_CommonViewParam(false);
        private bool _bExtendedFeature;
        /// <summary>
        /// Starting empty means the first non-empty target description read by RebuildDesign raises
        /// DesignTargetDesc.
        /// </summary>
        private string _sDesignTargetDesc = string.Empty;
    }
}
