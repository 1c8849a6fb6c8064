/*
 * Connection kinds that configuration can hide, greying out their connectors.
 */
namespace Galdevia.ProVision.NRV.Data
{
    public enum IGARType
    {
        IP = 0,
        IGAROverflow = 1,
        ForcedIGAR = 2
    }
}
