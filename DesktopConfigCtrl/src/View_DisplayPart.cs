/*
 * Describes one rectangular part of a View_Display together with the interface node shown in it
 * and the countdown timer that IdentifyAllDisplays reads to know whether the part's identification
 * pattern is showing. When there is an interface node, its timer is taken, so parts of the same
 * node share one; otherwise the part creates a timer of its own.
 */
using CommonHelper_UI;
using CommonViewModel;
using DesktopConfigCtrl;
using ProjectDesignViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace DesktopConfigCtrl
{
    public class View_DisplayPart
    {
        protected Rect _rPart;
        protected View_Display _ViewDisplay;
        protected ViewModel_InterfaceNode _InterfaceNode;
        /// <summary>
        /// True only when the constructor created the timer itself, meaning the part and not an
        /// interface node owns it.
        /// </summary>
        protected bool _bOwnIdentTimer;
        protected CommonCountdownTimer _IdentTimer;


        public View_DisplayPart(Rect rPart, View_Display viewDisplay, ViewModel_InterfaceNode interfaceNode)
        {
            _rPart = rPart;
            _ViewDisplay = viewDisplay;
            _InterfaceNode = interfaceNode;

            if(interfaceNode != null)
            {
                _bOwnIdentTimer = false;
                _IdentTimer = interfaceNode.IdentTimer;
            }
            else
            {
                _bOwnIdentTimer = true;
                _IdentTimer = new CommonCountdownTimer(10000, 500);
            }
        }

        /// <summary>
        /// Stops only a timer the part created itself; a timer taken from the interface node is
        /// never stopped here.
        /// </summary>
        ~View_DisplayPart()
        {
            if(_bOwnIdentTimer && _IdentTimer != null)
            {
                _IdentTimer.Stop();
            }
        }

        public Rect PartRect
        {
            get
            {
                // Rect is a value type, so callers get a copy and cannot move the part through
                // this property.
                return _rPart;
            }
        }

        public View_Display ViewDisplay
        {
            get
            {
                return _ViewDisplay;
            }
        }

        public CommonCountdownTimer IdentTimer
        {
            get
            {
                return _IdentTimer;
            }
        }

        public ViewModel_InterfaceNode InterfaceNode
        {
            get
            {
                return _InterfaceNode;
            }
        }
    }
}
