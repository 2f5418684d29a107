using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace VITAMINDECODERLib
{
    internal sealed partial class _IVitaminCtrlEvents_EventProvider : _IVitaminCtrlEvents_Event, IDisposable
    {
        /// <summary>
        /// Obtained from the wrapped COM object in the constructor; Init uses it to look up the
        /// event connection point.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds the sink helpers for connected handlers, created fresh by Init.
        /// </summary>
        ArrayList m_aEventSinkHelpers;
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Must run before any sink is connected, since it sets the connection point and the sink
        /// list.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;

            // Get the GUID corresponding to the _IVitaminCtrlEvents interface
            Guid g = new Guid(new byte[] { 
                0x2b, 0x5c, 0xfc, 0xaa, 0x9a,
                0x88, 0xbb, 0x41, 0x8b, 0xb7, 0x98, 0x2a, 0xf0, 0xb5, 0x3e, 0x29 } );

            // Ask for the connection point for this event set
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);

            // store returned interface
            this.m_ConnectionPoint = tmp;

            // create new array
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// The object passed in must implement IConnectionPointContainer, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public _IVitaminCtrlEvents_EventProvider(Object RCW)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)RCW;
        }

        /// <summary>
        /// Adding a handler advises a new sink helper that carries it; removing it unadvises that
        /// sink. When the last sink goes, the connection point is dropped, and the next add runs
        /// Init again.
        /// </summary>
        public event _IVitaminCtrlEvents_OnConnectionOKEventHandler OnConnectionOK
        {
            add
            {
                _IVitaminCtrlEvents_SinkHelper helper = new _IVitaminCtrlEvents_SinkHelper();
                helper.m_OnConnectionOKDelegate = value;
                AddSink(helper);
            }
            remove
            {
                RemoveSink(value);
            }
        }

        public event _IVitaminCtrlEvents_OnConnectionBrokenEventHandler OnConnectionBroken
        {
            add
            {
                _IVitaminCtrlEvents_SinkHelper helper = new _IVitaminCtrlEvents_SinkHelper();
                helper.m_OnConnectionBrokenDelegate = value;
                AddSink(helper);
            }
            remove
            {
                RemoveSink(value);
            }
        }

        private void AddSink(_IVitaminCtrlEvents_SinkHelper helper)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// A handler of one event never equals one of the other, as their delegate types differ.
        /// </summary>
        private void RemoveSink(Delegate value)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
                {
                    _IVitaminCtrlEvents_SinkHelper helper = (_IVitaminCtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (value.Equals(helper.m_OnConnectionOKDelegate) || value.Equals(helper.m_OnConnectionBrokenDelegate))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if (m_aEventSinkHelpers.Count == 0)
                        {
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Unadvises every sink still connected and drops the connection point. Errors from the
        /// object are ignored, as it may already be gone.
        /// </summary>
        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        foreach (_IVitaminCtrlEvents_SinkHelper helper in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        }
                    }
                }
                catch (System.Exception)
                {
                }
                m_aEventSinkHelpers = null;
                m_ConnectionPoint = null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Cleanup releases the connections before finalization is suppressed.
        /// </summary>
        public void Dispose()
        {
            this.Cleanup();
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
