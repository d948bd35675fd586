/*
 * Merges one skin's XAML dictionary, found by skin name in this assembly, into a given resource
 * dictionary.
 */
using System;
using System.Windows;

namespace PDSkin
{
  public static class SkinResourceDictonary
  {
    /// <summary>Merges the skin's dictionary (Skins/&lt;SkinTyp&gt;.xaml of this assembly) into target.</summary>
    public static void AddResourceDictionary(SkinTyp tSkin, ResourceDictionary target)
    {
      ResourceDictionary tSkinDict = new ResourceDictionary();
      // The enum name becomes the file name, so SkinTyp.Dark loads Skins/Dark.xaml.
      tSkinDict.Source = new Uri("pack://application:,,,/ProjectDesignSkin;component/Skins/" + tSkin + ".xaml", UriKind.Absolute);
      target.MergedDictionaries.Add(tSkinDict);
    }
  }
}
