using System.Windows;
using System.Windows.Controls;

namespace ProjectDesignView
{
    /// <summary>
    /// Item container of View_Nodes: one design node with its name and its interface areas.
    /// </summary>
    public class View_Node : ListBoxItem
    {
        static View_Node()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_Node),
                new FrameworkPropertyMetadata(typeof(View_Node)));
        }
    }
}
