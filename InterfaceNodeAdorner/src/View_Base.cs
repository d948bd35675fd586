using CommonHelper_UI;
using CommonViewModel;
using ProjectDesignViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace InterfaceNodeAdorner
{
    /// <summary>
    /// Base of the interface adorners: own description, the candidates to connect to and a command
    /// that runs OnCmd_Execute with "connect" or "unconnect".
    /// </summary>
    public class View_Base : Control
    {
        protected List<CommonObjectTriple<ViewModel_Node, ViewModel_InterfaceNode, ViewModel_NodeElement_Area>> _lCandidates;
        protected InterfaceTyp _ConnectToInterfaceTyp;

        private readonly ObservableCollection<SimpleComboBoxElement> _Candidates = new ObservableCollection<SimpleComboBoxElement>();
        private readonly ICommand _Cmd;

        public View_Base()
        {
            _Cmd = new DelegateCommand_OneParam<string>(OnCmd_Execute);
            this.DataContextChanged += Control_DataContextChanged;
        }

        public static readonly DependencyProperty IsConnectedProperty =
                                                      DependencyProperty.Register("IsConnected",
                                                                                  typeof(bool), typeof(View_Base),
                                                                                  new FrameworkPropertyMetadata(false, IsConnected_PropertyChanged));
        public bool IsConnected
        {
            get => (bool)GetValue(IsConnectedProperty);
            set => SetValue(IsConnectedProperty, value);
        }

        /// <summary>
        /// The value of the selected candidate (SimpleComboBoxElement.Value), -1 when none.
        /// </summary>
        public static readonly DependencyProperty CandidatesSelProperty =
                                                      DependencyProperty.Register("CandidatesSel",
                                                                                  typeof(int), typeof(View_Base),
                                                                                  new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public int CandidatesSel
        {
            get => (int)GetValue(CandidatesSelProperty);
            set => SetValue(CandidatesSelProperty, value);
        }

        public static readonly DependencyProperty OwnDescProperty =
                                                      DependencyProperty.Register("OwnDesc",
                                                                                  typeof(string), typeof(View_Base),
                                                                                  new FrameworkPropertyMetadata(string.Empty));
        public string OwnDesc
        {
            get => (string)GetValue(OwnDescProperty);
            set => SetValue(OwnDescProperty, value);
        }

        public ObservableCollection<SimpleComboBoxElement> Candidates => _Candidates;

        public ICommand OnCmd => _Cmd;

        /// <summary>
        /// Nodes and links come and go while the adorner stays, so the candidates are surveyed
        /// again whenever their list is opened.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (Template.FindName("_CandidatesBox", this) is ComboBox tBox)
                tBox.DropDownOpened += (s, e) => OnIsConnectedChanged(new DependencyPropertyChangedEventArgs(IsConnectedProperty, IsConnected, IsConnected));
        }

        private static void IsConnected_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ((View_Base)obj).OnIsConnectedChanged(args);
        }

        /// <summary>
        /// A new context whose connected state equals the old one does not change IsConnected, so
        /// the candidates of the new interface are surveyed here.
        /// </summary>
        private void Control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            bool bConnected = IsConnected;

            OnControl_DataContextChanged(args);

            if (IsConnected == bConnected)
                OnIsConnectedChanged(new DependencyPropertyChangedEventArgs(IsConnectedProperty, bConnected, bConnected));
        }

        /// <summary>
        /// IsConnected is true whenever the interface has a transfer node.
        /// </summary>
        protected virtual void OnControl_DataContextChanged(DependencyPropertyChangedEventArgs args)
        {
            CreateOwnDesc();

            var BiLD = new Binding("ConnectedTransferNode") { Mode = BindingMode.OneWay,
                                                              Converter = Converter_ExistenceToBool.Instance };
            BindingOperations.SetBinding(this, IsConnectedProperty, BiLD);
        }

        protected virtual void OnIsConnectedChanged(DependencyPropertyChangedEventArgs args)
        {
            FillCandidatesList();
        }

        /// <summary>
        /// A refilled list starts without a selection, so connect does nothing until one is chosen.
        /// </summary>
        protected virtual void FillCandidatesList()
        {
            CandidatesSel = -1;
        }

        protected virtual void CreateOwnDesc()
        {
            OwnDesc = (DataContext as ViewModel_InterfaceNode)?.GetDetailedDesc() ?? string.Empty;
        }

        protected virtual void OnCmd_Execute(string param)
        {
        }
    }
}
