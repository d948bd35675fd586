/*
 * Has no members beyond pointing WPF at the default style keyed by this type, which supplies
 * everything shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：无参数
    /// </summary>
    public class InspectorCtrl_NoParam : Control
    {
        static InspectorCtrl_NoParam()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_NoParam), new FrameworkPropertyMetadata(typeof(InspectorCtrl_NoParam)));
        }
    }
}
