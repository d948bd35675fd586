/*
 * Help dialog. It closes with DialogResult true when the user presses Escape or clicks Close.
 * Hyperlinks with an absolute target are opened with Process.Start, and relative targets are
 * ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;

using System.Diagnostics;
using PDSkin;

namespace ProjectDesignView
{
    /// <summary>
    /// Interaction logic for Show3DModelHlpWindow.xaml
    /// </summary>
    public partial class Show3DModelHlpWindow : CustomWindow
    {
        //
        // Ctor
        //
        public          Show3DModelHlpWindow()
        {
            InitializeComponent();
            // A preview event is used so that Escape is seen before any focused child control
            // handles the key.
            PreviewKeyDown      += OnPreviewKeyDown;
        }
        //
        // Eventhandler
        //
        protected void  OnPreviewKeyDown( object sender, KeyEventArgs e )
        {
            if (e.Key == Key.Escape)
            {
                DialogResult    = true;
            }
            return;
        }
        public void     OnBtn_Close( object sender, RoutedEventArgs args )
        {
            args.Handled    = true;
            DialogResult    = true;
            return;
        }
        public void     OnLink_Help( object sender, RoutedEventArgs args )
        {
            args.Handled    = true;
            Hyperlink  l    =  sender as Hyperlink;
            if (l != null)
            {
                System.Uri uri  = l.NavigateUri;
                if (uri.IsAbsoluteUri)
                {
                    // The absolute URI is passed as the file name, so the shell picks the program
                    // that opens it.
                    ProcessStartInfo startInfo  = new ProcessStartInfo(uri.AbsoluteUri);
                    Process.Start(startInfo);
                }
            }
        }
    }
}
