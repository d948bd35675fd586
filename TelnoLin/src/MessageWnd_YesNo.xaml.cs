/*
 * Yes/No message box; each button sets DialogResult, which closes the modal ShowDialog with that
 * result.
 */
using System.Windows;

namespace TelnoLin
{
	/// <summary>
	/// Interaction logic for MessageWnd_YesNo.xaml
	/// </summary>
	public partial class MessageWnd_YesNo : MessageWndBase
	{
		public MessageWnd_YesNo(Window owner, string desc, string title, MessageWndIcon tIcon = MessageWndIcon.None)
		: base(owner, desc, title, tIcon)
		{
			InitializeComponent();
		}
		public void OnBtn_Yes(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
		public void OnBtn_No(object sender, RoutedEventArgs e)
		{
			// Closing the window any other way leaves DialogResult null, which ShowMsgWnd also
			// reads as No.
			DialogResult = false;
		}
	}
}
