namespace Galdevia.ProVision.AACCMT.Data
{
    // CS1591 , Missing XML comments for public API-s. 
#pragma warning disable CS1591

    /// <summary>
    /// Delegate for log events.
    /// </summary>
    public delegate void LogEventDelegate ( string sLvl, string sDesc );
#pragma warning restore CS1591
}
