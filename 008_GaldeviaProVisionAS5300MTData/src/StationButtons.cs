using System.Xml;

namespace Galdevia.ProVision.AS5300MT.Data
{
    /// <summary>
    /// The CM set types of CMModelKeyFids.xml, loaded once and queried by exact model name.
    /// </summary>
    public class StationButtons
    {
        private XmlDocument xdButtons;

        private static StationButtons Instance;

        /// <summary>
        /// Creates the instance on first use. If loading throws, Instance stays null and the next
        /// call tries to load again.
        /// </summary>
        public static StationButtons GetInstance()
        {
            if (Instance == null)
            {
                Instance = new StationButtons();
            }

            return Instance;
        }

        private StationButtons()
        {
            xdButtons = new XmlDocument();
            xdButtons.Load(AS5300MTConfig.Instance.AS5300MTprogFilesPath + "\\CMModelKeyFids.xml");
        }

        /// <summary>
        /// True when any CMModel element has this Model value.
        /// </summary>
        public bool IsSupported(string sType)
        {
            return xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']") != null;
        }

        /// <summary>
        /// AS5300 users become SIP users, so only the SIP set types (Type "s") take them.
        /// </summary>
        public bool IsForAS5300MT(string sType)
        {
            return xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "'][@Type='s']") != null;
        }
    }
}
