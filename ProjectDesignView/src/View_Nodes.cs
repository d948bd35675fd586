/*
 * Hosts the nodes in a list box that wraps each item in a View_Node container. When View_Main is
 * set, the list box makes that main view re-measure after containers exist for added or reset
 * items. The ItemsChanged handler only sets a flag, and the layout work happens in StatusChanged
 * once the generator reports ContainersGenerated.
 */
using System.Windows.Controls;

namespace ProjectDesignView
{
    /// <summary>
    /// Represents a list box hosting the nodes.
    /// </summary>
    internal class View_Nodes : ListBox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="View_Nodes" /> class.
        /// </summary>
        public View_Nodes()
        {
            this.Focusable = false;

            this.ItemContainerGenerator.ItemsChanged += this.OnItemContainerGenerator_ItemsChanged;
            this.ItemContainerGenerator.StatusChanged += this.OnItemContainerGenerator_StatusChanged;
        }

        private System.Windows.FrameworkElement                   _View_Main;
        public  System.Windows.FrameworkElement                   View_Main { get { return this._View_Main; } set { this._View_Main = value; } }

        /// <summary>
        /// Returns the container generated for the given item, or null when no container exists for
        /// it yet.
        /// </summary>
        internal View_Node GetAssociated_ViewNode(object dataContext)
        {
            return (View_Node)this.ItemContainerGenerator.ContainerFromItem(dataContext);
        }

        private bool _bInvalidateMainOnNextStatusChanged;
        private void OnItemContainerGenerator_ItemsChanged(object sender, System.Windows.Controls.Primitives.ItemsChangedEventArgs args)
        {
            if (this._View_Main != null)
            {
                // Only Reset and Add set the flag. Remove, Move and Replace leave the main view's
                // layout alone.
                if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset || args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    this._bInvalidateMainOnNextStatusChanged = true;
                }
            }
        }
        private void OnItemContainerGenerator_StatusChanged(object sender, System.EventArgs args)
        {
            if (this._bInvalidateMainOnNextStatusChanged && this._View_Main != null)
            {
                ItemContainerGenerator itemContainerGenerator = sender as ItemContainerGenerator;
                if (itemContainerGenerator != null && 
                    itemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    // This list box is laid out first so the new containers have sizes before the
                    // main view measures again. The flag is then cleared so later status changes
                    // skip the work.
                    this.UpdateLayout();

                    this._View_Main.InvalidateMeasure();
                    this._View_Main.UpdateLayout();

                    this._bInvalidateMainOnNextStatusChanged = false;
                }
            }
        }

        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new View_Node();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is View_Node;
        }
    }
}
