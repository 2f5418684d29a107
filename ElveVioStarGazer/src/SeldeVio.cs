using System;
using System.Threading;

namespace ElveVio.StarGazer
{
    public class SeldeVio
    {

        public delegate void StarGazer_DATA_CALLBACK_FUNC(SeldeVioCommMsg Msg);
        public delegate void StarGazer_Service_CALLBACK_FUNC(String Msg);

        public class SeldeVioException : System.ApplicationException
        {
            /// <summary>
            /// This stays 0 unless one of the constructors that take an error code is used.
            /// </summary>
            public int ErrorCode;

            public SeldeVioException()
            {
            }

            public SeldeVioException(int err)
            {
                ErrorCode = err;
            }

            public SeldeVioException(String message)
                : base(message)
            {
            }

            public SeldeVioException(int err, String message)
                : base(message)
            {
                ErrorCode = err;
            }

            public SeldeVioException(String message, System.Exception inner)
                : base(message, inner)
            {
            }

            public SeldeVioException(int err, String message, System.Exception inner)
                : base(message, inner)
            {
                ErrorCode = err;
            }
        }

        // public attributes
        public class SeldeVioCommMsg
        {
            public double gpsX;				// gps x position in inch
            public double gpsY;				// gps y position in inch
            public double gpsDir;			// gps heading in degree
            public int     markID;             // marker ID

            public SeldeVioCommMsg()
            {
                gpsX = 0;
                gpsY = 0;
                gpsDir = 0;
                markID = 0;
            }
        }

        public const string RobotType = "Sentinel-III";
        public const string RobotManufacturer = "Dr. Robot, Inc.";
        public const string Version = "1.01";
        public const string LastUpdated = "1-May-2008";
        public const string Author = "ElveVio Inc";

        //Private attributes
        private StarGazer_DATA_CALLBACK_FUNC SensorDataCallback = null;
        private StarGazer_Service_CALLBACK_FUNC ServiceCallback = null;
        private Thread receiveThread = null;

        /// <summary>
        /// These fields are static, so every SeldeVio instance shares one connection, one buffer and
        /// one set of flags.
        /// </summary>
        private static bool setOver = false;
        private static Boolean Connected = false;
        private static Boolean initialized = false;
        private static int localPort = 0;

        private static String lastRecvErrorMsg = String.Empty;
        private static int lastRecvError = 0;
        private static String lastSendErrorMsg = String.Empty;



        private static int socketErrorCount = 0;
        private static System.Net.Sockets.Socket clientSocket;

        private static String processStr = "";
        private static String recStr = "";

        private static SeldeVioCommMsg sensorMsg = new SeldeVioCommMsg();
        public SeldeVio()
        {
        }

        /// <summary>
        /// This asks the receive thread to stop and gives it time to close the socket.
        /// </summary>
        ~SeldeVio()
        {
            if (Connected)
            {
                setOver = true;
                Thread.Sleep(300);
            }
        }

        public Boolean Init(String IPAddr, int PortNum)
        {
            // This is set before any step that can fail, so ShutDown runs its cleanup even after a
            // failed Init.
            initialized = true;
            System.Net.IPAddress HostIP;
            try
            {
                HostIP = System.Net.IPAddress.Parse(IPAddr);
            }
            catch (System.Exception E)
            {
                lastSendErrorMsg = E.Message;
                return false;
            }
            System.Net.IPEndPoint EPhost;
            try
            {
                EPhost = new System.Net.IPEndPoint(HostIP, PortNum);
                clientSocket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork,
                    System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                if(ServiceCallback != null)
                    ServiceCallback("Connecting with Star Gazer");
                clientSocket.Connect(EPhost);
                // The local port assigned by the operating system is recorded once the connect
                // succeeds.
                localPort = ((System.Net.IPEndPoint)clientSocket.LocalEndPoint).Port;
            }

            catch (System.Exception E)
            {
                lastSendErrorMsg = E.Message;
                // A socket that failed to connect is closed here; a connected one is left to ShutDown.
                if (clientSocket != null && !clientSocket.Connected)
                    clientSocket.Close();
                if (ServiceCallback != null)
                    ServiceCallback("Socket Info:" + E.Message);

                return false;
            }
            //////////// start thread///////////
            receiveThread = new Thread(dataReceive);
            if (receiveThread == null)
            {
                clientSocket.Close();
                return false;
            }
            // Connected is set before the thread starts, since dataReceive's loop runs while it is
            // true, and a setOver left over from ShutDown is cleared so it cannot close the new socket,
            // as is an unfinished message left from the last connection so it cannot join the first.
            Connected = true;
            setOver = false;
            processStr = "";
            receiveThread.Start();
            if (ServiceCallback != null)
                ServiceCallback("Conneted with Star Gazer");
            return true;
        }

               
        /// <summary>
        /// Shut down communication 
        /// </summary>

