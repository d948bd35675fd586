/*
 * Adorner view for an image output interface of a desktop display part. Whenever the data context
 * changes, it rebinds NetClientOnline to the owning node's NetClientOnline and IsConnected to the
 * interface's ConnectedTransferNode. Its candidates are unconnected image inputs, labelled by
 * their node names. On "connect" it creates a transfer from this output to the chosen input, and
 * on "unconnect" it destroys the existing one.
 */
using CommonViewModel;
using ProjectDesignViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace InterfaceNodeAdorner
{
    public class View_ImgOut_DesktopDisplayPart : View_Base
    {
        /// <summary>
        /// Defaults to false and is set back to false when the data context stops being an
        /// interface node.
        /// </summary>
        public static readonly DependencyProperty NetClientOnlineProperty =
                                                      DependencyProperty.Register("NetClientOnline",
                                                                                  typeof(Boolean), typeof(View_ImgOut_DesktopDisplayPart),
                                                                                  new FrameworkPropertyMetadata(false));
        public Boolean NetClientOnline
        {
            get => (Boolean)GetValue(NetClientOnlineProperty);
            set => SetValue(NetClientOnlineProperty, value);
        }

        static View_ImgOut_DesktopDisplayPart()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_ImgOut_DesktopDisplayPart),
                                                                      new FrameworkPropertyMetadata(typeof(View_ImgOut_DesktopDisplayPart)));
        }

        protected override void OnControl_DataContextChanged(DependencyPropertyChangedEventArgs args)
        {
            // The description is rebuilt first, so it is empty whenever the new context is not an
            // interface node.
            CreateOwnDesc();

            if (args.OldValue is ViewModel_InterfaceNode)
            {
                // Each binding to the old node is cleared before its property is set to false, so
                // nothing from the previous node's state stays.
                BindingOperations.ClearBinding(this, NetClientOnlineProperty);
                NetClientOnline = false;

                BindingOperations.ClearBinding(this, View_Base.IsConnectedProperty);
                IsConnected = false;
            }

            if (args.NewValue is ViewModel_InterfaceNode)
            {
                {
                    // Parent.Parent reaches the node that owns this interface, the same
                    // grandparent passed to the candidate survey.
                    var BiLD = new Binding("Parent.Parent.NetClientOnline") { Mode = BindingMode.OneWay };
                    BindingOperations.SetBinding(this, NetClientOnlineProperty, BiLD);
                }

                {
                    // IsConnected follows ConnectedTransferNode one-way, passed through
                    // Converter_ExistenceToBool.
                    var BiLD = new Binding("ConnectedTransferNode") { Mode = BindingMode.OneWay,
                                                                      Converter = Converter_ExistenceToBool.Instance };
                    BindingOperations.SetBinding(this, IsConnectedProperty, BiLD);
                }
            }
        }

        protected override void OnIsConnectedChanged(DependencyPropertyChangedEventArgs args)
        {
            if (DataContext is ViewModel_InterfaceNode I)
            {
                // Same as the input views, except that the survey asks for unconnected image
                // inputs.
                _lCandidates = I.ViewModel?.GetInterfaceSurvey_UnconnectedImgIn(out _ConnectToInterfaceTyp,
                                                                                I.Parent?.Parent as ViewModel_Node);
            }
            else
                _lCandidates?.Clear();

            base.OnIsConnectedChanged(args);
        }

        protected override void CreateOwnDesc()
        {
            if (this.DataContext is ViewModel_InterfaceNode I)
                OwnDesc = I.GetDetailedDesc();
            else
                OwnDesc = string.Empty;
        }

        protected override void FillCandidatesList()
        {
            int i = 0;

            Candidates.Clear();

            if (_lCandidates is not null)
                foreach (var O in _lCandidates)
                    Candidates.Add(new CommonHelper_UI.SimpleComboBoxElement(i++, O.Object1.Name));

            base.FillCandidatesList();
        }

        protected override void OnCmd_Execute(string param)
        {
            if (param == "connect")
            {
                int iSel = CandidatesSel;

                if (!(DataContext is ViewModel_InterfaceNode IN) ||
                      iSel < 0 || iSel >= _lCandidates.Count)
                    return;

                ViewModel VM = IN.ViewModel;
                var Can = _lCandidates[iSel];

                var IDT = IN.GUID;
                var IDO = Can.Object2.GUID;
                // Here this interface is the output, so IDT comes first in both the test and the
                // create call, the reverse of the input views.
                if (IDT != Guid.Empty && IDO != Guid.Empty &&
                     VM.TestRequest_CanConnectInterfaces(IDT, IDO))
                {
                    var ID = Guid.Empty;
                    VM.SetRequest_Node_Create_Transfer(ref ID, IDT, IDO);
                }

            }
            else if (param == "unconnect")
            {
                if (!(DataContext is ViewModel_InterfaceNode IN))
                    return;

                // With no connected transfer node, "unconnect" does nothing.
                ViewModel_TransferNode TN = IN?.ConnectedTransferNode;
                if (TN is not null)
                    IN.ViewModel.SetRequest_Node_Destroy(TN.GUID);
            }
        }
    }
}
