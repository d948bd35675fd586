namespace PDSkin
{
  /// <summary>The skins of the designer; the first is the default.</summary>
  public enum SkinTyp
  {
    Default = 0,
    Dark,
    Undef
  }
}
