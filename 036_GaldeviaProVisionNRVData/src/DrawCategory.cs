/*
 * Selects which network regions a page loads: all, core, or selected.
 */
namespace Galdevia.ProVision.NRV.Data
{
    public enum DrawCategory
    {
        DrawAllNRConnections = 0,
        DrawAllCoreNRConnections = 1,
        DrawSelectedNRConnections,
    }
}
