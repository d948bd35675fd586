/*
 * Holds a parameter's range as four strings and compares two ranges by value, field by field,
 * using ordinal string equality.
 */
namespace CommonViewModel
{
  /// <summary>The value range of a parameter as text: bounds Min/Max and the first/last valid value.</summary>
  public struct CommonValue_RangeInfo
  {
    public CommonValue_RangeInfo(string sMin, string sMax, string sFirst, string sLast)
    {
      Min = sMin;
      Max = sMax;
      First = sFirst;
      Last = sLast;
    }
    public string Min { get; set; }
    public string Max { get; set; }
    public string First { get; set; }
    public string Last { get; set; }

    /// <summary>
    /// Uses empty strings, not nulls. A default(CommonValue_RangeInfo) has four null fields, so it
    /// does not compare equal to Empty.
    /// </summary>
    public static readonly CommonValue_RangeInfo Empty = new CommonValue_RangeInfo(string.Empty, string.Empty, string.Empty, string.Empty);

    public static bool operator ==(CommonValue_RangeInfo a, CommonValue_RangeInfo b)
    {
      return (a.Min == b.Min) && (a.Max == b.Max) && (a.First == b.First) && (a.Last == b.Last);
    }
    public static bool operator !=(CommonValue_RangeInfo a, CommonValue_RangeInfo b)
    {
      return !(a == b);
    }
    public override bool Equals(object o)
    {
      // A boxed value of any other type, or null, is never equal.
      return (o is CommonValue_RangeInfo r) && (this == r);
    }
    public override int GetHashCode()
    {
      // Hashes the same four fields that == compares, so equal ranges produce equal hash codes.
      return System.HashCode.Combine(Min, Max, First, Last);
    }
  }
}
