/*
 * Declares the callback type for log events, which takes a level string and a description string.
 */
namespace Galdevia.ProVision.NMT.Data
{
    public delegate void LogEventDelegate(string sLvl, string sDesc);
}
