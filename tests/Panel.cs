using System.Reflection;
using SimConnect3;

namespace panelAIR1000.Tests
{
    /// <summary>
    /// Reaches frmMain's private members, as the program's own code does from inside the form.
    /// </summary>
    internal static class Panel
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static void Set(this frmMain form, string field, object value) => typeof(frmMain).GetField(field, All).SetValue(form, value);

        public static T Get<T>(this frmMain form, string field) => (T)typeof(frmMain).GetField(field, All).GetValue(form);

        public static object Call(this frmMain form, string method, params object[] args) => typeof(frmMain).GetMethod(method, All).Invoke(form, args);
    }
}
