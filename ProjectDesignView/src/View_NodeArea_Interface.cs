/*
 * Shows one interface area of a node as a list of interface nodes in the template part named
 * OwnView_InterfaceNodes. The area can be an image, light or data signal input or output, the
 * network adapter, or the canvas. NodeAreaTyp chooses which area of the ViewModel_Node data
 * context is used. OnApplyTemplate copies that area's ID and semantic type, asks
 * SetNodesTransformation for an offset derived from the orientation and alignment properties, and
 * binds the list's ItemsSource to the area's SubNodes. In this class SetNodesTransformation is
 * called only from OnApplyTemplate, so the layout properties must hold their final values before
 * the template is applied.
 */
using ProjectDesignViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;


namespace ProjectDesignView
{
    public class View_NodeArea_Interface : Control
    {
        /// <summary>
        /// Set in OnApplyTemplate from the named template part. Any part that is missing or null
        /// stops the control with an exception.
        /// </summary>
        protected View_InterfaceNodes                           _View_InterfaceNodesListbox;
        /// <summary>
        /// Stays -1 until OnApplyTemplate finds a non-null area for the chosen NodeAreaTyp.
        /// </summary>
        protected int                                           _ID = -1;
        /// <summary>
        /// Copied from the chosen area together with _ID, and stays 0 when no area is found.
        /// </summary>
        protected int                                           _tSemantic;

        public int                                              ID => _ID;
        public int                                              SemanticTyp => _tSemantic;

        /// <summary>
        /// Values outside the valid range are coerced to Defect, which matches no case in
        /// OnApplyTemplate.
        /// </summary>
        public NodeAreaTyp                                      NodeAreaTyp
                                                                {
                                                                    get { return (NodeAreaTyp)GetValue(NodeAreaTypProperty); }
                                                                    set { SetValue(NodeAreaTypProperty, value); }
                                                                }
        /// <summary>
        /// Defaults to Vertical. Together with the alignment properties, it decides the direction
        /// of the 12-unit offset in SetNodesTransformation.
        /// </summary>
        public System.Windows.Controls.Orientation              ListOrientationTyp
                                                                {
                                                                    get { return (System.Windows.Controls.Orientation)GetValue(ListOrientationTypProperty); }
                                                                    set { SetValue(ListOrientationTypProperty, value); }
                                                                }
        /// <summary>
        /// Read only when the orientation is Vertical. Left gives a leftward offset and Right a
        /// rightward one.
        /// </summary>
        public HorizontalAlignment                              ListHorizontalAlignmentTyp
                                                                {
                                                                    get { return (HorizontalAlignment)GetValue(ListHorizontalAlignmentTypProperty); }
                                                                    set { SetValue(ListHorizontalAlignmentTypProperty, value); }
                                                                }
        /// <summary>
        /// Read only when the orientation is Horizontal. Top gives an upward offset and Bottom a
        /// downward one.
        /// </summary>
        public VerticalAlignment                                ListVerticalAlignmentTyp
                                                                {
                                                                    get { return (VerticalAlignment)GetValue(ListVerticalAlignmentTypProperty); }
                                                                    set { SetValue(ListVerticalAlignmentTypProperty, value); }
                                                                }
        /// <summary>
        /// Written only by SetNodesTransformation. It stays null when no case there applies.
        /// </summary>
        public Transform                                        NodesTransformation
                                                                {
                                                                    get { return (Transform)GetValue(NodesTransformationProperty); }
                                                                    set { SetValue(NodesTransformationProperty, value); }
                                                                }

