/*
 * Shows a projection surface's type and blend parameters and swaps in a panel specific to the
 * surface type. The constructor creates one panel per surface type in _lSurfaceCtrls, and
 * OnApplyTemplate fills the surface type and cull mode choice lists. Setting PGSrcList_Surface
 * passes the group list through Update_Param_Surface and hooks its changes, which set
 * Param_SurfaceTyp, Param_CalcBlend and SpecialParamCtrl. Setting Param_SurfaceTyp moves a
 * PropertyChanged handler onto the new parameter, so a later edit of its Value also swaps the
 * panel.
 */
using ProjectDesignViewModel;
using CommonHelper_UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：环幕参数
    /// </summary>
    public class InspectorCtrl_SurfaceParam : InspectorCtrl_Base
    {
        #region Class Constructors
        static InspectorCtrl_SurfaceParam()
        {
            // The metadata receives the static Param_SurfaceTyp_PropertyChanged overload, the one
            // matching the dependency property callback signature; the instance method of the same
            // name is the handler that overload attaches to the parameter.
            Param_SurfaceTypProperty = DependencyProperty.Register("Param_SurfaceTyp", typeof(ViewModel_NodeElement_Param), typeof(InspectorCtrl_SurfaceParam),
                                                                    new FrameworkPropertyMetadata(Param_SurfaceTyp_PropertyChanged));

            // No callback here; within this class Param_CalcBlend is set by Update_Param_Surface
            // and Clear_Param_Surface.
            Param_CalcBlendProperty = DependencyProperty.Register("Param_CalcBlend", typeof(ViewModel_NodeElement_Param), typeof(InspectorCtrl_SurfaceParam),
                                                                    new FrameworkPropertyMetadata());

            PGSrcList_SurfaceProperty = DependencyProperty.Register("PGSrcList_Surface", typeof(IEnumerable), typeof(InspectorCtrl_SurfaceParam),
                                                                    new FrameworkPropertyMetadata(PGSrcList_Surface_PropertyChanged));

            SurfaceTypesProperty = DependencyProperty.Register("SurfaceTypes", typeof(List<SimpleComboBoxElement>), typeof(InspectorCtrl_SurfaceParam),
                                                                new FrameworkPropertyMetadata());

            CullModeTypesProperty = DependencyProperty.Register("CullModeTypes", typeof(List<SimpleComboBoxElement>), typeof(InspectorCtrl_SurfaceParam),
                                                                new FrameworkPropertyMetadata());

            // Holds one of the panels from _lSurfaceCtrls, or null when the current surface type
            // has none.
            SpecialParamCtrlProperty = DependencyProperty.Register("SpecialParamCtrl", typeof(Control), typeof(InspectorCtrl_SurfaceParam), new FrameworkPropertyMetadata());

            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_SurfaceParam), new FrameworkPropertyMetadata(typeof(InspectorCtrl_SurfaceParam)));
        }

        /// <summary>
        /// Builds the per-instance lookup from surface type value to its panel; each panel is
        /// created once here and reused whenever that type is selected again, and Dictionary.Add
        /// throws if two keys are equal.
        /// </summary>
        public InspectorCtrl_SurfaceParam()
        {
            Focusable = false;  //  本身不会获得焦点

            // Each instance gets its own lists here because the registrations give no default;
            // OnApplyTemplate later replaces them with filled lists.
            SurfaceTypes = new List<SimpleComboBoxElement>();
            CullModeTypes = new List<SimpleComboBoxElement>();

            //  特定环幕类型参数控件
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_ARBITRARY, new InspectorCtrl_SurfaceParam_Arbitrary());
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_PANORAMA, new InspectorCtrl_SurfaceParam_Panadome());
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DOME, new InspectorCtrl_SurfaceParam_Dome());
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DOME_EQUIRECTANGULAR, new InspectorCtrl_SurfaceParam_Dome_Equirectangular());
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_ROUNDCAVE, new InspectorCtrl_SurfaceParam_RoundCave());
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_PLANAR, new InspectorCtrl_SurfaceParam_Planar());
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DISC, new InspectorCtrl_SurfaceParam_Disc());
            this._lSurfaceCtrls.Add((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_CONE, new InspectorCtrl_SurfaceParam_Cone());
        }
        #endregion

        #region Properties
        public IEnumerable PGSrcList_Surface
        {
            get { return (IEnumerable)GetValue(PGSrcList_SurfaceProperty); }
            set { SetValue(PGSrcList_SurfaceProperty, value); }
        }
        public ViewModel_NodeElement_Param Param_SurfaceTyp
        {
            get { return (ViewModel_NodeElement_Param)GetValue(Param_SurfaceTypProperty); }
            set { SetValue(Param_SurfaceTypProperty, value); }
        }
        public ViewModel_NodeElement_Param Param_CalcBlend  //  混合参数
        {
            get { return (ViewModel_NodeElement_Param)GetValue(Param_CalcBlendProperty); }
            set { SetValue(Param_CalcBlendProperty, value); }
        }

        public List<CommonHelper_UI.SimpleComboBoxElement> SurfaceTypes
        {
            get { return (List<CommonHelper_UI.SimpleComboBoxElement>)GetValue(SurfaceTypesProperty); }
            set { SetValue(SurfaceTypesProperty, value); }
        }
        public List<CommonHelper_UI.SimpleComboBoxElement> CullModeTypes
        {
            get { return (List<CommonHelper_UI.SimpleComboBoxElement>)GetValue(CullModeTypesProperty); }
            set { SetValue(CullModeTypesProperty, value); }
        }
        public Control SpecialParamCtrl
        {
            get { return (Control)GetValue(SpecialParamCtrlProperty); }
            set { SetValue(SpecialParamCtrlProperty, value); }
        }
        #endregion

        #region Methods Overwrite
        public override void OnApplyTemplate()
        {
            List<CommonHelper_UI.SimpleComboBoxElement> ls_temp;

            // The list follows a fixed display order, not enum order; each element pairs the
            // type's integer value with the description at that index in clSurfaceTypDesc, and
            // that same value is the key used in _lSurfaceCtrls.
            ls_temp = new List<SimpleComboBoxElement>();
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_PLANAR, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_PLANAR]));
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_ROUNDCAVE, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_ROUNDCAVE]));
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DOME, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DOME]));
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DOME_EQUIRECTANGULAR, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DOME_EQUIRECTANGULAR]));
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_PANORAMA, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_PANORAMA]));
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DISC, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_DISC]));
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_CONE, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_CONE]));
            ls_temp.Add(new SimpleComboBoxElement((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_ARBITRARY, PDProxy.SurfaceHlp.clSurfaceTypDesc[(int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_SURFACE_TYP_ARBITRARY]));
            // A new list is assigned rather than filling the old one, so the property value
            // changes and anything bound to it is notified.
            this.SurfaceTypes = ls_temp;

            ls_temp = new List<SimpleComboBoxElement>();
            // Cull modes run from 0 up to but not including Undef, each keyed by its integer with
            // the description at the same index.
            for (int i = 0; i < (int)PDProxy.CullModeTyp.Undef; ++i)
                ls_temp.Add(new SimpleComboBoxElement(i, PDProxy.SurfaceHlp.clCullModeDesc[i]));
            this.CullModeTypes = ls_temp;

            base.OnApplyTemplate();
            return;
        }
        #endregion

        #region Methods Private
        /// <summary>
        /// Only surface type groups are handled. With bAdd false both lookups are skipped, so
        /// removing a group resets type and blend to Empty and hides the special panel.
        /// </summary>
        protected void Update_Param_Surface(object o, bool bAdd) 
        {
            ViewModel_NodeElement_ParamGroup pg = o as ViewModel_NodeElement_ParamGroup;
            if (pg == null)
                return;

            if (pg.SemanticTyp == (int)ViewModel_NodeElement.SEMANTICTYP.SEM_PARAM_GROUP_SURFACE_TYPE)
            {
                ViewModel_NodeElement_Param p;

                // The INTENUM1 parameter carries the surface type; when bAdd is false or the group
                // lacks it, the else branch clears both the type and the panel.
                p = bAdd ? pg.GetParam_ByTyp((int)ViewModel_NodeElement_Param.ValueTyp.VALUETYPE_INTENUM1) : null;
                if (p != null)
                {
                    // Assigning here also runs the static callback, which moves the Value handler
                    // from the previous parameter to this one. Example: a Value of "3" parses to
                    // 3; if 3 is a key in _lSurfaceCtrls that panel becomes SpecialParamCtrl,
                    // otherwise it is null.
                    this.Param_SurfaceTyp = p;
                    Control c;
                    // Value must hold an integer in CommonHlp.cDefaultNumberFormat. A null or empty
                    // Value, or a type with no entry in _lSurfaceCtrls, gives null, so no special panel shows.
                    this.SpecialParamCtrl = !string.IsNullOrEmpty(p.Value) && this._lSurfaceCtrls.TryGetValue(int.Parse(p.Value, CommonHlp.cDefaultNumberFormat), out c) ? c : null;
                }
                else
                {
                    this.Param_SurfaceTyp = ViewModel_NodeElement_Param.Empty;
                    this.SpecialParamCtrl = null;
                }

                // The INTENUM10 parameter is looked up independently, so a group can supply the
                // surface type without it and Param_CalcBlend then falls back to Empty.
                p = bAdd ? pg.GetParam_ByTyp((int)ViewModel_NodeElement_Param.ValueTyp.VALUETYPE_INTENUM10) : null;
                this.Param_CalcBlend = p ?? ViewModel_NodeElement_Param.Empty;
            }
        }
        /// <summary>
        /// Resets everything surface groups set; called on Reset and when the source list is
        /// replaced. Setting Param_SurfaceTyp to Empty also detaches the Value handler from the
        /// previous parameter.
        /// </summary>
        protected void Clear_Param_Surface()
        {
            this.Param_SurfaceTyp = ViewModel_NodeElement_Param.Empty;
            this.Param_CalcBlend = ViewModel_NodeElement_Param.Empty;
            this.SpecialParamCtrl = null;
        }
        #endregion
        #region Callbacks
        protected void PGSrcList_Surface_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Invoke runs synchronously on the control's dispatcher thread, so collection changes
            // from another thread still set the dependency properties on the owning thread.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                if (args.Action == NotifyCollectionChangedAction.Reset)
                    this.Clear_Param_Surface();
                else
                {
                    // Removals go first so that a Replace clears the outgoing group's values
                    // before the incoming group sets its own; the reverse order would end with
                    // Empty.
                    if (args.OldItems != null)
                        foreach (object o in args.OldItems)
                            Update_Param_Surface(o, false);
                    if (args.NewItems != null)
                        foreach (object o in args.NewItems)
                            Update_Param_Surface(o, true);
                }
                return;
            }));
        }
        /// <summary>
        /// Handler on the current surface type parameter, run on the control's dispatcher thread.
        /// It reacts only to Value changes, parsing the new text with the same format as
        /// Update_Param_Surface; a null or empty Value, or a number with no panel, gives null.
        /// </summary>
        protected void Param_SurfaceTyp_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                if (args.PropertyName == "Value")
                {
                    ViewModel_NodeElement_Param p = sender as ViewModel_NodeElement_Param;
                    if (p != null && !string.IsNullOrEmpty(p.Value))
                    {
                        Control c;
                        this.SpecialParamCtrl = this._lSurfaceCtrls.TryGetValue(int.Parse(p.Value, CommonHlp.cDefaultNumberFormat), out c) ? c : null;
                    }
                    else
                        this.SpecialParamCtrl = null;
                }
                return;
            }));
        }
        private static void PGSrcList_Surface_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            InspectorCtrl_SurfaceParam c = (InspectorCtrl_SurfaceParam)obj;
            // The old list's values are cleared and its handler detached first, so no earlier
            // group stays shown and the old list stops driving this control.
            if (args.OldValue != null)
            {
                c.Clear_Param_Surface();
                INotifyCollectionChanged obj_notify = args.OldValue as INotifyCollectionChanged;
                if (obj_notify != null)
                    obj_notify.CollectionChanged -= c.PGSrcList_Surface_CollectionChanged;
            }
            if (args.NewValue != null)
            {
                IEnumerable obj_enum = args.NewValue as IEnumerable;
                if (obj_enum != null)
                {
                    // Items already present raise no change events, so they are applied here
                    // before the handler is attached.
                    foreach (object o in obj_enum)
                        c.Update_Param_Surface(o, true);
                }

                INotifyCollectionChanged obj_notify = args.NewValue as INotifyCollectionChanged;
                if (obj_notify != null)
                    obj_notify.CollectionChanged += c.PGSrcList_Surface_CollectionChanged;
            }
            return;
        }
        /// <summary>
        /// Keeps one watched parameter: the handler leaves the old value and joins the new one, so
        /// Value edits on a replaced parameter no longer swap the panel. Values not implementing
        /// INotifyPropertyChanged are skipped.
        /// </summary>
        private static void Param_SurfaceTyp_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            InspectorCtrl_SurfaceParam c = (InspectorCtrl_SurfaceParam)obj;
            if (args.OldValue != null)
            {
                INotifyPropertyChanged obj_notify = args.OldValue as INotifyPropertyChanged;
                if (obj_notify != null)
                    obj_notify.PropertyChanged -= c.Param_SurfaceTyp_PropertyChanged;
            }
            if (args.NewValue != null)
            {
                INotifyPropertyChanged obj_notify = args.NewValue as INotifyPropertyChanged;
                if (obj_notify != null)
                    obj_notify.PropertyChanged += c.Param_SurfaceTyp_PropertyChanged;
            }
            return;
        }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty Param_SurfaceTypProperty;
        public static readonly DependencyProperty Param_CalcBlendProperty;
        public static readonly DependencyProperty PGSrcList_SurfaceProperty;

        public static readonly DependencyProperty SurfaceTypesProperty;
        public static readonly DependencyProperty CullModeTypesProperty;

        public static readonly DependencyProperty SpecialParamCtrlProperty;
        #endregion

        #region Fileds
        /// <summary>
        /// Filled in the constructor and only read afterwards; its values, or null, are what this
        /// class assigns to SpecialParamCtrl.
        /// </summary>
        protected readonly Dictionary<int, Control> _lSurfaceCtrls = new Dictionary<int, Control>();  //  特定环幕类型控制
        #endregion
    }
}
