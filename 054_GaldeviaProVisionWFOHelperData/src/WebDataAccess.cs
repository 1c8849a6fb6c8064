using System.Windows.Forms;

namespace Galdevia.ProVision.WFO_Helper.Data
{
	//
	// Interface for each table to implement for Wfo web page access.
	public interface WebDataAccess
	{
		//
		// Set the data below to indicate if 'include' or 'exclude' ports is requested. Pass back false if can't do.
		bool SetBulkRecording(HtmlDocument currentDoc);

		//
		// Get the data below to indicate if 'include' or 'exclude' ports is requested
		void GetBulkRecording(HtmlDocument currentDoc);

		/// <summary>
		/// Same pattern as SetBulkRecording: return false when the page cannot be set.
		/// </summary>
		bool SetMeeting(HtmlDocument currentDoc);

		void GetMeeting(HtmlDocument currentDoc);

		bool SetOnDemand(HtmlDocument currentDoc);

		void GetOnDemand(HtmlDocument currentDoc);

		/// <summary>
		/// sMsg carries the reason text back to the caller, and only the user table uses it.
		/// </summary>
		bool SetUser(HtmlDocument currentDoc, out string sMsg);

		void GetUser(HtmlDocument currentDoc);
	}
}
