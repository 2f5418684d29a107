/*
 * Runs the beacon-reader client against a loopback TcpListener that takes the beacon reader's
 * part: each test opens a listener on a free port, calls Init to connect, accepts the socket and
 * writes raw text to it. Parsed messages come back through the data callback, which the
 * constructor formats as dir|x|y|mark with the invariant culture, so the expected strings do not
 * depend on the thread's culture. Status text comes back through the service callback. Each test
 * calls ShutDown before the next Init, and both lists are locked because the callbacks run on the
 * client's receive thread.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ElveVio.StarGazer;
using Xunit;

namespace ElveVio.Tests
{
    // SeldeVio's connection and flags are static, and its finalizer stops a live connection, so
    // one instance serves the whole run.
    [Collection("Forms")]
    public class SeldeVioTests
    {
        static readonly SeldeVio starGazer = new SeldeVio();
        readonly List<string> service = new List<string>();
        readonly List<string> data = new List<string>();

        public SeldeVioTests()
        {
            starGazer.RegisterStarGazerServiceCallback(delegate(string msg) { lock (service) service.Add(msg); });
            starGazer.RegisterStarGazerDataCallback(delegate(SeldeVio.SeldeVioCommMsg m)
            {
                lock (data) data.Add(string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}", m.gpsDir, m.gpsX, m.gpsY, m.markID));
            });
        }

        /// <summary>
        /// Checks up to 150 times at 20 ms intervals, so it gives up after about 3 s.
        /// </summary>
        bool WaitData(string expected)
        {
            for (int i = 0; i < 150; i++)
            {
                lock (data)
                    if (data.Contains(expected))
                        return true;
                Thread.Sleep(20);
            }
            return false;
        }

        /// <summary>
        /// TCP may deliver one Send in several reads or join several into one, so the parser is
        /// tested with a message split across two sends.
        /// </summary>
        static void Send(Socket peer, string text)
        {
            peer.Send(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void MessagesReachTheDataCallbackAcrossReconnects()
        {
            // Port 0 lets the system pick a free port, which is then read back from the listener's
            // endpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                // The second round shows that Init after ShutDown connects again and parses just
                // as the first round did.
                for (int round = 0; round < 2; round++)
                {
                    // Clearing stops round two from passing on messages left from round one.
                    lock (data)
                        data.Clear();
                    Assert.True(starGazer.Init("127.0.0.1", port));
                    using (Socket peer = listener.AcceptSocket())
                    {
                        Send(peer, "~^I90.5|10|20|3`");
                        Assert.True(WaitData("90.5|10|20|3"));
                        Send(peer, "xx~^I45|1.5|");
                        Thread.Sleep(100);
                        Send(peer, "-2|7`");
                        Assert.True(WaitData("45|1.5|-2|7"));
                        // The link drops in the middle of a message; the next connection starts afresh.
                        Send(peer, "~^I30|4|");
                        Thread.Sleep(100);
                        starGazer.ShutDown();
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
            lock (service)
            {
                Assert.Contains("Conneted with Star Gazer", service);
                Assert.Contains("DisConneted with Star Gazer", service);
            }
        }

        [Fact]
        public void MessagesParseUnderACommaDecimalCulture()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;
            // Threads created after this setting, the client's receive thread among them, use
            // comma decimals; the expected values show that '.' in the message is still read as
            // the decimal point.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(starGazer.Init("127.0.0.1", port));
                using (Socket peer = listener.AcceptSocket())
                {
                    Send(peer, "~^I-12.5|105.25|20|4`");
                    Assert.True(WaitData("-12.5|105.25|20|4"));
                    starGazer.ShutDown();
                }
            }
            finally
            {
                // Restored in finally so later tests run under the original culture even if an
                // assertion fails.
                CultureInfo.DefaultThreadCurrentCulture = culture;
                listener.Stop();
            }
        }

        // The receive loop polls with a 1 ms timeout; an idle link reports nothing, and when the
        // beacon reader closes its side or resets the link the loop ends and closes the socket.
        [Fact]
        public void IdleLinkIsQuietAndPeerCloseOrResetEndsTheLoop()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                Assert.True(starGazer.Init("127.0.0.1", port));
                using (Socket peer = listener.AcceptSocket())
                {
                    // 200 ms idle means many 1 ms poll timeouts, none of which may be reported as
                    // a socket error.
                    Thread.Sleep(200);
                    lock (service)
                        Assert.DoesNotContain(service, s => s.StartsWith("Socket Error Info:"));
                    // Half-closing the peer's sending side is seen as a close; Receive returning 0
                    // shows that the client closed its end in turn.
                    peer.Shutdown(SocketShutdown.Send);
                    peer.ReceiveTimeout = 3000;
                    Assert.Equal(0, peer.Receive(new byte[16]));
                }
                starGazer.ShutDown();
                lock (service)
                    service.Clear();

                Assert.True(starGazer.Init("127.0.0.1", port));
                using (Socket peer = listener.AcceptSocket())
                {
                    // Linger on with a zero timeout makes Close send a reset instead of a normal
                    // close.
                    peer.LingerState = new LingerOption(true, 0);
                    peer.Close();
                }
                Thread.Sleep(200);
                lock (service)
                    Assert.Single(service, s => s.StartsWith("Socket Error Info:"));
                starGazer.ShutDown();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void InitFailsOnBadAddressOrClosedPort()
        {
            // An address that cannot be parsed makes Init return false without connecting.
            Assert.False(starGazer.Init("not an address", 8000));
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener frees the port, so connecting to it is refused, and Init
            // reports a Socket Info message and returns false.
            listener.Stop();
            Assert.False(starGazer.Init("127.0.0.1", port));
            lock (service)
                Assert.Contains(service, s => s.StartsWith("Socket Info:"));
            starGazer.ShutDown();
        }
    }
}
