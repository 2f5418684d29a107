/*
 * Names display time formats as sequential int codes 0 to 2.
 */
namespace VITAMINDECODERLib
{
    public enum EDisplayTimeFormat : int
    {
        eTimeFmtNormal = 0x00000000,
        eTimeFmtTwelves = 0x00000001,
        eTimeFmtUser = 0x00000002,
    }
}
