// Stand-in for System.Windows.Forms.AxHost, the ActiveX control host. Mono has no COM: its own
// AxHost throws NotSupportedException when a visible one creates its handle, and it never creates
// the control's object. Compiled as source into a program, this class takes the place of the
// framework's there (the compiler warns CS0436 and uses this one). When its handle is created it
// creates the control's object the way COM would, as the class in this program whose Guid
// attribute is the CLSID, then calls AttachInterfaces and CreateSink.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace System.Windows.Forms
{
    public abstract class AxHost : Control, ISupportInitialize
    {
        private Guid clsid;
        private object instance;

        protected AxHost(string clsid)
        {
            this.clsid = new Guid(clsid);
        }

        /// <summary>
        /// Kept as set; the designer's value may be null.
        /// </summary>
        public State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The control's object; null until the handle has been created.
        /// </summary>
        public object GetOcx()
        {
            return instance;
        }

        protected virtual void AttachInterfaces()
        {
        }

        protected virtual void CreateSink()
        {
        }

        protected virtual void DetachSink()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            if (instance == null)
            {
                foreach (Type type in typeof(AxHost).Assembly.GetTypes())
                {
                    GuidAttribute guid = (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute));
                    if (type.IsClass && guid != null && new Guid(guid.Value) == clsid)
                    {
                        instance = Activator.CreateInstance(type);
                        break;
                    }
                }
                if (instance == null)
                {
                    throw new InvalidOperationException("No class in this program has the CLSID " + clsid + ".");
                }
                AttachInterfaces();
                CreateSink();
            }
            base.OnHandleCreated(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && instance != null)
            {
                DetachSink();
                instance = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The control's saved state, as the designer stores it in the form's resources.
        /// </summary>
        public class State
        {
        }

        [AttributeUsage(AttributeTargets.Class, Inherited = false)]
        public sealed class ClsidAttribute : Attribute
        {
            private string val;

            public ClsidAttribute(string clsid)
            {
                val = clsid;
            }

            public string Value
            {
                get { return val; }
            }
        }

        public enum ActiveXInvokeKind
        {
            MethodInvoke,
            PropertyGet,
            PropertySet
        }

        /// <summary>
        /// Thrown when a member of the control is used before its object exists.
        /// </summary>
        public class InvalidActiveXStateException : Exception
        {
            public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
                : base(name + " (" + kind + ") was used before the control's object was created.")
            {
            }
        }

        /// <summary>
        /// Advises a sink on the source object's connection point for the event interface, and
        /// unadvises it on Disconnect.
        /// </summary>
        public class ConnectionPointCookie
        {
            private IConnectionPoint connectionPoint;
            private int cookie;

            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                Guid iid = eventInterface.GUID;
                ((IConnectionPointContainer)source).FindConnectionPoint(ref iid, out connectionPoint);
                connectionPoint.Advise(sink, out cookie);
            }

            public void Disconnect()
            {
                if (connectionPoint != null)
                {
                    connectionPoint.Unadvise(cookie);
                    connectionPoint = null;
                }
            }
        }
    }
}