        public void ShutDown()
        {
            if (initialized)
            {
                // The flag is set before the thread is aborted and the socket closed, so a loop
                // iteration already running sees the stop request.
                setOver = true;
                if (receiveThread != null)
                    receiveThread.Abort();
                if (clientSocket != null)
                    clientSocket.Close();
                // The aborted loop never reaches its own clearing of Connected, so it is cleared here.
                Connected = false;

                // This gives the aborted receive thread a moment to unwind before the method
                // returns.
                Thread.Sleep(100);

            }
            // This is cleared even when Init was never called, and the disconnect message is still
            // sent.
            initialized = false;
            if (ServiceCallback != null)
                ServiceCallback("DisConneted with Star Gazer");
        }


        ///////================Thread ======== Receive Data from StarGazer ==================///////////////

        private void dataReceive()
        {
            byte[] m_DataBuffer = new byte[4095];

            int receiveNumber = 0;
            while (Connected)
            {
                try
                {
                    // With a 1 ms timeout, Receive throws when no data arrives. The catch below
                    // handles that, so the loop keeps returning to check setOver.
                    clientSocket.ReceiveTimeout = 1;
                    receiveNumber = clientSocket.Receive(m_DataBuffer, (m_DataBuffer.Length), System.Net.Sockets.SocketFlags.None);
                    // Receive returns 0 when the peer has closed the connection in an orderly way,
                    // so the loop ends.
                    if (receiveNumber == 0)
                    {
                        Thread.Sleep(1);
                        setOver = true;
                    }
                    else
                    {
                        // Each chunk is decoded on its own, and processData joins the chunks into
                        // complete messages.
                        recStr = System.Text.Encoding.UTF8.GetString(m_DataBuffer, 0, receiveNumber);
                        processData();
                    }
                }
                catch (System.Exception e)
                {
                    // The 1 ms timeout (TimedOut, or WouldBlock under Mono) only means that no data
                    // arrived, so it is not reported. Any other socket error, such as a reset,
                    // means the connection is gone, so the loop ends.
                    System.Net.Sockets.SocketException se = e as System.Net.Sockets.SocketException;
                    if (se == null || (se.SocketErrorCode != System.Net.Sockets.SocketError.TimedOut
                        && se.SocketErrorCode != System.Net.Sockets.SocketError.WouldBlock))
                    {
                        lastSendErrorMsg = e.Message;
                        if (ServiceCallback != null)
                            ServiceCallback("Socket Error Info:" + e.Message);
                        if (se != null)
                            setOver = true;
                    }
                   
                }
                // Once shutdown is requested or the connection has ended, this iteration closes
                // the socket and clears Connected, which ends the loop.
                if (setOver)
                {
                    Connected = false;
                    clientSocket.Close();
                }

            }
        }

