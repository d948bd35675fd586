using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using PDProxy;
using CommonViewModel;
using CommonHelper_UI;

namespace ProjectDesignViewModel
{
    /// <summary>
    /// A node of the design (an engine item; SemanticTyp is its ItemTyp). NodeElements holds its areas, each with
    /// parameter groups and interface nodes; the Area_* properties name the areas the views show.
    /// </summary>
    public class ViewModel_Node : ViewModel_NodeElement
    {
        public ViewModel_Node(ViewModel viewModel, Guid guid, ItemTyp tItem, ExtendedNotifyPropertyChanged parent)
            : base(viewModel, -1, (int)tItem, 0, parent)
        {
            _GUID = guid;
        }

        public Guid GUID
        {
            get { return _GUID; }
        }
        public ItemTyp ItemTyp
        {
            get { return (ItemTyp)_tSemantic; }
        }
        /// <summary>The node's name (its ParamTyp.Name parameter).</summary>
        public string Name
        {
            get { return _sName; }
        }
        /// <summary>Position on the design, in design units (the engine's View area, Item_View group, Px_Pos_X parameter).</summary>
        public double X
        {
            get { return GetPos(ParamTyp.Px_Pos_X); }
        }
        /// <summary>Position on the design, in design units (the engine's View area, Item_View group, Px_Pos_Y parameter).</summary>
        public double Y
        {
            get { return GetPos(ParamTyp.Px_Pos_Y); }
        }
        /// <summary>Whether the node is selected; ViewModel.SelectedNode follows it.</summary>
        public bool IsSelected
        {
            get { return _bSelected; }
            set
            {
                if (_bSelected != value)
                {
                    _bSelected = value;
                    OnPropertyChanged("IsSelected", true);
                    _ViewModel?.OnNodeSelectionChanged(this);
                }
            }
        }
        /// <summary>Whether a net client assigned to this node is online.</summary>
        public bool NetClientOnline
        {
            get { return _bNetClientOnline; }
            internal set
            {
                if (_bNetClientOnline != value)
                {
                    _bNetClientOnline = value;
                    OnPropertyChanged("NetClientOnline", true);
                }
            }
        }
        public override PreferedElementViewTyp PreferedElementView
        {
            get { return (ItemTyp == ItemTyp.Surface_Regular) ? PreferedElementViewTyp.IrisRing : PreferedElementViewTyp.Default; }
        }

        /// <summary>The node's areas (ViewModel_NodeElement_Area).</summary>
        public ObservableCollection<ViewModel_NodeElement> NodeElements { get; } = new ObservableCollection<ViewModel_NodeElement>();
        /// <summary>The desktop display groups (ParamGroupTyp.Desktop_Display) of its Desktop_Displays area.</summary>
        public ObservableCollection<ViewModel_NodeElement_ParamGroup> DesktopDisplaysInfo { get; } = new ObservableCollection<ViewModel_NodeElement_ParamGroup>();

        public ViewModel_NodeElement_Area Area_Image_Signal_In { get { return GetArea(ItemAreaTyp.Signal_Image_Input); } }
        public ViewModel_NodeElement_Area Area_Image_Signal_Out { get { return GetArea(ItemAreaTyp.Signal_Image_Output); } }
        public ViewModel_NodeElement_Area Area_Light_Signal_In { get { return GetArea(ItemAreaTyp.Signal_Light_Input); } }
        public ViewModel_NodeElement_Area Area_Light_Signal_Out { get { return GetArea(ItemAreaTyp.Signal_Light_Output); } }
        public ViewModel_NodeElement_Area Area_Data_Signal_In { get { return GetArea(ItemAreaTyp.Signal_Data_Input); } }
        public ViewModel_NodeElement_Area Area_Data_Signal_Out { get { return GetArea(ItemAreaTyp.Signal_Data_Output); } }
        public ViewModel_NodeElement_Area Area_NetworkAdapter { get { return GetArea(ItemAreaTyp.Network_Adapter); } }
        public ViewModel_NodeElement_Area Area_Canvas { get { return GetArea(ItemAreaTyp.Canvas); } }

