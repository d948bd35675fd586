/*
 * A list box that wraps its items in View_Display containers and, whenever its items change, makes
 * the enclosing OwnCtrl measure again, so that the desktop size and offset are worked out anew
 * from the current display list.
 */
using ProjectDesignViewModel;
using System.Windows;
using System.Windows.Controls;

namespace DesktopConfigCtrl
{
    public class View_Displays : ListBox
    {
        public View_Displays()
        {
            Focusable = false;
        }

        static View_Displays()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_Displays), new FrameworkPropertyMetadata(typeof(View_Displays)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // When no OwnCtrl ancestor is found, nothing is invalidated and the old desktop size
            // stays.
            OwnCtrl _ownCtrl = CommonHelper_UI.VisualElementsHelper.FindVisualParent<OwnCtrl>(this, true);
            if (_ownCtrl != null)
            {
                _ownCtrl.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Every item that is not already a View_Display gets a new one, which the cast to
        /// View_Display in IdentifyAllDisplays depends on.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new View_Display();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is View_Display;
        }
    }
}
