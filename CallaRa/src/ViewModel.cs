/*
 * Wraps the native point picker library for a WPF view and mirrors its point selection list in an
 * observable collection. Every native entry point is reached through the private Native class,
 * mostly by one-line wrappers that pass arguments straight through. Native notices about points
 * arrive in OnSceneGraphNotifyMsg, which adds, removes, refreshes or reloads PointSelDescCont
 * entries and then moves the collection view's current item to the affected point. GetDrawDesc
 * copies the native draw options into a cached description. The DrawOption_* properties read from
 * that cache, and GetDrawDesc and the property setters raise PropertyChanged so bindings update.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;

namespace CallaRa
{
    /// <summary>
    /// View model of the stand-alone point picker and proxy of the native point picker (PointPickerDllW,
    /// UTF-16 text): one wrapper per native call.
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        #region Internal_properties
        /// <summary>
        /// Within this class, entries are added, removed and rebuilt only by OnSceneGraphNotifyMsg,
        /// and each container is given this view model.
        /// </summary>
        protected ObservableCollection<PointSelDescCont> _PointSelList = new ObservableCollection<PointSelDescCont>();
        /// <summary>
        /// Change3DModelSubMeshUsage(bool) walks these containers and passes each one's MeshIdx and
        /// ModelID to the native call.
        /// </summary>
        protected ObservableCollection<ModelSubMeshCont> _SubMeshInfoList = new ObservableCollection<ModelSubMeshCont>();
        /// <summary>
        /// Starts as SceneGraph_DrawDesc.Empty, so the DrawOption_* properties report Empty's
        /// values until GetDrawDesc has run.
        /// </summary>
        protected SceneGraph_DrawDesc _DrawDesc = SceneGraph_DrawDesc.Empty;
        protected bool _bPureModelViewMode;
        /// <summary>
        /// Starts at UInt32.MaxValue. The wrappers Generate3DModel and Load3DModel return an id
        /// through their ref argument but do not set this property.
        /// </summary>
        protected UInt32 _ModelID = 0xFFFFFFFF;
        #endregion Internal_properties
        #region Properties

        public ObservableCollection<PointSelDescCont> PointSelList { get { return _PointSelList; } }

        public ObservableCollection<ModelSubMeshCont> SubMeshInfoList { get { return _SubMeshInfoList; } }

        public bool IsPureModelViewMode
        {
            get { return _bPureModelViewMode; }
            // Raises PropertyChanged even when the new value equals the old one.
            set { _bPureModelViewMode = value; OnPropertyChanged("IsPureModelViewMode"); }
        }

        public UInt32 ModelID
        {
            get { return _ModelID; }
            set { _ModelID = value; OnPropertyChanged("ModelID"); }
        }

        /// <summary>
        /// Reads the cached description. Bindings see a new value only when GetDrawDesc raises the
        /// notification.
        /// </summary>
        public bool DrawOption_TwistedDefaultPose { get { return _DrawDesc.TwistedDefaultPose; } }

        #endregion Properties
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string name)
        {
            // Having no subscribers is allowed; the null-conditional call then does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion Events
        #region Methods

        /// <summary>
        /// The wrappers below forward to Native unchanged and return its int result; the void ones
        /// discard the native result.
        /// </summary>
        public int CreateNativeGLWnd(ref IntPtr hWndGL, int x, int y, int w, int h, IntPtr hWndParent, uint id) { return Native.CreateNativeGLWnd(ref hWndGL, x, y, w, h, hWndParent, id); }
        public void ChangeNativeGLWnd(int x, int y, int w, int h, int bHide, int bRepaint) { Native.ChangeNativeGLWnd(x, y, w, h, bHide, bRepaint); }
        public void DestroyNativeGLWnd(bool bFreeModel) { Native.DestroyNativeGLWnd(bFreeModel); }
        public int GetParentWndRect(ref WindowState st, ref double l, ref double t, ref double w, ref double h) { return Native.GetParentWndRect(ref st, ref l, ref t, ref w, ref h); }
        public void SetParentWndRect(WindowState st, double l, double t, double w, double h) { Native.SetParentWndRect(st, l, t, w, h); }
        public void Activate3DPointSel() { Native.Activate3DPointSel(); }
        /// <summary>
        /// modelID is passed by ref, so the native call can write the model id back into the
        /// caller's variable.
        /// </summary>
        public int Generate3DModel(ref UInt32 modelID, PD_3DModelParam param, string defaultPath) { return Native.Generate3DModel(ref modelID, param, defaultPath); }
        public int Load3DModel(ref UInt32 modelID, string configFile, string ccsName, string defaultPath) { return Native.Load3DModel(ref modelID, configFile, ccsName, defaultPath); }
        public void SetDefaultViewPose(bool bTwisted) { Native.SetDefaultViewPose(bTwisted); }
        public int Get3DModelSubMeshInfo(ref SimpleDataList l, UInt32 modelID) { return Native.Get3DModelSubMeshInfo(ref l, modelID); }
        public int Change3DModelSubMeshUsage(UInt32 meshIdx, UInt32 modelID, int bUse) { return Native.Change3DModelSubMeshUsage(meshIdx, modelID, bUse); }
        /// <summary>
        /// OnSceneGraphNotifyMsg always calls this after reading a list through
        /// Get3DPointSelDescList, whether or not that read succeeded.
        /// </summary>
        public void ClearDynDataList(ref SimpleDataList l) { Native.ClearDynDataList(ref l); }
        public int Set3DPointSelDescList(ref SimpleDataList l) { return Native.Set3DPointSelDescList(ref l); }
        public int Set3DPointSelDesc(ref PointSelDesc d, UInt64 id) { return Native.Set3DPointSelDesc(ref d, id); }
        public void DeleteSelectedPoint(UInt64 id) { Native.DeleteSelectedPoint(id); }
        public int Load3DPointSelDescListFromFile(string path) { return Native.Load3DPointSelDescListFromFile(path); }
        public int Save3DPointSelDescListToFile(string path) { return Native.Save3DPointSelDescListToFile(path); }
        public void Set3DModelTexFromFile(string path) { Native.Set3DModelTexFromFile(path); }
        public void Reset3DModelTex() { Native.Reset3DModelTex(); }

        /// <summary>
        /// Reads the native draw description into the DrawOption_* properties.
        /// </summary>
        public void GetDrawDesc()
        {
            // The field is passed by ref, so the native call writes straight into the cache; the
            // notification follows only after the write.
            Native.GetDrawDesc(ref _DrawDesc);
            OnPropertyChanged("DrawOption_TwistedDefaultPose");
        }

        /// <summary>
        /// Each point goes through its container, so the native list and the shown flag change together.
        /// </summary>
        public void ChangePointSelDescUseAll(bool bUse)
        {
            foreach (PointSelDescCont p in _PointSelList)
            {
                // An empty list changes nothing.
                p.IsUsed = bUse;
            }
        }

        /// <summary>
        /// All listed sub-meshes; a container follows only when the native call succeeded.
        /// </summary>
        public void Change3DModelSubMeshUsage(bool bUse)
        {
            foreach (ModelSubMeshCont m in _SubMeshInfoList)
            {
                // Only a positive native result counts as success. With zero or a negative result,
                // the container keeps its old flag.
                if (Change3DModelSubMeshUsage(m.MeshIdx, m.ModelID, bUse ? 1 : 0) > 0)
                {
                    m.IsUsed_Internal = bUse;
                }
            }
        }

        /// <summary>
        /// Keeps PointSelList in step with the native point list and selects the point the notice is
        /// about; false when the notice is not one of the list's.
        /// </summary>
        public bool OnSceneGraphNotifyMsg(ref SceneGraph_NMHDR hdr)
        {
            // Filled by Get3DPointSelDesc for the Add and Changed notices only.
            PointSelDesc pt = new PointSelDesc();
            UInt64 id = hdr.PtID;
            // Looked up before the switch. The result is null when no container has the id, and
            // with duplicate ids the first match is used.
            PointSelDescCont cont = _PointSelList.FirstOrDefault(p => p.ID == id);

            switch ((SceneGraphNotifyCmdTyp)hdr.Code)
            {
                case SceneGraphNotifyCmdTyp.PointSelDesc_Add:
                    // A non-positive result means the point could not be read, so nothing is added
                    // and false is returned.
                    if (Native.Get3DPointSelDesc(id, ref pt) <= 0)
                        return false;
                    cont = new PointSelDescCont(ref pt, this);
                    _PointSelList.Add(cont);
                    break;
                case SceneGraphNotifyCmdTyp.PointSelDesc_Remove:
                    // Removing an unknown id does nothing but still returns true. The early return
                    // skips MoveCurrentTo, so the current item is never set to a removed
                    // container.
                    if (cont != null)
                        _PointSelList.Remove(cont);
                    return true;
                case SceneGraphNotifyCmdTyp.PointSel_Changed:
                    if ((cont == null) || (Native.Get3DPointSelDesc(id, ref pt) <= 0))
                        return false;
                    cont.Set(ref pt);
                    // By WPF convention, an empty property name tells bindings that every property
                    // of the container may have changed.
                    cont.OnPropertyChanged(string.Empty);
                    break;
                case SceneGraphNotifyCmdTyp.PointSel_New_List:
                    SimpleDataList l = new SimpleDataList(SimpleDataList.ElementTyp.PointSelDesc);
                    // Cleared before the read, so if the native read fails the list stays empty
                    // and true is still returned.
                    _PointSelList.Clear();
                    if (Native.Get3DPointSelDescList(ref l) > 0)
                    {
                        PointSelDesc[] lst = l.AsMeshPointSelDescList;
                        // A null array leaves the list empty.
                        for (int i = 0; lst != null && i < lst.Length; i++)
                            _PointSelList.Add(new PointSelDescCont(ref lst[i], this));
                    }
                    Native.ClearDynDataList(ref l);
                    // Returns before MoveCurrentTo, so after a reload the current item is left to
                    // the collection view.
                    return true;
                default:
                    return false;
            }
            // Only Add and Changed reach this line. Moving the default view's current item makes
            // the added or changed point current for views bound to that collection.
            CollectionViewSource.GetDefaultView(_PointSelList).MoveCurrentTo(cont);
            return true;
        }

        #endregion Methods

        /// <summary>
        /// P/Invoke declarations for the library. The name carries no extension, and the loader
        /// resolves it. Entry points that take strings declare CharSet.Unicode, so their strings
        /// are marshalled as UTF-16.
        /// </summary>
        private static class Native
        {
            private const string cDll = "PointPickerDllW";

            [DllImport(cDll)] public static extern int CreateNativeGLWnd(ref IntPtr hWndGL, int x, int y, int cx, int cy, IntPtr hWndParent, uint id);
            [DllImport(cDll)] public static extern int ChangeNativeGLWnd(int x, int y, int cx, int cy, int bHide, int bRepaint);
            /// <summary>
            /// With default marshalling, a bool parameter travels as a 4-byte Win32 BOOL.
            /// </summary>
            [DllImport(cDll)] public static extern int DestroyNativeGLWnd(bool bFreeModel);
            [DllImport(cDll)] public static extern int GetParentWndRect(ref WindowState st, ref double l, ref double t, ref double w, ref double h);
            [DllImport(cDll)] public static extern int SetParentWndRect(WindowState st, double l, double t, double w, double h);
            [DllImport(cDll)] public static extern int GetDrawDesc(ref SceneGraph_DrawDesc d);
            [DllImport(cDll)] public static extern int Activate3DPointSel();
            /// <summary>
            /// PD_3DModelParam is passed by value, and the model id comes back by ref.
            /// </summary>
            [DllImport(cDll, CharSet = CharSet.Unicode)] public static extern int Generate3DModel(ref uint modelID, PD_3DModelParam param, string defaultPath);
            [DllImport(cDll, CharSet = CharSet.Unicode)] public static extern int Load3DModel(ref uint modelID, string configFile, string ccsName, string defaultPath);
            [DllImport(cDll)] public static extern int SetDefaultViewPose(bool bTwisted);
            /// <summary>
            /// l is passed by ref, so the library can fill the list in place; its element type is
            /// set by the caller's constructor argument.
            /// </summary>
            [DllImport(cDll)] public static extern int Get3DModelSubMeshInfo(ref SimpleDataList l, uint modelID);
            [DllImport(cDll)] public static extern int Change3DModelSubMeshUsage(uint meshIdx, uint modelID, int bUse);
            [DllImport(cDll)] public static extern int ClearDynDataList(ref SimpleDataList l);
            [DllImport(cDll)] public static extern int Set3DPointSelDescList(ref SimpleDataList l);
            [DllImport(cDll)] public static extern int Get3DPointSelDescList(ref SimpleDataList l);
            [DllImport(cDll)] public static extern int Set3DPointSelDesc(ref PointSelDesc d, ulong id);
            [DllImport(cDll)] public static extern int Get3DPointSelDesc(ulong id, ref PointSelDesc d);
            [DllImport(cDll)] public static extern int DeleteSelectedPoint(ulong id);
            [DllImport(cDll, CharSet = CharSet.Unicode)] public static extern int Load3DPointSelDescListFromFile(string path);
            [DllImport(cDll, CharSet = CharSet.Unicode)] public static extern int Save3DPointSelDescListToFile(string path);
            [DllImport(cDll, CharSet = CharSet.Unicode)] public static extern int Set3DModelTexFromFile(string path);
            [DllImport(cDll)] public static extern int Reset3DModelTex();
        }
    }
}
