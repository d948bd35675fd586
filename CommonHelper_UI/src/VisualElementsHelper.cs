using System.Windows;
using System.Windows.Media;

namespace CommonHelper_UI
{
  public static class VisualElementsHelper
  {
    /// <summary>First visual descendant of type T (depth first), or null.</summary>
    public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
    {
      if (obj == null) { return null; }
      int iCnt = VisualTreeHelper.GetChildrenCount(obj);
      for (int i = 0; i < iCnt; i++)
      {
        DependencyObject tEl = VisualTreeHelper.GetChild(obj, i);
        if (tEl is T tRes) { return tRes; }
        tRes = FindVisualChild<T>(tEl);
        if (tRes != null) { return tRes; }
      }
      return null;
    }

    /// <summary>First visual descendant (depth first) whose Name is sName, or null.</summary>
    public static FrameworkElement FindVisualChild(DependencyObject obj, string sName)
    {
      if (obj == null) { return null; }
      int iCnt = VisualTreeHelper.GetChildrenCount(obj);
      for (int i = 0; i < iCnt; i++)
      {
        DependencyObject tEl = VisualTreeHelper.GetChild(obj, i);
        if (tEl is FrameworkElement fe && fe.Name == sName) { return fe; }
        FrameworkElement tRes = FindVisualChild(tEl, sName);
        if (tRes != null) { return tRes; }
      }
      return null;
    }

    /// <summary>Nearest visual ancestor of type T, or null. With bSkipSelf false obj itself counts too.</summary>
    public static T FindVisualParent<T>(DependencyObject obj, bool bSkipSelf) where T : DependencyObject
    {
      DependencyObject tEl = bSkipSelf ? GetParent(obj) : obj;
      while (tEl != null)
      {
        if (tEl is T tRes) { return tRes; }
        tEl = GetParent(tEl);
      }
      return null;
    }

    private static DependencyObject GetParent(DependencyObject obj)
    {
      if (obj is Visual || obj is System.Windows.Media.Media3D.Visual3D) { return VisualTreeHelper.GetParent(obj); }
      return (obj as FrameworkContentElement)?.Parent;
    }
  }
}
