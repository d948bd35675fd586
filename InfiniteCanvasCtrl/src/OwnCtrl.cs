using System.Windows.Controls;

namespace InfiniteCanvasCtrl
{
  /// <summary>
  /// The design canvas behind the node view. The view model fits the design into its
  /// ActualWidth/ActualHeight (View_Maximize, View_Recenter).
  /// </summary>
  public class OwnCtrl : Canvas
  {
  }
}
