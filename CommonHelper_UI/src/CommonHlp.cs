using System;
using System.Globalization;

namespace CommonHelper_UI
{
  public static class CommonHlp
  {
    /// <summary>The number format that parameter values are written in.</summary>
    public static readonly IFormatProvider cDefaultNumberFormat = CultureInfo.InvariantCulture;
    /// <summary>Margin around the node bounds when the design view is centred on them.</summary>
    public const double cStdNodeMargin = 20.0;
  }
}
