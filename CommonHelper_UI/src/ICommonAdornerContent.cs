using System.Windows;

namespace CommonAdorner
{
  /// <summary>Content of an adorner; the host forwards mouse events to ExternMouseEventSink when one is set.</summary>
  public interface ICommonAdornerContent
  {
    FrameworkElement ExternMouseEventSink { get; set; }
  }
}
