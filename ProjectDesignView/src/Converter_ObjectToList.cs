using System;
using System.Globalization;
using System.Windows.Data;

namespace ProjectDesignView
{
    /// <summary>
    /// Turns one object into a list holding it (empty for null), so that each new value gets new item containers.
    /// </summary>
    public class Converter_ObjectToList : IValueConverter
    {
        public static readonly Converter_ObjectToList Instance = new Converter_ObjectToList();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value == null) ? new object[0] : new object[] { value };
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
