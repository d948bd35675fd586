using CommonHelper_UI;
using PDProxy;
using ProjectDesignViewModel;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace NodeInspectorCtrl
{
    /// <summary>
    /// A parameter value is text in CommonHlp.cDefaultNumberFormat; a combo box value is an int.
    /// </summary>
    public class Converter_StrToInt : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int iVal;
            return int.TryParse(value as string, NumberStyles.Integer, CommonHlp.cDefaultNumberFormat, out iVal) ? (object)iVal : null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is int iVal) ? iVal.ToString(CommonHlp.cDefaultNumberFormat) : Binding.DoNothing;
        }
    }
    /// <summary>
    /// A switch parameter holds "1" (on) or "0" (off) as text.
    /// </summary>
    public class Converter_StrToBool : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int iVal;
            return int.TryParse(value as string, NumberStyles.Integer, CommonHlp.cDefaultNumberFormat, out iVal) && iVal > 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool b && b) ? "1" : "0";
        }
    }
    /// <summary>
    /// A parameter's SemanticTyp (ParamTyp) to its label.
    /// </summary>
    public class Converter_ParamTypToDesc : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is int t) ? ParamHlp.GetStdDesc((ParamTyp)t) : string.Empty;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// True for a parameter's SemanticTyp (ParamTyp) whose metric is Yes_No, i.e. a switch.
    /// </summary>
    public class Converter_ParamTypIsSwitch : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is int t) && t > 0 && t < (int)ParamTyp.Undef && ParamHlp.clParamSemanticCategory[t, 2] == (int)ParamMetricTyp.Yes_No;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Shows a parameter group of the node only when it is the node's own (not inherited from an interface inside),
    /// not hidden, and of the inspector's ParamGroupTyp (Undef: any). Values: SemanticTyp, SettingsFlag, ParamGroupTyp.
    /// </summary>
    public class Converter_ParamGroupVisibility : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool bShow = (values[0] is int t) && (values[1] is int f) && (values[2] is ParamGroupTyp tShow) &&
                         (f & (int)ParamGroupSettingFlag.Inherit_From_Inside) == 0 && !ParamGroupHlp.IsHidden(f) &&
                         (tShow == ParamGroupTyp.Undef || (int)tShow == t);
            return bShow ? Visibility.Visible : Visibility.Collapsed;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// The parameter groups of the node's area of type ConverterParameter (ItemAreaTyp), or null. The node's area
    /// count is bound as the second value, so that the area is looked up again when the node's areas change.
    /// </summary>
    public class Converter_NodeAreaGroups : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ViewModel_Node vn = values[0] as ViewModel_Node;
            return (vn != null && parameter is ItemAreaTyp t) ? vn.GetArea(t)?.NodeElements : null;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
