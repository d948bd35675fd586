using System.Windows;

namespace CommonAdorner
{
  /// <summary>Content of an adorner.</summary>
  public interface ICommonAdornerContent
  {
    FrameworkElement ExternMouseEventSink { get; set; }
  }
}
