/*
 * Inspector for the Dome surface kind. Its content comes entirely from the themed style keyed by
 * this type, and ParamGroupTyp is inherited from the base.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：环幕参数 - 球幕
    /// </summary>
    public class InspectorCtrl_SurfaceParam_Dome : InspectorCtrl_Base
    {
        static InspectorCtrl_SurfaceParam_Dome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_SurfaceParam_Dome), new FrameworkPropertyMetadata(typeof(InspectorCtrl_SurfaceParam_Dome)));
        }

        public InspectorCtrl_SurfaceParam_Dome()
        {
            // The control itself never takes focus; the controls in its template still can.
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
