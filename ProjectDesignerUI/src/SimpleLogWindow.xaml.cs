using PDSkin;

namespace ProjectDesignerUI
{
  /// <summary>
  /// Modal list of the design view model's log entries (DataContext: ProjectDesignViewModel.ViewModel).
  /// </summary>
  public partial class SimpleLogWindow : CustomWindow
  {
    public SimpleLogWindow()
    {
      InitializeComponent();
    }
  }
}
