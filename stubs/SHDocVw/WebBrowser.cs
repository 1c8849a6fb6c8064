// Compile-only stand-in for the Internet Explorer browser library (COM SHDocVw): the browser object a WinForms
// WebBrowser wraps and its NavigateError event. There is no such browser here, so nothing raises the event.
namespace SHDocVw
{
	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);

	public interface WebBrowser
	{
		event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
	}
}
