/*
 * Points WPF at the default style keyed by this monitor panel inspector and turns off focus on the
 * control itself; its content and behaviour come from that style and InspectorCtrl_Base.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：监视器参数 - 监视器面板
    /// </summary>
    public class InspectorCtrl_MonitorParam_Panel : InspectorCtrl_Base
    {
        static InspectorCtrl_MonitorParam_Panel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_MonitorParam_Panel), new FrameworkPropertyMetadata(typeof(InspectorCtrl_MonitorParam_Panel)));
        }

        public InspectorCtrl_MonitorParam_Panel()
        {
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
