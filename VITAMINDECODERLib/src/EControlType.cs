/*
 * Names control-bar types as int codes.
 */
namespace VITAMINDECODERLib
{
    public enum EControlType : int
    {
        eCtrlNoCtrlBar = 0x00000000,
        eCtrlNormal = 0x00000001,
        eCtrlMotion = 0x00000002,
        eCtrlMaskEdit = 0x00000004,
        /// <summary>
        /// Equals eCtrlNormal | eCtrlMotion: 1 | 2 = 3.
        /// </summary>
        eCtrlClientSet6KSimple = 0x00000003,
        /// <summary>
        /// Hex 0x63 to 0x65 are decimal 99 to 101.
        /// </summary>
        eCtrlClientSet6K = 0x00000063,
        eCtrlClientSet3K = 0x00000064,
        eCtrlClientSetRtsp = 0x00000065,
    }
}
