/*
 * Keeps a list of IP address parameters, each paired with the interface node holding an address of
 * the same ID, built from a list of parameter groups. PGSrcList_NetAdapter_PropertyChanged empties
 * the pairs, unhooks the old list, passes every item of the new list to Update_Param_IPList and
 * hooks its change events. PGSrcList_NetAdapter_CollectionChanged keeps Param_IPList in step
 * afterwards: a Reset empties it, other changes remove pairs for old items and add pairs for new
 * ones. Only network parameter groups produce pairs.
 */
using ProjectDesignViewModel;
using CommonViewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：网卡参数
    /// </summary>
    public class InspectorCtrl_NetworkAdapterParam : Control
    {
        #region Class Constructors
        static InspectorCtrl_NetworkAdapterParam()
        {
            // Registered without a default; the constructor gives each instance its own
            // collection, which the update method and callbacks add to, remove from and clear, so
            // it must stay non-null.
            Param_IPListProperty = DependencyProperty.Register("Param_IPList", typeof(ObservableCollection<CommonViewModel.CommonObjectPair<ViewModel_NodeElement_Param, ViewModel_InterfaceNode>>),
                                                                typeof(InspectorCtrl_NetworkAdapterParam), new FrameworkPropertyMetadata());

            // The changed callback registered here is what reads the list and hooks its
            // CollectionChanged event.
            PGSrcList_NetAdapterProperty = DependencyProperty.Register("PGSrcList_NetAdapter", typeof(IEnumerable),
                                                                        typeof(InspectorCtrl_NetworkAdapterParam),
                                                                        new FrameworkPropertyMetadata(PGSrcList_NetAdapter_PropertyChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_NetworkAdapterParam), new FrameworkPropertyMetadata(typeof(InspectorCtrl_NetworkAdapterParam)));
        }

        public InspectorCtrl_NetworkAdapterParam()
        {
            Focusable = false;  //  本身不会获得焦点

            Param_IPList = new ObservableCollection<CommonObjectPair<ViewModel_NodeElement_Param, ViewModel_InterfaceNode>>();
        }
        #endregion

        #region Properties
        public IEnumerable PGSrcList_NetAdapter
        {
            get { return (IEnumerable)GetValue(PGSrcList_NetAdapterProperty); }
            set { SetValue(PGSrcList_NetAdapterProperty, value); }
        }
        public ObservableCollection<CommonViewModel.CommonObjectPair<ViewModel_NodeElement_Param, ViewModel_InterfaceNode>> Param_IPList
        {
            get { return (ObservableCollection<CommonViewModel.CommonObjectPair<ViewModel_NodeElement_Param, ViewModel_InterfaceNode>>)GetValue(Param_IPListProperty); }
            set { SetValue(Param_IPListProperty, value); }
        }
        #endregion

        #region Methods Private
        /// <summary>
        /// Adds or removes at most one pair for the group's ADDRESSSTRING parameter; other group
        /// kinds, and network groups without that parameter, change nothing.
        /// </summary>
        protected void Update_Param_IPList(object o, bool bAdd)
        {
            ViewModel_NodeElement_ParamGroup pg = o as ViewModel_NodeElement_ParamGroup;
            if (pg == null)
                return;

            if(pg.SemanticTyp == (int)ViewModel_NodeElement.SEMANTICTYP.SEM_PARAM_GROUP_NETWORK)
            {
                ViewModel_NodeElement_Param p_pg = pg.GetParam_ByTyp((int)ViewModel_NodeElement_Param.ValueTyp.VALUETYPE_ADDRESSSTRING); //  IP参数
                if (p_pg != null)
                {
                    if (bAdd)
                    {
                        ViewModel_NodeElement_Param p_ip;
                        // Searches the sibling nodes of the group's parent area; if the parent is
                        // not a ViewModel_NodeElement_Area the fallback empty collection makes the
                        // loop do nothing and no pair is added.
                        foreach (ViewModel_Node vn_node in (pg.Parent as ViewModel_NodeElement_Area)?.SubNodes ?? new ObservableCollection<ViewModel_Node>())
                        {
                            p_ip = vn_node.GetParam_ByTyp((int)ViewModel_NodeElement_Area.SEMANTICTYP.SEM_AREA_NETWORK,
                                                            (int)ViewModel_NodeElement.SEMANTICTYP.SEM_PARAM_GROUP_NETWORK,
                                                            (int)ViewModel_NodeElement_Param.ValueTyp.VALUETYPE_ADDRESSSTRING);
                            // A node matches when its network area, group and address parameter
                            // has the same ID as the group's parameter; the first match is paired
                            // and the search stops. The node is cast with as, so a matching node
                            // that is not a ViewModel_InterfaceNode is paired with null.
                            if (p_ip != null && p_pg.ID == p_ip.ID)
                            {
                                this.Param_IPList.Add(new CommonObjectPair<ViewModel_NodeElement_Param, ViewModel_InterfaceNode>(p_pg,
                                                                                                                                    vn_node as ViewModel_InterfaceNode));
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Pairs are matched by reference on Object1, not by ID. The break right
                        // after Remove matters: continuing the foreach over a changed collection
                        // would make the enumerator throw.
                        foreach (CommonObjectPair<ViewModel_NodeElement_Param, ViewModel_InterfaceNode> pair in this.Param_IPList)
                        {
                            if (pair.Object1 == p_pg)
                            {
                                Param_IPList.Remove(pair);
                                break;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Callbacks
        protected void PGSrcList_NetAdapter_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Invoke runs the update synchronously on the control's dispatcher thread, so
            // collection changes raised on another thread still edit Param_IPList on the thread
            // that owns the control.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                if (args.Action == NotifyCollectionChangedAction.Reset)
                    this.Param_IPList.Clear();
                else
                {
                    // Removals are processed before additions, so a Replace first drops the pair
                    // for the outgoing group and then searches for the incoming one.
                    if (args.OldItems != null)
                        foreach (object o in args.OldItems)
                            Update_Param_IPList(o, false);
                    if (args.NewItems != null)
                        foreach (object o in args.NewItems)
                            Update_Param_IPList(o, true);
                }
                return;
            }));
        }
        private static void PGSrcList_NetAdapter_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            InspectorCtrl_NetworkAdapterParam c = (InspectorCtrl_NetworkAdapterParam)obj;
            if (args.OldValue != null)
            {
                c.Param_IPList.Clear();
                INotifyCollectionChanged obj_notify = args.OldValue as INotifyCollectionChanged;
                if (obj_notify != null)
                    obj_notify.CollectionChanged -= c.PGSrcList_NetAdapter_CollectionChanged;
            }
            if (args.NewValue != null)
            {
                IEnumerable obj_enum = args.NewValue as IEnumerable;
                if (obj_enum != null)
                {
                    // Items already in the new list raise no change events, so they are paired
                    // here before the handler is attached.
                    foreach (object o in obj_enum)
                        c.Update_Param_IPList(o, true);
                }

                INotifyCollectionChanged obj_notify = args.NewValue as INotifyCollectionChanged;
                if (obj_notify != null)
                    obj_notify.CollectionChanged += c.PGSrcList_NetAdapter_CollectionChanged;
            }
            return;
        }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty Param_IPListProperty;
        public static readonly DependencyProperty PGSrcList_NetAdapterProperty;
        #endregion
    }
}
