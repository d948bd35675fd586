/*
 * A binding converter that turns any non-null source into true and null into false; one shared
 * instance is exposed.
 */
using System.Windows.Data;

namespace CommonViewModel
{
  /// <summary>True when the bound object exists (is not null).</summary>
  public class Converter_ExistenceToBool : IValueConverter
  {
    static private Converter_ExistenceToBool _Instance = new Converter_ExistenceToBool();
    static public Converter_ExistenceToBool Instance { get { return _Instance; } }

    public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value != null;
    }
    public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Binding.DoNothing leaves the source untouched, so a two-way binding never writes back
      // through this converter.
      return Binding.DoNothing;
    }
  }
}