        /// <summary>
        /// process received StarGazer data
        /// </summary>
        private void processData()
        {
            int iEnd=-1,iBegin=-1,iSplit=0;
            string strType="",strMsg="",strSub="";
            Boolean going=true;
            if(recStr.Length==0)
                return;
            processStr+=recStr;
            recStr="";
            // When the buffer exceeds 50 characters, only its last 45 are kept, so a message that
            // has not yet ended can still be completed by the next chunk. Older text is dropped.
            if(processStr.Length>50)   //过长重新开始以免消息不匹配而错误
                 processStr=processStr.Substring(processStr.Length-45);
         
                while(going)
                {
                   iEnd=processStr.IndexOf('`');
                   if(iEnd==-1)                             
                       going  =   false;
                   else
                   {
                 
                       // A message starts at '~' and ends at '`'. The three branches below handle
                       // a '~' that is missing, one before the end marker, and one after it.
                       iBegin=processStr.IndexOf('~');  
                       if(iBegin==-1)
                       {
                           // With an end marker but no start marker, everything up to and
                           // including the '`' is discarded. If nothing follows it, the buffer is
                           // emptied.
                           if(iEnd+1<processStr.Length)
                                processStr=processStr.Substring(iEnd+1);
                           else
                           {
                                going=false;
                               processStr="";
                           }
                       }
                
                       else if(iBegin<iEnd)
                        {
                            // Anything before the start marker is dropped, so the message sits at
                            // index 0 from here on.
                            processStr=processStr.Substring(iBegin);

                            // The message runs from '~' through '`' with both markers included.
                            // For "~^I90|10|20|3`", iBegin is 0 and iEnd is 13, giving a
                            // 14-character message.
                            strMsg=processStr.Substring(0,(iEnd-iBegin+1));
                            
                                int strLen=strMsg.Length;
                        
                                if(strMsg.Substring(0,2)=="~!")
                                {
                                } 
                                else if(strMsg.Substring(0,2)=="~$")
                                {
                                    iSplit=strMsg.IndexOf("|");
                                    // This requires a type name of at least two characters and at
                                    // least one character between '|' and the closing '`'. For
                                    // "~$Version|1.0`", iSplit is 9, so strType is "Version" and
                                    // strSub is "1.0", with the trailing '`' left out.
                                    if(iSplit>3 && iSplit<strMsg.Length-2)
                                    {
                                        strType=strMsg.Substring(2,iSplit-2);
                                        strSub=strMsg.Substring(iSplit+1,strMsg.Length-iSplit-2);
                                        if(strType=="SerialNo")
                                        {
                                        }
                                        else if(strType=="Version")
                                        {
                                        }
                                        else if(strType=="ThrAlg")
                                        {
                                        }
                                        else if(strType=="ThrVal")
                                        {		
                                        }
                                        else if(strType=="MarkType")
                                        {
                                    
                                        }
                                        else if(strType=="MarkDim")
                                        {
                                        }
                                        else if(strType=="MarkMode")
                                        {
                                        }
                                        else if(strType=="MapMode")
                                        {
                                        }
                                        else if(strType=="MarkHeight")
                                        {
                                        }
                                        else if(strType=="IDNum")
                                        {
                                        }
                                        else if(strType=="RefID")
                                        {
                                        }
                                        else if(strType=="BaudRate")
                                        {
                                        }
                                    }
                                }
                                else if(strMsg.Substring(0,2)=="~^")    //mark infomation
                                {
									// This takes the two characters after '~', so "~^I..." yields
									// "^I".
									string feedbackType=strMsg.Substring(1,2);
									if(feedbackType=="^I")
									{

                                        iSplit = strMsg.IndexOf('|');
                                       // The fields come in this order: heading, x, y, then marker
                                       // ID, split by '|' with the ID ended by '`'; the reader
                                       // writes them with a '.' decimal point. A parse
                                       // failure throws out of processData into the catch in
                                       // dataReceive, where the message is reported through the
                                       // service callback.
                                       sensorMsg.gpsDir = double.Parse(strMsg.Substring(3, iSplit - 3), System.Globalization.CultureInfo.InvariantCulture);
                                       strSub = strMsg.Substring(iSplit + 1);
                                       iSplit = strSub.IndexOf('|');
                                       sensorMsg.gpsX = double.Parse(strSub.Substring(0, iSplit), System.Globalization.CultureInfo.InvariantCulture);
                                       strSub = strSub.Substring(iSplit + 1);
                                       iSplit = strSub.IndexOf('|');
                                       sensorMsg.gpsY = double.Parse(strSub.Substring(0, iSplit), System.Globalization.CultureInfo.InvariantCulture);


                                       strSub = strSub.Substring(iSplit + 1);
                                       iSplit = strSub.IndexOf('`');
                                       sensorMsg.markID = int.Parse(strSub.Substring(0, iSplit));

                                       // The same static sensorMsg instance is passed on every
                                       // call and is overwritten in place by later messages.
                                       if (SensorDataCallback != null)
                                           SensorDataCallback(sensorMsg);

                                    }

                                   

									
								}
                               

                            // This removes the handled message from the front of the buffer. If
                            // nothing is left, the loop stops.
                            if(strLen<processStr.Length)
                                processStr=processStr.Substring(strLen);
                            else
                            {
                                processStr="";
                                going=false;
                            }
                        }
                        else if(iBegin>iEnd)
                        {
                          // A '~' after the first '`' means the text before it cannot form a
                          // message, so the buffer restarts at that '~'. The stray '`' is then
                          // behind the start.
                          processStr=processStr.Substring(iBegin);
                        }
                    }
                }

        }

        /// <summary>
        /// register callback to receive StarGazer device data 
        /// </summary>
        /// <param name="func">call back func with SeldeVioCommMsg parameter</param>

        public void RegisterStarGazerDataCallback(StarGazer_DATA_CALLBACK_FUNC func)
        {
            // A null argument leaves any existing callback in place; use the Deregister method to
            // remove it.
            if (func != null)
                SensorDataCallback = func;
        }

        /// <summary>
        /// deregister callback for StarGazer 
        /// </summary>

        public void DeregisterStarGazerDataCallback()
        {
            SensorDataCallback = null;
        }

        /// <summary>
        /// register callback to receive StarGazer service messages 
        /// </summary>
        /// <param name="func">call back func with string parameter</param>

        public void RegisterStarGazerServiceCallback(StarGazer_Service_CALLBACK_FUNC func)
        {
            // A null argument is ignored here as well.
            if (func != null)
                ServiceCallback = func;
        }

        /// <summary>
        /// deregister callback for StarGazer 
        /// </summary>

        public void DeregisterStarGazerServiceCallback()
        {
            ServiceCallback = null;
        }
    }

}
