using System;
using System.Collections.ObjectModel;
using PDProxy;

namespace ProjectDesignViewModel
{
    /// <summary>An area of a node (SemanticTyp is its ItemAreaTyp): its parameter groups and its interface nodes.</summary>
    public class ViewModel_NodeElement_Area : ViewModel_NodeElement
    {
        /// <summary>The network area (PDProxy.ItemAreaTyp) and the surface types (PDProxy.SurfaceTyp values) the inspector uses.</summary>
        public new enum SEMANTICTYP
        {
            SEM_AREA_NETWORK = (int)ItemAreaTyp.Network_Adapter,
            SEM_SURFACE_TYP_PLANAR = (int)SurfaceTyp.Planar_Plane,
            SEM_SURFACE_TYP_ROUNDCAVE = (int)SurfaceTyp.Round_Cave,
            SEM_SURFACE_TYP_DOME = (int)SurfaceTyp.Dome,
            SEM_SURFACE_TYP_PANORAMA = (int)SurfaceTyp.Panadome,
            SEM_SURFACE_TYP_ARBITRARY = (int)SurfaceTyp.Arbitrary,
            SEM_SURFACE_TYP_DOME_EQUIRECTANGULAR = (int)SurfaceTyp.Dome_Equirectangular,
            SEM_SURFACE_TYP_CONE = (int)SurfaceTyp.Cone,
            SEM_SURFACE_TYP_DISC = (int)SurfaceTyp.Disc
        }

        public ViewModel_NodeElement_Area(ViewModel viewModel, PD_ElementInfo_Common info, ViewModel_Node parent)
            : base(viewModel, info, parent)
        {
        }

        /// <summary>The area's parameter groups (ViewModel_NodeElement_ParamGroup).</summary>
        public ObservableCollection<ViewModel_NodeElement> NodeElements { get; } = new ObservableCollection<ViewModel_NodeElement>();
        /// <summary>The interface nodes (ViewModel_InterfaceNode) placed in this area.</summary>
        public ObservableCollection<ViewModel_Node> SubNodes { get; } = new ObservableCollection<ViewModel_Node>();
        /// <summary>Whether interface items can be added to this area (ItemAreaSettingFlag.Item_Add).</summary>
        public bool CanAddItem
        {
            get { return (SettingsFlag & (int)ItemAreaSettingFlag.Item_Add) != 0; }
        }

        /// <summary>Re-reads the area's interface items, then its groups (a new group with its parameters), from the engine.</summary>
        internal void Sync(Guid guidItem)
        {
            Guid[] lIf = _ViewModel.GetInterfaceList(guidItem, ID);
            for (int vIdx = SubNodes.Count - 1; vIdx >= 0; vIdx--)
            {
                if (Array.IndexOf(lIf, SubNodes[vIdx].GUID) < 0)
                {
                    _ViewModel.RemoveNode(SubNodes, vIdx);
                }
            }
            foreach (Guid guidIf in lIf)
            {
                ViewModel_Node tIf = null;
                foreach (ViewModel_Node tSub in SubNodes)
                {
                    if (tSub.GUID == guidIf)
                    {
                        tIf = tSub;
                    }
                }
                if (tIf == null)
                {
                    tIf = new ViewModel_InterfaceNode(_ViewModel, guidIf, _ViewModel.GetItemTyp(guidIf), this);
                    tIf.Sync();
                    SubNodes.Add(tIf);
                }
                else
                {
                    tIf.Sync();
                }
            }

            PD_ElementInfo_Common[] lGroup = _ViewModel.GetParamGroupList(guidItem, ID);
            ViewModel.SyncList(NodeElements, lGroup, i =>
            {
                ViewModel_NodeElement_ParamGroup pg = new ViewModel_NodeElement_ParamGroup(_ViewModel, i, this);
                pg.Sync(guidItem);
                return pg;
            }, tEl => ((ViewModel_NodeElement_ParamGroup)tEl).Sync(guidItem));
        }
    }
}
