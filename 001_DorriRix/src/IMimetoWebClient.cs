namespace DorriRix
{
    public interface IMimetoWebClient
    {
        /// <summary>
        /// Returns the reply text, empty, or a "MIMETOError" text.
        /// </summary>
        string MimetoGetAddWebMethod(string url, string entityXmlData);
    }
}
