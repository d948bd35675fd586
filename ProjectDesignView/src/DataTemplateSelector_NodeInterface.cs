using System.Windows;
using System.Windows.Controls;
using ProjectDesignViewModel;

namespace ProjectDesignView
{
    /// <summary>
    /// Picks an interface node's adorner by its interface type (a light input on a surface or on another node);
    /// the templates are keyed in Themes/Generic.xaml like those of DataTemplateSelector_NodeElement.
    /// </summary>
    public class DataTemplateSelector_NodeInterface : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement tCnt = container as FrameworkElement;
            ViewModel_InterfaceNode tIf = item as ViewModel_InterfaceNode;
            if (tCnt == null || tIf == null)
            {
                return null;
            }
            string sKey;
            switch (tIf.InterfaceTyp)
            {
                case InterfaceTyp.ImgIn: sKey = "ImgIn"; break;
                case InterfaceTyp.ImgOut: sKey = "ImgOut"; break;
                case InterfaceTyp.LightIn: sKey = (tIf.PreferedElementView == PreferedElementViewTyp.IrisRing) ? "LightIn" : "LightIn_Reflected"; break;
                default: sKey = "Default"; break;
            }
            return tCnt.TryFindResource(new ComponentResourceKey(typeof(DataTemplateSelector_NodeInterface), sKey)) as DataTemplate;
        }
    }
}
