// Compile-only stand-in for the Internet Explorer browser library (COM SHDocVw): the browser object a WinForms
// WebBrowser wraps and its NavigateError and NewWindow3 events. There is no such browser here, so nothing raises them.
namespace SHDocVw
{
	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);
	public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);

	public interface WebBrowser
	{
		event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;
		event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
	}
}
