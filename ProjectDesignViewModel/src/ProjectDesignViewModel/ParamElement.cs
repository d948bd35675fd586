/*
 * Holds one parameter: its ID, semantic type, settings flag, value range, value text and value
 * type, and reports changes through three events. A change to the settings flag or to any part of
 * the range raises SettingsChanged, and a change to the value or its type raises ValueChanged.
 * Subscribe connects a parameter group to Destroyed and a parameter node to the other two events.
 * Clear raises Destroyed and then drops every handler, and HasNoSubscriptions lets an owner check
 * whether any listener is left.
 */
using CommonViewModel;
using PDProxy;

namespace ProjectDesignViewModel
{
    // Corresponds to PDProxy.PD_ParamValueStr
    public class ParamElement : IElementIdent
    {
        public event ParamElement_Destroyed_EventHandler          Destroyed;
        public event ParamElement_ValueChanged_EventHandler       ValueChanged;
        public event ParamElement_SettingsChanged_EventHandler    SettingsChanged;

        #region client accessible

        public int ID
        {
            get
            {
                return _ID;
            }
        }

        public int SemanticTyp
        {
            get
            {
                return _tSemantic;
            }
        }

        /// <summary>
        /// Each setter here compares with the stored value first, so assigning an equal value
        /// raises no event.
        /// </summary>
        public int SettingsFlag
        {
            get
            {
                return _fSettings;
            }
            set
            {
                if (_fSettings != value)
                {
                    _fSettings = value;
                    SettingsChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Each bound writes into _ValueRangeI and raises its own SettingsChanged, so changing Min
        /// and Max separately fires twice.
        /// </summary>
        public string ValueMin
        {
            get
            {
                return _ValueRangeI.Min;
            }
            set
            {
                if (_ValueRangeI.Min != value)
                {
                    _ValueRangeI.Min = value;
                    SettingsChanged?.Invoke(this);
                }
            }
        }

        public string ValueMax
        {
            get
            {
                return _ValueRangeI.Max;
            }
            set
            {
                if (_ValueRangeI.Max != value)
                {
                    _ValueRangeI.Max = value;
                    SettingsChanged?.Invoke(this);
                }
            }
        }

        public string ValueFirst
        {
            get
            {
                return _ValueRangeI.First;
            }
            set
            {
                if (_ValueRangeI.First != value)
                {
                    _ValueRangeI.First = value;
                    SettingsChanged?.Invoke(this);
                }
            }
        }

        public string ValueLast
        {
            get
            {
                return _ValueRangeI.Last;
            }
            set
            {
                if (_ValueRangeI.Last != value)
                {
                    _ValueRangeI.Last = value;
                    SettingsChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Replacing the whole range fires SettingsChanged once, however many of its parts differ;
        /// the comparison uses the range type's != operator.
        /// </summary>
        public CommonValue_RangeInfo ValueRangeInfo
        {
            get
            {
                return _ValueRangeI;
            }
            set
            {
                if (_ValueRangeI != value)
                {
                    _ValueRangeI = value;
                    SettingsChanged?.Invoke(this);
                }
            }
        }

        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    ValueChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// A type change raises ValueChanged, not SettingsChanged, so value handlers also see type
        /// changes.
        /// </summary>
        public ParamValTyp ValueTyp
        {
            get
            {
                return _tValue;
            }
            set
            {
                if (_tValue != value)
                {
                    _tValue = value;
                    ValueChanged?.Invoke(this);
                }
            }
        }

        #endregion // client accessible

        /// <summary>
        /// Leaves the settings flag at 0, the value empty and the range Empty.
        /// </summary>
        public ParamElement(int id, int tSemantic)
        {
            _ID = id;
            _tSemantic = tSemantic;
        }

        /// <summary>
        /// Copies ID, semantic type, settings, value type and value; the range is not taken from
        /// paramVal and stays Empty.
        /// </summary>
        public ParamElement(PD_ParamValueStr paramVal)
        {
            _ID = paramVal.ID;
            _tSemantic = paramVal.SemanticTyp;
            _fSettings = paramVal.SettingsFlag;
            _tValue = paramVal.ParamValTyp;
            _Value = paramVal.Value;
        }

        #region administration

        /// <summary>
        /// Destroyed is raised before the handlers are cleared so the group can still react;
        /// afterwards HasNoSubscriptions returns true.
        /// </summary>
        public void Clear()
        {
            Destroyed?.Invoke(this);

            Destroyed = null;
            ValueChanged = null;
            SettingsChanged = null;
        }

        /// <summary>
        /// Both arguments must be non-null, otherwise nothing is wired and false is returned.
        /// Calling it twice with the same pair adds every handler twice.
        /// </summary>
        public bool Subscribe(ViewModel_NodeElement_ParamGroup paramGroup, ViewModel_NodeElement_Param param)
        {
            if (paramGroup != null && param != null)
            {
                this.Destroyed      += new ParamElement_Destroyed_EventHandler(paramGroup.OnParamElement_Destroyed);
                this.ValueChanged   += new ParamElement_ValueChanged_EventHandler(param.OnParamElement_ValueChanged);
                this.SettingsChanged+= new ParamElement_SettingsChanged_EventHandler(param.OnParamElement_SettingsChanged);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Each argument is handled on its own, so a null group still lets the param's handlers be
        /// removed. A new delegate on the same target and method matches the registered one, so
        /// removal works.
        /// </summary>
        public void Unsubscribe(ViewModel_NodeElement_ParamGroup paramGroup, ViewModel_NodeElement_Param param)
        {
            if(paramGroup != null)
            {
                this.Destroyed -= new ParamElement_Destroyed_EventHandler(paramGroup.OnParamElement_Destroyed);
            }
            if (param != null)
            {
                this.ValueChanged -= new ParamElement_ValueChanged_EventHandler(param.OnParamElement_ValueChanged);
                this.SettingsChanged -= new ParamElement_SettingsChanged_EventHandler(param.OnParamElement_SettingsChanged);
            }
        }

        /// <summary>
        /// True only when all three events have no handlers.
        /// </summary>
        public bool HasNoSubscriptions()
        {
            return Destroyed == null &&
                   ValueChanged == null &&
                   SettingsChanged == null;
        }

        #endregion // administration

        /// <summary>
        /// -1 marks an element created without a real ID.
        /// </summary>
        protected int                   _ID = -1;

        protected int                   _tSemantic = 0;
        protected int                   _fSettings = 0;

        protected ParamValTyp           _tValue;
        protected string                _Value = string.Empty;

        protected CommonValue_RangeInfo _ValueRangeI = CommonValue_RangeInfo.Empty;
    }
}
