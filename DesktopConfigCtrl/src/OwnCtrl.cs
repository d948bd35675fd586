/*
 * A WPF content control that sizes and shifts its templated content so that a set of display
 * rectangles, read from the data context's display list, fits inside the control starting at the
 * origin. CalcDesktopRect joins every display rectangle into one bounding box. OnApplyTemplate and
 * MeasureOverride use that box to set the desktop size properties and a translate transform on the
 * content. The static IdentifyAllDisplays walks the list box named "_OwnCtrlCnt", reads each
 * display part's countdown timer, and then either shows an identification pattern and starts the
 * timer, or hides the pattern and stops the timer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using CommonHelper_UI;
using ProjectDesignViewModel;

namespace DesktopConfigCtrl
{
    public class OwnCtrl : ContentControl
    {
        /// <summary>
        /// Template part named "_OwnCtrlCnt"; it stays null when the template lacks that part, and
        /// OnApplyTemplate then returns before attaching any transform.
        /// </summary>
        private FrameworkElement _Cnt;
        /// <summary>
        /// Shared by OnApplyTemplate and MeasureOverride. The initializer gives MeasureOverride an
        /// object to write to before a template is applied, but the offsets only show once
        /// OnApplyTemplate attaches the transform to the content.
        /// </summary>
        TranslateTransform _TranslateTransform = new TranslateTransform(0.0, 0.0);

        /// <summary>
        /// Width and height of the joined display box, in the same units as the display rectangles;
        /// they default to 640 by 480 until a box is found.
        /// </summary>
        public static readonly DependencyProperty DesktopWidthProperty;
        public static readonly DependencyProperty DesktopHeightProperty;

        static OwnCtrl()
        {
            DesktopWidthProperty = DependencyProperty.Register("DesktopWidth",
                typeof(double),
                typeof(OwnCtrl),
                new FrameworkPropertyMetadata(640.0));
            DesktopHeightProperty = DependencyProperty.Register("DesktopHeight",
                typeof(double),
                typeof(OwnCtrl),
                new FrameworkPropertyMetadata(480.0));

            // Makes WPF look up the default style keyed by OwnCtrl rather than by ContentControl,
            // which supplies the template holding the "_OwnCtrlCnt" part.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OwnCtrl), new FrameworkPropertyMetadata(typeof(OwnCtrl)));
        }
        public double DesktopWidth
        {
            get
            {
                return (double)GetValue(DesktopWidthProperty);
            }
            set
            {
                SetValue(DesktopWidthProperty, value);
            }
        }
        public double DesktopHeight
        {
            get
            {
                return (double)GetValue(DesktopHeightProperty);
            }
            set
            {
                SetValue(DesktopHeightProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _Cnt = Template.FindName("_OwnCtrlCnt", this) as FrameworkElement;
            if (_Cnt == null)
            {
                return;
            }

            Rect rDesktop = Rect.Empty;

            // A fresh transform is made for each applied template, so content from an earlier
            // template keeps no link to the one updated later.
            _TranslateTransform = new TranslateTransform(0.0, 0.0);
            _Cnt.RenderTransform = _TranslateTransform;

            if(this.CalcDesktopRect(ref rDesktop))
            {
                // Only negative edges are shifted here: a box with Left -1920 gives X 1920, while
                // Left 100 leaves X at 0.
                if(rDesktop.Left < 0.0)
                {
                    _TranslateTransform.X = -rDesktop.Left;
                }
                if(rDesktop.Top < 0.0)
                {
                    _TranslateTransform.Y = -rDesktop.Top;
                }

                DesktopWidth = rDesktop.Width;
                DesktopHeight = rDesktop.Height;
            }
        }

        /// <summary>
        /// Measures the content first, then asks for the size of the display box when there is one.
        /// Example: displays at (-1920,0,1920,1080) and (0,0,1920,1080) give a 3840 by 1080 box and
        /// an X offset of 1920. Without a box, infinite dimensions fall back to the content's
        /// measured size and finite ones are returned unchanged.
        /// </summary>
        protected override Size MeasureOverride(Size desiredSz)
        {
            Size sz = base.MeasureOverride(desiredSz);

            Rect rDesktop = Rect.Empty;
            if (this.CalcDesktopRect(ref rDesktop))
            {
                // Unlike OnApplyTemplate, positive edges also shift the content: Left 100 gives X
                // -100, so the box's top-left corner always lands at the origin.
                _TranslateTransform.X = -rDesktop.Left;
                _TranslateTransform.Y = -rDesktop.Top;

                DesktopWidth = rDesktop.Width;
                DesktopHeight = rDesktop.Height;

                desiredSz.Width = rDesktop.Width;
                desiredSz.Height = rDesktop.Height;
            }

            if (double.IsInfinity(desiredSz.Width))
            {
                desiredSz.Width = sz.Width;
            }
            if (double.IsInfinity(desiredSz.Height))
            {
                desiredSz.Height = sz.Height;
            }

            return desiredSz;
        }

        /// <summary>
        /// Returns false and leaves rDesktop untouched when the data context is not a
        /// ViewModel_Node, when its display list is null, or when no entry yields a rectangle.
        /// Every list item must be a ViewModel_NodeElement_ParamGroup, because foreach casts each
        /// one.
        /// </summary>
        protected bool CalcDesktopRect(ref Rect rDesktop)
        {
            ViewModel_Node vmNode = this.DataContext as ViewModel_Node;
            if (vmNode == null)
            {
                return false;
            }

            int i = 0;
            Rect r = new Rect();
            // Used only as a holder for the four running edges of the box, not as a margin.
            Thickness edges = new Thickness();

            IList l = vmNode.DesktopDisplaysInfo;
            if(l == null) { return false; }

            foreach (ViewModel_NodeElement_ParamGroup info in l)
            {
                if (info.DesktopDisplay_GetRect(ref r))
                {
                    // i counts the rectangles accepted so far; the first one seeds all four edges,
                    // so no sentinel values are needed.
                    if (i == 0)
                    {
                        edges.Left = r.X;
                        edges.Top = r.Y;
                        edges.Right = r.X + r.Width;
                        edges.Bottom = r.Y + r.Height;
                    }
                    else
                    {
                        if (r.X < edges.Left) { edges.Left = r.X; }
                        if (r.Right > edges.Right) { edges.Right = r.Right; }
                        if (r.Y < edges.Top) { edges.Top = r.Y; }
                        if (r.Bottom > edges.Bottom) { edges.Bottom = r.Bottom; }
                    }

                    i++;
                }
            }

            if (i == 0)
            {
                return false;
            }

            // Example: edges Left -1920, Top 0, Right 1920, Bottom 1080 give Rect(-1920, 0, 3840,
            // 1080).
            rDesktop = new Rect(edges.Left,
                edges.Top,
                edges.Right - edges.Left,
                edges.Bottom - edges.Top);

            return true;
        }

        /// <summary>
        /// Returns false only when srcCtrl is null or no ListBox named "_OwnCtrlCnt" is found below
        /// it; otherwise it returns true whatever the single show and hide calls report. The first
        /// pass settles the timers' common state and the second toggles the parts.
        /// </summary>
        public static bool IdentifyAllDisplays(FrameworkElement srcCtrl)
        {
            if (srcCtrl == null)
            {
                return false;
            }

            ListBox _Cnt = VisualElementsHelper.FindVisualChild(srcCtrl, "_OwnCtrlCnt") as ListBox;
            if (_Cnt == null)
            {
                return false;
            }

            int i;
            bool bPartActive;
            Rect rDisplayPart;
            double CntOffsX, CntOffsY;
            string sSrcName;

            View_Display _ViewDisplay;
            DependencyObject container;
            ViewModel_InterfaceNode _InterfaceNode;
            ViewModel_TransferNode _ConnectedTransferNode;
            ViewModel_NodeElement_ParamGroup _DestDisplayInfo;
            bool? FirstPartActive = null;
            bool bMixedStates = false;

            i = 0;
            // ContainerFromIndex returns null for an index without a generated container, so the
            // loop ends at the first such gap and skips every later item.
            while ((container = _Cnt.ItemContainerGenerator.ContainerFromIndex(i)) != null)
            {
                _ViewDisplay = container as View_Display;
                if (_ViewDisplay != null)
                {
                    foreach (View_DisplayPart _DisplayPart in _ViewDisplay.DisplayParts)
                    {
                        // If all timers agree, FirstPartActive holds their common state and
                        // every part is toggled. Any disagreement sets the flag, and
                        // FirstPartActive keeps the first part's state.
                        if (FirstPartActive == null)
                        {
                            FirstPartActive = _DisplayPart.IdentTimer.IsActive;
                        }
                        else if (FirstPartActive != _DisplayPart.IdentTimer.IsActive)
                        {
                            bMixedStates = true;
                            // The break leaves only this display's parts; the outer loop still
                            // visits the remaining containers, which can no longer change either
                            // value.
                            break;
                        }
                    }
                }
                i++;
            }

            i = 0;
            while ((container = _Cnt.ItemContainerGenerator.ContainerFromIndex(i)) != null)
            {
                _ViewDisplay = container as View_Display;
                if (_ViewDisplay != null)
                {
                    _DestDisplayInfo = _ViewDisplay.DataContext as ViewModel_NodeElement_ParamGroup;
                    if (_DestDisplayInfo != null)
                    {
                        CntOffsX = _ViewDisplay.CntOffsX;
                        CntOffsY = _ViewDisplay.CntOffsY;

                        foreach (View_DisplayPart _DisplayPart in _ViewDisplay.DisplayParts)
                        {
                            rDisplayPart = _DisplayPart.PartRect;
                            // The part rectangle is a copy, so shifting it by the display's
                            // CntOffsX and CntOffsY leaves the part's own rectangle unchanged.
                            rDisplayPart.Offset(CntOffsX, CntOffsY);

                            // In a mixed state only parts whose state matches the first part's
                            // state are toggled. If the first part is active and the others are
                            // not, only the active ones are hidden, and the next call then finds
                            // them all inactive and shows all of them.
                            if (bMixedStates)
                            {
                                bPartActive = _DisplayPart.IdentTimer.IsActive;
                                if (bPartActive != FirstPartActive)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                bPartActive = (bool)FirstPartActive;
                            }

                            if (bPartActive)
                            {
                                // The timer is stopped only when hiding the pattern succeeds, so a
                                // failed hide leaves the part counted as active.
                                if (_DestDisplayInfo.DesktopDisplay_HideTestPattern(rDisplayPart))
                                {
                                    _DisplayPart.IdentTimer.Stop();
                                }
                            }
                            else
                            {
                                _InterfaceNode = _DisplayPart.InterfaceNode;
                                _ConnectedTransferNode = _InterfaceNode?.ConnectedTransferNode;

                                // The source name comes from the grandparent of the connected
                                // transfer node's output interface, but only when that is a
                                // ViewModel_Node with a non-blank name; otherwise an empty name is
                                // passed.
                                if (_ConnectedTransferNode != null && _ConnectedTransferNode.InterfaceOut?.Parent?.Parent is ViewModel_Node vmSrcNode && !string.IsNullOrWhiteSpace(vmSrcNode.Name))
                                {
                                    sSrcName = vmSrcNode.Name;
                                }
                                else
                                {
                                    sSrcName = "";
                                }

                                // The timer's duration in milliseconds is passed as a uint, and
                                // the timer is started only when the show call reports success.
                                if (_DestDisplayInfo.DesktopDisplay_Ident(
                                rDisplayPart,
                                _InterfaceNode?.ShortName ?? "",
                                sSrcName,
                                (uint)_DisplayPart.IdentTimer.DurationMS
                                ))
                                {
                                    _DisplayPart.IdentTimer.Start();
                                }
                            }
                        }
                    }
                }
                i++;
            }

            return true;
        }
    }
}
