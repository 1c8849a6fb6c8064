/*
 * Defines a void callback type taking two strings, sLvl and sDesc, for log events.
 */
using Galdevia.ProVision.XMLDataImporter.Model;
using Galdevia.ProVision.XMLDataImporter;
using Galdevia.ProVision.Importer;

namespace Galdevia.ProVision.XMLDataImporter.Data
{
    public delegate void LogEventDelegate(string sLvl, string sDesc);
}
