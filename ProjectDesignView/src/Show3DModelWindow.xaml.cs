/*
 * A window that shows a 3D model in a native OpenGL view and lets the user pick, list and save 3D
 * points, choose sub-meshes and change the texture. Two native proxies share the work. PDProxy
 * holds project data keyed by the surface GUID: the view-config XML, the marker points and the
 * sub-mesh selection CSV. PPProxy drives the OpenGL view and the loaded model. OnLoaded copies the
 * stored state from PDProxy into PPProxy, embeds the OpenGL host and generates the model.
 * OnClosing writes the edited state back, and OnUnloaded destroys the native windows. Notify
 * messages from the GL window reach the ViewModel through OnMsgGLWndHost.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Linq;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using CommonHelper_UI;
using PDSkin;
using PointPickerVM;

namespace ProjectDesignView
{
    /// <summary>
    /// Interaction logic for Show3DModelWindow.xaml
    /// </summary>
    public partial class Show3DModelWindow : CustomWindow
    {
        //
        // Volatile information
        //
        private     ViewModel                           _ViewModel;
        /// <summary>
        /// The key under which marker points and the sub-mesh selection are read from project data
        /// in OnLoaded and written back in OnClosing.
        /// </summary>
        private     System.Guid                         _GuidSurface;
        /// <summary>
        /// Created in OnLoaded once PaintArea has a real size, and set back to null in OnUnloaded.
        /// </summary>
        private     OpenGLWndHost_3DModelView           _GLWndHost;
        // Dependency properties
        public static readonly DependencyProperty       SceneGraphCullModeListProperty
                        = DependencyProperty.Register( "SceneGraphCullModeList",
                                typeof( List<SimpleComboBoxElement> ),
                                typeof( Show3DModelWindow ),
                                new FrameworkPropertyMetadata() );
        /// <summary>
        /// The item lists for the culling-mode and marker-level combo boxes are dependency
        /// properties so that XAML can bind to them. Both are filled once, in the constructor.
        /// </summary>
        public static readonly DependencyProperty       MarkerPointsLevelListProperty
                        = DependencyProperty.Register( "MarkerPointsLevelList",
                                typeof( List<SimpleComboBoxElement> ),
                                typeof( Show3DModelWindow ),
                                new FrameworkPropertyMetadata() );
        //
        // Ctor
        //
        public          Show3DModelWindow( PDProxy.PD_3DModelParam param, System.Guid guidSurface )
        {
            InitializeComponent();
            _ViewModel  = new ViewModel( param );
            _GuidSurface= guidSurface;
            // Bindings without an explicit source resolve against the ViewModel, not against this
            // window.
            DataContext = _ViewModel;
            // a) Fill culling mode combobox
            List<SimpleComboBoxElement>     cullList    = new List<SimpleComboBoxElement>();
            // Each item pairs the numeric value of a PPProxy cull mode with its display text.
            cullList.Add(new SimpleComboBoxElement( (int)PPProxy.SceneGrapCullModeTyp.Model, "Model depended" ));
            cullList.Add(new SimpleComboBoxElement( (int)PPProxy.SceneGrapCullModeTyp.CW, "clockwise" ));
            cullList.Add(new SimpleComboBoxElement( (int)PPProxy.SceneGrapCullModeTyp.CCW, "counter clockwise" ));
            cullList.Add(new SimpleComboBoxElement( (int)PPProxy.SceneGrapCullModeTyp.None, "no culling" ));
            SceneGraphCullModeList      = cullList;
            // b) Fill Marker-Points level
            List<SimpleComboBoxElement>     levelList   = new List<SimpleComboBoxElement>();
            // Marker levels run from 1 to 4, and each item's value is its level number.
            levelList.Add(new SimpleComboBoxElement( 1, "Level 1" ));
            levelList.Add(new SimpleComboBoxElement( 2, "Level 2" ));
            levelList.Add(new SimpleComboBoxElement( 3, "Level 3" ));
            levelList.Add(new SimpleComboBoxElement( 4, "Level 4" ));
            MarkerPointsLevelList       = levelList;
            return;
        }
        //
        // Access
        //
        public   ViewModel      ViewModel
        {
            get {   return _ViewModel; }
        }
        public List<SimpleComboBoxElement>    SceneGraphCullModeList
        {
            set { SetValue(SceneGraphCullModeListProperty, value); }
            get { return ( List<SimpleComboBoxElement> )GetValue(SceneGraphCullModeListProperty); }
        }
        public List<SimpleComboBoxElement>    MarkerPointsLevelList
        {
            set { SetValue(MarkerPointsLevelListProperty, value); }
            get { return ( List<SimpleComboBoxElement> )GetValue(MarkerPointsLevelListProperty); }
        }
        //
        // Eventhandler
        //
        private void    OnLoaded( object sender, System.EventArgs e )
        {
            int         iErr    = -1;
            uint        modelID = 0xffffffff;
            double      l, t, w, h;
            WindowState maxState;
            // Get old xml for 3D-model window
            PDProxy.PD_SimpleDataList       dataList  = new PDProxy.PD_SimpleDataList();
            // Restores the view configuration saved by OnClosing. The XML is read from project
            // data and given to the native view as a string built from its char list.
            if (PDProxy.DllProxy.Instance.Get3DModelViewConfigXml(
                    out dataList, out iErr ) == CommonState.okay)
            {
                // Set these values inside native dll for scenegraphview-window
                PPProxy.DllProxy.SetViewConfigXml( new string(dataList.AsCharList) );
            }
            // Get position of parentwindow
            if (PPProxy.DllProxy.GetParentWndRect(
                out maxState, out l, out t, out w, out h) > 0)
            {
                // Apply to this window
                Left        = l;
                Top         = t;
                Width       = w;
                Height      = h;
                // ApplicationIdle priority runs the lambda only after pending layout and render
                // work is done. The restored normal bounds are therefore in place before the
                // window is maximized.
                if (maxState == WindowState.Maximized)
                {
                    // We neet to delay setting windowstate to maximized until whole window is shown completely
                    Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                        new Action(() => {
                            SystemCommands.MaximizeWindow( this );
                        } ));
                }
            }
            // b) Create OpenGLWndHost and insert into windows-tree
            _GLWndHost  = new OpenGLWndHost_3DModelView( PaintArea.ActualWidth, PaintArea.ActualHeight, _ViewModel );
            // Attaching the host to PaintArea puts it into the visual tree, and that is what lets
            // WPF build its native windows.
            PaintArea.Child = _GLWndHost;
            _GLWndHost.MessageHook += OnMsgGLWndHost;  // Inform us about scenegraph-notify messages

            // Set text descriptions for user defined 3d-point types
            _ViewModel.SetDrawDesc();
            // Activate picking of 3d-points now
            PPProxy.DllProxy.Activate3DPointSel();

            // Now load/generate model in native dll
            if (PPProxy.DllProxy.Generate3DModel( out modelID, _ViewModel.ModelParam, null ) > 0)
            {
                // This buffer is typed for sub-mesh info. Get3DModelSubMeshInfo fills it, and
                // ClearDynDataList releases it after the block.
                PPProxy.SimpleDataList          dynDataBufL = new PPProxy.SimpleDataList( PPProxy.SimpleDataList.ElementTyp.e_3DModelSubMeshInfo );
                // Yes, it worked
                _ViewModel.ModelID  = modelID;
                // Set GUI-states which depend on the generated model ...
                _ViewModel.CanGenerateMarker = PPProxy.DllProxy.CanGenerate3DModelMarkerPoints( out int nMarker ) > 0 && nMarker > 0;
               
                // Does this model have any sub-meshs?
                if ((PDProxy.DllProxy.Instance.Get3DModelSubMeshSelCSV( out dataList, _GuidSurface, out iErr ) == CommonState.okay) && 
                    (dataList._tEl == PDProxy.PD_SimpleDataList.ElementTyp.e_1CSVInteger))
                {
                    // Yes, we have sub-mesh usage informations
                    PPProxy.DllProxy.Set3DModelSubMeshSelCSV( dataList._ListPtr, modelID );
                }
                // Each native sub-mesh entry becomes a ModelSubMeshCont in the ViewModel's
                // observable collection, where the sub-mesh tab can show it.
                if (PPProxy.DllProxy.Get3DModelSubMeshInfo( out dynDataBufL, modelID ) > 0)
                {
                    PDProxy.PD_3DModelSubMeshInfo[]    subMeshList = dynDataBufL.As3DModelSubMeshInfoList;
                    ulong                               listSz, i;
                    System.Collections.ObjectModel.ObservableCollection<ModelSubMeshCont>   modelSubMeshList = _ViewModel.SubMeshInfoList;
                    // A null array forces a count of 0 so the loop never indexes into it.
                    // Otherwise the native ListSz gives the count.
                    listSz = ( subMeshList == null ) ? (ulong)0 : dynDataBufL.ListSz;
                    for (i = 0;  i < listSz;  ++i)
                    {
                        modelSubMeshList.Add( new ModelSubMeshCont( ref subMeshList[ i ], _ViewModel, modelID ) );
                    }
                }
                // Releases the native sub-mesh buffer whether or not Get3DModelSubMeshInfo filled
                // it.
                PPProxy.DllProxy.ClearDynDataList( out dynDataBufL );
                // Has model any persistend 3D-point-markers ?
                if (PDProxy.DllProxy.Instance.Get3DModelMarkerPoints( out dataList, _GuidSurface, out iErr ) == CommonState.okay)
                {
                    // Marker points stored in project data are pushed into the native point
                    // selection so they appear in the view.
                    PPProxy.DllProxy.Set3DPointSelDescArray( dataList._ListPtr, dataList._ListSz );
                }
            }
            else
            {
                // We got a real problem! :(
                MessageWndBase.ShowMsgWnd( MessageWndTyp.Okay, this, "Could not generate/load 3D-model.\n", "Error", MessageWndIcon.Error );
                // Close is posted at ApplicationIdle rather than called at once, so it runs only
                // after this Loaded handler and the message window have returned.
                Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new Action(() => {
                        Close();
                    }));
            }
            // Releases the PDProxy list that was reused for the config XML, the sub-mesh CSV and
            // the marker points.
            PDProxy.DllProxy.Instance.ClearSimpleDataList( out dataList );
            return;
        }
        private void    OnUnloaded( object sender, RoutedEventArgs e )
        {
            // We need to destroy childwindow explicitly, otherwise access violation
            if (_GLWndHost != null)
            {
                // After teardown the field is nulled so that a repeated unload, and the unhook in
                // OnClosing, skip the host.
                _GLWndHost.DestroyWindowExplicit();
                _GLWndHost  = null;
            }
            return;
        }
        private void     OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int     iErr = -1;
            PPProxy.SimpleDataList          dataList = new PPProxy.SimpleDataList();
            // When the window is maximized or minimized, RestoreBounds gives its normal-state
            // rectangle. The maximized state itself is stored too, so OnLoaded can maximize again.
            WindowState cur = this.WindowState;
            if (cur != WindowState.Normal)
            {
                System.Windows.Rect bounds = RestoreBounds;
                PPProxy.DllProxy.SetParentWndRect( cur, bounds.Left, bounds.Top, bounds.Width, bounds.Height );
            }
            else
            {
                // In the normal state the current position and actual size are stored.
                PPProxy.DllProxy.SetParentWndRect( cur, this.Left, this.Top, this.ActualWidth, this.ActualHeight );
            }
            // a) Save viewconfiguration to xmlstring for later reinitialization
            if (PPProxy.DllProxy.GetViewConfigXml( out dataList ) > 0)
            {
                PDProxy.DllProxy.Instance.Set3DModelViewConfigXml(
                    new string(dataList.AsCharList), out iErr );
            }
            // b) Export the current picked points in native module to project
            if (PPProxy.DllProxy.Get3DPointSelDescList( out dataList ) > 0)
            {
                // Picked points are stored under the surface GUID, which is where OnLoaded reads
                // them the next time the window opens.
                PDProxy.DllProxy.Instance.Set3DModelMarkerArray(
                    dataList._ListPtr, dataList._ListSz, _GuidSurface, out iErr);
            }
            // Save the current sub-mesh usage list
            if ((PPProxy.DllProxy.Get3DModelSubMeshSelCSV( out dataList, _ViewModel.ModelID ) > 0) && (dataList._tEl == PPProxy.SimpleDataList.ElementTyp.e_1CSVInteger))
            {
                // Only a list of CSV integers is stored, matching the element type that OnLoaded
                // checks before applying it.
                PDProxy.DllProxy.Instance.Set3DModelSubMeshSelCSV( dataList._ListPtr, _GuidSurface, out iErr );
            }
            // Releases the native buffer that dataList holds at this point.
            PPProxy.DllProxy.ClearDynDataList( out dataList );
            // Destroy eventhook
            if (_GLWndHost != null)
            {
                // Once unhooked, GL notify messages no longer reach this window.
                _GLWndHost.MessageHook -= OnMsgGLWndHost;  // deinform to scenegraph-notify messages
            }
            return;
        }
        //
        // Looking or scenegraph notify messages from native opengl wnd
        //
        private IntPtr  OnMsgGLWndHost( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled )
        {
            // Only WM_NOTIFY messages that arrive while the GL window exists are decoded. For
            // these, lParam points to a SceneGraph_NMHDR, which is copied into a managed struct.
            if ((_GLWndHost.HWndGL != IntPtr.Zero) && (msg == (int)WM.WM_NOTIFY))
            {
                PPProxy.SceneGraph_NMHDR         nmHdr  = Marshal.PtrToStructure<PPProxy.SceneGraph_NMHDR>( lParam );
                // Notifications from any window other than the GL window stay unhandled.
                if (nmHdr._hWndFrom == _GLWndHost.HWndGL)
                {
                    if (nmHdr.Code == (uint)PPProxy.SceneGraph_NMHDR.Code_Val.NM_SET_FOCUS)
                    {
                        // Avoid popup of parent-window over separate opengl-child-window created with CreateWindowEx(...)
                        System.Windows.Input.FocusManager.SetFocusedElement( this, null );
                        // Clearing the focused element in this window's focus scope keeps WPF from
                        // taking focus back when the GL window reports that it has focus.
                        handled = true;
                    }
                    else if ((_ViewModel != null) && _ViewModel.OnSceneGraphNotifyMsg( ref nmHdr ))
                    {
                        // All other codes go to the ViewModel, and a true return from it marks the
                        // message handled.
                        handled = true;
                    }
                }
            }
            return IntPtr.Zero;
        }
        //
        // Controls on tabpage'Pick Points'
        //
        private void    OnClearPointList( object sender, RoutedEventArgs e )
        {
            // With no ViewModel or an empty list there is nothing to clear, so no question is
            // shown.
            if ((_ViewModel == null) || (_ViewModel.PointSelList.Count() == 0))
            {
                return;
            }
            if (!MessageWndBase.ShowMsgWnd( MessageWndTyp.YesNo, this, 
                "Do you want to clear the whole point list?", "Question", MessageWndIcon.Question))
            {
                return;
            }
            // a) Clear point selectiom buffer inside native opengl window
            PPProxy.SimpleDataList          dummy = new PPProxy.SimpleDataList( PPProxy.SimpleDataList.ElementTyp.e_3PointSelInfo );
            // An empty point-selection list is sent to the native view. The list on screen is
            // cleared only if the native side accepted it, which keeps the two in step.
            if (PPProxy.DllProxy.Set3DPointSelDescList( ref dummy ) > 0)
            {
                // b) Display this on GUI
                _ViewModel.PointSelList.Clear();
            }
            return;  
        }
        private void    OnSavePointListAs( object sender, RoutedEventArgs e )
        {
            string                          fileName;
            if (_ViewModel == null)
            {
                return;
            }
            // Display a OS-specific save file dialog
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title            = "Select file to save to";
                // The filter pairs each description with its pattern, separated by "|". Index 1
                // selects the ini entry.
                dlg.Filter           = "ini file|*.ini|all files|*.*||";
                dlg.DefaultExt       = "ini";       // Default file extension?
                dlg.FilterIndex      = 1;
                dlg.AddExtension     = true;          // Do we automatically append the default extension when file name does not contain an extension?
                dlg.CheckFileExists  = false;         // Does NOT check, if selected file name exists
                dlg.CheckPathExists  = true;
                // The built-in overwrite prompt is off because the File.Exists check below asks
                // the replace question instead.
                dlg.OverwritePrompt  = false;
                dlg.DereferenceLinks = true;          // Turns shortcut (*.lnk) into path of linked file
                dlg.RestoreDirectory = false;         // Remember the last directory when the dialog was closed
                // Cancel gives an empty name, which ends the handler below.
                fileName             = ( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ) ? dlg.FileName : string.Empty;
            }
            if (string.IsNullOrEmpty( fileName ))
            {
                return;
            }
            if (System.IO.File.Exists( fileName ))
            {
                if (!MessageWndBase.ShowMsgWnd( MessageWndTyp.YesNo, this, 
                    "\"" + fileName + "\" already exists.\nDo you want to replace it?",
                    "Question", MessageWndIcon.Question ))
                {
                    return;
                }
            }
            // The native module writes its current point list to the chosen file.
            PPProxy.DllProxy.Save3DPointSelDescListToFile( fileName );
        }
        private void    OnDeleteSelectedPoint( object sender, RoutedEventArgs e )
        {
            // The selection must be a PointSelDescCont; if nothing is selected, nothing happens.
            // The native side deletes the point by its ID, and the list on screen is not touched
            // here.
            PointSelDescCont                 p  = _PtListCtrl.SelectedItem as PointSelDescCont;
            if (p != null)
            {
                PPProxy.DllProxy.DeleteSelectedPoint( p.ID );
            }
            return;
        }
        private void    OnUnuseAllPoints( object sender, RoutedEventArgs e )
        {
            if (ViewModel != null)
            {
                // The ViewModel property returns the same object as _ViewModel.
                ViewModel.ChangePointSelDescUseAll( false );
            }
            return;
        }
        private void    OnUseAllPoints( object sender, RoutedEventArgs e )
        {
            if (ViewModel != null)
            {
                ViewModel.ChangePointSelDescUseAll( true );
            }
            return;
        }
        //
        // Controls on tabpage'sub-mesh'
        //
        private void    OnUnuseAllSubMesh( object sender, RoutedEventArgs e )
        {
            if (_ViewModel != null)
            {
                _ViewModel.Change3DModelSubMeshUsage( false );
            }
            return;
        }
        private void    OnUseAllSubMesh( object sender, RoutedEventArgs e )
        {
            if (_ViewModel != null)
            {
                _ViewModel.Change3DModelSubMeshUsage( true );
            }
            return;
        }
        //
        // Controls on tabpage'Model Appearance'
        //
        private void    OnLoadNewModelTex( object sender, RoutedEventArgs e )
        {
            string                          fileName;
            if (_ViewModel == null)
            {
                return;
            }
            // Show file open dialog
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title            = "Select image file to load";
                dlg.DefaultExt       = "png";
                dlg.Filter           = "image files|*.bmp;*.png;*.jpg;*.tif|all files|*.*||";
                dlg.FilterIndex      = 1;
                dlg.CheckPathExists  = true;
                // With CheckFileExists on, the dialog rejects names of files that do not exist.
                dlg.CheckFileExists  = true;
                dlg.Multiselect      = false;
                fileName             = ( dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK ) ? dlg.FileName : string.Empty;
            }
            if (string.IsNullOrEmpty( fileName ))
            {
                return;
            }
            // Override current models texture with newly supplied
            PPProxy.DllProxy.Set3DModelTexFromFile( fileName );
            return;
        }
        private void    OnResetModelTex( object sender, RoutedEventArgs e )
        {
            if (_ViewModel == null)
            {
                return;
            }
            // Reset texture of current model to old
            PPProxy.DllProxy.Reset3DModelTex();
            return;
        }
        //
        // Controls on tabpage'improve intersection'
        //
        private void    OnPointSelChanged( object sender, SelectionChangedEventArgs e )
        {
            System.Windows.Controls.ListBox ctrl = sender as System.Windows.Controls.ListBox;
            if (ctrl == null)
            {
                return;
            }
            var                             lastCurrentItem = ctrl.SelectedItem;
            if (lastCurrentItem == null)
            {
                return;
            }
            // UpdateLayout runs first so the selected item has a generated container before
            // ScrollIntoView brings it into view.
            ctrl.UpdateLayout( );
            ctrl.ScrollIntoView( lastCurrentItem );
            return;
        }
        private void    OnGenerateMarker( object sender, RoutedEventArgs e )
        {
            if (_ViewModel == null)
            {
                return;
            }
            // Native marker generation uses the level currently held in DrawOption_MarkerPtLevel.
            PPProxy.DllProxy.Generate3DModelMarkerPoints(_ViewModel.DrawOption_MarkerPtLevel);
            return;
        }
        private void    OnResetView( object sender, RoutedEventArgs e )
        {
            if (_ViewModel == null)
            {
                return;
            }
            // The view returns to its default pose, and DrawOption_TwistedDefaultPose is passed
            // along as the option for it.
            PPProxy.DllProxy.SetDefaultViewPose( _ViewModel.DrawOption_TwistedDefaultPose );
            return;
        }
        private void    OnBtnFinish( object sender, RoutedEventArgs e )
        {
            Close(  );
            return;
        }
        private void    OnBtnHelp( object sender, RoutedEventArgs e )
        {
            // The help window is modal and owned by this window, so it stays in front of it until
            // it is closed.
            Window              hlp = new Show3DModelHlpWindow();
            hlp.Owner   = this;
            hlp.ShowDialog();
        }
    }
}
