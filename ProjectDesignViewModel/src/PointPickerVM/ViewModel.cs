/*
 * Holds the model window's state between the view and the point picker DLL. SetDrawDesc reads the
 * DLL's draw options, forces the model's cull mode and writes them back. OnSceneGraphNotifyMsg
 * updates, adds or removes point containers as the picker reports changes, and makes a changed
 * point the current item. The bulk usage methods set the IsUsed flag of each point or sub-mesh in
 * turn.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using PPProxy;

namespace PointPickerVM
{
    /// <summary>
    /// View model of the 3D model window: the surface's model parameters, its sub-meshes and the
    /// picked points, kept in step with the point picker through its notifications.
    /// </summary>
    public class ViewModel : INotifyPropertyChanged
    {
        public ViewModel(PDProxy.PD_3DModelParam param)
        {
            _ModelParam = param;
        }

        #region View accessible

        public PDProxy.PD_3DModelParam ModelParam
        {
            get
            {
                return _ModelParam;
            }
        }

        /// <summary>
        /// uint.MaxValue while no model is generated.
        /// </summary>
        public uint ModelID
        {
            get
            {
                return _ModelID;
            }
            // Raises no PropertyChanged, so bindings do not see a new ID.
            set
            {
                _ModelID = value;
            }
        }

        public bool CanGenerateMarker
        {
            get
            {
                return _bCanGenerateMarker;
            }
            set
            {
                // Raises PropertyChanged only when the value actually changes.
                if (_bCanGenerateMarker != value)
                {
                    _bCanGenerateMarker = value;

                    OnPropertyChanged("CanGenerateMarker");
                }
            }
        }

        public ObservableCollection<ModelSubMeshCont> SubMeshInfoList
        {
            get
            {
                return _SubMeshInfoList;
            }
        }

        public ObservableCollection<PointSelDescCont> PointSelList
        {
            get
            {
                return _PointSelList;
            }
        }

        /// <summary>
        /// Both draw options read the local copy last fetched in SetDrawDesc; before that call they
        /// are 0 and false. Neither raises PropertyChanged.
        /// </summary>
        public int DrawOption_MarkerPtLevel
        {
            get
            {
                return _DrawDesc._MarkerPtLevel;
            }
        }

        public bool DrawOption_TwistedDefaultPose
        {
            get
            {
                return _DrawDesc._TwistedDefaultPose > 0;
            }
        }

        #endregion // View accessible

        #region administration

        /// <summary>
        /// Starts from the point picker's draw description (restored from the stored view
        /// configuration) and hands it back with the cull mode the model parameters force.
        /// </summary>
        public void SetDrawDesc()
        {
            // Reading first keeps every other option as the DLL holds it, so only the cull mode is
            // replaced when the struct is written back.
            DllProxy.GetDrawDesc(ref _DrawDesc);
            _DrawDesc._tCullMode = _ModelParam._ModelUse_ForceCulMode;
            DllProxy.SetDrawDesc(ref _DrawDesc);
        }

        /// <summary>
        /// Returns true when the notification changed the point list.
        /// </summary>
        public bool OnSceneGraphNotifyMsg(ref SceneGraph_NMHDR hdr)
        {
            PDProxy.PD_3DModelPoint pt;
            ulong ptID = hdr.PtID;
            // Found before the switch so adds, changes and removals all reuse the same lookup by
            // point ID.
            PointSelDescCont cont = _PointSelList.FirstOrDefault(p => p.ID == ptID);

            switch ((SceneGraphNotifyCmdTyp)hdr.Code)
            {
                case SceneGraphNotifyCmdTyp.PointSelDesc_Add:
                case SceneGraphNotifyCmdTyp.PointSel_Changed:
                    // When the DLL cannot supply the point, the list stays unchanged.
                    if (DllProxy.Get3DPointSelDesc(ptID, out pt) <= 0)
                    {
                        return false;
                    }
                    if (cont == null)
                    {
                        cont = new PointSelDescCont(ref pt);
                        _PointSelList.Add(cont);
                    }
                    else
                    {
                        cont.Set(ref pt);
                        // A null name tells bindings that all properties changed, since Set raises
                        // nothing.
                        cont.OnPropertyChanged(null);
                    }
                    // Makes the added or changed point the current item of the default view, so
                    // selectors bound to it follow.
                    CollectionViewSource.GetDefaultView(_PointSelList).MoveCurrentTo(cont);
                    return true;

                case SceneGraphNotifyCmdTyp.PointSelDesc_Remove:
                    if (cont != null)
                    {
                        _PointSelList.Remove(cont);
                    }
                    // Reported as a change whether or not a matching container existed.
                    return true;

                case SceneGraphNotifyCmdTyp.PointSel_New_List:
                    SimpleDataList list;

                    // Cleared before the fetch, so a failed fetch leaves the list empty.
                    _PointSelList.Clear();
                    if (DllProxy.Get3DPointSelDescList(out list) > 0)
                    {
                        PDProxy.PD_3DModelPoint[] ptList = list.AsMeshPointSelDescList;
                        // A null array (empty list or wrong element type) gives a count of 0, so
                        // nothing is added.
                        ulong listSz = (ptList == null) ? 0 : list.ListSz;

                        for (ulong i = 0; i < listSz; ++i)
                        {
                            _PointSelList.Add(new PointSelDescCont(ref ptList[i]));
                        }
                    }
                    // Releases the native list whatever the fetch returned.
                    DllProxy.ClearDynDataList(out list);
                    return true;
            }
            // Any other command code leaves the list untouched.
            return false;
        }

        public void ChangePointSelDescUseAll(bool bUse)
        {
            foreach (PointSelDescCont pt in _PointSelList)
            {
                // Each point goes through its IsUsed setter, so one DLL call is made per point
                // whose flag differs, and a refused point keeps its old flag.
                pt.IsUsed = bUse;
            }
        }

        public void Change3DModelSubMeshUsage(bool bUse)
        {
            foreach (ModelSubMeshCont mesh in _SubMeshInfoList)
            {
                mesh.IsUsed = bUse;
            }
        }

        #endregion // administration

        #region INotifyPropertyChanged

        public virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // INotifyPropertyChanged

        protected PDProxy.PD_3DModelParam                   _ModelParam;
        protected uint                                      _ModelID = uint.MaxValue;
        protected bool                                      _bCanGenerateMarker = false;
        protected SceneGraph_DrawDesc                       _DrawDesc = new SceneGraph_DrawDesc();
        protected ObservableCollection<ModelSubMeshCont>    _SubMeshInfoList = new ObservableCollection<ModelSubMeshCont>();
        protected ObservableCollection<PointSelDescCont>    _PointSelList = new ObservableCollection<PointSelDescCont>();
    }
}
