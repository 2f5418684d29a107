/*
 * Names connection protocols as sequential int codes, with eProtNone at zero.
 */
namespace VITAMINDECODERLib
{
    public enum EConnProtocol : int
    {
        eProtNone = 0x00000000,
        eProtUDP = 0x00000001,
        eProtTCP = 0x00000002,
        eProtHTTP = 0x00000003,
        eProtMulticast = 0x00000004,
    }
}
