/*
 * Code-behind for a message dialog with one OK button; MessageWndBase receives the owner, text,
 * title and icon.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelnoLin
{
	/// <summary>
	/// Interaction logic for MessageWnd_Okay.xaml
	/// </summary>
	public partial class MessageWnd_Okay : MessageWndBase
	{
		public MessageWnd_Okay(Window owner, string desc, string title, MessageWndIcon tIcon = MessageWndIcon.None)
		: base(owner, desc, title, tIcon)
		{
			InitializeComponent();
		}
		public MessageWnd_Okay()
		: base()
		{
			InitializeComponent();
		}
		public void OnBtn_Okay(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes a dialog opened with ShowDialog and makes that call
			// return true.
			DialogResult = true;
		}
	}
}
