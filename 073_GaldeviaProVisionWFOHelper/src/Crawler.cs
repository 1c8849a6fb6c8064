namespace Galdevia.ProVision.WFO_Helper
{
	/// <summary>
	/// The browsers that crawl the WFO web admin: the processing window starts the crawl and hands page requests on.
	/// </summary>
	public interface Crawler
	{
		void Crawl();
		void NavigateMain(string sUrl);
		void NavigatePopUp(string sUrl);
		string GetMainDocText();
		string GetPopUpDocText();
	}
}
