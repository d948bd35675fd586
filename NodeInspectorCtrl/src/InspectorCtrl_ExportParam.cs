/*
 * Presents the export settings of a node as a WPF control. It fills two picker lists, export
 * formats and image formats, from the node view model it gets as DataContext, and keeps one
 * settings table per parameter group, keyed by setting type and exposed as a dependency property.
 * Assigning ParamGroupSrcList empties every table, reads each group in the new source into the
 * table registered for its group type in ParamGroupList, and subscribes to the source so later
 * added, removed or replaced groups are mirrored. Each group that is read is also subscribed to
 * through its own wrapper handler, so edits to its settings patch that group's table, with all
 * such patching run through the control's dispatcher. The constructor must create the tables and
 * the registry before any source is assigned, because the update code reads the tables back
 * through their dependency properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using CommonHelper_UI;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:NodeInspectorCtrl"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:NodeInspectorCtrl;assembly=NodeInspectorCtrl"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:InspectorCtrl_ExportParam/>
    ///
    /// </summary>
    public class InspectorCtrl_ExportParam : System.Windows.Controls.Control
    {
        /// <summary>
        /// Runs once for the type, before the first instance is built.
        /// </summary>
        static InspectorCtrl_ExportParam()
        {
            // Points the default style key at this type, so WPF looks for a theme style keyed on
            // InspectorCtrl_ExportParam rather than the one for the base Control class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata(typeof(InspectorCtrl_ExportParam)));
        }

        /// <summary>
        /// Builds the per-instance state that every later method relies on: seventeen empty
        /// settings tables, the registry that ties each group type to its handler and table
        /// property, and the two format lists that OnDataContextChanged refills.
        /// </summary>
        public InspectorCtrl_ExportParam() :
            base()
        {
            Focusable = false;
            // This subscription is what fills the caption and both format lists in this class;
            // until the first DataContext change they stay at their defaults and are empty.
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);

            // Each instance needs its own tables because these dependency properties have no
            // default, and a dictionary given as a metadata default would be shared by every
            // instance. They must exist before ParamGroupSrcList is set, because SetParamGroup,
            // ClearParamList and the handlers fetch them through GetValue and call Clear on them,
            // which throws on null.
            this.ParamList_Exclude = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_DisplaySplit = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_MappingVCnt = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_MappingSpecial = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Special = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Grid = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Addon = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Destination = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_DestinationAddon = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Transfer = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Transfer_Remote = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_AutoStart = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_SpecialAPI = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_MPCDI = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_SpecialBlend = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Triangulation = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();
            this.ParamList_Text = new Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>();

            // Registry keyed by group type. Object1 holds the group currently hooked for that type
            // and is null until one arrives, Object2 is the handler that keeps its table in step,
            // and Object3 is the dependency property whose dictionary holds its settings. A source
            // group whose type has no entry here is skipped by SetParamGroup.
            this.ParamGroupList = new Dictionary<PDProxy.ParamGroupTyp, CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>>();
            // Each group type gets its own wrapper method, so the shared
            // ParamList_CollectionChanged learns which table to patch without looking at the
            // sender, and the -= calls remove exactly the delegate that was added for that type.
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Exclude,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Exclude_CollectionChanged, InspectorCtrl_ExportParam.ParamList_ExcludeProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.DisplaySplit,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_DisplaySplit_CollectionChanged, InspectorCtrl_ExportParam.ParamList_DisplaySplitProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.MappingVCnt,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_MappingVCnt_CollectionChanged, InspectorCtrl_ExportParam.ParamList_MappingVCntProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.MappingSpecial,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_MappingSpecial_CollectionChanged, InspectorCtrl_ExportParam.ParamList_MappingSpecialProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Special,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Special_CollectionChanged, InspectorCtrl_ExportParam.ParamList_SpecialProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Grid,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Grid_CollectionChanged, InspectorCtrl_ExportParam.ParamList_GridProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Addon,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Addon_CollectionChanged, InspectorCtrl_ExportParam.ParamList_AddonProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Destination,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Destination_CollectionChanged, InspectorCtrl_ExportParam.ParamList_DestinationProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.DestinationAddon,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_DestinationAddon_CollectionChanged, InspectorCtrl_ExportParam.ParamList_DestinationAddonProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Transfer,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Transfer_CollectionChanged, InspectorCtrl_ExportParam.ParamList_TransferProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Transfer_Remote,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Transfer_Remote_CollectionChanged, InspectorCtrl_ExportParam.ParamList_Transfer_RemoteProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.AutoStart,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_AutoStart_CollectionChanged, InspectorCtrl_ExportParam.ParamList_AutoStartProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.SpecialAPI,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_SpecialAPI_CollectionChanged, InspectorCtrl_ExportParam.ParamList_SpecialAPIProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.MPCDI,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_MPCDI_CollectionChanged, InspectorCtrl_ExportParam.ParamList_MPCDIProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.SpecialBlend,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_SpecialBlend_CollectionChanged, InspectorCtrl_ExportParam.ParamList_SpecialBlendProperty));
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Triangulation,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Triangulation_CollectionChanged, InspectorCtrl_ExportParam.ParamList_TriangulationProperty));
            // Last of the seventeen entries. A new group type needs a table property, a wrapper
            // handler and an entry here; without the entry, its groups are rejected by
            // SetParamGroup and their settings never reach a table.
            ParamGroupList.Add
                (PDProxy.ParamGroupTyp.Text,
                new CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>
                    (null, ParamList_Text_CollectionChanged, InspectorCtrl_ExportParam.ParamList_TextProperty));

            // Created once here and then only cleared and refilled by this class, so anything
            // bound to them keeps the same collection instance and sees each change through
            // ObservableCollection's notifications.
            ExportFormatTypes = new ObservableCollection<SimpleComboBoxElement>();
            ImageFormatTypes = new ObservableCollection<SimpleComboBoxElement>();
        }

        /// <summary>
        /// Caption text. OnDataContextChanged sets it to the target description followed by "
        /// Export"; it is empty until that first runs.
        /// </summary>
        public string DesignTargetDesc
        {
            get { return (string)GetValue(DesignTargetDescProperty); }
            set { SetValue(DesignTargetDescProperty, value); }
        }
        public static readonly DependencyProperty DesignTargetDescProperty =
            DependencyProperty.Register("DesignTargetDesc", typeof(string), typeof(InspectorCtrl_ExportParam),
            new FrameworkPropertyMetadata(""));

        /// <summary>
        /// Source of setting groups. Assigning it resets every table and reads the new source. If
        /// the source also implements INotifyCollectionChanged, later additions, removals and
        /// replacements are mirrored. Items that are not ViewModel_NodeElement_ParamGroup, or whose
        /// group type is not registered, are skipped.
        /// </summary>
        public IEnumerable ParamGroupSrcList
        {
            get { return (IEnumerable)GetValue(ParamGroupSrcListProperty); }
            set { SetValue(ParamGroupSrcListProperty, value); }
        }
        /// <summary>
        /// The property-changed callback is where all table filling starts; the default value is
        /// null, so the tables stay empty until a source is assigned.
        /// </summary>
        public static readonly DependencyProperty ParamGroupSrcListProperty =
            DependencyProperty.Register("ParamGroupSrcList", typeof(IEnumerable),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata(ParamGroupSrcList_PropertyChanged));

        /// <summary>
        /// Group registry as a dependency property. SetParamGroup, the handlers and ClearParamLists
        /// all read it through GetValue, so assigning a different dictionary changes which group
        /// types are recognised and which entries get cleared.
        /// </summary>
        public Dictionary<PDProxy.ParamGroupTyp, CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>> ParamGroupList
        {
            get { return (Dictionary<PDProxy.ParamGroupTyp, CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>>)GetValue(ParamGroupListProperty); }
            set { SetValue(ParamGroupListProperty, value); }
        }
        public static readonly DependencyProperty ParamGroupListProperty =
            DependencyProperty.Register("ParamGroupList", typeof(Dictionary<PDProxy.ParamGroupTyp, CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        /// <summary>
        /// Settings of the group registered as Exclude, keyed by each setting's type.
        /// SetParamGroup, ClearParamList and the Exclude handler empty and refill this dictionary
        /// in place rather than assigning a new one, and a plain Dictionary raises no change events
        /// of its own.
        /// </summary>
        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Exclude
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_ExcludeProperty); }
            set { SetValue(ParamList_ExcludeProperty, value); }
        }
        public static readonly DependencyProperty ParamList_ExcludeProperty =
            DependencyProperty.Register("ParamList_Exclude", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        /// <summary>
        /// As with every table, the update code reaches this one only through the dependency
        /// property stored in the registry (here ParamList_DisplaySplitProperty), never through
        /// this accessor; the accessor's setter is used by the constructor.
        /// </summary>
        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_DisplaySplit
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_DisplaySplitProperty); }
            set { SetValue(ParamList_DisplaySplitProperty, value); }
        }
        public static readonly DependencyProperty ParamList_DisplaySplitProperty =
            DependencyProperty.Register("ParamList_DisplaySplit", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_MappingVCnt
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_MappingVCntProperty); }
            set { SetValue(ParamList_MappingVCntProperty, value); }
        }
        public static readonly DependencyProperty ParamList_MappingVCntProperty =
            DependencyProperty.Register("ParamList_MappingVCnt", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_MappingSpecial
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_MappingSpecialProperty); }
            set { SetValue(ParamList_MappingSpecialProperty, value); }
        }
        public static readonly DependencyProperty ParamList_MappingSpecialProperty =
            DependencyProperty.Register("ParamList_MappingSpecial", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Special
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_SpecialProperty); }
            set { SetValue(ParamList_SpecialProperty, value); }
        }
        public static readonly DependencyProperty ParamList_SpecialProperty =
            DependencyProperty.Register("ParamList_Special", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Grid
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_GridProperty); }
            set { SetValue(ParamList_GridProperty, value); }
        }
        public static readonly DependencyProperty ParamList_GridProperty =
            DependencyProperty.Register("ParamList_Grid", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Addon
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_AddonProperty); }
            set { SetValue(ParamList_AddonProperty, value); }
        }
        public static readonly DependencyProperty ParamList_AddonProperty =
            DependencyProperty.Register("ParamList_Addon", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Destination
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_DestinationProperty); }
            set { SetValue(ParamList_DestinationProperty, value); }
        }
        public static readonly DependencyProperty ParamList_DestinationProperty =
            DependencyProperty.Register("ParamList_Destination", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_DestinationAddon
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_DestinationAddonProperty); }
            set { SetValue(ParamList_DestinationAddonProperty, value); }
        }
        public static readonly DependencyProperty ParamList_DestinationAddonProperty =
            DependencyProperty.Register("ParamList_DestinationAddon", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Transfer
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_TransferProperty); }
            set { SetValue(ParamList_TransferProperty, value); }
        }
        public static readonly DependencyProperty ParamList_TransferProperty =
            DependencyProperty.Register("ParamList_Transfer", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Transfer_Remote
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_Transfer_RemoteProperty); }
            set { SetValue(ParamList_Transfer_RemoteProperty, value); }
        }
        public static readonly DependencyProperty ParamList_Transfer_RemoteProperty =
            DependencyProperty.Register("ParamList_Transfer_Remote", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_AutoStart
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_AutoStartProperty); }
            set { SetValue(ParamList_AutoStartProperty, value); }
        }
        public static readonly DependencyProperty ParamList_AutoStartProperty =
            DependencyProperty.Register("ParamList_AutoStart", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_SpecialAPI
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_SpecialAPIProperty); }
            set { SetValue(ParamList_SpecialAPIProperty, value); }
        }
        public static readonly DependencyProperty ParamList_SpecialAPIProperty =
            DependencyProperty.Register("ParamList_SpecialAPI", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_MPCDI
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_MPCDIProperty); }
            set { SetValue(ParamList_MPCDIProperty, value); }
        }
        public static readonly DependencyProperty ParamList_MPCDIProperty =
            DependencyProperty.Register("ParamList_MPCDI", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_SpecialBlend
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_SpecialBlendProperty); }
            set { SetValue(ParamList_SpecialBlendProperty, value); }
        }
        public static readonly DependencyProperty ParamList_SpecialBlendProperty =
            DependencyProperty.Register("ParamList_SpecialBlend", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Triangulation
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_TriangulationProperty); }
            set { SetValue(ParamList_TriangulationProperty, value); }
        }
        public static readonly DependencyProperty ParamList_TriangulationProperty =
            DependencyProperty.Register("ParamList_Triangulation", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        /// <summary>
        /// Last table, filled from the group held under ParamGroupTyp.Text. If a caller assigns a
        /// new dictionary, later updates go into that new one, because they look it up through
        /// ParamList_TextProperty on each call.
        /// </summary>
        public Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> ParamList_Text
        {
            get { return (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(ParamList_TextProperty); }
            set { SetValue(ParamList_TextProperty, value); }
        }
        public static readonly DependencyProperty ParamList_TextProperty =
            DependencyProperty.Register("ParamList_Text", typeof(Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        /// <summary>
        /// Choices for the export-format picker. Each element pairs an ExportFormatTyp value, cast
        /// to int, with its description text. Which values appear depends on the node's view model
        /// at the last DataContext change.
        /// </summary>
        public ObservableCollection<SimpleComboBoxElement> ExportFormatTypes
        {
            get { return (ObservableCollection<SimpleComboBoxElement>)GetValue(ExportFormatTypesProperty); }
            set { SetValue(ExportFormatTypesProperty, value); }
        }
        public static readonly DependencyProperty ExportFormatTypesProperty =
            DependencyProperty.Register("ExportFormatTypes", typeof(ObservableCollection<SimpleComboBoxElement>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());

        /// <summary>
        /// Choices for the image-format picker: every ImageFormatTyp index below __UpperBound with
        /// its description. Unlike the export list, it does not depend on the node.
        /// </summary>
        public ObservableCollection<SimpleComboBoxElement> ImageFormatTypes
        {
            get { return (ObservableCollection<SimpleComboBoxElement>)GetValue(ImageFormatTypesProperty); }
            set { SetValue(ImageFormatTypesProperty, value); }
        }
        public static readonly DependencyProperty ImageFormatTypesProperty =
            DependencyProperty.Register("ImageFormatTypes", typeof(ObservableCollection<SimpleComboBoxElement>),
            typeof(InspectorCtrl_ExportParam), new FrameworkPropertyMetadata());



        /// <summary>
        /// Rebuilds the caption and both format lists from the current DataContext. It reads
        /// DataContext rather than args.NewValue. Any value that is not a ViewModel_Node falls back
        /// to no extended features and the description "unknown".
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ProjectDesignViewModel.ViewModel_Node vmN = DataContext as ProjectDesignViewModel.ViewModel_Node;

            // Null propagation covers a missing node and a node whose ViewModel is null; both
            // count as no extended features.
            bool bExtendedFeature = vmN?.ViewModel?.ExtendedFeature ?? false;
            // For example, a null DataContext gives "unknown", so the caption becomes "unknown
            // Export" and, since extended features are off, the basic four-format list is used.
            string sDesc = vmN?.ViewModel?.DesignTargetDesc ?? "unknown";

            DesignTargetDesc = sDesc + " Export";

            // Cleared rather than replaced, so bound pickers keep the same collection and no
            // choices from the previous node survive.
            ExportFormatTypes.Clear();
            // The exact-match description test comes before the extended-feature test, so this
            // target gets only single-channel MP4 even when extended features are on. The ==
            // comparison is ordinal and case-sensitive.
            if (sDesc == "Exaplay 2")
            {
                // The element's value is the enum's int, and its label is the description table
                // entry at that same index, so the table needs an entry for every enum value used
                // here.
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_MP4,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_MP4]));
            }
            else if (bExtendedFeature)
            {
                // Extended list of sixteen formats. It is the only list that offers None, and it
                // is used only when the description differs from the special target.
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.None,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.None]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_MP4,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_MP4]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_WEBM,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_WEBM]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_Multiple,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_Multiple]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.VirtualDesktopX_MultiFile,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.VirtualDesktopX_MultiFile]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.MultiChannel_MP4,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.MultiChannel_MP4]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.MultiChannel_HAP,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.MultiChannel_HAP]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.VirtualVCnt,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.VirtualVCnt]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.VirtualDesktop_EXA,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.VirtualDesktop_EXA]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_HAP,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_HAP]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.Multichannel_HAP_IBL,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.Multichannel_HAP_IBL]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_HAP_IBL,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_HAP_IBL]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_HKV,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_HKV]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_HKV_IBL,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_HKV_IBL]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.Multichannel_HAP_vdnx,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.Multichannel_HAP_vdnx]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_HAP_vdnx,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_HAP_vdnx]));
            }
            else
            {
                // Basic list of four formats, used when the description differs from the special
                // target and extended features are off or unavailable.
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_MP4,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_MP4]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.SingleChannel_WEBM,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.SingleChannel_WEBM]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.VirtualVCnt,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.VirtualVCnt]));
                ExportFormatTypes.Add(new SimpleComboBoxElement
                    ((int)PDProxy.ExportFormatTyp.VirtualDesktop_EXA,
                    PDProxy.ExportFormatHlp.clExportFormatTypDesc[(int)PDProxy.ExportFormatTyp.VirtualDesktop_EXA]));
            }

            ImageFormatTypes.Clear();
            // Walks indices 0 up to __UpperBound minus one; for example, a bound of 3 adds indices
            // 0, 1 and 2. The bound itself is never added. clImageFormatTypDesc needs at least
            // that many entries, or the indexing throws.
            for (int iImageFormat = 0; iImageFormat < (int)PDProxy.CommonDesignHlp.ImageFormatTyp.__UpperBound; iImageFormat++)
            {
                ImageFormatTypes.Add(new SimpleComboBoxElement
                    (iImageFormat,
                    PDProxy.CommonDesignHlp.clImageFormatTypDesc[iImageFormat]));
            }
        }

        /// <summary>
        /// Attaches a source group when bClear is false, or detaches it when bClear is true, then
        /// refreshes its table. It returns false and changes nothing when src is not a
        /// ViewModel_NodeElement_ParamGroup or its SemanticTyp has no registry entry; otherwise it
        /// returns true. Attaching the same instance again keeps a single subscription and only
        /// refills the table.
        /// </summary>
        protected bool SetParamGroup(object src, bool bClear)
        {
            ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup pget = src as ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup;
            // Non-group items in a source, including null, end here; callers ignore the result.
            if (pget == null) { return false; }

            CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty> t;
            // The group's SemanticTyp, cast to ParamGroupTyp, picks the registry entry. For
            // example, a group whose SemanticTyp equals ParamGroupTyp.Grid is handled by the Grid
            // entry and fills ParamList_Grid.
            if (!ParamGroupList.TryGetValue((PDProxy.ParamGroupTyp)pget.SemanticTyp, out t)) { return false; }

            // Detaching unhooks whatever group the entry holds, which need not be src itself; the
            // table is then emptied below.
            if (bClear)
            {
                if (t.Object1 != null)
                {
                    // Unhooks the handler stored for this type, the same delegate that attaching
                    // added.
                    t.Object1.NodeElements.CollectionChanged -= t.Object2;
                    t.Object1 = null;
                }
            }
            else
            {
                // Reference comparison. A different instance of the same group type replaces the
                // held one, and the handler moves with it, so the old group's later edits no
                // longer reach the table.
                if (src != t.Object1)
                {
                    if (t.Object1 != null)
                    {
                        t.Object1.NodeElements.CollectionChanged -= t.Object2;
                    }
                    t.Object1 = pget;
                    // From here on, edits to this group's settings reach
                    // ParamList_CollectionChanged with this group's type. The hook is added before
                    // the refill below.
                    t.Object1.NodeElements.CollectionChanged += t.Object2;
                }
            }

            // The table is found through the dependency property stored in the entry, so a
            // dictionary assigned later by a caller is the one that gets filled.
            Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> d = (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(t.Object3);
            // Always rebuilt from scratch rather than merged, so settings that left the group
            // while it was held also leave the table.
            d.Clear();
            if (!bClear)
            {
                foreach (var ne in pget.NodeElements)
                {
                    // Keyed by the element's SemanticTyp cast to ParamTyp. Two elements with the
                    // same type make Add throw ArgumentException, and an element that is not a
                    // ViewModel_NodeElement_Param makes the cast throw InvalidCastException.
                    // Either one stops the fill partway, with only the earlier elements in the
                    // table while the group stays hooked.
                    d.Add((PDProxy.ParamTyp)ne.SemanticTyp, (ProjectDesignViewModel.ViewModel_NodeElement_Param)ne);
                }
            }

            return true;
        }

        /// <summary>
        /// Detaches one registry entry: unhooks its group, forgets it and empties its table. It
        /// matches the detach branch of SetParamGroup, but works from the entry instead of a source
        /// item, so it serves after a Reset or a source swap, when the old items are not at hand.
        /// </summary>
        protected void ClearParamList(CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty> pgI)
        {
            if (pgI.Object1 != null)
            {
                pgI.Object1.NodeElements.CollectionChanged -= pgI.Object2;
                pgI.Object1 = null;
            }

            ((Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(pgI.Object3)).Clear();
        }

        /// <summary>
        /// Detaches every registered group and empties every table. It is used when the group
        /// source is reset or replaced.
        /// </summary>
        protected void ClearParamLists()
        {
            // Enumerates the registry as currently stored in the dependency property. Only each
            // entry's contents change, not the dictionary's keys.
            foreach (KeyValuePair<PDProxy.ParamGroupTyp, CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>> kvP in (Dictionary<PDProxy.ParamGroupTyp, CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty>>)GetValue(ParamGroupListProperty))
            {
                ClearParamList(kvP.Value);
            }
        }

        /// <summary>
        /// Patches one group's table from a change in that group's settings collection. tPG comes
        /// from the per-group wrapper, and sender is not used. The work runs synchronously on the
        /// control's dispatcher thread; when raised on that thread, it runs inline.
        /// </summary>
        protected void ParamList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args, PDProxy.ParamGroupTyp tPG)
        {
            // Invoke blocks the raising thread until the delegate finishes, so args are read
            // before the raiser continues.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action
                (delegate ()
                {
                    CommonViewModel.CommonObjectTriple<ProjectDesignViewModel.ViewModel_NodeElement_ParamGroup, NotifyCollectionChangedEventHandler, DependencyProperty> t;
                    // An unregistered type leaves nothing to patch.
                    if (!ParamGroupList.TryGetValue(tPG, out t)) { return; }

                    // Reset carries no OldItems, so the table cannot be patched item by item. It
                    // is emptied; the group stays hooked, so settings added later still arrive.
                    if (args.Action == NotifyCollectionChangedAction.Reset)
                    {
                        ((Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(t.Object3)).Clear();
                    }
                    else
                    {
                        Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param> d = (Dictionary<PDProxy.ParamTyp, ProjectDesignViewModel.ViewModel_NodeElement_Param>)GetValue(t.Object3);
                        // Removals come before additions, so a Replace whose old and new settings
                        // share a type X ends with the new one: old X is removed, then new X is
                        // added.
                        if (args.OldItems != null)
                        {
                            foreach (var oi in args.OldItems)
                            {
                                // Items that are not settings are skipped without error.
                                ProjectDesignViewModel.ViewModel_NodeElement_Param vm = oi as ProjectDesignViewModel.ViewModel_NodeElement_Param;
                                if (vm != null)
                                {
                                    // Removing a key that is absent just returns false.
                                    d.Remove((PDProxy.ParamTyp)vm.SemanticTyp);
                                }
                            }
                        }
                        if (args.NewItems != null)
                        {
                            foreach (var ni in args.NewItems)
                            {
                                ProjectDesignViewModel.ViewModel_NodeElement_Param vm = ni as ProjectDesignViewModel.ViewModel_NodeElement_Param;
                                if (vm != null)
                                {
                                    PDProxy.ParamTyp nt = (PDProxy.ParamTyp)vm.SemanticTyp;
                                    ProjectDesignViewModel.ViewModel_NodeElement_Param v;
                                    // An existing key is overwritten where Add would throw, so
                                    // among settings of one type the last one reported wins. For
                                    // example, adding A and then B, both of type X, leaves B in
                                    // the table.
                                    if (d.TryGetValue(nt, out v))
                                    {
                                        d[nt] = vm;
                                    }
                                    else
                                    {
                                        d.Add(nt, vm);
                                    }
                                }
                            }
                        }
                    }
                }
                ));
        }

        /// <summary>
        /// Wrappers, one per group type, each forwarding to ParamList_CollectionChanged with its
        /// fixed group type. These are the handlers the registry hooks onto each group's settings
        /// collection.
        /// </summary>
        protected void ParamList_Exclude_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Exclude);
        }

        protected void ParamList_DisplaySplit_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.DisplaySplit);
        }

        protected void ParamList_MappingVCnt_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.MappingVCnt);
        }

        protected void ParamList_MappingSpecial_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.MappingSpecial);
        }

        protected void ParamList_Special_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Special);
        }

        protected void ParamList_Grid_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Grid);
        }

        protected void ParamList_Addon_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Addon);
        }

        protected void ParamList_Destination_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Destination);
        }

        protected void ParamList_DestinationAddon_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.DestinationAddon);
        }

        protected void ParamList_Transfer_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Transfer);
        }

        protected void ParamList_Transfer_Remote_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Transfer_Remote);
        }

        protected void ParamList_AutoStart_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.AutoStart);
        }

        protected void ParamList_SpecialAPI_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.SpecialAPI);
        }

        protected void ParamList_MPCDI_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.MPCDI);
        }

        protected void ParamList_SpecialBlend_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.SpecialBlend);
        }

        protected void ParamList_Triangulation_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Triangulation);
        }

        /// <summary>
        /// Forwards changes of the group held under ParamGroupTyp.Text to the ParamList_Text table.
        /// </summary>
        protected void ParamList_Text_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            ParamList_CollectionChanged(sender, args, PDProxy.ParamGroupTyp.Text);
        }

        /// <summary>
        /// Mirrors changes of the group source: removed groups are detached, added groups are
        /// attached, and Reset detaches everything. Like the per-group handler, it runs
        /// synchronously on the control's dispatcher.
        /// </summary>
        protected void ParamGroupSrcList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action
                (delegate ()
                {
                    // Reset carries no item lists, so every table is emptied and every group
                    // unhooked. Groups still in the source are not read again here.
                    if (args.Action == NotifyCollectionChangedAction.Reset)
                    {
                        ClearParamLists();
                    }
                    else
                    {
                        // Old items are handled before new ones, so a Replace of group A by group
                        // B of the same type leaves B hooked: detaching drops A and empties the
                        // table, then attaching hooks B and fills the table from B.
                        if (args.OldItems != null)
                        {
                            foreach (var oi in args.OldItems)
                            {
                                // Non-group items and unregistered types make SetParamGroup return
                                // false, and that result is ignored here.
                                SetParamGroup(oi, true);
                            }
                        }
                        if (args.NewItems != null)
                        {
                            foreach (var ni in args.NewItems)
                            {
                                // An added group of a type already held takes over that type's
                                // entry and table.
                                SetParamGroup(ni, false);
                            }
                        }
                    }
                }
                ));
        }

        /// <summary>
        /// Runs when ParamGroupSrcList is assigned. Order matters: all tables are emptied and all
        /// groups unhooked, the old source is unsubscribed, every item of the new source is
        /// attached, and only then is the new source subscribed to.
        /// </summary>
        private static void ParamGroupSrcList_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            InspectorCtrl_ExportParam c = (InspectorCtrl_ExportParam)obj;

            // Clears even when the new source holds the same groups, so nothing from the old
            // source lingers. A null new value leaves every table empty and nothing hooked.
            c.ClearParamLists();

            if (args.OldValue != null)
            {
                INotifyCollectionChanged incc = args.OldValue as INotifyCollectionChanged;
                if (incc != null)
                {
                    // Without this, the old source would keep calling into this control and could
                    // change the tables after it was replaced.
                    incc.CollectionChanged -= c.ParamGroupSrcList_CollectionChanged;
                }
            }
            if (args.NewValue != null)
            {
                IEnumerable iet = args.NewValue as IEnumerable;
                if (iet != null)
                {
                    // Reads the current contents once. A source that is a plain IEnumerable
                    // without change notifications is not read again until ParamGroupSrcList is
                    // reassigned.
                    foreach (var ni in iet)
                    {
                        c.SetParamGroup(ni, false);
                    }
                }
                INotifyCollectionChanged incc = args.NewValue as INotifyCollectionChanged;
                if (incc != null)
                {
                    // Subscribed after the initial read, so the initial contents are attached only
                    // by the loop above, never through the handler.
                    incc.CollectionChanged += c.ParamGroupSrcList_CollectionChanged;
                }
            }
        }
    }
}
