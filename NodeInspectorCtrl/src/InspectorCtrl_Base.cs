/*
 * Base WPF control for the inspectors. It carries the ParamGroupTyp dependency property, which
 * defaults to Undef and which templates can bind to when choosing which groups to list. Each
 * subclass swaps in its own themed template.
 */
using System.Windows;
using System.Windows.Controls;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// 属性溯源控制类：基类
    /// </summary>
    public class InspectorCtrl_Base : Control
    {
        static InspectorCtrl_Base()
        {
            // The default template lists the parameters of the node's own groups of this type (Undef: all).
            ParamGroupTypProperty = DependencyProperty.Register("ParamGroupTyp", typeof(PDProxy.ParamGroupTyp), typeof(InspectorCtrl_Base),
                                                                new FrameworkPropertyMetadata(PDProxy.ParamGroupTyp.Undef));

            // Makes the default style lookup use a style keyed by this exact type, so the template
            // comes from this assembly's theme dictionary.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InspectorCtrl_Base), new FrameworkPropertyMetadata(typeof(InspectorCtrl_Base)));
        }

        #region Properties
        public PDProxy.ParamGroupTyp ParamGroupTyp
        {
            get { return (PDProxy.ParamGroupTyp)GetValue(ParamGroupTypProperty); }
            set { SetValue(ParamGroupTypProperty, value); }
        }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty ParamGroupTypProperty;
        #endregion
    }
}
