/*
 * Names click-handling modes as int values.
 */
namespace VITAMINDECODERLib
{
    public enum EClickEventHandler : int
    {
        clickNone = 0x00000000,
        clickHandleSelf = 0x00000001,
        clickSendEvent = 0x00000002,
        /// <summary>
        /// Equals clickHandleSelf | clickSendEvent: 1 | 2 = 3.
        /// </summary>
        clickHandleSendEvent = 0x00000003,
    }
}
