/*
 * Holds a copy of one picked point, taken from the point picker's struct by Set and turned back
 * into that struct by Get. Setting Desc or IsUsed rebuilds the full struct, changes one field and
 * sends it to the DLL under the point's ID. The local field is updated only when the DLL returns a
 * positive result. The ViewModel refreshes existing containers through Set followed by
 * OnPropertyChanged.
 */
using System.ComponentModel;

namespace PointPickerVM
{
    /// <summary>
    /// Wraps one picked point of the point picker for display. Edits go to the point picker by the
    /// point's ID; the local value follows only when the DLL accepts it.
    /// </summary>
    public class PointSelDescCont : INotifyPropertyChanged
    {
        /// <summary>
        /// The struct's values are copied into fields here, so later changes to src do not affect
        /// this container.
        /// </summary>
        public PointSelDescCont(ref PDProxy.PD_3DModelPoint src)
        {
            this.Set(ref src);
        }

        #region PDLL-client accessible

        public ulong ID
        {
            get
            {
                return _ID;
            }
        }

        public string PtDesc
        {
            get
            {
                return _iPt.ToString();
            }
        }

        /// <summary>
        /// Space-separated coordinates formatted in the current culture, e.g. "1.5 0 -2".
        /// </summary>
        public string CoordDesc
        {
            get
            {
                return string.Format("{0} {1} {2}", _CoordX, _CoordY, _CoordZ);
            }
        }

        public string Desc
        {
            get
            {
                return _Desc;
            }
            set
            {
                if (_Desc != value)
                {
                    PDProxy.PD_3DModelPoint tmp = new PDProxy.PD_3DModelPoint();

                    // Starts from all current values so the DLL receives the whole point and only
                    // the description differs.
                    this.Get(ref tmp);
                    tmp._Desc = value;
                    // A result of zero or below leaves _Desc as it was.
                    if (PPProxy.DllProxy.Set3DPointSelDesc(ref tmp, _ID) > 0)
                    {
                        _Desc = value;
                    }

                    // raised also when the picker refuses, so the edited control shows the stored value again
                    OnPropertyChanged("Desc");
                }
            }
        }

        public bool IsUsed
        {
            get
            {
                return _bUse;
            }
            set
            {
                if (_bUse != value)
                {
                    PDProxy.PD_3DModelPoint tmp = new PDProxy.PD_3DModelPoint();

                    this.Get(ref tmp);
                    // Native flags are ints: 1 for used, 0 for unused.
                    tmp._bUse = value ? 1 : 0;
                    if (PPProxy.DllProxy.Set3DPointSelDesc(ref tmp, _ID) > 0)
                    {
                        _bUse = value;
                    }

                    OnPropertyChanged("IsUsed");
                }
            }
        }

        #endregion // PDLL-client accessible

        #region INotifyPropertyChanged

        public virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // INotifyPropertyChanged

        #region administration

        /// <summary>
        /// Inverse of Set; bools become 1 or 0.
        /// </summary>
        public void Get(ref PDProxy.PD_3DModelPoint dst)
        {
            dst._ID     = _ID;
            dst._iPt    = _iPt;
            dst._CoordX = _CoordX;
            dst._CoordY = _CoordY;
            dst._CoordZ = _CoordZ;
            dst._bTCSet = _bTCSet ? 1 : 0;
            dst._TCU    = _TCU;
            dst._TCV    = _TCV;
            dst._TCW    = _TCW;
            dst._Desc   = _Desc;
            dst._bUse   = _bUse ? 1 : 0;
        }

        /// <summary>
        /// Raises no PropertyChanged; a caller refreshing a shown container notifies itself.
        /// </summary>
        public void Set(ref PDProxy.PD_3DModelPoint src)
        {
            _ID     = src._ID;
            _iPt    = src._iPt;
            _CoordX = src._CoordX;
            _CoordY = src._CoordY;
            _CoordZ = src._CoordZ;
            // Any positive int counts as true; zero or negative counts as false.
            _bTCSet = src._bTCSet > 0;
            _TCU    = src._TCU;
            _TCV    = src._TCV;
            _TCW    = src._TCW;
            _Desc   = src._Desc;
            _bUse   = src._bUse > 0;
        }

        #endregion // administration

        protected ulong             _ID = 0;
        /// <summary>
        /// -1 and the other defaults are replaced by the constructor's Set before any use.
        /// </summary>
        protected int               _iPt = -1;
        protected float             _CoordX = 0;
        protected float             _CoordY = 0;
        protected float             _CoordZ = 0;
        protected bool              _bTCSet = false;
        protected float             _TCU = 0;
        protected float             _TCV = 0;
        protected float             _TCW = 0;
        protected string            _Desc = string.Empty;
        protected bool              _bUse = false;
    }
}
