namespace VITAMINDECODERLib
{
    /// <summary>
    /// The events of _IVitaminCtrlEvents as .NET events; _IVitaminCtrlEvents_EventProvider
    /// connects each handler to the control's connection point.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(_IVitaminCtrlEvents), typeof(_IVitaminCtrlEvents_EventProvider))]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface _IVitaminCtrlEvents_Event
    {
        event _IVitaminCtrlEvents_OnConnectionOKEventHandler OnConnectionOK;
        event _IVitaminCtrlEvents_OnConnectionBrokenEventHandler OnConnectionBroken;
    }
}
