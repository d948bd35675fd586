/*
 * Yes/No message dialog built on MessageWndBase. The Yes and No handlers set DialogResult to true
 * or false, which closes a window shown with ShowDialog and passes that value back to the caller.
 */
using System.Windows;

namespace ProjectDesignView
{
    /// <summary>
    /// Interaction logic for MessageWnd_YesNo.xaml
    /// </summary>
    public partial class MessageWnd_YesNo : MessageWndBase
    {
        //
        // Ctor
        //
        public              MessageWnd_YesNo( Window owner, string desc, string title, MessageWndIcon tIcon = MessageWndIcon.None )
            : base( owner, desc, title, tIcon )
        {
            InitializeComponent();
        }
        /// <summary>
        /// The parameterless constructor skips the base constructor, so the owner, text, title and
        /// icon stay unset.
        /// </summary>
        public              MessageWnd_YesNo()
        {
            InitializeComponent();
        }
        //
        // Eventhandler
        //
        public void     OnBtn_Yes( object sender, RoutedEventArgs e )
        {
            DialogResult = true;
            return;
        }
        public void     OnBtn_No( object sender, RoutedEventArgs e )
        {
            DialogResult = false;
            return;
        }
    }
}
