namespace VITAMINDECODERLib
{
    /// <summary>
    /// The control's interface, as AxVitaminCtrl uses it: the properties it forwards and the calls
    /// for connecting, snapshots, camera commands and AVI recording.
    /// </summary>
    public interface IVitaminCtrl
    {
        string Url { get; set; }
        string RemoteIPAddr { get; set; }
        int CurrentControlCam { get; set; }
        string GetMDParmUrl { get; set; }
        string SetMDParmUrl { get; set; }
        bool MDEditMode { get; set; }
        EClickEventHandler ClickEventHandler { get; set; }
        bool WheelEventHandler { get; set; }
        bool DigitalZoomEdit { get; set; }
        bool DigitalZoomEnableChk { get; set; }
        int RemoteID { get; set; }
        string VSize { get; set; }
        int ControlPort { get; set; }
        string Language { get; set; }
        bool Stretch { get; set; }
        bool Deblocking { get; set; }
        bool UserDateFormat { get; set; }
        EDisplayTimeFormat DisplayTimeFormat { get; set; }
        EControlType ControlType { get; set; }
        bool DisplayErrorMsg { get; set; }
        EConnProtocol ConnectionProtocol { get; set; }
        EMediaType MediaType { get; set; }
        int AudioBitRate { get; }
        int FrameRate { get; }
        int VideoBitRate { get; }
        bool ReadSettingByParam { get; set; }
        bool IgnoreBorder { get; set; }
        bool IgnoreCaption { get; set; }
        bool DisplayMotionFrame { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        int HttpPort { get; set; }
        string AVIPath { get; set; }
        EAVIRecordState AVIStatus { get; }

        /// <summary>
        /// Opens the connection to RemoteIPAddr; 0 means connected, any other value failed.
        /// </summary>
        int Connect();
        void Disconnect();
        void SaveSnapshot(EPictureFormat format, string path);
        /// <summary>
        /// Sends a camera command such as "pan", "stop" or "home".
        /// </summary>
        void SendCameraCommand(string command);
        void StartAVIConversion();
        void StopAVIConversion();
    }
}
