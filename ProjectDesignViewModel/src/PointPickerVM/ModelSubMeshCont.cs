/*
 * Holds the description of one sub-mesh of a model as bindable properties: its index, name,
 * winding, texture-coordinate flag, primitive type and counts, and whether it is in use. Set
 * copies a PD_3DModelSubMeshInfo into the fields, turning its integer flags into bools, and Get
 * writes them back as 1 or 0. The owning model ID is fixed at construction and is used to address
 * the sub-mesh when usage is changed through the DLL. IsUsed goes through the DLL, while
 * IsUsed_Internal only updates local state.
 */
using System.ComponentModel;

namespace PointPickerVM
{
    public class ModelSubMeshCont : INotifyPropertyChanged
    {
        public ModelSubMeshCont(ViewModel vm, uint modelID)
        {
            _ViewModel = vm;
            _ModelID = modelID;
        }

        public ModelSubMeshCont(ref PDProxy.PD_3DModelSubMeshInfo src, ViewModel vm, uint modelID)
        {
            _ViewModel = vm;
            _ModelID = modelID;

            this.Set(ref src);
        }

        #region PDLL-client accessible

        public ViewModel ViewModel
        {
            get
            {
                return _ViewModel;
            }
        }

        public uint ModelID
        {
            get
            {
                return _ModelID;
            }
        }

        public uint MeshIdx
        {
            get
            {
                return _MeshIdx;
            }
        }

        /// <summary>
        /// Gives the index as text; before Set has run this is uint.MaxValue, shown as
        /// "4294967295".
        /// </summary>
        public string MeshIdxDesc
        {
            get
            {
                return $"{_MeshIdx}";
            }
        }

        /// <summary>
        /// Wraps the name in quotes, so a name Box becomes: Name: "Box".
        /// </summary>
        public string Desc
        {
            get
            {
                return "Name: \"" + _Desc + "\"";
            }
        }

        public string IsCCW
        {
            get
            {
                return _bCCW ? "yes" : "no";
            }
        }

        public string IsTCSet
        {
            get
            {
                return _bTCSet ? "yes" : "no";
            }
        }

        /// <summary>
        /// Combines the primitive-type description with the two flags, for example "&lt;type&gt;"
        /// CCW: yes  TC: no.
        /// </summary>
        public string ConfigDesc
        {
            get
            {
                return "\"" + PDProxy.SurfaceHlp.GetMeshPrimitiveTypDesc(_tPrimitives) + 
                       "\"  CCW: " + this.IsCCW + "  TC: " + this.IsTCSet;
            }
        }

        /// <summary>
        /// Example: 12 primitives, 36 points and 36 indices give "#Primitives: 12  #Points: 36
        /// #Indices: 36".
        /// </summary>
        public string QuantumDesc
        {
            get
            {
                return $"#Primitives: {_qPrimitives}  #Points: {_qPts}  #Indices: {_qIdx}";
            }
        }

        public bool IsUsed
        {
            get
            {
                return _bUsed;
            }
            set
            {
                if (_bUsed != value)
                {
                    // Sends 1 or 0 for the requested state; only a result above zero counts as
                    // accepted and updates _bUsed.
                    if (PPProxy.DllProxy.Change3DModelSubMeshUsage(_MeshIdx, _ModelID, (value ? 1 : 0)) > 0)
                    {
                        _bUsed = value;
                    }

                    // Raised even when the DLL refuses, so a binding that pushed the new value
                    // reads back the unchanged _bUsed and reverts.
                    OnPropertyChanged("IsUsed");
                }
            }
        }

        #endregion // PDLL-client accessible

        #region ViewModel accessible

        /// <summary>
        /// Updates usage without calling the DLL, but raises the same "IsUsed" notification as the
        /// public setter.
        /// </summary>
        public bool IsUsed_Internal
        {
            set
            {
                if (_bUsed != value)
                {
                    _bUsed = value;

                    OnPropertyChanged("IsUsed");
                }
            }
        }

        #endregion // ViewModel accessible

        #region INotifyPropertyChanged

        public virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // INotifyPropertyChanged

        #region administration

        /// <summary>
        /// Writes every field, including _bPtColor, which has no property of its own; bools become
        /// 1 or 0.
        /// </summary>
        public void Get(ref PDProxy.PD_3DModelSubMeshInfo dst)
        {
            dst._iSubMesh   = _MeshIdx;
            dst._Name       = _Desc;
            dst._bUse       = _bUsed        ? 1 : 0;
            dst._bCCW       = _bCCW         ? 1 : 0;
            dst._bTCSet     = _bTCSet       ? 1 : 0;
            dst._bPtColor   = _bPtColor     ? 1 : 0;
            dst._tPrimitives= _tPrimitives;
            dst._qPrimitives= _qPrimitives;
            dst._qPts       = _qPts;
            dst._qIdx       = _qIdx;
        }

        /// <summary>
        /// Any flag value above zero counts as true, and zero or negative as false. No
        /// PropertyChanged is raised, so bound views are not told of the new values.
        /// </summary>
        public void Set(ref PDProxy.PD_3DModelSubMeshInfo src)
        {
            _MeshIdx        = src._iSubMesh;
            _Desc           = src._Name;
            _bUsed          = src._bUse > 0;
            _bCCW           = src._bCCW > 0;
            _bTCSet         = src._bTCSet > 0;
            _bPtColor       = src._bPtColor > 0;
            _tPrimitives    = src._tPrimitives;
            _qPrimitives    = src._qPrimitives;
            _qPts           = src._qPts;
            _qIdx           = src._qIdx;
        }

        #endregion // administration

        protected bool              _bUsed = false;
        protected bool              _bCCW = false;
        protected bool              _bTCSet = false;
        protected bool              _bPtColor = false;
        protected int               _tPrimitives = 0;
        protected ulong             _qPrimitives = 0;
        protected ulong             _qPts = 0;
        protected ulong             _qIdx = 0;

        protected ViewModel         _ViewModel = null;

        /// <summary>
        /// uint.MaxValue marks an index or model ID that has not been set.
        /// </summary>
        protected uint              _MeshIdx = uint.MaxValue;
        protected string            _Desc = string.Empty;
        protected uint              _ModelID = uint.MaxValue;
    }
}
