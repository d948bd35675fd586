/*
 * Small control for an image output's desktop display part that turns an identification display on
 * or off with a click. Changing the bubble size or border recomputes the inner ellipse size, its
 * margin and an icon scale. A press starts in OnMouseDown and is tracked in _MouseI until
 * OnMouseUp; the mouse is captured in between. On a valid click, the interface's IdentTimer
 * decides between two calls on the display's parameter group: hiding the test pattern, or showing
 * the ident and starting the timer.
 */
using CommonAdorner;
using CommonHelper_UI;
using ProjectDesignViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace InterfaceNodeAdorner
{
    /// <summary>
    /// Not focusable. Its mouse handlers mark the events they process as handled.
    /// </summary>
    public class View_ImgOut_DesktopDisplayPart_Ident : Control, ICommonAdornerContent
    {
        public View_ImgOut_DesktopDisplayPart_Ident()
        {
            this.Focusable = false;
            this.DataContextChanged += Control_DataContextChanged;
        }

        static View_ImgOut_DesktopDisplayPart_Ident()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(View_ImgOut_DesktopDisplayPart_Ident),
                                                                      new FrameworkPropertyMetadata(typeof(View_ImgOut_DesktopDisplayPart_Ident)));
        }

        /// <summary>
        /// Holds the press state from OnMouseDown until OnMouseUp clears it.
        /// </summary>
        private CommonHelper_UI.MouseHandling _MouseI;

        /// <summary>
        /// Always returns null and ignores assignments.
        /// </summary>
        public FrameworkElement ExternMouseEventSink { get => null; set { } }

        /// <summary>
        /// The callback on this property and on IdentBubbleBorder keeps EllipseSize, EllipseMargin
        /// and IconTransform up to date.
        /// </summary>
        public static readonly DependencyProperty IdentBubbleSizeProperty =
                                                      DependencyProperty.Register("IdentBubbleSize",
                                                                                  typeof(double), typeof(View_ImgOut_DesktopDisplayPart_Ident),
                                                                                  new FrameworkPropertyMetadata(0.0d, Ellipse_PropertyChanged));
        public double IdentBubbleSize
        {
            get => (double)GetValue(IdentBubbleSizeProperty);
            set => SetValue(IdentBubbleSizeProperty, value);
        }

        public static readonly DependencyProperty IdentBubbleBorderProperty =
                                                      DependencyProperty.Register("IdentBubbleBorder",
                                                                                  typeof(double), typeof(View_ImgOut_DesktopDisplayPart_Ident),
                                                                                  new FrameworkPropertyMetadata(0.0d, Ellipse_PropertyChanged));
        public double IdentBubbleBorder
        {
            get => (double)GetValue(IdentBubbleBorderProperty);
            set => SetValue(IdentBubbleBorderProperty, value);
        }

        /// <summary>
        /// This property has no change callback, so it does not affect the derived ellipse values.
        /// </summary>
        public static readonly DependencyProperty IdentFontSizeProperty =
                                                      DependencyProperty.Register("IdentFontSize",
                                                                                  typeof(double), typeof(View_ImgOut_DesktopDisplayPart_Ident),
                                                                                  new FrameworkPropertyMetadata(0.0d));
        public double IdentFontSize
        {
            get => (double)GetValue(IdentFontSizeProperty);
            set => SetValue(IdentFontSizeProperty, value);
        }

        /// <summary>
        /// Written by Ellipse_PropertyChanged from the bubble size and border.
        /// </summary>
        public static readonly DependencyProperty EllipseSizeProperty =
                                                      DependencyProperty.Register("EllipseSize",
                                                                                  typeof(double), typeof(View_ImgOut_DesktopDisplayPart_Ident),
                                                                                  new FrameworkPropertyMetadata(0.0d));
        public double EllipseSize
        {
            get => (double)GetValue(EllipseSizeProperty);
            set => SetValue(EllipseSizeProperty, value);
        }

        public static readonly DependencyProperty EllipseMarginProperty =
                                                      DependencyProperty.Register("EllipseMargin",
                                                                                  typeof(Thickness), typeof(View_ImgOut_DesktopDisplayPart_Ident),
                                                                                  new FrameworkPropertyMetadata(new Thickness(0.0d)));
        public Thickness EllipseMargin
        {
            get => (Thickness)GetValue(EllipseMarginProperty);
            set => SetValue(EllipseMarginProperty, value);
        }

        /// <summary>
        /// Defaults to identity until the bubble size or border changes.
        /// </summary>
        public static readonly DependencyProperty IconTransformProperty =
                                                      DependencyProperty.Register("IconTransform",
                                                                                  typeof(Transform), typeof(View_ImgOut_DesktopDisplayPart_Ident),
                                                                                  new FrameworkPropertyMetadata(Transform.Identity));
        public Transform IconTransform
        {
            get => (Transform)GetValue(IconTransformProperty);
            set => SetValue(IconTransformProperty, value);
        }

        private void Control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
        }

        /// <summary>
        /// The ellipse is the bubble minus the border on both sides, and the icon scale is the
        /// ellipse size divided by 30. Example: size 40 and border 5 give an ellipse of 30, a
        /// margin of 5 on every side and a scale of 1.0. Size 70 and border 5 give 60 and a scale
        /// of 2.0.
        /// </summary>
        private static void Ellipse_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (obj is View_ImgOut_DesktopDisplayPart_Ident I)
            {
                Double fBorderOffset = I.IdentBubbleBorder;

                Double fEllipseSize = (I.IdentBubbleSize - (2.0d * fBorderOffset));
                I.EllipseSize = fEllipseSize;
                I.EllipseMargin = new Thickness(fBorderOffset);

                fEllipseSize /= 30.0d;
                I.IconTransform = new ScaleTransform(fEllipseSize, fEllipseSize);
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs args)
        {
            // A second button pressed during an ongoing action is ignored.
            if (_MouseI.IsOnAction)
                return;

            // Only a button that maps to a single-select flag starts a ClickDown. Any other button
            // leaves _MouseI idle and the event unhandled.
            MousePropertyFlag eFlags = MouseHandling.GetMousePropertyFlag(args.ChangedButton);
            if (MouseHandling.IsSingleSelectProp(eFlags))
                _MouseI.InitToAction(MouseAction.ClickDown, eFlags,
                                     args.GetPosition(this), this);

            if(_MouseI.IsOnAction)
            {
                // Capture lets OnMouseUp arrive even if the pointer leaves the control.
                this.CaptureMouse();
                args.Handled = true;
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs args)
        {
            if (_MouseI.IsNotOnAction)
                return;

            // The release counts as a click only if the action is still ClickDown, IsOnDownPt
            // accepts the release position, and the press was single-select.
            if (_MouseI.Action == MouseAction.ClickDown &&
                _MouseI.IsOnDownPt(args.GetPosition(this)) &&
                _MouseI.IsSingleSelectDownProp)
                if (this.DataContext is ViewModel_InterfaceNode IN &&
                    IN.GetDisplayDesktopRect(out Rect rcDesk, out ViewModel_NodeElement_ParamGroup PG))
                {
                    // An active timer means the click hides the test pattern. The timer stops only
                    // if hiding reports success.
                    if (IN.IdentTimer.IsActive)
                    {
                        if (PG.DesktopDisplay_HideTestPattern(rcDesk))
                            IN.IdentTimer.Stop();
                    }
                    else
                    {
                        string strSrc = null;
                        // The source label is the name of the node owning the output side of the
                        // connected transfer. If there is none, or the name is blank, an empty
                        // string is passed.
                        if (IN.ConnectedTransferNode is ViewModel_TransferNode TN &&
                            TN.InterfaceOut?.Parent?.Parent is ViewModel_Node VM &&
                            !string.IsNullOrWhiteSpace(VM.Name))
                            strSrc = VM.Name;

                        // The timer's duration in milliseconds goes to the display call. The timer
                        // starts only if the call returns true.
                        if (PG.DesktopDisplay_Ident(rcDesk, IN.ShortName ?? "", strSrc ?? "", (uint)(IN.IdentTimer?.DurationMS??0)))
                            IN.IdentTimer.Start();
                    }
                }

            // Every release that follows an action clears the state and releases capture, whether
            // or not it counted as a click.
            _MouseI.Clear();
            this.ReleaseMouseCapture();
            args.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs args)
        {
            // Moves are marked handled only while a press is in progress.
            if (_MouseI.IsNotOnAction)
                return;

            args.Handled = true;
        }
    }
}
