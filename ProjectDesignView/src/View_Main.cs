/*
 * Ties the design surface's template parts to the view model. OnApplyTemplate finds the node list
 * and the transfer node list, then hooks node additions so the selection can be cleared. After
 * every layout pass, OnLayoutUpdated walks the transfer nodes and places each line between the
 * on-screen centres of its two interface nodes. It finds those centres by searching the owner
 * node's visual tree for the interface's item container. Node creation from the context menu is
 * passed to the view model as a request.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ProjectDesignViewModel;

namespace ProjectDesignView
{
    /// <summary>
    /// The design surface (DataContext the design ViewModel): its nodes in the template part "OwnView_Nodes" and its
    /// transfer nodes, as View_TransferNodes, in the part "OwnView_TransferNodes"; the template draws both with the
    /// view model's scale and offset. Each transfer node's line ("OwnLine" of its template) joins the centres of
    /// the two interface nodes it links.
    /// </summary>
    public class View_Main : Control
    {
        /// <summary>
        /// Set in OnApplyTemplate together with _View_TransferNodes; both stay null until the
        /// template is applied.
        /// </summary>
        private View_Nodes _View_Nodes;
        private ItemsControl _View_TransferNodes;
        private bool _bUnselectAllOnNewNode;
        private readonly CommonViewModel.DelegateCommand_OneParam<Object> _Cmd_ContextMenu_Node_Create_Common;

        static View_Main()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_Main),
                new FrameworkPropertyMetadata(typeof(View_Main)));
        }
        public View_Main()
        {
            _Cmd_ContextMenu_Node_Create_Common = new CommonViewModel.DelegateCommand_OneParam<Object>(this.Node_Create_Common);
            this.LayoutUpdated += this.OnLayoutUpdated;
        }

        /// <summary>Creates a node of the kind its parameter names ("Computer", "Projector", ...).</summary>
        public System.Windows.Input.ICommand Cmd_ContextMenu_Node_Create_Common => _Cmd_ContextMenu_Node_Create_Common;
        /// <summary>While set, a node added to the design clears the node selection.</summary>
        public bool UnselectAllOnNewNode
        {
            get { return _bUnselectAllOnNewNode; }
            set { _bUnselectAllOnNewNode = value; }
        }
        /// <summary>
        /// 0 before the template is applied.
        /// </summary>
        public int SelectedNodesCount => _View_Nodes?.SelectedItems.Count ?? 0;

        /// <summary>Bounds of all (or only the selected) nodes in design units; Rect.Empty when there is none.</summary>
        public Rect GetNodeBound(bool bSelectedOnly)
        {
            // Rect.Empty unions into the first real rect. For example, nodes at (0,0,100×50) and
            // (200,100,80×40) give (0,0,280×140).
            Rect rBound = Rect.Empty;
            if (_View_Nodes == null)
            {
                return rBound;
            }
            foreach (object tNode in _View_Nodes.Items)
            {
                View_Node tView = _View_Nodes.GetAssociated_ViewNode(tNode);
                if (tView != null && (!bSelectedOnly || tView.IsSelected))
                {
                    rBound.Union(new Rect(Canvas.GetLeft(tView), Canvas.GetTop(tView), tView.ActualWidth, tView.ActualHeight));
                }
            }
            return rBound;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _View_Nodes = (View_Nodes)this.Template.FindName("OwnView_Nodes", this);
            _View_TransferNodes = (ItemsControl)this.Template.FindName("OwnView_TransferNodes", this);
            // Both parts are required; a template lacking either fails at once rather than later
            // during layout.
            if (_View_Nodes == null || _View_TransferNodes == null)
            {
                throw new ApplicationException("Failed to find 'OwnView_Nodes' or 'OwnView_TransferNodes' in the visual tree for 'View_Main'.");
            }
            // Gives the node list a back reference to this surface.
            _View_Nodes.View_Main = this;
            ((INotifyCollectionChanged)_View_Nodes.Items).CollectionChanged += this.OnNodes_CollectionChanged;
        }

        private void OnNodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Only additions count; removals, moves and resets leave the selection as it is.
            if (_bUnselectAllOnNewNode && args.Action == NotifyCollectionChangedAction.Add)
            {
                _View_Nodes.UnselectAll();
            }
        }

        private void Node_Create_Common(Object param)
        {
            ViewModel viewModel = this.DataContext as ViewModel;
            // A non-string parameter or a missing view model does nothing.
            if (viewModel != null && param is string sKind)
            {
                viewModel.SetRequest_Node_Create(sKind);
            }
        }

        /// <summary>
        /// Runs after every layout pass, so lines follow nodes as they move or resize. Items whose
        /// container, template line or transfer view model is not yet available are skipped until a
        /// later pass.
        /// </summary>
        private void OnLayoutUpdated(object sender, EventArgs args)
        {
            if (_View_TransferNodes == null)
            {
                return;
            }
            for (int vIdx = 0; vIdx < _View_TransferNodes.Items.Count; vIdx++)
            {
                View_TransferNode tTransfer = CommonHelper_UI.VisualElementsHelper.FindVisualChild<View_TransferNode>(
                    _View_TransferNodes.ItemContainerGenerator.ContainerFromIndex(vIdx));
                Line tLine = tTransfer?.Template?.FindName("OwnLine", tTransfer) as Line;
                ViewModel_TransferNode tNode = tTransfer?.Content as ViewModel_TransferNode;
                if (tLine == null || tNode == null)
                {
                    continue;
                }
                tTransfer.MainView = this;
                FrameworkElement tOut = FindInterfaceContainer(tNode.InterfaceOut);
                FrameworkElement tIn = FindInterfaceContainer(tNode.InterfaceIn);
                // Hidden while either end is not realised or not in the same visual tree, because
                // TransformToVisual needs a shared tree.
                if (tOut == null || tIn == null || tOut.FindCommonVisualAncestor(tTransfer) == null || tIn.FindCommonVisualAncestor(tTransfer) == null)
                {
                    tLine.Visibility = Visibility.Hidden;
                    continue;
                }
                // Maps each container's centre into the transfer node's own coordinates. For
                // example, a 20×10 interface container gives local (10,5) before the transform.
                Point pOut = tOut.TransformToVisual(tTransfer).Transform(new Point(tOut.ActualWidth / 2, tOut.ActualHeight / 2));
                Point pIn = tIn.TransformToVisual(tTransfer).Transform(new Point(tIn.ActualWidth / 2, tIn.ActualHeight / 2));
                tLine.X1 = pOut.X;
                tLine.Y1 = pOut.Y;
                tLine.X2 = pIn.X;
                tLine.Y2 = pIn.Y;
                tLine.Visibility = Visibility.Visible;
            }
        }

        /// <summary>The item container showing that interface node inside its owner's View_Node, or null.</summary>
        private FrameworkElement FindInterfaceContainer(ViewModel_InterfaceNode tIf)
        {
            // A null interface or an interface without an owner has no container.
            if (tIf?.OwnerNode == null)
            {
                return null;
            }
            // _View_Nodes is non-null here: this is only reached after _View_TransferNodes is set,
            // and OnApplyTemplate sets both or throws.
            return FindInterfaceContainer(_View_Nodes.GetAssociated_ViewNode(tIf.OwnerNode), tIf);
        }
        private static FrameworkElement FindInterfaceContainer(DependencyObject tParent, object tIf)
        {
            if (tParent == null)
            {
                return null;
            }
            // Depth-first search: each View_InterfaceNodes child is asked for the item's
            // container. When it has none, the search descends into that child's subtree, and the
            // first match found is returned.
            for (int vIdx = 0; vIdx < VisualTreeHelper.GetChildrenCount(tParent); vIdx++)
            {
                DependencyObject tEl = VisualTreeHelper.GetChild(tParent, vIdx);
                FrameworkElement tCnt = (tEl as View_InterfaceNodes)?.ItemContainerGenerator.ContainerFromItem(tIf) as FrameworkElement;
                if (tCnt == null)
                {
                    tCnt = FindInterfaceContainer(tEl, tIf);
                }
                if (tCnt != null)
                {
                    return tCnt;
                }
            }
            return null;
        }
    }
}
