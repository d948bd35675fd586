using System;
using System.ComponentModel;

namespace CallaRa
{
    /// <summary>
    /// Mesh primitive type enumeration
    /// </summary>
    public enum MeshPrimitiveTyp : int
    {
        /// <summary>
        /// Unknown mesh primitive type
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Points
        /// </summary>
        Points,

        /// <summary>
        /// Lines
        /// </summary>
        Lines,

        /// <summary>
        /// Line strip
        /// </summary>
        Line_Strip,

        /// <summary>
        /// Triangles
        /// </summary>
        Triangles,

        /// <summary>
        /// Triangle strip
        /// </summary>
        Triangle_Strip,

        /// <summary>
        /// Triangle fan
        /// </summary>
        Triangle_Fan,

        /// <summary>
        /// Undefined mesh primitive type
        /// </summary>
        Undef
    }

    /// <summary>
    /// Cull mode enumeration
    /// </summary>
    public enum CullModeTyp : int
    {
        /// <summary>
        /// Cull mode depends on model description
        /// </summary>
        Model_Depended = 0,

        /// <summary>
        /// No culling
        /// </summary>
        None,

        /// <summary>
        /// Cull clock-wise primitives
        /// </summary>
        CW,

        /// <summary>
        /// Cull counter clock-wise primitives
        /// </summary>
        CCW,

        /// <summary>
        /// Undefined cull mode
        /// </summary>
        Undef
    }

    /// <summary>
    /// VM Container for submesh description of a 3D model- provides for every member a property with INotifyPropertyChanged
    /// </summary>
    public class ModelSubMeshCont : INotifyPropertyChanged
    {
        /// <summary>
        /// Internal: properties of class ModelSubMeshCont
        /// </summary>
        #region Internal_properties     
        protected UInt32 _MeshIdx = 0xFFFFFFFF;   ///< sub-mesh index

        protected bool _bUsed;                      ///< flag: mesh used for warping generation
        protected string _Desc = "";               ///< model's name
        protected bool _bCCW;                      ///< use Counter ClockWise direction for primitives
        protected bool _bTCSet;                    ///< has texture coordinates
        protected bool _bPtColor;                  ///< has color per each point
        /// <summary>
        /// Holds the raw integer from the native structure, not a MeshPrimitiveTyp. Out-of-range
        /// values pass through unchanged to SurfaceHlp.
        /// </summary>
        protected int _tPrimitives;               ///< primitives type (PrimitivesTyp)
        protected UInt64 _qPrimitives;            ///< #primitives
        protected UInt64 _qPts;                   ///< #points
        protected UInt64 _qIdx;                   ///< #indices

        /// <summary>
        /// As with the sub-mesh index, 0xFFFFFFFF means unset. The model id comes only from the
        /// constructor, since Set and Get never touch it.
        /// </summary>
        protected UInt32 _ModelID = 0xFFFFFFFF;    ///< 3D model id

        protected ViewModel _ViewModel;           ///< View model pointer

        #endregion Internal_properties  

        #region Constructors   

        /// <summary>
        /// Constructor - initialization of view model as back link and 3D model id
        /// </summary>
        public ModelSubMeshCont(ViewModel vm, UInt32 modelID)
        {
            _ViewModel = vm;

            _ModelID = modelID;
        }


        /// <summary>
        /// Constructor - initialization of view model as back link, wrapped structure as value and 3D model id
        /// </summary>
        public ModelSubMeshCont(ref PD_3DModelSubMeshInfo src, ViewModel vm, UInt32 modelID)
        {
            _ViewModel = vm;

            _ModelID = modelID;

            Set(ref src);
        }
        #endregion Constructors
        #region Properties      

        /// <summary>
        /// View model
        /// </summary>
        public ViewModel ViewModel
        {
            get { return _ViewModel; }
        }

        /// <summary>
        /// 3D model ID
        /// </summary>
        public UInt32 ModelID { get { return _ModelID; } }

        /// <summary>
        /// Sub-mesh index
        /// </summary>
        public UInt32 MeshIdx { get { return _MeshIdx; } }

