using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace SyvaVio
{
  /// <summary>
  /// Implements the <see cref="TelnoLin.CustomWindow"/> based help form.
  /// </summary>
  public partial class HelpWnd : TelnoLin.CustomWindow
  {
    #region | UI interaction |

    /// <summary>
    /// Hooked to PreviewKeyDown so Escape closes the window even when a focused child would handle
    /// the key itself.
    /// </summary>
    protected void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape) {
        this.DialogResult = true; // close
      }
    }

    public void OnBtn_Close(object sender, RoutedEventArgs args)
    {
      args.Handled = true;
      this.DialogResult = true;
    }

    public void OnLink_Help(object sender, RoutedEventArgs args)
    {
      args.Handled = true;
      // open the specified html page in the system browser
      if (sender is Hyperlink link) {
        Uri uri = link.NavigateUri;
        // Only absolute links are opened; Process.Start hands the address to the shell, which
        // starts the default browser.
        if (uri.IsAbsoluteUri) Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
      }
    }
    #endregion | UI interaction |

    public HelpWnd()
    {
      InitializeComponent();

      this.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
    } // c'tor.
  } // class HelpWnd
} // ns.
