/*
 * Only points WPF at the default style keyed by this eye point inspector; everything else comes
 * from that style and InspectorCtrl_Base.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：视点参数
    /// </summary>
    public class InspectorCtrl_EyePoint : InspectorCtrl_Base
    {
        static InspectorCtrl_EyePoint()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_EyePoint), new FrameworkPropertyMetadata(typeof(InspectorCtrl_EyePoint)));
        }
    }
}