        /// <summary>
        /// Sub-mesh index description
        /// </summary>
        public string MeshIdxDesc { get { return string.Format("{0}", _MeshIdx); } }

        /// <summary>
        /// Model's name
        /// </summary>
        public string Desc { get { return "Name: \"" + _Desc + "\""; } }

        /// <summary>
        /// Is using CCW
        /// </summary>
        public string IsCCW { get { return _bCCW ? "yes" : "no"; } }

        /// <summary>
        /// Is setting texture coordinates
        /// </summary>
        public string IsTCSet { get { return _bTCSet ? "yes" : "no"; } }

        /// <summary>
        /// Model's description
        /// </summary>
        public string ConfigDesc { get { return "\"" + SurfaceHlp.GetMeshPrimitiveTypDesc(_tPrimitives) + "\"  CCW: " + IsCCW + "  TC: " + IsTCSet; } }

        /// <summary>
        /// Quantum values
        /// </summary>
        public string QuantumDesc
        {
            get
            {
                // Example: 12 primitives, 36 points and 36 indices give "#Primitives: 12  #Points:
                // 36  #Indices: 36", with two spaces between the parts.
                return string.Format("#Primitives: {0}  #Points: {1}  #Indices: {2}",
                                     _qPrimitives, _qPts, _qIdx);
            }
        }

        /// <summary>
        /// Flag: model used for warping generation
        /// </summary>
        public bool IsUsed
        {
            get { return _bUsed; }
            set
            {
                if (_bUsed != value)
                {
                    // The native call gets 1 or 0. The local flag follows only when the call
                    // returns a positive result.
                    if (_ViewModel.Change3DModelSubMeshUsage(_MeshIdx, _ModelID, (value ? 1 : 0)) > 0)
                    {
                        _bUsed = value;
                    }

                    // Raised even when the native call fails, so a bound check box re-reads the
                    // unchanged flag and reverts.
                    OnPropertyChanged("IsUsed");
                }
            }
        }

        /// <summary>
        /// Set flag: model used for warping generation
        /// </summary>
        /// <value>new usage value</value>
        public bool IsUsed_Internal
        {
            set
            {
                // Updates only the local state, without calling the native picker, to mirror a
                // change that already happened there. It raises "IsUsed" so bindings on the public
                // property refresh.
                if (_bUsed != value)
                {
                    _bUsed = value;
                    OnPropertyChanged("IsUsed");
                }
            }
        }

        #endregion Properties
        #region Events      

        //this notification is implement to have WPF recognize changes to properties
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// On property changed event invoke callback
        /// </summary>
        public virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion Events    
        #region Methods     

        /// <summary>
        /// Get structure instance
        /// </summary>
        public void Get(ref PD_3DModelSubMeshInfo dst)
        {
            // The model id is not part of this copy. The structure carries only sub-mesh data.
            dst._iSubMesh = _MeshIdx;
            dst._Name = _Desc;
            dst._bUse = _bUsed ? 1 : 0;
            dst._bCCW = _bCCW ? 1 : 0;
            dst._bTCSet = _bTCSet ? 1 : 0;
            dst._bPtColor = _bPtColor ? 1 : 0;
            dst._tPrimitives = _tPrimitives;
            dst._qPrimitives = _qPrimitives;
            dst._qPts = _qPts;
            dst._qIdx = _qIdx;
        }


        /// <summary>
        /// Set structure instance
        /// </summary>
        public void Set(ref PD_3DModelSubMeshInfo src)
        {
            // Set raises no PropertyChanged. After an existing container is refreshed, bindings
            // show the old values until something notifies them.
            _MeshIdx = src._iSubMesh;
            _Desc = src._Name;
            // Any positive value counts as true; zero or negative counts as false.
            _bUsed = (src._bUse > 0);
            _bCCW = (src._bCCW > 0);
            _bTCSet = (src._bTCSet > 0);
            _bPtColor = (src._bPtColor > 0);
            _tPrimitives = src._tPrimitives;
            _qPrimitives = src._qPrimitives;
            _qPts = src._qPts;
            _qIdx = src._qIdx;
        }

        #endregion Methods
    }
}
