/*
 * Hosts a native OpenGL scene window inside a WPF window and lets the user work either with a
 * point-selection list on a loaded model or with a plain model viewer. On load, values from the
 * App object pick the mode: the window restores its saved bounds, embeds an OpenGLWndHost in
 * PaintArea, and then generates or loads the model through the ViewModel. WM_NOTIFY messages from
 * the native child are read in OnMsgGLWndHost and passed to the ViewModel, and the list control is
 * then updated to match. On closing, the window bounds are saved back, and a nonzero App.ExitCode
 * triggers a confirmation in point mode.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using CallaRa;
using TelnoLin;
using static TelnoLin.NativeCommand;

namespace SyvaVio
{
public partial class MainWindow: CustomWindow
{
   /// <summary>
   /// Items for the cull-mode combo box, filled once in the constructor; each item pairs a
   /// CullModeTyp value cast to int with its display label.
   /// </summary>
   public static readonly DependencyProperty SceneGraphCullModeListProperty =
      DependencyProperty.Register("SceneGraphCullModeList", typeof(List<SimpleComboBoxElement>), typeof(MainWindow),
                                                            new FrameworkPropertyMetadata());
   public List<SimpleComboBoxElement> SceneGraphCullModeList
   {
      get => (List<SimpleComboBoxElement>) GetValue(SceneGraphCullModeListProperty);
      set => SetValue(SceneGraphCullModeListProperty, value);
   }
   public ViewModel                   ViewModel => _ViewModel;

   /// <summary>
   /// Created in the constructor and used as DataContext; the handlers below assume it is set, and
   /// some do not check for null.
   /// </summary>
   private ViewModel   _ViewModel;
   /// <summary>
   /// Created in OnLoaded, so it is null if the window closes before loading finishes; OnClosing
   /// checks for this.
   /// </summary>
   private OpenGLWndHost _GLWndHost;

   public MainWindow()
   {
      InitializeComponent();

      _ViewModel = new ViewModel();
      // Bindings in the XAML resolve against the view model once it is set as DataContext.
      DataContext = _ViewModel;

      var cullList = new List<SimpleComboBoxElement>();
      cullList.Add ( new SimpleComboBoxElement((int)CullModeTyp.Model_Depended, "Model depended") );
      cullList.Add ( new SimpleComboBoxElement((int)CullModeTyp.CW, "clockwise") );
      cullList.Add ( new SimpleComboBoxElement((int)CullModeTyp.CCW, "counter clockwise") );
      cullList.Add ( new SimpleComboBoxElement((int)CullModeTyp.None, "no culling") );
      SceneGraphCullModeList = cullList;
   }

   //------------------------------------------------------------------------------------------------------------------

   private void OnLoaded ( object sender, EventArgs e )
   {
      // These stay null if the running application is not App, which then makes the check below
      // treat the start as pure model view mode.
      string configFile = null, ccsName = null, pointPath = null, defaultPath = null;
      if ( Application.Current is App app )
      {
         configFile  = app.ConfigFile;
         ccsName     = app.CCSName;
         pointPath   = app.PointFile;
         defaultPath = app.DefaultPath;
         if ( app.IsTopMost )
            Topmost = true;
      }

      double left = 0, top = 0, width = 0, height = 0;
      uint modelID = uint.MaxValue;
      WindowState wndState = WindowState.Normal;

      // The viewer-only mode applies only when neither a config file nor a CCS name was given; a
      // point file alone does not change the mode.
      bool isPureModelOnlyMode = string.IsNullOrEmpty(configFile) && string.IsNullOrEmpty(ccsName);

      // A nonzero result means a stored window rectangle exists. Maximizing is queued at
      // ApplicationIdle so that it runs after the restored normal bounds have been applied and the
      // window is shown.
      if ( _ViewModel?.GetParentWndRect(ref wndState, ref left, ref top, ref width, ref height) != 0 )
      {
         Left = left; Top = top; Width = width; Height = height;
         if ( wndState == WindowState.Maximized )
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                                  new Action( () => SystemCommands.MaximizeWindow(this) ) );
      }

      // PaintArea has its real size here because layout is done before Loaded fires. The hook
      // receives the host's window messages, including WM_NOTIFY sent by the native GL child.
      _GLWndHost = new OpenGLWndHost ( PaintArea.ActualWidth,PaintArea.ActualHeight, _ViewModel );
      PaintArea.Child = _GLWndHost;
      _GLWndHost.MessageHook += new HwndSourceHook ( OnMsgGLWndHost );

      _ViewModel.GetDrawDesc();
      _ViewModel.IsPureModelViewMode = isPureModelOnlyMode;
      if ( isPureModelOnlyMode )
      {
         Title = "LORRINEX simple 3D-model viewer";
         _BtnFinish.Content = "Close";
         var wnd = new SelectModelWnd();
         wnd.Owner = this;
         // Generate3DModel runs only if the dialog was accepted, and a result above zero counts as
         // success; either a cancelled dialog or a failed generation ends the application.
         if ( wnd.ShowDialog()==true && _ViewModel.Generate3DModel(ref modelID, wnd.Param, defaultPath) > 0 )
         {
            var result = new SimpleDataList(SimpleDataList.ElementTyp.Typ_3DPointSelDescription);

            _ViewModel.SetDefaultViewPose(_ViewModel.DrawOption_TwistedDefaultPose);

            if ( _ViewModel.Get3DModelSubMeshInfo(ref result, modelID) > 0 )
            {
               var lst = result.As3DModelSubMeshInfoList;
               var smc = _ViewModel.SubMeshInfoList;
               // If the returned list pointer is null, the count is forced to zero so the loop
               // copies nothing; otherwise one ModelSubMeshCont is added per element.
               ulong sz = (lst!=null) ? result.ListSz : 0, i;
               for ( i=0; i < sz; i++ )
                  smc.Add ( new ModelSubMeshCont(ref lst[i], _ViewModel, modelID) );
            }
            // The native result list is released after copying, whether or not the sub-mesh query
            // succeeded.
            _ViewModel.ClearDynDataList ( ref result );
         }
         else
         {
            MessageWndBase.ShowMsgWnd ( MessageWndTyp.Btn_OK, this, "Could not load 3D-model from file.\nThe application will be closed.",
                                        "Error", MessageWndIcon.Error );
            // Close is queued rather than called directly so that OnLoaded can finish first.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action( () => Close() ) );
         }
      }
      else
      {
         // Point selection is switched on before the model loads. A zero result from Load3DModel
         // closes the window, and a point file is only read after a successful load.
         _ViewModel.Activate3DPointSel();
         if ( _ViewModel.Load3DModel(ref modelID, configFile, ccsName, defaultPath) == 0 )
         {
            Dispatcher.BeginInvoke ( System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() => Close()) );
         }
         else if ( !string.IsNullOrEmpty(pointPath) )
            _ViewModel.Load3DPointSelDescListFromFile ( pointPath );
      }

      // If no model was created, the value stays at uint.MaxValue.
      _ViewModel.ModelID = modelID;
   }

   private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
   {
      // ExitCode is set to 0 only by a successful Finish, so any other close in point mode asks
      // first; declining cancels the close.
      if ( Application.Current is App app && app.ExitCode != 0 )
      {
         if ( (_ViewModel?.IsPureModelViewMode != true) &&
              MessageWndBase.ShowMsgWnd(MessageWndTyp.Btn_YES_NO, this,
                                        "Do you want to close the app without saving changes\non the point list?",
                                        "Question", MessageWndIcon.Question) != true )
         {
            e.Cancel = true;
            return;
         }
      }
      // When the window is maximized or minimized, RestoreBounds gives the normal-size rectangle
      // to store, and the state is stored as well so that OnLoaded can maximize again.
      var state = WindowState;
      if ( state != WindowState.Normal )
      {
         var bnd = RestoreBounds;
         _ViewModel?.SetParentWndRect(state, bnd.Left, bnd.Top, bnd.Width, bnd.Height);
      }
      else
         _ViewModel?.SetParentWndRect(state, Left, Top, ActualWidth, ActualHeight);
      // The handler is removed so the host no longer calls back into this window after it closes.
      if ( _GLWndHost != null )
         _GLWndHost.MessageHook -= OnMsgGLWndHost;
   }

   private IntPtr OnMsgGLWndHost ( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled )
   {
      // For WM_NOTIFY, lParam points to a SceneGraph_NMHDR, and only notifications whose sender is
      // the GL child are handled.
      if ( _GLWndHost.HWndGL != IntPtr.Zero && msg == WM_NOTIFY )
      {
         var info = Marshal.PtrToStructure<SceneGraph_NMHDR>(lParam);
         if ( info._hWndFrom == _GLWndHost.HWndGL )
         {
            var cmd = info.Code;
            if ( cmd == (uint) SceneGraphNotifyCmdTyp.EntireSelect )
            {
               // Clearing the focused element in this focus scope takes keyboard focus away from
               // WPF controls.
               System.Windows.Input.FocusManager.SetFocusedElement(this, null);
               handled = true;
            }
            else if ( _ViewModel != null && _ViewModel.OnSceneGraphNotifyMsg(ref info) )
            {
               if ( cmd == (uint) SceneGraphNotifyCmdTyp.PickedOne )
               {
                  var item = _PtListCtrl.SelectedItem;
                  if ( item != null )
                     _PtListCtrl.ScrollIntoView ( item );
               }
               else if ( cmd == (uint) SceneGraphNotifyCmdTyp.AddNewPoint ||
                         cmd == (uint) SceneGraphNotifyCmdTyp.RemovePoint ||
                         cmd == (uint) SceneGraphNotifyCmdTyp.PointUsageChanged )
                  _PtListCtrl.UpdateLayout();

               handled = true;
            }
         }
      }
      return IntPtr.Zero;
   }

#region # // -------- dialog events ----------------------------------------------------------------------
   private void OnClearPointList ( object sender, RoutedEventArgs e )
   {
      // Nothing is done, not even a prompt, when the list is already empty.
      if ( _ViewModel == null || _ViewModel.PointSelList.Count() == 0 )
         return;

      if ( MessageWndBase.ShowMsgWnd(MessageWndTyp.Btn_YES_NO,
                                     this, "Do you want to clear the whole point list?",
                                     "Question", MessageWndIcon.Question) )
      {
         var empty = new SimpleDataList(SimpleDataList.ElementTyp.Typ_3DPointSelDescription);
         // The empty list is sent to the native side first, and the bound collection is cleared
         // only if that call succeeds, so both sides stay in step.
         if ( _ViewModel.Set3DPointSelDescList(ref empty) > 0 )
            _ViewModel.PointSelList.Clear();
      }
   }

   private void OnSavePointListAs ( object sender, RoutedEventArgs e )
   {
      if ( _ViewModel == null )
         return;

      var dlg = new SaveFileDialog();
      dlg.Title            = "Select file to save to";
      dlg.DefaultExt       = "ini";
      dlg.Filter           = "ini file|*.ini|all files|*.*||";
      dlg.FilterIndex      = 1;
      dlg.CheckPathExists  = true;
      dlg.CheckFileExists  = false;
      // The dialog's own overwrite prompt is off because the code asks with its own message box
      // below.
      dlg.OverwritePrompt  = false;
      string name = (dlg.ShowDialog(this) == true) ? dlg.FileName : String.Empty;
      if ( string.IsNullOrEmpty(name) )
         return;

      if ( File.Exists(name) &&
           MessageWndBase.ShowMsgWnd(MessageWndTyp.Btn_YES_NO,
                                     this, "\"" + name + "\" already exists.\nDo you want to replace it?",
                                     "Question", MessageWndIcon.Question) != true )
         return;

      // The save result is ignored here; only OnBtnFinish checks it.
      _ViewModel.Save3DPointSelDescListToFile(name);
   }

   private void OnDeleteSelectedPoint ( object sender, RoutedEventArgs e )
   {
      // Nothing is deleted unless a PointSelDescCont is selected; the deletion is done by its ID
      // through the view model.
      var sel = _PtListCtrl.SelectedItem as PointSelDescCont;
      if ( sel != null )
         _ViewModel.DeleteSelectedPoint(sel.ID);
   }

   /// <summary>
   /// These four handlers call the view model without a null check.
   /// </summary>
   private void OnUnuseAllPoints ( object sender, RoutedEventArgs e ) => _ViewModel.ChangePointSelDescUseAll(false);
   private void    OnUseAllPoints ( object sender, RoutedEventArgs e ) => _ViewModel.ChangePointSelDescUseAll(true);

   private void OnUnuseAllSubMesh ( object sender, RoutedEventArgs e ) => _ViewModel.Change3DModelSubMeshUsage(false);
   private void    OnUseAllSubMesh ( object sender, RoutedEventArgs e ) => _ViewModel.Change3DModelSubMeshUsage(true);

   private void OnLoadNewModelTex ( object sender, RoutedEventArgs e )
   {
      if ( _ViewModel == null )
         return;

      var dlg = new OpenFileDialog();
      dlg.Title            = "Select image file to load";
      dlg.DefaultExt       = "png";
      dlg.Filter           = "image files|*.bmp;*.png;*.jpg;*.tif|all files|*.*||";
      dlg.FilterIndex      = 1;
      dlg.CheckPathExists  = true;
      // Only existing files can be chosen, and one at a time; a cancelled dialog leaves the
      // texture unchanged.
      dlg.CheckFileExists  = true;
      dlg.Multiselect      = false;
      string name = (dlg.ShowDialog(this) == true) ? dlg.FileName : String.Empty;
      if ( string.IsNullOrEmpty(name) )
         return;

      _ViewModel.Set3DModelTexFromFile(name);
   }

   private void OnResetModelTex ( object sender, RoutedEventArgs e )
   {
      if ( _ViewModel == null )
         return;

      _ViewModel.Reset3DModelTex();
   }

   private void OnResetView ( object sender, RoutedEventArgs e )
   {
      if ( _ViewModel == null )
         return;

      // Resets to the same default pose that is applied after a model is generated on load.
      _ViewModel.SetDefaultViewPose(_ViewModel.DrawOption_TwistedDefaultPose);
   }

   private void OnBtnHelp ( object sender, RoutedEventArgs e )
   {
      Window wnd;
      // Each mode has its own help window, shown modally with this window as owner.
      if ( _ViewModel?.IsPureModelViewMode == true )
         wnd = new HelpWndModelView();
      else
         wnd = new HelpWnd();
      wnd.Owner = this;
      wnd.ShowDialog();
   }

   private void OnBtnFinish ( object sender, RoutedEventArgs e )
   {
      if ( (Application.Current is App app) && (_ViewModel != null) )
      {
         string name = app.PointFile;
         // In viewer mode, Finish always counts as success. Otherwise ExitCode becomes 0 only when
         // a point file path exists and saving to it returns above zero, so a failed save leads to
         // the OnClosing prompt.
         if ( _ViewModel.IsPureModelViewMode || (!string.IsNullOrEmpty(name) && _ViewModel.Save3DPointSelDescListToFile(name)>0) )
            app.ExitCode = 0;
      }
      Close();
   }

   /// <summary>
   /// Closing without changing ExitCode means OnClosing asks for confirmation in point mode.
   /// </summary>
   private void OnBtnCancel ( object sender, RoutedEventArgs e ) => Close();

   // -------- dialog button events ----------------------------------------------------------------------
#endregion
}

//*********************************************************************************************************************
//*********************************************************************************************************************

public class OpenGLWndHost: HwndHost
{
   /// <summary>
   /// The view model creates, resizes and destroys the native GL window; the host only holds the
   /// handles.
   /// </summary>
   protected ViewModel  _ViewModel;
   protected int        _HostW;
   protected int        _HostH;

   public OpenGLWndHost ( double width, double height, ViewModel viewModel )
   {
      // The size in device-independent units is cast to int, and any fraction is dropped.
      _HostW = (int) width;
      _HostH = (int) height;
      _ViewModel = viewModel;
   }

   public IntPtr HWndHost { get { return _hWndHost; } }
   public IntPtr HWndGL   { get { return _hWndGL;   } }

   /// <summary>
   /// Control IDs for the static host window and the GL child window created inside it.
   /// </summary>
   protected const uint HOST_ID = 1;
   protected const uint GLWND_ID = 2;

   protected IntPtr  _hWndHost   = IntPtr.Zero;
   protected IntPtr  _hWndGL     = IntPtr.Zero;

   /// <summary>
   /// Builds a "static" child of the WPF parent and has the view model create the GL window inside
   /// it. A zero handle is returned if a host already exists or either step fails. If the GL step
   /// fails, the static window is destroyed again.
   /// </summary>
   protected override HandleRef BuildWindowCore(HandleRef hwndParent)
   {
      if ( _hWndHost != IntPtr.Zero )
         return new HandleRef ( this, IntPtr.Zero );

      _hWndHost = CreateWindowEx ( 0, "static", "",
                                   WS_CHILD | WS_VISIBLE, 0,0, _HostW, _HostH,
                                   hwndParent.Handle, (IntPtr)HOST_ID, IntPtr.Zero, 0 );
      if ( _hWndHost == IntPtr.Zero )
         return new HandleRef ( this, IntPtr.Zero );

      if ( _ViewModel.CreateNativeGLWnd(ref _hWndGL, 0, 0, _HostW, _HostH, _hWndHost, GLWND_ID) == 0 )
      {
         DestroyWindowCore ( new HandleRef(this, _hWndHost) );
         return new HandleRef ( this, IntPtr.Zero );
      }

      return new HandleRef ( this, _hWndHost );
   }

   protected override void DestroyWindowCore(HandleRef hwnd)
   {
      // Only the static host created here is torn down, the GL child first and then its container.
      // Both handles are reset to zero.
      if ( hwnd.Handle == _hWndHost )
      {
         if ( _hWndGL != IntPtr.Zero )
         {
            // The argument is true except in pure model view mode.
            _ViewModel.DestroyNativeGLWnd(_ViewModel?.IsPureModelViewMode != true);
            _hWndGL = IntPtr.Zero;
         }
         DestroyWindow ( _hWndHost );
         _hWndHost = IntPtr.Zero;
      }
   }

   protected override IntPtr WndProc (IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
   {
      if ( _hWndGL != IntPtr.Zero )
      {
         // The low word of lParam holds the new client width and the high word holds the height;
         // for example, 0x01E00280 resizes the GL window to 640 by 480.
         if ( msg == 5 ) // WM_SIZE
         {
            int contSize = lParam.ToInt32();
            _ViewModel.ChangeNativeGLWnd ( 0, 0, contSize & 0xffff, (contSize >> 16) & 0xffff, 0,1 );
            handled = true;
         }
         else
            handled = false;
      }
      return IntPtr.Zero;
   }
}
}
