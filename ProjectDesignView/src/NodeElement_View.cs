/*
 * Defines the list-box controls that show the element nodes of a node area, and a control whose
 * commands open dialogs and call the PDProxy layer for one node. View_NodeElements wraps each item
 * in a View_NodeElement container. When its ItemsSource is a CompositeCollection and its
 * DataContext is a ViewModel_NodeElement_Area, it appends that area's SubNodes to the collection.
 * View_NodeElements_Sub and View_NodeElements_Root both need a template part named
 * OwnView_NodeElements of type View_NodeElements. Three of the Root control's four command
 * handlers return early when the command parameter has the wrong type.
 */
using ProjectDesignViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ProjectDesignView
{
    /// <summary>
    /// Container for one element node. It is created by
    /// View_NodeElements.GetContainerForItemOverride and takes its look from the default style
    /// keyed to its own type.
    /// </summary>
    public class View_NodeElement : ListBoxItem
    {
        public View_NodeElement()
        {
            // Keeps the item from taking keyboard focus when it is clicked or tabbed to.
            this.Focusable = false;
        }

        static View_NodeElement()
        {
            // Makes WPF look up the theme style keyed by this type instead of the ListBoxItem
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_NodeElement),
                new FrameworkPropertyMetadata(typeof(View_NodeElement)));
        }
    }

    internal class View_NodeElements : ListBox
    {
        public View_NodeElements()
        {
            this.Focusable = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Both type checks must pass; otherwise the template is applied and nothing is added
            // to the items.
            if (this.DataContext is ViewModel_NodeElement_Area viewModel_NodeElement_Area)
            {
                if (this.ItemsSource is CompositeCollection compositeCollection)
                {
                    // The CollectionViewSource gets its Source from a relative binding to
                    // SubNodes, so it follows the DataContext. If SubNodes is replaced with a new
                    // collection, the view follows it.
                    CollectionViewSource collectionViewSource_Sub = new CollectionViewSource();
                    Binding collectionViewSourceBinding_Sub
                        = new Binding("SubNodes") { Mode = BindingMode.OneWay };
                    BindingOperations.SetBinding(collectionViewSource_Sub,
                                                 CollectionViewSource.SourceProperty,
                                                 collectionViewSourceBinding_Sub);
                    // The view source is stored in this list box's Resources under the key
                    // SubNodes, which keeps it alongside the list box.
                    this.Resources.Add("SubNodes", collectionViewSource_Sub);

                    CollectionContainer collectionContainer_Sub = new CollectionContainer();
                    // When a CollectionViewSource is the binding source, WPF hands its View to the
                    // target, so the container's Collection becomes the current view over
                    // SubNodes.
                    Binding collectionContainerBinding_Sub = new Binding()
                    {
                        Source = collectionViewSource_Sub,
                        Mode = BindingMode.OneWay,
                    };
                    BindingOperations.SetBinding(collectionContainer_Sub,
                                                 CollectionContainer.CollectionProperty,
                                                 collectionContainerBinding_Sub);
                    // The sub nodes are appended after the entries that the CompositeCollection
                    // already holds. For example, with two static entries and three sub nodes, the
                    // list shows five items, with the sub nodes last.
                    compositeCollection.Add(collectionContainer_Sub);
                }
            }
        }

        /// <summary>
        /// Each data item that is not already a View_NodeElement gets a new View_NodeElement as its
        /// container.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new View_NodeElement();
        }

        /// <summary>
        /// An item that is already a View_NodeElement is shown as it is, without a wrapper.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is View_NodeElement;
        }
    }

    public class View_NodeElements_Sub : Control
    {
        /// <summary>
        /// The default selector is created once in the metadata, so every instance without its own
        /// value shares that single DataTemplateSelector_NodeElement.
        /// </summary>
        public static readonly DependencyProperty NodeElementItemTemplateSelectorProperty =
                DependencyProperty.Register("NodeElementItemTemplateSelector", typeof(DataTemplateSelector), typeof(View_NodeElements_Sub),
                new PropertyMetadata(new DataTemplateSelector_NodeElement()));

        private View_NodeElements _View_NodeElementsListbox;
        static View_NodeElements_Sub()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_NodeElements_Sub),
                new FrameworkPropertyMetadata(typeof(View_NodeElements_Sub)));
        }

        public View_NodeElements_Sub()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // FindName returns null when the part is missing, and the cast lets the null through
            // to the check below. A part of another type makes the cast throw
            // InvalidCastException.
            this._View_NodeElementsListbox = (View_NodeElements)this.Template.FindName("OwnView_NodeElements", this);
            if (this._View_NodeElementsListbox == null)
            {
                throw new ApplicationException("Failed to find 'OwnView_NodeElements' in the visual tree for 'View_NodeElements_Sub'.");
            }
        }
    }

    public class View_NodeElements_Root : Control
    {
        public static readonly DependencyProperty NodeElementItemTemplateSelectorProperty =
                              DependencyProperty.Register("NodeElementItemTemplateSelector", typeof(DataTemplateSelector), typeof(View_NodeElements_Root),
                              new PropertyMetadata(new DataTemplateSelector_NodeElement()));

        private View_NodeElements                                 _View_NodeElementsListbox;
        private readonly                                          CommonViewModel.DelegateCommand_OneParam<Object>   _Cmd_ShowDesktopConfigDlg;
        private readonly                                          CommonViewModel.DelegateCommand_OneParam<Object>   _Cmd_IdentifyAllDisplays;
        private readonly                                          CommonViewModel.DelegateCommand_OneParam<Object>   _Cmd_RefreshDesktopConfigFromNet;
        private readonly                                          CommonViewModel.DelegateCommand_OneParam<Object>   _Cmd_Show3DSurfaceModel;

        static View_NodeElements_Root()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_NodeElements_Root),
                new FrameworkPropertyMetadata(typeof(View_NodeElements_Root)));
        }
        public View_NodeElements_Root()
        {
            // Each command forwards its CommandParameter unchanged to the matching private handler
            // below.
            this._Cmd_ShowDesktopConfigDlg = new CommonViewModel.DelegateCommand_OneParam<Object>(this.ShowDesktopConfigDlg);
            this._Cmd_IdentifyAllDisplays = new CommonViewModel.DelegateCommand_OneParam<Object>(this.IdentifyAllDisplays);
            this._Cmd_RefreshDesktopConfigFromNet = new CommonViewModel.DelegateCommand_OneParam<Object>(this.RefreshDesktopConfigFromNet);
            this._Cmd_Show3DSurfaceModel = new CommonViewModel.DelegateCommand_OneParam<Object>(this.Show3DSurfaceModel);
        }

        #region ICommands
        public System.Windows.Input.ICommand                      OnCmd_ShowDesktopConfigDlg => this._Cmd_ShowDesktopConfigDlg;
        public System.Windows.Input.ICommand                      OnCmd_IdentifyAllDisplays => this._Cmd_IdentifyAllDisplays;
        public System.Windows.Input.ICommand                      OnCmd_RefreshDesktopConfigFromNet => this._Cmd_RefreshDesktopConfigFromNet;
        public System.Windows.Input.ICommand                      OnCmd_Show3DSurfaceModel => this._Cmd_Show3DSurfaceModel;
        #endregion ICommands

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this._View_NodeElementsListbox = (View_NodeElements)this.Template.FindName("OwnView_NodeElements", this);
            if (this._View_NodeElementsListbox == null)
            {
                throw new ApplicationException("Failed to find 'OwnView_NodeElements' in the visual tree for 'View_NodeElements_Root'.");
            }
        }

        /// <summary>
        /// The parameter is not checked. It becomes the dialog's DataContext as given, and the call
        /// blocks until the dialog closes.
        /// </summary>
        private void ShowDesktopConfigDlg(Object dataContext)
        {
            DesktopConfigWindow dlg_DesktopConfigWindow = new DesktopConfigWindow
            {
                DataContext = dataContext,
                Owner = System.Windows.Application.Current?.MainWindow
            };
            dlg_DesktopConfigWindow.ShowDialog();
        }
        private void IdentifyAllDisplays(Object obj)
        {
            // The parameter must be a UI element, because the display control is found by walking
            // the visual tree from it.
            if (!(obj is FrameworkElement element))
            {
                return;
            }
            // Finds the nearest enclosing Grid, then searches that Grid's descendants for the
            // desktop configuration control.
            Grid grid = CommonHelper_UI.VisualElementsHelper.FindVisualParent<Grid>(element, true);
            if (grid == null)
            {
                return;
            }
            DesktopConfigCtrl.OwnCtrl ownCtrl = CommonHelper_UI.VisualElementsHelper.FindVisualChild<DesktopConfigCtrl.OwnCtrl>(grid);
            DesktopConfigCtrl.OwnCtrl.IdentifyAllDisplays(ownCtrl);
        }
        private void RefreshDesktopConfigFromNet(Object dataContext)
        {
            // Only a ViewModel_Node supplies the GUID that the proxy call needs; any other
            // parameter ends the command silently.
            ProjectDesignViewModel.ViewModel_Node viewModel_Node = dataContext as ProjectDesignViewModel.ViewModel_Node;
            if (viewModel_Node == null)
            { return; }
            int iErr = -1;
            // The refresh runs only after the user agrees. Answering No returns before the proxy
            // is called.
            if(MessageBox.Show(Application.Current?.MainWindow, $"If you refresh the desktop configuration, all connected\r\n" +
                                                                $"display/ projector nodes will be unconnected\r\n" +
                                                                $"from changed desktop displays.\r\n" +
                                                                $"All parameter will be set to default values.\r\n" +
                                                                $"\r\n" +
                                                                $"Do you want to continue?\r\n"
                                                                , "Confirmation"
                                                                , MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            { return; }
            // iErr starts at -1 and is passed by reference for the proxy to fill in.
            PDProxy.DllProxy.Instance.RefreshComputerDesktopConfig_FromNet(viewModel_Node.GUID, ref iErr);
        }
        private void Show3DSurfaceModel(Object dataContext)
        {
            if (!(dataContext is ProjectDesignViewModel.ViewModel_Node viewModel_Node))
            { return; }
            int iErr = -1;
            // The parameter block is created here and then filled by GetSurface3DModelParam
            // through the ref argument.
            PDProxy.PD_3DModelParam modelParam = new PDProxy.PD_3DModelParam(true);
            // The window opens only when the proxy reports CommonState.Result. Any other state
            // returns without showing anything.
            if (PDProxy.DllProxy.Instance.GetSurface3DModelParam(ref modelParam, viewModel_Node.GUID, ref iErr) != CommonHelper_UI.CommonState.Result)
            { return; }

            // The window receives the filled parameters and the node GUID, and it is shown modally
            // over the main window.
            Show3DModelWindow dlg_Show3DModelWindow = new Show3DModelWindow(modelParam, viewModel_Node.GUID)
            {
                Owner = System.Windows.Application.Current?.MainWindow
            };
            dlg_Show3DModelWindow.ShowDialog();
        }
    }

    public enum MessageWndTyp { None, YesNo, Okay, Undef };
    public enum MessageWndIcon { None, Question, Exclamation, Error, Undef };

    public enum CreateComputerOptionTyp { Arbitrary, ByIP, Undef };
}
