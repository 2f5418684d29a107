// Stand-in for the camera decoder control's object (CLSID 210d0cbc-8b17-48d1-b294-1a338dd2eb3a),
// which cannot be created here: Mono has no COM. The AxHost stand-in creates this class by its
// Guid for AxVitaminCtrl. It is written from the programs' own calls and has only what they use.
//
// What it does:
// - Connect opens a TCP connection to RemoteIPAddr:HttpPort and returns 0 when it opens,
//   1 when it does not. Its sinks are told OnConnectionOK, and OnConnectionBroken when the
//   link drops or Disconnect closes it. Events from the link's thread are posted to the thread
//   that created this object (the UI thread), so the handlers may update controls.
// - SaveSnapshot writes the current frame, a blank placeholder picture, to the path.
// - SendCameraCommand and the AVI calls are written to standard output as one line each;
//   AVIStatus follows StartAVIConversion and StopAVIConversion.
// - Every other property keeps what is set.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace VITAMINDECODERLib
{
    [Guid("210d0cbc-8b17-48d1-b294-1a338dd2eb3a")]
    public class VitaminCtrl : IVitaminCtrl, IConnectionPointContainer, IConnectionPoint
    {
        // How long Connect waits for the connection to open.
        private const int ConnectTimeoutMs = 3000;

        private readonly object gate = new object();
        private readonly Dictionary<int, _IVitaminCtrlEvents> sinks = new Dictionary<int, _IVitaminCtrlEvents>();
        private int lastCookie;
        private TcpClient link;
        private SynchronizationContext uiContext;
        private Thread uiThread;

        public VitaminCtrl()
        {
            uiContext = SynchronizationContext.Current;
            uiThread = Thread.CurrentThread;
            RemoteIPAddr = "";
            UserName = "";
            Password = "";
            HttpPort = 80;
            AVIPath = "";
        }

        public string Url { get; set; }
        public string RemoteIPAddr { get; set; }
        public int CurrentControlCam { get; set; }
        public string GetMDParmUrl { get; set; }
        public string SetMDParmUrl { get; set; }
        public bool MDEditMode { get; set; }
        public EClickEventHandler ClickEventHandler { get; set; }
        public bool WheelEventHandler { get; set; }
        public bool DigitalZoomEdit { get; set; }
        public bool DigitalZoomEnableChk { get; set; }
        public int RemoteID { get; set; }
        public string VSize { get; set; }
        public int ControlPort { get; set; }
        public string Language { get; set; }
        public bool Stretch { get; set; }
        public bool Deblocking { get; set; }
        public bool UserDateFormat { get; set; }
        public EDisplayTimeFormat DisplayTimeFormat { get; set; }
        public EControlType ControlType { get; set; }
        public bool DisplayErrorMsg { get; set; }
        public EConnProtocol ConnectionProtocol { get; set; }
        public EMediaType MediaType { get; set; }
        public int AudioBitRate { get { return 0; } }
        public int FrameRate { get { return 0; } }
        public int VideoBitRate { get { return 0; } }
        public bool ReadSettingByParam { get; set; }
        public bool IgnoreBorder { get; set; }
        public bool IgnoreCaption { get; set; }
        public bool DisplayMotionFrame { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int HttpPort { get; set; }
        public string AVIPath { get; set; }
        public EAVIRecordState AVIStatus { get; private set; }

        public int Connect()
        {
            Disconnect();
            TcpClient client = new TcpClient();
            try
            {
                IAsyncResult opening = client.BeginConnect(RemoteIPAddr, HttpPort, null, null);
                if (!opening.AsyncWaitHandle.WaitOne(ConnectTimeoutMs))
                {
                    throw new TimeoutException();
                }
                client.EndConnect(opening);
            }
            catch (Exception)
            {
                client.Close();
                return 1;
            }
            lock (gate)
            {
                link = client;
            }
            Thread watcher = new Thread(Watch);
            watcher.IsBackground = true;
            watcher.Start(client);
            Notify(true);
            return 0;
        }

        public void Disconnect()
        {
            TcpClient closing;
            lock (gate)
            {
                closing = link;
                link = null;
            }
            if (closing != null)
            {
                closing.Close();
                Notify(false);
            }
        }

        public void SaveSnapshot(EPictureFormat format, string path)
        {
            if (format != EPictureFormat.PF_JPEG)
            {
                throw new ArgumentException("Unknown picture format " + format + ".");
            }
            using (Bitmap frame = new Bitmap(352, 288))
            {
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(Color.Gray);
                }
                frame.Save(path, ImageFormat.Jpeg);
            }
        }

        public void SendCameraCommand(string command)
        {
            Console.WriteLine("camera: SendCameraCommand(\"" + command + "\")");
        }

        public void StartAVIConversion()
        {
            AVIStatus = EAVIRecordState.AVIRECORD_Recording;
            Console.WriteLine("camera: StartAVIConversion() into \"" + AVIPath + "\"");
        }

        public void StopAVIConversion()
        {
            AVIStatus = EAVIRecordState.AVIRECORD_Stop;
            Console.WriteLine("camera: StopAVIConversion()");
        }

        // Reads (and drops) what the camera end sends until the link ends. If it ended from the
        // far side, and not by Disconnect, the sinks are told it broke.
        private void Watch(object state)
        {
            TcpClient client = (TcpClient)state;
            byte[] buffer = new byte[4096];
            try
            {
                while (client.GetStream().Read(buffer, 0, buffer.Length) > 0)
                {
                }
            }
            catch (Exception)
            {
            }
            lock (gate)
            {
                if (link != client)
                {
                    return;
                }
                link = null;
            }
            client.Close();
            Notify(false);
        }

        // Tells every sink; from another thread, the call is posted to the UI thread.
        private void Notify(bool connected)
        {
            if (uiContext != null && Thread.CurrentThread != uiThread)
            {
                uiContext.Post(delegate { Tell(connected); }, null);
            }
            else
            {
                Tell(connected);
            }
        }

        private void Tell(bool connected)
        {
            List<_IVitaminCtrlEvents> listeners;
            lock (gate)
            {
                listeners = new List<_IVitaminCtrlEvents>(sinks.Values);
            }
            foreach (_IVitaminCtrlEvents sink in listeners)
            {
                if (connected)
                {
                    sink.OnConnectionOK();
                }
                else
                {
                    sink.OnConnectionBroken();
                }
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_IVitaminCtrlEvents).GUID)
            {
                throw new ArgumentException("No connection point for " + riid + ".");
            }
            ppCP = this;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IVitaminCtrlEvents).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            _IVitaminCtrlEvents sink = (_IVitaminCtrlEvents)pUnkSink;
            lock (gate)
            {
                pdwCookie = ++lastCookie;
                sinks.Add(pdwCookie, sink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (gate)
            {
                sinks.Remove(dwCookie);
            }
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