        /// <summary>The area of type tArea (ItemAreaTyp), or null.</summary>
        public ViewModel_NodeElement_Area GetArea(ItemAreaTyp tArea)
        {
            foreach (ViewModel_NodeElement tEl in NodeElements)
            {
                if (tEl.SemanticTyp == (int)tArea)
                {
                    return tEl as ViewModel_NodeElement_Area;
                }
            }
            return null;
        }
        /// <summary>The parameter tParam (ParamTyp) of group tParamGroup (ParamGroupTyp) in area tArea (ItemAreaTyp), or null.</summary>
        public ViewModel_NodeElement_Param GetParam_ByTyp(int tArea, int tParamGroup, int tParam)
        {
            ViewModel_NodeElement_Area area = GetArea((ItemAreaTyp)tArea);
            if (area != null)
            {
                foreach (ViewModel_NodeElement tEl in area.NodeElements)
                {
                    if (tEl.SemanticTyp == tParamGroup)
                    {
                        ViewModel_NodeElement_Param p = ((ViewModel_NodeElement_ParamGroup)tEl).GetParam_ByTyp(tParam);
                        if (p != null)
                        {
                            return p;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>The first group of type tGroup in any of its areas, or null.</summary>
        internal ViewModel_NodeElement_ParamGroup FindGroup(ParamGroupTyp tGroup)
        {
            foreach (ViewModel_NodeElement tArea in NodeElements)
            {
                foreach (ViewModel_NodeElement tEl in ((ViewModel_NodeElement_Area)tArea).NodeElements)
                {
                    if (tEl.SemanticTyp == (int)tGroup)
                    {
                        return (ViewModel_NodeElement_ParamGroup)tEl;
                    }
                }
            }
            return null;
        }
        /// <summary>This node or the interface node with that GUID inside it, or null.</summary>
        internal ViewModel_Node FindNode(Guid guid)
        {
            if (guid == _GUID)
            {
                return this;
            }
            foreach (ViewModel_NodeElement tArea in NodeElements)
            {
                foreach (ViewModel_Node tSub in ((ViewModel_NodeElement_Area)tArea).SubNodes)
                {
                    ViewModel_Node tFound = tSub.FindNode(guid);
                    if (tFound != null)
                    {
                        return tFound;
                    }
                }
            }
            return null;
        }

        /// <summary>Re-reads the node's areas (with their groups, parameters and interfaces) and its derived properties.</summary>
        internal void Sync()
        {
            PD_ElementInfo_Common[] lArea = _ViewModel.GetAreaList(_GUID);
            bool bAreas = ViewModel.SyncList(NodeElements, lArea, i => new ViewModel_NodeElement_Area(_ViewModel, i, this));
            List<ViewModel_NodeElement_ParamGroup> lDisplay = new List<ViewModel_NodeElement_ParamGroup>();
            foreach (ViewModel_NodeElement tEl in NodeElements)
            {
                ViewModel_NodeElement_Area area = (ViewModel_NodeElement_Area)tEl;
                area.Sync(_GUID);
                if (area.SemanticTyp == (int)ItemAreaTyp.Desktop_Displays)
                {
                    foreach (ViewModel_NodeElement tPG in area.NodeElements)
                    {
                        if (tPG.SemanticTyp == (int)ParamGroupTyp.Desktop_Display)
                        {
                            lDisplay.Add((ViewModel_NodeElement_ParamGroup)tPG);
                        }
                    }
                }
            }
            ViewModel.SyncTo(DesktopDisplaysInfo, lDisplay);
            if (bAreas)
            {
                foreach (string sArea in new string[] { "Area_Image_Signal_In", "Area_Image_Signal_Out", "Area_Light_Signal_In", "Area_Light_Signal_Out",
                                                        "Area_Data_Signal_In", "Area_Data_Signal_Out", "Area_NetworkAdapter", "Area_Canvas" })
                {
                    OnPropertyChanged(sArea, true);
                }
            }

            string sName = FindParam(ParamGroupTyp.Item_Description, ParamTyp.Name)?.Value ??
                           FindParam(ParamGroupTyp.Item_Description_Computer, ParamTyp.Name)?.Value ?? DefaultName;
            if (_sName != sName)
            {
                _sName = sName;
                OnPropertyChanged("Name", true);
                OnPropertyChanged("ShortName", true);
            }
        }

        /// <summary>Raises X or Y when p is one of the node's position parameters.</summary>
        internal void OnParamValueChanged(ViewModel_NodeElement_Param p)
        {
            if ((p == PosParam(ParamTyp.Px_Pos_X)) || (p == PosParam(ParamTyp.Px_Pos_Y)))
            {
                OnPropertyChanged((p.SemanticTyp == (int)ParamTyp.Px_Pos_X) ? "X" : "Y", true);
            }
        }

        /// <summary>The name of a node without a name parameter.</summary>
        protected virtual string DefaultName
        {
            get { return ItemTyp.ToString(); }
        }
        private ViewModel_NodeElement_Param FindParam(ParamGroupTyp tGroup, ParamTyp tParam)
        {
            return FindGroup(tGroup)?.GetParam_ByTyp((int)tParam);
        }
        private ViewModel_NodeElement_Param PosParam(ParamTyp tParam)
        {
            return GetParam_ByTyp((int)ItemAreaTyp.View, (int)ParamGroupTyp.Item_View, (int)tParam);
        }
        private double GetPos(ParamTyp tParam)
        {
            double v;
            string sVal = PosParam(tParam)?.Value;
            return ((sVal != null) && double.TryParse(sVal, NumberStyles.Float, CommonHlp.cDefaultNumberFormat, out v)) ? v : 0;
        }

        protected readonly Guid _GUID;
        protected string _sName = string.Empty;
        protected bool _bSelected;
        protected bool _bNetClientOnline;
    }
}
