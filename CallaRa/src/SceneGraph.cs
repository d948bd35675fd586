using System;
using System.ComponentModel;
using System.Windows;

namespace CallaRa
{
    /// <summary>
    /// Notification codes used for the notifiy callback between the PointPickerDLL and PointPicker VM 
    /// </summary>
    public enum SceneGraphNotifyCmdTyp : UInt32
    {
        /// <summary>
        /// No command
        /// </summary>
        None = 0,

        /// <summary>
        /// Added a point description entry in the point selection
        /// </summary>
        PointSelDesc_Add,

        /// <summary>
        /// Removed a point description in the point selection
        /// </summary>
        PointSelDesc_Remove,

        /// <summary>
        /// Changed a point description in the point selection
        /// </summary>
        PointSel_Changed,

        /// <summary>
        /// A new list of point selection
        /// </summary>
        PointSel_New_List,

        /// <summary>
        /// Clear the keyboard focus
        /// </summary>
        Clear_Focus,

        /// <summary>
        /// Undefined notification code
        /// </summary>
        Undef,

        EntireSelect = Clear_Focus,
        PickedOne = PointSel_Changed,
        AddNewPoint = PointSelDesc_Add,
        RemovePoint = PointSelDesc_Remove,
        PointUsageChanged = PointSel_Changed
    }

    /// <summary>
    /// VM Container for point selection description of a PointPicker point – provides for every member a property with INotifyPropertyChanged
    /// </summary>
    public class PointSelDescCont : INotifyPropertyChanged
    {
        /// <summary>
        /// Internal: properties of class PointSelDescCont
        /// </summary>
        #region Internal_properties     
        protected UInt64 _ID;       ///< point ID
        /// <summary>
        /// -1 means no point index has been assigned yet. Set overwrites it from the native
        /// structure.
        /// </summary>
        protected int _iPt = -1;    ///< point index

        protected float _CoordX;     ///< x-coordinate
        protected float _CoordY;     ///< y-coordinate
        protected float _CoordZ;     ///< z-coordinate

        protected bool _bTCSet;     ///< texture coordinates set as well?
        protected float _TCU;       ///< texture coordinate U
        protected float _TCV;       ///< texture coordinate V
        protected float _TCW;       ///< texture coordinate W

        protected string _Desc = "";///< point description of 3D surface/object point
        /// <summary>
        /// Unlike the other fields, this one is public. Writing it directly skips the native update
        /// and raises no change notification.
        /// </summary>
        public bool _bUse;         ///< Flag: point selected for warping generation

        protected ViewModel _ViewModel;   ///< View model pointer

        #endregion Internal_properties  
        #region Constructors   

        /// <summary>
        /// Constructor – initialization of view model as back link
        /// </summary>
        public PointSelDescCont(ViewModel vm)
        {
            _ViewModel = vm;
        }


        /// <summary>
        /// Constructor – initialization of view model as back link and wrapped structure as value
        /// </summary>
        public PointSelDescCont(ref PointSelDesc src, ViewModel vm)
        {
            _ViewModel = vm;

            // Set copies the fields without raising PropertyChanged. No handler can be attached
            // yet during construction.
            Set(ref src);
        }
        #endregion Constructors
        #region Properties      

        /// <summary>
        /// Access to view model
        /// </summary>
        public ViewModel ViewModel
        {
            get { return _ViewModel; }
        }

        /// <summary>
        /// Point ID
        /// </summary>
        public UInt64 ID { get { return _ID; } }

        /// <summary>
        /// Point index
        /// </summary>
        public int PtIdx { get { return _iPt; } }

        /// <summary>
        /// Coordinate description
        /// </summary>
        public string CoordDesc { get { return string.Format("{0} {1} {2}", _CoordX, _CoordY, _CoordZ); } }

        /// <summary>
        /// Point index description
        /// </summary>
        public string PtDesc { get { return _iPt.ToString(); } }

