/*
 * Declares a callback type that passes a log level and a message as strings.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.HSMT.Data
{
    public delegate void LogEventDelegate(string sLvl, string sDesc);
}
