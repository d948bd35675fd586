/*
 * Button sets and icons that MessageWndBase.ShowMsgWnd chooses between.
 */
namespace TelnoLin
{
	public enum MessageWndTyp { Btn_OK, Btn_YES_NO };
	public enum MessageWndIcon { None, Question, Exclamation, Error };
}
