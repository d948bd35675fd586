using System;
using System.Windows;
using System.Windows.Input;

/// <summary>Kind of mouse action being tracked (global namespace: it must not clash with System.Windows.Input.MouseAction).</summary>
public enum MouseAction
{
  None = 0,
  ClickDown,
}

namespace CommonHelper_UI
{
  /// <summary>The pressed button and the modifier keys held with it.</summary>
  [Flags]
  public enum MousePropertyFlag
  {
    None = 0x00,
    LeftButton = 0x01,
    MiddleButton = 0x02,
    RightButton = 0x04,
    Shift = 0x10,
    Control = 0x20,
    Alt = 0x40,
  }

  /// <summary>Tracks one mouse action from its press to its release.</summary>
  public struct MouseHandling
  {
    private MouseAction _eAction;
    private MousePropertyFlag _eDownFlags;
    private Point _ptDown;

    public MouseAction Action => _eAction;
    public bool IsOnAction => _eAction != MouseAction.None;
    public bool IsNotOnAction => !IsOnAction;
    public bool IsSingleSelectDownProp => IsSingleSelectProp(_eDownFlags);

    public static MousePropertyFlag GetMousePropertyFlag(MouseButton eButton)
    {
      MousePropertyFlag eFlags = MousePropertyFlag.None;
      if (eButton == MouseButton.Left) { eFlags |= MousePropertyFlag.LeftButton; }
      else if (eButton == MouseButton.Middle) { eFlags |= MousePropertyFlag.MiddleButton; }
      else if (eButton == MouseButton.Right) { eFlags |= MousePropertyFlag.RightButton; }

      ModifierKeys eMod = Keyboard.Modifiers;
      if ((eMod & ModifierKeys.Shift) != 0) { eFlags |= MousePropertyFlag.Shift; }
      if ((eMod & ModifierKeys.Control) != 0) { eFlags |= MousePropertyFlag.Control; }
      if ((eMod & ModifierKeys.Alt) != 0) { eFlags |= MousePropertyFlag.Alt; }
      return eFlags;
    }

    /// <summary>A plain left click without modifier keys.</summary>
    public static bool IsSingleSelectProp(MousePropertyFlag eFlags)
    {
      return eFlags == MousePropertyFlag.LeftButton;
    }

    public void InitToAction(MouseAction eAction, MousePropertyFlag eFlags, Point ptDown, IInputElement src)
    {
      _eAction = eAction;
      _eDownFlags = eFlags;
      _ptDown = ptDown;
    }

    /// <summary>True when pt lies within the system drag distance of the press point.</summary>
    public bool IsOnDownPt(Point pt)
    {
      return Math.Abs(pt.X - _ptDown.X) < SystemParameters.MinimumHorizontalDragDistance &&
             Math.Abs(pt.Y - _ptDown.Y) < SystemParameters.MinimumVerticalDragDistance;
    }

    public void Clear()
    {
      this = default(MouseHandling);
    }
  }
}
