/*
 * Shows a help window without blocking the designer; it closes on Escape or on its close button.
 */
using System.Windows;
using System.Windows.Input;
using PDSkin;

namespace ProjectDesignerUI
{
  /// <summary>
  /// Modeless help window of the designer (see MainWindow.OnClickHelp).
  /// </summary>
  public partial class HelpWindow : CustomWindow
  {
    public HelpWindow()
    {
      InitializeComponent();
      // The preview event reaches the window before any focused child control, so Escape closes it
      // wherever focus is.
      PreviewKeyDown += OnPreviewKeyDown;
    }

    protected void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
      {
        Close();
      }
    }

    public void OnBtn_Close(object sender, RoutedEventArgs args)
    {
      args.Handled = true;
      Close();
    }
  }
}
