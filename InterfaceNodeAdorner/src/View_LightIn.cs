/*
 * Adorner view for a light input interface. The survey lists unconnected light outputs, where a
 * candidate may lack an interface (null Object2); such entries are offered as "=> New Interface".
 * On "connect", a missing output interface is created on Object1's node first, then a transfer
 * node from it to this input. On "unconnect" the existing transfer is destroyed.
 */
using ProjectDesignViewModel;
using System;
using System.Linq;
using System.Windows;

namespace InterfaceNodeAdorner
{
    public class View_LightIn : View_Base
    {
        static View_LightIn()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_LightIn),
                                                                      new FrameworkPropertyMetadata(typeof(View_LightIn)));
        }

        protected override void OnIsConnectedChanged(DependencyPropertyChangedEventArgs args)
        {
            if (this.DataContext is ViewModel_InterfaceNode IN)
            {
                // Same survey as View_LightIn_Reflected. The owning node is this interface's
                // grandparent.
                _lCandidates = IN.ViewModel?.GetInterfaceSurvey_UnconnectedLightOut(out _ConnectToInterfaceTyp,
                                                                                     IN.Parent?.Parent as ViewModel_Node);
            }
            else
                _lCandidates?.Clear();


            base.OnIsConnectedChanged(args);
        }

        protected override void FillCandidatesList()
        {
            int i = 0;
            var ePreferedElementView = PreferedElementViewTyp.Default;

            var IN = this.DataContext as ViewModel_InterfaceNode;
            var VW = (IN?.Parent?.Parent as ViewModel_Node);

            Candidates.Clear();

            // Without an owning ViewModel_Node, the list stays empty.
            if (_lCandidates is not null && VW is not null)
            {

                ePreferedElementView = VW.PreferedElementView;

                // i advances for every candidate, even skipped ones, so keys keep matching
                // positions in _lCandidates while fewer entries show. Example: for [A, B, C] with
                // B filtered out, the keys are 0 and 2.
                foreach (var O in _lCandidates)
                {
                    IN = O.Object2;

                    // An existing interface is offered only if its node's PreferedElementView
                    // differs from the owning node's.
                    if (IN is null)
                        Candidates.Add(new CommonHelper_UI.SimpleComboBoxElement(i, O.Object1.Name + " => New Interface"));
                    else if (O.Object1.PreferedElementView != ePreferedElementView)
                        Candidates.Add(new CommonHelper_UI.SimpleComboBoxElement(i, IN.GetDetailedDesc()));

                    i++;
                }
            }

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
                // For a "new interface" entry Object2 is null, so IDO starts empty.
                var IDO = Can.Object2?.GUID ?? Guid.Empty;

                // With IDO empty and a survey type other than ImgIn, an interface of that type is
                // requested on Object1's node using Object3.ID, and the ref may fill IDO. If IDO
                // stays empty, no transfer is made.
                if (IDO == Guid.Empty && _ConnectToInterfaceTyp != InterfaceTyp.ImgIn)
                    VM.SetRequest_NodeArea_Create_InterfaceItem(ref IDO,
                                                                Can.Object1.GUID,
                                                                Can.Object3.ID,
                                                                _ConnectToInterfaceTyp);

                // The output id comes first and this input's id second.
                if (IDT != Guid.Empty && IDO != Guid.Empty &&
                     VM.TestRequest_CanConnectInterfaces(IDO, IDT))
                {
                    var ID = Guid.Empty;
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
