/*
 * Declares a callback type that receives a log entry as two strings.
 */
namespace Galdevia.ProVision.AMT.Data
{
    public delegate void LogEventDelegate(string sLvl, string sDesc);
}
