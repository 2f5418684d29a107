namespace VITAMINDECODERLib
{
    /// <summary>
    /// The control's event (source) interface. Sinks advised on its connection point receive these
    /// calls; the Guid is the one Init looks the connection point up by.
    /// </summary>
    [System.Runtime.InteropServices.Guid("aafc5c2b-889a-41bb-8bb7-982af0b53e29")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IVitaminCtrlEvents
    {
        /// <summary>
        /// The connection to the camera is open.
        /// </summary>
        void OnConnectionOK();
        /// <summary>
        /// The connection to the camera dropped or was closed.
        /// </summary>
        void OnConnectionBroken();
    }
}
