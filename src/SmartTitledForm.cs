using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimConnect3
{
    /// <summary>
    /// Plain forms with the program's title and dark colours. Callers set position, size and
    /// border themselves.
    /// </summary>
    public static class SmartTitledForm
    {
        public static Form Create()
        {
            return new Form();
        }

        public static void Style(Form form, string title, string subtitle)
        {
            form.Text = string.IsNullOrEmpty(subtitle) ? title : title + " - " + subtitle;
            form.BackColor = Color.FromArgb(40, 40, 40);
            form.ForeColor = Color.White;
        }
    }
}
