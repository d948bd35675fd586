using System.Windows;
using System.Windows.Controls;

namespace ProjectDesignView
{
    /// <summary>
    /// The list of interface nodes of one node area (template part of View_NodeArea_Interface).
    /// </summary>
    public class View_InterfaceNodes : ListBox
    {
        static View_InterfaceNodes()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_InterfaceNodes),
                new FrameworkPropertyMetadata(typeof(View_InterfaceNodes)));
        }
        public View_InterfaceNodes()
        {
            this.Focusable = false;
        }
    }
}
