/*
 * Adorner view for an image input interface. When the connection state changes, it asks the view
 * model for unconnected image outputs and shows them as combo-box entries. On "connect" it creates
 * a transfer node from the chosen output to this input, and on "unconnect" it destroys the
 * existing transfer node. _lCandidates is filled by OnIsConnectedChanged and then read by
 * FillCandidatesList and OnCmd_Execute.
 */
using ProjectDesignViewModel;
using System;
using System.Linq;
using System.Windows;

namespace InterfaceNodeAdorner
{
    public class View_ImgIn : View_Base
    {
        static View_ImgIn()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_ImgIn),
                                                                      new FrameworkPropertyMetadata(typeof(View_ImgIn)));
        }

        protected override void OnIsConnectedChanged(DependencyPropertyChangedEventArgs args)
        {
            if (DataContext is ViewModel_InterfaceNode I)
            {
                // The owning node is the interface's grandparent; if that is not a ViewModel_Node,
                // null is passed. The survey also writes the interface type to connect to into
                // _ConnectToInterfaceTyp.
                _lCandidates = I.ViewModel?.GetInterfaceSurvey_UnconnectedImgOut(out _ConnectToInterfaceTyp,
                                                                                 I.Parent?.Parent as ViewModel_Node);
            }
            else
                _lCandidates?.Clear();

            base.OnIsConnectedChanged(args);
        }

        protected override void FillCandidatesList()
        {
            int i = 0;

            Candidates.Clear();

            if (_lCandidates is not null)
                foreach (var O in _lCandidates)
                    Candidates.Add(new CommonHelper_UI.SimpleComboBoxElement(i++, O.Object2.GetDetailedDesc()));

            base.FillCandidatesList();
        }

        protected override void OnCmd_Execute(string param)
        {
            if (param == "connect")
            {
                int iSel = CandidatesSel;

                // The bounds check rejects a selection outside the list, for example -1.
                if (!(DataContext is ViewModel_InterfaceNode IN) ||
                      iSel < 0 || iSel >= _lCandidates.Count)
                    return;

                ViewModel VM = IN.ViewModel;
                var Can = _lCandidates[iSel];

                var IDT = IN.GUID;
                var IDO = Can.Object2.GUID;
                // Object2 is the output side. Both the test and the create call take the output id
                // first and this input's id second.
                if (IDT != Guid.Empty && IDO != Guid.Empty &&
                     VM.TestRequest_CanConnectInterfaces(IDO, IDT))
                {
                    var ID = Guid.Empty;
                    // ID starts empty and is passed by ref, so the call can fill it; it is not
                    // read afterwards.
                    VM.SetRequest_Node_Create_Transfer(ref ID, IDO, IDT);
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
