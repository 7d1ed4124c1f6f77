using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SimConnect3;

namespace panelAIR1000.Tests
{
    /// <summary>
    /// Reaches frmMain's private members, as the program's own code does from inside the form,
    /// and runs the program's message loop until a condition holds.
    /// </summary>
    internal static class Panel
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Set(this frmMain form, string field, object value) => typeof(frmMain).GetField(field, All).SetValue(form, value);

        public static T Get<T>(this frmMain form, string field) => (T)typeof(frmMain).GetField(field, All).GetValue(form);

        public static object Call(this frmMain form, string method, params object[] args) => typeof(frmMain).GetMethod(method, All).Invoke(form, args);

        /// <summary>
        /// Points the simulator stand-in at a new state file holding these lines, and a new log;
        /// returns both paths. Tests clear SIMCONNECT_STATE when done.
        /// </summary>
        public static (string State, string Log) Simulator(string lines)
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string state = Path.Combine(dir, "state.txt"), log = Path.Combine(dir, "sim.log");
            File.WriteAllText(state, lines);
            Environment.SetEnvironmentVariable("SIMCONNECT_STATE", state);
            Environment.SetEnvironmentVariable("SIMCONNECT_LOG", log);
            return (state, log);
        }

        /// <summary>
        /// Raises a left-button mouse event (OnMouseDown, OnMouseMove, OnMouseUp) on pbMain, or on
        /// another control, as Windows Forms does.
        /// </summary>
        public static void Mouse(this frmMain form, string handler, int x, int y) => form.Get<PictureBox>("pbMain").Mouse(handler, x, y);

        public static void Mouse(this Control control, string handler, int x, int y) =>
            typeof(Control).GetMethod(handler, All).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

        public static Form OpenForm(string text) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text.Contains(text));

        /// <summary>
        /// Answers the modal dialog the program is waiting on, if any, as its OK button does.
        /// </summary>
        public static void CloseDialog() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal)?.Close();

        /// <summary>
        /// Runs start (which enters the message loop) and ends the loop once until holds, or after
        /// the timeout; returns whether it held.
        /// </summary>
        public static bool RunUntil(Action start, Func<bool> until, int timeoutMs = 20000)
        {
            bool held = false;
            var began = DateTime.UtcNow;
            var poll = new Timer { Interval = 100 };
            poll.Tick += (s, e) =>
            {
                held = until();
                if (!held && (DateTime.UtcNow - began).TotalMilliseconds < timeoutMs) return;
                poll.Stop();
                Application.Exit();
            };
            poll.Start();
            start();
            return held;
        }
    }
}
