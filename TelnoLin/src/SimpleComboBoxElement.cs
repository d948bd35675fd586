namespace TelnoLin
{
	/// <summary>A value and its text for a combo box (SelectedValuePath="Value", DisplayMemberPath="Text").</summary>
	public class SimpleComboBoxElement
	{
		public SimpleComboBoxElement(int value, string text)
		{
			Value = value;
			Text = text;
		}
		public int Value { get; }
		public string Text { get; }
	}
}
