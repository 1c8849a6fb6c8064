using Galdevia.ProVision.WFO_Helper.Data;

namespace Galdevia.ProVision.WFO_Helper
{
    public partial class WfoHelperForm
    {
        /// <summary>
        /// Starts the crawl: the browsers' navigation events go to the state machine, and the main browser
        /// opens the WFO web admin.
        /// </summary>
        private void Connect()
        {
            m_wbInternal = (SHDocVw.WebBrowser)m_webBrowserMain.ActiveXInstance;
            m_wbInternalPopup = (SHDocVw.WebBrowser)m_webBrowserPopup.ActiveXInstance;
            m_wbInternal.NavigateError += m_wbInternal_NavigateError;
            m_wbInternalPopup.NavigateError += m_wbInternalPopup_NavigateError;
            m_webBrowserPopup.Navigated += m_Navigated;
            NavigateMain(WfoData.Instance.Url);
        }
    }
}
