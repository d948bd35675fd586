using System.Windows;

namespace PDSkin
{
  /// <summary>The window that the designer's XAML windows derive from; its look comes from the skin resources.</summary>
  public class CustomWindow : Window
  {
    public CustomWindow()
    {
    }
  }
}
