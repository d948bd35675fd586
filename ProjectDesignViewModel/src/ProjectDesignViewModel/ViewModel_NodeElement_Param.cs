using PDProxy;

namespace ProjectDesignViewModel
{
    /// <summary>
    /// One parameter of a group (SemanticTyp is its ParamTyp). Value is the engine's value text, fed by its
    /// ParamElement; setting it writes the new text to the engine, whose Param_Changed brings it back.
    /// </summary>
    public class ViewModel_NodeElement_Param : ViewModel_NodeElement
    {
        /// <summary>Parameter types (PDProxy.ParamTyp values) the inspector looks for.</summary>
        public enum ValueTyp
        {
            VALUETYPE_INT = (int)ParamTyp.Px_Width,
            VALUETYPE_INT1 = (int)ParamTyp.Px_Height,
            VALUETYPE_INTENUM = (int)ParamTyp.Image_Signal_Plug,
            VALUETYPE_ADDRESSSTRING = (int)ParamTyp.Ip_Address,
            VALUETYPE_INTENUM1 = (int)ParamTyp.Surface_Typ,
            VALUETYPE_INTENUM10 = (int)ParamTyp.Switch_Calc_Blend
        }

        /// <summary>Placeholder for "no parameter": no view model and no engine parameter behind it.</summary>
        public static readonly ViewModel_NodeElement_Param Empty = new ViewModel_NodeElement_Param(null, new ParamElement(-1, 0), null);

        public ViewModel_NodeElement_Param(ViewModel viewModel, ParamElement elem, ViewModel_NodeElement_ParamGroup parent)
            : base(viewModel, elem, parent)
        {
            _Elem = elem;
            _Elem.Subscribe(parent, this);
        }

        /// <summary>The parameter's data as the engine last reported it.</summary>
        public ParamElement ParamElement
        {
            get { return _Elem; }
        }
        /// <summary>The value text; set writes it to the engine (a refused value is shown as before again).</summary>
        public string Value
        {
            get { return _Elem.Value; }
            set
            {
                if (value != _Elem.Value)
                {
                    if (!(_ViewModel?.SetRequest_ParamValue(this, value) ?? false))
                    {
                        OnPropertyChanged("Value", true);
                    }
                }
            }
        }
        /// <summary>The node (or interface node) the parameter belongs to.</summary>
        public ViewModel_Node Node
        {
            get { return Parent?.Parent?.Parent as ViewModel_Node; }
        }

        public void OnParamElement_ValueChanged(ParamElement e)
        {
            OnPropertyChanged("Value", true);
            Node?.OnParamValueChanged(this);
        }
        public void OnParamElement_SettingsChanged(ParamElement e)
        {
            SettingsFlag = e.SettingsFlag;
        }

        private readonly ParamElement _Elem;
    }
}
