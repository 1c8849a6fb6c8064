/*
 * Connection kinds; SetConnectorWeight picks each connector's line weight by kind.
 */
namespace Galdevia.ProVision.NRV.Data
{
    public enum ConnectionType
    {
        NoLimit = 0,
        Dynamic = 1,
        Limited = 2,
        Indirect = 3,
        pstn = 4
    }
}
