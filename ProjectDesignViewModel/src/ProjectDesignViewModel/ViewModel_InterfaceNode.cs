using System;
using System.Windows;
using PDProxy;
using CommonViewModel;

namespace ProjectDesignViewModel
{
    /// <summary>An interface item inside an area of a node (Parent is the area, Parent.Parent the node); it may have areas of its own.</summary>
    public class ViewModel_InterfaceNode : ViewModel_Node
    {
        public ViewModel_InterfaceNode(ViewModel viewModel, Guid guid, ItemTyp tItem, ViewModel_NodeElement_Area parent)
            : base(viewModel, guid, tItem, parent)
        {
        }

        public InterfaceTyp InterfaceTyp
        {
            get { return (InterfaceTyp)ItemTyp; }
        }
        /// <summary>The transfer node linked to this interface, null if unconnected.</summary>
        public ViewModel_TransferNode ConnectedTransferNode
        {
            get { return _ConnectedTransferNode; }
            internal set
            {
                if (_ConnectedTransferNode != value)
                {
                    _ConnectedTransferNode = value;
                    OnPropertyChanged("ConnectedTransferNode", true);
                }
            }
        }
        /// <summary>The node owning the interface.</summary>
        public ViewModel_Node OwnerNode
        {
            get { return Parent?.Parent as ViewModel_Node; }
        }
        /// <summary>Runs while the identification pattern of this interface's display part is shown.</summary>
        public CommonCountdownTimer IdentTimer { get; } = new CommonCountdownTimer(10000, 500);
        /// <summary>Short label of the interface (its name).</summary>
        public string ShortName
        {
            get { return Name; }
        }
        public override PreferedElementViewTyp PreferedElementView
        {
            get { return OwnerNode?.PreferedElementView ?? base.PreferedElementView; }
        }

        /// <summary>The owner's name and the interface's name.</summary>
        public string GetDetailedDesc()
        {
            return (OwnerNode?.Name ?? string.Empty) + " - " + Name;
        }
        /// <summary>
        /// For an image output of a computer assigned to a desktop display part: that part's desktop rectangle and the
        /// display's group (see ViewModel_NodeElement_ParamGroup.DesktopDisplay_GetAssignedInterface); false if not assigned.
        /// </summary>
        public bool GetDisplayDesktopRect(out Rect rcDesk, out ViewModel_NodeElement_ParamGroup pg)
        {
            rcDesk = Rect.Empty;
            pg = null;
            ViewModel_NodeElement_ParamGroup pgPos = SplitPosGroup;
            int iDisp, r, c, qR, qC;
            if ((pgPos == null) || (OwnerNode == null) || !pgPos.GetInt(ParamTyp.Index, out iDisp) ||
                !pgPos.GetInt(ParamTyp.Split_Rows, out r) || !pgPos.GetInt(ParamTyp.Split_Cols, out c))
            {
                return false;
            }
            foreach (ViewModel_NodeElement_ParamGroup tDisp in OwnerNode.DesktopDisplaysInfo)
            {
                Rect rc = Rect.Empty;
                if ((tDisp.ID == iDisp) && tDisp.DesktopDisplay_GetRect(ref rc) &&
                    tDisp.GetInt(ParamTyp.Split_Rows, out qR) && tDisp.GetInt(ParamTyp.Split_Cols, out qC) && (qR > 0) && (qC > 0))
                {
                    rcDesk = ViewModel_NodeElement_ParamGroup.DesktopDisplay_GetPartRect(rc, qR, qC, r, c);
                    pg = tDisp;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Interfaces have no name parameter: their kind and place in the area (e.g. "ImgOut 1").</summary>
        protected override string DefaultName
        {
            get
            {
                ViewModel_NodeElement_Area area = Parent as ViewModel_NodeElement_Area;
                int vIdx = (area == null) ? 0 : area.SubNodes.IndexOf(this);
                return InterfaceTyp.ToString() + " " + (((vIdx < 0) ? area.SubNodes.Count : vIdx) + 1).ToString();
            }
        }
        /// <summary>The group naming the desktop display part this output shows (ParamGroupTyp.Source_Split_Pos), or null.</summary>
        internal ViewModel_NodeElement_ParamGroup SplitPosGroup
        {
            get { return FindGroup(ParamGroupTyp.Source_Split_Pos); }
        }

        private ViewModel_TransferNode _ConnectedTransferNode;
    }
}
