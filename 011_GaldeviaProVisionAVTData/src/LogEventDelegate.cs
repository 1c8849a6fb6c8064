namespace Galdevia.ProVision.AVT.Data
{
    /// <summary>
    /// Log event handler.
    /// </summary>
    public delegate void LogEventDelegate(string sLvl, string sDesc);
}
