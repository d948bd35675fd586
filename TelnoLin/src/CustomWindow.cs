using System.Windows;

namespace TelnoLin
{
	/// <summary>The window that SyvaVio's XAML windows derive from.</summary>
	public class CustomWindow : Window
	{
		public CustomWindow()
		{
		}
	}
}
