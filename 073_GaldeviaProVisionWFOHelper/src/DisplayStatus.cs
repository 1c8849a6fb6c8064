namespace Galdevia.ProVision.WFO_Helper
{
	/// <summary>
	/// What the crawl's state machine shows and asks of the processing window.
	/// </summary>
	public interface DisplayStatus
	{
		void SetLabel(string sText);
		void SetLabel(string sText, bool bLog);
		void SetProgress(int iProgress);
		void CompleteCrawl();
		void NavigateMain(string sUrl);
		void NavigatePopUp(string sUrl);
		string GetMainDocText();
	}
}
