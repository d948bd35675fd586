/*
 * Adorner view for a light input interface that uses the same survey of unconnected light outputs
 * as View_LightIn but filters differently. A candidate without an interface is listed as "=> New
 * Interface". An existing interface is listed only if its own PreferedElementView is IrisRing. On
 * "connect" the missing interface is created first if needed, then the transfer node, output
 * first.
 */
using ProjectDesignViewModel;
using System;
using System.Linq;
using System.Windows;

namespace InterfaceNodeAdorner
{
    public class View_LightIn_Reflected : View_Base
    {
        static View_LightIn_Reflected()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_LightIn_Reflected),
                                                                      new FrameworkPropertyMetadata(typeof(View_LightIn_Reflected)));
        }

        protected override void OnIsConnectedChanged(DependencyPropertyChangedEventArgs args)
        {
            if (this.DataContext is ViewModel_InterfaceNode IN)
            {
                // The owning node is passed as the grandparent, or null if that is not a
                // ViewModel_Node.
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

            var IN = this.DataContext as ViewModel_InterfaceNode;
            var VW = (IN?.Parent?.Parent as ViewModel_Node);

            Candidates.Clear();

            // The list is filled only if an owning ViewModel_Node exists, even though the filter
            // below does not use it.
            if (_lCandidates is not null && VW is not null)
            {
                // i counts every candidate, including hidden ones, so each key is a position in
                // _lCandidates. Example: for [A, B, C] with only B shown, B's key is 1.
                foreach (var O in _lCandidates)
                {
                    IN = O.Object2;

                    if (IN is null)
                        Candidates.Add(new CommonHelper_UI.SimpleComboBoxElement(i, O.Object1.Name + " => New Interface"));
                    else if (IN.PreferedElementView == PreferedElementViewTyp.IrisRing)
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
                // A null Object2 marks a "new interface" entry and leaves IDO empty.
                var IDO = Can.Object2?.GUID ?? Guid.Empty;

                // An interface of the surveyed type is created on Object1's node with Object3.ID,
                // unless that type is ImgIn. If IDO is still empty afterwards, the connect test is
                // skipped.
                if(IDO == Guid.Empty && _ConnectToInterfaceTyp != InterfaceTyp.ImgIn)
                    VM.SetRequest_NodeArea_Create_InterfaceItem(ref IDO,
                                                                Can.Object1.GUID,
                                                                Can.Object3.ID,
                                                                _ConnectToInterfaceTyp);

                if (IDO != Guid.Empty && IDT != Guid.Empty &&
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
