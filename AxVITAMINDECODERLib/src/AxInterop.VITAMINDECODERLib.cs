/*
 * Wraps a COM control, identified by a fixed CLSID, in a Windows Forms AxHost so that a form can
 * host it and use it through typed .NET members. When AxHost brings the control up,
 * AttachInterfaces casts the live object to IVitaminCtrl and stores it in ocx. CreateSink then
 * registers an AxVitaminCtrlEventMulticaster on the control's _IVitaminCtrlEvents connection point
 * and keeps the ConnectionPointCookie so that DetachSink can unregister it later. Each property
 * and method checks ocx first and throws InvalidActiveXStateException while it is null; otherwise
 * it forwards straight to the COM object. Events flow the other way: the control calls the
 * multicaster, which builds an empty argument object and asks the AxVitaminCtrl to raise the
 * matching .NET event with itself as sender.
 */
namespace AxVITAMINDECODERLib
{

    [System.ComponentModel.DesignTimeVisible(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{210d0cbc-8b17-48d1-b294-1a338dd2eb3a}")]
    public class AxVitaminCtrl : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Typed view of the hosted COM object, and null until AttachInterfaces succeeds. Every
        /// member below tests it before use, so it is the single indicator of whether the control
        /// can be used.
        /// </summary>
        private VITAMINDECODERLib.IVitaminCtrl ocx;
        /// <summary>
        /// Created in CreateSink and passed to the connection point together with ocx; it routes
        /// each COM event back to this instance.
        /// </summary>
        private AxVitaminCtrlEventMulticaster eventMulticaster;
        /// <summary>
        /// Handle for the event connection made in CreateSink, which DetachSink calls Disconnect on
        /// to stop events. It stays null if CreateSink failed before assigning it.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Passes the CLSID to AxHost, which uses it to create the COM object. Keep it equal to the
        /// CLSID in the ClsidAttribute on the class so that both refer to the same control.
        /// </summary>
        public AxVitaminCtrl() : 
                base("210d0cbc-8b17-48d1-b294-1a338dd2eb3a")
        {
        }
        
        /// <summary>
        /// DispId 1 is the dispatch ID this member has on the COM side. The Hidden serialization
        /// setting stops the Windows Forms designer from persisting the value, so it has to be
        /// assigned in code at run time, once the control has been created.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string Url
        {
            // Reads through ocx on every access and caches nothing in this wrapper, so the value
            // is whatever the COM object reports at that moment.
            get
            {
                // Guard shared by every member. Before AttachInterfaces has stored ocx, or after
                // it failed, access raises InvalidActiveXStateException naming the member and
                // PropertyGet, instead of a NullReferenceException.
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Url", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Only the null case is turned into InvalidActiveXStateException; a failure inside
                // the COM call itself reaches the caller as that call's own exception.
                return this.ocx.Url;
            }
            // The setter writes straight through to the COM object, so any validation or side
            // effect of the new value happens inside the control, not here.
            set
            {
                if ((this.ocx == null))
                {
                    // Same guard, tagged PropertySet so that the exception tells a failed write
                    // apart from a failed read.
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Url", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Url = value;
            }
        }
        
        /// <summary>
        /// RemoteIPAddr follows the same guarded pass-through pattern as Url, with dispatch ID 3.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string RemoteIPAddr
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemoteIPAddr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RemoteIPAddr;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemoteIPAddr", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RemoteIPAddr = value;
            }
        }
        
        /// <summary>
        /// An int passed through unchanged. This wrapper applies no range check, so any limits
        /// belong to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int CurrentControlCam
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentControlCam", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurrentControlCam;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentControlCam", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CurrentControlCam = value;
            }
        }
        
        /// <summary>
        /// Although the name reads like a method, this is a string property with both get and set,
        /// forwarded like the others.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string GetMDParmUrl
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMDParmUrl", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.GetMDParmUrl;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetMDParmUrl", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.GetMDParmUrl = value;
            }
        }
        
        /// <summary>
        /// SetMDParmUrl is likewise a read-write string property, not a call; reading it returns
        /// whatever ocx reports.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string SetMDParmUrl
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMDParmUrl", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SetMDParmUrl;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMDParmUrl", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SetMDParmUrl = value;
            }
        }
        
        /// <summary>
        /// A boolean flag stored on the COM object. The setter does no buffering, so a change here
        /// reaches the control at once.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool MDEditMode
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MDEditMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MDEditMode;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MDEditMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MDEditMode = value;
            }
        }
        
        /// <summary>
        /// Typed with the library's EClickEventHandler type, this is a plain property read and
        /// written through ocx, not a .NET event, so nothing in this class subscribes to it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual VITAMINDECODERLib.EClickEventHandler ClickEventHandler
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClickEventHandler", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ClickEventHandler;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClickEventHandler", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ClickEventHandler = value;
            }
        }
        
        /// <summary>
        /// Also a plain property despite its name, here a bool. It is unrelated to the
        /// OnConnectionOK and OnConnectionBroken events this class raises.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(229)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool WheelEventHandler
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WheelEventHandler", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.WheelEventHandler;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WheelEventHandler", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.WheelEventHandler = value;
            }
        }
        
        /// <summary>
        /// DigitalZoomEdit and the next property, DigitalZoomEnableChk, are separate booleans with
        /// adjacent dispatch IDs 94 and 95, and each is forwarded on its own.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(94)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool DigitalZoomEdit
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DigitalZoomEdit", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DigitalZoomEdit;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DigitalZoomEdit", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DigitalZoomEdit = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(95)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool DigitalZoomEnableChk
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DigitalZoomEnableChk", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DigitalZoomEnableChk;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DigitalZoomEnableChk", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DigitalZoomEnableChk = value;
            }
        }
        
        /// <summary>
        /// Dispatch ID 2. The int is forwarded as is, including zero or negative values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int RemoteID
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemoteID", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RemoteID;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemoteID", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RemoteID = value;
            }
        }
        
        /// <summary>
        /// Held as a string rather than as numbers, so the caller must supply whatever text the
        /// control expects; this wrapper does not parse it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string VSize
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("VSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.VSize;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("VSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.VSize = value;
            }
        }
        
        /// <summary>
        /// ControlPort is an int sent unchanged, and no range check is done here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int ControlPort
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ControlPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ControlPort;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ControlPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ControlPort = value;
            }
        }
        
        /// <summary>
        /// Any string, including null, is forwarded to the control unchecked.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string Language
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Language", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Language;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Language", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Language = value;
            }
        }
        
        /// <summary>
        /// Stretch, Deblocking and UserDateFormat below are boolean switches kept on the COM
        /// object, and each getter and setter repeats the same ocx guard.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool Stretch
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Stretch", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Stretch;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Stretch", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Stretch = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool Deblocking
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Deblocking", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Deblocking;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Deblocking", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Deblocking = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(91)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool UserDateFormat
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UserDateFormat", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.UserDateFormat;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UserDateFormat", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.UserDateFormat = value;
            }
        }
        
        /// <summary>
        /// Enum-typed properties such as DisplayTimeFormat carry the interop library's enum values
        /// straight across. Because C# enums accept any integer, an undefined value cast to the
        /// enum would also be passed on unchecked.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(92)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual VITAMINDECODERLib.EDisplayTimeFormat DisplayTimeFormat
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisplayTimeFormat", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DisplayTimeFormat;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisplayTimeFormat", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DisplayTimeFormat = value;
            }
        }
        
        /// <summary>
        /// ControlType uses dispatch ID 202 and the EControlType enum from the interop library.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(202)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual VITAMINDECODERLib.EControlType ControlType
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ControlType", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ControlType;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ControlType", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ControlType = value;
            }
        }
        
        /// <summary>
        /// DisplayErrorMsg is a boolean forwarded like the others, with dispatch ID 43.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(43)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool DisplayErrorMsg
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisplayErrorMsg", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DisplayErrorMsg;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisplayErrorMsg", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DisplayErrorMsg = value;
            }
        }
        
        /// <summary>
        /// ConnectionProtocol and MediaType take enum values. Since nothing is cached here, reading
        /// either one after setting it returns what the COM object now holds.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(208)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual VITAMINDECODERLib.EConnProtocol ConnectionProtocol
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ConnectionProtocol", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ConnectionProtocol;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ConnectionProtocol", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ConnectionProtocol = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(212)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual VITAMINDECODERLib.EMediaType MediaType
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MediaType", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MediaType;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MediaType", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MediaType = value;
            }
        }
        
        /// <summary>
        /// Read-only, because only a getter exists, so assigning AudioBitRate, FrameRate or
        /// VideoBitRate fails at compile time. Each read asks the COM object for its current
        /// figure.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int AudioBitRate
        {
            // A getter-only property still throws InvalidActiveXStateException with PropertyGet
            // when ocx is null.
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AudioBitRate", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AudioBitRate;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int FrameRate
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FrameRate", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.FrameRate;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int VideoBitRate
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("VideoBitRate", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.VideoBitRate;
            }
        }
        
        /// <summary>
        /// ReadSettingByParam is a read-write boolean with dispatch ID 44.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(44)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool ReadSettingByParam
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadSettingByParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ReadSettingByParam;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadSettingByParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ReadSettingByParam = value;
            }
        }
        
        /// <summary>
        /// IgnoreBorder and IgnoreCaption are independent booleans with dispatch IDs 48 and 49.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(48)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool IgnoreBorder
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IgnoreBorder", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IgnoreBorder;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IgnoreBorder", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IgnoreBorder = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(49)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool IgnoreCaption
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IgnoreCaption", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IgnoreCaption;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IgnoreCaption", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IgnoreCaption = value;
            }
        }
        
        /// <summary>
        /// DisplayMotionFrame uses dispatch ID 254 and the same guarded pass-through.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(254)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool DisplayMotionFrame
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisplayMotionFrame", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DisplayMotionFrame;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisplayMotionFrame", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DisplayMotionFrame = value;
            }
        }
        
        /// <summary>
        /// UserName, Password and HttpPort are used by the next Connect; set them before calling
        /// it. These and the members below carry no DispId, as none was known for them.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string UserName
        {
            // Passed straight to ocx like every other property; this class keeps no copy of the
            // value.
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UserName", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.UserName;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UserName", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.UserName = value;
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string Password
        {
            // Password is forwarded as given, and this wrapper neither holds nor transforms it.
            // Reading it returns what ocx returns.
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Password", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Password;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Password", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Password = value;
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int HttpPort
        {
            // HttpPort is an int passed unchanged, and the wrapper does no range check.
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HttpPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HttpPort;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HttpPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HttpPort = value;
            }
        }
        
        /// <summary>
        /// The folder StartAVIConversion records into.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string AVIPath
        {
            // The path string is handed to the COM object unchanged; the wrapper does not check
            // that the folder exists.
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AVIPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AVIPath;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AVIPath", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AVIPath = value;
            }
        }
        
        /// <summary>
        /// Read-only; follows StartAVIConversion and StopAVIConversion.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual VITAMINDECODERLib.EAVIRecordState AVIStatus
        {
            // Only a getter exists, so callers can observe this state but cannot set it.
            get
            {
                if ((this.ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AVIStatus", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AVIStatus;
            }
        }
        
        /// <summary>
        /// Raised when the control has connected to the camera.
        /// </summary>
        public event _IVitaminCtrlEvents_OnConnectionOKEventHandler OnConnectionOK;
        
        /// <summary>
        /// Raised when the connection to the camera drops or is closed.
        /// </summary>
        public event _IVitaminCtrlEvents_OnConnectionBrokenEventHandler OnConnectionBroken;
        
        /// <summary>
        /// Returns 0 when connected; any other value means the connection failed.
        /// </summary>
        public virtual int Connect()
        {
            // As with property access, calling a method before the COM object is attached throws,
            // here tagged MethodInvoke.
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Connect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The result comes from the COM call and is returned unchanged. Success is not
            // signalled by an exception, so callers have to inspect the returned int.
            return this.ocx.Connect();
        }
        
        /// <summary>
        /// Returns nothing, so a caller cannot tell from this call alone whether a connection was
        /// open.
        /// </summary>
        public virtual void Disconnect()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Disconnect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Disconnect();
        }
        
        /// <summary>
        /// Writes the current frame to path in the given format.
        /// </summary>
        public virtual void SaveSnapshot(VITAMINDECODERLib.EPictureFormat format, string path)
        {
            // Both arguments go to the COM object as given; this wrapper checks neither the path
            // nor the format value.
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SaveSnapshot", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SaveSnapshot(format, path);
        }
        
        /// <summary>
        /// The command string is forwarded verbatim; this wrapper neither builds nor validates it.
        /// </summary>
        public virtual void SendCameraCommand(string command)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SendCameraCommand", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SendCameraCommand(command);
        }
        
        /// <summary>
        /// No return value, and the ocx guard is the only check done before the COM call.
        /// </summary>
        public virtual void StartAVIConversion()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StartAVIConversion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StartAVIConversion();
        }
        
        /// <summary>
        /// Mirrors StartAVIConversion: one ocx guard, then a direct COM call with nothing returned.
        /// </summary>
        public virtual void StopAVIConversion()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StopAVIConversion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StopAVIConversion();
        }
        
        /// <summary>
        /// Called by the multicaster when the COM control fires the connected event. With no
        /// subscribers the delegate is null and nothing happens. Handlers receive this
        /// AxVitaminCtrl as sender, not the multicaster, so they can use the control directly.
        /// </summary>
        internal void RaiseOnOnConnectionOK(_IVitaminCtrlEvents_OnConnectionOKEvent e)
        {
            if ((this.OnConnectionOK != null))
            {
                this.OnConnectionOK(this, e);
            }
        }
        
        /// <summary>
        /// Same pattern for the broken-connection event: it is invoked only when at least one
        /// handler is attached, with this control as sender.
        /// </summary>
        internal void RaiseOnOnConnectionBroken(_IVitaminCtrlEvents_OnConnectionBrokenEvent e)
        {
            if ((this.OnConnectionBroken != null))
            {
                this.OnConnectionBroken(this, e);
            }
        }


        /// <summary>
        /// AxHost calls this to hook up events. It hands this.ocx to the ConnectionPointCookie, so
        /// it depends on AttachInterfaces having already set ocx.
        /// </summary>
        protected override void CreateSink()
        {
            // Any exception during setup is discarded. If the connection point cannot be joined,
            // the properties and methods still work, but OnConnectionOK and OnConnectionBroken are
            // not raised and cookie may stay null.
            try
            {
                // The multicaster is created first because it is the sink object the cookie
                // registers, and it keeps a reference back to this instance for raising events.
                this.eventMulticaster = new AxVitaminCtrlEventMulticaster(this);
                // typeof(_IVitaminCtrlEvents) tells the cookie which connection point to find on
                // the COM object. The multicaster implements that interface, which is what lets it
                // be registered there.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(VITAMINDECODERLib._IVitaminCtrlEvents));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// AxHost calls this when events should stop; Disconnect on the cookie unregisters the
        /// multicaster from the COM connection point.
        /// </summary>
        protected override void DetachSink()
        {
            // If CreateSink never assigned cookie, this line throws a NullReferenceException that
            // the catch discards, so detaching then does nothing.
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// AxHost calls this once the COM object exists. GetOcx returns that object, and the cast
        /// yields the typed interface that every member uses.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // If the object does not implement IVitaminCtrl the cast throws, the catch hides it,
                // and ocx stays null. After that every property throws
                // InvalidActiveXStateException.
                this.ocx = ((VITAMINDECODERLib.IVitaminCtrl)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from producing a class interface for this type, so
    /// the COM side reaches it only through _IVitaminCtrlEvents.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxVitaminCtrlEventMulticaster : VITAMINDECODERLib._IVitaminCtrlEvents
    {
        /// <summary>
        /// Kept so forwarded events can be raised on the hosting AxVitaminCtrl; it is set once and
        /// never changed.
        /// </summary>
        private AxVitaminCtrl parent;

        /// <summary>
        /// Built in CreateSink with the hosting control as parent, before being registered with the
        /// connection point.
        /// </summary>
        public AxVitaminCtrlEventMulticaster(AxVitaminCtrl parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Invoked by the COM control through the connection point. It makes a fresh argument
        /// object on each call and hands it to the parent, which raises OnConnectionOK.
        /// </summary>
        public virtual void OnConnectionOK()
        {
            _IVitaminCtrlEvents_OnConnectionOKEvent onconnectionokEvent = new _IVitaminCtrlEvents_OnConnectionOKEvent();
            this.parent.RaiseOnOnConnectionOK(onconnectionokEvent);
        }

        /// <summary>
        /// Same route for a broken connection: a new empty argument object, then
        /// RaiseOnOnConnectionBroken on the parent.
        /// </summary>
        public virtual void OnConnectionBroken()
        {
            _IVitaminCtrlEvents_OnConnectionBrokenEvent onconnectionbrokenEvent = new _IVitaminCtrlEvents_OnConnectionBrokenEvent();
            this.parent.RaiseOnOnConnectionBroken(onconnectionbrokenEvent);
        }
    }

    /// <summary>
    /// The event carries no values; the class exists so the handler has the usual sender and
    /// event argument pair.
    /// </summary>
    public class _IVitaminCtrlEvents_OnConnectionOKEvent
    {
        public _IVitaminCtrlEvents_OnConnectionOKEvent()
        {
        }
    }

    /// <summary>
    /// Handler signature for OnConnectionOK. The sender is the AxVitaminCtrl that raised it, since
    /// RaiseOnOnConnectionOK passes this.
    /// </summary>
    public delegate void _IVitaminCtrlEvents_OnConnectionOKEventHandler(object sender, _IVitaminCtrlEvents_OnConnectionOKEvent e);

    /// <summary>
    /// Carries no values, like _IVitaminCtrlEvents_OnConnectionOKEvent.
    /// </summary>
    public class _IVitaminCtrlEvents_OnConnectionBrokenEvent
    {
        public _IVitaminCtrlEvents_OnConnectionBrokenEvent()
        {
        }
    }

    /// <summary>
    /// Handler signature for OnConnectionBroken, with the hosting AxVitaminCtrl as sender and an
    /// argument object that carries nothing.
    /// </summary>
    public delegate void _IVitaminCtrlEvents_OnConnectionBrokenEventHandler(object sender, _IVitaminCtrlEvents_OnConnectionBrokenEvent e);
}
