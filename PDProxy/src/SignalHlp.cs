/*
 * Display text for image signal plug kinds, read by position from Unspecific at 0 to a final
 * "Undefined" entry.
 */
namespace PDProxy
{
	public static class SignalHlp
	{
		public static readonly string[] clSignalImagePlugTypDesc = new string[]
		{
			"Unspecific", "HDMI", "DisplayPort", "Network", "USB", "Undefined"
		};
	}
}