        /// <summary>
        /// Point description
        /// </summary>
        public string Desc
        {
            get { return _Desc; }
            set
            {
                if (_Desc != value)
                {
                    // The native side takes a whole description. The current state is copied in
                    // first and only the edited field is replaced, so the other fields are not
                    // sent as defaults.
                    PointSelDesc tmp = new PointSelDesc();

                    Get(ref tmp);
                    tmp._Desc = value;

                    // The local field changes only when the native call returns a positive result.
                    // This keeps the container from showing a value the picker rejected.
                    if (_ViewModel.Set3DPointSelDesc(ref tmp, _ID) > 0)
                    {
                        _Desc = value;
                    }

                    // Raised even when the native call fails, so a binding re-reads the getter and
                    // the edited control falls back to the stored value.
                    OnPropertyChanged("Desc");
                }
            }
        }

        /// <summary>
        /// Point is used (warping generation) 
        /// </summary>
        public bool IsUsed
        {
            get { return _bUse; }
            set
            {
                if (_bUse != value)
                {
                    PointSelDesc tmp = new PointSelDesc();

                    Get(ref tmp);
                    // The native structure stores flags as integers: 1 for true, 0 for false.
                    tmp._bUse = value ? 1 : 0;

                    if (_ViewModel.Set3DPointSelDesc(ref tmp, _ID) > 0)
                    {
                        _bUse = value;
                    }

                    OnPropertyChanged("IsUsed");
                }
            }
        }

        /// <summary>
        /// Point x-coordinate
        /// </summary>
        public float CoordX
        {
            get { return _CoordX; }
            set
            {
                // A NaN assignment always passes this check because NaN never equals itself, so
                // each one triggers a native call.
                if (_CoordX != value)
                {
                    PointSelDesc tmp = new PointSelDesc();

                    Get(ref tmp);
                    tmp._CoordX = value;

                    if (_ViewModel.Set3DPointSelDesc(ref tmp, _ID) > 0)
                    {
                        _CoordX = value;
                    }

                    OnPropertyChanged("CoordX");
                }
            }
        }

        /// <summary>
        /// Point y-coordinate
        /// </summary>
        public float CoordY
        {
            get { return _CoordY; }
            set
            {
                if (_CoordY != value)
                {
                    PointSelDesc tmp = new PointSelDesc();

                    Get(ref tmp);
                    tmp._CoordY = value;

                    if (_ViewModel.Set3DPointSelDesc(ref tmp, _ID) > 0)
                    {
                        _CoordY = value;
                    }

                    OnPropertyChanged("CoordY");
                }
            }
        }

        /// <summary>
        /// Point z-coordinate
        /// </summary>
        public float CoordZ
        {
            get { return _CoordZ; }
            set
            {
                if (_CoordZ != value)
                {
                    PointSelDesc tmp = new PointSelDesc();

                    Get(ref tmp);
                    tmp._CoordZ = value;

                    if (_ViewModel.Set3DPointSelDesc(ref tmp, _ID) > 0)
                    {
                        _CoordZ = value;
                    }

                    OnPropertyChanged("CoordZ");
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
            // The null-conditional call reads the handler once, so an unsubscribe between the
            // check and the call cannot cause a null invocation.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion Events    
        #region Methods     

        /// <summary>
        /// Get point selection description structure instance
        /// </summary>
        public void Get(ref PointSelDesc dst)
        {
            // Texture coordinates have no property here. They survive an edit only because this
            // copy sends them back unchanged.
            dst._ID = _ID;
            dst._iPt = _iPt;

            dst._CoordX = _CoordX;
            dst._CoordY = _CoordY;
            dst._CoordZ = _CoordZ;

            dst._bTCSet = _bTCSet ? 1 : 0;
            dst._TCU = _TCU;
            dst._TCV = _TCV;
            dst._TCW = _TCW;

            dst._Desc = _Desc;

            dst._bUse = _bUse ? 1 : 0;
        }


        /// <summary>
        /// Set point selection description structure instance
        /// </summary>
        public void Set(ref PointSelDesc src)
        {
            // Set raises no PropertyChanged. A caller refreshing an existing container must notify
            // bindings itself.
            _ID = src._ID;
            _iPt = src._iPt;

            _CoordX = src._CoordX;
            _CoordY = src._CoordY;
            _CoordZ = src._CoordZ;

            // Any positive integer counts as true; zero and negative values count as false.
            _bTCSet = (src._bTCSet > 0);
            _TCU = src._TCU;
            _TCV = src._TCV;
            _TCW = src._TCW;

            _Desc = src._Desc;

            _bUse = (src._bUse > 0);
        }
        #endregion Methods
    }
}