        static View_NodeArea_Interface()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_NodeArea_Interface),
                new FrameworkPropertyMetadata(typeof(View_NodeArea_Interface)));
        }
        public View_NodeArea_Interface()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The part must be a View_InterfaceNodes. A missing part gives null and the exception
            // below, and a part of another type makes the cast throw.
            this._View_InterfaceNodesListbox = (View_InterfaceNodes)this.Template.FindName("OwnView_InterfaceNodes", this);
            if (this._View_InterfaceNodesListbox == null)
            { 
                throw new ApplicationException("Failed to find 'OwnView_InterfaceNodes' in the visual tree for 'View_NodeArea_Interface'."); 
            }

            ViewModel_Node viewModel_Node = this.DataContext as ViewModel_Node;
            // Without a ViewModel_Node data context at template time, nothing is bound and no item
            // template selector is set.
            if (this.DataContext is ViewModel_Node)
            {
                ViewModel_NodeElement_Area originArea;
                // Each signal and adapter case follows the same order: read the area, stop if it
                // is null, copy its ID and semantic type, set the offset, then bind ItemsSource.
                switch (this.NodeAreaTyp)
                {
                    case NodeAreaTyp.Image_Signal_In:
                        originArea = viewModel_Node.Area_Image_Signal_In;
                        // Returning here also skips the ItemTemplateSelector assignment after the
                        // switch.
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;

                        this.SetNodesTransformation();

                        // The path is resolved against this control's DataContext, so the list
                        // follows changes to the area's SubNodes collection rather than keeping a
                        // fixed copy.
                        Binding binding_Image_In = new Binding("Area_Image_Signal_In.SubNodes") { Mode = BindingMode.OneWay };
                        BindingOperations.SetBinding(this._View_InterfaceNodesListbox, ItemsControl.ItemsSourceProperty, binding_Image_In);

                        break;
                    case NodeAreaTyp.Image_Signal_Out:
                        originArea = viewModel_Node.Area_Image_Signal_Out;
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;

                        this.SetNodesTransformation();

                        Binding binding_Image_Out = new Binding("Area_Image_Signal_Out.SubNodes") { Mode = BindingMode.OneWay };
                        BindingOperations.SetBinding(this._View_InterfaceNodesListbox, ItemsControl.ItemsSourceProperty, binding_Image_Out);
                        break;
                    case NodeAreaTyp.Light_Signal_In:
                        originArea = viewModel_Node.Area_Light_Signal_In;
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;

                        this.SetNodesTransformation();

                        Binding binding_Light_In = new Binding("Area_Light_Signal_In.SubNodes") { Mode = BindingMode.OneWay };
                        BindingOperations.SetBinding(this._View_InterfaceNodesListbox, ItemsControl.ItemsSourceProperty, binding_Light_In);

                        break;
                    case NodeAreaTyp.Light_Signal_Out:
                        originArea = viewModel_Node.Area_Light_Signal_Out;
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;

                        this.SetNodesTransformation();

                        Binding binding_Light_Out = new Binding("Area_Light_Signal_Out.SubNodes") { Mode = BindingMode.OneWay };
                        BindingOperations.SetBinding(this._View_InterfaceNodesListbox, ItemsControl.ItemsSourceProperty, binding_Light_Out);
                        break;
                    case NodeAreaTyp.Data_Signal_In:
                        originArea = viewModel_Node.Area_Data_Signal_In;
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;

                        this.SetNodesTransformation();

                        Binding binding_Data_In = new Binding("Area_Data_Signal_In.SubNodes") { Mode = BindingMode.OneWay };
                        BindingOperations.SetBinding(this._View_InterfaceNodesListbox, ItemsControl.ItemsSourceProperty, binding_Data_In);

                        break;
                    case NodeAreaTyp.Data_Signal_Out:
                        originArea = viewModel_Node.Area_Data_Signal_Out;
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;

                        this.SetNodesTransformation();

                        Binding binding_Data_Out = new Binding("Area_Data_Signal_Out.SubNodes") { Mode = BindingMode.OneWay };
                        BindingOperations.SetBinding(this._View_InterfaceNodesListbox, ItemsControl.ItemsSourceProperty, binding_Data_Out);
                        break;
                    case NodeAreaTyp.NetworkAdapter:
                        originArea = viewModel_Node.Area_NetworkAdapter;
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;

                        this.SetNodesTransformation();

                        Binding binding_Network = new Binding("Area_NetworkAdapter.SubNodes") { Mode = BindingMode.OneWay };
                        BindingOperations.SetBinding(this._View_InterfaceNodesListbox, ItemsControl.ItemsSourceProperty, binding_Network);

                        break;
                    // The canvas area records only its ID and semantic type. Its list gets no
                    // ItemsSource binding and no offset.
                    case NodeAreaTyp.Canvas:
                        originArea = viewModel_Node.Area_Canvas;
                        if (originArea == null)
                        {
                            return;
                        }
                        this._ID = originArea.ID;
                        this._tSemantic = originArea.SemanticTyp;
                        break;
                    // Reached for Defect, including any value that coercion turned into Defect.
                    // The list is left unbound, but it still gets the template selector.
                    default:
                        break;
                }
                // Set after the switch, so it applies for every case that did not return early.
                this._View_InterfaceNodesListbox.ItemTemplateSelector = new DataTemplateSelector_NodeInterface();
            }
        }

        /// <summary>
        /// Coercion callback for NodeAreaTyp that keeps the value strictly between Defect and
        /// Undef.
        /// </summary>
        private static object OnNodeAreaTypPropCoerce(DependencyObject obj, object baseValue)
        {
            NodeAreaTyp tNodeAreaTyp = (NodeAreaTyp)baseValue;
            // Both bounds are excluded. Defect stays Defect, Undef becomes Defect, and any value
            // between them passes through unchanged.
            if (tNodeAreaTyp <= NodeAreaTyp.Defect || tNodeAreaTyp >= NodeAreaTyp.Undef)
            { return NodeAreaTyp.Defect; }
            return baseValue;
        }
        /// <summary>
        /// Chooses a 12-unit shift that moves the nodes toward the aligned edge. With the defaults
        /// (Vertical and Left), the result is TranslateTransform(-12, 0), a shift to the left.
        /// </summary>
        protected void SetNodesTransformation()
        {
            // In a horizontal list the shift is vertical. In WPF positive Y points down, so Bottom
            // gives +12 and Top gives -12.
            if (this.ListOrientationTyp == System.Windows.Controls.Orientation.Horizontal)
            {
                if (this.ListVerticalAlignmentTyp == VerticalAlignment.Bottom)
                {
                    this.NodesTransformation = new TranslateTransform(0.0d, 12.0d);
                }
                else if (this.ListVerticalAlignmentTyp == VerticalAlignment.Top)
                {
                    this.NodesTransformation = new TranslateTransform(0.0d, -12.0d);
                }
            }
            else
            {
                // In a vertical list the shift is horizontal. Center or Stretch matches neither
                // branch and leaves the current value in place.
                if (this.ListHorizontalAlignmentTyp == HorizontalAlignment.Left)
                {
                    this.NodesTransformation = new TranslateTransform(-12.0d, 0.0d);
                }
                else if (this.ListHorizontalAlignmentTyp == HorizontalAlignment.Right)
                {
                    this.NodesTransformation = new TranslateTransform(12.0d, 0.0d);
                }
            }
        }

        /// <summary>
        /// The default Defect is also the value that the coercion callback falls back to.
        /// </summary>
        public static readonly DependencyProperty NodeAreaTypProperty =
               DependencyProperty.Register("NodeAreaTyp", typeof(NodeAreaTyp), typeof(View_NodeArea_Interface),
               new FrameworkPropertyMetadata(NodeAreaTyp.Defect, null, OnNodeAreaTypPropCoerce));
        /// <summary>
        /// The four layout properties have no change callbacks, so a later change does not
        /// recompute NodesTransformation.
        /// </summary>
        public static readonly DependencyProperty ListOrientationTypProperty =
               DependencyProperty.Register("ListOrientationTyp", typeof(System.Windows.Controls.Orientation), typeof(View_NodeArea_Interface),
               new FrameworkPropertyMetadata(System.Windows.Controls.Orientation.Vertical));
        public static readonly DependencyProperty ListHorizontalAlignmentTypProperty =
               DependencyProperty.Register("ListHorizontalAlignmentTyp", typeof(HorizontalAlignment), typeof(View_NodeArea_Interface),
               new FrameworkPropertyMetadata(HorizontalAlignment.Left));
        public static readonly DependencyProperty ListVerticalAlignmentTypProperty =
                DependencyProperty.Register("ListVerticalAlignmentTyp", typeof(VerticalAlignment), typeof(View_NodeArea_Interface), 
                new FrameworkPropertyMetadata(VerticalAlignment.Top));
        /// <summary>
        /// No default value is given, so the property is null until SetNodesTransformation
        /// assigns it.
        /// </summary>
        public static readonly DependencyProperty NodesTransformationProperty =
                DependencyProperty.Register("NodesTransformation", typeof(Transform), typeof(View_NodeArea_Interface));
    }
}
