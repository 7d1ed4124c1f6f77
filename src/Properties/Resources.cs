using System.Drawing;
using System.Reflection;

namespace panelAIR1000.Properties
{
    /// <summary>
    /// The program's embedded resources, read from the assembly by manifest name.
    /// </summary>
    internal static class Resources
    {
        private static Icon _logo;

        internal static Icon logo => _logo ??= new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("panelAIR1000.Resources.logo.ico"));
    }
}
