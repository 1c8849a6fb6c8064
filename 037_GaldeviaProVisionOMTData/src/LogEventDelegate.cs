#region Using...

using Galdevia.ProVision.Common.CommonData;

#endregion


namespace Galdevia.ProVision.OMT.Data
{
    /// <summary>
    /// Defines the prototype of the method that catches the Logging events.
    /// </summary>
    /// <param name="sLvl">One of the values - Error, Critical, Warning or Note.</param>
    /// <param name="sDesc">Description of the log message.</param>
    public delegate void LogEventDelegate(string sLvl, string sDesc);
}
