using PDSkin;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System;
using System.ComponentModel;
using System.Windows.Markup;
using System.IO;
using System.CodeDom.Compiler;
using System.Windows.Threading;
using System.Windows.Media.Media3D;
using ProjectDesignViewModel;
using ProjectDesignView;
using CommonHelper_UI;
using PDProxy;

namespace ProjectDesignerUI
{
  /// <summary>
  /// Root binding object for the window; ProjectDesign raises PropertyChanged so bindings refresh
  /// when the inner view model is replaced.
  /// </summary>
  public class MainWindowViewModel : INotifyPropertyChanged
  {
    public MainWindowViewModel(Dispatcher dispatcherUI)
    {
      // The setter runs here, so PropertyChanged fires, but nothing is subscribed yet during
      // construction.
      ProjectDesign = new ProjectDesignViewModel.ViewModel(dispatcherUI);
      // Reads the skin parsed in App_Startup, so that handler must already have run or the default
      // SkinTyp is used; the cast throws if the current Application is not this App.
      _ProjectDesign.Init(((ProjectDesignerUI.App)Application.Current).CurrentSkinTyp);
    }
    public ViewModel ProjectDesign
    {
      get { return _ProjectDesign; }
      set
      {
        _ProjectDesign = value;
        OnPropertyChanged("ProjectDesign");
      }
    }
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string name)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
    private ViewModel _ProjectDesign;
  }

  public partial class App : Application
  {
    /// <summary>
    /// Empty string when no /F switch was given, never null from this class.
    /// </summary>
    public string ProjectFile { get { return _ProjectFile; } }

    public SkinTyp CurrentSkinTyp { get { return _tSkin; } }

    /// <summary>
    /// Starts at 1 and is handed to the process in OnExit.
    /// </summary>
    public int ExitCode { get { return _ExitCode; } set { _ExitCode = value; } }

    /// <summary>
    /// Each argument needs '/', one letter, ':' and at least one more character; e.g. "/F:C:\d.pd"
    /// sets _ProjectFile to "C:\d.pd" and "/s:X" passes "X" to ParseSkinTyp, while "/F:" (length 3)
    /// or unknown letters are skipped and a later duplicate overwrites an earlier one.
    /// </summary>
    protected void App_Startup(object sender, StartupEventArgs args)
    {
      foreach (string s in args.Args)
      {
        if (s.Length > 3 && s[0] == '/' && s[2] == ':')
        {
          switch (s[1])
          {
            case 'F':
            case 'f':
              _ProjectFile = s.Substring(3);
              break;
            case 'S':
            case 's':
              _tSkin = SkinHlp.ParseSkinTyp(s.Substring(3));
              break;
          }
        }
      }
      // Runs after the loop so the parsed skin is the one merged; it also runs without /S, using
      // the default SkinTyp.
      SkinResourceDictonary.AddResourceDictionary(_tSkin, this.Resources);

      // Class handlers apply to every TextBox in the application: the first click into an
      // unfocused box only focuses it, so the select-all done on keyboard focus is not undone by
      // caret placement.
      EventManager.RegisterClassHandler(typeof(TextBox), UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnTextBox_SelectivelyIgnoreMouseBtn));
      EventManager.RegisterClassHandler(typeof(TextBox), UIElement.GotKeyboardFocusEvent, new RoutedEventHandler(OnTextBox_SelectAll));
      EventManager.RegisterClassHandler(typeof(TextBox), Control.MouseDoubleClickEvent, new RoutedEventHandler(OnTextBox_SelectAll));
    }

    protected override void OnExit(ExitEventArgs args)
    {
      base.OnExit(args);
      // Set after base.OnExit, so this value replaces any exit code that Exit event handlers
      // assigned.
      args.ApplicationExitCode = _ExitCode;
    }

    protected static void OnTextBox_SelectivelyIgnoreMouseBtn(object sender, MouseButtonEventArgs e)
    {
      // A non-UIElement source gives null here, and the click then passes through untouched.
      DependencyObject obj = e.OriginalSource as UIElement;
      while (obj != null && !(obj is TextBox))
        obj = VisualTreeHelper.GetParent(obj);
      if (obj is TextBox textBox)
      {
        // Handled is set only when focus is not yet inside the box; clicks into an already focused
        // box behave normally and can place the caret.
        if (!textBox.IsKeyboardFocusWithin)
        {
          textBox.Focus();
          e.Handled = true;
        }
      }
    }

    protected static void OnTextBox_SelectAll(object sender, RoutedEventArgs e)
    {
      // Acts only when the TextBox itself is the original source of the event.
      if (e.OriginalSource is TextBox textBox)
        textBox.SelectAll();
    }

    private int _ExitCode = 1;
    private string _ProjectFile = string.Empty;
    private SkinTyp _tSkin;
  }

  public partial class MainWindow : CustomWindow
  {
    public MainWindow()
    {
      InitializeComponent();
      RefreshMaximizeRestoreButton();
      this.StateChanged += new EventHandler(OnWindow_StateChanged);
      this.Closing += new System.ComponentModel.CancelEventHandler(OnWindow_Closing);

      // Closing a menu resets its open flag, which the toggle logic in the button click handlers
      // relies on.
      if (_AddItemButton.ContextMenu != null)
        _AddItemButton.ContextMenu.Closed += new RoutedEventHandler(OnButtonMenuClosed);
      if (_ViewButton.ContextMenu != null)
        _ViewButton.ContextMenu.Closed += new RoutedEventHandler(OnButtonMenuClosed);

      // Created after InitializeComponent; setting DataContext last lets the bindings resolve
      // against the finished view model.
      _MainWindowViewModel = new MainWindowViewModel(Application.Current.Dispatcher);
      DataContext = _MainWindowViewModel;
    }
    /// <summary>
    /// Null while _ProjectDesignCtrl does not exist.
    /// </summary>
    public ICommand Cmd_ContextMenu_Node_Create_Common { get { return _ProjectDesignCtrl?.Cmd_ContextMenu_Node_Create_Common; } }
    protected void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
      string sProject = ((ProjectDesignerUI.App)Application.Current)?.ProjectFile ?? string.Empty;
      if (sProject.Length > 0)
      {
        // Deferred to ApplicationIdle so the load starts only after the window has finished
        // loading and rendering.
        Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new System.Action(
          delegate ()
          {
            _MainWindowViewModel.ProjectDesign.LoadDesign(sProject, true, false);
          }
        ));
      }
    }

    protected void OnWindow_Closing(object sender, System.ComponentModel.CancelEventArgs args)
    {
      // With no project loaded the window closes without prompts and ExitCode is left unchanged.
      if (_MainWindowViewModel.ProjectDesign.ProjectLoaded)
      {
        MessageBoxResult messageResult;
        int nFlag;
        DllProxy.Instance.GetDesignProblemFlag(out nFlag);

        if (nFlag != 0)
        {
          string sMsg = "Problems detected:\r\n\r\n";
          // nFlag is a bitmask where bit n adds clDesignProblemDesc[n] for n below
          // DesignProblemTyp.Undef; e.g. nFlag 5 (bits 0 and 2) appends entries 0 and 2, and bits
          // at or above Undef are ignored.
          for (int nLoop = 0; nLoop < (int)DesignProblemTyp.Undef; nLoop++)
          {
            if (0 != (1 << nLoop & nFlag))
              sMsg += CommonDesignHlp.clDesignProblemDesc[nLoop];
          }
          sMsg += "\r\nDo you want to continue?\r\n";
          messageResult = MessageBox.Show(this, sMsg, "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question);
          if (messageResult == MessageBoxResult.No)
          {
            args.Cancel = true;
            return;
          }
        }

        ProjectDesignerUI.App app = Application.Current as ProjectDesignerUI.App;
        // When started with /F the save is done without asking; otherwise the user picks Yes, No
        // or Cancel.
        if (app != null && app.ProjectFile.Length > 0)
          messageResult = MessageBoxResult.Yes;
        else
          messageResult = MessageBox.Show(this, "Do you want to save", "Confirmation", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

        if (messageResult == MessageBoxResult.Cancel)
        {
          args.Cancel = true;
          return;
        }
        if (messageResult == MessageBoxResult.Yes)
        {
          string sFileName = string.Empty;
          _MainWindowViewModel.ProjectDesign.GetCurrentDesignFileName(ref sFileName);

          // Only this path sets ExitCode to 0; choosing No closes with the exit code left as it
          // was.
          _MainWindowViewModel.ProjectDesign.SaveDesign(string.Empty, false);
          ((ProjectDesignerUI.App)Application.Current).ExitCode = 0;
        }
      }

      // Reached when no project is loaded, no save was wanted, or the save finished.
      args.Cancel = false;
    }
    private void RefreshMaximizeRestoreButton()
    {
    }
    private void OnWindow_StateChanged(object sender, EventArgs e)
    {
      RefreshMaximizeRestoreButton();
    }

    public void OnClick_LoadDesign(object sender, RoutedEventArgs e)
    {
      e.Handled = true;

      string sFile = string.Empty;

      Boolean bTopMost;
      string sFileProp = (Application.Current as ProjectDesignerUI.App)?.ProjectFile;
      // bTopMost is true only when the app was started with a non-empty /F path, and it is passed
      // on to LoadDesign.
      bTopMost = !(sFileProp == null || 0 == sFileProp.Length);

      _MainWindowViewModel.ProjectDesign.GetCurrentDesignFileName(ref sFile);
      using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog()
          {
                   Title = "Select Project Design to use",
                   Filter = "Project Design|*.pd|all files|*.*",
                   FilterIndex = 1,
                   AddExtension = true,
                   CheckFileExists = true,
                   CheckPathExists = true,
                   DefaultExt = "pd",
                   DereferenceLinks = true,
                   RestoreDirectory = false,
                   FileName = Path.GetFileName(sFile)
          })
      {
          // Cancelling leaves the loaded design untouched.
          if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
              return;
          sFile = dialog.FileName;
      }
      _MainWindowViewModel.ProjectDesign.LoadDesign(sFile, false, bTopMost);
    }

    public void OnClick_SaveDesign(object sender, RoutedEventArgs e)
    {
      e.Handled = true;

      string sFile = string.Empty;
      _MainWindowViewModel.ProjectDesign.GetCurrentDesignFileName(ref sFile);

      using (System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()
          {
                   Title = "Select Project Design file to save to",
                   Filter = "Project Design|*.pd|all files|*.*",
                   FilterIndex = 1,
                   AddExtension = true,
                   CheckFileExists = false,
                   CheckPathExists = true,
                   DefaultExt = "pd",
                   DereferenceLinks = true,
                   RestoreDirectory = false,
                   FileName = Path.GetFileName(sFile),
          })
      {
          if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
              return;
          sFile = dialog.FileName;
      }
      _MainWindowViewModel.ProjectDesign.SaveDesign(sFile, true);
    }

    public void OnClick_DesignView_Maximize(object sender, RoutedEventArgs args)
    {
      args.Handled = true;

      _MainWindowViewModel.ProjectDesign.View_Maximize(_PaintArea);
    }

    /// <summary>
    /// The CheckBox is looked up inside the menu item's visual tree; if absent, tracking is false.
    /// </summary>
    public void OnClick_DesignView_Recenter(object sender, RoutedEventArgs args)
    {
      args.Handled = true;
      MenuItem menuItem = sender as System.Windows.Controls.MenuItem;
      if (menuItem == null) return;

      CheckBox checkBox = VisualElementsHelper.FindVisualChild<CheckBox>(menuItem);
      bool bTrackMaxNodes = checkBox?.IsChecked ?? false;

      _MainWindowViewModel.ProjectDesign.View_Recenter(_PaintArea, _ProjectDesignCtrl.GetNodeBound(false), CommonHlp.cStdNodeMargin, bTrackMaxNodes);

      // Cleared after use, so tracking applies to one recenter per check.
      if (bTrackMaxNodes)
        checkBox.IsChecked = false;
    }
    public void OnClick_DesignView_RecenterSelected(object sender, RoutedEventArgs args)
    {
      args.Handled = true;

      // Passes true to GetNodeBound where Recenter passes false, and never tracks.
      _MainWindowViewModel.ProjectDesign.View_Recenter(_PaintArea, _ProjectDesignCtrl.GetNodeBound(true), CommonHlp.cStdNodeMargin, false);
    }

    private void OnClick_Finish(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void OnClickHelp(object sender, RoutedEventArgs e)
    {
      // Only one help window exists at a time; clicking while it is open does nothing, and the
      // Closed handler clears the field so the next click creates a new one.
      if (_HelpWnd == null)
      {
        _HelpWnd = new HelpWindow();
        _HelpWnd.Owner = this;
        _HelpWnd.Closed += (object x, EventArgs y) =>
        {
          _HelpWnd = null;
        };
        _HelpWnd.Show();
      }
    }
    private void OnClickCreateDesignLog(object sender, RoutedEventArgs e)
    {
      SimpleLogWindow wnd = new SimpleLogWindow();
      wnd.Owner = this;
      wnd.DataContext = _MainWindowViewModel.ProjectDesign;
      // Modal: blocks until the log window closes, and shares the design view model as its
      // DataContext.
      wnd.ShowDialog();
    }


    void OnButtonMenuClosed(object sender, RoutedEventArgs e)
    {
      // UnselectAllOnNewNode is set true when the add menu opens and cleared here on every close.
      if (sender == _AddItemButton?.ContextMenu)
      {
        _ProjectDesignCtrl.UnselectAllOnNewNode = false;
        // A click on the button closes the menu before the button's Click arrives; leaving the
        // flag true when the mouse is over the button lets that Click just reset it instead of
        // reopening the menu.
        if (!_AddItemButton.IsMouseOver)
        {
          _bIsAddItemMenuOpened = false;
        }
      }

      if (sender == _ViewButton?.ContextMenu)
      {
        if (!_ViewButton.IsMouseOver)
        {
          _bIsViewMenuOpened = false;
        }
      }
    }

    void OnClick_ViewButton(object sender, RoutedEventArgs e)
    {
      if (sender is Button button)
      {
        ContextMenu contextMenu = button.ContextMenu;
        if (contextMenu != null)
        {
          // When the flag is still set, the click only clears it, so a second click on the button
          // acts as a close.
          if (_bIsViewMenuOpened)
          {
            _bIsViewMenuOpened = false;
          }
          else
          {
            foreach (MenuItem item in contextMenu.Items)
            {
              string name = item.Name;
              if (!string.IsNullOrEmpty(name))
              {
                if (name == "MaximizeSelected")
                {
                  // MaximizeSelected is enabled only while at least one node is selected.
                  item.IsEnabled = _ProjectDesignCtrl.SelectedNodesCount > 0;
                  break;
                }
              }
            }
            // Both menus open above the toolbar; the View menu is offset 50 and the Add menu 95 to
            // the right.
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            contextMenu.PlacementTarget = _Toolbar;
            contextMenu.HorizontalOffset = 50;
            _bIsViewMenuOpened = true;
            contextMenu.IsOpen = true;
          }

          e.Handled = true;
        }
      }
    }

    void OnClick_Add_Item_Button(object sender, RoutedEventArgs e)
    {
      if (sender is Button button)
      {
        ContextMenu contextMenu = button.ContextMenu;
        if (contextMenu != null)
        {
          if (_bIsAddItemMenuOpened)
          {
            _bIsAddItemMenuOpened = false;
          }
          else
          {
            // Each known item is shown or collapsed from its CanAddNode_* check; Projector and
            // Monitor both use CanAddNode_Display, and unnamed or unknown items keep their
            // visibility.
            foreach (MenuItem item in contextMenu.Items)
            {
              string name = item.Name;
              if (!string.IsNullOrEmpty(name))
              {
                if (name == "AddItem_Computer")
                {
                  item.Visibility = _MainWindowViewModel.ProjectDesign.CanAddNode_Computer() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                else if (name == "AddItem_Projector")
                {
                  item.Visibility = _MainWindowViewModel.ProjectDesign.CanAddNode_Display() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                else if (name == "AddItem_Monitor")
                {
                  item.Visibility = _MainWindowViewModel.ProjectDesign.CanAddNode_Display() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                else if (name == "AddItem_Camera")
                {
                  item.Visibility = _MainWindowViewModel.ProjectDesign.CanAddNode_Camera() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                else if (name == "AddItem_Surface")
                {
                  item.Visibility = _MainWindowViewModel.ProjectDesign.CanAddNode_Surface() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                else if (name == "AddItem_ExportParam")
                {
                  item.Visibility = _MainWindowViewModel.ProjectDesign.CanAddNode_HelperExport() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                else if (name == "AddItem_EyePoint")
                {
                  item.Visibility = _MainWindowViewModel.ProjectDesign.CanAddNode_HelperEyePoint() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
              }
            }
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            contextMenu.PlacementTarget = _Toolbar;
            contextMenu.HorizontalOffset = 95;
            _bIsAddItemMenuOpened = true;
            // Set before IsOpen so it is already in effect while the menu is open.
            _ProjectDesignCtrl.UnselectAllOnNewNode = true;
            contextMenu.IsOpen = true;
          }

          e.Handled = true;
        }
      }
    }
    private MainWindowViewModel _MainWindowViewModel;
    private HelpWindow _HelpWnd;
    /// <summary>
    /// True while the View menu is open as tracked by OnClick_ViewButton and OnButtonMenuClosed.
    /// </summary>
    private bool _bIsViewMenuOpened;
    /// <summary>
    /// Same toggle state for the Add Item menu.
    /// </summary>
    private bool _bIsAddItemMenuOpened;
  }
  /// <summary>
  /// Mode in which the mouse handles events.
  /// </summary>
  public enum MouseHandlingMode
  {
    /// <summary>
    /// Not in any special mode.
    /// </summary>
    None,
    /// <summary>
    /// Rubber-band dragging mode.
    /// </summary>
    DraggingRectangles,
    /// <summary>
    /// In panning mode.
    /// </summary>
    Panning,
    /// <summary>
    /// In zooming mode.
    /// </summary>
    Zooming,
    /// <summary>
    /// In mouse-drag zooming mode.
    /// </summary>
    DragZooming,
  }
}
