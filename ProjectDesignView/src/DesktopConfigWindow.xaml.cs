namespace ProjectDesignView
{
    /// <summary>
    /// Modal window with the desktop layout of the computer node given as DataContext; Close/Esc ends it.
    /// </summary>
    public partial class DesktopConfigWindow : PDSkin.CustomWindow
    {
        public DesktopConfigWindow()
        {
            InitializeComponent();
        }
    }
}
