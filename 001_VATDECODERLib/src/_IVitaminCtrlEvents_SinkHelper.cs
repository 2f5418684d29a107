using System.Runtime.InteropServices;

namespace VATDECODERLib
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
        /// Starts with no cookie; it is zero until the sink is connected.
        /// </summary>
        internal _IVitaminCtrlEvents_SinkHelper()
        {
            m_dwCookie = 0;
        }
    }
}
