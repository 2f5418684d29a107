// A stand-in for Managed DirectX DirectInput, so the programs run here without a game
// controller. It is written from the programs' own calls and has only the members they use.
//
// One game controller is attached while a file "joystick.txt" exists in the current
// directory. Each Poll reads it again:
//   X=5000             stick X, within the range set by SetRange (centre if missing)
//   Y=5000             stick Y, likewise
//   Buttons=0,128      button bytes in order, 0 up and 128 pressed (missing ones are up)
// Without the file there is no device.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput
{
    /// <summary>
    /// DirectInput has more device classes than this one value; here it matches only when
    /// GetDevices is asked for game controllers.
    /// </summary>
    public enum DeviceClass
    {
        GameControl = 4
    }

    [Flags]
    public enum EnumDevicesFlags
    {
        AttachedOnly = 1
    }

    [Flags]
    public enum CooperativeLevelFlags
    {
        Exclusive = 1,
        Foreground = 4
    }

    [Flags]
    public enum DeviceObjectTypeFlags
    {
        Axis = 3
    }

    public enum ParameterHow
    {
        ById = 1
    }

    public enum DeviceDataFormat
    {
        Joystick
    }

    public class InputException : Exception
    {
        public InputException(string message) : base(message)
        {
        }
    }

    public class NotAcquiredException : InputException
    {
        public NotAcquiredException() : base("The device is not acquired.")
        {
        }
    }

    public class InputLostException : InputException
    {
        public InputLostException() : base("The device was lost.")
        {
        }
    }

    public class DeviceInstance
    {
        internal DeviceInstance(Guid instanceGuid)
        {
            InstanceGuid = instanceGuid;
        }

        public Guid InstanceGuid { get; private set; }
    }

    public class DeviceObjectInstance
    {
        internal DeviceObjectInstance(int objectId)
        {
            ObjectId = objectId;
        }

        public int ObjectId { get; private set; }
    }

    public struct InputRange
    {
        public InputRange(int min, int max)
        {
            Min = min;
            Max = max;
        }

        public int Min { get; private set; }
        public int Max { get; private set; }
    }

    public static class Manager
    {
        internal const string FileName = "joystick.txt";
        internal static readonly Guid JoystickGuid = new Guid("6a0c3d52-3f0e-4b8e-9d2a-4f1e2c7b9a01");

        /// <summary>
        /// The flags argument is ignored in this stub, while DirectInput uses it to filter what is
        /// listed. A device is listed only while the readings file exists.
        /// </summary>
        public static IEnumerable<DeviceInstance> GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
        {
            List<DeviceInstance> found = new List<DeviceInstance>();
            if (deviceClass == DeviceClass.GameControl && File.Exists(FileName))
            {
                found.Add(new DeviceInstance(JoystickGuid));
            }
            return found;
        }
    }

    public struct JoystickState
    {
        private byte[] buttons;

        internal JoystickState(int x, int y, byte[] buttons)
        {
            X = x;
            Y = y;
            this.buttons = buttons;
        }

        public int X { get; private set; }
        public int Y { get; private set; }

        public byte[] GetButtons()
        {
            byte[] copy = new byte[Device.ButtonCount];
            if (buttons != null)
            {
                Array.Copy(buttons, copy, Math.Min(buttons.Length, copy.Length));
            }
            return copy;
        }
    }

    // Holds the axis ranges of a device.
    public class DeviceProperties
    {
        private readonly Device device;

        internal DeviceProperties(Device device)
        {
            this.device = device;
        }

        public void SetRange(ParameterHow how, int objectId, InputRange range)
        {
            device.SetAxisRange(objectId, range);
        }
    }

    public class Device
    {
        internal const int ButtonCount = 32;
        // The two axes: X and Y.
        private const int XAxisId = (int)DeviceObjectTypeFlags.Axis;
        private const int YAxisId = (int)DeviceObjectTypeFlags.Axis | 0x100;

        private InputRange xRange = new InputRange(0, 65535);
        private InputRange yRange = new InputRange(0, 65535);
        private bool acquired = false;
        private JoystickState state;

        public Device(Guid instanceGuid)
        {
            if (instanceGuid != Manager.JoystickGuid)
            {
                throw new InputException("No such device.");
            }
            Properties = new DeviceProperties(this);
        }

        public DeviceProperties Properties { get; private set; }

        /// <summary>
        /// This stub lists only the two axes and no buttons, while DirectInput lists every object
        /// the device has. Both get a fixed object id that SetAxisRange recognises.
        /// </summary>
        public IEnumerable<DeviceObjectInstance> Objects
        {
            get
            {
                return new DeviceObjectInstance[] { new DeviceObjectInstance(XAxisId), new DeviceObjectInstance(YAxisId) };
            }
        }

        /// <summary>
        /// The format is ignored in this stub, so Acquire and CurrentJoystickState work without it.
        /// In DirectInput a data format must be set before the device can be acquired.
        /// </summary>
        public void SetDataFormat(DeviceDataFormat format)
        {
        }

        // The stand-in does not share or hold the controller, so the level changes nothing.
        public void SetCooperativeLevel(Control owner, CooperativeLevelFlags flags)
        {
        }

        public void Acquire()
        {
            if (!File.Exists(Manager.FileName))
            {
                throw new InputException("No game controller is attached.");
            }
            acquired = true;
            ReadFile();
        }

        public void Poll()
        {
            if (!acquired)
            {
                throw new NotAcquiredException();
            }
            if (!File.Exists(Manager.FileName))
            {
                acquired = false;
                throw new InputLostException();
            }
            ReadFile();
        }

        public JoystickState CurrentJoystickState
        {
            get
            {
                if (!acquired)
                {
                    throw new NotAcquiredException();
                }
                return state;
            }
        }

        internal void SetAxisRange(int objectId, InputRange range)
        {
            if (objectId == XAxisId)
            {
                xRange = range;
            }
            else if (objectId == YAxisId)
            {
                yRange = range;
            }
            else
            {
                throw new InputException("No such object: " + objectId);
            }
        }

        // A file being written just now keeps the last state.
        private void ReadFile()
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(Manager.FileName);
            }
            catch (IOException)
            {
                return;
            }
            int x = (xRange.Min + xRange.Max) / 2;
            int y = (yRange.Min + yRange.Max) / 2;
            byte[] buttons = new byte[ButtonCount];
            foreach (string line in lines)
            {
                int equals = line.IndexOf('=');
                if (equals <= 0)
                {
                    continue;
                }
                string name = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                int number;
                if (string.Equals(name, "X", StringComparison.OrdinalIgnoreCase) && ParseInt(value, out number))
                {
                    x = Math.Max(xRange.Min, Math.Min(xRange.Max, number));
                }
                else if (string.Equals(name, "Y", StringComparison.OrdinalIgnoreCase) && ParseInt(value, out number))
                {
                    y = Math.Max(yRange.Min, Math.Min(yRange.Max, number));
                }
                else if (string.Equals(name, "Buttons", StringComparison.OrdinalIgnoreCase))
                {
                    string[] parts = value.Split(new char[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < parts.Length && i < ButtonCount; i++)
                    {
                        if (ParseInt(parts[i], out number))
                        {
                            buttons[i] = (byte)Math.Max(0, Math.Min(255, number));
                        }
                    }
                }
            }
            state = new JoystickState(x, y, buttons);
        }

        private static bool ParseInt(string text, out int number)
        {
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
        }
    }
}
