/*
 * Modal message boxes: ShowMsgWnd picks a yes/no or an okay window by type, and each is given the
 * owner, title, text and icon. The yes/no window takes a WPF bitmap made from a system icon, while
 * the okay window takes the TelnoLin icon value mapped from the same enum. The result is true only
 * when the dialog ends with a true DialogResult.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace ProjectDesignView
{
    /// <summary>
    /// Base of the designer's message boxes: its default style shows Desc and the icon (Window.Icon)
    /// above the buttons that the derived window brings as its content.
    /// </summary>
    public class MessageWndBase : PDSkin.CustomWindow
    {
        public static readonly DependencyProperty DescProperty =
            DependencyProperty.Register("Desc", typeof(string), typeof(MessageWndBase), new FrameworkPropertyMetadata(string.Empty));

        static MessageWndBase()
        {
            // Points the default style key at this type, so the theme style keyed by
            // MessageWndBase supplies the layout for Desc and the icon.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageWndBase),
                new FrameworkPropertyMetadata(typeof(MessageWndBase)));
        }
        public MessageWndBase()
        {
        }
        /// <summary>
        /// The owner centres and parents the dialog; Desc feeds the styled text area.
        /// </summary>
        public MessageWndBase(Window owner, string desc, string title, MessageWndIcon tIcon)
        {
            Owner = owner;
            Title = title;
            Desc = desc;
            Icon = GetIconSource(tIcon);
        }

        public string Desc
        {
            get { return (string)GetValue(DescProperty); }
            set { SetValue(DescProperty, value); }
        }

        /// <summary>Shows the message box of tWnd modally; true when it was closed with Yes/OK.</summary>
        public static bool ShowMsgWnd(MessageWndTyp tWnd, Window owner, string desc, string title, MessageWndIcon tIcon)
        {
            Window wnd;
            // Any message type other than YesNo and Okay shows no window and returns false.
            if (tWnd == MessageWndTyp.YesNo)
            {
                wnd = new MessageWnd_YesNo(owner, desc, title, tIcon);
            }
            else if (tWnd == MessageWndTyp.Okay)
            {
                // The okay window comes from the TelnoLin library and needs that library's own
                // icon enum, hence the mapping below.
                wnd = new TelnoLin.MessageWnd_Okay(owner, desc, title, GetTelnoLinIcon(tIcon));
            }
            else
            {
                return false;
            }
            // ShowDialog returns a nullable bool, so a null result counts as false as well.
            return wnd.ShowDialog() == true;
        }

        private static BitmapSource GetIconSource(MessageWndIcon tIcon)
        {
            System.Drawing.Icon sysIcon;
            switch (tIcon)
            {
                case MessageWndIcon.Question: sysIcon = System.Drawing.SystemIcons.Question; break;
                case MessageWndIcon.Exclamation: sysIcon = System.Drawing.SystemIcons.Exclamation; break;
                case MessageWndIcon.Error: sysIcon = System.Drawing.SystemIcons.Error; break;
                // Any other icon value leaves Window.Icon null, so no icon is shown.
                default: return null;
            }
            // Int32Rect.Empty takes the whole icon image.
            return Imaging.CreateBitmapSourceFromHIcon(sysIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        private static TelnoLin.MessageWndIcon GetTelnoLinIcon(MessageWndIcon tIcon)
        {
            switch (tIcon)
            {
                case MessageWndIcon.Question: return TelnoLin.MessageWndIcon.Question;
                case MessageWndIcon.Exclamation: return TelnoLin.MessageWndIcon.Exclamation;
                case MessageWndIcon.Error: return TelnoLin.MessageWndIcon.Error;
                default: return TelnoLin.MessageWndIcon.None;
            }
        }
    }
}
