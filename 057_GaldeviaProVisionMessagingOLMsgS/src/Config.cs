namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
    /// <summary>
    /// The Officelinx Sender's settings: the messaging tools' shared ones, and the tool's name and
    /// its section in the help file.
    /// </summary>
    public class Config : Galdevia.ProVision.Messaging.Common.MessagingData.Config
    {
        public const string ToolName = "Officelinx Sender";
        public const string HelpMainSection = "OLSender";
    }
}
