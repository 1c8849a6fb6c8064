namespace Galdevia.ProVision.AVT.Data
{
    /// <summary>
    /// Enum that represents the Draw Category.
    /// </summary>
    public enum DrawCategory
    {
        /// <summary>
        /// When the SMGR is selected .
        /// </summary>
        DrawAllSMGRConnections,

        /// <summary>
        /// When the SMGR is not selected .
        /// </summary>
        DrawSelectedSMGRConnections
    }
}
