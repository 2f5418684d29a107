using System.Runtime.InteropServices;

namespace VITAMINDECODERLib
{
    // Define the helper class that implements the client sink interface
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IVitaminCtrlEvents_SinkHelper : _IVitaminCtrlEvents
    {
        /// <summary>
        /// Cookie returned by the connection point when this sink is advised; it is needed to
        /// unadvise it later.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// The handler this sink calls; each sink carries one, the other stays null.
        /// </summary>
        public _IVitaminCtrlEvents_OnConnectionOKEventHandler m_OnConnectionOKDelegate;
        public _IVitaminCtrlEvents_OnConnectionBrokenEventHandler m_OnConnectionBrokenDelegate;
        
        /// <summary>
        /// Starts with no cookie; it is zero until the sink is connected.
        /// </summary>
        internal _IVitaminCtrlEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnConnectionOKDelegate = null;
            m_OnConnectionBrokenDelegate = null;
        }

        public void OnConnectionOK()
        {
            if (m_OnConnectionOKDelegate != null)
            {
                m_OnConnectionOKDelegate();
            }
        }

        public void OnConnectionBroken()
        {
            if (m_OnConnectionBrokenDelegate != null)
            {
                m_OnConnectionBrokenDelegate();
            }
        }
    }
}
