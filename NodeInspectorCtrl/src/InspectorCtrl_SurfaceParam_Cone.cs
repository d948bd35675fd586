/*
 * Inspector for the Cone surface kind. Its content comes entirely from the themed style keyed by
 * this type, and ParamGroupTyp is inherited from the base.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：环幕参数 - 锥面
    /// </summary>
    public class InspectorCtrl_SurfaceParam_Cone : InspectorCtrl_Base
    {
        static InspectorCtrl_SurfaceParam_Cone()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_SurfaceParam_Cone), new FrameworkPropertyMetadata(typeof(InspectorCtrl_SurfaceParam_Cone)));
        }

        public InspectorCtrl_SurfaceParam_Cone()
        {
            // The control itself never takes focus; the controls in its template still can.
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
