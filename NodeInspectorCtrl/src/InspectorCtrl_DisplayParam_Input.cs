/*
 * Shows an input signal's image width, height and connection type by picking those parameters out
 * of a list of parameter groups. OnApplyTemplate fills the plug type choices and binds
 * PGSrcList_In to the NodeElements of the first sub-node's own image signal input area. Setting
 * PGSrcList_In runs PGSrcList_In_PropertyChanged, which clears the old values, unhooks the old
 * list, passes every item of the new one through Update_Param_In and then hooks its change events.
 * Later edits to that list arrive in PGSrcList_In_CollectionChanged, which sends removed and added
 * items to Update_Param_In the same way.
 */
using ProjectDesignViewModel;
using CommonHelper_UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：显示参数
    /// </summary>
    public class InspectorCtrl_DisplayParam_Input : Control
    {
        #region Class Constructors
        static InspectorCtrl_DisplayParam_Input()
        {
            // No default is given here, so the constructor assigns each instance its own list,
            // which OnApplyTemplate then appends to.
            ImagePlugTypesProperty = DependencyProperty.Register("ImagePlugTypes", typeof(List<SimpleComboBoxElement>), typeof(InspectorCtrl_DisplayParam_Input),
                                                                    new FrameworkPropertyMetadata());

            // The three parameter properties default to ViewModel_NodeElement_Param.Empty, so the
            // template has a non-null parameter to bind to before any matching group arrives; the
            // update methods fall back to that same value.
            Param_ImgInWidthProperty = DependencyProperty.Register("Param_ImgInWidth", typeof(ViewModel_NodeElement_Param), typeof(InspectorCtrl_DisplayParam_Input),
                                                                    new FrameworkPropertyMetadata(ViewModel_NodeElement_Param.Empty));

            Param_ImgInHeightProperty = DependencyProperty.Register("Param_ImgInHeight", typeof(ViewModel_NodeElement_Param), typeof(InspectorCtrl_DisplayParam_Input),
                                                                    new FrameworkPropertyMetadata(ViewModel_NodeElement_Param.Empty));

            Param_ImgInPlugTypProperty = DependencyProperty.Register("Param_ImgInPlugTyp", typeof(ViewModel_NodeElement_Param), typeof(InspectorCtrl_DisplayParam_Input),
                                                                    new FrameworkPropertyMetadata(ViewModel_NodeElement_Param.Empty));

            // The changed callback registered here is where the list is read and its
            // CollectionChanged event hooked, so assigning or binding this property is what drives
            // the three parameter properties.
            PGSrcList_InProperty = DependencyProperty.Register("PGSrcList_In", typeof(IEnumerable), typeof(InspectorCtrl_DisplayParam_Input),
                                                                new FrameworkPropertyMetadata(PGSrcList_In_PropertyChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_DisplayParam_Input), new FrameworkPropertyMetadata(typeof(InspectorCtrl_DisplayParam_Input)));
        }

        public InspectorCtrl_DisplayParam_Input()
        {
            Focusable = false;  //  本身不会获得焦点

            ImagePlugTypes = new List<SimpleComboBoxElement>();
        }
        #endregion

        #region Properties
        public List<CommonHelper_UI.SimpleComboBoxElement> ImagePlugTypes
        {
            get { return (List<CommonHelper_UI.SimpleComboBoxElement>)GetValue(ImagePlugTypesProperty); }
            set { SetValue(ImagePlugTypesProperty, value); }
        }
        public IEnumerable PGSrcList_In
        {
            get { return (IEnumerable)GetValue(PGSrcList_InProperty); }
            set { SetValue(PGSrcList_InProperty, value); }
        }

        public ViewModel_NodeElement_Param Param_ImgInWidth
        {
            get { return (ViewModel_NodeElement_Param)GetValue(Param_ImgInWidthProperty); }
            set { SetValue(Param_ImgInWidthProperty, value); }
        }
        public ViewModel_NodeElement_Param Param_ImgInHeight
        {
            get { return (ViewModel_NodeElement_Param)GetValue(Param_ImgInHeightProperty); }
            set { SetValue(Param_ImgInHeightProperty, value); }
        }
        public ViewModel_NodeElement_Param Param_ImgInPlugTyp    //  接口类型
        {
            get { return (ViewModel_NodeElement_Param)GetValue(Param_ImgInPlugTypProperty); }
            set { SetValue(Param_ImgInPlugTypProperty, value); }
        }
        #endregion

        #region Methods Overwrite
        public override void OnApplyTemplate()
        {
            // Entries run from HDMI up to but not including Limit_Normal; each element's key is
            // the enum's integer and its text is the description at that same index, so the
            // description table needs an entry for every value in the range.
            for (int i = (int)PDProxy.SignalImagePlugTyp.HDMI; i < (int)PDProxy.SignalImagePlugTyp.Limit_Normal; ++i)
                ImagePlugTypes.Add(new SimpleComboBoxElement(i, PDProxy.SignalHlp.clSignalImagePlugTypDesc[i]));

            // Each step is checked: without a ViewModel_Node data context, an image signal input
            // area, a first sub-node that is a ViewModel_InterfaceNode, and that node's own area,
            // no binding is set and PGSrcList_In keeps its previous value.
            if (this.DataContext is ViewModel_Node vn)
            {
                ViewModel_NodeElement_Area area = vn.Area_Image_Signal_In;
                if (area != null && area.SubNodes.Count > 0 && area.SubNodes[0] is ViewModel_InterfaceNode iv)
                {
                    ViewModel_NodeElement_Area own_area = iv.Area_Image_Signal_In;
                    if (own_area != null)
                    {
                        // With own_area as Source the binding reads NodeElements from that area
                        // rather than from the data context; one-way means the control never
                        // writes the list back.
                        Binding b = new Binding("NodeElements") { Mode = BindingMode.OneWay, Source = own_area };
                        SetBinding(PGSrcList_InProperty, b);
                    }
                }
            }

            base.OnApplyTemplate();
            return;
        }
        #endregion

        #region Methods Private
        /// <summary>
        /// Non-groups are ignored. bAdd true copies the matching parameters in, bAdd false resets
        /// them to Empty. The two group kinds are tested separately, and a group of any other kind
        /// leaves all three properties unchanged.
        /// </summary>
        protected void Update_Param_In(object o, bool bAdd)
        {
            ViewModel_NodeElement_ParamGroup pg = o as ViewModel_NodeElement_ParamGroup;
            if (pg == null)
                return;

            int i_semanticTyp = pg.SemanticTyp;
            ViewModel_NodeElement_Param p;
            if (i_semanticTyp == (int)ViewModel_NodeElement.SEMANTICTYP.SEM_PARAM_GROUP_IMAGE_WIDTH)   //  图像宽度参数组
            {
                // For a width group the INT parameter becomes the width and the INT1 parameter the
                // height; a group lacking either sets that property to Empty instead of keeping
                // the old one.
                p = bAdd ? pg.GetParam_ByTyp((int)ViewModel_NodeElement_Param.ValueTyp.VALUETYPE_INT) : null;   //  设计分辨率横向
                this.Param_ImgInWidth = p ?? ViewModel_NodeElement_Param.Empty;

                p = bAdd ? pg.GetParam_ByTyp((int)ViewModel_NodeElement_Param.ValueTyp.VALUETYPE_INT1) : null; //  设计分辨率纵向
                this.Param_ImgInHeight = p ?? ViewModel_NodeElement_Param.Empty;
            }
            if (i_semanticTyp == (int)ViewModel_NodeElement.SEMANTICTYP.SEM_PARAM_GROUP_CONNECTION_TYPE)   //  接口连接类型参数组
            {
                p = bAdd ? pg.GetParam_ByTyp((int)ViewModel_NodeElement_Param.ValueTyp.VALUETYPE_INTENUM) : null;    //  接口类型
                this.Param_ImgInPlugTyp = p ?? ViewModel_NodeElement_Param.Empty;
            }
        }
        protected void Clear_Param_In()
        {
            this.Param_ImgInWidth = ViewModel_NodeElement_Param.Empty;
            this.Param_ImgInHeight = ViewModel_NodeElement_Param.Empty;
            this.Param_ImgInPlugTyp = ViewModel_NodeElement_Param.Empty;
        }
        #endregion
        #region Callbacks
        protected void PGSrcList_In_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Invoke runs the body synchronously on the control's own dispatcher thread, so a list
            // changed on another thread still sets the dependency properties on the thread that
            // owns them.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                if (args.Action == NotifyCollectionChangedAction.Reset)
                    this.Clear_Param_In();
                else
                {
                    // Old items are handled before new ones, so a Replace first resets the
                    // outgoing group's properties to Empty and the incoming group then fills them;
                    // the reverse order would leave Empty showing. Example: replacing one width
                    // group with another clears width and height, then sets the new group's INT
                    // and INT1 parameters.
                    if (args.OldItems != null)
                        foreach (object o in args.OldItems)
                            Update_Param_In(o, false);
                    if (args.NewItems != null)
                        foreach (object o in args.NewItems)
                            Update_Param_In(o, true);
                }
                return;
            }));
        }
        private static void PGSrcList_In_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            InspectorCtrl_DisplayParam_Input c = (InspectorCtrl_DisplayParam_Input)obj;
            // The previous list's values are cleared and its handler detached first, so it can no
            // longer change this control.
            if (args.OldValue != null)
            {
                c.Clear_Param_In();
                INotifyCollectionChanged obj_notify = args.OldValue as INotifyCollectionChanged;
                if (obj_notify != null)
                    obj_notify.CollectionChanged -= c.PGSrcList_In_CollectionChanged;
            }
            if (args.NewValue != null)
            {
                IEnumerable obj_enum = args.NewValue as IEnumerable;
                if (obj_enum != null)
                {
                    // Items already in the list raise no change events, so this scan, done before
                    // the handler is attached, is what picks them up.
                    foreach (object o in obj_enum)
                        c.Update_Param_In(o, true);
                }

                INotifyCollectionChanged obj_notify = args.NewValue as INotifyCollectionChanged;
                if (obj_notify != null)
                    obj_notify.CollectionChanged += c.PGSrcList_In_CollectionChanged;
            }
            return;
        }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty ImagePlugTypesProperty;

        public static readonly DependencyProperty Param_ImgInWidthProperty;
        public static readonly DependencyProperty Param_ImgInHeightProperty;
        public static readonly DependencyProperty Param_ImgInPlugTypProperty;
        public static readonly DependencyProperty PGSrcList_InProperty;
        #endregion
    }
}
