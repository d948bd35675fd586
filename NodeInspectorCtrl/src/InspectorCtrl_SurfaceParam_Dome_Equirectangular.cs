/*
 * Inspector for the Dome_Equirectangular surface kind. It differs from the Dome inspector only by
 * type, which is enough for it to pick up a separate style keyed by this class.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：环幕参数 - 球幕（等距柱状）
    /// </summary>
    public class InspectorCtrl_SurfaceParam_Dome_Equirectangular : InspectorCtrl_Base
    {
        static InspectorCtrl_SurfaceParam_Dome_Equirectangular()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_SurfaceParam_Dome_Equirectangular), new FrameworkPropertyMetadata(typeof(InspectorCtrl_SurfaceParam_Dome_Equirectangular)));
        }

        public InspectorCtrl_SurfaceParam_Dome_Equirectangular()
        {
            // The control itself never takes focus; the controls in its template still can.
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
