/*
 * A view-model node that holds an element's identity (ID and semantic type) and a settings flag,
 * taken either from raw values or from another IElementIdent. Writes to visibility and settings
 * take the owning view model's lock and raise change notifications after the lock is released.
 * Clear returns the node to the empty identity (-1, 0, 0), which is the same state a null ident
 * produces.
 */
using PDProxy;
using CommonViewModel;

namespace ProjectDesignViewModel
{
    public class ViewModel_NodeElement : ExtendedNotifyPropertyChanged, IElementIdent, IPreferedElementViewTyp
    {
        /// <summary>Parameter-group semantic types (PDProxy.ParamGroupTyp values) the inspector looks for.</summary>
        public enum SEMANTICTYP
        {
            /// <summary>
            /// Each member takes the numeric value of its ParamGroupTyp, so casting between the two
            /// enums keeps the value.
            /// </summary>
            SEM_PARAM_GROUP_IMAGE_WIDTH = (int)ParamGroupTyp.Image,
            SEM_PARAM_GROUP_CONNECTION_TYPE = (int)ParamGroupTyp.Image_Signal_Plug,
            SEM_PARAM_GROUP_NETWORK = (int)ParamGroupTyp.IP,
            SEM_PARAM_GROUP_SURFACE_TYPE = (int)ParamGroupTyp.Surface_Common
        }

        /// <summary>
        /// -1 marks a node with no element, as set by a null ident or by Clear.
        /// </summary>
        protected int _ID = -1;
        protected int _tSemantic;
        protected int _fSettings;
        protected ViewModel _ViewModel;

        public ViewModel_NodeElement(ViewModel viewModel, int id, int tSemantic, int fSettings, ExtendedNotifyPropertyChanged parent)
            : base(parent)
        {
            _ViewModel = viewModel;
            _ID = id;
            _tSemantic = tSemantic;
            // Goes through the property, so the view model must already be assigned, because a
            // nonzero flag locks on its LockObject. A flag of 0 equals the field's default, so it
            // skips both the lock and the notification.
            SettingsFlag = fSettings;
        }
        public ViewModel_NodeElement(ViewModel viewModel, IElementIdent ident, ExtendedNotifyPropertyChanged parent)
            : base(parent)
        {
            _ViewModel = viewModel;
            // A null ident yields the empty identity instead of throwing.
            if (ident == null)
            {
                _ID = -1;
                _tSemantic = 0;
                SettingsFlag = 0;
                return;
            }
            _ID = ident.ID;
            _tSemantic = ident.SemanticTyp;
            SettingsFlag = ident.SettingsFlag;
        }

        public int ID
        {
            get { return _ID; }
        }

        public int SemanticTyp
        {
            get { return _tSemantic; }
        }
        
        public ViewModel ViewModel
        {
            get { return _ViewModel; }
        }
        public override object LockObject
        {
            // Every node of one view model shares that view model's lock.
            get { return _ViewModel.LockObject; }
        }
        public override bool IsVisible
        {
            get { return _bVisible; }
            set
            {
                if (_bVisible != value)
                {
                    lock (LockObject)
                    {
                         _bVisible = value;
                    }
                    // Raised outside the lock, and only on a real change; IsShown then follows the
                    // new visibility.
                    OnPropertyChanged("IsVisible", true);
                    IsShown = _bVisible;
                }
            }
        }

        public virtual PreferedElementViewTyp PreferedElementView
        {
            get
            {
                return PreferedElementViewTyp.Unspecific;
            }
        }

        public virtual int SettingsFlag
        {
            get { return _fSettings; }
            set
            {
                if (_fSettings != value)
                {
                    lock (LockObject)
                    {
                        _fSettings = value;
                    }
                    OnPropertyChanged("SettingsFlag", true);
                }
            }
        }

        public override void Clear()
        {
            _ID = -1;
            _tSemantic = 0;
            // Set through the property so observers are notified of the reset flag before the base
            // state is cleared.
            SettingsFlag = 0;
            base.Clear();
        }
    }
}
