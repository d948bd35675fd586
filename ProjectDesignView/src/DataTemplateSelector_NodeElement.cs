using System.Windows;
using System.Windows.Controls;
using PDProxy;
using ProjectDesignViewModel;

namespace ProjectDesignView
{
    /// <summary>
    /// Picks a node's template by its item type: the key (ComponentResourceKey of this type and the kind's name)
    /// of a DataTemplate in Themes/Generic.xaml; other node elements get the "Default" template.
    /// </summary>
    public class DataTemplateSelector_NodeElement : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement tCnt = container as FrameworkElement;
            if (tCnt == null || item == null)
            {
                return null;
            }
            string sKey = "Default";
            if (item is ViewModel_Node tNode && !(item is ViewModel_InterfaceNode))
            {
                switch (tNode.ItemTyp)
                {
                    case ItemTyp.Computer: sKey = "Computer"; break;
                    case ItemTyp.Projector: sKey = "Projector"; break;
                    case ItemTyp.Display: sKey = "Display"; break;
                    case ItemTyp.Camera_Network: sKey = "Camera"; break;
                    case ItemTyp.Surface_Regular: sKey = "Surface"; break;
                    case ItemTyp.Helper_Eye_Point: sKey = "EyePoint"; break;
                    case ItemTyp.Helper_Export: sKey = "Export"; break;
                    default: sKey = "NoParam"; break;
                }
            }
            return tCnt.TryFindResource(new ComponentResourceKey(typeof(DataTemplateSelector_NodeElement), sKey)) as DataTemplate;
        }
    }
}
