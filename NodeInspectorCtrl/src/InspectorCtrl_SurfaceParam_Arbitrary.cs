/*
 * Inspector for the Arbitrary surface kind. It adds nothing to the base except its own default
 * style key, so its whole look comes from a style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：环幕参数 - 任意模型
    /// </summary>
    public class InspectorCtrl_SurfaceParam_Arbitrary : InspectorCtrl_Base
    {
        static InspectorCtrl_SurfaceParam_Arbitrary()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_SurfaceParam_Arbitrary), new FrameworkPropertyMetadata(typeof(InspectorCtrl_SurfaceParam_Arbitrary)));
        }

        public InspectorCtrl_SurfaceParam_Arbitrary()
        {
            // Keeps keyboard focus off the control itself, so focus goes to the editors inside its
            // template.
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
