using Galdevia.ProVision.WFO_Helper.Data;

namespace Galdevia.ProVision.WFO_Helper
{
    public partial class WfoHelperForm
    {
        /// <summary>
        /// Starts the crawl: the browsers' navigation events go to the state machine, a new window the main page
        /// opens goes to the pop-up browser, and the main browser opens the WFO web admin.
        /// </summary>
        private void Connect()
        {
            m_wbInternal = (SHDocVw.WebBrowser)m_webBrowserMain.ActiveXInstance;
            m_wbInternal.NavigateError += m_wbInternal_NavigateError;
            m_wbInternal.NewWindow3 += m_wbInternal_NewWindow3;
            ConnectPopUp();
            NavigateMain(WfoData.Instance.Url);
        }

        /// <summary>
        /// Hooks the pop-up browser; AddPopUp calls it again for each replacement.
        /// </summary>
        private void ConnectPopUp()
        {
            m_wbInternalPopup = (SHDocVw.WebBrowser)m_webBrowserPopup.ActiveXInstance;
            m_wbInternalPopup.NavigateError += m_wbInternalPopup_NavigateError;
            m_webBrowserPopup.Navigated += m_Navigated;
        }
    }
}
