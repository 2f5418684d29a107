/*
 * Names media types as int codes.
 */
namespace VITAMINDECODERLib
{
    public enum EMediaType : int
    {
        eMediaNone = 0x00000000,
        eMediaVideo = 0x00000001,
        eMediaAudio = 0x00000002,
        /// <summary>
        /// Equals eMediaVideo | eMediaAudio: 1 | 2 = 3.
        /// </summary>
        eMediaAV = 0x00000003,
    }
}
