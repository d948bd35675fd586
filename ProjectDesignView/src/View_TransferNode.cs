using System.Windows;
using System.Windows.Controls;

namespace ProjectDesignView
{
    /// <summary>
    /// Represents a content control for transferring a node.
    /// </summary>
    public class View_TransferNode : ContentControl
    {
        /// <summary>
        /// Registered with no default value, so MainView is null until assigned.
        /// </summary>
        internal static readonly DependencyProperty MainViewProperty =
            DependencyProperty.Register("MainView", typeof(View_Main), typeof(View_TransferNode));

        /// <summary>
        /// Initializes a new instance of the <see cref="View_TransferNode" /> class.
        /// </summary>
        public View_TransferNode()
        {
            this.Focusable = false;
        }

        static View_TransferNode()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_TransferNode),
                new FrameworkPropertyMetadata(typeof(View_TransferNode)));
        }

        /// <summary>
        /// Gets or sets the reference to the associated main view instance.
        /// </summary>
        internal View_Main MainView
        {
            get { return (View_Main)GetValue(MainViewProperty); }
            set { SetValue(MainViewProperty, value); }
        }
    }
}
