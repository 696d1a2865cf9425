using System;
using System.Windows.Forms;

namespace OffsetPath
{
    /// <summary>
    /// Entry point. Windows Forms requires the STA thread and requires these settings before any
    /// form exists.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before the first window is created, or Windows Forms throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form2());
        }
    }
}
