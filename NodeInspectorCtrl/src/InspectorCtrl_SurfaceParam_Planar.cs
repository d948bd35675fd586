/*
 * Inspector for the Planar surface kind. It adds only its own default style key, so everything it
 * shows comes from the style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：环幕参数 - 平面
    /// </summary>
    public class InspectorCtrl_SurfaceParam_Planar : InspectorCtrl_Base
    {
        static InspectorCtrl_SurfaceParam_Planar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_SurfaceParam_Planar), new FrameworkPropertyMetadata(typeof(InspectorCtrl_SurfaceParam_Planar)));
        }

        public InspectorCtrl_SurfaceParam_Planar()
        {
            // The control itself never takes focus; the controls in its template still can.
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
