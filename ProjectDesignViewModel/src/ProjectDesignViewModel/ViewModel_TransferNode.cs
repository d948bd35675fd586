using System;
using PDProxy;

namespace ProjectDesignViewModel
{
    /// <summary>A transfer (signal link) from an output interface to an input interface.</summary>
    public class ViewModel_TransferNode : ViewModel_NodeElement
    {
        public ViewModel_TransferNode(ViewModel viewModel, PD_ElementInfo_Transfer info, ViewModel_InterfaceNode ifOut, ViewModel_InterfaceNode ifIn)
            : base(viewModel, -1, (int)info.ItemTyp, 0, viewModel)
        {
            _GUID = info.GUID;
            InterfaceOut = ifOut;
            InterfaceIn = ifIn;
        }

        public Guid GUID
        {
            get { return _GUID; }
        }
        /// <summary>The output side of the link.</summary>
        public ViewModel_InterfaceNode InterfaceOut { get; }
        /// <summary>The input side of the link.</summary>
        public ViewModel_InterfaceNode InterfaceIn { get; }

        private readonly Guid _GUID;
    }
}
