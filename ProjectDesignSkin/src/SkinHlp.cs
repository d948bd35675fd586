using System;

namespace PDSkin
{
  public static class SkinHlp
  {
    /// <summary>The skin named by sSkin (case-insensitive); an unknown name gives the default skin.</summary>
    public static SkinTyp ParseSkinTyp(string sSkin)
    {
      foreach (SkinTyp tSkin in Enum.GetValues<SkinTyp>())
      {
        if (tSkin != SkinTyp.Undef && string.Equals(tSkin.ToString(), sSkin, StringComparison.OrdinalIgnoreCase))
        {
          return tSkin;
        }
      }
      return SkinTyp.Default;
    }
  }
}
