using System.Net;
using System.Xml;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CompatibilityData
{
    /// <summary>
    /// Client of the compatibility server, which serves the latest firmware and interoperability
    /// data as one XML document. Its address is the setting CompatibilityDataURL under the
    /// ProVision key; without it, the server on this machine.
    /// </summary>
    public class CompatibilityData
    {
        public const string URL_SETTING = "CompatibilityDataURL";
        public const string DEFAULT_URL = "http://localhost/CompatibilityData.xml";

        public string Url
        {
            get
            {
                string url = BaseConfig.PVRegKey.GetValue(URL_SETTING, null) as string;
                return string.IsNullOrEmpty(url) ? DEFAULT_URL : url;
            }
        }

        /// <summary>
        /// The document the server serves, or null when it cannot be reached or sends no XML.
        /// </summary>
        public XmlDocument GetLatestCompatibilityData()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(client.DownloadString(Url));
                    return document;
                }
            }
            catch (WebException)
            {
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
