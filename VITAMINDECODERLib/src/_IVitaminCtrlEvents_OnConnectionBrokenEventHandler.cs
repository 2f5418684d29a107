/*
 * Parameterless handler type for the control's connection-broken event, hidden from COM.
 */
namespace VITAMINDECODERLib
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IVitaminCtrlEvents_OnConnectionBrokenEventHandler();
}
