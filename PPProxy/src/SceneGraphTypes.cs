/*
 * Declares two enumerations whose members count up from zero, each ending with Undef.
 */
namespace PPProxy {
  public enum SceneGrapCullModeTyp {
    Model = 0,
    None,
    CW,
    CCW,
    Undef
  }

  /// <summary>
  /// Backed by uint, so values run from None = 0 to Undef = 6.
  /// </summary>
  public enum SceneGraphNotifyCmdTyp : uint {
    None = 0,
    PointSelDesc_Add,
    PointSelDesc_Remove,
    PointSel_Changed,
    PointSel_New_List,
    Clear_Focus,
    Undef
  }
}
