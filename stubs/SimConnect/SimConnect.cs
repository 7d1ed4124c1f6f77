// STAND-IN for Microsoft's managed SimConnect (Microsoft.FlightSimulator.SimConnect.dll).
// The flight simulator is the host program and its SDK is served by no registry, so this small
// library takes its place: only the members the panel calls, doing the work from what the panel
// asks and from a simulator state file.
//   SIMCONNECT_STATE  path of a text file of "name=value" lines: simulation variables by the
//                     names the panel registers (TITLE, CAMERA STATE...) and VERSION, the
//                     simulator's major version. No file: the simulator is not running.
//   SIMCONNECT_LOG    path of the log of what the panel sends (else standard output).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.FlightSimulator.SimConnect
{
    public enum SIMCONNECT_DATATYPE { INT32 = 1, FLOAT64 = 4, STRING256 = 8 }
    public enum SIMCONNECT_PERIOD { ONCE = 1, SECOND = 4 }
    public enum SIMCONNECT_DATA_REQUEST_FLAG { DEFAULT = 0 }
    public enum SIMCONNECT_DATA_SET_FLAG { DEFAULT = 0 }
    public enum SIMCONNECT_CLIENT_DATA_SET_FLAG { DEFAULT = 0 }
    public enum SIMCONNECT_EVENT_FLAG { GROUPID_IS_PRIORITY = 16 }
    public enum SIMCONNECT_EXCEPTION { UNRECOGNIZED_ID = 7 }

    public class SIMCONNECT_RECV { }
    public class SIMCONNECT_RECV_OPEN : SIMCONNECT_RECV { public uint dwApplicationVersionMajor; }
    public class SIMCONNECT_RECV_EXCEPTION : SIMCONNECT_RECV { public SIMCONNECT_EXCEPTION dwException; public uint dwSendID, dwIndex; }
    public class SIMCONNECT_RECV_SIMOBJECT_DATA : SIMCONNECT_RECV { public uint dwRequestID, dwDefineID; public object[] dwData; }

    public class SimConnect : IDisposable
    {
        public const uint SIMCONNECT_UNUSED = 0xFFFFFFFF;
        public const uint SIMCONNECT_OBJECT_ID_USER = 0;
        public const uint SIMCONNECT_GROUP_PRIORITY_HIGHEST = 1;

        public delegate void RecvOpenEventHandler(SimConnect sender, SIMCONNECT_RECV_OPEN data);
        public delegate void RecvQuitEventHandler(SimConnect sender, SIMCONNECT_RECV data);
        public delegate void RecvSimobjectDataEventHandler(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data);
        public delegate void RecvExceptionEventHandler(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data);

        public event RecvOpenEventHandler OnRecvOpen;
        public event RecvQuitEventHandler OnRecvQuit;
        public event RecvSimobjectDataEventHandler OnRecvSimobjectData;
        public event RecvExceptionEventHandler OnRecvException;

        private readonly string _statePath = Environment.GetEnvironmentVariable("SIMCONNECT_STATE");
        private readonly string _logPath = Environment.GetEnvironmentVariable("SIMCONNECT_LOG");
        private readonly IntPtr _hWnd;
        private readonly uint _userEvent;
        private readonly Dictionary<string, string> _state = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private DateTime _stateTime;
        private readonly Dictionary<uint, string> _eventNames = new Dictionary<uint, string>();
        private readonly Dictionary<uint, List<string>> _datums = new Dictionary<uint, List<string>>();
        private readonly Dictionary<uint, Type> _structs = new Dictionary<uint, Type>();
        private readonly Dictionary<uint, string> _clientAreas = new Dictionary<uint, string>();
        private readonly Dictionary<uint, uint> _everySecond = new Dictionary<uint, uint>();
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly Timer _secondTimer = new Timer { Interval = 1000 };
        private uint _sendId;
        private bool _disposed;

        public SimConnect(string szName, IntPtr hWnd, uint UserEventWin32, System.Threading.WaitHandle hEventHandle, uint ConfigIndex)
        {
            if (string.IsNullOrEmpty(_statePath) || !File.Exists(_statePath))
                throw new COMException("The simulator is not running.", unchecked((int)0x80004005));
            _hWnd = hWnd;
            _userEvent = UserEventWin32;
            ReadState();
            uint.TryParse(Value("VERSION"), out uint major);
            Queue(() => OnRecvOpen?.Invoke(this, new SIMCONNECT_RECV_OPEN { dwApplicationVersionMajor = major }));
            _secondTimer.Tick += (s, e) => EverySecond();
            _secondTimer.Start();
        }

        public void MapClientEventToSimEvent(Enum EventID, string EventName) => _eventNames[Id(EventID)] = EventName;

        /// <summary>
        /// Here this and SetNotificationGroupPriority only take a send id; in the real SimConnect
        /// they register the group with the simulator.
        /// </summary>
        public void AddClientEventToNotificationGroup(Enum GroupID, Enum EventID, bool bMaskable) => Sent();

        public void SetNotificationGroupPriority(Enum GroupID, uint uPriority) => Sent();

        /// <summary>
        /// A mapped event is written to the log rather than sent; the real SimConnect delivers it
        /// to the simulator.
        /// </summary>
        public void TransmitClientEvent(uint ObjectID, Enum EventID, uint dwData, Enum GroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            uint sendId = Sent();
            if (_eventNames.TryGetValue(Id(EventID), out string name))
                Log($"EVENT {name} {dwData}");
            else
                Queue(() => OnRecvException?.Invoke(this, new SIMCONNECT_RECV_EXCEPTION { dwException = SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, dwSendID = sendId, dwIndex = 2 }));
        }

        public void AddToDataDefinition(Enum DefineID, string DatumName, string UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID)
        {
            if (!_datums.TryGetValue(Id(DefineID), out var names)) _datums[Id(DefineID)] = names = new List<string>();
            names.Add(DatumName);
            Sent();
        }

        public void RegisterDataDefineStruct<T>(Enum dwID) => _structs[Id(dwID)] = typeof(T);

        /// <summary>
        /// ObjectID, Flags, origin, interval and limit are ignored here, and every period other
        /// than SECOND is answered only once; the real SimConnect honours these arguments and its
        /// other periods.
        /// </summary>
        public void RequestDataOnSimObject(Enum RequestID, Enum DefineID, uint ObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit)
        {
            uint request = Id(RequestID), define = Id(DefineID);
            if (Period == SIMCONNECT_PERIOD.SECOND) _everySecond[request] = define;
            else _everySecond.Remove(request);
            Sent();
            Reply(request, define);
        }

        /// <summary>
        /// The values go only into the in-memory state, not the simulator or the state file, and
        /// ReadState overwrites them once the file changes and lists the same name.
        /// </summary>
        public void SetDataOnSimObject(Enum DefineID, uint ObjectID, SIMCONNECT_DATA_SET_FLAG Flags, object pDataSet)
        {
            Sent();
            if (!_datums.TryGetValue(Id(DefineID), out var names)) return;
            var fields = Fields(pDataSet.GetType());
            for (int i = 0; i < names.Count && i < fields.Length; i++)
            {
                string value = Convert.ToString(fields[i].GetValue(pDataSet), System.Globalization.CultureInfo.InvariantCulture);
                _state[names[i]] = value;
                Log($"SET {names[i]}={value}");
            }
        }

        public void MapClientDataNameToID(string szClientDataName, Enum ClientDataID) => _clientAreas[Id(ClientDataID)] = szClientDataName;

        /// <summary>
        /// Offset and size are ignored here, and SetClientData logs every public field of the
        /// struct instead of writing the client data area, unlike the real SimConnect.
        /// </summary>
        public void AddToClientDataDefinition(Enum DefineID, uint dwOffset, uint dwSizeOrType, float fEpsilon, uint DatumID) => Sent();

        public void SetClientData(Enum ClientDataID, Enum DefineID, SIMCONNECT_CLIENT_DATA_SET_FLAG Flags, uint dwReserved, object pDataSet)
        {
            Sent();
            _clientAreas.TryGetValue(Id(ClientDataID), out string area);
            foreach (var field in Fields(pDataSet.GetType()))
                Log($"CLIENTDATA {area} {field.GetValue(pDataSet)}");
        }

        /// <summary>
        /// Raises every queued message on the calling thread. When a handler throws, the rest stays
        /// queued and is posted again.
        /// </summary>
        public void ReceiveMessage()
        {
            while (_queue.Count > 0 && !_disposed)
            {
                var next = _queue.Dequeue();
                try { next(); }
                catch { if (_queue.Count > 0) Post(); throw; }
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _queue.Clear();
            _secondTimer.Dispose();
        }

        private void EverySecond()
        {
            if (_disposed) return;
            if (!File.Exists(_statePath))
            {
                _everySecond.Clear();
                Queue(() => OnRecvQuit?.Invoke(this, new SIMCONNECT_RECV()));
                _secondTimer.Stop();
                return;
            }
            if (File.GetLastWriteTimeUtc(_statePath) != _stateTime) ReadState();
            foreach (var request in _everySecond.ToList()) Reply(request.Key, request.Value);
        }

        private void ReadState()
        {
            _stateTime = File.GetLastWriteTimeUtc(_statePath);
            foreach (string line in File.ReadAllLines(_statePath))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) _state[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>
        /// Builds the struct registered for the definition from the state, one field a datum in
        /// order; a variable the state lacks reads as 0 or "".
        /// </summary>
        private void Reply(uint request, uint define)
        {
            if (!_structs.TryGetValue(define, out Type type) || !_datums.TryGetValue(define, out var names)) return;
            object data = Activator.CreateInstance(type);
            var fields = Fields(type);
            for (int i = 0; i < names.Count && i < fields.Length; i++)
            {
                string text = Value(names[i]);
                double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double number);
                if (fields[i].FieldType == typeof(string)) fields[i].SetValue(data, text);
                else fields[i].SetValue(data, Convert.ChangeType(number, fields[i].FieldType));
            }
            Queue(() => OnRecvSimobjectData?.Invoke(this, new SIMCONNECT_RECV_SIMOBJECT_DATA { dwRequestID = request, dwDefineID = define, dwData = new[] { data } }));
        }

        private string Value(string name) => _state.TryGetValue(name, out string value) ? value : "";

        private static FieldInfo[] Fields(Type type) => type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();

        private static uint Id(Enum id) => Convert.ToUInt32(id);

        private uint Sent() => ++_sendId;

        private void Queue(Action message)
        {
            _queue.Enqueue(message);
            if (_queue.Count == 1) Post();
        }

        /// <summary>
        /// Posts the panel's message id to its window, as the simulator does; the window procedure
        /// then calls ReceiveMessage. Mono's Windows Forms keeps PostMessage internal.
        /// </summary>
        private void Post()
        {
            var xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            var msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            var post = xplat?.GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            if (post != null) post.Invoke(null, new object[] { _hWnd, Enum.ToObject(msgType, _userEvent), IntPtr.Zero, IntPtr.Zero });
            else PostMessage(_hWnd, _userEvent, IntPtr.Zero, IntPtr.Zero);
        }

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private void Log(string line)
        {
            if (string.IsNullOrEmpty(_logPath)) Console.WriteLine(line);
            else File.AppendAllText(_logPath, line + Environment.NewLine);
        }
    }
}
