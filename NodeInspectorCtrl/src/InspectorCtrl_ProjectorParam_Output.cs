/*
 * Points WPF at the default style keyed by this output projector inspector and turns off focus on
 * the control itself; everything else comes from that style and InspectorCtrl_Base.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：输出投影机参数
    /// </summary>
    public class InspectorCtrl_ProjectorParam_Output : InspectorCtrl_Base
    {
        static InspectorCtrl_ProjectorParam_Output()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_ProjectorParam_Output), new FrameworkPropertyMetadata(typeof(InspectorCtrl_ProjectorParam_Output)));
        }

        public InspectorCtrl_ProjectorParam_Output()
        {
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
