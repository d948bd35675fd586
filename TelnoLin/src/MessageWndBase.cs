using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace TelnoLin
{
	/// <summary>
	/// Base of SyvaVio's message boxes: its default style shows Desc and the icon (Window.Icon)
	/// above the buttons that the derived window brings as its content.
	/// </summary>
	public class MessageWndBase : CustomWindow
	{
		public static readonly DependencyProperty DescProperty =
			DependencyProperty.Register("Desc", typeof(string), typeof(MessageWndBase), new FrameworkPropertyMetadata(string.Empty));

		static MessageWndBase()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageWndBase),
				new FrameworkPropertyMetadata(typeof(MessageWndBase)));
		}
		public MessageWndBase()
		{
		}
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
			if (tWnd == MessageWndTyp.Btn_YES_NO)
				wnd = new MessageWnd_YesNo(owner, desc, title, tIcon);
			else
				wnd = new MessageWnd_Okay(owner, desc, title, tIcon);
			return wnd.ShowDialog() == true;
		}

		private static BitmapSource GetIconSource(MessageWndIcon tIcon)
		{
			int idi; // IDI_HAND, IDI_QUESTION, IDI_EXCLAMATION
			switch (tIcon) {
				case MessageWndIcon.Error: idi = 32513; break;
				case MessageWndIcon.Question: idi = 32514; break;
				case MessageWndIcon.Exclamation: idi = 32515; break;
				default: return null;
			}
			return Imaging.CreateBitmapSourceFromHIcon(NativeCommand.LoadIcon(IntPtr.Zero, (IntPtr)idi), Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
		}
	}
}
