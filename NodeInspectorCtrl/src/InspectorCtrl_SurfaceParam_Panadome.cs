/*
 * Inspector for the Panadome surface kind. It adds only its own default style key, so everything
 * it shows comes from the style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：环幕参数 - 全景球幕
    /// </summary>
    public class InspectorCtrl_SurfaceParam_Panadome : InspectorCtrl_Base
    {
        static InspectorCtrl_SurfaceParam_Panadome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_SurfaceParam_Panadome), new FrameworkPropertyMetadata(typeof(InspectorCtrl_SurfaceParam_Panadome)));
        }

        public InspectorCtrl_SurfaceParam_Panadome()
        {
            // The control itself never takes focus; the controls in its template still can.
            Focusable = false;  //  本身不会获得焦点
        }
    }
}
