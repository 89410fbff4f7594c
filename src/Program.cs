using System;
using System.Windows.Forms;

namespace ADM_Dataflow
{
    /// <summary>
    /// Main runs on an STA thread, which Windows Forms dialogs need.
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
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
