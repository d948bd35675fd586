/*
 * WPF binding converters: one maps an int to a bool and back, the other inverts a bool into
 * Visibility so true hides the element. Each exposes one shared instance.
 */
using System.Windows;
using System.Windows.Data;

namespace TelnoLin
{
	public class Converter_IntToBool : IValueConverter
	{
		static private Converter_IntToBool _Instance = new Converter_IntToBool();
		static public Converter_IntToBool Instance { get { return _Instance; } }

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only a boxed int above zero gives true; null, zero, negatives and other types such
			// as long give false.
			return ((value is int iVal) && (iVal > 0));
		}
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Lossy: any count above one comes back as 1.
			return (value is bool b && b) ? 1 : 0;
		}
	}
	public class Converter_BoolToVisibilityInv : IValueConverter
	{
		static private Converter_BoolToVisibilityInv _Instance = new Converter_BoolToVisibilityInv();
		static public Converter_BoolToVisibilityInv Instance { get { return _Instance; } }

		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null or any non-bool counts as false, so the element stays visible.
			return ((value is bool b && b) ? Visibility.Collapsed : Visibility.Visible);
		}
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Hidden and Collapsed both map back to true.
			return !(value is Visibility vis && (vis == Visibility.Visible));
		}
	}
}
