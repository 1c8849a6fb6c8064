namespace Galdevia.ProVision.NRV.Data
{
    /// <summary>
    /// Enumerated type of possible layout style.
    /// </summary>
    public enum Layout
    {
        /// <summary>
        /// Selects between ring and column layout pages.
        /// </summary>
        ConcentricCircles = 0,
        StackedAndClustered
    }
}
